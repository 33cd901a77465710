public static class GlobalDefine
{
    public enum enumSP
    {
        CONN_STATUS = 21152,        // the connection (1 online) and the last one's time: free numbers of the player range
        GLD_EXP = 24108,            // the guild's experience: free numbers of the guild range
        GLD_EXP_MAXID,
        GLD_NATID = 24104,          // the guild's country, where the guild rows read it
        INTERVALTIME_FORLOGOUT = 21153,
        MBR_CONTRIBUTE = 24157,     // the member's contribution (the contribution store's 24157) and store score (24154)
        MBR_EXP = 24155,
        MBR_GRADE = 24154,
        MOLD_FAME = 21022,          // the player data keys of fame, gold and the city's province
        MOLD_GOLD = 21020,
        PBF_LASTTIME = 21505,       // a buff's end time, as the buff tooltip reads it
        POS_PROVID = 21008,
    }
    public enum PlayerConnectionStatus
    {
        OFF_LINE,
    }
}
