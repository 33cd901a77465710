namespace RENNOTIA
{
    // Plain values: the code shows no numbers.
    public enum ePlayerData
    {
        ePC_SMELT,
        PD_C_LV,
        PD_I_ID = 22303,   // an item's ID (item data)
    }
}
