public static class Enums
{
    public enum PDGuild
    {
        AccumCont = 24157,
        CwarSequence = 24181,
        CwarState,
        DgeonMaxFloor = 24310,
        GuildFlagPoint = 24309,
        GwarClass = 24183,
        GWarParticipation,
        GWarPoint = 24180,
        GwarResultRank = 24185,
        RegtTime,
        UserAID = 24153,    // the member's duty (1 applicant, 2 master, 3 vice master), as GuildManager reads it
    }
    public enum PDItem
    {
        CWarGuildOrder = 24115,     // the guild's country war order, as the guild list brings it
        CWarGuildPoint = 24116,     // and its country war points
        FlagwarMemberContribute = 24308,
        GuildAccumGExp = 24108,
        GuildAccumScore = 24114,    // the score the guild list brings
        GuildFlagImgName1 = 24110,
        GuildID = 24102,            // the id and the level as the guild list brings them
        GuildLevel = 24103,
    }
    public enum PDOnlyState
    {
        UserConnectStatus = 21152,
    }
    public enum PDPlayerCalc
    {
        CalcData = 21186,
    }
    public static class ePlayerCalc_Data
    {
        public const long User_ComBatPower = 0;
    }
    public enum PDCWar
    {
        ArenaRank = 20607,
    }
    public enum PDGWar
    {
        WarState = 20015,
    }
}
