// Plain values: the code shows no numbers.
public enum GoodsType
{
    COMMANDER,
    ITEM,
}
