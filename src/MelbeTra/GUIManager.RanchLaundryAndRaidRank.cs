/*
 * Drives the guild-agit windows for special-material making, resolution rewards, the ranch (5705),
 * the laundry (5517) and the raid rank board (5518). Each Request method stages its parameters
 * with SendVarOne under numbered keys for the player's AID, then sends one command packet. The
 * OnReceive handlers look up the window by its resolved path and refresh it only if it is open.
 * The ranch and laundry share one flow: Open toggles the window, a slot update fans out to several
 * content groups, and then a tab-specific info updater switches on the window's VarKeyName.
 * Resolution reward states are cached in _resolutionRewardState, written by the server callback
 * and read when the reward button is refreshed.
 */
using PlayerData = LanvoTra.PlayerData;
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;

namespace MelbeTra
{
	public partial class GUIManager
	{
        #region 전체 관리 UI
        /// <summary>
        /// Sends the special ID and the four material command IDs under consecutive keys 17 to 21,
        /// then the command. Every Request method in this file sends all of its variables before
        /// its command packet.
        /// </summary>
        public void RequestMakeFormSpecial(long a_mosSpecialID, long matCmdID1, long matCmdID2, long matCmdID3, long matCmdID4)
        {
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17L, a_mosSpecialID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(18L, matCmdID1, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(19L, matCmdID2, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(20L, matCmdID3, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(21L, matCmdID4, VarOwnerType.DataVarValueList, aid);
            // Key 22 is always sent as 0, whatever the inputs are.
            CSGameConnector.Instance.SendVarOne(22L, 0L, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PKCMD_GA_MAKE_MOS_SPECIAL_MATERIAL, VarOwnerType.CommandOwnerType, aid);
        }

        /// <summary>
        /// Runs only if the form-special window is open. Otherwise the call does nothing apart from
        /// the debug logs.
        /// </summary>
        public void OnReceiveFormSpecial(long mosSpecialID)
        {
            if (CSUtils.IsDebug()) UnityEngine.Debug.Log("OnReceiveFormSpecial");
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/6010_WIN_FormSpecial");
            BitWindow wnd = FindGUIWindow(path);
            if (wnd != null)
            {
                if (CSUtils.IsDebug()) UnityEngine.Debug.Log("OnReceiveFormSpecial 2");
                BitGroup selectCmd = wnd.GetControlByType<BitGroup>("6010_GRP_SelectCmd");
                BitTextureTable targetCmdList = wnd.GetControlByType<BitTextureTable>("6010_TXT_TargetCmdList");

                // Rebuilds the target list first. It then re-runs the click handler with the key
                // of the currently selected group, so the detail pane and the resolution button
                // match the refreshed rows.
                Update_6010_TXT_TargetCmdList(targetCmdList);
                OnClicked_6010_TXT_TargetCmdList(wnd, selectCmd.VarKeyName);
                Update_6010_BTN_Resolution(wnd);

                if (targetCmdList != null)
                {
                    if (CSUtils.IsDebug()) UnityEngine.Debug.Log("OnReceiveFormSpecial 3");
                    int selectedIdx = 0;
                    int idx = 0;
                    SortingData sortingData;
                    // Only when the table reports a selected row does that row's flag texture get
                    // updated. It uses the selected command's key, so an unselected table keeps
                    // its flags as they are.
                    if (wnd.GetSelectedItemInTable(targetCmdList, out sortingData, out selectedIdx, out idx))
                    {
                        BitGroup childGroup = targetCmdList.GetChild(selectedIdx, idx);
                        BitDrawTexture btnSpecialFlag = childGroup.GetControlByType<BitDrawTexture>("6010_PIC_TargetCmdFlag");
                        UpdateContentsControl(btnSpecialFlag, null, 0, selectCmd.VarKeyName);
                    }
                }
            }
        }

		/// <summary>
		/// Re-enables the resolution window, re-applies the current selection, plays the effect
		/// animation and refreshes the button. The gain popup below is decided separately and opens
		/// even when the window is closed.
		/// </summary>
		public void OnReceiveCMDUnite(long resultCmdID, long noUse)
		{
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5516_WIN_AgitResolution");
            BitWindow wnd = FindGUIWindow(path);
            if (wnd != null)
            {
                wnd.Enabled = true;

                BitGroup selectCmd = wnd.GetControlByType<BitGroup>("5516_GRP_SelectCmd");
                OnClicked_5516_TXT_TargetCmdList(wnd, selectCmd.VarKeyName);

                Update_5516_BOX_EffectAni2(true);

                Update_5516_BTN_Resolution(wnd);
            }

            // A result ID of 0 or less opens no popup. For example, a result of 0 skips it, and a
            // result of 1203 opens the gain view for 1203.
            if (resultCmdID > 0)
            {
                // 획득 지휘
                OpenGainCmd(resultCmdID);
            }
		}

        /// <summary>
        /// Returns the cached reward state for the resolution. An ID that has never had a state
        /// received yields 0, the same as an explicit state of 0.
        /// </summary>
        public int GetResolutionRewardState(int resolID)
        {
            int state;
            if (_resolutionRewardState.TryGetValue(resolID, out state))
                return state;
            return 0;
        }

        public void OnReceiveResolutionRewardState(long resolID, long state)
        {
            // Both longs are cast to int, and a later state for the same ID overwrites the earlier
            // one. The cache is updated even when no window is open, so it is correct when the
            // window is opened later.
            _resolutionRewardState[(int)resolID] = (int)state;

            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5516_WIN_AgitResolution");
            BitWindow wnd = FindGUIWindow(path);
            // The button is refreshed only when the window exists and is enabled. A disabled
            // window keeps its old button state until another update runs.
            if (wnd != null && wnd.Enabled)
            {
                Update_5516_BTN_Reward(wnd);
            }
        }

        public void RequestResolutionReward(long resolID)
        {
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17L, resolID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PKCMD_RESOL_REWARD_REQ, VarOwnerType.CommandOwnerType, aid);
        }

        /// <summary>
        /// The current resolution is whatever key the material group holds, cast to int. If the
        /// window has no such group, 0 is returned, and the reward lookups then read row "0".
        /// </summary>
        public int GetCurrentResolID(BitWindow window)
        {
            BitGroup materialGroup = window.GetControlByType<BitGroup>("5516_GRP_Material");
            if (materialGroup == null)
                return 0;
            return (int)materialGroup.VarKeyName;
        }

        /// <summary>
        /// Reads the GAResolution CSV, using the resolution ID as the row key and a column name
        /// built from the index. For example, resolID 7 with idx 2 reads row "7", column
        /// GA_RESOL_REWARD_ITEM_2. If the table is not loaded, it returns 0.
        /// </summary>
        public int GetResolutionRewardItemID(int resolID, int idx = 1)
        {
            CSVStream cs = CSVDataParser.Instance.GetCSVTable("GAResolution");
            if (cs == null) return 0;
            return (int)cs.GetIntData(resolID.ToString(), "GA_RESOL_REWARD_ITEM_" + idx);
        }

        /// <summary>
        /// Same lookup as the item ID, but from the GA_RESOL_REWARD_COUNT_ columns. Here the index
        /// has no default.
        /// </summary>
        public int GetResolutionRewardCount(int resolID, int idx)
        {
            CSVStream cs = CSVDataParser.Instance.GetCSVTable("GAResolution");
            if (cs == null) return 0;
            return (int)cs.GetIntData(resolID.ToString(), "GA_RESOL_REWARD_COUNT_" + idx);
        }

        /// <summary>
        /// The reward button is shown only when the first reward item ID is positive. The effect
        /// plays only when that holds and the cached state is also 1. For example, item 500 with
        /// state 1 gives a visible button with the effect, state 0 gives a visible button without
        /// it, and item 0 hides the button and stops the effect.
        /// </summary>
        public void Update_5516_BTN_Reward(BitWindow window)
        {
            if (window == null) return;
            BitButton reward = window.GetControlByType<BitButton>("5516_BTN_Reward");
            if (reward == null) return;
            window.AddDictionaryControl(reward);

            int resolID = GetCurrentResolID(window);
            bool hasReward = GetResolutionRewardItemID(resolID, 1) > 0;
            int state = GetResolutionRewardState(resolID);

            reward.Visible = hasReward;
            Update_5516_BOX_RewardEffect(hasReward && state == 1);
        }

        /// <summary>
        /// Looks the resolution window up again by path instead of taking the caller's window. It
        /// does nothing if the window is closed.
        /// </summary>
        public void Update_5516_BOX_RewardEffect(bool isEnable)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5516_WIN_AgitResolution");
            BitWindow wnd = FindGUIWindow(path);
            if (wnd == null) return;
            wnd.SetPalyBitAniBox<BitAniBox>("5516_BOX_RewardEffect", isEnable);
        }

        /// <summary>
        /// Fills exactly three rows, at indices 0 to 2, from reward items 1 to 3. Each item ID is
        /// added as read, including 0, unlike the preview log below.
        /// </summary>
        private void Update_6018_TXT_AddComepnItem(BitTextureTable table, long resolID)
        {
            int resolIDInt = (int)resolID;
            // The table key is set to the resolution before the rows are added.
            table.IntKeyVarName = resolIDInt;
            // The rows are reset with InitDataWithoutDelete, refilled with AddData, and then
            // rebuilt with ReMakeTable. Every table update in this file follows that same order.
            table.InitDataWithoutDelete();
            for (int i = 1; i <= 3; i++)
            {
                int itemID = GetResolutionRewardItemID(resolIDInt, i);
                table.AddData(i - 1, null, itemID, SortingDataType.SDT_Normal, true);
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// Writes the current resolution, its cached state and its reward items to the debug log.
        /// The loop stops at the first item ID that is not positive. For example, items 501, 502
        /// and 0 log two entries, each with its count.
        /// </summary>
        public void LogResolutionRewardPreview(BitControl source)
        {
            BitWindow wnd = GetWindow(source);
            if (wnd == null) return;
            int resolID = GetCurrentResolID(wnd);
            string message = "[ResolutionReward preview] resolID=" + resolID + " state=" + GetResolutionRewardState(resolID);
            for (int i = 1; i <= 3; i++)
            {
                int itemID = GetResolutionRewardItemID(resolID, i);
                if (itemID <= 0) break;
                message += "  item" + i + "=" + itemID + " x" + GetResolutionRewardCount(resolID, i);
            }
            UnityEngine.Debug.Log(message);
        }
        #endregion

        #region 목장
        /// <summary>
        /// An item EID of 0 or less returns without sending anything. The type is sent under key 18
        /// as given.
        /// </summary>
        public void RequestButchery(long itemEID, long type)
        {
            if (itemEID <= 0) return;
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17L, itemEID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(18L, type, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PKCMD_GA_BUTCHERY, VarOwnerType.CommandOwnerType, aid);
        }

        /// <summary>
        /// Both the EID and the target must be positive, or nothing is sent.
        /// </summary>
        public void RequestCarveHorse(long itemEID, long targetTID)
        {
            if (itemEID <= 0 || targetTID <= 0) return;
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17L, itemEID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(18L, targetTID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PKCMD_GA_CARVE_HORSE, VarOwnerType.CommandOwnerType, aid);
        }

        /// <summary>
        /// Sends only the item EID under key 17 before the change command, and nothing when the EID
        /// is not positive.
        /// </summary>
        public void RequestChangeHorse(long itemEID)
        {
            if (itemEID <= 0) return;
            long aid = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17L, itemEID, VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PKCMD_GA_CHANGE_HORSE, VarOwnerType.CommandOwnerType, aid);
        }

        /// <summary>
        /// Refreshes the ranch slot with the returned item ID and an EID of 0. Nothing happens if
        /// the ranch window is closed.
        /// </summary>
        public void OnReceiveCompleteButchery(long itemID)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5705_WIN_AgitRanch");
            BitWindow wnd = FindGUIWindow(path);
            if (wnd == null) return;
            Update_5705_GRP_ItemSlotInfo(wnd, itemID, 0);
        }

        /// <summary>
        /// Refreshes the ranch slot with item ID 0 and the returned EID. The laundry refresh after
        /// it runs even when the ranch window is closed, and it does nothing itself if the laundry
        /// window is closed.
        /// </summary>
        public void OnReceiveCarveHorse(long itemEID, long type)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5705_WIN_AgitRanch");
            BitWindow wnd = FindGUIWindow(path);
            if (wnd != null)
            {
                Update_5705_GRP_ItemSlotInfo(wnd, 0L, itemEID);
            }

            Update_5517_GRP_Laundry(itemEID);
        }

