// Plain values: the code shows no numbers.
public static class EnumCommanderEvolationStatus
{
    public const long EVOL_ON = 0;
}
