// Plain values: the code shows no numbers.
public enum eCommanderInfo_01
{
    CMD_BSH,
    CMD_INDX,
    CMD_ITEM,
    CMD_PROMO,
    CMD_TRIBE,
}