        /// <summary>
        /// Looks the item up in the player's inventory by EID and reads its value under key 22303
        /// into itemID. It then sends livestock items to the ranch window and coordinate items to
        /// the laundry window. An unknown EID, any other item type, or a closed target window
        /// leaves everything unchanged.
        /// </summary>
        public void OnReceiveChangeHorse(long itemEID)
        {
            PlayerData.ItemComponent op_item = CSPlayer.Instance.GetItemByEID(itemEID);
            if (op_item == null) return;
            long itemID = 0L;
            op_item.GetData(22303L, out itemID);

            ItemType itemType = CSItemBasicInfo.GetItemType(itemID);
            if (itemType == ItemType.IT_DOMEN_LIVESTOCK)
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5705_WIN_AgitRanch");
                BitWindow wnd = FindGUIWindow(path);
                if (wnd == null) return;

                Update_5705_GRP_ItemSlotInfo(wnd, itemID, itemEID);
            }
            else if (itemType == ItemType.IT_DOMEN_COORDINATE)
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5517_WIN_Laundry");
                BitWindow wnd = FindGUIWindow(path);
                if (wnd == null) return;

                Update_5517_GRP_Laundry(wnd, itemID, itemEID);
            }
        }

        /// <summary>
        /// Works as a toggle. If the window is absent it is created and filled, and if it is
        /// present it is deleted.
        /// </summary>
        public void Open_5705_WIN_AgitRanch()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5705_WIN_AgitRanch");
            BitWindow wnd = FindGUIWindow(path);
            if (wnd == null)
            {
                wnd = AddGUIObjectWithoutUpdate(path);

                BitLabel title = wnd.GetControlByType<BitLabel>("5705_LBL_Title");
                BitLabel desc = wnd.GetControlByType<BitLabel>("5705_LBL_OptionDesc");
                BitBox question = wnd.GetControlByType<BitBox>("5705_BOX_Question");
                // The title, description, tab and info groups are filled only when all three
                // controls are found. The tab selection below runs either way.
                if (title != null && desc != null && question != null)
                {
                    UpdateContentsControl(title, null, 0, 0);
                    UpdateContentsControl(desc, null, 0, 0);

                    UpdateContentsGroup(wnd, "5705_GRP_TAB", 0, 0);
                    UpdateContentsGroup(wnd, "5705_GRP_ItemInfo_01", 0, 0);
                    UpdateContentsGroup(wnd, "5705_GRP_ItemInfo_02_01", 0, 0);
                    UpdateContentsGroup(wnd, "5705_GRP_ItemInfo_02_02", 0, 0);
                    UpdateContentsGroup(wnd, "5705_GRP_ItemInfo_03", 0, 0);

                    // The question box is updated with 5 as its second key. The laundry window
                    // passes 6 in the same spot.
                    UpdateContentsControl(question, null, 0, 5);
                }

                BitToggle menu = wnd.GetControlByType<BitToggle>("5705_TAB_01");
                // Selecting tab 01 through the view controller happens after the groups are built,
                // so the first tab's content is drawn into a filled window.
                GuildAgitRanchViewController.Instance.SelectGuildAgitRanchViewMenu(menu);
            }
            else
            {
                DeleteGUIObject(wnd, 0);
            }
        }

        public void Delete_5705_WIN_AgitRanch()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5705_WIN_AgitRanch");
            DeleteGUIObject(path);
        }

        /// <summary>
        /// Only a window whose key equals tab _01 gets the livestock gain items. Every other tab
        /// still has its table reset and rebuilt, which leaves it empty.
        /// </summary>
        private void Update_5705_TXT_GainItemList(BitTextureTable table)
        {
            table.InitDataWithoutDelete();
            if (GetWindow(table).VarKeyName == (int)GUITAB._01)
            {
                List<long> infoList = CSVDataParser.Instance.GetList_GainItem(ItemType.IT_DOMEN_LIVESTOCK);

                for (int i = 0, max = infoList.Count; i < max; ++i)
                {
                    table.AddData(i, null, infoList[i], SortingDataType.SDT_Normal, true);
                }
                infoList = null;
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// Tab _02 lists materials only when reqItemID is positive, and otherwise leaves the table
        /// empty. The other tabs list gain items of the meat type by default, or of the ability
        /// type on _03.
        /// </summary>
        private void Update_5705_TXT_MaterialItemList(BitTextureTable table, GUITAB guiTab, long reqItemID = 0)
        {
            List<long> infoList = null;
            if ((int)guiTab == (int)GUITAB._02)
            {
                if (reqItemID > 0)
                {
                    // Here GetList_MaterialItem returns a single long, which is then used as the
                    // item ID for the nation's material list.
                    long itemID = CSVDataParser.Instance.GetList_MaterialItem(ItemType.IT_DOMEN_LIVESTOCK, reqItemID);
                    infoList = GetPlayerInfo().GetMyNation().GetList_MaterialItem(itemID);
                }
            }
            else
            {
                long itemType = (int)ItemType.IT_DOMEN_MEAT;
                if ((int)guiTab == (int)GUITAB._03)
                    itemType = (int)ItemType.IT_DOMEN_ABILITY;
                
                bool usedReceipt = false;
                // usedReceipt is true only when the tab's numeric value is 0. For example, _03
                // passes false.
                if ((int)guiTab == 0)
                    usedReceipt = true;

                infoList = GetPlayerInfo().GetMyNation().GetList_GainItem(ItemType.IT_DOMEN_LIVESTOCK, itemType, usedReceipt);
            }

            table.InitDataWithoutDelete();

            if (infoList != null)
            {
                for (int i = 0, max = infoList.Count; i < max; ++i)
                {
                    table.AddData(i, null, infoList[i], SortingDataType.SDT_Normal, true);
                }
                infoList.Clear();
                infoList = null;
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// Lists the EIDs of the nation's items whose ID equals GlobalVar.CONST_RANCH_ITEMID. If
        /// there is no nation, the method returns before the reset, so the table keeps its previous
        /// rows.
        /// </summary>
        private void Update_5705_TXT_PieceItemList(BitTextureTable table)
        {
            PlayerData.Nation nation = GetPlayerInfo().GetMyNation();
            if (nation == null) return;

            List<long> infoList = nation.GetItemEIDListByItemID(GlobalVar.CONST_RANCH_ITEMID);

            table.InitDataWithoutDelete();

            if (infoList != null)
            {
                for (int i = 0; i < infoList.Count; ++i)
                {
                    table.AddData(i, null, infoList[i], SortingDataType.SDT_Normal, true);
                }
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// On a drop, the slot group receives the consume count from GetList_MaterialItem in place
        /// of the item ID. A drop with item ID 0 passes a count of 0. The info updater still
        /// receives the original item ID.
        /// </summary>
        public void OnDropUpdate_5705_GRP_ItemSlotInfo(BitControl control, long itemID, long itemEID)
        {
            BitWindow wnd = GetWindow(control);
            if (wnd == null) return;

            long consumeItemCount = 0L;
            if (itemID > 0)
            {
                consumeItemCount = CSVDataParser.Instance.GetList_MaterialItem(ItemType.IT_DOMEN_LIVESTOCK, itemID);
            }
            UpdateContentsGroup(wnd, "5705_GRP_ItemSlotInfo", consumeItemCount, itemEID);

            Update_5705_GRP_ItemInfo(wnd, itemID, itemEID);
        }

        /// <summary>
        /// Switches on the window key read as a tab. Keys that match none of the three cases change
        /// nothing.
        /// </summary>
        private void Update_5705_GRP_ItemInfo(BitWindow window, long itemID, long itemEID)
        {
            switch ((GUITAB)window.VarKeyName)
            {
                case GUITAB._01:
                    // If the EID is not in the inventory, type stays 0. The butchery item slot is
                    // then shown with type 0.
                    long type = 0L;
                    PlayerData.ItemComponent app_item = CSPlayer.Instance.GetItemByEID(itemEID);
                    if (app_item != null)
                        app_item.GetData(22303L, out type);
                    window.SetEnableControl<BitButton>("5705_BTN_Butchery", itemEID > 0);
                    window.SetEnableControl<BitButton>("5705_BTN_ButcheryGold", itemEID > 0);
                    UpdateContentsGroup(window, "5705_GRP_ButcheryItemSlot", itemID, type);
                    break;
                case GUITAB._02:
                    bool isEnableBtn = false;
                    PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByEID(itemEID);
                    if (item != null)
                    {
                        long grade = item.GetVarValue(22303L);
                        // IsMakeItemCount decides the carve button and also overwrites itemID
                        // through its out parameter. So when the item exists, the groups and label
                        // below show the produced item ID instead of the incoming one. When it
                        // does not exist, the incoming ID is kept and the button is disabled.
                        isEnableBtn = CSVDataParser.Instance.IsMakeItemCount(ItemType.IT_DOMEN_LIVESTOCK, grade, out itemID);
                    }
                    window.SetEnableControl<BitButton>("5705_BTN_CarveHorse", isEnableBtn);
                    UpdateContentsGroup(window, "5705_GRP_ItemInfo_02_01", itemID, itemEID);
                    UpdateContentsGroup(window, "5705_GRP_ItemInfo_02_02", itemID, itemEID);
                    {
                        BitLabel itemInfo = window.GetControlByType<BitLabel>("5705_LBL_ItemSlotDesc");
                        if (itemInfo != null)
                            UpdateContentsControl(itemInfo, null, itemID, itemEID);
                    }
                    break;
                case GUITAB._03:
                    window.SetEnableControl<BitButton>("5705_BTN_ChangeHorse", itemEID > 0);
                    UpdateContentsGroup(window, "5705_GRP_ItemInfo_03", itemID, itemEID);
                    break;
            }
        }

        /// <summary>
        /// Updates the slot group, then the decompose list, then the gain list, and finally the
        /// tab-specific info with the same item ID and EID.
        /// </summary>
        public void Update_5705_GRP_ItemSlotInfo(BitWindow window, long itemID, long itemEID)
        {
            UpdateContentsGroup(window, "5705_GRP_ItemSlotInfo", itemID, itemEID);
            UpdateContentsGroup(window, "5705_GRP_DecomposeList", itemID, itemEID);
            UpdateContentsGroup(window, "5705_GRP_GainItemList", itemID, itemEID);
            Update_5705_GRP_ItemInfo(window, itemID, itemEID);
        }

        /// <summary>
        /// The selected EID is read from the slot group's VarkeyValue. A missing window or group
        /// yields 0.
        /// </summary>
        private long GetItemEIDBy_5705_GRP_ItemSlotInfo(BitWindow window)
        {
            if (window != null)
            {
                BitGroup group = window.GetControlByType<BitGroup>("5705_GRP_ItemSlotInfo");
                if (group != null)
                {
                    return group.VarkeyValue;
                }
            }
            return 0L;
        }

        /// <summary>
        /// Unlike the EID getter, this returns the carve group's VarKeyName. It resolves the window
        /// with GetWindow, and a missing window or group yields 0.
        /// </summary>
        public long GetItemIDBy_5705_GRP_CarveGainItem()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5705_WIN_AgitRanch");
            BitWindow wnd = GetWindow(path);
            if (wnd != null)
            {
                BitGroup group = wnd.GetControlByType<BitGroup>("5705_GRP_CarveGainItem");
                if (group != null)
                {
                    return group.VarKeyName;
                }
            }
            return 0L;
        }

        public long GetItemEIDBy_5705_GRP_ItemSlotInfo()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5705_WIN_AgitRanch");
            return GetItemEIDBy_5705_GRP_ItemSlotInfo(GetWindow(path));
        }
        #endregion

        #region 세탁소
        /// <summary>
        /// Same toggle as the ranch window. Here the question box gets 6, there is no option
        /// description label, and the first tab is selected through the laundry view controller.
        /// </summary>
        public void Open_5517_WIN_Laundry()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5517_WIN_Laundry");
            BitWindow wnd = FindGUIWindow(path);
            if (wnd == null)
            {
                wnd = AddGUIObjectWithoutUpdate(path);

                BitLabel title = wnd.GetControlByType<BitLabel>("5517_LBL_Title");
                BitBox question = wnd.GetControlByType<BitBox>("5517_BOX_Question");
                if (title != null && question != null)
                {
                    UpdateContentsControl(title, null, 0, 0);
                    UpdateContentsControl(question, null, 0, 6);

                    UpdateContentsGroup(wnd, "5517_GRP_TAB", 0, 0);
                    UpdateContentsGroup(wnd, "5517_GRP_ItemInfo_02_01", 0, 0);
                    UpdateContentsGroup(wnd, "5517_GRP_ItemInfo_02_02", 0, 0);
                    UpdateContentsGroup(wnd, "5517_GRP_ItemInfo_03", 0, 0);
                }

                BitToggle menu = wnd.GetControlByType<BitToggle>("5517_TAB_01");
                GuildAgitLaundryViewController.Instance.SelectGuildAgitLaundryViewMenu(menu);
            }
            else
            {
                DeleteGUIObject(wnd, 0);
            }
        }

        /// <summary>
        /// Unlike the ranch version, the tab comes from the tabNumber argument, not the window key.
        /// Only tab 0 gets the coordinate gain items, and any other value leaves the table empty.
        /// </summary>
        private void Update_5517_TXT_GainItemList(BitTextureTable table, long tabNumber)
        {
            table.InitDataWithoutDelete();
            if (tabNumber == 0)
            {
                List<long> gainItemList = CSVDataParser.Instance.GetList_GainItem(ItemType.IT_DOMEN_COORDINATE);

                for (int i = 0, max = gainItemList.Count; i < max; ++i)
                {
                    table.AddData(i, null, gainItemList[i], SortingDataType.SDT_Normal, true);
                }
                gainItemList = null;
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// Tab 0 lists materials only when reqItemID is positive. Every other tab lists coordinate
        /// gain items of the ability type with usedReceipt false.
        /// </summary>
        private void Update_5517_TXT_MaterialItemList(BitTextureTable table, long tabNumber, long reqItemID = 0)
        {
            GUITAB guiTab = (GUITAB)tabNumber;
            List<long> infoList = null;
            if ((int)guiTab == 0)
            {
                if (reqItemID > 0)
                {
                    long itemID = CSVDataParser.Instance.GetList_MaterialItem(ItemType.IT_DOMEN_COORDINATE, reqItemID);
                    infoList = GetPlayerInfo().GetMyNation().GetList_MaterialItem(itemID);
                }
            }
            else
            {
                long itemType = (int)ItemType.IT_DOMEN_ABILITY;

                bool usedReceipt = false;
                infoList = GetPlayerInfo().GetMyNation().GetList_GainItem(ItemType.IT_DOMEN_COORDINATE, itemType, usedReceipt);
            }

            table.InitDataWithoutDelete();

            if (infoList != null)
            {
                for (int i = 0, max = infoList.Count; i < max; ++i)
                {
                    table.AddData(i, null, infoList[i], SortingDataType.SDT_Normal, true);
                }
            }
            table.ReMakeTable();
        }

        private void Update_5517_TXT_PieceItemList(BitTextureTable table, long ItemID)
        {
            PlayerData.Nation nation = GetPlayerInfo().GetMyNation();
            if (nation == null) return;

            // 제조서 가져오기
            long item = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADD", ItemID);
            // The nation's items are matched against the ID read from the ITEM_MNF_REQ_ADD column
            // of the Item row for ItemID, not against ItemID itself. If there is no nation, the
            // method returns before the reset.
            List<long> infoList = nation.GetItemEIDListByItemID(item);

            table.InitDataWithoutDelete();

            if (infoList != null)
            {
                for (int i = 0; i < infoList.Count; ++i)
                {

                    table.AddData(i, null, infoList[i], SortingDataType.SDT_Normal, true);
                }
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// In the laundry, tab _01 is the making tab and mirrors the ranch's _02 case. Tab _02 is
        /// the ability change tab. Other keys change nothing.
        /// </summary>
        private void Update_5517_GRP_ItemInfo(BitWindow window, long itemID, long itemEID)
        {
            switch ((GUITAB)window.VarKeyName)
            {
                case GUITAB._01:
                    bool isEnableBtn = false;
                    PlayerData.ItemComponent item = CSPlayer.Instance.GetItemByEID(itemEID);
                    if (item != null)
                    {
                        long grade = item.GetVarValue(22303L);
                        // As in the ranch, a found item lets IsMakeItemCount replace itemID. The
                        // groups and label below then show the produced item.
                        isEnableBtn = CSVDataParser.Instance.IsMakeItemCount(ItemType.IT_DOMEN_COORDINATE, grade, out itemID);
                    }

                    window.SetEnableControl<BitButton>("5517_BTN_Making", isEnableBtn); // 버튼
                    UpdateContentsGroup(window, "5517_GRP_ItemInfo_02_01", itemID, itemEID); // 생산 아이템 정보
                    UpdateContentsGroup(window, "5517_GRP_ItemInfo_02_02", itemID, itemEID); // 필요 아이템 테이블
                    {
                        BitLabel itemInfo = window.GetControlByType<BitLabel>("5517_LBL_ItemSlotDesc");
                        if (itemInfo != null)
                            UpdateContentsControl(itemInfo, null, itemID, itemEID);
                    }
                    break;
                case GUITAB._02:
                    // The ability change button is enabled only when a positive EID is in the
                    // slot.
                    window.SetEnableControl<BitButton>("5517_BTN_ChangeAbility", itemEID > 0);
                    UpdateContentsGroup(window, "5517_GRP_ItemInfo_03", itemID, itemEID);
                    {
                        BitLabel itemInfo = window.GetControlByType<BitLabel>("5517_LBL_ItemSlotDesc");
                        if (itemInfo != null)
                            UpdateContentsControl(itemInfo, null, itemID, itemEID);
                    }
                    break;
            }
        }

        /// <summary>
        /// Resolves the laundry window by path and forwards with item ID 0. Nothing happens if the
        /// window is closed.
        /// </summary>
        private void Update_5517_GRP_Laundry(long itemEID)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5517_WIN_Laundry");
            BitWindow wnd = FindGUIWindow(path);
            if (wnd != null)
            {
                Update_5517_GRP_Laundry(wnd, 0L, itemEID);
            }
        }

        /// <summary>
        /// Same order as the ranch slot update: slot group, decompose list, gain list, then tab
        /// info.
        /// </summary>
        public void Update_5517_GRP_Laundry(BitWindow window, long itemID, long itemEID)
        {
            UpdateContentsGroup(window, "5517_GRP_ItemSlotInfo", itemID, itemEID);
            UpdateContentsGroup(window, "5517_GRP_DecomposeList", itemID, itemEID);
            UpdateContentsGroup(window, "5517_GRP_GainItemList", itemID, itemEID);
            Update_5517_GRP_ItemInfo(window, itemID, itemEID);
        }

        /// <summary>
        /// Mirrors the ranch drop handler, but reads the consume count from the coordinate type.
        /// </summary>
        public void OnDropUpdate_5517_GRP_ItemSlotInfo(BitControl control, long itemID, long itemEID)
        {
            BitWindow wnd = GetWindow(control);
            if (wnd == null) return;

            long consumeItemCount = 0L;
            if (itemID > 0)
            {
                consumeItemCount = CSVDataParser.Instance.GetList_MaterialItem(ItemType.IT_DOMEN_COORDINATE, itemID);
            }
            UpdateContentsGroup(wnd, "5517_GRP_ItemSlotInfo", consumeItemCount, itemEID);

            Update_5517_GRP_ItemInfo(wnd, itemID, itemEID);
        }

        private long GetItemEIDBy_5517_GRP_ItemSlotInfo(BitWindow window)
        {
            if (window != null)
            {
                BitGroup group = window.GetControlByType<BitGroup>("5517_GRP_ItemSlotInfo");
                if (group != null)
                {
                    return group.VarkeyValue;
                }
            }
            return 0L;
        }

        /// <summary>
        /// Returns the laundry gain group's VarKeyName, or 0 when the window or group is missing.
        /// </summary>
        public long GetItemIDBy_5517_GRP_GainItem()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5517_WIN_Laundry");
            BitWindow wnd = GetWindow(path);
            if (wnd != null)
            {
                BitGroup group = wnd.GetControlByType<BitGroup>("5517_GRP_GainItem");
                if (group != null)
                {
                    return group.VarKeyName;
                }
            }
            return 0L;
        }

        public long GetItemEIDBy_5517_GRP_ItemSlotInfo()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5517_WIN_Laundry");
            return GetItemEIDBy_5517_GRP_ItemSlotInfo(GetWindow(path));
        }
        #endregion

        #region MvM Rank UI
        /// <summary>
        /// Closes the PVE result window first. If the rank window is already open, it returns
        /// without rebuilding it. Otherwise the guild raid user list is initialised before the
        /// window and its groups are built.
        /// </summary>
        public void Open_5518_WIN_RaidRank()
        {
            DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result"));

            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5518_WIN_RaidRank");
            BitWindow wnd = FindGUIWindow(path);
            if (wnd != null) return;

            CSRaidInfo.Instance.InitMyGuildRaidUserList();

            wnd = AddGUIObjectWithoutUpdate(path);

            BitLabel reset = wnd.GetControlByType<BitLabel>("5518_LBL_ResetTime");
            UpdateContentsControl(reset, null, 0, 0); // 리셋 시간

            UpdateContentsGroup(wnd, "5518_GRP_BossRankHead", 0, 0); // 보스 랭킹 기여 수치
            UpdateContentsGroup(wnd, "5518_GRP_TAB", 0, 0); // 2행 탭

            BitToggle menu = wnd.GetControlByType<BitToggle>("5518_TAB_01");
            // The first tab is selected after the reset label and header groups are filled.
            GuildAgitRaidRankViewController.Instance.SelectRaidRankViewMenu(wnd, menu);
        }

        /// <summary>
        /// Deletes the given window instance directly. The ranch uses a path lookup for the same
        /// job.
        /// </summary>
        public void Delete_5518_WIN_RaidRank(BitWindow window)
        {
            DeleteGUIObject(window);
        }

        /// <summary>
        /// Fills one row per raid EID from the guild's raid list.
        /// </summary>
        public void Update_5518_TXT_RaidBossList(BitTextureTable table)
        {
            table.InitDataWithoutDelete();

            List<long> bossList = CSRaidInfo.Instance.GetMyGuildRaidInfoList();

            int count = bossList.Count;
            for (int i = 0; i < count; ++i)
            {
                table.AddData(i, null, bossList[i], SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();
            // With rows present, the first one is selected. With none, the click handler is called
            // with 0, so the boss rank table and the boss info group are still refreshed.
            if (count > 0)
            {
                table.SelectChild(0);
            }
            else
            {
                OnClicked_5518_TXT_RaidBossList(GetWindow(table), 0L);
            }
        }

        /// <summary>
        /// The table is always reset. Rows and the table key are set only when raid info is found,
        /// so an unknown EID leaves an empty table that keeps its previous key.
        /// </summary>
        public void Update_5518_TXT_BossRankList(BitWindow window, long raidEID)
        {
            if (window == null) return;
            BitTextureTable table = window.GetControlByType<BitTextureTable>("5518_TXT_BossRankList");
            table.InitDataWithoutDelete();

            CSRaidInfo.MyGuildRaidInfo info = CSRaidInfo.Instance.GetGuildRaidInfo(raidEID);
            if (info != null)
            {
                table.IntKeyVarName = raidEID;

                List<long> rankUserMCList = info.GetMyGuildraidInfoUserDealPoint();

                for (int i = 0, max = rankUserMCList.Count; i < max; ++i)
                {
                    table.AddData(i, null, rankUserMCList[i], SortingDataType.SDT_Normal, true);
                }
            }

            table.ReMakeTable();
        }

        /// <summary>
        /// Tabs 1 to 4 choose the guild, in-guild, personal and first-come lists. Any other tab
        /// returns before the reset, leaving the previous rows in place.
        /// </summary>
        public void Update_5518_TXT_RaidRankList(BitTextureTable table, long tabNum)
        {
            List<long> rankUserList = null;
            if (tabNum == 1)
            {
                rankUserList = CSRaidInfo.Instance.GetRaidGuildInfoList();
            }
            else if (tabNum == 2)
            {
                rankUserList = CSRaidInfo.Instance.GetMyGuildRaidInfoByAIDList();
            }
            else if (tabNum == 3) // 개인 기여
            {
                rankUserList = CSRaidInfo.Instance.GetRaidPersonalInfoList();
            }
            else if (tabNum == 4) // 선착순
            {
                rankUserList = CSRaidInfo.Instance.GetRaidFirstDPPersonalOrderList();
            }
            else return;

            table.InitDataWithoutDelete();
            // The table key records which tab the rows belong to.
            table.IntKeyVarName = tabNum;
            for (int i = 0, max = rankUserList.Count; i < max; ++i)
            {
                table.AddData(i, null, rankUserList[i], SortingDataType.SDT_Normal, true);
            }
            table.ReMakeTable();
        }

        /// <summary>
        /// Updates the boss rank table first, then the boss info group, both with the same raid
        /// EID.
        /// </summary>
        private void OnClicked_5518_TXT_RaidBossList(BitWindow window, long raidEID)
        {
            if (window == null) return;

            Update_5518_TXT_BossRankList(window, raidEID);
            UpdateContentsGroup(window, "5518_GRP_BossInfo", 0, raidEID);
        }
        #endregion
	}
}
