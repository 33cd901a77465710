// A guild member's data key: a free number of the member range (24151-24200).
public enum GuildMemberKeyType
{
    GDMem_GwarPoint = 24180,
}
