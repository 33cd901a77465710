// Item grades as the Item table's ITEM_GRADE holds them (ItemComponent.ItemGradeGlobalInfo): 10 to 70, ascending (MelbeTraExt compares with <=).
public enum GRADE
{
    COMMON = 10,
    RARE = 20,
    NAMED = 30,
    EPIC = 40,
    LEGEND = 50,
    MYTH = 60,
    MIXGRADE = 70,
}
