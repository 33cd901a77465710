namespace LanvoTra
{
    // Plain values: the code shows no numbers.
    public enum Dun_ReturnType
    {
        Dun_Return_NONE,
        NONE,
        EXP_CHAR,
        EXP_TROOPS,
        ITEM,
        KEY_COUNT,
        SILVER,
        SKILLBOOK,
    }
}
