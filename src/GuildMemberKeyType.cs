// Plain values: the code shows no numbers.
public enum GuildMemberKeyType
{
    GDMem_GwarPoint,
}
