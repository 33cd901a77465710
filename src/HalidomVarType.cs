// Plain values: the code shows no numbers.
public static class HalidomVarType
{
    public const long I_COUNT = 0;
}
