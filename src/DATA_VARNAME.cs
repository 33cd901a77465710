// An item's count: item data 22310, as the other item readers read it.
public static class DATA_VARNAME
{
    public const long ITEMCOMPONENT_ITEM_COUNT = 22310;
}
