namespace RENNOTIA
{
    // Plain values: the code shows no numbers.
    public enum ePlayerData
    {
        ePC_SMELT,
        PD_C_LV,
        PD_I_ID,
    }
}
