/*
 * Runs the gear (bag) window: it fills the item table from the player's nation inventory, prices
 * the selected items for sale, checks use, sell, sort and slot-expansion requests, and sends the
 * confirmed sales to the server. Table rows carry the item ID as KeyValue and the inventory index
 * as par3, and every method reads them that way. The sort button and silver boxes run on timers:
 * SGTimer calls back by method name, and these methods reschedule or close windows.
 * CSSupportManager.IsRequestConsumeMaterial is shared state: the silver-box gauge sets it, and
 * while it is true the use, sell, expand and sort requests return at once.
 */
using PlayerData = LanvoTra.PlayerData;
using System;
using System.Collections.Generic;
using LanvoTra; 
using UnityEngine;
using LitJson;
using System.Xml.Serialization;


namespace MelbeTra
{
    public partial class GUIManager
    {
        #region Items
        #region From Server
        /// <summary>
        /// Sends one sell per selected row after the user confirms: var 17 gets the item ID, var 18
        /// gets the inventory index, then CONFIRM_MULTISELLITEMS is sent. The two vars must be sent
        /// before each command, because every command goes with the vars just set. If nothing is
        /// selected, or the window or table is missing, nothing is sent.
        /// </summary>
        public void Update_Confirm_MultiSellItems()
        {
            string controlPath = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_CompulsoryGUI_CommanderUI_5202_WIN_Gear);
            BitWindow window = FindGUIWindow(controlPath) as BitWindow;

