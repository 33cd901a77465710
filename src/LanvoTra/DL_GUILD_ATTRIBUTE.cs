namespace LanvoTra
{
    // Plain values: the code shows no numbers.
    public enum DL_GUILD_ATTRIBUTE
    {
        CampLogo,
        GuildFlagID,
        GuildID,
        GuildIntro,
        GuildLevel,
        GuildProsperity,
        JoinType,
        LeaderName,
        Level,
    }
}
