// Item data keys: ID 22303, index 22304 (the transcend request's fin_item_index) and the transcend step 22313,
// whose 1 offers the revive and 2 marks it done (the 5366 transcend button, the CMD_Revive marks).
public enum ePCR
{
    PCR_TID = 22303,
    PRC_ITEM_REVIVESTATE = 22313,
    PRC_ITEM_TRANSCENDLEVEL = 22313,
    PRC_ITEM_WEIGHT = 22304,
}
