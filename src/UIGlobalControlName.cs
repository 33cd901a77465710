// Control names of the store window (5367_WIN_Store). The names the code also writes out are
// those; ITEM, SKILLBOOK, EVENT and GRP_TYPEFILTER_02 are not shown by the code and follow the
// window's naming.
public static class UIGlobalControlName
{
    public const string CONST_STR_5367_TAB_SILVER = "5367_TAB_Silver", CONST_STR_5367_TAB_FAME = "5367_TAB_Fame",
        CONST_STR_5367_TAB_KEEPSAKE = "5367_TAB_Keepsake", CONST_STR_5367_TAB_CONTEST = "5367_TAB_Contest",
        CONST_STR_5367_TAB_ITEM = "5367_TAB_Item", CONST_STR_5367_TAB_SKILLBOOK = "5367_TAB_SkillBook",
        CONST_STR_5367_TAB_EVENT = "5367_TAB_Event", CONST_STR_5367_BTN_EXCHANGE = "5367_BTN_Exchange",
        CONST_STR_5367_GRP_PURCHASELAYER = "5367_GRP_PurchaseLayer",
        CONST_STR_5367_GRP_PURCHASELAYERITEM = "5367_GRP_PurchaseLayerItem",
        CONST_STR_5367_GRP_TYPEFILTER_02 = "5367_GRP_TypeFilter_02";
}
