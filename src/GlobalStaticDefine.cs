// Plain values: the code shows no numbers.
public static class GlobalStaticDefine
{
    public const long PLAYEROBJ_LEV_21028 = 0;
}
