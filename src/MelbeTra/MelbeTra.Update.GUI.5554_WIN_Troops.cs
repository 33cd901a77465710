/*
 * Refreshes the troops window (5554_WIN_Troops) and its tabs. Each update finds the window by its
 * resolved GUI path, looks up controls by name and refills texture tables, labels, buttons and
 * groups from player, nation and CSV data. UpdateContents_5554_WIN_Troops branches on the active
 * tab toggle to the detail-skill, mix, training or disposition refresh, then highlights the tab of
 * an in-progress quest. The mix flow shares state through GuiUtil static fields (the left and
 * right mix IDs, IsMixCMDState and IsAutoMixing). A click schedules the request and the effect
 * stop, and OnResult5554_GRP_Mix resets the mix IDs and fills the result card. Table cells are
 * reached by turning a commander or formation key value into a row and column.
 */
using System;
using UnityEngine;

using System.Diagnostics;

using LanvoTra;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Fills the six cells of 5554_TXT_DispositionSupport with the formation's support counts.
        /// Both arguments must be non-null, and a missing table leaves everything unchanged.
        /// </summary>
        private void Update_5554_TXT_DispositionSupport(BitWindow window, LanvoTra.PlayerData.FormationPos formationPos)
        {
            if (window == null || formationPos == null)
            {
                return;
            }

            BitTextureTable disPositionTexTable = window.GetControlByType<BitTextureTable>("5554_TXT_DispositionSupport");

            if (disPositionTexTable != null)
            {
                long reqSupportCnt = 0;
                // The table data is reset before the six AddData calls, and ReMakeTable at the end
                // lays the cells out again from what was added, so each refresh starts from an
                // empty data set.
                disPositionTexTable.InitDataWithoutDelete();

                for (int i = 0; i < 6; ++i)
                {
                    // Cell i reads the variable that GetEnum_Fin_Pos_Cmd returns for index i + 9,
                    // so cell 0 uses index 9 and cell 5 uses index 14; the loop bound and this
                    // offset must change together.
                    reqSupportCnt = formationPos.GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i + 9));
                    // A negative count is clamped to 0, so a value of -1 is shown as 0 and no cell
                    // ever displays a negative number.
                    if (reqSupportCnt < 0)
                    {
                        reqSupportCnt = 0;
                    }

                    disPositionTexTable.AddData(i, null, reqSupportCnt, LanvoTra.SortingDataType.SDT_Normal);
                }

                disPositionTexTable.ReMakeTable();
            }
        }

        /// <summary>
        /// Handles a reply to a support slot request by closing the 5204 request window and
        /// refreshing the support counts of the formation in view.
        /// </summary>
        public void OnReceiveOpenSupportSlot()
        {
            // The request window is closed even when the troops window is not open, so the close
            // does not depend on the refresh below.
            Delete_5204_WIN_ReqSupptor();

            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);

            if (window != null)
            {
                // CSPlayer's selected formation ID is used first; if it is 0 or less, the selected
                // key of 5554_TXT_CurFormation is used instead.
                long formationID = CSPlayer.Instance.CurSelectedFormationID;
                if (formationID <= 0)
                {
                    formationID = window.GetSelectedKeyValueInTable("5554_TXT_CurFormation");
                }

                // If no formation matches the chosen ID, the support table keeps its previous
                // values.
                LanvoTra.PlayerData.FormationPos formationPos = GetPlayerInfo().GetMyNation().GetFormationPosByUNIQ(formationID);
                if (formationPos != null)
                {
                    Update_5554_TXT_DispositionSupport(window, formationPos);
                }
            }
        }

        /// <summary>
        /// Sends two packets in this order under the player's account ID: first the request type as
        /// variable 17 in a data var list, then command 420 with the command owner type.
        /// </summary>
        public void RequestOpenSupportSlot(long reqType)
        {
            long accountID = CSPlayer.Instance.GetAID();

            CSGameConnector.Instance.SendVarOne(17, reqType, VarOwnerType.DataVarValueList, accountID);
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)420, VarOwnerType.CommandOwnerType, accountID);
        }

        #region NEW UI - COMMANDER
        #region 5204_WIN_ReqSupptor
        /// <summary>
        /// Opens the 5204 request window only when it is not already open. index is passed to
        /// AddGUIObject in both key arguments and also picks the groups: an index above 2 turns off
        /// Req_01 and Req_02, and any other index turns off Req_03 and Req_04. For example, index 3
        /// leaves Req_03 and Req_04 as they are.
        /// </summary>
        private void Opne_5204_WIN_ReqSupptor(long index)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/5204_WIN_ReqSupptor");
            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                // An already open window is left untouched, so a second call with a different
                // index does not change which request groups are shown.
                window = AddGUIObject(path, index, index);

                if (index > 2)
                {
                    window.SetHidableControl<BitGroup>("5204_GRP_Req_01", false);
                    window.SetHidableControl<BitGroup>("5204_GRP_Req_02", false);
                }
                else
                {
                    window.SetHidableControl<BitGroup>("5204_GRP_Req_03", false);
                    window.SetHidableControl<BitGroup>("5204_GRP_Req_04", false);
                }
            }
        }

        /// <summary>
        /// Removes the 5204 request window by the same resolved path that Opne_5204_WIN_ReqSupptor
        /// uses to find it.
        /// </summary>
        private void Delete_5204_WIN_ReqSupptor()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/5204_WIN_ReqSupptor");
            DeleteGUIObject(path);
        }
        #endregion

        #region Update_5554_TST_DispositionSub
        /// <summary>
        /// Refreshes the disposition area of the troops window. The own-disposition label is bound
        /// to the selected formation, the command buff list gets the formation and commander IDs,
        /// and the disposition table is rebuilt for keyvalue before the buff window title is
        /// refreshed.
        /// </summary>
        private void Update_5554_TST_DispositionSub(BitWindow window, long keyvalue, long cmdID)
        {
            if (window == null)
            {
                return;
            }

            // The formation comes from the current selection of 5554_TXT_CurFormation rather than
            // from a parameter, so that selection must already be set when this runs.
            long formationID = window.GetSelectedKeyValueInTable("5554_TXT_CurFormation");

            BitLabel label = window.GetControlByType<BitLabel>("5554_LBL_OwnDisposition");
            if (label != null)
            {
                // The label is keyed by PC_POS_FIN_CMD_UNIQID with the formation ID as its value;
                // a missing label only skips this step.
                UpdateContentsControl(label, null, (long)VarID.PC_POS_FIN_CMD_UNIQID, formationID);
            }

            UpdateContentsGroup(window, "5554_GRP_CmdBufList", formationID, cmdID);

            BitTextureTable texTable = window.GetControlByType<BitTextureTable>("5554_TST_Disposition");
            Update_5554_TST_Disposition(texTable, keyvalue);

            // Update 진형 버프 효과 타이틀
            Update_5559_WIN_DispositionBuff();
        }
        #endregion

        /// <summary>
        /// Checks whether formationID is one of the first two formations in 5554_TXT_CurFormation,
        /// the cells at rows 0 and 1 of column 0. If it is, the table is enabled, the
        /// select-formation group is turned off and the matching cell is selected. Otherwise the
        /// table is disabled and the select-formation group is shown and filled for that ID.
        /// </summary>
        public void Update_5554_GRP_SelectFormation(long formationID)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                return;
            }

            BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_CurFormation");
            if (table == null)
            {
                return;
            }

            SortingData dataFirst;
            SortingData dataSecond;
            // Both cells must be readable; if either read fails nothing changes, so a table with
            // fewer than two rows keeps its current state.
            if (table.GetSortData(0, 0, out dataFirst) && table.GetSortData(1, 0, out dataSecond))
            {
                // For example, with keys 101 and 102 in the two cells, formationID 102 sets only
                // secondFormationForUnlock and takes the first branch, while 103 takes the second.
                bool firstFormationForUnlock = (dataFirst.KeyValue == formationID);
                bool secondFormationForUnlock = (dataSecond.KeyValue == formationID);

                if (firstFormationForUnlock || secondFormationForUnlock)
                {
                    // 이 GRP가 타겟일때
                    table.Enabled = true;
                    window.SetHidableControl<BitGroup>("5554_GRP_SelectFormation", false);

                    // The NoEvent variant marks every cell with this key as selected without
                    // raising the table's selection events, so this refresh does not start another
                    // selection-driven update.
                    table.Update_Selected_ItemAll_NoEvent(formationID);
                }
                else
                {
                    // 이 GRP가 타겟이 아닐때
                    table.Enabled = false;
                    window.SetHidableControl<BitGroup>("5554_GRP_SelectFormation", true);

                    UpdateContentsGroup(window, "5554_GRP_SelectFormation", formationID, formationID);
                }
            }
        }


        /// <summary>
        /// 5554_WIN_Troops
        /// </summary>
        /// <param name="window"></param>
        public void UpdateContents_5554_WIN_Troops(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            // cmdID is the commander selected in 5554_TXT_General and is used here only by the
            // training branch; the detail refresh reads the same selection on its own.
            long cmdID = window.GetSelectedKeyValueInTable("5554_TXT_General");

            BitLabel optionDescLabel = window.GetControlByType<BitLabel>("5554_LBL_OptionDesc");
            BitLabel dispositionDescLabel = window.GetControlByType<BitLabel>("5554_LBL_DispositionDesc");

            // The active tab toggle decides the branch. If it or either description label is
            // missing, nothing is refreshed, including the quest highlight at the end.
            BitToggle tglOption = CmdDetailViewController2.Instance.GetCurToggle(window);
            if (tglOption == null || optionDescLabel == null || dispositionDescLabel == null)
            {
                return;
            }

            // The General, Mix and Training branches each set the option description and clear the
            // disposition label, and turn off the self-spy button. The Disposition branch turns it
            // on through Update_SelfSpyBtn, and a toggle with any other name only reaches the
            // quest highlight.
            if (tglOption.name == "5554_TAB_General")
            {
                Update5554_GRP_DetailSkill(window);

                optionDescLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(LanvoTra.StringDefine.nmUI_5554_DetailSkill);
                dispositionDescLabel.Text = string.Empty;

                window.SetHidableControl<BitButton>("5554_BTN_SelfSpy", false);
            }
            else if (tglOption.name == "5554_TAB_Mix")
            {
                Update5554_GRP_Mix(window);

                optionDescLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(LanvoTra.StringDefine.nmUI_5554_Mix);
                dispositionDescLabel.Text = string.Empty;

                window.SetHidableControl<BitButton>("5554_BTN_SelfSpy", false);
            }
            else if (tglOption.name == "5554_TAB_Training")
            {
                UpdateContentsGroup(window, "5554_GRP_Training", (long)VarID.PC_UNIQUNUMBER, cmdID);

                optionDescLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(LanvoTra.StringDefine.nmUI_5554_Training);
                dispositionDescLabel.Text = string.Empty;

                // The training cool-time button is hidden each time the training tab is refreshed.
                window.SetVisibleControl<BitButton>("5554_BTN_TrainingCoolTime", false);

                window.SetHidableControl<BitButton>("5554_BTN_SelfSpy", false);
            }
            else if (tglOption.name == "5554_TAB_Disposition")
            {
                UpdateDispositionUI(window);
                long currentBuildingLV = CSPlayer.Instance.GetBuildingLV((long)GlobalVar.TrainingBuildingID);

                // Below training building level 61, the disposition label is filled through
                // UpdateContentsControl with zero keys and the option text is cleared. From 61 on,
                // the disposition label is cleared and a random option text is shown.
                if (currentBuildingLV < 61)
                {
                    UpdateContentsControl(dispositionDescLabel, null, 0, 0);
                    optionDescLabel.Text = string.Empty;
                }
                else
                {
                    dispositionDescLabel.Text = string.Empty;

                    int stringID = (int)LanvoTra.StringDefine.nmUI_5554_Disposition;
                    // UnityEngine.Random.Range with int bounds excludes the upper bound, so this
                    // adds 0 or 1 and picks one of the two consecutive strings starting at
                    // nmUI_5554_Disposition.
                    stringID += UnityEngine.Random.Range(0, 2);
                    optionDescLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(stringID);
                }

                Update_SelfSpyBtn(window);
            }

            /// 모집모드 퀘스트 강조 하이라이트
            QuestHighLightWindowTglStep(window);
        }

        /// <summary>
        /// 각 단계별 퀘스트 ID를 가져옴
        /// </summary>
        /// <param name="index">5554_WIN_Troops 윈도 토글 순서</param>
        /// <returns></returns>
        private long GetQuestIDOfIndex(int index, out string TglName, out string BtnName)
        {
            // Maps a step index to a quest ID, a tab toggle name and a button name. Steps 0 to 2
            // set all three, steps 3 to 6 leave BtnName empty, and any other index returns 0 with
            // both names empty.
            long questIDOfIndex = (long)0;

            // 기류퀘
            TglName = string.Empty;

            // 각 토글 안의 이벤트 버튼
            BtnName = string.Empty;

            if (index == 0)
            {
                questIDOfIndex = (long)43;
                TglName = "5554_TAB_Training";
                BtnName = "5554_BTN_FameTraining";
            }
            else if (index == 1)
            {
                questIDOfIndex = (long)41;
                TglName = "5554_TAB_Training";
                BtnName = "5554_BTN_Training";
            }
            else if (index == 2)
            {
                questIDOfIndex = (long)29;
                TglName = "5554_TAB_Mix";
                BtnName = "5554_BTN_Mix";
            }
            else if (index == 3)
            {
                questIDOfIndex = (long)22;
                TglName = "5554_TAB_Disposition";
            }
            else if (index == 4)
            {
                questIDOfIndex = (long)9;
                TglName = "5554_TAB_General";
            }
            else if (index == 5)
            {
                questIDOfIndex = (long)145;
                TglName = "5554_TAB_General";
            }
            else if (index == 6)
            {
                questIDOfIndex = (long)166;
                TglName = "5554_TAB_Mix";
            }

            return questIDOfIndex;
        }

        /// <summary>
        /// 모집모드 탭 강조 하이라이트
        /// </summary>
        /// <param name="window">5554_WIN_Troops</param>
        private void QuestHighLightWindowTglStep(BitWindow window)
        {
            // Walks steps 0 through 5 and keeps the last one whose quest is in progress, so when
            // several are active the highest index wins; index 6 of GetQuestIDOfIndex is outside
            // this loop.
            long questIDOnProgress = (long)0;
            long questIDOfIndex = (long)0;

            string TglName = string.Empty;
            string BtnName = string.Empty;

            string TglNameOnProgress = string.Empty;
            string BtnNameOnProgress = string.Empty;

            long max = (long)6;

            for (int i = 0; i < max; i++)
            {
                questIDOfIndex = GetQuestIDOfIndex(i, out TglName, out BtnName);

                bool result = CSPlayer.Instance.GetPlayerInfo().IsHavingQuestIng(questIDOfIndex);
                if (result == true)
                {
                    questIDOnProgress = questIDOfIndex;
                    TglNameOnProgress = TglName;
                    BtnNameOnProgress = BtnName;
                }
            }

            // Every step from 0 to 5 has a nonzero quest ID, so 0 here means no step's quest is in
            // progress and the highlight is skipped.
            if (questIDOnProgress == 0)
            {
                return;
            }

            OnHighLightTroopsWindowInTgl(window, TglNameOnProgress, BtnNameOnProgress, questIDOnProgress);
        }

        // [START] Update5554_WIN_Troops
        private void Update5554_GRP_DetailSkill(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            // Uses the commander selected in 5554_TXT_General and stops early when that commander
            // or the player's nation cannot be found.
            long cmdID = window.GetSelectedKeyValueInTable("5554_TXT_General");

            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdID);
            if (cmd == null)
            {
                return;
            }

            LanvoTra.PlayerData.Nation nation = GetPlayerInfo().GetMyNation();
            if (nation == null)
            {
                return;
            }

            BitBox revertBox = window.GetControlByType<BitBox>("5554_BOX_DetailRevert");
            BitBox resolBox = window.GetControlByType<BitBox>("5554_BOX_DetailResol");

            // The revert and resolution boxes are made visible only when both are found; if either
            // is missing, neither changes.
            if (revertBox != null && resolBox != null)
            {
                revertBox.Visible = true;
                resolBox.Visible = true;
            }

            UpdateContentsGroup(window, "5554_GRP_DetailSkill", (long)VarID.PC_UNIQUNUMBER, cmdID);

            // PC는 이미 Toggle 세팅되었기에 건너뜀
            if (GlobalConfig.Instance.IsMobile())
            {
                // On mobile the sub-tab is applied here. The current sub-toggle is set again
                // without events, and the info and gear groups are switched to match it; a missing
                // toggle ends the method before the skill and button updates below.
                BitToggle controller = CmdDetailViewController3.Instance.GetCurToggle(window);
                if (controller == null)
                {
                    return;
                }

                if (controller.name == "5554_TAB_DetailInfo")
                {
                    controller.SetTABValueWithoutEvent(true);
                    window.SetHidableControl<BitGroup>("5554_GRP_DetailInfo", true);
                    window.SetHidableControl<BitGroup>("5554_GRP_Gear", false);

                    // While quest 9 is in progress, the gear sub-tab is highlighted under the
                    // tutorial temp quest ID.
                    if (CSPlayer.Instance.GetPlayerInfo().IsHavingQuestIng(9) == true)
                    {
                        //첫튜를 위한 하이라이트
                        BitToggle Tgl = window.GetControlByType<BitToggle>("5554_TAB_DetailGear");
                        if (Tgl != null)
                        {
                            this.HighLightControl(window, Tgl, (long)GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
                        }
                    }
                    // 5554_WIN_Troops윈도 5554_TAB_DetailInfo에서 권장레벨 UI 노출 처리



                    long recommandLv = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue((long)VarID.CMD_CURRENT_RECOMMAND_LEVEL);

                    // A recommended level of 0 hides the event picture, and any other value leaves
                    // the picture as it was.
                    if (recommandLv == 0)
                    {
                        BitDrawTexture recommandPic = window.GetControlByType<BitDrawTexture>("5554_PIC_Event");

                        if (recommandPic != null)
                        {
                            recommandPic.Visible = false;
                        }
                    }
                }
                else if (controller.name == "5554_TAB_DetailGear")
                {
                    controller.SetTABValueWithoutEvent(true);

                    window.SetHidableControl<BitGroup>("5554_GRP_DetailInfo", false);
                    window.SetHidableControl<BitGroup>("5554_GRP_Gear", true);

                    Update5554_TXT_Gear(window);
                }
            }

            // These two refreshes and the button rules below run on both PC and mobile, after any
            // mobile sub-tab switch.
            UpdateVisibleRetentionSkill(window, cmdID);
            UpdateSkillCheckBox(window, cmdID);

            long curBuildingLV_ForTavern = CSPlayer.Instance.GetBuildingLV((long)GlobalVar.TavernBuildingID); // 무장숙소

            //숙소 레벨 2단계 이상일때 특성/도전과제 버튼을 활성화.
            if (curBuildingLV_ForTavern < 21)
            {
                window.SetEnableControl<BitButton>("5554_BTN_CmdInitMos", false);
            }
            else
            {
                #region [View]
                // From tavern level 21, the button is enabled unless CMD_REQ_MIX_1 in the
                // Commander2 row of the commander's origin ID equals 1.
                long v = CSVDataParser.Instance.GetCSVIntData(MainTableName.Commander2.ToString(), CSVColumnName.Commander2.CMD_REQ_MIX_1, cmd.GetOriginCMDID());
                if (v == 1)
                {
                    window.SetEnableControl<BitButton>("5554_BTN_CmdInitMos", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5554_BTN_CmdInitMos", true);
                }
                #endregion
            }

            // 특성초기화 버튼 초기 활성화 여부 처리

            long cmdGrade = GetPlayerData(cmdID, (long)VarID.CMD_LEVEL_FT);

            // 현재까지 축적된 등급
            long acctlevel;
            // acctlevel is compared with cmdGrade - 1 below. For example, grade 12 with
            // accumulated level 10 passes (10 < 11) and reaches the CSV check, while accumulated
            // level 11 or a grade of 9 disables the skill reset button.
            cmd.GetData((long)VarID.CMD_ACCU_LEVEL, out acctlevel);

            // 10 등급 이상 & 누적등급 < 등급 - 1
            if (cmdGrade < 10 || acctlevel >= cmdGrade - 1)
            {
                window.SetEnableControl<BitButton>("5554_BTN_CmdInitSkill", false);
            }
            else
            {
                #region [View]
                // The same CMD_REQ_MIX_1 value of 1 that disables the mastery reset button also
                // disables this one.
                long v = CSVDataParser.Instance.GetCSVIntData(MainTableName.Commander2.ToString(), CSVColumnName.Commander2.CMD_REQ_MIX_1, cmd.GetOriginCMDID());
                if (v == 1)
                {
                    window.SetEnableControl<BitButton>("5554_BTN_CmdInitSkill", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5554_BTN_CmdInitSkill", true);
                }
                #endregion
            }
        }

        /// <summary>
        /// [Update5554_WIN_Troops] 개인 첩보 버튼 (MOBILE)
        /// </summary>
        /// <param name="window"></param>
        public void Update_SelfSpyBtn(BitWindow window)
        {
            // Shows the self-spy button without checking the window, so callers must pass a
            // non-null window.
            window.SetHidableControl<BitButton>("5554_BTN_SelfSpy", true);
        }

        /// <summary>
        /// 마스터리 버튼 UI갱신 (보유상태에서만)
        /// </summary>
        public void Update_MasteryBtn(BitWindow window, long cmdID)
        {
            // 이 장수가 영구 장착대상인 장수인가?
            LanvoTra.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmdID);
            if (cmd == null)
            {
                return;
            }

            // The origin commander ID decides the dismiss control: it is passed true when
            // IsLock_Commander is true and false otherwise.
            long OriginCMDID = cmd.GetOriginCMDID();
            if (CSVDataParser.Instance.IsLock_Commander(OriginCMDID))
            {
                window.SetHidableControl<BitButton>("5554_BTN_Dismiss", true);
            }
            else
            {
                window.SetHidableControl<BitButton>("5554_BTN_Dismiss", false);
            }

            // 본성이 41 이상이어야 영구장착 버튼이 나온다.
            int buildingLV = (int)CSPlayer.Instance.GetBuildingLV((long)GlobalVar.MainBuildingID);
            if (buildingLV < 41)
            {
                window.SetHidableControl<BitButton>("5554_BTN_Mastery", false);
            }
            else
            {
                window.SetHidableControl<BitButton>("5554_BTN_Mastery", true);
            }
        }


        /// <summary>
        /// [Update5554_WIN_Troops] Mix용 CMD ID 구하기
        /// </summary>
        private long GetMixCMDID()
        {
            // The left slot has priority, so the left ID is returned when both are set, and
            // ErrorValue is returned only when neither ID is above 0.
            if (GuiUtil.MixLeftCMDID > 0)
            {
                return GuiUtil.MixLeftCMDID;
            }
            else if (GuiUtil.MixRightCMDID > 0)
            {
                return GuiUtil.MixRightCMDID;
            }

            return GlobalVar.ErrorValue;
        }

        /// <summary>
        /// [Update5554_WIN_Troops] Mix PIC image 크기 조정 2015-03-12
        /// </summary>
        private void Update5554_MixPic(BitWindow window, string CountrolName, long CmdID)
        {
            BitDrawTexture drawtext = window.GetControlByType<BitDrawTexture>(CountrolName);

            // An ID of 0 or less clears the picture, which is how an empty mix slot is drawn.
            if (CmdID > 0)
            {
                drawtext.Image = ImgFactory.GetImageFromCSV(MainTableName.Commander.ToString(),
                                                           CSVColumnName.Commander.CMD_PORTRAIT_MR, CmdID);
            }
            else
            {
                drawtext.Image = null;
            }
        }

        /// <summary>
        /// [Update5554_WIN_Troops] Mix Buff - 초월 장수 경우
        /// </summary>
        private void Update5554_MixBuff(BitWindow window)
        {
            // The grade is read for GetMixCMDID before that ID is checked. The buff state group is
            // shown only for an ID above 0 whose grade is 4 through 8; for example, grade 8 shows
            // it and grade 9 hides it.
            long MixCmdGrade = CSVDataParser.Instance.GetCSVIntData(MainTableName.Commander.ToString(), CSVColumnName.Commander.CMD_GRADE, GetMixCMDID()); ;
            if (GetMixCMDID() > 0 && (MixCmdGrade >= 4 && MixCmdGrade < 9))
            {
                window.SetVisibleControl<BitGroup>("5554_GRP_CurMixBuffState", true);
                UpdateContentsGroup(window, "5554_GRP_CurMixBuffState", 0, 0);
            }
            else
            {
                window.SetVisibleControl<BitGroup>("5554_GRP_CurMixBuffState", false);
            }

            // 합성 버프
            if (CheckUsedCmdMixBuff() == true)
            {
                // This group's visibility depends only on CheckUsedCmdMixBuff and not on the slot
                // IDs.
                window.SetVisibleControl<BitGroup>("5554_GRP_CurMixBuff", true);
                UpdateContentsGroup(window, "5554_GRP_CurMixBuff", 0, 0);
            }
            else
            {
                window.SetVisibleControl<BitGroup>("5554_GRP_CurMixBuff", false);
            }
        }

        /// <summary>
        /// [Update5554_WIN_Troops] Mix 카드 이름 및 등급
        /// </summary>
        private void MakeNameAndGrade(long CMDID)
        {
            // Writes the name and grade labels of the mix result card. An ID of 0 or less clears
            // both labels, and Update5554_PIC uses MakeNameAndGrade(0) for that.
            string MixCmdInPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow MixCmdInWindow = FindGUIWindow(MixCmdInPath);

            if (MixCmdInWindow != null)
            {
                // 장수이름
                BitLabel MixCmdLabel = MixCmdInWindow.GetControlByType<BitLabel>("5554_LBL_MixCmdName");
                if (CMDID > 0)
                {
                    MixCmdLabel.Text = CSVDataParser.Instance.GetKoreanName(MainTableName.Commander.ToString(),
                                                                           CSVColumnName.Commander.CMD_STRING, CMDID);

                }
                else
                {
                    MixCmdLabel.Text = null;
                }

                // 장수등급
                BitLabel MixCmdGradeLabel = MixCmdInWindow.GetControlByType<BitLabel>("5554_LBL_MixInGreade");
                if (CMDID > 0)
                {
                    long cmdGrade = CSVDataParser.Instance.GetCSVIntData(MainTableName.Commander.ToString(), CSVColumnName.Commander.CMD_GRADE, CMDID);

                    // The grade text is the number followed directly by the grade suffix, with no
                    // space, and the label colour comes from the commander's ID; grade 5 gives "5"
                    // plus the suffix.
                    MixCmdGradeLabel.Text = cmdGrade.ToString() + LanvoTra.StringManager.Instance.GetString_KR(LanvoTra.StringDefine.nmUI_5554_Grade);
                    MixCmdGradeLabel.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByID(CMDID);
                }
                else
                {
                    MixCmdGradeLabel.Text = null;
                }
            }
        }

        /// <summary>
        /// [Update5554_WIN_Troops] Mix 버튼 누른 후  하단 UI를 갱신한다.
        /// </summary>
        public void OnResult5554_GRP_Mix(long cmd1, long cmd2, long resultCmd, CMDMIX_TYPE mixType)
        {
            // MixCmdID값 리셋
            GuiUtil.ResetMixCmdID();

            // The mix IDs are reset before Update5554_PIC runs, so the slot pictures are redrawn
            // from the reset values rather than the mixed commanders.
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);

            if (window != null)
            {
                // Update5554_PIC clears the result picture and its labels, so the result card must
                // be filled after it, as the next block does.
                Update5554_PIC(window);
                Update5554_BTN_Mix(window);

                // 결과적으로 Drawtexture에 data  부여
                BitDrawTexture drawMix = window.GetControlByType<BitDrawTexture>("5554_PIC_Card_CMD_Result");
                if (drawMix != null)
                {
                    drawMix.Image = ImgFactory.GetImageFromCSV(MainTableName.Commander.ToString(),
                                                               CSVColumnName.Commander.CMD_PORTRAIT_FR, resultCmd);

                    drawMix.VarKeyName = (long)VarID.PC_UNIQUNUMBER; // 현재 선택한 장수 (구조상 Target 장수와 Mix 장수를 구분하기가 어려워서 합성결과를 강조한다)
                    drawMix.VarkeyValue = resultCmd; // 합성으로 나온 결과값(장수ID)
                    MakeNameAndGrade(resultCmd);
                }


                // [2015-05-28] 합성버튼 제어 변경
                window.SetEnableControl<BitButton>("5554_BTN_Mix", false);

                // During auto mixing the grade mix button is also disabled; otherwise it keeps the
                // state that Update5554_BTN_Mix just gave it.
                if (GuiUtil.IsAutoMixing)
                {
                    window.SetEnableControl<BitButton>("5554_BTN_MixGrade", false);
                }
            }

            // [2015-05-27] UI 버프 효과 갱신 추가
            UpdateContentsGroup(window, "5554_GRP_MixBuffState", 0, 0);
        }






        /// <summary>
        /// [Update5554_WIN_Troops] Mix UI 갱신
        /// </summary>
        private void Update5554_PIC(BitWindow window)
        {
            if (window != null)
            {
                // Redraws both slot pictures from the GuiUtil mix IDs and refreshes the buff
                // groups. It then clears the result card's name, grade and picture, so the result
                // stays empty until OnResult5554_GRP_Mix fills it.
                Update5554_MixPic(window, "5554_PIC_Card_Img_1", GuiUtil.MixLeftCMDID);
                Update5554_MixPic(window, "5554_PIC_Card_Img_2", GuiUtil.MixRightCMDID);
                Update5554_MixBuff(window);

                BitDrawTexture drawMix = window.GetControlByType<BitDrawTexture>("5554_PIC_Card_CMD_Result");
                MakeNameAndGrade(0);
                drawMix.Image = null;

            }
        }

        /// <summary>
        /// Returns true only when the result card has an image, a key value above 0 and a key name
        /// other than PC_MIXCOMMANDER. A missing window or an empty image gives false, and
        /// OnResult5554_GRP_Mix sets the key name to PC_UNIQUNUMBER, so a filled result passes.
        /// </summary>
        public bool Check5554_PIC_Card_CMD_Result()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);

            if (window != null)
            {
                BitDrawTexture drawMix = window.GetControlByType<BitDrawTexture>("5554_PIC_Card_CMD_Result");
                if (drawMix.Image != null)
                {
                    if (drawMix.VarkeyValue <= 0)
                    {
                        return false;
                    }

                    if (drawMix.VarKeyName == (long)VarID.PC_MIXCOMMANDER)
                    {
                        return false;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Refreshes the mix tab by redrawing pictures, buffs and the result card first, then
        /// recomputing the mix button states.
        /// </summary>
        public void Update5554_GRP_Mix(BitWindow window)
        {
            Update5554_PIC(window);
            Update5554_BTN_Mix(window);
        }
        /// <summary>
        /// [Update5554_WIN_Troops] Mix - 합성할 수 있는 갯수 확인
        /// </summary>
        public void Update5554_BTN_Mix(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            // ** Mix PIC 여부 확인
            if (GuiUtil.CheckMixCmdValue())
            {
                window.SetEnableControl<BitButton>("5554_BTN_Mix", false);
            }
            else
            {
                if (GuiUtil.IsMixCMDState == true || GuiUtil.IsAutoMixing == true)
                {
                    window.SetEnableControl<BitButton>("5554_BTN_Mix", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5554_BTN_Mix", true);
                }
            }

            // The grade mix button follows the same two busy flags and also needs a main building
            // level above 10, so level 10 keeps it disabled.
            if (GuiUtil.IsMixCMDState == true || GuiUtil.IsAutoMixing == true)
            {
                window.SetEnableControl<BitButton>("5554_BTN_MixGrade", false);
            }
            else
            {
                long MainBdlv = CSPlayer.Instance.GetBuildingLV((long)GlobalVar.MainBuildingID);
                if (MainBdlv > 10)
                {
                    window.SetEnableControl<BitButton>("5554_BTN_MixGrade", true);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5554_BTN_MixGrade", false);
                }
            }

            // [2016-01-15] 해머리움 교환 시스템
            Update_5554_DDL_MixGradeList(window);

        }

        /// <summary>
        /// Looks the window up through GetWindow; a null result ends in the overload's early
        /// return.
        /// </summary>
        public void Update5554_BTN_Mix()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            Update5554_BTN_Mix(GetWindow(path));
        }

        /// <summary>
        /// Returns the MixShineEffect component on group 5554_GRP_Shine, or null when the window or
        /// group is missing; GetComponent also yields null when the group has no such component.
        /// </summary>
        public MixShineEffect GetMixShineEffectComponent()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);

            if (window != null)
            {
                BitGroup effectGroup = window.GetControlByType<BitGroup>("5554_GRP_Shine");

                if (effectGroup != null)
                {
                    return (MixShineEffect)effectGroup.GetComponent(typeof(MixShineEffect));
                }
            }

            return null;
        }

        /// <summary>
        /// OnClicked5554_BTN_MIX
        /// </summary>
        public void OnClicked_5554_BTN_MIX()
        {
            // 합성 하이라이트 & 버튼 비활성화
            float esecond = 3.4f; // 연출시간은 3.4초
            // RequestMixCommander is scheduled with the same 3.4 value as StopShineEffect below,
            // so the request and the end of the effect share one delay.
            SGTimer.ReserveFunctions(esecond, "RequestMixCommander");

            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("RequestMixCommander ");
            }

            // 합성 SOUND
            CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/g_combine");


            // IsMixCMDState is set only when the effect component exists; while it is true,
            // Update5554_BTN_Mix keeps both mix buttons disabled.
            MixShineEffect mixEffect = this.GetMixShineEffectComponent();
            if (mixEffect != null)
            {
                mixEffect.StartShineEffect();

                SGTimer.ReserveFunctions(esecond, "StopShineEffect");

                GuiUtil.IsMixCMDState = true;
            }

            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");

            BitWindow window = FindGUIWindow(path);

            // Both mix buttons are disabled at once, whether or not the effect started.
            window.SetEnableControl<BitButton>("5554_BTN_Mix", false);
            window.SetEnableControl<BitButton>("5554_BTN_MixGrade", false);
        }

        /// <summary>
        /// [Update5554_WIN_Troops] Mix UI 갱신 // 결과용에서 정리
        /// </summary>
        private void MakeNameAndGrade2(long order, long CMDID)
        {
            // Per-slot variant: order picks the labels by suffix, so order 2 writes
            // 5554_LBL_Name_2 and 5554_LBL_Class_2. Here the grade text has a space before the
            // suffix and no colour is set.
            string CmdInPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow CmdInWindow = FindGUIWindow(CmdInPath);

            if (CmdInWindow != null)
            {
                // 장수이름
                string labelName = "5554_LBL_Name_" + order.ToString();
                BitLabel CmdLabel = CmdInWindow.GetControlByType<BitLabel>(labelName);

                if (CMDID > 0)
                {
                    CmdLabel.Text = CSVDataParser.Instance.GetKoreanName(MainTableName.Commander.ToString(),
                                                                           CSVColumnName.Commander.CMD_STRING, CMDID);
                }
                else
                {
                    CmdLabel.Text = null;
                }

                // 장수등급
                string labelGrade = "5554_LBL_Class_" + order.ToString();
                BitLabel CmdGradeLabel = CmdInWindow.GetControlByType<BitLabel>(labelGrade);

                if (CMDID > 0)
                {
                    long cmdGrade = CSVDataParser.Instance.GetCSVIntData(MainTableName.Commander.ToString(),
                                                                           CSVColumnName.Commander.CMD_GRADE, CMDID);
                    CmdGradeLabel.Text = cmdGrade.ToString() + " " + LanvoTra.StringManager.Instance.GetString_KR(LanvoTra.StringDefine.nmUI_5554_Grade);
                }
                else
                {
                    CmdGradeLabel.Text = null;
                }
            }
        }

        /// <summary>
        /// [Update5554_WIN_Troops] Traning Table Update
        /// </summary>
        public void Update_5554_TXT_Traning(BitTextureTable table)
        {
            if (table == null)
            {
                return;
            }

            table.IntKeyVarName = 22103;

            LanvoTra.PlayerData.Nation nation = GetPlayerInfo().GetMyNation();

            long commandTroopersCount = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (long)VarID.PLAYER_COMMANDTROOPERS); // 집결할 수 있는 무장 수
            long training = 20; // 21 부터 34 까지 미리 만들어 둠

            table.InitDataWithoutDelete();
            long command = 0;
            // Slot i maps to command number 21 + i, so with 3 troopers commands 21, 22 and 23 are
            // checked. A slot gets a row only when its command exists, IsTrainingCoolTimeLeft is
            // true for it and its commander ID is above 0; otherwise no row is added at index i.
            for (int i = 0; i < commandTroopersCount; ++i)
            {
                command = training + i + 1;
                LanvoTra.PlayerData.UserCommand usercommand = nation.GetUserCommand(command);
                if (usercommand != null && this.IsTrainingCoolTimeLeft(command))
                {
                    long traingCMD;
                    usercommand.GetData((long)VarID.UC_COMMANDERID, out traingCMD);

                    if (traingCMD > 0)
                    {
                        table.AddData(i, null, traingCMD, LanvoTra.SortingDataType.SDT_Normal);
                    }
                }
            }

            // PossibleCount is set to the full trooper count, not to the number of rows added.
            table.PossibleCount = (int)commandTroopersCount;
            table.ReMakeTable();
        }

        /// <summary>
        /// [Update5554_WIN_Troops] 
        /// </summary>
        public void UpdateTrainingUI2()
        {
            // Refreshes the training group with key value 0 instead of a selected commander ID.
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            UpdateContentsGroup(FindGUIWindow(path), "5554_GRP_Training", (long)VarID.PC_UNIQUNUMBER, 0);
        }

        /// <summary>
        /// Finds the training time label in the 5554_TXT_Traning cell whose key is CMDID. The key
        /// becomes a row and column, and the cell group is found by the name MakeName builds from
        /// them; null if the window, table, cell or label is missing.
        /// </summary>
        public BitLabel FindTraingTimeLine(long CMDID)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_Traning");
                if (table != null)
                {
                    int nRow, nCol;
                    // A training slot whose commander is not in the table (a free slot) has no cell.
                    if (table.GetRowAndColumnByKeyValue(CMDID, out nRow, out nCol) == false)
                    {
                        return null;
                    }

                    BitGroup Group5554_GRP_Content = table.GetControlByType<BitGroup>(BitTextureTable.MakeName(nRow, nCol));
                    if (Group5554_GRP_Content != null)
                    {
                        return Group5554_GRP_Content.GetControlByTypeOfContainer<BitLabel>("5554_LBL_TrainingTimeValue");
                    }
                }

            }

            return null;
        }

        private void UpdateCmdBoxInGeneralTXT(long cmdID)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);

            if (window == null)
            {
                return;
            }

            // 5554_BOX_GeneralDeco
            BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_General");
            if (table != null)
            {
                int nRow, nCol;
                // The row and column found for cmdID pick the cell whose deco box is rebound to
                // that commander.
                table.GetRowAndColumnByKeyValue(cmdID, out nRow, out nCol);

                BitGroup Group5554_GRP_Content = table.GetChild(nRow, nCol);
                if (Group5554_GRP_Content != null)
                {
                    BitBox deco = Group5554_GRP_Content.GetControlByTypeOfContainer<BitBox>("5554_BOX_GeneralDeco");
                    if (deco != null)
                    {
                        UpdateContentsControl(deco, null, (long)VarID.PC_UNIQUNUMBER, cmdID);
                    }
                }
            }
        }

        /// <summary>
        /// Holds a second commander ID whose position label is refreshed by the next
        /// Update_GeneralDisPosInGeneralTXT call, which then sets it back to 0.
        /// </summary>
        public long PrevousMoveCmdID
        {
            get;
            set;
        }

        /// <summary>
        /// Rebinds the position label inside one cell group to cmdID; a null group or a missing
        /// label is skipped.
        /// </summary>
        private void Update_5554_LBL_GeneralDisPos(BitGroup group, long cmdID)
        {
            if (group != null)
            {
                BitLabel label = group.GetControlByTypeOfContainer<BitLabel>("5554_LBL_GeneralDisPos");
                if (label != null)
                {
                    UpdateContentsControl(label, null, (long)VarID.PC_UNIQUNUMBER, cmdID);
                }
            }
        }

        private void Update_GeneralDisPosInGeneralTXT(BitTextureTable table, long cmdID)
        {
            if (table == null)
            {
                return;
            }

            int nRow, nCol;
            table.GetRowAndColumnByKeyValue(cmdID, out nRow, out nCol);

            this.Update_5554_LBL_GeneralDisPos(table.GetChild(nRow, nCol), cmdID);

            // The previous commander's cell is refreshed too and then cleared, so it is handled
            // only once. For example, with cmdID 7 and PrevousMoveCmdID 5, cells 7 and 5 are
            // updated and the property becomes 0.
            if (this.PrevousMoveCmdID > 0)
            {
                table.GetRowAndColumnByKeyValue(this.PrevousMoveCmdID, out nRow, out nCol);
                this.Update_5554_LBL_GeneralDisPos(table.GetChild(nRow, nCol), this.PrevousMoveCmdID);

                this.PrevousMoveCmdID = 0;
            }
        }

        /// <summary>
        /// Uses the same cell lookup as FindTraingTimeLine but returns the training time gauge of
        /// that cell instead of the label.
        /// </summary>
        public BitGauge FindTraingTimeLineGaugeBar(long CMDID)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);
            if (window != null)
            {
                BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_Traning");
                if (table != null)
                {
                    int nRow, nCol;
                    if (table.GetRowAndColumnByKeyValue(CMDID, out nRow, out nCol) == false)
                    {
                        return null;
                    }

                    BitGroup Group5554_GRP_Content = table.GetControlByType<BitGroup>(BitTextureTable.MakeName(nRow, nCol));
                    if (Group5554_GRP_Content != null)
                    {
                        return Group5554_GRP_Content.GetControlByTypeOfContainer<BitGauge>("5554_GAU_TrainingTimeValue");
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// [Update5554_WIN_Troops] Set5554_TXT_OwnDispositionValue 
        /// </summary>
        public void Set5554_TXT_OwnDispositionValue(long fin_pc_pos_uniqid)
        {
            // Rebuilds 5554_TXT_CurFormation and selects the cell of the formation with the given
            // unique ID. The table is keyed by formation number (PC_POS_FINNO), so the unique ID
            // is first resolved to its formation.
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                return;
            }

            BitTextureTable table = window.GetControlByType<BitTextureTable>("5554_TXT_CurFormation");
            if (table == null)
            {
                return;
            }

            // The table is rebuilt before the selection, so the row and column found below refer
            // to the new layout.
            Update_5554_TXT_CurFormation(table);

            LanvoTra.PlayerData.FormationPos formationPos = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetFormationPosByUNIQ(fin_pc_pos_uniqid);
            if (formationPos != null)
            {
                int nRow, nCol;
                long formationNumber = 0;
                formationPos.GetData((long)VarID.PC_POS_FINNO, out formationNumber);

                // 이전 진형 정보
                table.GetRowAndColumnByKeyValue(formationNumber, out nRow, out nCol);
                table.SelectChild(nRow, nCol);
            }
        }
        /// <summary>
        /// [Update5554_WIN_Troops] UI 갱신
        /// </summary>
        /// <param name="window"></param>
        public void UpdateDispositionUI(BitWindow window)
        {
            if (window == null)
            {
                return;
            }

            BitTextureTable disPositionTab = window.GetControlByType<BitTextureTable>("5554_TXT_CurFormation");
            if (disPositionTab != null)
            {
                int nRow, nCol;

                // With a selected formation cell whose sort data is readable, the disposition
                // table is refreshed for CSPlayer's current formation ID rather than for that
                // cell's key.
                if (disPositionTab.GetFirstSelectedItem(out nRow, out nCol))
                {
                    // 해당 진형이 열린다면
                    SortingData data;
                    if (disPositionTab.GetSortData(nRow, nCol, out data) == true)
                    {
                        Update_5554_TST_Disposition(window, CSPlayer.Instance.CurSelectedFormationID);
                    }
                }
                else
                {
                    // 기본 상태
                    UpdateContentsGroup(window, "5554_GRP_CurFormation", 0, 0);

                    // With no selection, PC_DISPOSITION_CUR_INDEX is resolved as a formation
                    // unique ID, and that formation's PC_POS_FINNO number is the key selected in
                    // the table.
                    long formationNumber = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, (long)VarID.PC_DISPOSITION_CUR_INDEX);

                    LanvoTra.PlayerData.FormationPos formationPos = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetFormationPosByUNIQ(formationNumber);
                    if (formationPos != null)
                    {
                        long formationkey = 0;
                        formationPos.GetData((long)VarID.PC_POS_FINNO, out formationkey);


                        disPositionTab.GetRowAndColumnByKeyValue(formationkey, out nRow, out nCol);
                        disPositionTab.SelectChild(nRow, nCol);
                    }
                }

                // The child template group is hidden in both branches, whether or not a cell was
                // selected.
                disPositionTab.SetChildTemplateGroupVisible(false);
            }
        }
        #endregion
    }
}
