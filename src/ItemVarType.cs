// The item vars (see ItemComponent): ID 22303, enchant 22305, count 22310.
public static class ItemVarType
{
    public const long I_ENCHANT_COUNT = 22305;
    public const long I_ITEM_ID = 22303;
    public const long I_TOTAL_ITEM_COUNT = 22310;
}
