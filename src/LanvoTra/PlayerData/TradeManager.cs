/*
 * Client-side store of trade listings and sender of trade requests. Search and my-list requests
 * clear m_tradesList, encode their filters and send a packet. GetNewTrade adds listings and reuses
 * one already stored under the same ID; lookups go by trade ID or by the entity ID of the attached
 * item or commander. Every request except adding a slot first passes IsSendableReqSearchTrade,
 * which consults the shared rate limiter, and is then refused while IsTradeSendRequest is set. A
 * successful send sets that flag, which also raises a blocking UI until the flag is set back to
 * false.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    public class TradeManager
    {
        //# static
        static TradeManager instance = null;
        //# member variable

        public List<Trade> m_tradesList = new List<Trade>();

        /// <summary>
        /// Creating an object here without going through Instance skips Init, so _reqTimeout stays
        /// null and every guarded request throws when IsSendableReqSearchTrade calls it.
        /// </summary>
        public TradeManager()
        {

        }

        /// <summary>
        /// Creates the single instance on first access and runs Init at once, so callers get an
        /// object whose counters are zeroed and whose rate limiter is built.
        /// </summary>
        public static TradeManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new TradeManager();
                    instance.Init();
                }

                return instance;
            }
        }

        /// <summary>
        /// Init sets both counters to zero, and this class never writes them afterwards, so any
        /// other value comes from callers through the public setters.
        /// </summary>
        public long MyGoodsItemCount { get; set; }
        public long MyGoodsCmdCount { get; set; }

        /// <summary>
        /// Built in Init from the trade term and times constants; IsSendableReqSearchTrade checks
        /// it before every guarded request.
        /// </summary>
        CSRequestTimeout _reqTimeout;
        /// <summary>
        /// Backing field for IsTradeSendRequest; write through the property so the blocking UI
        /// stays paired with the flag.
        /// </summary>
        bool _isTradeSendRequest = false;

        void Init()
        {
            MyGoodsItemCount = 0;
            MyGoodsCmdCount = 0;

            _reqTimeout = new CSRequestTimeout(GlobalVar.CONST_REQTIMEOUT_TERM_TRADE, GlobalVar.CONST_REQTIMEOUT_TIMES_TRADE);
        }

        /// <summary>
        /// An existing trade with the same ID comes back with IsNew false, even when TradeType
        /// differs. Otherwise item and commander types create and append an empty trade. Any other
        /// type returns null with IsNew still true and stores nothing. The new trade's ID is not
        /// set here, so FindTrade finds it only once its VAR_TRADE_ID data matches.
        /// </summary>
        public Trade GetNewTrade(long TradeID, long TradeType, out bool IsNew)
        {
            Trade findTrade = FindTrade(TradeID);
            if (findTrade != null)
            {
                IsNew = false;
                return findTrade;
            }
            IsNew = true;

            Trade newTrade = null;
            if (TradeType == (long)TRADE_TYPE.TRDTYPE_ITEM)
            {
                newTrade = new TradeItem();
            }
            else if (TradeType == (long)TRADE_TYPE.TRDTYPE_COMMANDER)
            {
                newTrade = new TradeCommander();
            }
            else
            {
                //구매용 다른데이터 또는 
                return null;
            }

            m_tradesList.Add(newTrade);

            return newTrade;
        }

        /// <summary>
        /// Linear scan that reads each trade's ID through GetData; the first match wins, so when
        /// two trades share an ID the later one is never returned.
        /// </summary>
        public Trade FindTrade(long TradeID)
        {
            for (int i = 0; i < m_tradesList.Count; ++i)
            {
                Trade findTrade = m_tradesList[i];
                long tradeID = 0;
                findTrade.GetData((int)VAR_TRADE.VAR_TRADE_ID, out tradeID);

                if (TradeID == tradeID)
                {
                    return findTrade;
                }
            }
            return null;
        }

        /// <summary>
        /// The search and my-list requests call this before sending, so results from an earlier
        /// request are gone once the new request goes out.
        /// </summary>
        public void ClearTrade()
        {
            m_tradesList.Clear();
        }

        /// <summary>
        /// Returns null both when no trade has this ID and when the matching trade is a commander
        /// listing.
        /// </summary>
        public ItemComponent FindTradeItem(long TradeID)
        {
            Trade findTrade = FindTrade(TradeID);
            if (findTrade != null)
            {
                if (findTrade.GetMyType() == TRADE_TYPE.TRDTYPE_ITEM)
                {
                    TradeItem tradeItem = (TradeItem)findTrade;
                    return tradeItem.m_attatchedItem;
                }
            }
            return null;
        }

        public Commander FindTradeCmd(long TradeID)
        {
            Trade findTrade = FindTrade(TradeID);
            if (findTrade != null)
            {
                if (findTrade.GetMyType() == TRADE_TYPE.TRDTYPE_COMMANDER)
                {
                    TradeCommander tradeCmd = (TradeCommander)findTrade;
                    return tradeCmd.m_attatchedCommander;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Returns -1 when no commander trade has this ID; otherwise returns the commander's CMDID,
        /// a different field from the EID that GetCommanderInfoFromTradeByEID matches on.
        /// </summary>
        public long GetTradeCmdOriginalID(long TradeID)
        {
            long cmdID = -1;
            Commander commander = FindTradeCmd(TradeID);
            if (commander != null)
            {
                commander.GetData((int)VAR_COMMANDER.VAR_COMMANDER_CMDID, out cmdID);
            }

            return cmdID;
        }

        /// <summary>
        /// Item counterpart: -1 when no item trade matches, otherwise the item's ITEMID rather than
        /// its EID.
        /// </summary>
        public long GetTradeItemOriginalID(long TradeID)
        {
            long itemID = -1;
            ItemComponent item = FindTradeItem(TradeID);
            if (item != null)
            {
                item.GetData((int)VAR_ItemComponent.VAR_ITEM_ITEMID, out itemID);
            }

            return itemID;
        }

        /// <summary>
        /// Trade IDs of the listings of one type, in stored order; the list is empty when none
        /// match.
        /// </summary>
        public List<long> GetTradeTypeList(TRADE_TYPE type)
        {
            List<long> onlineFriends = new List<long>();

            for (int i = 0; i < m_tradesList.Count; ++i)
            {
                Trade frd = m_tradesList[i];

                if (frd.GetMyType() == type)
                {
                    long oid = 0;
                    frd.GetData((int)VAR_TRADE.VAR_TRADE_ID, out oid);
                    onlineFriends.Add(oid);
                }
            }

            return onlineFriends;
        }

        /// <summary>
        /// Counts the listings of one type without building a list; returns zero when the store is
        /// empty.
        /// </summary>
        public long GetTradeTypeCount(TRADE_TYPE type)
        {
            long count = 0;

            for (int i = 0; i < m_tradesList.Count; ++i)
            {
                Trade frd = m_tradesList[i];

                if (frd.GetMyType() == type)
                {
                    ++count;
                }
            }

            return count;
        }

        /// <summary>
        /// IDs of all listings, matching m_tradesList index for index.
        /// </summary>
        public List<long> GetTradeList()
        {
            List<long> onlineFriends = new List<long>();

            for (int i = 0; i < m_tradesList.Count; ++i)
            {
                Trade frd = m_tradesList[i];
                long oid = 0;
                frd.GetData((int)VAR_TRADE.VAR_TRADE_ID, out oid);
                onlineFriends.Add(oid);
            }

            return onlineFriends;
        }

        /// <summary>
        /// Matches on the commander's EID, not the trade ID, and checks only commander listings, so
        /// an item listing whose item has the same EID is never returned.
        /// </summary>
        public Commander GetCommanderInfoFromTradeByEID(long CommanderID) 
        {
            for (int index = 0; index < m_tradesList.Count; index++)
            {
                Trade trade = m_tradesList[index];

                if ((TRADE_TYPE)trade.GetMyType() == TRADE_TYPE.TRDTYPE_COMMANDER)
                {
                    TradeCommander commanderTrade = trade as TradeCommander;
                    long cmdID = 0;
                    
                    // The attached commander is read with no null check, so every commander
                    // listing must have one attached when this runs.
                    commanderTrade.m_attatchedCommander.GetData((int)VAR_COMMANDER.VAR_COMMANDER_EID, out cmdID);

                    if (cmdID == CommanderID)
                    {
                        return commanderTrade.m_attatchedCommander;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Item counterpart: matches VAR_ITEM_EID on attached items and returns the first hit, or
        /// null.
        /// </summary>
        public ItemComponent GetItemInfoFromTradeByEID(long ItemEID)
        {
            for (int index = 0; index < m_tradesList.Count; index++)
            {
                Trade trade = m_tradesList[index];

                if ((TRADE_TYPE)trade.GetMyType() == TRADE_TYPE.TRDTYPE_ITEM)
                {
                    TradeItem itemTrade = trade as TradeItem;
                    long itemID = 0;

                    itemTrade.m_attatchedItem.GetData((int)VAR_ItemComponent.VAR_ITEM_EID, out itemID);

                    if (itemID == ItemEID)
                    {
                        return itemTrade.m_attatchedItem;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// When the rate limiter's check fails, shows TRDSYS_SEARCH_WARNING with the term and times
        /// constants as its arguments and returns false; callers then send nothing.
        /// </summary>
        public bool IsSendableReqSearchTrade()
        {
            if (_reqTimeout.Check_ReqTime() == false)
            {
                MsgSystem.Instance.OnMsg("TRDSYS_SEARCH_WARNING", new object[] { GlobalVar.CONST_REQTIMEOUT_TERM_TRADE, GlobalVar.CONST_REQTIMEOUT_TIMES_TRADE });
                return false;
            }

            return true;
        }

        public bool IsTradeSendRequest
        {
            get { return _isTradeSendRequest; }
            // Acts only when the value changes, so the blocking UI is added once on false-to-true
            // and removed once on true-to-false; assigning the same value again does nothing.
            set
            {
                if (_isTradeSendRequest != value)
                {
                    if (value == true)
                    {
                        MelbeTra.GUIManager.Instance.AddBlockStateUI();
                    }
                    else
                    {
                        MelbeTra.GUIManager.Instance.DeleteBlockStateUI();                    
                    }
                    _isTradeSendRequest = value;
                }
            }
        }

        /// <summary>
        /// Sends an already encoded search buffer as an item data request. The list is cleared only
        /// after both checks pass, so a refused request leaves the current results in place.
        /// </summary>
        public void SendTradeItemList(int dataLength, byte[] Src)
        {
            if (IsSendableReqSearchTrade() == false)
            {
                return;
            }

            if (IsTradeSendRequest == true)
            {
                return;
            }
            // instance is the static singleton field rather than this; the two are the same object
            // when reached through Instance.
            instance.ClearTrade();
            
            VariableStringPacket_Parameter parameter = new VariableStringPacket_Parameter();
            parameter.commandID = (long)PacketCommandID.TRADE_REQ_ITEM_DATA;
            // dataLength marks the end of the encoded data inside the larger 1024-byte buffer.
            CSGameConnector.Instance.SendBinaryPacket(parameter, dataLength, Src, VarOwnerType.DataVarValueList, (int)CSPlayer.Instance.GetAID());
            // Set only after the send; it raises the blocking UI, and every guarded request is
            // refused until the flag is set back to false.
            IsTradeSendRequest = true;
        }

        /// <summary>
        /// Encodes the item search filters as consecutive longs in a fixed order: min and max
        /// level, min and max enchant, nameCount, then nameCount IDs from itemList, then grade,
        /// type, page and sort column. With nameCount 2 that is 4 + 1 + 2 + 4 = 11 values. itemList
        /// must hold at least nameCount entries, or the indexing throws.
        /// </summary>
        public void MakeRequestItemList(List<long> itemList, long nameCount,  long minLevel,long maxLevel, long minEnchant,long maxEnchant,long grade,long type,long page,long Sortcolumn)
        {
            int byteSize = 1024;

            byte[] dataBuffer = new byte[byteSize];

            int length = 0;
            int dataLength = 0;

            // Each PushBackLong writes at offset length and returns the new end offset in
            // dataLength; copying that back into length before the next call keeps each value from
            // overwriting the one before.
            VarParser.PushBackLong(minLevel, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(maxLevel, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(minEnchant, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(maxEnchant, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(nameCount, out dataLength, length, dataBuffer);

            length = dataLength;
            for (int list = 0; list < nameCount; ++list)
            {
                VarParser.PushBackLong(itemList[list], out dataLength, length, dataBuffer);
                length = dataLength;
            }

            VarParser.PushBackLong(grade, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(type, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(page, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(Sortcolumn, out dataLength, length, dataBuffer);
            length = dataLength;

            if (CSUtils.IsDebug() == true)
            {
                Debug.Log("Success MakeRequestItemList nameCount = " + nameCount + " minLevel = " + minLevel + " maxLevel = " + maxLevel +
                    " minEnchant = " + minEnchant + " maxEnchant = " + maxEnchant + " grade = " + grade + " type = " + type + " page = " + page + " Sortcolumn = " + Sortcolumn);
            }
            
            // The busy and rate checks happen inside SendTradeItemList, so the encoding is done
            // even when the send is then refused.
            SendTradeItemList(dataLength, dataBuffer);
        }

        /// <summary>
        /// Same gate and clearing order as SendTradeItemList, but sends TRADE_REQ_CMD_DATA.
        /// </summary>
        public void SendTradeCmdList(int dataLength, byte[] Src)
        {
            if (IsSendableReqSearchTrade() == false)
            {
                return;
            }
            if (IsTradeSendRequest == true)
            {
                return;
            }
            instance.ClearTrade();
            
            VariableStringPacket_Parameter parameter = new VariableStringPacket_Parameter();
            parameter.commandID = (long)PacketCommandID.TRADE_REQ_CMD_DATA;
            CSGameConnector.Instance.SendBinaryPacket(parameter, dataLength, Src, VarOwnerType.DataVarValueList, (int)CSPlayer.Instance.GetAID());
            IsTradeSendRequest = true;
        }

        /// <summary>
        /// Commander search layout: country, min and max level, nameCount, the nameCount IDs, then
        /// grade, type, mosType, page and sort column, which is nine longs when nameCount is 0.
        /// itemList must again hold at least nameCount entries.
        /// </summary>
        public void MakeRequestCmdList(List<long> itemList, long nameCount, long country, long minLevel, long maxLevel, long grade, long type, long mosType, long page, long Sortcolumn)
        {
            int byteSize = 1024;

            byte[] dataBuffer = new byte[byteSize];

            int length = 0;
            int dataLength = 0;

            VarParser.PushBackLong(country, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(minLevel, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(maxLevel, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(nameCount, out dataLength, length, dataBuffer);

            length = dataLength;
            for (int list = 0; list < nameCount; ++list)
            {
                VarParser.PushBackLong(itemList[list], out dataLength, length, dataBuffer);
                length = dataLength;
            }

            VarParser.PushBackLong(grade, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(type, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(mosType, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(page, out dataLength, length, dataBuffer);
            length = dataLength;
            VarParser.PushBackLong(Sortcolumn, out dataLength, length, dataBuffer);
            length = dataLength;

            if (CSUtils.IsDebug() == true)
            {
                Debug.Log("Success MakeRequestItemList nameCount = " + nameCount + " country " + country + " minLevel = " + minLevel + " maxLevel = " + maxLevel +
                    " grade = " + grade + " type = " + type + " mosType = " + mosType + " page = " + page + " Sortcolumn = " + Sortcolumn);
            }

            SendTradeCmdList(dataLength, dataBuffer);
        }

        /// <summary>
        /// Asks for one page of the player's own listings and clears the local list first, like the
        /// searches.
        /// </summary>
        public void RequestTraadeMyList(long page)
        {
            if (IsSendableReqSearchTrade() == false)
            {
                return;
            }
            if (IsTradeSendRequest == true)
            {
                return;
            }
            instance.ClearTrade();

            long aid = CSPlayer.Instance.GetAID();

            // Every request in this class sends its data vars before the command, all tagged with
            // the same player AID.
            CSGameConnector.Instance.SendVarOne((int)TRADE_REQ_REQ_DATA.DATA_PAGE, page, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.TRADE_REQ_MY_DATA, VarOwnerType.CommandOwnerType, aid);
            IsTradeSendRequest = true;

            if (CSUtils.IsDebug())
            {
                Debug.Log("RequestTraadeMyList");
            }
        }

        /// <summary>
        /// The first debug log runs before the checks, so it appears even for a refused request;
        /// the second marks an actual send. Sends type, ID, price and expiry type, and leaves
        /// m_tradesList unchanged.
        /// </summary>
        public void RequestTraadeAddGoods(long type, long ID, long price, long endTimeType)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("type = " + type + " ID = " + ID + " price = " + price + " endTimeType = " + endTimeType);
            }
            if (IsSendableReqSearchTrade() == false)
            {
                return;
            }
            if (IsTradeSendRequest == true)
            {
                return;
            }

            long aid = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendVarOne((int)TRADE_ADD_REQ_DATA.DATA_TYPE, type, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne((int)TRADE_ADD_REQ_DATA.DATA_ID, ID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne((int)TRADE_ADD_REQ_DATA.DATA_PRICE, price, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne((int)TRADE_ADD_REQ_DATA.DATA_EXPIRED, endTimeType, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.TRADE_REQ_ADD, VarOwnerType.CommandOwnerType, aid);
            IsTradeSendRequest = true;

            if (CSUtils.IsDebug())
            {
                Debug.Log("RequestTraadeAddGoods Success type = " + type + " ID = " + ID + "price = " + price + " endTimeType =" + endTimeType);
            }            
        }

        /// <summary>
        /// Cancel, buy, get-money and hold follow the same gate but do not clear m_tradesList.
        /// </summary>
        public void RequestTraadeCancel(long tradeID, long expired)
        {
            if (IsSendableReqSearchTrade() == false)
            {
                return;
            }
            if (IsTradeSendRequest == true)
            {
                return;
            }

            long aid = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendVarOne((int)TRADE_CANCEL_REQ_DATA.DATA_TRADEID, tradeID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne((int)TRADE_CANCEL_REQ_DATA.DATA_EXPIRED, expired, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.TRADE_REQ_CANCEL, VarOwnerType.CommandOwnerType, aid);
            IsTradeSendRequest = true;
        }

        public void RequestTraadeBuy(long tradeID)
        {
            if (IsSendableReqSearchTrade() == false)
            {
                return;
            }
            if (IsTradeSendRequest == true)
            {
                return;
            }

            long aid = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendVarOne((int)TRADE_BUY_REQ_DATA.DATA_TRADEID, tradeID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.TRADE_REQ_BUY, VarOwnerType.CommandOwnerType, aid);
            IsTradeSendRequest = true;
        }

        /// <summary>
        /// useItem goes out as a separate var next to the trade ID.
        /// </summary>
        public void RequestTraadeGetMoney(long tradeID, long useItem)
        {
            if (IsSendableReqSearchTrade() == false)
            {
                return;
            }
            if (IsTradeSendRequest == true)
            {
                return;
            }

            long aid = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendVarOne((int)TRADE_GETMONEY_REQ_DATA.DATA_TRADEID, tradeID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne((int)TRADE_GETMONEY_REQ_DATA.DATA_USEITEM, useItem, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.TRADE_REQ_GETMONEY, VarOwnerType.CommandOwnerType, aid);
            IsTradeSendRequest = true;
        }

        /// <summary>
        /// Adding a slot skips both the rate check and the busy flag, so it can go out while
        /// another trade request is pending, and it raises no blocking UI.
        /// </summary>
        public void RequestTraadeAddSlot()
        {
            long aid = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendCommandOne(PacketCommandID.TRADE_REQ_ADD_SLOT, VarOwnerType.CommandOwnerType, aid);
        }

        /// <summary>
        /// Sends the trade ID and HoldType as the two TRADE_HOLD vars, then TRADE_REQ_HOLD.
        /// </summary>
        public void RequestTraadeGoodsHold(long TradeID, long HoldType)
        {
            if (IsSendableReqSearchTrade() == false)
            {
                return;
            }

            if (IsTradeSendRequest == true)
            {
                return;
            }

            long aid = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendVarOne((int)TRADE_HOLD_REQ_DATA.TRADE_HOLD_TRADEID, TradeID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne((int)TRADE_HOLD_REQ_DATA.TRADE_HOLD_CHANGE_TYPE, HoldType, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.TRADE_REQ_HOLD, VarOwnerType.CommandOwnerType, aid);
            IsTradeSendRequest = true;
        }
    }
}
