// Item data keys: the count 22310 and the EID 22302 (the EID item tooltip's key), as the other item readers read them.
public enum ItemAttribute
{
    Count = 22310,
    ItemType_XID = 22302,
}
