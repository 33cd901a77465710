// Plain values: the code shows no numbers.
public static class ItemVarType
{
    public const long I_ENCHANT_COUNT = 0;
    public const long I_ITEM_ID = 1;
    public const long I_TOTAL_ITEM_COUNT = 2;
}
