// Data keys of the player (21001-21220) and commander (22101-22188) ranges where the GUI reads them: the number the
// code reads the same data under (grade 22157, table ID 22103, points 21168, trade slots 21167, country 21069),
// else a free one; the trade and item keys plain.
public enum FIELD_VALUE
{
    BP_AVAILABLE_AUTO_DUEL_COUNT,
    CMD_FORMATION_TYPE = 22111,
    CMD_GRADE = 22157,
    CMD_ID = 22103,
    CMD_ITEM_ETC = 22112,
    ITEM_KEY = 22303,   // an item's ID (item data)
    NATION_COMPETE_POINT = 21168,
    NATION_LAST_COMPETE_DATE = 21174,
    NATION_MAX_AUTO_BP = 21169,     // the elite auto battle's most runs: the player var 5283 and its Max button read
    NATION_SELECT_COUNTRY = 21069,
    NATION_TRADE_SLOT_COUNT = 21167,
    TRD_AMOUNT = 11,
}
