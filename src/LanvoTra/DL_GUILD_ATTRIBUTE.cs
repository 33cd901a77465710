namespace LanvoTra
{
    // The guild data keys (Guild.GetData) the rest of the code reads: 24102 the guild, 24103 its level, 24105
    // its master, 24106 its prosperity, 24110 its banner, 24132 its join type. CampLogo and GuildIntro are free numbers of the guild range.
    public enum DL_GUILD_ATTRIBUTE
    {
        CampLogo = 24127,
        GuildFlagID = 24110,
        GuildID = 24102,
        GuildIntro = 24128,
        GuildLevel = 24103,
        GuildProsperity = 24106,
        JoinType = 24132,
        LeaderName = 24105,
        Level = 24103,
    }
}
