// Plain values: the code shows no numbers. IT_CON_BIT is read as a store type (the featured store's
// price, Onxxx_5607_BTN_InPurchase) for items bought with gold: StoreItemsInven.ShopType.Gold.
public enum Item_ConsumeType
{
    IT_CON_BIT = 4,
}
