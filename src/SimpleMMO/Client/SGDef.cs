namespace SimpleMMO.Client
{
    public static class SGDef
    {
        // The farms, mines and silver mines a lord may hold (player data: free numbers of the player range) and a
        // farm record's end time (GetData on the local resource: a free number of the resource range, 20301-20309).
        public enum PCStaticInfoType
        {
            PC_STATIC_INT_FARM_OWN_MAX_COUNT = 21025, PC_STATIC_INT_IRON_OWN_MAX_COUNT = 21029, PC_STATIC_INT_SILVER_OWN_MAX_COUNT = 21036,
            PC_STATIC_DATE_ENDTIME = 20306
        }
    }
}
