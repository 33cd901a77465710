/*
 * Builds the item list the store window shows for one shop at a time, and answers price, label and
 * currency questions about those items. Cash-shop and cash-bag entries arrive as packed byte
 * buffers through the OnReceive methods and are kept until the next buffer replaces them.
 * InitBuyItemInven reads either those lists (Gold, CashBag) or every row of the "Item" CSV table
 * (all other shops), filters and sorts the rows in a StructSort, then copies them into the shared
 * BuyInven page set at ten rows per page. The switch methods map a ShopType to the CSV column,
 * currency key or string number the UI needs, and the GetMyCurrentMoney overloads read how much of
 * that currency the player holds. All of this state lives in the one object that Instance creates
 * on first use.
 */
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

public class StoreItemsInven
{
    private static StoreItemsInven instance;
    /// <summary>
    /// The page set that each InitBuyItemInven call clears and refills; GetBuyItemInven returns
    /// this same object, so a caller holding it sees every refill.
    /// </summary>
    private PageDataInven BuyInven = new PageDataInven();

    /// <summary>
    /// Created on the first read and returned on every later one.
    /// </summary>
    public static StoreItemsInven Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StoreItemsInven();
            }

            return instance;
        }
    }

    public PageDataInven GetBuyItemInven()
    {
        return BuyInven;
    }

    /// <summary>
    /// _list_CashItem holds received entries whose flag is below 1000 and feeds the Gold shop.
    /// _list_Contribute holds entries with flag 1000 or more. _list_CashBagItem holds every entry
    /// of the cash-bag buffer and feeds the CashBag shop.
    /// </summary>
    private List<CashItem> _list_CashItem = new List<CashItem>();
    private List<CashItem> _list_Contribute = new List<CashItem>();
    private List<CashItem> _list_CashBagItem = new List<CashItem>();

    /// <summary>
    /// Says which of an item's two required-item columns a store row uses. GetItemReqTypeID uses
    /// the member name itself as the CSV column name, so the names must stay equal to those
    /// columns.
    /// </summary>
    public enum ItemReqFiled
    {
        ITEM_REQ_TYPE = 1,
        ITEM_REQ_TYPE2 = 2
    }

    /// <summary>
    /// Silver is 1 and the rest count up by one, so Fame is 2, Item 7, SkillBook 8, ItemEvent 11
    /// and Default 12. These numbers travel as long store types and are cast back, so reordering
    /// members changes which shop a number means.
    /// </summary>
    public enum ShopType
    {
        Silver = 1,
        Fame,
        Keepsake,
        Gold,
        Contest,
        Mileage,
        Item,
        SkillBook,
        CashBag,
        Contribute,
        ItemEvent,
        Default
    }

    // A contributed item's flag. The number is not shown by the code; the contribute list only
    // holds flags of 1000 and more (OnReceiveCashItemList), so EVENT is the first of them.
    public enum SHOP_CASHITEM_FLAG { EVENT = 1000 }

    /// <summary>
    /// Returns the live list, which the next OnReceiveCashItemList call clears and refills.
    /// </summary>
    public List<CashItem> GetList_Contribute()
    {
        return _list_Contribute;
    }

    /// <summary>
    /// Names the Item CSV column that holds an item's price for the shop. Item, ItemEvent and
    /// SkillBook share ITEM_REQ_TYPE, so their "price" is the id of a required item. Default and
    /// any unlisted value fall back to the Silver column.
    /// </summary>
    public string GetItemStoreReqPrice(ShopType StoreType)
    {
        switch (StoreType)
        {
            case ShopType.Silver:
                return "ITEM_REQ_SILVER";
            case ShopType.Fame:
                return "ITEM_PRICE_JUSTICE";
            case ShopType.Keepsake:
                return "ITEM_REQ_KEEPSAKE";
            case ShopType.Gold:
                return "ITEM_REQ_GOLD";
            case ShopType.Contest:
                return "ITEM_REQ_CONTEST";
            case ShopType.Mileage:
                return "ITEM_REQ_MILEAGE";
            case ShopType.Item:
                return "ITEM_REQ_TYPE";
            case ShopType.ItemEvent:
                return "ITEM_REQ_TYPE";
            case ShopType.SkillBook:
                return "ITEM_REQ_TYPE";
            case ShopType.CashBag:
                return "ITEM_REQ_CASHPOINT";
            case ShopType.Contribute:
                return "ITEM_REQ_CONTRIBUTE";
        }

        return "ITEM_REQ_SILVER";
    }

    /// <summary>
    /// Undiscounted price: picks the column as GetItemStoreReqPrice does, then reads that column's
    /// int value in the item's row of the Item table.
    /// </summary>
    public long GetItemStoreReqPriceByStoreType_OriginPrice(ShopType StoreType, long ItemOID)
    {
        string strReq;
        switch (StoreType)
        {
            case ShopType.Silver:
                strReq = "ITEM_REQ_SILVER";
                break;
            case ShopType.Fame:
                strReq = "ITEM_PRICE_JUSTICE";
                break;
            case ShopType.Keepsake:
                strReq = "ITEM_REQ_KEEPSAKE";
                break;
            case ShopType.Gold:
                strReq = "ITEM_REQ_GOLD";
                break;
            case ShopType.Contest:
                strReq = "ITEM_REQ_CONTEST";
                break;
            case ShopType.Mileage:
                strReq = "ITEM_REQ_MILEAGE";
                break;
            case ShopType.Item:
                strReq = "ITEM_REQ_TYPE";
                break;
            case ShopType.ItemEvent:
                strReq = "ITEM_REQ_TYPE";
                break;
            case ShopType.SkillBook:
                strReq = "ITEM_REQ_TYPE";
                break;
            case ShopType.CashBag:
                strReq = "ITEM_REQ_CASHPOINT";
                break;
            case ShopType.Contribute:
                strReq = "ITEM_REQ_CONTRIBUTE";
                break;
            default:
                strReq = "ITEM_REQ_SILVER";
                break;
        }

        long reqValue = CSVDataParser.Instance.GetCSVIntData("Item", strReq, ItemOID);
        return reqValue;
    }

    /// <summary>
    /// Same lookup as the undiscounted one except for Gold, whose price comes from CSItemBasicInfo
    /// with a count of 1 instead of from the CSV column.
    /// </summary>
    public long GetItemStoreReqPriceByStoreType_CheckingDiscount(ShopType StoreType, long ItemOID)
    {
        string strReq;
        switch (StoreType)
        {
            case ShopType.Silver:
                strReq = "ITEM_REQ_SILVER";
                break;
            case ShopType.Fame:
                strReq = "ITEM_PRICE_JUSTICE";
                break;
            case ShopType.Keepsake:
                strReq = "ITEM_REQ_KEEPSAKE";
                break;
            case ShopType.Gold:
                return CSItemBasicInfo.GetGoldShopPrice_CheckingDiscount(ItemOID, 1);
            case ShopType.Contest:
                strReq = "ITEM_REQ_CONTEST";
                break;
            case ShopType.Mileage:
                strReq = "ITEM_REQ_MILEAGE";
                break;
            case ShopType.Item:
                strReq = "ITEM_REQ_TYPE";
                break;
            case ShopType.ItemEvent:
                strReq = "ITEM_REQ_TYPE";
                break;
            case ShopType.SkillBook:
                strReq = "ITEM_REQ_TYPE";
                break;
            case ShopType.CashBag:
                strReq = "ITEM_REQ_CASHPOINT";
                break;
            case ShopType.Contribute:
                strReq = "ITEM_REQ_CONTRIBUTE";
                break;
            default:
                strReq = "ITEM_REQ_SILVER";
                break;
        }

        long reqValue = CSVDataParser.Instance.GetCSVIntData("Item", strReq, ItemOID);
        return reqValue;
    }

    /// <summary>
    /// Maps a shop to a fixed number per currency. Item, ItemEvent and SkillBook share one value,
    /// and anything unlisted gets the Silver value.
    /// </summary>
    public long GetEnumItemStoreReqPrice(ShopType StoreType)
    {
        switch (StoreType)
        {
            case ShopType.Silver:
                return 1913;
            case ShopType.Fame:
                return 1911;
            case ShopType.Keepsake:
                return 1914;
            case ShopType.Gold:
                return 1912;
            case ShopType.Contest:
                return 1920;
            case ShopType.Mileage:
                return 1915;
            case ShopType.Item:
                return 1916;
            case ShopType.ItemEvent:
                return 1916;    //Item으로 교체
            case ShopType.SkillBook:
                return 1916;    //Item으로 교체
            case ShopType.CashBag:
                return 1985;
            case ShopType.Contribute:
                return 1986;
        }

        return 1913;
    }

    /// <summary>
    /// Gives the player-data key of the shop's currency, which GetMyCurrentMoney passes to
    /// GetPlayerData. Item, SkillBook, ItemEvent and Default are not listed, so they get the Silver
    /// key.
    /// </summary>
    public long GetItemStoreFINPrice(ShopType StoreType)
    {
        switch (StoreType)
        {
            case ShopType.Silver:
                return 21021L;
            case ShopType.Fame:
                return 21035L;
            case ShopType.Keepsake:
                return 21052L;
            case ShopType.Gold:
                return 21019L;
            case ShopType.Contest:
                return 21100L;
            case ShopType.Mileage:
                return 21218L;
            case ShopType.CashBag:
                return 21209L;
            case ShopType.Contribute:
                return 24157L;
        }

        return 21021L;
    }

    /// <summary>
    /// String number shown for a shop's currency. GetStringNumberOfItemStore uses it for every shop
    /// except the item-priced ones, which show the required item's name instead; unlisted shops get
    /// the Silver number.
    /// </summary>
    public int GetItemStorePriceStr(ShopType StoreType)
    {
        switch (StoreType)
        {
            case ShopType.Silver:
                return 3900054;
            case ShopType.Fame:
                return 3900132;
            case ShopType.Keepsake:
                return 3900437;
            case ShopType.Gold:
                return 3900189;
            case ShopType.Contest:
                return 3900487;
            case ShopType.Mileage:
                return 3900488;
            case ShopType.CashBag:
                return 3901077;
            case ShopType.Contribute:
                return 3901082;
        }

        return 3900054;
    }

    /// <summary>
    /// Description string number for the currency; Gold, CashBag, Contribute and the item-priced
    /// shops are not listed and get the Silver one.
    /// </summary>
    public int GetItemStorePriceDescStrNum(ShopType StoreType)
    {
        switch (StoreType)
        {
            case ShopType.Silver:
                return 3900462;
            case ShopType.Fame:
                return 3900463;
            case ShopType.Keepsake:
                return 3900464;
            case ShopType.Contest:
                return 3900489;
            case ShopType.Mileage:
                return 3900490;
        }

        return 3900462;
    }

    /// <summary>
    /// Init_Store_Gold keeps only items whose ITEM_GOLDSHOP_TYPE column equals the chosen value, so
    /// these numbers must match that column.
    /// </summary>
    public enum CashType
    {
        Package = 1,
        Gain = 2,
        Assist = 3,
        RecruitBook = 4,
        /// <summary>
        /// 推荐_插入
        /// </summary>
        Recommend = 100,

        /// <summary>
        /// 默认_末尾
        /// </summary>
        Default = 101
    }

    /// <summary>
    /// One pending event item: SetEventCash stores it, and IsEventCashItem reports it once when its
    /// itemOID is positive.
    /// </summary>
    private CashItem _eventCashItem = new CashItem();

    public bool IsEventCashItem(out long itemOID)
    {
        if (_eventCashItem.itemOID > 0)
        {
            itemOID = _eventCashItem.itemOID;
            // Clearing here makes the report one-shot: a second call returns false until
            // SetEventCash stores a new item.
            SetEventCash(0, 0);
            return true;
        }

        itemOID = 0;
        return false;
    }

    /// <summary>
    /// Passing 0 and 0 clears the pending item, since IsEventCashItem only reports a positive
    /// itemOID.
    /// </summary>
    public void SetEventCash(long itemOID, long flag)
    {
        _eventCashItem.itemOID = (int)itemOID;
        _eventCashItem.flag = (int)flag;
    }

    /// <summary>
    /// Reads length bytes as pairs of 4-byte ints, itemOID then flag, with BitConverter's machine
    /// byte order. Each pass consumes 8 bytes, so with length 16 the loop runs at nIndex 0 and 8
    /// and stops at 16. Both lists are cleared first, so each call replaces the previous contents
    /// rather than adding to them.
    /// </summary>
    public void OnReceiveCashItemList(int length, params byte[] inputBuf)
    {
        _list_CashItem.Clear();
        _list_Contribute.Clear();

        int nIndex = 0;
        while (nIndex < length)
        {
            CashItem itemInfo;

            itemInfo.itemOID = System.BitConverter.ToInt32(inputBuf, nIndex);
            nIndex += sizeof(int);

            itemInfo.flag = System.BitConverter.ToInt32(inputBuf, nIndex);
            nIndex += sizeof(int);

            // Flags below 1000 are ordinary cash-shop entries, such as 1 or 2 that Init_Store_Gold
            // turns into an event label; 1000 and up go to the contribute list.
            if (itemInfo.flag < 1000)
            {
                _list_CashItem.Add(itemInfo);
            }
            else
            {
                _list_Contribute.Add(itemInfo);
            }
        }
    }

    /// <summary>
    /// Same 8-byte pair layout as OnReceiveCashItemList, but every entry goes into one list with no
    /// split by flag.
    /// </summary>
    public void OnReceiveCashBagItemList(int length, params byte[] inputBuf)
    {
        _list_CashBagItem.Clear();

        int nIndex = 0;
        while (nIndex < length)
        {
            CashItem itemInfo;

            itemInfo.itemOID = System.BitConverter.ToInt32(inputBuf, nIndex);
            nIndex += sizeof(int);

            itemInfo.flag = System.BitConverter.ToInt32(inputBuf, nIndex);
            nIndex += sizeof(int);

            _list_CashBagItem.Add(itemInfo);
        }
    }

    /// <summary>
    /// For item-priced shops (store types 7, 8 and 11) the label is the name string number of the
    /// required item, found through the column chosen by reqFiledType; every other shop gets its
    /// currency's string number.
    /// </summary>
    public int GetStringNumberOfItemStore(long storeType, long reqFiledType, long itemID)
    {
        if ((int)ShopType.Item == storeType || (int)ShopType.SkillBook == storeType || (int)ShopType.ItemEvent == storeType)
        {
            long ItemID = GetItemReqTypeID(reqFiledType, itemID);
            return (int)CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_NAME", ItemID);
        }

        return GetItemStorePriceStr((ShopType)storeType);
    }
    
    /// <summary>
    /// For item-priced shops the price is a count of the required item, read from ITEM_REQ_COUNT
    /// when reqFiledType is 1 and from ITEM_REQ_COUNT2 for any other value. Other shops use the
    /// discount-aware currency price, so Gold here can differ from its CSV value.
    /// </summary>
    public long GetItemStorePrice(long storeType, long reqFiledType, long itemID)
    {
        if ((int)ShopType.Item == storeType || (int)ShopType.SkillBook == storeType || (int)ShopType.ItemEvent == storeType)
        {
            if (reqFiledType == (int)StoreItemsInven.ItemReqFiled.ITEM_REQ_TYPE)
            {
                return CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_COUNT", itemID);
            }
            else
            {
                return CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_COUNT2", itemID);
            }
        }

        long req = Instance.GetItemStoreReqPriceByStoreType_CheckingDiscount((StoreItemsInven.ShopType)storeType, itemID);
        return req;
    }

    /// <summary>
    /// Reads player data under the currency key only, so for item-priced shops it reads the Silver
    /// key's value; the three-argument overload covers those shops.
    /// </summary>
    public long GetMyCurrentMoney(long storeType)
    {
        long itemOID = GetItemStoreFINPrice((ShopType)storeType);
        return CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, itemOID);
    }

    /// <summary>
    /// Contest filter values 1 to 3. The member name is used as the CSV column holding the item's
    /// requirement for that stat, so names must match the columns.
    /// </summary>
    public enum ContestStoreFild
    {
        ITEM_EQP_STR = 1,
        ITEM_EQP_INT,
        ITEM_EQP_WIL,
    }

    /// <summary>
    /// The enum name is the column: 1 reads ITEM_REQ_TYPE and 2 reads ITEM_REQ_TYPE2. Any other
    /// number becomes its own digits as the column name.
    /// </summary>
    public long GetItemReqTypeID(long reqFieldType, long itemID)
    {
        return CSVDataParser.Instance.GetCSVIntData("Item", ((ItemReqFiled)reqFieldType).ToString(), itemID);
    }

    /// <summary>
    /// Picks where the player's holding comes from: Item and ItemEvent count the required item in
    /// the nation inventory, Contribute reads the member's guild contribution, and every other
    /// shop, SkillBook included, reads player data under the currency key. Returns 0 when the item
    /// or guild member is not found.
    /// </summary>
    public long GetMyCurrentMoney(long storeType, long reqFieldType, long itemID)
    {
        long reqValue = 0;

        if ((int)ShopType.Item == storeType || (int)ShopType.ItemEvent == storeType)
        {
            long ItemID = GetItemReqTypeID(reqFieldType, itemID);
            LanvoTra.PlayerData.ItemComponent itemComp = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByID(ItemID);
            if (null != itemComp)
            {
                itemComp.GetData((int)ItemAttribute.Count, out reqValue);
            }
        }
        else if ((int)ShopType.Contribute == storeType)
        {
            long guildOid = GuildManager.Instance.GetMyGuildID();
            long charOid = CSPlayer.Instance.GetAID();
            GuildMember guildMember = GuildManager.Instance.FindGuildMember(guildOid, charOid);
            if (guildMember != null)
            {
                var contribute = guildMember.GetVarValue((long)GuildMemberComponentVARIABLEDefine.GM_CONTRIBUTION);
                reqValue = contribute;
            }
        }
        else
        {
            long itemOID = GetItemStoreFINPrice((ShopType)storeType);
            reqValue = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, itemOID);
        }

        return reqValue;
    }

    /// <summary>
    /// Returns the icon path of the required item for Item and ItemEvent rows with a positive
    /// itemID; every other case returns null, so callers must handle null.
    /// </summary>
    public string GetStringStoreItemPath(long storeType, long reqFiledType, long itemID)
    {
        if ((int)ShopType.Item == storeType || (int)ShopType.ItemEvent == storeType)
        {
            if (itemID > 0)
            {
                long ItemID = GetItemReqTypeID(reqFiledType, itemID);
                return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", ItemID);
            }
        }

        return null;
    }

    /// <summary>
    /// Builds Gold rows from the received cash-item list rather than the whole table. An item is
    /// kept only if its price in strPriceType is positive and its ITEM_GOLDSHOP_TYPE equals
    /// cashType. Each row stores buyability as 1 or 0, the raw flag, and an event label that keeps
    /// flag 1 or 2 and turns anything else into 0, so flag 5 gives label 0.
    /// </summary>
    private void Init_Store_Gold(CashType cashType, string strPriceType, ref StructSort tempData, ref CSVStream stream)
    {
        List<CashItem> list_cashitem = _list_CashItem;
        for (int row = 0, rowmax = list_cashitem.Count; row < rowmax; row++)
        {
            CashItem cashMallContent = list_cashitem[row];
            string ItemKey = cashMallContent.itemOID.ToString();

            long price = stream.GetIntData(ItemKey, strPriceType);

            if (price <= 0)
            {
                continue;
            }

            long filter = stream.GetIntData(ItemKey, "ITEM_GOLDSHOP_TYPE");

            if (filter != (int)cashType)
            {
                continue;
            }

            long flag = cashMallContent.flag;
            long purchasable = CSPlayer.Instance.IsBuyable(cashMallContent.itemOID) ? 1 : 0;
            long event_label = flag == 2 ? 2 : flag == 1 ? 1 : 0;

            tempData.AddData(cashMallContent.itemOID, purchasable, flag, cashMallContent.itemOID, event_label);
        }

        tempData.Sort(false, false, false, false);
    }
    /// <summary>
    /// Builds CashBag rows from the received cash-bag list, keeping items whose price is positive.
    /// Each row carries the flag, ITEM_TYPE and the price.
    /// </summary>
    private void Init_Store_CashBag(CashType cashType, string strPriceType, ref StructSort tempData, ref CSVStream stream)
    {
        for (int row = 0, rowmax = _list_CashBagItem.Count; row < rowmax; row++)
        {
            CashItem cashMallContent = _list_CashBagItem[row];
            string ItemKey = cashMallContent.itemOID.ToString();

            long price = stream.GetIntData(ItemKey, strPriceType);

            if (price <= 0)
            {
                continue;
            }

            long filter = stream.GetIntData(ItemKey, "ITEM_TYPE");

            long flag = cashMallContent.flag;

            tempData.AddData(cashMallContent.itemOID, flag, filter, price);
        }

        tempData.Sort(false, true, false, false);
    }

    /// <summary>
    /// Returns true to skip a row. DEFAULT means no filter, so nothing is skipped; otherwise a row
    /// is kept only when target equals the filter. Filter 3 keeps an itemType 3 row and skips an
    /// itemType 4 row.
    /// </summary>
    private bool IsStoreFiltering(long filter, long tartget)
    {
        if (filter == SwitchConstant.DEFAULT || filter == tartget)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Skips items that do not require the stat chosen by the filter. For example, with the
    /// ITEM_EQP_STR filter an item needing 20 of that stat is kept and one needing none is skipped.
    /// </summary>
    private bool IsStoreFiltering_Contest(long filter, long value)
    {
        if (filter == SwitchConstant.DEFAULT || value > 0)
        {
            return false;
        }

        return true;
    }

    //스토어 마일리지 열화 처리
    private bool IsStoreFiltering_Mileage(long itemID, ServerType curServer)
    {
        // Returns true to hide an item: the trade-discount item when the first config flag is set,
        // and the mileage-only item on any server type except the two listed.
        if (GlobalConfig.Instance.IsMobage && itemID == GlobalVar.CONST_TRADEDISCOUNT_ITEMID)
        {
            return true;
        }
        else if (itemID == GlobalVar.CONST_ONLY_MILEAGE_ITEM && curServer != ServerType.DAUM_MOBILE && curServer != ServerType.DAUM_MOBILE_Test)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Rebuilds BuyInven for one shop. Gold and CashBag draw from the received lists. Every other
    /// shop walks each key of the Item table, skips rows whose ITEM_STORE_ACTIVE is not 1, and adds
    /// rows by shop rules. filter_01 and filter_02 come from the UI, and SwitchConstant.DEFAULT
    /// means no filter.
    /// </summary>
    public void InitBuyItemInven(ShopType storetype, CashType cashType, long filter_01, long filter_02)
    {
        StructSort tempData = new StructSort();

        // For Item, ItemEvent and SkillBook this is ITEM_REQ_TYPE, so "price" below is a required
        // item id, and a positive value means the item can be bought with it.
        string strPriceType = GetItemStoreReqPrice(storetype);
        CSVStream stream = CSVDataParser.Instance.GetCSVTable("Item");

        if (storetype == ShopType.Gold)
        {
            Init_Store_Gold(cashType, strPriceType, ref tempData, ref stream);
        }
        else if (storetype == ShopType.CashBag)
        {
            Init_Store_CashBag(cashType, strPriceType, ref tempData, ref stream);
        }
        else
        {
            ServerType curServer = GlobalConfig.Instance.GetServerType();
            List<string> lStreamKeys = stream.GetKeyList();
            
            for (int row = 0, rowmax = lStreamKeys.Count; row < rowmax; row++)
            {
                string ItemKey = lStreamKeys[row];

                long visible = stream.GetIntData(ItemKey, "ITEM_STORE_ACTIVE");

                if (1 != visible)
                {//아이템 상점 활성화 값 체크
                    continue;
                }

                long price = stream.GetIntData(ItemKey, strPriceType);

                long itemOid = CSVStream.GetInt(ItemKey);
                long itemType = stream.GetIntData(ItemKey, "ITEM_TYPE");
                long levelOrder = stream.GetIntData(ItemKey, "ITEM_REQ_UP_LV");
                long itemGrade = stream.GetIntData(ItemKey, "ITEM_GRADE");
                long sortOrder = stream.GetIntData(ItemKey, "ITEM_STORE_SORT_ORDER");
                long iItemStoreEvent = stream.GetIntData(ItemKey, "ITEM_STORE_EVENT");

                // Item shop, non-event and non-skill-book rows. One item can give two rows, one
                // per required-item column, tagged 1 or 2 so later price, name and icon lookups
                // read the right column. With a filter, a row is kept only when its required item
                // id equals filter_01, so filter 5001 keeps the TYPE2 row of an item whose
                // ITEM_REQ_TYPE2 is 5001 and drops its TYPE row.
                if (storetype == ShopType.Item && iItemStoreEvent == 0 && stream.GetIntData(ItemKey, "ITEM_SKILLBOOK") <= 0)
                {
                    long reqType2 = stream.GetIntData(ItemKey, "ITEM_REQ_TYPE2");

                    if (filter_01 == SwitchConstant.DEFAULT)
                    {
                        if (price > 0)
                        {
                            tempData.AddData(itemOid, itemType, itemGrade, (int)ItemReqFiled.ITEM_REQ_TYPE, 0);
                        }

                        if (reqType2 > 0)
                        {
                            tempData.AddData(itemOid, itemType, itemGrade, (int)ItemReqFiled.ITEM_REQ_TYPE2, 0);
                        }
                    }
                    else
                    {
                        if (price > 0 && filter_01 == price)
                        {
                            tempData.AddData(itemOid, itemType, itemGrade, (int)ItemReqFiled.ITEM_REQ_TYPE, sortOrder);
                        }

                        if (reqType2 > 0 && filter_01 == reqType2)
                        {
                            tempData.AddData(itemOid, itemType, itemGrade, (int)ItemReqFiled.ITEM_REQ_TYPE2, sortOrder);
                        }
                    }
                }

                // Event shop: rows with ITEM_STORE_EVENT 1 that are not skill books, split into
                // two columns as for Item, keeping sortOrder even without a filter. With no
                // filter, items that IsSpecialFreeItem reports get a TYPE row even when their
                // price is not positive.
                if (storetype == ShopType.ItemEvent)
                {
                    if (iItemStoreEvent == 1 && stream.GetIntData(ItemKey, "ITEM_SKILLBOOK") <= 0)
                    {
                        long reqType2 = stream.GetIntData(ItemKey, "ITEM_REQ_TYPE2");

                        if (filter_01 == SwitchConstant.DEFAULT)
                        {
                            if (CSVDataParser.Instance.IsSpecialFreeItem(itemOid))
                            {
                                if (CSUtils.IsDebug())
                                    Debug.Log("IsSpecialFreeItem:" + itemOid);
                                tempData.AddData(itemOid, itemType, itemGrade, (int)ItemReqFiled.ITEM_REQ_TYPE, sortOrder);
                            }

                            if (price > 0)
                            {
                                tempData.AddData(itemOid, itemType, itemGrade, (int)ItemReqFiled.ITEM_REQ_TYPE, sortOrder);
                            }

                            if (reqType2 > 0)
                            {
                                tempData.AddData(itemOid, itemType, itemGrade, (int)ItemReqFiled.ITEM_REQ_TYPE2, sortOrder);
                            }
                        }
                        else
                        {
                            if (price > 0 && filter_01 == price)
                            {
                                tempData.AddData(itemOid, itemType, itemGrade, (int)ItemReqFiled.ITEM_REQ_TYPE, sortOrder);
                            }

                            if (reqType2 > 0 && filter_01 == reqType2)
                            {
                                tempData.AddData(itemOid, itemType, itemGrade, (int)ItemReqFiled.ITEM_REQ_TYPE2, sortOrder);
                            }
                        }
                    }

                }
                else if (storetype == ShopType.SkillBook)
                {
                    // Skill-book rows ignore both filters and the event flag. They carry the use
                    // time and the required count for their column instead of type and grade,
                    // which is why they are sorted with their own flags below.
                    if (stream.GetIntData(ItemKey, "ITEM_SKILLBOOK") > 0)
                    {
                        long reqType2 = stream.GetIntData(ItemKey, "ITEM_REQ_TYPE2");

                        long itemLimitTime = stream.GetIntData(ItemKey, "ITEM_USE_TIME");
                        long req_count_1 = stream.GetIntData(ItemKey, "ITEM_REQ_COUNT");
                        long req_count_2 = stream.GetIntData(ItemKey, "ITEM_REQ_COUNT2");

                        if (price > 0)
                        {
                            tempData.AddData(itemOid, itemLimitTime, req_count_1, (int)ItemReqFiled.ITEM_REQ_TYPE, 0);
                        }

                        if (reqType2 > 0)
                        {
                            tempData.AddData(itemOid, itemLimitTime, req_count_2, (int)ItemReqFiled.ITEM_REQ_TYPE2, 0);
                        }
                    }
                }
                //아이템, 스킬북, 이벤트 상점 판매 품목 리스트 필터 추가 예외 처리
                else
                {
                    // In a currency shop, a non-positive price means the item is not sold there.
                    if (price <= 0)
                    {
                        continue;
                    }

                    //스토어 타입에 따라 필터 처리
                    switch (storetype)
                    {
                        // Silver filters on item type; Fame on grade; Keepsake on grade with
                        // filter_01 and then on type with filter_02.
                        case ShopType.Silver:
                            if (IsStoreFiltering(filter_01, itemType))
                            {
                                continue;
                            }
                            break;
                        case ShopType.Fame:
                            if (IsStoreFiltering(filter_01, itemGrade))
                            {
                                continue;
                            }
                            break;
                        case ShopType.Keepsake:
                            if (IsStoreFiltering(filter_01, itemGrade))
                            {
                                continue;
                            }

                            if (IsStoreFiltering(filter_02, itemType))
                            {
                                continue;
                            }
                            break;
                        case ShopType.Contest:
                            // The enum name of filter_01 picks the stat column. With DEFAULT the
                            // value read does not matter, because IsStoreFiltering_Contest keeps
                            // the row anyway.
                            long reqDetail = stream.GetIntData(ItemKey, ((ContestStoreFild)filter_01).ToString());
                            if (IsStoreFiltering_Contest(filter_01, reqDetail))
                            {
                                continue;
                            }
                            break;
                        // Mileage and Contribute take every row with a positive price.
                        case ShopType.Mileage:
                            break;
                        case ShopType.Contribute:
                            break;
                        // Item also reaches this switch after its own block above; continuing here
                        // stops it from adding a second, plain row.
                        default:
                            continue;
                    }

                    // Currency-shop rows store type, grade and required level for the sort.
                    tempData.AddData(itemOid, itemType, itemGrade, levelOrder);
                }
            }

            if (storetype == ShopType.SkillBook)
            {
                tempData.Sort(false, false, true, false);
            }
            else
            {
                tempData.Sort(true, true, true, false);
            }

            lStreamKeys = null;
            stream = null;
        }

        // Clearing before the refill means a shop with no matching rows shows an empty list.
        BuyInven.ClearData();
        BuyInven.OnePageItemCount = 10;
        BuyInven.CurPageNumber = 1;

        int indexcount = 0;
        for (int row = 0, rowmax = tempData.GetSize(); row < rowmax; row++)
        {
            LongSortingData stData;
            tempData.GetData(row, out stData);

            // Rows are numbered from 0 in sorted order. The item id serves as both the text key
            // and the key value, and Key1 to Key3 carry whatever the shop's AddData stored.
            BuyInven.AddData(indexcount++, 0, stData.KeyValue.ToString(), stData.KeyValue, stData.Key1, stData.Key2, stData.Key3, SortingDataType.SDT_Normal, true);
        }

        // Ceiling division with at least one page, since C# integer division truncates toward
        // zero: 0 rows give -1/10+1 = 1 page, 10 rows give 1, and 11 give 2.
        BuyInven.MaxPageCount = (BuyInven.GetRowSize() - 1) / BuyInven.OnePageItemCount + 1;

        tempData.Reset();
    }
}
