/*
 * Routes a click or tap on any BitTextureTable in the GUI to handling chosen by that table's name.
 * The method first may drop some smartphone touches, then records the focused cell, then walks one
 * long if/else chain of fixed table names, so at most one branch runs per click. Most branches ask
 * the table for the clicked cell's SortingData and pass its KeyValue to a window-specific update
 * or click handler elsewhere in GUIManager. Some branches also change shared player state, chiefly
 * CSPlayer.Instance.CurSelectedFormationID, before refreshing other windows that read it. Others
 * send requests to the server through CSGameConnector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region Mouse Click/Touch Control
        /// <summary>
        /// Takes the clicked table plus the row and column of the clicked cell. A table whose name
        /// matches no branch only has its focus recorded. Where a branch tests GetSortData's bool
        /// result, a failed lookup means that branch does nothing further.
        /// </summary>
        public void TextureTableMouseClicked(BitTextureTable ttable, int row, int column)
        {
            // On smartphones, a touch that the camera manager reports through IsLastTouchButtoned
            // is ignored for the two gear tables named below. The method returns before focus is
            // recorded, so LastFocusedRow and LastFocusedColumn keep their earlier values.
            if (GlobalConfig.IsSmartPhone())
            {
                if (CSCameraManager.Instance.IsLastTouchButtoned() == true)
                {
                    if (ttable.name == "5367_TXT_Gear" || ttable.name == "5375_TXT_Gear")
                    {
                        return;
                    }
                }
            }

            // Focus is stored ahead of all name checks. It is therefore saved even when a branch
            // later returns early, finds no current toggle or finds no sort data.
            ttable.LastFocusedRow = row;
            ttable.LastFocusedColumn = column;

            // The General list acts according to the tab toggle that CmdDetailViewController2
            // reports as current for the parent window. With no current toggle, the click stops
            // here after focus has been saved.
            if (ttable.name == "5554_TXT_General")
            {
                BitWindow win = ttable.ParentWindow;
                BitToggle toggle = CmdDetailViewController2.Instance.GetCurToggle(win);
                if (toggle == null)
                {
                    return;
                }

                LanvoTra.SortingData sortData;
                // The KeyValue of the clicked record is the identifier that every update in this
                // branch receives.
                ttable.GetSortData(row, column, out sortData);

                // On the General tab, the mastery button is refreshed for the clicked key. On any
                // other tab, the Dismiss and Mastery buttons are hidden by passing false to
                // SetHidableControl.
                if (toggle.name == "5554_TAB_General")
                {
                    Update_MasteryBtn(win, sortData.KeyValue);
                }
                else
                {
                    win.SetHidableControl<BitButton>("5554_BTN_Dismiss", false);
                    win.SetHidableControl<BitButton>("5554_BTN_Mastery", false);
                }
                // The troop window contents are rebuilt only on the General and Training tabs. The
                // Disposition tab does its own refresh below.
                if (toggle.name == "5554_TAB_General"
                || toggle.name == "5554_TAB_Training")
                {
                    UpdateContents_5554_WIN_Troops(win);
                }

                // On the Disposition tab, both the main and the support disposition tables move
                // their selection to the clicked key, so the two lists point at the same entry.
                // The buff list group is then rebuilt from the formation key selected in
                // 5554_TXT_CurFormation together with the clicked key, and the SelfSpy button is
                // updated. On every other tab, SelfSpy is hidden.
                if (toggle.name == "5554_TAB_Disposition")
                {
                    BitTextureTable ttableDisp = win.GetControlByType<BitTextureTable>("5554_TST_Disposition");
                    ttableDisp.Update_Selected_ItemAll(sortData.KeyValue);

                    BitTextureTable ttableDispSupport = win.GetControlByType<BitTextureTable>("5554_TXT_DispositionSupport");
                    ttableDispSupport.Update_Selected_ItemAll(sortData.KeyValue);

                    long curCmdID_Formation = win.GetSelectedKeyValueInTable("5554_TXT_CurFormation");
                    UpdateContentsGroup(win, "5554_GRP_CmdBufList", curCmdID_Formation, sortData.KeyValue);
                    
                    Update_SelfSpyBtn(win);
                }
                else
                {
                    win.SetHidableControl<BitButton>("5554_BTN_SelfSpy", false);
                }

            }
            else if (ttable.name == "5554_TST_Disposition" || ttable.name == "5554_TXT_DispositionSupport")
            {
                // The window is null-checked, and GetSortData must succeed before the General
                // table is touched.
                BitWindow win = GetWindow(ttable);
                LanvoTra.SortingData sortData;
                if (win != null && ttable.GetSortData(row, column, out sortData))
                {
                    BitTextureTable ttableGenral = win.GetControlByType<BitTextureTable>("5554_TXT_General");
                    long curSelCmdKeyValue = win.GetSelectedKeyValueInTable(ttableGenral);
                    if (sortData.KeyValue == curSelCmdKeyValue)
                    {
                        return;
                    }
                    ttableGenral.Set_VerticalScrollPosByKeyValue(sortData.KeyValue);
                    SelectTexturetableByKeyValue(win, "5554_TXT_General", sortData.KeyValue);
                }
            }
            else if (ttable.name == "5562_TXT_BattleProperty"
            || ttable.name == "5562_TXT_CityProperty")
            {
                BitWindow win = GetWindow(ttable);
                Check_5562_BTN_AddCityProperty(win);
            }
            else if (ttable.name == "5554_TXT_DetailGemList")
            {
                // In the gem list, only a positive key enables EquipCancel. A key of zero or
                // below, or a failed lookup, leaves the button as it was and does not disable it.
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    if (sortData.KeyValue > 0)
                    {
                        BitWindow win = GetWindow(ttable);
                        if (win != null)
                        {
                            win.SetEnableControl<BitButton>("5554_BTN_EquipCancel", true);
                        }
                    }
                }
            }
            else if (ttable.name == "5554_TXT_DetailItemList")
            {
                // The item list applies the same rule as the gem list to the same EquipCancel
                // button.
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    if (sortData.KeyValue > 0)
                    {
                        BitWindow win = GetWindow(ttable);
                        if (win != null)
                        {
                            win.SetEnableControl<BitButton>("5554_BTN_EquipCancel", true);
                        }
                    }
                }
            }
            else if (ttable.name == "5554_TXT_Gear")
            {
                // In the gear table of the troop window, the item key comes from the clicked cell
                // and the skill key from the DetailSkill group's VarkeyValue. Equip is enabled
                // only when both keys are positive and CheckUsedItem returns true. For example,
                // itemID 0 disables the button whatever the skill key is.
                BitWindow win = GetWindow(ttable);
                if (win != null)
                {
                    BitGroup groupDetail = win.GetControlByType<BitGroup>("5554_GRP_DetailSkill");
                    LanvoTra.SortingData sortDataItem;
                    if (groupDetail != null && ttable.GetSortData(row, column, out sortDataItem))
                    {
                        long itemID = sortDataItem.KeyValue;
                        long skillID = groupDetail.VarkeyValue;
                        if (itemID > 0 && skillID > 0)
                        {
                            win.SetEnableControl<BitButton>("5554_BTN_Equip", CheckUsedItem(itemID, skillID));
                        }
                        else
                        {
                            win.SetEnableControl<BitButton>("5554_BTN_Equip", false);
                        }

                        // While player info 0 reports IsHavingQuestIng(9), the tutorial highlight
                        // moves off the item picture in the gear table's first cell (row 0, column
                        // 0) and onto the Equip button. Each lookup along the way is null-checked
                        // before it is used.
                        if (CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(9) == true)
                        {
                            BitTextureTable ttable2 = win.GetControlByType<BitTextureTable>("5554_TXT_Gear");
                            if (ttable2 != null)
                            {
                                BitGroup grp = ttable2.GetChild(0, 0);
                                if (grp != null)
                                {
                                    BitBox box = grp.GetControlByTypeOfContainer<BitBox>("5554_PIC_Item");
                                    DeHighLightControl(box);
                                }
                            }

                            BitButton btn = win.GetControlByType<BitButton>("5554_BTN_Equip");
                            HighLightControl(win, btn, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
                        }
                    }
                }
            }
            else if (ttable.name == "5202_TXT_Gear")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    // The 5202 gear handler receives par3 and the cell position as well as the
                    // key.
                    OnClicked_5202_TXT_Gear(ttable, sortData.KeyValue, sortData.par3, row, column);
                }
            }
            else if (ttable.name == "5544_TXT_Banner")
            {
                LanvoTra.SortingData sortData;
                // A banner key of zero or below does not update the guild banner window.
                ttable.GetSortData(row, column, out sortData);
                long curBannerID = sortData.KeyValue;
                if (curBannerID > 0)
                {
                    this.Update_5544_WIN_GuildBanner(curBannerID);
                }
            }
            else if(ttable.name == "5557_TXT_MailBox")
            {
                // While the mail-send window is open, clicking a mail shows a system message
                // instead of opening the mail. Keys of zero or below are ignored.
                if (IsOpened(UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend")))
                {
                    MsgSystem.Instance.OnMsg("MSYS_NEWSEND_LOSE");
                }
                else
                {
                    LanvoTra.SortingData sortData;
                    ttable.GetSortData(row, column, out sortData);
                    long selMailID = sortData.KeyValue;
                    if (selMailID > 0)
                    {
                        OnMailListClicked(selMailID);
                    }
                }
            }
            else if (ttable.name == "5139_TXT_MissionViewList")
            { 
                LanvoTra.SortingData sortData;
                // This branch acts only while IsEnableRightHUD is false. The special-quest
                // completion check runs before the key reaches the right-click handler, so any
                // quest progress it records is already in place when the handler runs.
                if (IsEnableRightHUD == false
                    && ttable.GetSortData(row, column, out sortData))
                {
                    // 퀘스트 완료
                    CSPlayer.Instance.CheckSpecialQuestComplete(13020);
                    OnRightclick_5139_TXT_MissionViewList(sortData.KeyValue);
                }
            }
            else if (ttable.name == "5540_TXT_MemberList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    UpdateMemberInfo(GetWindow(ttable), sortData.KeyValue);
                }
            }
            else if (ttable.name == "5540_TXT_ApplicantList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    UpdateApplicantInfo(GetWindow(ttable), sortData.KeyValue);
                }
            }
            else if (ttable.name == "5421_TXT_HalidomSet")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    OnClickHalidomTable(sortData.KeyValue);
                }
            }
            else if (ttable.name == "5555_TXT_OfficePubSlot")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    // The cost label is refreshed first. Employ is then disabled and turned back
                    // on only when three conditions hold: the nation exists,
                    // IsOrigindCmdInMyCmdList returns false for the key, and the main building
                    // level is at least the key's CMD_REQ_PLV value from the Commander2 CSV. For
                    // example, building level 5 against a limit of 7 leaves Employ disabled.
                    Update5555_LBL_EmplyCostConts(sortData.KeyValue);
                    long mainBuildingLevel = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                    long lvLimit = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_PLV", sortData.KeyValue);
                    LanvoTra.PlayerData.Nation nation = GetPlayerInfo().GetMyNation();

                    BitWindow win = GetWindow(ttable);
                    if (win != null)
                    {
                        win.SetEnableControl<BitButton>("5555_BTN_Employ", false);
                        if (nation != null
                            && nation.IsOrigindCmdInMyCmdList(sortData.KeyValue, 0) == false
                            && mainBuildingLevel >= lvLimit)
                        {
                            win.SetEnableControl<BitButton>("5555_BTN_Employ", true);
                        }
                    }
                }
            }
            else if (ttable.name == "5596_TXT_MaterialItemList")
            { 
                LanvoTra.SortingData sortData;
                // Select is enabled only for a positive key. Other clicks leave the button as it
                // was.
                if (ttable.GetSortData(row, column, out sortData)
                    && sortData.KeyValue > 0)
                {
                    BitWindow win = GetWindow(ttable);
                    if (win != null)
                    {
                        win.SetEnableControl<BitButton>("5596_BTN_Select", true);
                    }
                }
            }
            else if (ttable.name == "5597_TXT_GainItemList")
            { 
                LanvoTra.SortingData sortData;
                // The key is forwarded only when it is positive.
                if (ttable.GetSortData(row, column, out sortData)
                    && sortData.KeyValue > 0)
                {
                    OnClick_5597_TXT_GainItemList(sortData.KeyValue);
                }
            }
            else if (ttable.name == "5597_TXT_MaterialItemList")
            {
                LanvoTra.SortingData sortData;
                // SelectMaterial is enabled only for a positive key and is never disabled here.
                if (ttable.GetSortData(row, column, out sortData)
                    && sortData.KeyValue > 0)
                {
                    BitWindow win = GetWindow(ttable);
                    if (win != null)
                    {
                        win.SetEnableControl<BitButton>("5597_BTN_SelectMaterial", true);
                    }
                }
            }
            else if (ttable.name == "5510_TXT_GDungeonList")
            {
                LanvoTra.SortingData sortData;
                // Selecting a dungeon marks its box and rebuilds the floor list for that dungeon.
                // Selecting a floor in the next branch does the same one level down, rebuilding
                // the troop group.
                if (ttable.GetSortData(row, column, out sortData))
                {
                    Update_5510_BOX_InGDungeonSelect(ttable, sortData.KeyValue);
                    Update_5510_TXT_GDunFloorList(GetWindow(ttable), sortData.KeyValue);
                }
            }
            else if (ttable.name == "5510_TXT_GDunFloorList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    Update_5510_BOX_InGDunFloorSelect(ttable, sortData.KeyValue);
                    Update_5510_GRP_GDunTroops(GetWindow(ttable), sortData.KeyValue);
                }
            }
            else if (ttable.name == "5261_TST_GeneralGoods")
            { 
                // The three 5261 tables act as one group. A click in any one of them calls
                // FreeSelected on the other two and does not read any sort data.
                FreeSelected_5261_TST_ItemGoods(GetWindow(ttable));
                FreeSelected_5261_TST_Resource(GetWindow(ttable));
            }
            else if (ttable.name == "5261_TST_ItemGoods")
            {
                FreeSelected_5261_TST_GeneralGoods(GetWindow(ttable));
                FreeSelected_5261_TST_Resource(GetWindow(ttable));
            }
            else if (ttable.name == "5261_TST_Resource")
            { 
                FreeSelected_5261_TST_GeneralGoods(GetWindow(ttable));
                FreeSelected_5261_TST_ItemGoods(GetWindow(ttable));
            }
            else if (ttable.name == "5550_TXT_ChatingChannelList")
            { 
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    // The key is cast directly to the ChatChannel enum, so the table's keys must
                    // hold ChatChannel values.
                    OnClicked_5550_TXT_ChatingChannelList(GetWindow(ttable), (ChatChannel)sortData.KeyValue);
                }
            }
            else if (ttable.name == "5600_TXT_GoldBtnList")
            {
                LanvoTra.SortingData sortData;
                // While IsRequestChargeGold is true, clicks on the gold list are ignored.
                if (CSAndroidManager.Instance.IsRequestChargeGold == false
                    && ttable.GetSortData(row, column, out sortData))
                {
                    OnClicked_5600_TXT_GoldBtnList(ttable, sortData.KeyValue, row, column);
                }
            }
            else if (ttable.name == "5800_TXT_NumberList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    Update_5800_GRP_Content(GetWindow(ttable), sortData.KeyValue);
                }
            }
            else if (ttable.name == "5554_TXT_CurFormation")
            { 
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    // The selected formation is written to CSPlayer before any refresh, because
                    // the later calls read CurSelectedFormationID back. If the formation window is
                    // not open, the method returns after the disposition has been updated.
                    CSPlayer.Instance.CurSelectedFormationID = sortData.KeyValue;
                    this.Update_5554_TST_Disposition(GetWindow(ttable), CSPlayer.Instance.CurSelectedFormationID);

                    string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5573_WIN_Formation");
                    BitWindow pWindow = this.FindGUIWindow(path);
                    if (pWindow == null)
                    {
                        return;
                    }

                    // Formation keys below 1000 select the Normal tab, and keys of 1000 or more
                    // select the Advance tab. For example, key 1003 selects Advance. The formation
                    // window is then refreshed for the same key.
                    if (CSPlayer.Instance.CurSelectedFormationID < 1000)
                    {
                        BitToggle tt = pWindow.GetControlByType<BitToggle>("5573_TAB_Normal");
                        this.Select5573_GRP_TAB(tt);
                    }
                    else
                    {
                        BitToggle tt = pWindow.GetControlByType<BitToggle>("5573_TAB_Advance");
                        this.Select5573_GRP_TAB(tt);
                    }

                    this.Update_5573_WIN_Formation_2(CSPlayer.Instance.CurSelectedFormationID);
                }
            }
            else if (ttable.name == "5516_TXT_TargetCmdList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    OnClicked_5516_TXT_TargetCmdList(GetWindow(ttable), sortData.KeyValue);
                }
            }
            else if (ttable.name == "5802_TXT_TargetCmdList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    OnClicked_5802_TXT_TargetCmdList(GetWindow(ttable), sortData.KeyValue);
                }
            }
            else if (ttable.name == "6010_TXT_TargetCmdList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    OnClicked_6010_TXT_TargetCmdList(GetWindow(ttable), sortData.KeyValue);
                }
            }
            else if (ttable.name == "5518_TXT_RaidBossList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    OnClicked_5518_TXT_RaidBossList(GetWindow(ttable), sortData.KeyValue);
                }
            }
            else if (ttable.name == "5402_TXT_CmdList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    OnClicked_5402_TXT_CmdList(GetWindow(ttable), sortData.VarName, sortData.KeyValue);
                }
            }
            else if (ttable.name == "5402_TXT_ItemList")
            {
                // In the item list, a missing toggle ends the click. Item info is shown only while
                // tab 5402_TAB_01 is current; any other tab does nothing.
                BitToggle toggle = SkillBookCmdViewController.Instance.GetCurToggle(GetWindow(ttable));
                if (toggle == null)
                {
                    return;
                }
                LanvoTra.SortingData sortData;
                if (toggle.name == "5402_TAB_01")
                { 
                    if (ttable.GetSortData(row, column, out sortData))
                    {
                        Update_5402_GRP_ItemInfo(GetWindow(ttable), sortData.VarName, sortData.KeyValue);
                    }
                }
            }
            else if (ttable.name == "5800_TXT_FreeWarNum")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    // If CSFreeWar already holds this user's info, the info is shown at once.
                    // Otherwise only a detail request is sent, so the first click on an unloaded
                    // entry displays nothing.
                    if (CSFreeWar.Instance.IsAddFreeWarOneUserInfo(sortData.KeyValue))
                    {
                        OnClicked_5800_TXT_FreeWarNum(GetWindow(ttable), sortData.KeyValue);
                    }
                    else
                    {
                        RequestFreeWarDetailInfo(sortData.KeyValue);
                    }
                }
            }
            else if (ttable.name == "5705_TXT_GainItemList")
            { 
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    // The material list is rebuilt with the window's VarKeyName cast to GUITAB,
                    // and the slot info is then refreshed for the clicked key with 0 as its last
                    // argument.
                    BitWindow pWindow = GetWindow(ttable);
                    BitTextureTable ttableWant = pWindow.GetControlByType<BitTextureTable>("5705_TXT_MaterialItemList");
                    Update_5705_TXT_MaterialItemList(ttableWant, (GUITAB)pWindow.VarKeyName, sortData.KeyValue);
                    OnDropUpdate_5705_GRP_ItemSlotInfo(ttable, sortData.KeyValue, 0);
                }
            }
            else if (ttable.name == "5517_TXT_GainItemList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    // The piece list is updated before the material list. Both are keyed by the
                    // clicked item, and VarKeyName is passed without a cast.
                    BitWindow pWindow = GetWindow(ttable);
                    BitTextureTable ttableMaterial = pWindow.GetControlByType<BitTextureTable>("5517_TXT_MaterialItemList");
                    BitTextureTable ttablePiece = pWindow.GetControlByType<BitTextureTable>("5517_TXT_PieceItemList");
                    Update_5517_TXT_PieceItemList(ttablePiece, sortData.KeyValue);
                    Update_5517_TXT_MaterialItemList(ttableMaterial, pWindow.VarKeyName, sortData.KeyValue);
                    OnDropUpdate_5517_GRP_ItemSlotInfo(ttable, sortData.KeyValue, 0);
                }
            }
            else if (ttable.name == "5526_TXT_UserList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    // The clicked key is treated as an AID. The player's own AID goes straight to
                    // the room info.
                    long aid = sortData.KeyValue;

                    if (aid == CSPlayer.Instance.GetAID())
                    {   // 나인 경우 
                        Update5526_GRP_RoomInfo(GetWindow(ttable), aid);
                    }
                    else
                    {   //다른 경우, 캐쉬에 있으면 처리
                        LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(aid);

                        long formationID;
                        long formationLevel;
                        long commanderID;
                        // Another user's room info is shown only when that user's cached info
                        // exists and yields default formation data. Otherwise two requests are
                        // sent with the player's own AID, and the room info is left unchanged by
                        // this click.
                        if (playerInfo != null && playerInfo.GetDefaultFormationCMDInfo(out formationID, out formationLevel, out commanderID))
                        {
                            Update5526_GRP_RoomInfo(GetWindow(ttable), aid);
                            if (CSUtils.IsDebug() == true)
                            {
                                Debug.Log("이미 캐쉬 정보 가지고 있음 " + aid);
                            }
                        }
                        else
                        {   // 캐쉬에 없으면 정보 요청
                            long myAID = CSPlayer.Instance.GetAID();
                            // 해당 유저 정보 요청 
                            CSGameConnector.Instance.SendVarOne(17, aid, LanvoTra.VarOwnerType.DataVarValueList, myAID);
                            // 해당 유저 takDefaultFormationinfo 요청 
                            CSGameConnector.Instance.SendCommandOne((LanvoTra.PacketCommandID)210, LanvoTra.VarOwnerType.CommandOwnerType, myAID);
                            if (CSUtils.IsDebug() == true)
                            {
                                Debug.Log("서버에 다른 유저 배치 정보 요청 " + aid);
                            }
                        }
                    }
                }
            }
            else if (ttable.name == "5606_TXT_CMD")
            { 
                // Clicking the main commander table clears every selection in the support table,
                // and the support branch below clears the main table in the same way. This
                // clearing happens even when GetSortData then fails.
                BitWindow pWindow = GetWindow(ttable);
                BitTextureTable ttableSupport = pWindow.GetControlByType<BitTextureTable>("5606_TXT_CMD_Support");
                ttableSupport.DeSelectItemAll();

                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    Update_5606_GRP_EquipList(pWindow, sortData.KeyValue);
                }
            }
            else if (ttable.name == "5606_TXT_CMD_Support")
            {
                BitWindow pWindow = GetWindow(ttable);
                BitTextureTable ttableCMD = pWindow.GetControlByType<BitTextureTable>("5606_TXT_CMD");
                ttableCMD.DeSelectItemAll();

                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    Update_5606_GRP_EquipList(pWindow, sortData.KeyValue);
                }
            }
            else if (ttable.name == "5573_TXT_FormationList"
                || ttable.name == "5573_TXT_FormationList_A")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    // A formation that IsEnabledFormation rejects stops the click before
                    // CurSelectedFormationID changes.
                    if (CSPlayer.Instance.IsEnabledFormation(sortData.KeyValue) == false)
                    {
                        if (CSUtils.IsDebug() == true)
                        {
                            Debug.Log("진법 도감을 활성화 하셔야 이용 가능 하십니다.^^");
                        }
                        return;
                    }

                    // isSame is captured before the ID is overwritten. The troops window's
                    // current-formation table is then reselected, without raising events, only
                    // when the selection actually changed.
                    bool isSame = CSPlayer.Instance.CurSelectedFormationID == sortData.KeyValue;
                    CSPlayer.Instance.CurSelectedFormationID = sortData.KeyValue;

                    Deselect_Toggle_5573_TXT_FormationList(ttable);
                    string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                    BitWindow pWindow = this.FindGUIWindow(path);
                    if (pWindow != null)
                    {
                        this.Update_5554_TST_Disposition(pWindow, CSPlayer.Instance.CurSelectedFormationID);

                        if (isSame == false)
                        {
                            BitTextureTable ttableDispcur = pWindow.GetControlByType<BitTextureTable>("5554_TXT_CurFormation");
                            ttableDispcur.Update_Selected_ItemAll_NoEvent(CSPlayer.Instance.CurSelectedFormationID);
                        }
                    }

                    // 배치 가능 체크
                    if (GlobalConfig.Instance.IsMobile() == true)
                    {
                        long curTotalCMDCount = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetTotalCountCMDOnFormation(sortData.KeyValue);
                        if (curTotalCMDCount > 0)
                        {
                            ttable.ParentWindow.SetEnableControl<BitButton>("5573_BTN_Offense", true);
                            ttable.ParentWindow.SetEnableControl<BitButton>("5573_BTN_Defense", true);
                        }
                        else
                        {
                            ttable.ParentWindow.SetEnableControl<BitButton>("5573_BTN_Offense", false);
                            ttable.ParentWindow.SetEnableControl<BitButton>("5573_BTN_Defense", false);
                        }
                    }
                }
            }
            else if (ttable.name == "5150_TXT_ServerTypeList")
            {
                LanvoTra.SortingData sortData;
                if (ttable.GetSortData(row, column, out sortData))
                {
                    // The server list is rebuilt for the clicked server type in the table's own
                    // parent window.
                    this.Update_5150_TXT_ServerList(ttable.ParentWindow, sortData.KeyValue);
                }
            }
            else if (ttable.name == "5173_TXT_Support"
            || ttable.name =="5174_TXT_Support")
            {
                string tName = ttable.name;
                BitWindow pWindow = GetWindow(ttable);
                LanvoTra.SortingData sortData;
                if (pWindow != null && ttable.GetSortData(row, column, out sortData))
                {
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log(tName + " Clicked.  POSID: " + sortData.par3);
                    }

                    // The selected AID is read back from the same table by its own name. Zero
                    // means nothing is selected, and the click stops there.
                    BitTextureTable ttableSelected = pWindow.GetControlByType<BitTextureTable>(tName);
                    long selAID = pWindow.GetSelectedKeyValueInTable(ttableSelected);
                    if (selAID == 0)
                    {
                        return;
                    }

                    // Only when battle data reports the selected AID as one of the player's
                    // commanders are the two packets sent. They carry par3 of the clicked record
                    // and the player's AID.
                    if (CSBattleObjectMgr.Instance.m_Battledata.IsMyCMD(selAID) == true)
                    {
                        long aid = CSPlayer.Instance.GetAID();
                        CSGameConnector.Instance.SendVarOne(17, (long)sortData.par3, LanvoTra.VarOwnerType.DataVarValueList, aid);
                        CSGameConnector.Instance.SendCommandOne((LanvoTra.PacketCommandID)553, LanvoTra.VarOwnerType.CommandOwnerType, aid);
                    }
                }
            }
            else if (ttable.name == "6009_TXT_SkillList")
            {
                string tName = ttable.name;
                BitWindow pWindow = GetWindow(ttable);
                LanvoTra.SortingData sortData;
                if (pWindow != null && ttable.GetSortData(row, column, out sortData))
                {
                    // The clicked key is looked up in the Skill_GetActive CSV, and its GASK_ASK
                    // column gives the skill ID. That skill is shown in the SelectedSkill group
                    // with 0 as the third argument.
                    long selectSkillID = CSVDataParser.Instance.GetCSVIntData("Skill_GetActive", "GASK_ASK", sortData.KeyValue);
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log(tName + " Clicked.  SKILLID: " + selectSkillID);
                    }
                    UpdateContentsGroup(pWindow, "6009_GRP_SelectedSkill", 0, selectSkillID);
                }
            }
        }
        #endregion

    }
}
