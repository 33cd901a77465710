namespace RENNOTIA
{
    // A commander's level (22105), an item's ID (22303); a free number of the player range.
    public enum ePlayerData
    {
        ePC_SMELT = 21194,
        PD_C_LV = 22105,
        PD_I_ID = 22303,
    }
}
