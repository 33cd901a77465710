// Plain values: the code shows no numbers.
public static class GlobalConst
{
    public const string ItemNone = "-";
}
