// Plain values: the code shows no numbers.
public static class DefenceVarType
{
    public const long OpenKingdomRaidWar = 0;
}
