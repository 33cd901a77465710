namespace LanvoTra
{
    // Currency of a store price. The code shows no numbers: plain, distinct values.
    public enum MoneyType
    {
        STORE_MONEY_GOLD = 1, STORE_MONEY_DIAMOND, STORE_MONEY_SILVER, STORE_MONEY_FOODS, STORE_MONEY_CASH,
        STORE_MONEY_IRON, STORE_MONEY_SEAL, STORE_MONEY_TRADESHIP, STORE_MONEY_SALTPETER
    }
}
