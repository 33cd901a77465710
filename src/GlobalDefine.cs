public static class GlobalDefine
{
    public enum enumSP
    {
        CONN_STATUS,
        GLD_EXP,
        GLD_EXP_MAXID,
        GLD_NATID = 24104,          // the guild's country, where the guild rows read it
        INTERVALTIME_FORLOGOUT = 4,
        MBR_CONTRIBUTE,
        MBR_EXP,
        MBR_GRADE,
        MOLD_FAME = 21022,          // the player data keys of fame, gold and the city's province
        MOLD_GOLD = 21020,
        PBF_LASTTIME = 10,
        POS_PROVID = 21008,
    }
    public enum PlayerConnectionStatus
    {
        OFF_LINE,
    }
}
