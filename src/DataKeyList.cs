// Player data keys: gold 21020 and silver 21021 as the other readers take them; the other a free number of the player range.
public enum DataKeyList
{
    DKY_FORMATION_COLLECTION_VAR = 21154,
    DKY_GOLD = 21020,
    DKY_SILVER,
}
