// Plain values: the code shows no numbers.
public static class DATA_VARNAME
{
    public const long ITEMCOMPONENT_ITEM_COUNT = 0;
}
