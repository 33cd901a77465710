// Plain values: the code shows no numbers.
public static class DataVarName
{
    public const long MapOpenTableID = 0;
}
