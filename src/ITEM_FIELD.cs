// An item's ID: item data 22303, as the other item readers read it.
public enum ITEM_FIELD
{
    ITEM_FD_ITEM_ID = 22303,
}
