/*
 * Fills and refreshes several windows and input responses on a partial GUIManager: a scenario
 * picker, keyboard and mouse shortcuts, a public office window with two stipend tables and their
 * tooltips, a regular store and a cash store. Windows are found by a resolved GUI path through
 * FindGUIWindow, then named controls are fetched and rebuilt from singleton data sources such as
 * CSVDataParser, CSStipendInfo, StoreItemsInven and CSPlayer. The store windows toggle: opening
 * one that is already shown closes it. Both store item tables use the same rebuild pattern. They
 * reset the table data, add one row per item in the current page of the buy inventory, remake the
 * table, then set the page arrows and the "current / max" page label from the same inventory.
 */
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using System.Text;

using System.Runtime.InteropServices.ComTypes;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region CFG중에서 최고차원
        /// <summary>
        /// Rebuilds the scenario drop-down with one entry per nation map, from 1 through
        /// NationMap_Max inclusive, and marks the entry whose key equals nat_map_num as selected.
        /// If nothing matches, no entry is selected.
        /// </summary>
        void Update_5570_DDL_ScenairoList(BitWindow window, long nat_map_num)
        {
            if (window == null)
                return;

            // A missing control is tolerated silently, so the method is a no-op when the window
            // layout lacks this drop-down.
            BitDropDownList tmpDDLScenairoList = window.GetControlByType<BitDropDownList>("5570_DDL_ScenairoList");
            if (tmpDDLScenairoList != null)
            {
                // Clearing first means repeated calls replace the list rather than appending
                // duplicate entries.
                tmpDDLScenairoList.Clear();

                // One builder holds the shared prefix (a localized string plus a space), and each
                // key is appended to it to form that entry's label.
                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                sb.Append(LanvoTra.StringManager.Instance.GetString_KR(3901069)); // 제국
                sb.Append(" ");

                if (CSUtils.IsDebug()) UnityEngine.Debug.Log("CSVDataParser.Instance.NationMap_Max:" + CSVDataParser.Instance.NationMap_Max);

                // The upper bound is NationMap_Max + 1 because keys start at 1. A maximum of 3
                // gives keys 1, 2 and 3.
                for (long key = 1; key < CSVDataParser.Instance.NationMap_Max + 1; key++)
                {
                    sb.Append(key);

                    ListItem tmpLI = tmpDDLScenairoList.AddItem(key, sb.ToString());

                    if (CSUtils.IsDebug()) UnityEngine.Debug.Log("NationMap_Max. AddItem:" + key);

                    if (nat_map_num == key)
                        tmpLI.Selected = true;

                    // Drops the one trailing character just appended, so the next key is appended
                    // to the bare prefix again. For key 3 the label is the prefix, a space and
                    // "3", then the "3" is removed.
                    sb.Remove(sb.Length - 1, 1); // 1글자
                }
                // Setting Length to 0 before Capacity to 0 is required, since a StringBuilder's
                // capacity may not be set below its current length.
                sb.Length = 0;
                sb.Capacity = 0;
                sb = null;
            }
        }

        /// <summary>
        /// Shows only the scenario group whose index equals keyValue and hides every other group
        /// from 1 to NationMap_Max, then refreshes the map background for that key. With a maximum
        /// of 3 and keyValue 2, groups 1 and 3 are hidden and group 2 is shown. A keyValue outside
        /// the range hides all of them.
        /// </summary>
        public void Update_5570_GRP_Scenario(BitWindow window, long keyValue)
        {
            for (int i = 1; i < CSVDataParser.Instance.NationMap_Max + 1; i++)
            {
                // Group controls are looked up by name, so the suffix must match the 1-based
                // indices used here.
                window.SetHidableControl<BitGroup>(string.Format("5570_GRP_Scenario{0}", i), (i == keyValue) ? true : false);
            }

            Instance.UpdateScenarioMapBG(window, keyValue);
        }
        #endregion

		#region input
		/// <summary>
		/// Polls input once per call and maps keys and mouse buttons to UI actions. Mobile builds
		/// react only to the Android back key; other platforms handle mouse releases, Shift, Tab,
		/// Enter and Escape.
		/// </summary>
		public void CheckInputKey()
		{
            // On mobile platforms other than Android this branch does nothing, because only the
            // Android check has a body.
            if(GlobalConfig.Instance.IsMobile())
            {
                if (Application.platform == RuntimePlatform.Android)
                {
                    if (Input.GetKeyUp(KeyCode.Escape))
                    {
                        // When the notice web view flag is set, the back key only clears that
                        // flag. The chat windows stay as they are and the exit window does not
                        // open.
                        if (WebViewNoticeOpenedFlag)
                        {
                            WebViewNoticeOpenedFlag = false;
                        }
                        else
                        {
                            // Hides both chat windows before opening the end-app window.
                            SetActive_5100_WIN_ChatingInput(false);
                            SetActive_5101_WIN_ChatingOutput(false);
                            Open_164_WIN_EndApp();
                        }
                    }
                }
            }
            else
            {
                #region 0 : 마우스 왼쪽 - up

                // Mouse buttons are checked in their own if/else chain, separate from the keyboard
                // chain below. A mouse release and a key press in the same call are therefore both
                // handled.
                if (Input.GetMouseButtonUp(0))
                {
                    DeleteAllToolTip();

                    // Releasing the left button during a drag does not end the drag at once. The
                    // release runs through a timer callback reserved 0.1 seconds later.
                    if (CSPlayer.Instance.CurMouseState == CSPlayer.MouseState.Drag)
                    {
                        SGTimer.ReserveFunctions(0.1f, "SetReleaseDragState", null);
                    }
                }
                #endregion

                #region 1 : 마우스 오른쪽 - up
                else if (Input.GetMouseButtonUp(1))
                {
                    DeleteAllToolTip();
                }
                #endregion

                #region Left Shift Down
                // The keyboard checks form a single else-if chain, so at most one of Shift down,
                // Shift up, Tab, Enter and Escape is handled per call, and Shift takes precedence.
                if (Input.GetKeyDown(KeyCode.LeftShift))
                {
                    // Holding Shift switches both the gear table and the held-gem table to
                    // MULTIPLE selection. Releasing it below restores Toggle mode.
                    MultiSelected_5202_TXT_Gear(BitTextureTable.CSTxTable_SelectionMode.MULTIPLE);
                    MultiSelected_5362_TXT_HoldingGem(BitTextureTable.CSTxTable_SelectionMode.MULTIPLE);
                }
                #endregion

                #region Left Shift Up
                else if (Input.GetKeyUp(KeyCode.LeftShift))
                {
                    MultiSelected_5202_TXT_Gear(BitTextureTable.CSTxTable_SelectionMode.Toggle);
                    MultiSelected_5362_TXT_HoldingGem(BitTextureTable.CSTxTable_SelectionMode.Toggle);
                }
                #endregion

                #region 9 : TAP
                else if (Input.GetKeyDown(KeyCode.Tab))
                {
                    // Tab cycles the target with a different selector for each special player
                    // state. In any other state Tab does nothing.
                    if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.PTYPE_SOUL)
                    {
                        CSLocalMapViewController.Instance.SelectOtherNPC();
                    }
                    else if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.PTYPE_INCARNATION)
                    {
                        CSLocalMapViewController.Instance.SelectGuiltAgitOtherNpc();
                    }
                }
                #endregion

                #region 13 : Enter
                else if (Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.KeypadEnter))
                {
                    // Enter opens the chat output window before the chat input window.
                    instance.SetActive_5101_WIN_ChatingOutput(true);
                    instance.SetActive_5100_WIN_ChatingInput(true);
                }
                #endregion

                #region 27 : ESC
                else if (Input.GetKeyUp(KeyCode.Escape))
                {
                    // Escape clears the current selection in both special states, and does nothing
                    // in any other state.
                    if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.PTYPE_SOUL)
                    {
                        CSLocalMapViewController.Instance.FreeSelectObject();
                    }
                    else if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.PTYPE_INCARNATION)
                    {
                        CSLocalMapViewController.Instance.FreeSelectObject();
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Sets the selection mode of the gear table in the gear window, if that window is open. On
        /// entering MULTIPLE mode it checks the currently selected item. If that item cannot be
        /// sold, every selection is cleared, so multi-select never begins from an unsellable item.
        /// </summary>
        public void MultiSelected_5202_TXT_Gear(BitTextureTable.CSTxTable_SelectionMode mode)
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");

            BitWindow window = FindGUIWindow(guiPath);
            if (window == null)
                return;


            BitTextureTable txtGear = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
            if (txtGear == null)
                return;

            txtGear.SelectionMode = mode;

            if (mode == BitTextureTable.CSTxTable_SelectionMode.MULTIPLE)
            {
                // 판매불가 - 멀티 셀렉 해제
                long key = window.GetSelectedKeyValueInTable(txtGear);
                // A key of 0 or less is treated as no selection and leaves the selection
                // unchanged.
                if (key > 0 && CSItemBasicInfo.Instance.IsAbleToSell(key) == false)
                {
                    txtGear.DeSelectItemAll();
                }
            }
        }

        /// <summary>
        /// Same as the gear variant but for the held-gem table, with no sellability check.
        /// </summary>
        public void MultiSelected_5362_TXT_HoldingGem(BitTextureTable.CSTxTable_SelectionMode mode)
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");

            BitWindow window = FindGUIWindow(guiPath);
            if (window == null)
                return;

            BitTextureTable txtGear = window.GetControlByType<BitTextureTable>("5362_TXT_HoldingGem");
            if (txtGear == null)
                return;

            txtGear.SelectionMode = mode;
        }
		#endregion
		
		/// <summary>
		/// Exposes the _isRequestSTISKILL field as a read/write flag with no extra logic on get or
		/// set.
		/// </summary>
		public bool IsRequestSTISKILL {
			get {
				return _isRequestSTISKILL;
			}
			set {
				_isRequestSTISKILL = value;
			}
		}
        #region 5562_WIN_PublicOffice
        /// <summary>
        /// Refreshes every part of the public office window, but only when it is already open. The
        /// stipend usage count is recomputed first, and then both property tables, the promotion
        /// button, three content groups and the add-city-property button are updated.
        /// </summary>
        public void Update5562_WIN_PublicOffice()
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5562_WIN_PublicOffice");

            BitWindow window = FindGUIWindow(guiPath);
            if (window != null)
            {
                CSStipendInfo.Instance.UpdateUsingStipendCount();
                Update5562_TXT_CityProperty(window);
                Update5562_TXT_BattleProperty(window);
                Check_5562_BTN_Promotion();
                UpdateContentsGroup(window, "5562_GRP_BattlePropertyLbl", 0, 0);
                UpdateContentsGroup(window, "5562_GRP_CityPropertyLbl", 0, 0);
                UpdateContentsGroup(window, "5562_GRP_PublicCharacteristic", 0, 0);

                Check_5562_BTN_AddCityProperty(window);
            }
        }

        /// <summary>
        /// Opens the public office window if needed and always refreshes it. When the window is not
        /// yet shown, the gear window is deleted first and the office window is then added.
        /// </summary>
        public void Open_5562_WIN_PublicOffice()
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5562_WIN_PublicOffice");

            BitWindow window = FindGUIWindow(guiPath);

            if (window == null)
            {
                Delete_5202_WIN_Gear();

                AddGUIObject(guiPath);
            }
            // Runs on both paths, so calling Open on an already open window acts as a refresh.
            Update5562_WIN_PublicOffice();
        }

        /// <summary>
        /// Closes the public office window by its path.
        /// </summary>
        public void Close_5562_WIN_PublicOffice()
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5562_WIN_PublicOffice");

            DeleteGUIObject(guiPath);
        }

        /// <summary>
        /// Rebuilds the city property table from the stipend tech dictionary for the AFFAIR type,
        /// keeping the user's current cell selection across the rebuild.
        /// </summary>
        public void Update5562_TXT_CityProperty(BitWindow window)
        {
            if (window == null)
                return;

            BitTextureTable table = window.GetControlByType<BitTextureTable>("5562_TXT_CityProperty");
            if (table == null)
                return;

            bool selected = false;

            int outRow, outColumn;
            SortingData tmpData;
            // The selected row and column are captured before the table data is reset, since the
            // reset discards the selection state they come from.
            if (window.GetSelectedItemInTable(table, out tmpData, out outRow, out outColumn))
            {
                selected = true;
            }
            Dictionary<long, long> dic = CSStipendInfo.Instance.GetStipendTechDic(CSStipendInfo.StipendType.AFFAIR);

            table.InitDataWithoutDelete();

            foreach (long key in dic.Keys)
            {
                // Each dictionary entry is added with its key narrowed to int and its value as the
                // item data. Enumeration order of the dictionary decides the order in which
                // entries are added.
                table.AddData((int)key, null, dic[key], SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();

            // Restores the earlier cell by position without raising the selection event, so a
            // refresh does not look like a fresh user click. If the rows shifted, a different item
            // ends up at that position.
            if (selected)
                table.SelectChildWithoutRaiseEvent(outRow, outColumn);
        }

        /// <summary>
        /// Same rebuild as the city table, but fed from the BATTLE stipend dictionary and bound to
        /// the battle property table.
        /// </summary>
        public void Update5562_TXT_BattleProperty(BitWindow window)
        {
            if (window == null)
                return;

            BitTextureTable table = window.GetControlByType<BitTextureTable>("5562_TXT_BattleProperty");
            if (table == null)
                return;

            bool selected = false;

            int outRow, outColumn;
            SortingData tmpData;
            if (window.GetSelectedItemInTable(table, out tmpData, out outRow, out outColumn))
            {
                selected = true;
            }
            Dictionary<long, long> dic = CSStipendInfo.Instance.GetStipendTechDic(CSStipendInfo.StipendType.BATTLE);

            table.InitDataWithoutDelete();

            foreach (long key in dic.Keys)
            {
                table.AddData((int)key, null, dic[key], SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();

            if (selected)
                table.SelectChildWithoutRaiseEvent(outRow, outColumn);
        }

        /// <summary>
        /// Decides whether stipend STPDT_ID can move to its next level by reading the next row
        /// (STPDT_ID + 1) of the StipendTech table. The upgrade fails if a required buff is
        /// missing, if the next row marks a top level, or if either accumulated point total falls
        /// short.
        /// </summary>
        public bool IsUpgradableStipend(long STPDT_ID, long ACCAffair, long ACCBattle, out bool IsMaxLv)
        {
            IsMaxLv = false;
            // All three requirements come from the next level's row, not the current one. For
            // STPDT_ID 120 they are read from row 121.
            long needStipendID = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_REQ_SPAWN", STPDT_ID + 1);
            long needBattle = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_BTL_POINT", STPDT_ID + 1);
            long needAffair = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_BLD_POINT", STPDT_ID + 1);

            // When the next row names a prerequisite stipend, that stipend's PBUF is looked up. A
            // positive PBUF requires the player to hold a buff of the same type.
            if (needStipendID > 0)
            {
                long needPBuf = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_PBUF", needStipendID);
                if (needPBuf > 0 && CSPlayer.Instance.GetMyPlayerBufBySameTypes(needPBuf) == null)
                {
                    // The buff check runs before the top-level check, so IsMaxLv stays false
                    // whenever the buff is missing, even at the top level.
                    return false;
                }
            }
            // A negative battle or affair requirement marks the top level. IsMaxLv is set and the
            // upgrade is refused.
            if (needBattle < 0 || needAffair < 0)
            {
                if (CSUtils.IsDebug())
                    UnityEngine.Debug.Log("최고 레벨임 더이상 없음.  " + STPDT_ID);

                IsMaxLv = true;
                return false;
            }

            // Both totals must meet their requirement. With ACCBattle 50 and needBattle 80 this
            // returns false even when the affair points suffice.
            if (ACCBattle < needBattle)
            {
                return false;
            }

            if (ACCAffair < needAffair)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Chooses and shows the tooltip for a public office table cell. IDs that are multiples of
        /// 10 get special handling and the key type 0; all others get key type 1.
        /// </summary>
        void Update_5562_Tooltip(BitTextureTable table, int row, int column, SortingData data)
        {
            // 테이블에 sorting data가 아닌 데이터를 넣는다면 변경해야 함
            long ID = data.KeyValue;
            string guiName = "ToolTips/5330_TLT_PublicOfficeSkill3";

            table.VarKeyName = 1;

            // For an ID that is a multiple of 10, the tooltip describes ID + 1 (120 becomes 121).
            // Skill1 is chosen when the cell group is enabled and Skill2 when it is disabled.
            if (ID % 10 == 0)
            {
                ID += 1;
                BitGroup group = table.GetChild(row, column);
                if (group.Enabled)
                {
                    guiName = "ToolTips/5330_TLT_PublicOfficeSkill1";
                }
                else
                {
                    guiName = "ToolTips/5330_TLT_PublicOfficeSkill2";
                }
                table.VarKeyName = 0;
            }
            else
            {
                // For other IDs the next row's battle requirement is checked. A negative value,
                // meaning the top level, switches from the default Skill3 to Skill1.
                long needBattle = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_BTL_POINT", ID + 1);

                if (needBattle < 0)
                {
                    guiName = "ToolTips/5330_TLT_PublicOfficeSkill1";
                }
            }

            // The key type stored on table.VarKeyName above is passed along here, so it also stays
            // on the table after this call.
            AddTooltip(table, guiName, table.VarKeyName, ID);
        }

        #endregion

        #region 5367_WIN_Store
        /// <summary>
        /// Selects the requested store tab, then hides tabs by the main building's level: Contest
        /// below 11, Fame below 20 and Keepsake below 31. At level 15 Contest stays visible while
        /// Fame and Keepsake are hidden.
        /// </summary>
        void Init5367_WIN_Store(BitWindow window, string tabName)
        {
            StoreTabViewController.Instance.SelectStoreViewMenu(window, tabName);

            long build = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
            if (build < 11)
                window.SetHidableControl<BitToggle>("5367_TAB_Contest", false);
            if (build < 20)
                window.SetHidableControl<BitToggle>("5367_TAB_Fame", false);
            if (build < 31)
                window.SetHidableControl<BitToggle>("5367_TAB_Keepsake", false);
        }

        /// <summary>
        /// Toggles the store window. An open window is deleted with no delay. Otherwise a sound
        /// plays, the window is added without its normal update and then initialised with tabName.
        /// </summary>
        public void Add_5367_WIN_Store(string tabName)
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5367_WIN_Store");

            BitWindow window = FindGUIWindow(guiPath);
            if (window != null)
            {
                DeleteGUIObject(window, 0.0f);
            }
            else
            {
                CSSoundController.Instance.AddAudioSource(null, "CompulsorySound/UISound/UI_GetItem_01");

                // Adding without update leaves initialisation to Init5367_WIN_Store, which picks
                // the tab and hides locked tabs.
                window = AddGUIObjectWithoutUpdate(guiPath);
                Init5367_WIN_Store(window, tabName);
            }
        }


        /// <summary>
        /// Looks up the store's gear table and rebuilds it for the given page request. The filter
        /// arguments are passed through unchanged.
        /// </summary>
        void UpdateBuyList5367(BitWindow window, long storeType, long filter01, long filter02, PageDataInven.RequestPageType type)
        {
            if (window == null)
                return;

            BitTextureTable table = window.GetControlByType<BitTextureTable>("5367_TXT_Gear");
            Update5367_TXT_Gear(table, storeType, filter01, filter02, type);
        }

        /// <summary>
        /// Rebuilds the store item table from the buy inventory's current page and refreshes the
        /// paging controls. The store type is stored on the table so later handlers can read which
        /// store the rows belong to.
        /// </summary>
        public void Update5367_TXT_Gear(BitTextureTable table, long storeType, long filter01, long filter02, PageDataInven.RequestPageType type)
        {

            BitWindow window = GetWindow(table);
            if (window == null)
                return;

            table.IntKeyVarName = storeType;

            table.InitDataWithoutDelete();

            // GetItemList takes the request type, which tells the inventory which page of items to
            // return.
            List<SortingData> itemList = StoreItemsInven.Instance.GetBuyItemInven().GetItemList(type);

            for (int i = 0, max = itemList.Count; i < max; i++)
            {
                long itemID = itemList[i].KeyValue;
                long sortKey = itemList[i].par5;
                // Row index i, the item ID and the item's par5 sort key go into each row, so row
                // order follows the inventory's list order.
                table.AddData(i, null, itemID, 0, 0, sortKey, SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();

            long newSelectedItemID = window.GetDefaultSelectedKeyValueInTable("5367_TXT_Gear");

            // 페이지 좌우 버튼 숨김/활성화
            PageDataInven inven = StoreItemsInven.Instance.GetBuyItemInven();
            // The left arrow is disabled on page 1 or below. The right arrow is disabled when the
            // current page equals MaxPageCount. On page 1 of 3 only the right arrow is enabled,
            // and the label reads "1 / 3".
            if (inven.CurPageNumber <= 1)
                window.SetEnableControl<BitButton>("5367_BTN_ArrowLeft", false);
            else window.SetEnableControl<BitButton>("5367_BTN_ArrowLeft", true);

            if (inven.CurPageNumber == inven.MaxPageCount)
                window.SetEnableControl<BitButton>("5367_BTN_ArrowRight", false);
            else window.SetEnableControl<BitButton>("5367_BTN_ArrowRight", true);

            BitLabel lblMark = window.GetControlByType<BitLabel>("5367_LBL_Mark");
            lblMark.Text = inven.CurPageNumber.ToString() + " / " + inven.MaxPageCount.ToString();
        }

        /// <summary>
        /// Reads the par5 value stored for the table cell that contains the given control. The
        /// control's parent is taken as the cell group and the grandparent as the table. The row
        /// and column are parsed from the cell group's name. When no sort data exists at that cell,
        /// GlobalVar.ErrorValue is returned.
        /// </summary>
        public long GetReqItmeTypeID(BitControl control)
        {
            BitTextureTable parent = (BitTextureTable)control.Parent.Parent;

            if (parent != null)
            {
                int row = BitTextureTable.GetRowFromName(control.Parent.name);
                int column = BitTextureTable.GetColumnFromName(control.Parent.name);

                SortingData data;
                if (parent.GetSortData(row, column, out data))
                {
                    return data.par5;
                }
            }
            return GlobalVar.ErrorValue; // Error
        }

        /// <summary>
        /// Refreshes the subscription text label in the store window if the window and label exist,
        /// using the label's own VarKeyName.
        /// </summary>
        public void Update5367_GRP_PurchaseLayer()
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5367_WIN_Store");

            BitWindow window = FindGUIWindow(guiPath);
            if (window == null)
                return;
            // 공명 정기 구독권 텍스트 갱신
            BitLabel lblSubcscription = window.GetControlByType<BitLabel>("5367_LBL_RetainJusticeConts");
            if (lblSubcscription != null)
            {
                UpdateContentsControl(lblSubcscription, null, lblSubcscription.VarKeyName);
            }
        }

        /// <summary>
        /// Refills the first type filter drop-down for the given shop type, and in each filled case
        /// selects one default entry. In every non-empty case except SkillBook the default is the
        /// key 500 entry. An unlisted shop type leaves the list empty.
        /// </summary>
        public void Update_5367_DDL_TypeFilter_01(BitWindow window, StoreItemsInven.ShopType filterType)
        {
            if (window == null)
                return;

            BitDropDownList DDLTFitler01 = window.GetControlByType<BitDropDownList>("5367_DDL_TypeFilter_01");
            if (DDLTFitler01 == null)
                return;

            DDLTFitler01.Clear();

            switch (filterType)
            {
                case StoreItemsInven.ShopType.Silver:
                    // The item type list is reversed in place, so entries appear in the reverse of
                    // the order returned.
                    List<long> itemTypes = GetStoreItemTypeList();
                    itemTypes.Reverse();
                    for (int i = 0; i < itemTypes.Count; i++)
                    {
                        long itemType = itemTypes[i];
                        string itenStr = ItemSymbolicManager.Instance.GetStrItemType(itemType);
                        ListItem litem = DDLTFitler01.AddItem(itemType, itenStr);
                        if (itemType == 500)
                            litem.Selected = true;
                    }
                    break;
                case StoreItemsInven.ShopType.Item:
                    for (int i = 0; i < CSVDataParser.Instance.ListStoreMoneyType.Count; i++)
                    {
                        long itemType = CSVDataParser.Instance.ListStoreMoneyType[i];
                        string itenStr = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemType);

                        DDLTFitler01.AddItem(itemType, itenStr);
                        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("aaa" + itenStr);
                    }

                    // For Item and ItemEvent shops the currency entries are added unselected, and
                    // a trailing key 500 entry is appended and selected.
                    string itenStr1 = ItemSymbolicManager.Instance.GetStrItemType(500);
                    ListItem litem1 = DDLTFitler01.AddItem(500L, itenStr1);
                    litem1.Selected = true;
                    break;
                case StoreItemsInven.ShopType.ItemEvent:
                    for (int i = 0; i < CSVDataParser.Instance.ListStoreMoneyType_Event.Count; i++)
                    {
                        long itemType = CSVDataParser.Instance.ListStoreMoneyType_Event[i];
                        string itenStr = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemType);

                        DDLTFitler01.AddItem(itemType, itenStr);
                        if (CSUtils.IsDebug()) UnityEngine.Debug.Log("bbb" + itenStr);
                    }

                    string itenStr2 = ItemSymbolicManager.Instance.GetStrItemType(500);
                    ListItem litem2 = DDLTFitler01.AddItem(500L, itenStr2);
                    litem2.Selected = true;
                    break;
                case StoreItemsInven.ShopType.Contest:
                    long silverType = 1;
                    long booneType = 2;
                    long glorType = 3;
                    // Contest adds fixed keys in the order 3, 2, 1, each with its own localized
                    // label, then the selected key 500 entry.
                    ListItem newItem = DDLTFitler01.AddItem(glorType, LanvoTra.StringManager.Instance.GetString_KR(3900635));
                    newItem = DDLTFitler01.AddItem(booneType, LanvoTra.StringManager.Instance.GetString_KR(3900634));
                    newItem = DDLTFitler01.AddItem(silverType, LanvoTra.StringManager.Instance.GetString_KR(3900633));

                    long allType = 500;
                    newItem = DDLTFitler01.AddItem(allType, ItemSymbolicManager.Instance.GetStrItemType(allType));
                    newItem.Selected = true;
                    break;
                case StoreItemsInven.ShopType.Fame:
                    // The loop runs 60, 50, 40, 30, 20, but 60 and 50 are swapped when added. The
                    // Fame list therefore reads 50, 60, 40, 30, 20, followed by the selected 500
                    // entry.
                    for (long i = 60; i >= 20; i -= 10)
                    {
                        if (i == 60)
                        {
                            long tmpType = 50;
                            DDLTFitler01.AddItem(tmpType, ItemSymbolicManager.Instance.GetStrGradeName(tmpType));
                        }
                        else if (i == 50)
                        {
                            long tmpType = 60;
                            DDLTFitler01.AddItem(tmpType, ItemSymbolicManager.Instance.GetStrGradeName(tmpType));
                        }
                        else
                        {
                            DDLTFitler01.AddItem(i, ItemSymbolicManager.Instance.GetStrGradeName(i));
                        }
                    }
                    long fameType = 500;
                    ListItem newItem3 = DDLTFitler01.AddItem(fameType, ItemSymbolicManager.Instance.GetStrItemType(fameType));
                    newItem3.Selected = true;
                    break;
                case StoreItemsInven.ShopType.Keepsake:
                    // The loop runs 70 down to 30, since 20 fails the test. With the same 60/50
                    // swap the Keepsake list reads 70, 50, 60, 40, 30, followed by the selected
                    // 500 entry.
                    for (long i = 70; i > 20; i -= 10)
                    {
                        if (i == 60)
                        {
                            long tmpType = 50;
                            DDLTFitler01.AddItem(tmpType, ItemSymbolicManager.Instance.GetStrGradeName(tmpType));
                        }
                        else if (i == 50)
                        {
                            long tmpType = 60;
                            DDLTFitler01.AddItem(tmpType, ItemSymbolicManager.Instance.GetStrGradeName(tmpType));
                        }
                        else
                        {
                            DDLTFitler01.AddItem(i, ItemSymbolicManager.Instance.GetStrGradeName(i));
                        }
                    }
                    long keepsakeType = 500;
                    ListItem newItem2 = DDLTFitler01.AddItem(keepsakeType, ItemSymbolicManager.Instance.GetStrItemType(keepsakeType));
                    newItem2.Selected = true;
                    break;
                case StoreItemsInven.ShopType.SkillBook:
                    // SkillBook shops offer only the exchange item, which is selected.
                    string sbQtyDesc2 = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", GlobalVar.CONST_ITEMID_SBEXCHANGE);
                    ListItem sbQtyItem1 = DDLTFitler01.AddItem(GlobalVar.CONST_ITEMID_SBEXCHANGE, sbQtyDesc2);
                    sbQtyItem1.Selected = true;
                    break;
                default:
                    break;
            }
            // The DropDown flag is cleared after every refill, whichever branch ran.
            DDLTFitler01.DropDown = false;
        }

        /// <summary>
        /// Refills the second type filter from the reversed item type list and selects the key 500
        /// entry. If that key is absent, nothing is selected.
        /// </summary>
        public void Update_5367_DDL_TypeFilter_02(BitWindow window)
        {
            if (window == null)
                return;
            
            BitDropDownList DDLTFitler02 = window.GetControlByType<BitDropDownList>("5367_DDL_TypeFilter_02");
            if (DDLTFitler02 == null)
                return;

            DDLTFitler02.Clear();

            List<long> itemTypes = GetStoreItemTypeList();

            if (CSUtils.IsDebug()) UnityEngine.Debug.Log("ccc" + itemTypes.Count);

            itemTypes.Reverse();
            for (int i = 0; i < itemTypes.Count; i++)
            {
                long itemType = itemTypes[i];
                if (CSUtils.IsDebug()) UnityEngine.Debug.Log("ddd" + itemTypes.Count);
                string itenStr = ItemSymbolicManager.Instance.GetStrItemType(itemType);
                ListItem litem = DDLTFitler02.AddItem(itemType, itenStr);
                if (itemType == 500)
                    litem.Selected = true;
            }

            DDLTFitler02.DropDown = false;
        }

        /// <summary>
        /// Refills the currency drop-down according to the window's VarKeyName (8, 7 or 11), then
        /// shows the player's balance of the selected currency. Any other VarKeyName leaves the
        /// list empty.
        /// </summary>
        public void Update_5367_DDL_MoneyType(BitWindow window, long selectType = 0)
        {
            if (window == null)
                return;

            BitDropDownList DDLMoneyType = window.GetControlByType<BitDropDownList>("5367_DDL_MoneyType");
            if (DDLMoneyType == null)
                return;

            DDLMoneyType.Clear();

            if (window.VarKeyName == 8)
            {
                string sbQtyDesc = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", GlobalVar.CONST_ITEMID_SBEXCHANGE);
                ListItem sbQtyItem = DDLMoneyType.AddItem(GlobalVar.CONST_ITEMID_SBEXCHANGE, sbQtyDesc);
                sbQtyItem.Selected = true;
            }
            else if (window.VarKeyName == 7)
            {
                for (int i = 0; i < CSVDataParser.Instance.ListStoreMoneyType.Count; i++)
                {
                    long itemType = CSVDataParser.Instance.ListStoreMoneyType[i];
                    string itemStr = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemType);

                    ListItem item = DDLMoneyType.AddItem(itemType, itemStr);
                    // A positive selectType selects only the matching entry, and if none matches
                    // nothing is selected. With selectType 0 the first entry is selected.
                    if (selectType > 0)
                    {
                        if (itemType == selectType)
                        {
                            item.Selected = true;
                        }
                    }
                    else if (i == 0)
                    {
                        item.Selected = true;
                    }
                }
            }
            else if (window.VarKeyName == 11)
            {
                if (CSUtils.IsDebug()) UnityEngine.Debug.Log("ListStoreMoneyType_Event:" + CSVDataParser.Instance.ListStoreMoneyType_Event.Count);

                for (int i = 0; i < CSVDataParser.Instance.ListStoreMoneyType_Event.Count; i++)
                {
                    long itemType = CSVDataParser.Instance.ListStoreMoneyType_Event[i];
                    string itemStr = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemType);

                    ListItem item = DDLMoneyType.AddItem(itemType, itemStr);
                    if (selectType > 0)
                    {
                        if (itemType == selectType)
                        {
                            item.Selected = true;
                        }
                    }
                    else if (i == 0)
                    {
                        item.Selected = true;
                    }
                }
            }

            DDLMoneyType.DropDown = false;

            // Runs after the list is rebuilt, so the balance shown matches the entry that ends up
            // selected.
            Update_5367_LBL_MoneyValue(window, DDLMoneyType.GetSelectedKeyLong());
        }

        /// <summary>
        /// Refreshes the shown balance after a change to an item that is one of the store's
        /// currencies. Updates for other item IDs are ignored.
        /// </summary>
        public void Update_5367_GRP_PurchaseLayer(long itemID)
        {
            if (GlobalVar.CONST_ITEMID_SBEXCHANGE == itemID || CSVDataParser.Instance.ListStoreMoneyType.Contains(itemID) 
                || CSVDataParser.Instance.ListStoreMoneyType_Event.Contains(itemID))
            {
                string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5367_WIN_Store");

                BitWindow window = FindGUIWindow(guiPath);
                if (window == null)
                    return;

                BitGroup group = window.GetControlByType<BitGroup>("5367_GRP_PurchaseLayerItem");
                if (group != null)
                {
                    // The balance label is refreshed only while the item purchase layer is
                    // visible. The currently selected currency is used, not itemID.
                    if (group.Visible)
                    {
                        BitDropDownList mondyType = window.GetControlByType<BitDropDownList>("5367_DDL_MoneyType");
                        if (mondyType == null)
                            return;

                        Update_5367_LBL_MoneyValue(window, mondyType.GetSelectedKeyLong());
                    }
                }
            }
        }

        /// <summary>
        /// Applies new filter values: the buy inventory is reinitialised for the shop type with the
        /// default cash type, and the list is rebuilt with a refresh request. The inventory must be
        /// reset first, because the rebuild reads from it.
        /// </summary>
        public void OnClicked_5367_DDL_TypeFilter(BitWindow window, long storeType, long filter01, long filter02)
        {
            StoreItemsInven.Instance.InitBuyItemInven((StoreItemsInven.ShopType)storeType, StoreItemsInven.CashType.Default, filter01, filter02);
            UpdateBuyList5367(window, storeType, filter01, filter02, PageDataInven.RequestPageType.RPType_Refresh);
        }

        /// <summary>
        /// Shows the player's count of the given currency item, formatted as currency.
        /// </summary>
        public void Update_5367_LBL_MoneyValue(BitWindow window, long montyType)
        {
            long itemCount = 0;

            BitLabel lblPrice = window.GetControlByType<BitLabel>("5367_LBL_MoneyValue");
            if (lblPrice != null)
            {
                // The item is looked up in the nation of player info 0.
                LanvoTra.PlayerData.ItemComponent tmpMoney = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByID(montyType);

                // When the player has no such item, itemCount keeps its initial 0 and the label
                // shows the formatted zero.
                if (tmpMoney != null)
                    tmpMoney.GetData(22310, out itemCount);

                lblPrice.Text = CSUtils.Instance.GetString_Currency(itemCount);
            }
        }

        #endregion

        #region 5375_WIN_CashStore
        /// <summary>
        /// Toggles the cash store window. An open window is deleted and the method returns at once,
        /// skipping the alarm checks. Otherwise the window is added, its tab selected and the cash
        /// button hidden when IsJapan is true.
        /// </summary>
        public void Add_5375_WIN_CashStore(string TabName)
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5375_WIN_CashStore");
            BitWindow window = FindGUIWindow(guiPath);
            if (window != null)
            {
                DeleteGUIObject(window);
                return;
            }
            else
            {
                window = AddGUIObjectWithoutUpdate(guiPath);
                CashStoreTabViewController.Instance.SelectStoreViewMenu(window, TabName);

                if (GlobalConfig.Instance.IsJapan())
                    window.SetHidableControl<BitButton>("5375_BTN_Cash", false);

                // 특판 품목이 남은 상태에서 상점에 접속함
                if (GuiUtil.IsClickGoldUseBtn("5145_BTN_HUDBOTTOM_Cash")
                    == true && CSItemBasicInfo.Instance.IsAllBuyCompleteOnSpecialStore() == false)
                {
                    window.Enabled = false;
                    Open_5607_WIN_StoreFeatured();
                }
            }

            // The mileage and cash store alarms are checked only on the opening path.
            CheckMileageAlarm();
            CheckCashStoreAlarm();
        }
        /// <summary>
        /// Sets the Enabled flag of the cash store window, if open. This is the same flag the
        /// opening path clears when the featured store is shown.
        /// </summary>
        void SetEnable_5375_WIN_CashStore(bool flag)
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5375_WIN_CashStore");
            BitWindow window = FindGUIWindow(guiPath);
            if (window != null)
            {
                window.Enabled = flag;
            }
        }

        /// <summary>
        /// Rebuilds the cash store item table from the buy inventory's current page, then updates
        /// the paging arrows and the page label the same way as the regular store.
        /// </summary>
        public void Update_5375_TXT_Gear(BitTextureTable table, long storeType, long KeyValue, PageDataInven.RequestPageType type)
        {
            BitWindow window = GetWindow(table);
            if (window == null)
                return;

            table.IntKeyVarName = storeType;

            table.InitDataWithoutDelete();

            // For store type 4, items are skipped when the ITEM_GOLDSHOP_TYPE column or the row's
            // par4 value is 1000 or more.
            if (storeType == 4)//이벤트 상점
            {
                List<SortingData> itemList = StoreItemsInven.Instance.GetBuyItemInven().GetItemList(type);
                
                // A separate counter i advances only for added items, which keeps rows contiguous.
                // From three items where the second is skipped, rows 0 and 1 are filled.
                int i = 0;
                for (int j = 0, max = itemList.Count; j < max; j++)
                {
                    long itemID = itemList[j].KeyValue;
                    long itemType = itemList[j].par4;

                    long eventType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GOLDSHOP_TYPE", itemID);

                    if (eventType < 1000 && itemType < 1000)
                    {
                        table.AddData(i, null, itemID, itemType, 0, 0, SortingDataType.SDT_Normal, true);
                        i++;
                    }
                }

            }
            else
            {
                List<SortingData> itemList = StoreItemsInven.Instance.GetBuyItemInven().GetItemList(type);

                for (int i = 0, max = itemList.Count; i < max; i++)
                {
                    long itemID = itemList[i].KeyValue;
                    // 일반 상점
                    table.AddData(i, null, itemID, SortingDataType.SDT_Normal, true);
                }
            }
            table.ReMakeTable();

            long newSelectedItemID = window.GetDefaultSelectedKeyValueInTable("5375_TXT_Gear");

            #region Left/Right Move Button Hide
            // 페이지 좌우 버튼 숨김/활성화
            PageDataInven inven = StoreItemsInven.Instance.GetBuyItemInven();
            if (inven.CurPageNumber <= 1)
                window.SetEnableControl<BitButton>("5375_BTN_ArrowLeft", false);
            else window.SetEnableControl<BitButton>("5375_BTN_ArrowLeft", true);

            if (inven.CurPageNumber == inven.MaxPageCount)
                window.SetEnableControl<BitButton>("5375_BTN_ArrowRight", false);
            else window.SetEnableControl<BitButton>("5375_BTN_ArrowRight", true);
            #endregion

            #region page count text
            // 페이지 숫자
            BitLabel lblMark = window.GetControlByType<BitLabel>("5375_LBL_Mark");
            lblMark.Text = inven.CurPageNumber.ToString() + " / " + inven.MaxPageCount.ToString();
            #endregion
        }


        /// <summary>
        /// 신포로투 구매 시 박스 처리
        /// </summary>
        /// <param name="itemID"></param>
        public void Update_5375_TXT_Gear(long itemID)
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5375_WIN_CashStore");
            BitWindow window = FindGUIWindow(guiPath);
            if (window == null)
                return;
            
            BitTextureTable table = window.GetControlByType<BitTextureTable>("5375_TXT_Gear");
            if (table == null)
                return;

            int row;
            int column;

            // The row and column come from the table's key lookup and are used as returned, so the
            // box refreshed is the one in the cell found there.
            table.GetRowAndColumnByKeyValue(itemID, out row, out column);

            BitGroup newItemGroup = table.GetChild(row, column);
            if (newItemGroup != null)
            {
                BitBox box = newItemGroup.GetControlByTypeOfContainer<BitBox>("5375_BOX_OnceCheck");
                if (box != null)
                {
                    UpdateContentsControl(box, null, box.VarKeyName, box.VarkeyValue);
                }
            }
        }

        /// <summary>
        /// 구매 후 상점 아이템 갱신.
        /// </summary>
        /// <param name="window"></param>
        /// <param name="storeType"></param>
        void UpdateBuyList5375(BitWindow window, long storeType, PageDataInven.RequestPageType type)
        {
            if (window != null)
            {
                BitTextureTable table = window.GetControlByType<BitTextureTable>("5375_TXT_Gear");
                Update_5375_TXT_Gear(table, storeType, 0, type);
            }
        }

        /// <summary>
        /// Refreshes the cash store's subscription text label if the window and label exist.
        /// </summary>
        public void Update5375_GRP_PurchaseLayer()
        {
            string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5375_WIN_CashStore");

            BitWindow window = FindGUIWindow(guiPath);
            if (window == null)
                return;

            // 공명 정기 구독권 텍스트 갱신
            BitLabel lblSubcscription = window.GetControlByType<BitLabel>("5375_LBL_RetainJusticeConts");
            if (lblSubcscription != null)
            {
                UpdateContentsControl(lblSubcscription, null, lblSubcscription.VarKeyName);
            }
        }
        #endregion
    }
}
