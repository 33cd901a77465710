// Plain values: the code shows no numbers.
public static class EnumCmdUseState
{
    public const long NORMAL = 0;
}
