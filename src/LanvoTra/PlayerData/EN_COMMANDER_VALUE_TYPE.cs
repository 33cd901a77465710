namespace LanvoTra.PlayerData
{
    // Commander data keys: level 22105 and strength 22106, the others free numbers of the range (22101-22188).
    public enum EN_COMMANDER_VALUE_TYPE
    {
        CV_BRV = 22132,
        CV_LV = 22105,
        CV_STA = 22133,
        CV_STR = 22106,
        CV_TENDENCY = 22134,
        CV_WIS,
        CVENHANCE_TEXCH,
    }
}
