namespace LanvoTra.PlayerData
{
    // The item count is var 22310 (see the ItemComponent callers).
    public static class ITEMData
    {
        public const long COUNT = 22310;
    }
}
