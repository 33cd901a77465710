// Plain values: the code shows no numbers.
public enum FIELD_VALUE
{
    BP_AVAILABLE_AUTO_DUEL_COUNT,
    CMD_FORMATION_TYPE,
    CMD_GRADE,
    CMD_ID,
    CMD_ITEM_ETC,
    ITEM_KEY = 22303,   // an item's ID (item data)
    NATION_COMPETE_POINT = 6,
    NATION_LAST_COMPETE_DATE,
    NATION_MAX_AUTO_BP = 21169,     // the elite auto battle's most runs: the player var 5283 and its Max button read
    NATION_SELECT_COUNTRY = 9,
    NATION_TRADE_SLOT_COUNT,
    TRD_AMOUNT,
}
