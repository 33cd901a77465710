// Plain values: the code shows no numbers.
public static class EnumPlayerInfo
{
    public const long CUR_FORCE = 0;
    public const long MAX_FORCE = 1;
}
