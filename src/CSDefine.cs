/// <summary>Shared definitions. ITEM_COMPONENT holds the data keys of an item, as other callers read them by number.</summary>
public static class CSDefine
{
    public enum ITEM_COMPONENT
    {
        EID = 22302,
        ITEM_ID = 22303,
        SLOT_INDEX = 22304,
        ITEM_PLUS = 22305,
    }
}
