// Plain values: the code shows no numbers.
public enum ItemAttribute
{
    Count,
    ItemType_XID,
}
