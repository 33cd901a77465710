public static class Enums
{
    public enum PDGuild
    {
        AccumCont,
        CwarSequence,
        CwarState,
        DgeonMaxFloor,
        GuildFlagPoint,
        GwarClass,
        GWarParticipation,
        GWarPoint,
        GwarResultRank,
        RegtTime,
        UserAID,
    }
    public enum PDItem
    {
        CWarGuildOrder,
        CWarGuildPoint,
        FlagwarMemberContribute,
        GuildAccumGExp,
        GuildAccumScore,
        GuildFlagImgName1,
        GuildID,
        GuildLevel,
    }
    public enum PDOnlyState
    {
        UserConnectStatus,
    }
    public enum PDPlayerCalc
    {
        CalcData,
    }
    public static class ePlayerCalc_Data
    {
        public const long User_ComBatPower = 0;
    }
    public enum PDCWar
    {
        ArenaRank,
    }
    public enum PDGWar
    {
        WarState,
    }
}
