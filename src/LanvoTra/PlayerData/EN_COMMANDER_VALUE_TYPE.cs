namespace LanvoTra.PlayerData
{
    // Plain values: the code shows no numbers.
    public enum EN_COMMANDER_VALUE_TYPE
    {
        CV_BRV,
        CV_LV,
        CV_STA,
        CV_STR,
        CV_TENDENCY,
        CV_WIS,
        CVENHANCE_TEXCH,
    }
}
