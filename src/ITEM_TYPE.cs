// Item CSV ITEM_TYPE codes: box 1, equipment 10..60 as LanvoTra.ItemType numbers its slots, materials 70; "All" (String 3900545) is the
// 500 that the type lists ask for (GetTradeItemTypeList); the other scrolls have plain distinct values.
public enum ITEM_TYPE
{
    ITEM_ACCESSORY = 20,
    ITEM_ADDGUILDCOFFERSCROLL = 200,
    ITEM_ADDGUILDLEVELSCROLL = 201,
    ITEM_ADDMYTILEOCCUPYTIMESCROLL = 202,
    ITEM_ANIMAL = 40,
    ITEM_CLOAK = 50,
    ITEM_CONTINENTMOVESCROLL = 203,
    ITEM_FIELDWARCLEARSCROLL = 204,
    ITEM_FOR_SKILLPOINTCHANGE = 205,
    ITEM_HELMET = 60,
    ITEM_MULTIFUNCTIONALSCROLL = 70,
    ITEM_QUICKREVIVESCROLL = 500,
    ITEM_SHIELD = 30,
    ITEM_WEAPON = 10,
    TYPE_COMMON = 1,
}
