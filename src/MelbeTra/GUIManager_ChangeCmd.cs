/*
 * Commander screens for this partial GUIManager: a detail tooltip with grade stars, the grade and
 * filter drop-downs and buff gauge of the troops window, the reset window, formation lists,
 * set-buff tooltips and dismissal. Each method resolves a window by its path through UIPathInfo
 * and FindGUIWindow, then creates, refreshes or deletes it, so most Open methods act as toggles.
 * Reset, stat and skill requests run in stages. The buttons are locked and an animation starts, a
 * timer later fires the request, and the send goes to the server. The receive callbacks stop the
 * animation and unlock the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Fills the grade slots of the commander detail tooltip. It expects the window to exist
        /// already, which OpenCmdDetailInfo guarantees by adding the window just before calling it.
        /// Slots are numbered from 1 up to Min_CWarWinRateBattleCount. Worked example with a limit
        /// of 5 and grade 3: slots 1 to 3 get the plain star for the commander's type and slots 4
        /// and 5 get Heart_Null. With grade 5 and the same limit, slots 1 to 4 get Heart_Null and
        /// only slot 5 gets the _02 or _03 star.
        /// </summary>
        private void UpdateCmdDetailInfoGrade(long CmdID)
        {
            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TooltipUI/5571_TLT_CmdDetailInfo");
            BitWindow window = FindGUIWindow(wName);

            // The grade comes from the Commander CSV table. The star colour comes from the
            // player's commander type, which is read again for each slot inside the loop.
            long grade = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", CmdID);
            // gradeIndex is 1-based and always equals i + 1. It builds the control names
            // "5571_BOX_Grade_1", "5571_BOX_Grade_2" and so on.
            for (int i = 0, gradeIndex = 1; i < Min_CWarWinRateBattleCount; ++i)
            {
                BitBox imgControl = window.GetControlByType<BitBox>("5571_BOX_Grade_" + gradeIndex);
                // A missing slot control is skipped, but gradeIndex still advances at the end of
                // the loop, so the later slots keep their correct numbers.
                if (imgControl != null)
                {
                    long cmdType = GetPlayerData(CmdID, (long)Commander.Type);
                    string imgPath = null;
                    if (gradeIndex <= grade)
                    {
                        // Once the grade reaches the limit, only slots at or past the limit get
                        // the _02 and _03 star variants. All slots below the limit fall to the
                        // empty image.
                        if (grade >= Min_CWarWinRateBattleCount)
                        {
                            if (gradeIndex >= Min_CWarWinRateBattleCount)
                            {
                                if (cmdType == (long)EnumCommanderType.Gold)
                                    imgPath = "Img/CompulsoryImg/UI/CmdCard_GoldStar_02";
                                else if (cmdType == (long)EnumCommanderType.God)
                                    imgPath = "Img/CompulsoryImg/UI/CmdCard_GodStar_03";
                                else
                                    imgPath = "Img/CompulsoryImg/UI/CmdCard_SilverStar_02";
                            }
                            else
                            {
                                imgPath = "Img/CompulsoryImg/UI/Heart_Null"; 
                            }
                        }
                        else
                        {
                            // For grades below the limit, each filled slot shows the base star for
                            // Gold or Silver, or the _04 variant for God. Any type other than Gold
                            // and God uses the Silver star.
                            if (cmdType == (long)EnumCommanderType.Gold)
                                imgPath = "Img/CompulsoryImg/UI/CmdCard_GoldStar";
                            else if (cmdType == (long)EnumCommanderType.God)
                                imgPath = "Img/CompulsoryImg/UI/CmdCard_GodStar_04";
                            else
                                imgPath = "Img/CompulsoryImg/UI/CmdCard_SilverStar";
                        }
                    }
                    else
                    {
                        imgPath = "Img/CompulsoryImg/UI/Heart_Null";
                    }
                    Texture2D img = ImgFactory.LoadImage(imgPath);
                    imgControl.SetImage(img);
                }

                gradeIndex++;
            }
        }

        /// <summary>
        /// Returns true only when the grades of the left and right mix commanders in GuiUtil both
        /// equal the grade of CmdID3. For example, grades 4, 4 and 4 give true, while 4, 5 and 4
        /// give false. It compares grades only and never looks at the commanders' types.
        /// </summary>
        public bool IsCheckMixFail(long CmdID3)
        {
            bool ret = false;
            long grade1 = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", GuiUtil.MixLeftCMDID);
            long grade2 = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", GuiUtil.MixRightCMDID);
            long grade3 = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", CmdID3);

            // The grade log is written only in debug builds, so it costs nothing in release.
            if (CSUtils.IsDebug())
            {
            Debug.Log("gradeNum1 = " + grade1 + " gradeNum2 = " + grade2 + " gradeNum3 = " + grade3);
            }

            if (grade1 == grade3 && grade2 == grade3)
                ret = true;

            return ret;
        }

        /// <summary>
        /// Toggles the commander detail tooltip. If the tooltip is closed, it is added for CmdID
        /// and its grade slots are filled right away. If it is open, it is deleted immediately
        /// whatever CmdID is passed.
        /// </summary>
        public void OpenCmdDetailInfo(long CmdID)
        {
            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TooltipUI/5571_TLT_CmdDetailInfo");
            BitWindow window = FindGUIWindow(wName);

            if (window == null)
            {
                AddGUIObject(wName, (long)UIConstString.UI_TYPE_CMD, CmdID);
                UpdateCmdDetailInfoGrade(CmdID);
            }
            else
            {
                DeleteGUIObject(window, 0f);
            }
        }

        #region Open_5371_TLT_MyItemInfo
        /// <summary>
        /// Opens the item tooltip for a chat link by item EID, or refreshes the tooltip if it is
        /// already open. The method returns before touching any UI when the player does not hold
        /// that item.
        /// </summary>
        public void OpenChatLinkItemEIDTLT(long ItmeEID)
        {
            ItemComponent item = CSPlayer.Instance.GetItemByEID(ItmeEID);

            if (item == null)
                return;

            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo");
            // A new instance is registered under the path with "2" appended. The lookup below uses
            // the plain path.
            string name = wName + "2";

            GameObject targetObj = FindGUIObject(wName);

            if (targetObj == null)
            {
                // The prefab is loaded from "Prefabs/" plus the resolved window path and
                // instantiated by hand. The instance is registered only if the cast to GameObject
                // succeeds.
                GameObject preObj = (GameObject)ResourceMgr.Instance.Load("Prefabs/" + wName, typeof(GameObject));

                targetObj = GameObject.Instantiate(preObj) as GameObject;

                if (targetObj != null)
                    AddGUIObject(name, targetObj, (long)UIConstString.UI_TYPE_ITEM, ItmeEID);
            }
            else
            {
                // When the tooltip already exists, only its contents are rebound to the new EID,
                // so the window keeps its position and state.
                UpdateContents(GetWindow(targetObj), (long)UIConstString.UI_TYPE_ITEM, ItmeEID);
            }
        }
        #endregion //!< Open_5371_TLT_MyItemInfo 끝


        #region Open_5371_TLT_MyCmdInfo
        /// <summary>
        /// Same flow as the item version, but for a commander the player owns. The lookup here is
        /// by window rather than by GameObject, so the reuse branch can reach the revert box
        /// control.
        /// </summary>
        public void OpenChatLinkCmdEIDTLT(long cmdEID)
        {
            Commander cmd = CSPlayer.Instance.GetCommander(cmdEID);

            if (cmd == null)
                return;

            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TooltipUI/5374_TLT_EIDCmdInfo");
            string name = wName + "2";

            BitWindow window = FindGUIWindow(wName);

            if (window == null)
            {
                GameObject preObj = (GameObject)ResourceMgr.Instance.Load("Prefabs/" + wName, typeof(GameObject));

                GameObject targetObj = GameObject.Instantiate(preObj) as GameObject;

                if (targetObj != null)
                    AddGUIObject(name, targetObj, (long)UIConstString.UI_TYPE_CMD, cmdEID);
            }
            else
            {
                // On reuse, the DetailRevert box is made visible again before the contents are
                // rebound. A missing box is tolerated.
                BitBox CheckBox = window.GetControlByType<BitBox>("5374_BOX_DetailRevert");

                if (CheckBox != null)
                    CheckBox.Visible = true;

                UpdateContents(window, (long)UIConstString.UI_TYPE_CMD, cmdEID);
            }
        }
        #endregion //!< Open_5371_TLT_MyCmdInfo 끝

        /// <summary>
        /// Rebuilds the auto-mix grade drop-down with 8 entries. Every branch sets gradeLen to 8,
        /// so only the order changes. Mobile lists grades ascending from 1 to 8. Every other case,
        /// the listed server types included, lists them descending from 8 to 1.
        /// </summary>
        void Update_5554_DDL_MixGradeList(BitWindow window)
        {
            if (window != null)
            {
                BitDropDownList gradeList = window.GetControlByType<BitDropDownList>("5554_DDL_MixGradeList");

                if (gradeList != null)
                {
                    // The list is cleared first, so calling this repeatedly never duplicates
                    // entries.
                    gradeList.Clear();

                    long gradeLen = 8;
                    ServerType _serverType = GlobalConfig.Instance.GetServerType();
                    bool isGradeLen2 = false;
                    if (GlobalConfig.Instance.IsMobile())
                    {
                        isGradeLen2 = true;
                        gradeLen = 8;
                    }
                    else if (_serverType == ServerType.SMART || _serverType == ServerType.DAUM_TEST || _serverType == ServerType.LOCAL)
                    {
                        gradeLen = 8;
                    }
                    if (isGradeLen2)
                    {
                        for (long i = 0, gradeNum = 1; i < gradeLen; ++i, ++gradeNum)
                        {
                            // Each label is the grade number followed by the localized grade
                            // suffix. For example, grade 3 gives "3" plus the UI_5554_Grade
                            // string.
                            string gradeStr = gradeNum.ToString() + LanvoTra.StringManager.Instance.GetString_KR((long)LanvoTra.STRING.UI_5554_Grade);
                            ListItem item = gradeList.AddItem(gradeNum, gradeStr);

                            // The entry equal to GuiUtil.LastAutoMixingGrade is preselected. If no
                            // grade matches, no item is marked selected.
                            if (gradeNum == GuiUtil.LastAutoMixingGrade)
                                item.Selected = true;
                        }
                    }
                    else
                    {
                        for (long i = 0, gradeNum = gradeLen; i < gradeLen; ++i, --gradeNum)
                        {
                            string gradeStr = gradeNum.ToString() + LanvoTra.StringManager.Instance.GetString_KR((long)LanvoTra.STRING.UI_5554_Grade);
                            ListItem item = gradeList.AddItem(gradeNum, gradeStr);

                            if (gradeNum == GuiUtil.LastAutoMixingGrade)
                                item.Selected = true;
                        }
                    }
                }
            }
        }


        #region Update_5553_GAU_MaterialBuffAdd
        /// <summary>
        /// Drives the material buff gauge from the player data value at enumKey, on a fixed scale
        /// of 5. For example, a value of 3 draws 3 of 5. The final text and type come from
        /// UpdateGaugeBar.
        /// </summary>
        public string UpdateMixBufGauge(BitGauge gauge, long enumKey, out ScriptNameType resultType)
        {
            GameObject rootObject = GetRootGameObject(gauge);

            // Without a root object, the method returns null and sets resultType to StringName,
            // because the out parameter must be assigned on every path.
            if (rootObject == null)
            {
                resultType = ScriptNameType.StringName;
                return null;
            }

            long curVal = GetPlayerData(0, enumKey);
            long dummyMaxVal = 5;

            // When the read returns GlobalVar.ErrorValue, the gauge is drawn as 0 of 1. This gives
            // an empty bar instead of passing the error value through as a count.
            if (curVal == GlobalVar.ErrorValue)
            {
                curVal = 0;
                dummyMaxVal = 1;    //!< 재료몹이 선택되지 않은 상태
            }

            // Both values are cast to int before they are handed to the shared gauge routine.
            return UpdateGaugeBar(gauge, out resultType, (int)curVal, (int)dummyMaxVal);
        }
        #endregion //!< Update_5553_GAU_MaterialBuffAdd 끝

        #region OnSelectDetailGoodsListViewMenu
        /// <summary>
        /// Switches the troops window's detail goods view to the tab matching the item's type. Gems
        /// go to the gem tab and everything else goes to the item tab. Nothing happens if the
        /// troops window is closed.
        /// </summary>
        public void OnSelectDetailGoodsListViewMenu(long itemID)
        {
            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(wName);

            if (window != null)
            {
                string name = "5554_TAB_DetailItem";

                ItemType type = CSItemBasicInfo.GetItemType(itemID);

                if (CSItemBasicInfo.Instance.IsGem(type))
                {
                    name = "5554_TAB_DetailGem";
                }
                else
                {
                    name = "5554_TAB_DetailItem";
                }

                BitToggle menu = CmdDetailGoodsViewController.Instance.GetCurToggle(window);

                // The menu is selected only when the current tab differs from the target. This
                // keeps the controller from reselecting the same tab.
                if (menu.name != name)
                {
                    BitToggle setToggle = window.GetControlByType<BitToggle>(name);
                    CmdDetailGoodsViewController.Instance.SelectDetailGoodsListViewMenu(window, setToggle);
                }
            }
        }

        #endregion //!< OnSelectDetailGoodsListViewMenu 끝

        #region Update_5554_DDL_GeneralFilterList
        /// <summary>
        /// Rebuilds the commander filter drop-down with one entry for each filter value from 0 up
        /// to, but not including, MAX. The earlier selection is kept.
        /// </summary>
        void Update_5554_DDL_GeneralFilterList(BitWindow window)
        {
            if (window == null)
                return;

            // The selection must be read before Clear below, or it would be lost. Any value below
            // TOTALALL is raised to TOTALALL, so at worst that entry ends up selected.
            long selectEnumData = Math.Max(window.GetSelectedDownListValue("5554_DDL_GeneralFilterList"), (long)GUIUtils.CommanderFilterType.TOTALALL);

            BitDropDownList workerList = window.GetControlByType<BitDropDownList>("5554_DDL_GeneralFilterList");

            if (workerList != null)
            {
                workerList.Clear();

                for (long i = 0; i < (long)GUIUtils.CommanderFilterType.MAX; ++i)
                {
                    // The filter enum value is the item key, and the label comes from GuiUtil for
                    // that value.
                    ListItem item = workerList.AddItem(i, GuiUtil.GetStringByCommandetFilter((GUIUtils.CommanderFilterType)(int)i));
                    if (selectEnumData == i)
                        item.Selected = true;
                }
            }
        }

        #endregion //!< Update_5554_DDL_GeneralFilterList 끝

        /// <summary>
        /// Enables or disables the filter drop-down of the troops window. The call does nothing if
        /// the window or the control is absent.
        /// </summary>
        public void SetEnable_5554_DDL_GeneralFilterList(bool isEnable)
        {
            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(wName);

            if (window != null)
            {
                BitDropDownList workerList = window.GetControlByType<BitDropDownList>("5554_DDL_GeneralFilterList");
                if (workerList != null)
                {
                    workerList.Enabled = isEnable;
                }
            }
        }

        #region Open_5589_WIN_ResetMos
        /// <summary>
        /// Opens the reset window for cmdID, or refreshes it if it is already open. On first open,
        /// the gear window is closed and the right HUD flag is set. The event picture is hidden
        /// when the global event max count is 0.
        /// </summary>
        public void Open_5589_WIN_ResetMos(long cmdID)
        {
            string Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos");
            BitWindow window = FindGUIWindow(Name);

            if (window == null)
            {
                Delete_5202_WIN_Gear();

                // The window is keyed by cmdID. OnReceiveInitMos later reads the commander back
                // from window.VarkeyValue.
                window = AddGUIObject(Name, (long)UIConstString.UI_TYPE_CMD, cmdID);

                long eventMaxCount = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(MultiVarKey.GVKTI_EVENT_MAX_COUNT_G);

                if (eventMaxCount == 0)
                {
                    BitDrawTexture drawEvent = window.GetControlByType<BitDrawTexture>("5589_PIC_Event");

                    if (drawEvent != null)
                        drawEvent.Visible = false;
                }


                IsEnableRightHUD = true;

                Update_5589_BTN_InitCmdStatBtn(window, cmdID);
            }
            else
            {
                BitBox cBox = window.GetControlByType<BitBox>("5589_BOX_DetailRevert");
                BitBox cBox2 = window.GetControlByType<BitBox>("5589_BOX_DetailResol");

                // The two detail boxes are shown only when both controls are found. If either is
                // missing, neither changes.
                if (cBox != null && cBox2 != null)
                {
                    cBox.Visible = true;
                    cBox2.Visible = true;
                }

                // The buttons are refreshed before the contents, so a switch to a commander of
                // another type shows the right stat reset button.
                Update_5589_BTN_InitCmdStatBtn(window, cmdID);
                UpdateContents(window, (long)UIConstString.UI_TYPE_CMD, cmdID);
            }
        }

        /// <summary>
        /// Chooses which stat reset button the window offers, based on the commander type. Gold
        /// gets the SP button flags. God gets the same flags and the SP button is also disabled.
        /// Every other type gets the normal button flags. Callers run this after
        /// Update_5589_Btn(true) so that God's disable is not overwritten by the general re-enable.
        /// </summary>
        void Update_5589_BTN_InitCmdStatBtn(BitWindow window, long cmdID)
        {
            long cmdType = CSPlayer.Instance.GetPlayerData(cmdID, (long)Commander.Type);
            if (cmdType == (long)EnumCommanderType.Gold)
            {
                window.SetHidableControl<BitButton>("5589_BTN_InitCmdStat", false);
                window.SetHidableControl<BitButton>("5589_BTN_InitSPCmdStat", true);
            }
            else if (cmdType == (long)EnumCommanderType.God)
            {
                window.SetHidableControl<BitButton>("5589_BTN_InitCmdStat", false);
                window.SetHidableControl<BitButton>("5589_BTN_InitSPCmdStat", true);
                window.SetEnableControl<BitButton>("5589_BTN_InitSPCmdStat", false);
            }
            else
            {
                window.SetHidableControl<BitButton>("5589_BTN_InitCmdStat", true);
                window.SetHidableControl<BitButton>("5589_BTN_InitSPCmdStat", false);
            }
        }

        /// <summary>
        /// Deletes the reset window by its path with no delay.
        /// </summary>
        public void Delete_5589_WIN_ResetMos()
        {
            string Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos");

            DeleteGUIObject(Name, 0f);
        }
        #endregion //!< Open_5589_WIN_ResetMos 끝

        #region Update_5589_TXT_ReqGoldList
        /// <summary>
        /// Fills the required-gold table with six fixed rows keyed 0 to 5. It clears the table
        /// without deleting the row objects and then rebuilds the layout. Each row looks up its own
        /// display data from its key.
        /// </summary>
        void Update_5589_TXT_ReqGoldList(BitTextureTable table)
        {
            table.InitDataWithoutDelete();

            for (int i = 0; i < 6; ++i)
            {
                table.AddData(i, null, (long)i, SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();
        }

        #endregion //!< Update_5589_TXT_ReqGoldList 끝

        #region ConfirmDispositionCmdMos
        /// <summary>
        /// Checks whether a commander with formation type cmdMosType may be placed in slot
        /// wantedIndex. It shows a system message and returns false when it may not. Once the main
        /// building level is above UpperDeclear_2, every placement is allowed.
        /// </summary>
        public bool CheckDispositionCmdMos(long cmdID, long wantedIndex, long cmdMosType)
        {
            long buildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);

            if (buildingLv > (long)MainBuilding.UpperDeclear_2)
            {
                return true;
            }

            // Slots 2, 5 and 8 reject the first list of types with the long-distance message. For
            // example, slot 5 with Fomation_Healing2 gives false. Slot 2 with Fomation_Healing
            // gives true, since that type is not in this list.
            if (wantedIndex == 2 || wantedIndex == 5 || wantedIndex == 8)
            {
                if (cmdMosType == (long)Mos.Fomation_AddDamageLong ||
                    cmdMosType == (long)Mos.Fomation_AddDamageLong2 ||
                    cmdMosType == (long)Mos.Fomation_AADamageLong ||
                    cmdMosType == (long)Mos.Fomation_Supprt5 ||
                    cmdMosType == (long)Mos.Fomation_Healing2)
                {
                    MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_FORMATION_LONGDISTANCE", 0, 2, new object[] { cmdID, wantedIndex });

                    return false;
                }
            }
            else
            {
                // Every other slot rejects both groups below with the short-distance message. For
                // example, slot 0 with Fomation_AADamage2 or with Fomation_Healing gives false.
                // The message receives cmdID and wantedIndex as arguments.
                if (cmdMosType == (long)Mos.Fomation_AddDamageShort ||
                    cmdMosType == (long)Mos.Fomation_AddDamageShort2 ||
                    cmdMosType == (long)Mos.Fomation_AADamage ||
                    cmdMosType == (long)Mos.Fomation_AADamage2)
                {
                    MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_FORMATION_SHORTDISTANCE", 0, 2, new object[] { cmdID, wantedIndex });

                    return false;
                }
                else if (cmdMosType == (long)Mos.Fomation_Supprt ||
                         cmdMosType == (long)Mos.Fomation_Supprt2 ||
                         cmdMosType == (long)Mos.Fomation_Supprt4 ||
                         cmdMosType == (long)Mos.Fomation_Healing ||
                         cmdMosType == (long)Mos.Fomation_AllDamage)
                {
                    MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_FORMATION_SHORTDISTANCE", 0, 2, new object[] { cmdID, wantedIndex });

                    return false;
                }
            }

            // Types matched by none of the lists are allowed in any slot.
            return true;
        }

        #endregion //!< ConfirmDispositionCmdMos 끝.     

        #region Update_EffectAni
        /// <summary>
        /// Starts or stops the effect animation box of the reset window. The call does nothing if
        /// the window is closed.
        /// </summary>
        void Update_5589_BOX_EffectAni(bool isStartAni)
        {
            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos");
            BitWindow window = FindGUIWindow(wName);

            if (window == null)
                return;

            window.SetPalyBitAniBox<BitAniBox>("5589_BOX_EffectAni", isStartAni);
        }

        #endregion //!< Update_EffectAni 끝

        #region ProcessMosInitialize

        #region AdvanComplete
        /// <summary>
        /// Handles a successful reset result. It closes the skill change window, refreshes the
        /// profile, skill and gold groups of the reset window for the commander it was opened with,
        /// and then ends the busy state. The busy state was started by the Request...UI methods.
        /// </summary>
        public void OnReceiveInitMos()
        {
            string str = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/6009_WIN_CMDSkill_Change");
            BitWindow strWindow = Instance.FindGUIWindow(str);
            if (strWindow != null)
                DeleteGUIObject(strWindow, 0);

            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos");
            BitWindow window = FindGUIWindow(wName);

            if (window == null)
                return;

            // The commander comes from the window's key, not from the server reply, so the window
            // must still be open for the refresh.
            long cmdID = window.VarkeyValue;

            UpdateContentsGroup(window, "5589_GRP_DetailProfile", (long)UIConstString.UI_TYPE_CMD, cmdID);
            UpdateContentsGroup(window, "5589_GRP_RetentionSkill", (long)UIConstString.UI_TYPE_CMD, cmdID);

            // The animation stops and all six buttons unlock. Update_5589_BTN_InitCmdStatBtn then
            // runs last, so the God commander's SP button is disabled again.
            Update_5589_BOX_EffectAni(false);
            Update_5589_Btn(true);

            BitButton InitBtn = window.GetControlByType<BitButton>("5589_BTN_ResetMosGold");

            if (InitBtn != null)
                UpdateContentsControl(InitBtn, null, (long)UIConstString.UI_TYPE_CMD, cmdID);

            UpdateContentsGroup(window, "5589_GRP_ReqGoldList", (long)UIConstString.UI_TYPE_CMD, cmdID);
            Update_5589_BTN_InitCmdStatBtn(window, cmdID);
        }

        /// <summary>
        /// On failure only the busy state is undone. Contents are not refreshed, since nothing
        /// changed.
        /// </summary>
        public void OnReceiveInitMosFail()
        {
            Update_5589_BOX_EffectAni(false);
            Update_5589_Btn(true);
        }
        #endregion //!< AdvanComplete 끝

        #region RequestInitMos
        /// <summary>
        /// First stage of a reset. It locks the buttons so a second request cannot start, plays the
        /// effect, and schedules StartRequestInitMos after 1.2 seconds with the commander ID and
        /// ticket type in a hash. The buttons stay locked until a cost check fails or a receive
        /// callback runs.
        /// </summary>
        public void RequestInitMosUI(long cmdID, long ticketType)
        {
            Update_5589_Btn(false);
            Update_5589_BOX_EffectAni(true);

            float delay = 1.2f;
            SGTimer.ReserveFunctions(delay, "StartRequestInitMos", CSPlayer.Hash("CMDID", cmdID, "TicketType", ticketType));
        }

        /// <summary>
        /// Same staging as RequestInitMosUI, for the stat reset. The delayed function name is
        /// StartRequestInitStat.
        /// </summary>
        public void RequestInitStatUI(long cmdID, long ticketType)
        {
            Update_5589_Btn(false);
            Update_5589_BOX_EffectAni(true);

            float delay = 1.2f;
            SGTimer.ReserveFunctions(delay, "StartRequestInitStat", CSPlayer.Hash("CMDID", cmdID, "TicketType", ticketType));
        }

        /// <summary>
        /// Same staging for a skill change. The hash key is "Type" rather than "TicketType", and
        /// whoever reads the hash must use that key.
        /// </summary>
        public void RequestChangeCmdSkillUI(long cmdID, long type)
        {
            Update_5589_Btn(false);
            Update_5589_BOX_EffectAni(true);

            float delay = 1.2f;
            SGTimer.ReserveFunctions(delay, "StartRequestChangeCmdSkill", CSPlayer.Hash("CMDID", cmdID, "Type", type));
        }

        /// <summary>
        /// Sets the enabled state of all six action buttons of the reset window together. The call
        /// does nothing when the window is closed.
        /// </summary>
        void Update_5589_Btn(bool isFlag)
        {
            string Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos");
            BitWindow window = FindGUIWindow(Name);

            if (window == null)
                return;

            window.SetEnableControl<BitButton>("5589_BTN_ResetMosGold", isFlag);
            window.SetEnableControl<BitButton>("5589_BTN_ResetMosItem", isFlag);
            window.SetEnableControl<BitButton>("5589_BTN_InitCmdSkill_01", isFlag);
            window.SetEnableControl<BitButton>("5589_BTN_InitCmdSkill_02", isFlag);

            window.SetEnableControl<BitButton>("5589_BTN_InitCmdStat", isFlag);
            window.SetEnableControl<BitButton>("5589_BTN_InitSPCmdStat", isFlag);            
        }        

        /// <summary>
        /// Sends the reset request for cmdID. It stops if the reset window has closed during the
        /// delay. The gold ticket is checked against the player's money beforehand, and other
        /// ticket types are sent without a local cost check.
        /// </summary>
        public void RequestInitMos(long cmdID, long ticketType)
        {
            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos");
            BitWindow window = FindGUIWindow(wName);

            if (window == null)
                return;

            if (ticketType == (long)MosSkillTicketType.Gold)
            {
                long goldRate = CSPlayer.Instance.GetReqGoldOfInitCMDMOS(cmdID);
                long myGold = CSPlayer.Instance.GetMyMoney();

                // If gold is short, the effect is stopped and the buttons are unlocked here. No
                // server reply will come to do it.
                if (myGold < goldRate)
                {
                    Update_5589_BOX_EffectAni(false);
                    Update_5589_Btn(true);

                    MsgSystem.Instance.OnMsg("NSYS_NOMONEY_GOLD");
                    return;
                }
            }

            long AID = CSPlayer.Instance.GetAID();

            // The commander ID and ticket type are sent as variables before the command packet,
            // all under the player's AID.
            CSGameConnector.Instance.SendVarOne((long)Key.CommanderID, cmdID, LanvoTra.VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendVarOne((long)Key.SkillTicketType, ticketType, LanvoTra.VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CC_WANT_INITCMDMOS, LanvoTra.VarOwnerType.CommandOwnerType, AID);
        }

        /// <summary>
        /// Sends the stat reset request. It checks only that the reset window is still open and
        /// does no local cost check.
        /// </summary>
        public void RequestInitStat(long cmdID, long ticketType)
        {
            string Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos");
            BitWindow window = FindGUIWindow(Name);

            if (window == null)
                return;

            long AID = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendVarOne((long)Key.CommanderID, cmdID, LanvoTra.VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendVarOne((long)Key.SkillTicketType, ticketType, LanvoTra.VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CC_REQUEST_INITCMDSTAT, LanvoTra.VarOwnerType.CommandOwnerType, AID);
        }

        /// <summary>
        /// Sends the skill change request. Type 0 compares the gold cost with the player's gold.
        /// Any other type compares the silver check cost with the player's silver.
        /// </summary>
        public void RequestChangeCmdSkill(long cmdID, long type)
        {
            string Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos");
            BitWindow window = FindGUIWindow(Name);

            if (window == null)
                return;

            long ReqCost;
            long playerData;

            if (type == 0)
            {
                ReqCost = CSPlayer.Instance.GetReqGoldOfInitCMDSkill(cmdID);
                playerData = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (long)DataKeyList.DKY_GOLD);
            }
            else
            {
                ReqCost = CSPlayer.Instance.GetReqSilverCheckOfInitCMDSkill(cmdID);
                playerData = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (long)DataKeyList.DKY_SILVER);
            }

            // If funds are short, the busy state is undone and a message is shown before any
            // packet is sent.
            if (playerData < ReqCost)
            {
                Update_5589_BOX_EffectAni(false);
                Update_5589_Btn(true);

                MsgSystem.Instance.OnMsg("NSYS_NOMONEY_GOLD");
                return;
            }

            long AID = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendVarOne((long)Key.CommanderID, cmdID, LanvoTra.VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendVarOne((long)Key.SkillTicketType, type, LanvoTra.VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CCWT_REQ_INITSKILLINFO, LanvoTra.VarOwnerType.CommandOwnerType, AID);
        }

        #endregion //!< RequestInitMos

        #endregion //!< ProcessMosInitialize 끝.


        #region Open_5372_TXT_CmdBufInfo
        /// <summary>
        /// Fills the set-buff commander table with exactly six rows. Missing members are padded
        /// with ID 0 and members beyond six are dropped. For example, a list of 4 IDs gives rows 0
        /// to 3 with those IDs and rows 4 and 5 with 0. selectedCmdID is passed to every row.
        /// </summary>
        public void Update_5372_TXT_Cmd(BitTextureTable ttable, long aaformationID, long buffID, long selectedCmdID)
        {
            List<long> cmdList = GetCmdSetBufinfoCmdList(buffID);

            ttable.InitDataWithoutDelete();
            for(int i=0, end=6;i< end;++i)
            {
                long memberCmdID = 0;
                if (cmdList.Count > i)
                {
                    memberCmdID = cmdList[i];
                }
                ttable.AddData(i, null, memberCmdID, selectedCmdID, 0,0,SortingDataType.SDT_Normal, true);
            }
            ttable.ReMakeTable();
        }

        /// <summary>
        /// Same body as Update_5372_TXT_Cmd. It is kept as a separate entry point for the second
        /// tooltip variant.
        /// </summary>
        public void Update_5372_TXT_Cmd2(BitTextureTable ttable, long aaformationID, long buffID, long selectedCmdID)
        {
            List<long> cmdList = GetCmdSetBufinfoCmdList(buffID);

            ttable.InitDataWithoutDelete();
            for (int i = 0, end = 6; i < end; ++i)
            {
                long memberCmdID = 0;
                if (cmdList.Count > i)
                {
                    memberCmdID = cmdList[i];
                }
                ttable.AddData(i, null, memberCmdID, selectedCmdID, 0,0,SortingDataType.SDT_Normal, true);
            }
            ttable.ReMakeTable();
        }

        /// <summary>
        /// Opens the set-buff tooltip anchored to table at offset (10, 10) and keyed by
        /// formationID. It then places the passive skill tooltip at base (40, 10) and fills the
        /// member table.
        /// </summary>
        public void Open_5372_TLT_CmdBufInfo(BitTextureTable table, long formationID, long commandSetID, long cmdID)
        {
            string setTlt = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5372_TLT_CmdBufInfo");

            BitWindow window = AddTooltip(table, setTlt, formationID, commandSetID, 10, 10, false);

            if (window == null)
                return;

            long set_xPos_base = 40;
            long set_yPos_base = 10;

            Open_5372_TLT_CmdBufInfo_SubPassive(window, commandSetID, set_xPos_base, set_yPos_base);

            BitTextureTable ttab = window.GetControlByType<BitTextureTable>("5372_TXT_Cmd");
            Update_5372_TXT_Cmd(ttab, formationID, commandSetID, cmdID);
        }

        /// <summary>
        /// Variant without a formation. It uses formation 0, a tooltip offset of (10, -20) and a
        /// passive skill base of (40, 260).
        /// </summary>
        public void Open_5372_TLT_CmdBufInfo2(BitTextureTable table, long formationID, long commandSetID, long cmdID)
        {
            string setTlt = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5372_TLT_CmdBufInfo");

            BitWindow window = AddTooltip(table, setTlt, 0, commandSetID, 10, -20, false);

            if (window == null)
                return;

            long set_xPos_base = 40;
            long set_yPos_base = 260;

            Open_5372_TLT_CmdBufInfo_SubPassive(window, commandSetID, set_xPos_base, set_yPos_base);

            BitTextureTable ttab = window.GetControlByType<BitTextureTable>("5372_TXT_Cmd");
            Update_5372_TXT_Cmd2(ttab, 0, commandSetID, cmdID);
        }

        /// <summary>
        /// Resolves the passive skill of a commander set through two CSV lookups: commandSetID
        /// gives the buff ID via CommanderSetInfo.CSI_CAE, and the buff ID gives the skill via
        /// AE_Commander.CAE_CMD_SET_PSKILLID. It shows a skill tooltip at the given offsets only
        /// when the resulting ID is positive.
        /// </summary>
        void Open_5372_TLT_CmdBufInfo_SubPassive(
            BitWindow window
            , long commandSetID
            , long xdifPos
            , long ydifPos)
        {
            long buffID = CSVDataParser.Instance.GetCSVIntData("CommanderSetInfo", "CSI_CAE", commandSetID);
            long passiveSkillID = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_CMD_SET_PSKILLID", buffID);
            if (CSUtils.IsDebug())
            {
                Debug.Log("buffID:" + buffID);
            }
            if (CSUtils.IsDebug())
            {
                Debug.Log("passiveSkillID:" + passiveSkillID);
            }

            if (passiveSkillID > 0)
            {
                BitLabel lv3Label = window.GetControlByType<BitLabel>("5372_LBL_Property_1");

                if (CSUtils.IsDebug())
                {
                    Debug.Log("xdifPos:" + xdifPos);
                }
                if (CSUtils.IsDebug())
                {
                    Debug.Log("ydifPos:" + ydifPos);
                }
                // The skill tooltip is anchored to the Property_1 label, with the caller's x and y
                // offsets.
                ProcessTooltip_skill(lv3Label, null, passiveSkillID, xdifPos, ydifPos);
            }
        }
        #endregion //!< Open_5372_TXT_CmdBufInfo 끝

        #region Open_5590_WIN_ConfirmDismiss
        /// <summary>
        /// Opens the dismissal confirmation window keyed by cmdID. It does not check whether the
        /// window is already open.
        /// </summary>
        void Open_5590_WIN_ConfirmDismiss(long cmdID)
        {
            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5590_WIN_ConfirmDismiss");

            BitWindow window = AddGUIObject(wName, 0L, cmdID);
        }

        /// <summary>
        /// Sends the fire request only for commanders that IsAttachableCommander accepts. It sends
        /// the ID variable first, then the command packet under the player's AID.
        /// </summary>
        void RequestFireCommander(long cmdID)
        {
            if (CSPlayer.Instance.IsAttachableCommander(cmdID) == false)
                return;

            long AID = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendVarOne((long)Key.CommanderID, cmdID, LanvoTra.VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CC_WANT_FIRECOMMANDER, LanvoTra.VarOwnerType.CommandOwnerType, AID);
        }            

        #endregion //!< Open_5590_WIN_ConfirmDismiss 끝

        #region Open_5573_WIN_Formation

        /// <summary>
        /// Toggles the formation window. Non-positive IDs are ignored. Opening first closes the
        /// gear and disposition buff windows and sets the right HUD flag, then adds the window
        /// keyed by formationID and refreshes it. If the window is already open, it is deleted.
        /// </summary>
        void Open_5573_WIN_Formation(long fomationID)
        {
            if (fomationID <= 0)
                return;

            string Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5573_WIN_Formation");

            BitWindow window = FindGUIWindow(Name);

            if (window == null)
            {
                Delete_5202_WIN_Gear();
                Delete_5559_WIN_DispositionBuff();

                IsEnableRightHUD = true;

                window = AddGUIObject(Name, 0L, fomationID);

                Update_5573_WIN_Formation();
            }
            else
            {
                DeleteGUIObject(window, 0f);
            }
        }

        /// <summary>
        /// Deletes the formation window by its path with no delay.
        /// </summary>
        void Delete_5573_WIN_Formation()
        {
            string Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5573_WIN_Formation");

            DeleteGUIObject(Name, 0f);
        }

        #region Update_5573_TXT_FormationList

        /// <summary>
        /// Lists the nation's formation IDs for the given objectification option. Enabled
        /// formations use the normal sort type and the others use SDT_Impossible. The table row
        /// index is the position in the list.
        /// </summary>
        void Update_5573_TXT_FormationList(BitTextureTable table, long formationID, int option)
        {
            table.InitDataWithoutDelete();

            // The table's key variable is set from the player's formation collection data before
            // the rows are added.
            long commneder_aid = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (long)DataKeyList.DKY_FORMATION_COLLECTION_VAR);
            table.IntKeyVarName = commneder_aid;

            List<long> lineupIDList = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetDisposIDList(option);

            for (int i = 0; i < lineupIDList.Count; ++i)
            {
                if (CSPlayer.Instance.IsEnabledFormation(lineupIDList[i]))
                {
                    table.AddData(i, null, lineupIDList[i], SortingDataType.SDT_Normal, true);
                }
                else
                {
                    table.AddData(i, null, lineupIDList[i], SortingDataType.SDT_Impossible, true);
                }
            }
            // The layout is rebuilt before selection, because SelectTexturetableByKeyValue looks
            // for the row keyed by formationID in the rebuilt table.
            table.ReMakeTable();

            // 기본 선택
            SelectTexturetableByKeyValue(table, formationID);
        }

        #endregion //!< Update_5573_TXT_FormationList 끝

        #region Update_5573_WIN_Formation_2
        /// <summary>
        /// Refreshes both formation lists of the open window, one for Normal and one for Auxiliary,
        /// with the same selected formationID. Neither list is touched unless both tables exist.
        /// </summary>
        void Update_5573_WIN_Formation_2(long formationID)
        {
            if(CSUtils.IsDebug())
            {
                Debug.Log("Update_5573_WIN_Formation: " + formationID);
            }
            string Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5573_WIN_Formation");

            BitWindow window = FindGUIWindow(Name);

            if (window == null)
                return;

            BitTextureTable table = window.GetControlByType<BitTextureTable>("5573_TXT_FormationList");

            if (table == null)
                return;

            BitTextureTable table2 = window.GetControlByType<BitTextureTable>("5573_TXT_FormationList_A");

            if (table2 == null)
                return;

            Update_5573_TXT_FormationList(table, formationID, (int)We.Formation_ObjectificationType.Normal);
            Update_5573_TXT_FormationList(table2, formationID, (int)We.Formation_ObjectificationType.Auxiliary);
        }
        #endregion //!< Update_5573_WIN_Formation_2 끝

        #region Update_5554_LBL_MyAttakPower_EndlineUp
        /// <summary>
        /// Refreshes the in-formation power labels of the first two rows of the current formation
        /// table. This runs only when the Disposition tab is active in the troops window.
        /// </summary>
        public void Update_5554_LBL_MyAttakPower()
        {
            string Name = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(Name);

            if (window == null)
                return;

            BitToggle menu = CmdDetailViewController2.Instance.GetCurToggle(window);

            if (menu == null)
                return;

            if (menu.name == "5554_TAB_Disposition")
            {
                BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_CurFormation");

                if (table != null)
                {
                    int CheckTimes = 2; //첫번째줄, 두번째줄 있으니까 

                    for (int i = 0; i < CheckTimes; ++i)
                    {
                        BitGroup unitGroup = table.GetChild(i, 0);

                        if (unitGroup != null)
                        {
                            BitLabel label = unitGroup.GetControlByTypeOfContainer<BitLabel>("5554_LBL_InFormationPower");

                            if (label != null)
                            {
                                // Each label is rebound with its own key name and value, and the
                                // row index i is passed as an extra argument.
                                UpdateContentsControl(label, null, label.VarKeyName, label.VarkeyValue, i);
                            }
                        }
                    }
                }
            }
        }       
        #endregion //!< Update_5554_LBL_MyAttakPower_EndlineUp 끝
        #endregion //!< Open_5573_WIN_Formation 끝

        #region SelectMos
        /// <summary>
        /// Toggles the skill acquisition list window keyed by a positive type. Values of 0 or below
        /// are ignored.
        /// </summary>
        void Open_6001_WIN_CMD_GetSkillList(long mosGetSkillType)
        {
            if (mosGetSkillType <= 0)
                return;

            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/6001_WIN_CMD_GetSkillList");

            BitWindow window = FindGUIWindow(wName);

            if (window == null)
            {
                AddGUIObject(wName, 0L, mosGetSkillType);
            }
            else
            {
                DeleteGUIObject(window, 0f);
            }
        }

        /// <summary>
        /// Toggles the acquisition list window keyed by a positive type, the same way as
        /// Open_6001_WIN_CMD_GetSkillList.
        /// </summary>
        void Open_6002_WIN_CMD_GetMoslList(long mosGetType)
        {
            if (mosGetType <= 0)
                return;

            List<long> mosList = CSVDataParser.Instance.GetDicMosTypeList(mosGetType);

            string wName = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/6002_WIN_CMD_GetMoslList");

            BitWindow window = FindGUIWindow(wName);

            if (window == null)
            {
                AddGUIObject(wName, 0L, mosGetType);
            }
            else
            {
                DeleteGUIObject(window, 0f);
            }
        }
        #endregion //!< SelectMos 끝
      
    }
}
