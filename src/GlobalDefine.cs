public static class GlobalDefine
{
    public enum enumSP
    {
        CONN_STATUS,
        GLD_EXP,
        GLD_EXP_MAXID,
        GLD_NATID,
        INTERVALTIME_FORLOGOUT,
        MBR_CONTRIBUTE,
        MBR_EXP,
        MBR_GRADE,
        MOLD_FAME,
        MOLD_GOLD,
        PBF_LASTTIME,
        POS_PROVID,
    }
    public enum PlayerConnectionStatus
    {
        OFF_LINE,
    }
}
