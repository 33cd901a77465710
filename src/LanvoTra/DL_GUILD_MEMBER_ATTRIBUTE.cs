namespace LanvoTra
{
    // A guild member's data keys: free numbers of the member range (24151-24200).
    public enum DL_GUILD_MEMBER_ATTRIBUTE
    {
        MemberAnnounce = 24173,
        MemberIntro,
        MemberMaster,
        MemberName,
        MemberPresentment,
    }
}
