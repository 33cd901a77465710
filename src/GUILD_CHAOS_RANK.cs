// Plain values: the code shows no numbers.
public enum GUILD_CHAOS_RANK
{
    FIRST = 0,
    SECOND = 1,
    THIRD = 2,
}
