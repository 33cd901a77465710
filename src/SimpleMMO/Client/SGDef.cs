namespace SimpleMMO.Client
{
    public static class SGDef
    {
        // A player's static variable IDs (GetPlayerData, GetData). Numbers not shown by the code;
        // plain distinct values.
        public enum PCStaticInfoType
        {
            PC_STATIC_INT_FARM_OWN_MAX_COUNT = 1, PC_STATIC_INT_IRON_OWN_MAX_COUNT, PC_STATIC_INT_SILVER_OWN_MAX_COUNT,
            PC_STATIC_DATE_ENDTIME
        }
    }
}
