namespace LanvoTra.PlayerData
{
    /// <summary>
    /// Item data keys. The item ID is var 22303 and the count var 22310 (see the ItemComponent
    /// callers); the EID key is not shown by the code, so it has a plain value.
    /// </summary>
    public static class ItemData
    {
        public const long COUNT = 22310;

        public static class ItemVariable
        {
            public const long iItemID = 22303, iEID = 90801;
        }
    }
}
