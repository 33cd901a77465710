// Plain values: the code shows no numbers.
public enum ePCR
{
    PCR_TID,
    PRC_ITEM_REVIVESTATE,
    PRC_ITEM_TRANSCENDLEVEL,
    PRC_ITEM_WEIGHT,
}
