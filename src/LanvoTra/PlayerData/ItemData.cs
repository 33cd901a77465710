namespace LanvoTra.PlayerData
{
    /// <summary>
    /// Item data keys: the item's EID is var 22302, its ID 22303 and its count 22310 (see the
    /// ItemComponent callers).
    /// </summary>
    public static class ItemData
    {
        public const long COUNT = 22310;

        public static class ItemVariable
        {
            public const long iItemID = 22303, iEID = 22302;
        }
    }
}
