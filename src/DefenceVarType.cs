// A world (global) data key: a free number of the global range (20001-20020, 20401-20435).
public static class DefenceVarType
{
    public const long OpenKingdomRaidWar = 20422;
}
