// A user command's ID: the head var of its record (22601).
public static class DataVarName
{
    public const long MapOpenTableID = 22601;
}
