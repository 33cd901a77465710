// Plain values: the code shows no numbers.
public static class EnumSuccessType
{
    public const long AVOIED = 0;
    public const long CRITICAL = 1;
    public const long DEFENCE = 2;
    public const long GOOD = 3;
}
