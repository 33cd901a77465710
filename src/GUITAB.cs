// Plain values: the code shows no numbers.
public enum GUITAB
{
    DEFAULT = 0,
    _01 = 1,
    _02 = 2,
    _03 = 3,
    _04 = 4,
    _05 = 5,
    GUITAB_5361_SHOP_CGEAR = 7,
    TAB_COMMON = 6,
}
