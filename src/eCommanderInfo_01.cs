// Commander data keys: the unique ID 22102, table ID 22103 and strengthening level 22173 as the other readers
// take them; the revival condition as OBEYPROPERTY_TYPE.OPT_COMMANDER_RVIVAL; the rest free numbers of the range.
public enum eCommanderInfo_01
{
    CMD_BSH = 22131,
    CMD_INDX = 22102,
    CMD_ITEM = 22130,
    CMD_PROMO = 22173,
    CMD_TRIBE = 22103,
}
