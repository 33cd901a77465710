// Plain values: the code shows no numbers.
public enum ITEM_FIELD
{
    ITEM_FD_ITEM_ID,
}
