// Plain values: the code shows no numbers.
public enum GUILD_AGITFUNC
{
    AGITFUNC_BUILDING_TREASURE,
}