            if (window != null)
            {
                BitTextureTable table = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
                if (table != null)
                {
                    long aid = CSPlayer.Instance.GetAID();
                    List<SortingData> itemList = table.GetSelectedItemList();
                    if (itemList != null)
                    {
                        for (int i = 0; i < itemList.Count; ++i )
                        {
                            SortingData selectedItem = itemList[i];
                            long keyValue = selectedItem.KeyValue;
                            long itemIndex = selectedItem.par3;

                            CSGameConnector.Instance.SendVarOne(17, keyValue, VarOwnerType.DataVarValueList, aid);
                            CSGameConnector.Instance.SendVarOne(18, itemIndex, VarOwnerType.DataVarValueList, aid);
                            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CONFIRM_MULTISELLITEMS, VarOwnerType.CommandOwnerType, aid);

                        }
                    }                   
                }
            }
        }

        /// <summary>
        /// Group sell: only the first selected row is used as the seed. GetSameItemList gathers
        /// that item plus other copies of the same ID that are neither enchanted nor locked, up to
        /// Min_CWarWinRateBattleCount entries. Each gathered item is then sent with the same var
        /// 17, var 18, command sequence as the multi-sell.
        /// </summary>
        public void Update_Confirm_SellItems_Group()
        {
            string controlPath = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_CompulsoryGUI_CommanderUI_5202_WIN_Gear);
            BitWindow window = FindGUIWindow(controlPath) as BitWindow;
            if (window != null)
            {
                BitTextureTable table   = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
                if (table != null)
                {
                    long aid = CSPlayer.Instance.GetAID();
                    List<SortingData> itemList = table.GetSelectedItemList();
                    if (itemList != null && itemList.Count > 0)
                    {
                        SortingData selectedItem    = itemList[0];
                        long keyValue               = selectedItem.KeyValue;
                        long itemIndex              = selectedItem.par3;

                        List<ItemInInventory> products;
                        // With exceptEnchant true, copies that are enchanted or locked are left
                        // out. The seed is always in the list, so it is always sold.
                        Instance.GetSameItemList(keyValue, itemIndex, out products, Min_CWarWinRateBattleCount, true);

                        foreach (ItemInInventory item in products)
                        {
                            long _keyValue              = item.m_itemID;
                            long _itemIndex             = item.m_itemIndex;

                            CSGameConnector.Instance.SendVarOne(17, _keyValue, VarOwnerType.DataVarValueList, aid);
                            CSGameConnector.Instance.SendVarOne(18, _itemIndex, VarOwnerType.DataVarValueList, aid);
                            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CONFIRM_MULTISELLITEMS, VarOwnerType.CommandOwnerType, aid);
                        }
                    }                   
                }
            }
        } 
        #endregion From Server

        #region Window
        /// <summary>
        /// Adds up the sell price of every selected row and writes the total to the price label. If
        /// any selected row has no matching inventory component, the method returns and the label
        /// keeps its old text.
        /// </summary>
        public void Update5202_GRP_SellLayer(BitTextureTable table)
        {
            BitWindow window = GetWindow(table);
            if (window != null)
            {
                long totalPrice = 0;
                List<SortingData> itemList = table.GetSelectedItemList();
                if (itemList != null)
                {
                    for (int i = 0; i < itemList.Count; ++i)
                    {
                        SortingData selectedItem    = itemList[i];
                        long itemIndex              = selectedItem.par3;
                        long itemID                 = selectedItem.KeyValue;
                        LanvoTra.PlayerData.ItemComponent itemCom   = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(itemID, itemIndex);
                        if (null == itemCom)
                        {
                            return;
                        }
                        long iEnchantLv;
                        itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_ENCHANTING_LV, out iEnchantLv);

                        // Price per item is the CSV base sell price plus 50% of the silver spent
                        // on strengthening. For example, with base 100 and strengthen cost 45 the
                        // price is 100 + 45*50/100 = 100 + 22 = 122, since integer division
                        // truncates.
                        long silverPrice = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SELL_PRICE", itemID);
                        long nItemGradeID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);

                        long iReinforceSilver       = 50;

                        silverPrice                 += CSItemBasicInfo.Instance.GetACCReqSilverOnStrengthenItem(iEnchantLv, (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)nItemGradeID) * iReinforceSilver / 100;
                        // Stackable items are priced per piece and multiplied by the pile count.
                        // For example, 122 with a pile of 3 gives 366.
                        if (CSItemBasicInfo.Instance.IsOverlapItemCounts(itemID))
                        {
                            long iPileCount;
                            itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_PILECOUNT, out iPileCount);
                            silverPrice             *= iPileCount;
                        }

                        totalPrice                  += silverPrice;
                    }
                }               

                BitLabel lbl5202_LBL_SellPriceNumber = window.GetControlByType<BitLabel>("5202_LBL_SellPriceNumber");
                if (lbl5202_LBL_SellPriceNumber != null)
                {
                    lbl5202_LBL_SellPriceNumber.Text = CSUtils.Instance.GetString_Currency(totalPrice);
                }
            }
        }

        /// <summary>
        /// Single-item form, used when nothing is selected: the index comes from
        /// GetItemIndexOnSellStore(keyValue), and the price uses the same formula as the table
        /// form. A missing item logs in debug builds and leaves the label as it is.
        /// </summary>
        public void Update5202_GRP_SellLayer(BitWindow window, long keyValue)
        {
            if (window != null)
            {
                long itemIndex              = GetItemIndexOnSellStore(keyValue);
                long itemID                 = keyValue;
                LanvoTra.PlayerData.ItemComponent itemCom   = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(itemID, itemIndex);
                if (null == itemCom)
                {
                    if (CSUtils.IsDebug())
                        Debug.Log(" Update5202_GRP_SellLayer cant find item " + keyValue);
                    return;
                }

                BitLabel lbl5202_LBL_SellPriceNumber = window.GetControlByType<BitLabel>("5202_LBL_SellPriceNumber");

                long iEnchantLv;
                itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_ENCHANTING_LV, out iEnchantLv);

                long silverPrice = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SELL_PRICE", itemID);
                long nItemGradeID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);

                long iReinforceSilver = 50;

                silverPrice += CSItemBasicInfo.Instance.GetACCReqSilverOnStrengthenItem(iEnchantLv, (LanvoTra.PlayerData.ItemComponent.ItemGradeGlobalInfo)nItemGradeID) * iReinforceSilver / 100;
                if (CSItemBasicInfo.Instance.IsOverlapItemCounts(itemID))
                {
                    long iPileCount;
                    itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_PILECOUNT, out iPileCount);
                    silverPrice *= iPileCount;
                }

                if (lbl5202_LBL_SellPriceNumber != null)
                {
                    lbl5202_LBL_SellPriceNumber.Text = CSUtils.Instance.GetString_Currency(silverPrice);
                }
            }
        }
      
        /// <summary>
        /// Remembers the clicked cell on the table. If any rows are selected it shows their summed
        /// price; if none are, it shows the price of the clicked item alone.
        /// </summary>
        public void UpdateItemDetailInfoOnSellItem(BitTextureTable ttable, int row, int column, long value)
        {
            if (ttable != null)
            {
                ttable.LastFocusedRow       = row;
                ttable.LastFocusedColumn    = column;               

                if(ttable.GetSelectedItemCount() > 0)
                   Update5202_GRP_SellLayer(ttable);

                else
                    Update5202_GRP_SellLayer(GetWindow(ttable), value);                
            }
        }      
        
        /// <summary>
        /// Puts the new item in the first free table slot, then rebuilds the whole table so the
        /// layout and tab filter are applied again.
        /// </summary>
        void Update_Add_Item(long itemID)
        {
            string controlPath = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_CompulsoryGUI_CommanderUI_5202_WIN_Gear);
            BitWindow window = FindGUIWindow(controlPath) as BitWindow;

            if (window != null)
            {
                BitTextureTable table       = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
                string iconPath             = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
                table.AddDataAnywhere(iconPath, (long)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_ID, itemID);
                Update5202_TXT_Gear(table);
            }
        }

        /// <summary>
        /// Switching tabs turns off the Use button, clears every selection and scrolls to the top
        /// before the rebuild. Without this, selections and the focused item from the old tab would
        /// stay active.
        /// </summary>
        public void OnClick_5202_TAB(BitToggle tgl)
        {
            BitWindow window = GetWindow(tgl) as BitWindow;
            if (window == null)
                return;

            BagTabViewController.Instance.SelectTab(window, BagTabViewController.Instance.GetTabByName(tgl.name));
            window.SetEnableControl<BitButton>("5202_BTN_Use", false);

            BitTextureTable table = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
            if (table != null)
            {
                table.DeSelectItemAll();
                table.ScrollPosition = new Vector2(0, 0);
                Update5202_TXT_Gear(table);
            }
        }

        /// <summary>
        /// Rebuilds the table from nation.m_ItemComponentData for the current tab. The All tab
        /// places each item at the row equal to its own inventory index and limits the table to the
        /// player's slot count. Other tabs keep only matching items, pack them into rows 0..n-1 and
        /// remove the limit (PossibleCount = -1). ReMakeTable must run last so the new data is
        /// drawn.
        /// </summary>
        public void Update5202_TXT_Gear(BitTextureTable table)
        {
            LanvoTra.PlayerData.Nation nation = GetPlayerInfo().GetMyNation();
            BitWindow window = GetWindow(table);

            /*-- 팔기 잠김 적용 --*/
            if (window != null)
            {
                BitButton button = window.GetControlByType<BitButton>("5202_BTN_Sell");
                long iPlayerLv = CSUsersInfo.Instance.GetPlayerLevel();
                // Only disables the Sell button, for player levels 1 through 6. Level 0 or 7 and
                // above leave the button as it is; this method never turns it back on.
                if (iPlayerLv > 0 && iPlayerLv < 7)
                    button.Enabled = false;
            }

            table.InitDataWithoutDelete();
            // Sets the key field to ITEM_ID so that row KeyValue holds the item ID, which every
            // other method reads.
            table.IntKeyVarName = (long)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_ID;
            table.InitDataWithoutDelete();

            BagTabViewController.BagTab curTab = BagTabViewController.Instance.GetCurTab(window);
            BagTabViewController.Instance.SelectTab(window, curTab);

            if (curTab == BagTabViewController.BagTab.All)
            {
                for (int i = 0, iCount = nation.m_ItemComponentData.Count; i < iCount; ++i)
                {
                    LanvoTra.PlayerData.ItemComponent itemCom       = nation.m_ItemComponentData[i];
                    long iItemID;
                    itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_ID, out iItemID);
                    long iItemIndex;
                    itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_INDEX, out iItemIndex);
                    // The row is the item's inventory index, so empty slots show as gaps.
                    table.AddData((int)iItemIndex, null, iItemID, iItemIndex);
                }

                {
                    long slotCount      = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData((int)PlayerDataTableIndex.Player, (int)PlayerDataType.ITEM_SLOTNUM);
                    table.PossibleCount = (int)slotCount;
                }
            }

            else
            {
                List<KeyValuePair<long, long>> weapons  = new List<KeyValuePair<long, long>>();
                for (int i = 0, iCount = nation.m_ItemComponentData.Count; i < iCount; ++i)
                {
                    LanvoTra.PlayerData.ItemComponent itemCom       = nation.m_ItemComponentData[i];
                    long iItemID;
                    itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_ID, out iItemID);
                    long iItemIndex;
                    itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_INDEX, out iItemIndex);

                    if (BagTabViewController.Instance.IsItemInTab(iItemID, curTab))
                    {
                        // Stored as (index, ID) so the sort below orders by inventory index.
                        weapons.Add(new KeyValuePair<long, long>(iItemIndex, iItemID));
                    }
                }

                weapons.Sort(
                    delegate(KeyValuePair<long, long> a, KeyValuePair<long, long> b)
                    {
                        return a.Key.CompareTo(b.Key);
                    }
                );

                for (int i = 0, iCount = weapons.Count; i < iCount; ++i)
                {
                    // Packs the rows in index order. For example, matching items at indexes 7, 2
                    // and 5 go to rows 0, 1 and 2 with indexes 2, 5 and 7, and each keeps its real
                    // index as the row's extra value.
                    table.AddData(i, null, weapons[i].Value, weapons[i].Key);
                }

                table.PossibleCount = -1;
            }            

            table.ReMakeTable();
        }

        /// <summary>
        /// Handles a click on a table cell. The price label is refreshed even when the item is then
        /// not found. On mobile only, the Use button gets the clicked item's ID and index and is
        /// turned on or off by item type. On other platforms the button is left alone.
        /// </summary>
        void OnClicked_5202_TXT_Gear(BitTextureTable table, long itemID, long itemIndex, int row, int column)
        {
            string _5202_WIN_Gear = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_CompulsoryGUI_CommanderUI_5202_WIN_Gear);
            BitWindow window = FindGUIWindow(_5202_WIN_Gear) as BitWindow;
            if (window == null)
                return;

            LanvoTra.PlayerData.ItemComponent itemCom   = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(itemID, itemIndex);
            UpdateItemDetailInfoOnSellItem(table, row, column, itemID);

            if (null == itemCom)
            {
                return;
            }


            if (GlobalConfig.Instance.IsMobile())
            {
                /*-- 사용 --*/
                BitButton button = window.GetControlByType<BitButton>("5202_BTN_Use");
                if (null == button)
                {
                    return;
                }


                // RequestItemUse reads the selection from the table, not from these values; they
                // tag the button with the clicked item.
                button.VarkeyValue = itemID;
                button.VarKeyName = itemIndex;


                /*-- 디폴트 사용 가능 --*/
                LanvoTra.ItemType eItemType = CSItemBasicInfo.GetItemType(itemID);

                if (LanvoTra.ItemType.Equipable == eItemType)
                {
                    button.Enabled = true;
                }

                else
                {
                    // A stackable item can be used if it is a skill book, or if its pile has
                    // reached ITEM_PIECE_COUNT. For example, needing 10 and holding 12 turns the
                    // button on, holding 8 turns it off, and a need of 0 always turns it off.
                    if (CSItemBasicInfo.Instance.IsOverlapItemCounts(eItemType))
                    {
                        /*-- 스킬북 --*/
                        long iSkillBook = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", itemID);
                        if (1 == iSkillBook)
                        {
                            button.Enabled = true;
                        }

                        else
                        {
                            long iItemPileCount;
                            itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_PILECOUNT, out iItemPileCount);

                            long iNeedPileCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_PIECE_COUNT", itemID);

                            if (0 != iNeedPileCount)
                            {
                                if (iItemPileCount >= iNeedPileCount)
                                {
                                    button.Enabled = true;
                                }

                                else
                                {
                                    button.Enabled = false;
                                }
                            }

                            else
                            {
                                button.Enabled = false;
                            }

                        }
                    }

                    else
                    {
                        // Items that are neither equipable nor stackable cannot be used from this
                        // window.
                        button.Enabled = false;
                    }
                }
            }    
        }

        /// <summary>
        /// Equips the selected item into the slot index worked out from the clicked row and column.
        /// It does nothing if the table is missing, a consume request is pending, nothing is
        /// selected, or the selected KeyValue is not positive.
        /// </summary>
        void RequestItemUse(BitWindow window)
        {
            if (window == null)
                return;

            BitTextureTable table = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");

            if (table == null)
                return;

            if (CSSupportManager.Instance.IsRequestConsumeMaterial)
                return;

            LanvoTra.SortingData sortingData;
            int clickedRow, clickedColumn;
            if (window.GetSelectedItemInTable(table, out sortingData, out clickedRow, out clickedColumn)
                && sortingData.KeyValue > 0)
            {
                CSPlayer.Instance.EquipItem(sortingData.KeyValue, table.PointToIndex(clickedRow, clickedColumn));
            }
        }

        /// <summary>
        /// Checks the selection before selling. If any selected item passes
        /// IsAbleToMultiSellOfGrade, or has an enchant level above zero, the matching message is
        /// shown and nothing else happens. Otherwise it picks the confirm dialog. The group dialog
        /// needs exactly one selected item, the AutoUse toggle on, grade 30 or lower, and
        /// IsAbleToSell_Group. If those fail, mobile gets the plain sell confirm, and other
        /// platforms get a block message.
        /// </summary>
        void RequestItemSell(BitWindow window)
        {
            if (window == null)
                return;

            if (CSSupportManager.Instance.IsRequestConsumeMaterial)
            {
                return;
            }

            BitTextureTable table = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
            if (table == null)
                return;

            var itemSelect = table.GetSelectedItemList();

            var selectedItemCount = itemSelect.Count;
            if (selectedItemCount > 0)
            {
                long keyValue = 0;
                for (int index = 0; index < selectedItemCount; index++)
                {
                    SortingData sortingData = itemSelect[index];
                    if (sortingData != null)
                    {
                        long id = sortingData.KeyValue;
                        long idx = sortingData.par3;

                        // Keeps the first row's ID for the grade and group checks after the loop.
                        // If row 0 is null, keyValue stays 0.
                        if (index == 0)
                        {
                            keyValue = id;
                        }

                        if (CSItemBasicInfo.Instance.IsAbleToMultiSellOfGrade(id))
                        {
                            MsgSystem.Instance.OnMsg("NSYS_CONFIRM_SELLRARE");
                            return;
                        }


                        PlayerData.ItemComponent itemCom = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(id, idx);                        
                        if(itemCom != null)
                        {
                            long iEnchantLv;
                            itemCom.GetData((int)PlayerData.PlayerDataTypeWithIndex.ITEM_ENCHANTING_LV, out iEnchantLv);
                            
                            if (iEnchantLv > 0)
                            {
                                MsgSystem.Instance.OnMsg("NSYS_CONFIRM_SELLBUILDUP");
                                return;
                            }
                        }
                    }
                }

                long iItemGradeID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", keyValue);
                if (1 == selectedItemCount && IsCheckedGroupItemUse() && iItemGradeID <= 30 && CSItemBasicInfo.Instance.IsAbleToSell_Group(keyValue))
                {
                    MsgSystem.Instance.OnMsg("NSYS_CONFIRM_SELLITEM_GROUP", itemSelect[0].KeyValue);
                }
                else if (GlobalConfig.Instance.IsMobile())
                {
                    MsgSystem.Instance.OnMsg("NSYS_CONFIRM_SELLITEM", itemSelect[0].KeyValue);
                }
                else
                {
                    MsgSystem.Instance.OnMsg("NSYS_CONFIRM_SELLBLOCK");
                }
            }
        }

        /// <summary>
        /// Slot expansion is capped at 220 slots, at which point a message is shown instead. Below
        /// the cap it records the item-slot command as the last cool-time command and asks to
        /// confirm buying 5 slots for 20 gold. The purchase itself follows from the message.
        /// </summary>
        void RequestSpaceExpansion()
        {
            if (CSSupportManager.Instance.IsRequestConsumeMaterial)
            {
                return;
            }

            long slotCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData((int)PlayerDataTableIndex.Player, (int)PlayerDataType.ITEM_SLOTNUM);

            if (slotCount >= 220)
            {
                MsgSystem.Instance.OnMsg("NSYS_NOADDSLOT_ITEM");
                return;
            }

            long dGold = 20;
            long once_SlotCount = 5;

            GuiUtil.LastSelectedCoolTimeCommand = GlobalVar.TEMP_COMMAND_ID_ITEMSLOT;
            MsgSystem.Instance.OnMsg("NSYS_ADDSLOT_ITEM_USINGGOLD", dGold, once_SlotCount);
        }

        /// <summary>
        /// True when either strengthen window (gear or gem) is open. Sorting is refused then,
        /// because sorting changes inventory indexes.
        /// </summary>
        bool IsOpenStrengthenUI()
        {
            var window_Five = FindGUIObject(UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_StrengthenGearUI_5366_WIN_StrengthenGear));
            if (window_Five != null)
                return true;

            var window_Six = FindGUIObject(GUIPath.GUI_StrengthenGearUI_5362_WIN_StrengthenGem);
            if (window_Six != null)
                return true;

            return false;
        }

        /// <summary>
        /// Asks the server to re-sort the inventory. It refuses while a strengthen window is open,
        /// a consume request is pending, or a sort is already in flight. Local items are deleted
        /// first, so the table is empty until ReceiveArrangeItem rebuilds it. The command is
        /// CHANGEINDEX with var 17 set to page 0. The sort button stays off until the timer chain
        /// in Udpate_5202_BTN_Sort turns it back on.
        /// </summary>
        void RequestArrangeItem(BitButton btn)
        {
            if (btn == null)
                return;

            if (IsOpenStrengthenUI())
            {
                MsgSystem.Instance.OnMsg("NSYS_ITEM_ARRAY_DISABLE");
                return;
            }

            if (CSSupportManager.Instance.IsRequestConsumeMaterial || IsRequestArrangeItem)
            {
                return;
            }
            IsEnableSortItemBtn = false;
            IsRequestArrangeItem = true;
            btn.Enabled = IsEnableSortItemBtn;

            CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().DeleteAllItem();


            long aid = CSPlayer.Instance.GetAID();
            long pageData = 0;
            CSGameConnector.Instance.SendVarOne(17, pageData, VarOwnerType.DataVarValueList, aid);

            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.CHANGEINDEX, VarOwnerType.CommandOwnerType, aid);
            // Sets the cool time 20 seconds ahead, then starts the one-second timer that calls
            // ArrangeItemCooTiem.
            ArrangeItemCoolTiem = DateTime.Now.AddSeconds(20);
            
            SGTimer.ReserveFunctions(1, "ArrangeItemCooTiem", null);
        }

        /// <summary>
        /// Timer step for the sort button. While passedTime is positive it schedules itself again
        /// one second later, so the button is checked every second. At zero or below it turns the
        /// button back on. Each step also passes passedTime to UpdateContentsControl for the
        /// button's display.
        /// </summary>
        public void Udpate_5202_BTN_Sort(long passedTime)
        {
            string controlPath = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_CompulsoryGUI_CommanderUI_5202_WIN_Gear);
            BitWindow window = FindGUIWindow(controlPath) as BitWindow;

            if (passedTime > 0)
            {
                SGTimer.ReserveFunctions(1, "ArrangeItemCooTiem", null);
            }
            else 
            {
                IsEnableSortItemBtn = true;
                if (window != null)
                {
                    window.SetEnableControl<BitButton>("5202_BTN_Sort", IsEnableSortItemBtn);
                }
                
            }          

            if (window != null)
            {
                BitButton btn5202_BTN_Sort  = window.GetControlByType<BitButton>("5202_BTN_Sort");
                UpdateContentsControl(btn5202_BTN_Sort, null, 0, passedTime);
            }
        }

        /// <summary>
        /// Server answer to the sort request: clears the in-flight flag so another sort can be
        /// asked for, then refills the table from the new inventory data.
        /// </summary>
        public void ReceiveArrangeItem()
        {
            IsRequestArrangeItem            = false;

            string controlPath              = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_CompulsoryGUI_CommanderUI_5202_WIN_Gear);
            BitWindow window                = FindGUIWindow(controlPath) as BitWindow;
            if (window != null)
            {
                BitTextureTable table       = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
                Update5202_TXT_Gear(table);
            }
        }  
        #endregion Window

        /// <summary>
        /// When the CSV marks the item as a skill book (ITEM_SKILLBOOK == 1), it closes the gear
        /// window and opens the skill book window, then returns true so the caller can stop its own
        /// handling.
        /// </summary>
        public bool CheckSkillBookItem(long itemID)
        {            
	        long iItemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", itemID);
	        if (1 == iItemType)
            {
                Delete_5202_WIN_Gear();
                Open_5402_WIN_SkillBookCmd();

		        return true;
	        }

            return false;
        }

        /// <summary>
        /// Opens the silver-box reward window. Box IDs SILVERBOX_01, _03 and _06 use the "One" set
        /// of controls, and every other ID uses "Two". The other set's group is hidden, and
        /// UpdateGainItemBox later relies on that visibility to tell which set is active. The
        /// result group is hidden and both box animations start until the server answers.
        /// </summary>
        public void OpenGainItemBox(long itemID, long itemIndex)
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_Utils_5588_WIN_GainBoxItem);
            BitWindow window = AddGUIObject(windowPath, itemIndex, itemID) as BitWindow;
            if (window == null)
                return;

            string SetName = string.Empty;
            if (itemID == GlobalVar.CONST_SILVERBOX_01
                || itemID == GlobalVar.CONST_SILVERBOX_03
                || itemID == GlobalVar.CONST_SILVERBOX_06)
            {
                window.SetHidableControl<BitGroup>("5588_GRP_GainBoxTwo", false);
                SetName = "One";
            }
            else
            {
                window.SetHidableControl<BitGroup>("5588_GRP_GainBoxOne", false);
                SetName = "Two";
            }
             
            window.SetHidableControl<BitGroup>("5588_GRP_GainBoxItem"+SetName, false);

            BitAniBox openAnibox1 = window.GetControlByType<BitAniBox>("5588_BOX_OpenAniBox" + SetName + "1");
            BitAniBox openAnibox2 = window.GetControlByType<BitAniBox>("5588_BOX_OpenAniBox" + SetName + "2");

            if (openAnibox1 != null && openAnibox2 != null)
            {
                openAnibox1.StartBoxAni();
                openAnibox2.StartBoxAni();
            }           

        }

        /// <summary>
        /// Shows the silver-box result. It closes the waiting gauge, finds the active set from
        /// whether the "One" group is visible, and stops both animations. A jackpot is silver at or
        /// above the set's threshold; SILVERBOX_06 in set One uses its own threshold. For a
        /// positive amount the window closes after 2.2 seconds, the coin effect plays, and the
        /// amount is shown. A jackpot goes to a text board for 4 seconds, and any other win gets a
        /// normal message. Zero or less closes the window at once.
        /// </summary>
        public void UpdateGainItemBox(long silver)
        {
            Delete_5579_WIN_WaitingGauge();

            string windowPath = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_Utils_5588_WIN_GainBoxItem);
            BitWindow window = FindGUIWindow(windowPath) as BitWindow;
            if (window == null)
                return;

            bool silverJackpot      = false;
            string SetName          = String.Empty;
            BitGroup oneGroup       = window.GetControlByType<BitGroup>("5588_GRP_GainBoxOne");
            if (oneGroup.Visible)
            {
                SetName             = "One";

                if (oneGroup.VarkeyValue == GlobalVar.CONST_SILVERBOX_06)
                {
                    if (silver >= GlobalVar.CONST_JACKPOT_SILVER_03)
                        silverJackpot = true;                    
                }
                else
                {
                    if (silver >= GlobalVar.CONST_JACKPOT_SILVER_01)
                        silverJackpot = true;
                }
            }
            else
            {
                SetName             = "Two";

                if (silver >= GlobalVar.CONST_JACKPOT_SILVER_02)
                    silverJackpot   = true;
            }

            BitAniBox openAnibox1   = window.GetControlByType<BitAniBox>("5588_BOX_OpenAniBox" + SetName + "1");
            BitAniBox openAnibox2   = window.GetControlByType<BitAniBox>("5588_BOX_OpenAniBox" + SetName + "2");

            if (openAnibox1 != null && openAnibox2 != null)
            {
                openAnibox1.StopBoxAni();
                openAnibox2.StopBoxAni();
            }

            if (silver > 0)
            {
                DeleteGUIObject(window, 2.2f);

                CSBackGroundViewController.Instance.ShowCoinEffect();

                window.SetHidableControl<BitGroup>("5588_GRP_BeforeOpen" + SetName, false);
                window.SetHidableControl<BitGroup>("5588_GRP_GainBoxItem" + SetName, true);

                BitLabel silverLabel    = window.GetControlByType<BitLabel>("5588_LBL_GainSilver" + SetName);
                silverLabel.Text = CSUtils.Instance.GetString_Currency(silver);


                if (silverJackpot == false)
                {
                    MsgSystem.Instance.OnMsg("TEXTBOX_GAIN_SILVER", silver);
                }
                else
                {

                    CSTextBoard board = (CSTextBoard)CSTextBoardManager.Instance.GetTextBoard(TextBoardType.NormalDesc);
                    if(board != null)
                    {
                        string str = StringManager.Instance.GetString_KR(3900054) + " ";
                        str += CSUtils.Instance.GetString_Currency(silver);
                        str += " " + StringManager.Instance.GetString_KR(3900344);
                        board.MakeTextBoard(str, 4.0f, CSColors.TextBoarSystemColor);
                    }

                        
                }
            }

            else
            {                
                DeleteGUIObject(window);
            }
        }

        /// <summary>
        /// Shows a waiting gauge for a silver box. It marks a consume request as pending, which
        /// blocks the use, sell, expand and sort requests, animates the gauge, and after 1.4
        /// seconds calls Request_SilverBox by name. The item ID and index are stored on the window
        /// for that call.
        /// </summary>
        public void Open_5579_WIN_WaitingGauge(long itemID, long itemIndex)
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_Utils_5579_WIN_WaitingGauge);
            BitWindow window = AddGUIObject(windowPath, itemIndex, itemID) as BitWindow;

            BitGauge gauge = window.GetControlByType<BitGauge>("5579_GAU_WaitingGauge");
            if (gauge != null)
            {
                CSSupportManager.Instance.IsRequestConsumeMaterial = true;
                gauge.UpdateCurValueWithAni(0, 1.2f, 100);

                SGTimer.ReserveFunctions(1.4f, "Request_SilverBox");
            }
        }

        public void Delete_5579_WIN_WaitingGauge()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_Utils_5579_WIN_WaitingGauge);
            DeleteGUIObject(windowPath);
        }

        /// <summary>
        /// Sends the box-open request using the values stored on the gauge window, with -1 as the
        /// slot. If the gauge window is already gone, nothing is sent.
        /// </summary>
        public void Request_SilverBox()
        {
            string windowPath = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_Utils_5579_WIN_WaitingGauge);
            BitWindow window = FindGUIWindow(windowPath) as BitWindow;
            if (window == null)
                return;

            CSGameConnector.Instance.RequestEquipItem(window.VarkeyValue, -1, window.VarKeyName);
        }

        /// <summary>
        /// Builds a list that starts with the given item. It then adds other table rows with the
        /// same ID whose inventory component exists and whose index is different. With
        /// exceptEnchant, only unenchanted rows not locked (ITEM_LOCK != 1) are added. After each
        /// candidate row, the scan stops once the list holds exactly p_maxCount entries. If the
        /// window or table is missing, the list holds only the seed.
        /// </summary>
        public void GetSameItemList(long p_itemID, long p_itemIndex, out List<ItemInInventory> items, int p_maxCount, bool exceptEnchant)
        {
            items                                       = new List<ItemInInventory>();
            items.Add(new ItemInInventory(p_itemID, p_itemIndex));

            string controlPath                          = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_CompulsoryGUI_CommanderUI_5202_WIN_Gear);
            BitWindow window                            = FindGUIWindow(controlPath) as BitWindow;
            if (window != null)
            {
                BitTextureTable table                   = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
                if (null == table)
                {
                    return;
                }

                List<SortingData> inventoryItemList     = table.GetItemLists(p_itemID);
                int itemCount                           = inventoryItemList.Count;
                if (itemCount > 0)
                {
                    for (int i = 0; i < itemCount; ++i)
                    {
                        SortingData selectedItem        = inventoryItemList[i];
                        if (selectedItem != null)
                        {
                            long itemID                     = selectedItem.KeyValue;
                            long itemIndex                  = selectedItem.par3;

                            LanvoTra.PlayerData.ItemComponent itemCom   = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(itemID, itemIndex);
                            if (null != itemCom && itemIndex != p_itemIndex)
                            {
                                if(exceptEnchant)
                                {
                                    long iEnchantLv;
                                    itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_ENCHANTING_LV, out iEnchantLv);

                                    long iLockState;
                                    itemCom.GetData((int)LanvoTra.PlayerData.PlayerDataTypeWithIndex.ITEM_LOCK, out iLockState);

                                    if (iEnchantLv <= 0 && iLockState != 1)
                                    {
                                        items.Add(new ItemInInventory(itemID, itemIndex));
                                    }
                                }
                                else
                                {
                                    items.Add(new ItemInInventory(itemID, itemIndex));
                                }
                            }
                        }

                        if (items.Count == p_maxCount)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the AutoUse toggle of the gear window, or false when the window is not open.
        /// RequestItemSell uses it to choose group selling.
        /// </summary>
        public bool IsCheckedGroupItemUse()
        {
            string controlPath                  = UIPathInfo.Instance.GetGUIPath(GUIPath.GUI_CompulsoryGUI_CommanderUI_5202_WIN_Gear);
            BitWindow window                    = FindGUIWindow(controlPath) as BitWindow;
            if (window == null)
                return false;

            if(window.GetTglValue<BitToggle>("5202_TGL_AutoUse"))
                return true;

            return false;
        }

        #endregion Items

        #region HUDPath
        /// <summary>
        /// Clears the HUD path dictionary before refilling it, so a second call starts empty
        /// instead of adding on top of the old entries. The Add_HUDPath_ methods then run in a
        /// fixed order, one per map or dungeon type.
        /// </summary>
        public void Init_HUDPath()
        {
            _hudPathDic.Clear();
            this.Add_HUDPath_Default();
            this.Add_HUDPath_Scenario();
            this.Add_HUDPath_GuildCity();
            this.Add_HUDPath_GuildHouse_Me();
            this.Add_HUDPath_GuildHouse_Other();
            this.Add_HUDPath_GuildChaos();
            this.Add_HUDPath_Dungeon_Normal();
            this.Add_HUDPath_Dungeon_Private();
            this.Add_HUDPath_Dungeon_Gwar();
            this.Add_HUDPath_JewelDungeon();
        }
        #endregion HUDPath
    }
}
