// The player's level var, 21028 as its name and CSPlayer.VariableLengthCommands show.
public static class GlobalStaticDefine
{
    public const long PLAYEROBJ_LEV_21028 = 21028;
}
