// Plain values: the code shows no numbers.
public enum DataKeyList
{
    DKY_FORMATION_COLLECTION_VAR,
    DKY_GOLD,
    DKY_SILVER,
}
