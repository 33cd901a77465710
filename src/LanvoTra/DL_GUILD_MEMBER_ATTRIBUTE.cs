namespace LanvoTra
{
    // Plain values: the code shows no numbers.
    public enum DL_GUILD_MEMBER_ATTRIBUTE
    {
        MemberAnnounce,
        MemberIntro,
        MemberMaster,
        MemberName,
        MemberPresentment,
    }
}
