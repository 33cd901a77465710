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
        UserAID = 24153,    // the member's duty (1 applicant, 2 master, 3 vice master), as GuildManager reads it
    }
    public enum PDItem
    {
        CWarGuildOrder = 24115,     // the guild's country war order, as the guild list brings it
        CWarGuildPoint = 24116,     // and its country war points (1 is GLD_EXP's key)
        FlagwarMemberContribute = 2,
        GuildAccumGExp,
        GuildAccumScore = 24114,    // the score the guild list brings
        GuildFlagImgName1 = 5,
        GuildID = 24102,            // the id and the level as the guild list brings them
        GuildLevel = 24103,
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
