/*
 * Drives the mission and achievement parts of the game's HUD. The mission list, the open and close
 * buttons and the mission count label are refreshed from the player's in-progress quest list, with
 * achievement-page quests filtered out. A quest whose first extension value is 2 counts as
 * completable: it raises the count, recolours its list row, enables the complete button and can
 * show the take-all button. Clicking a mission opens the right-hand detail window, which is filled
 * from the Quest CSV table with reward icons, a picture and a content line. The achievement reward
 * windows are toggled open and closed, and their tables are rebuilt from achievement quest lists
 * for the current page step, which is kept between 1 and 5.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Zenmelix.Unity.Gui;
using LanvoTra;
using LanvoTra.PlayerData;
using System.Linq;

namespace MelbeTra
{
    public partial class GUIManager
    {
        //미션오픈 버튼 이벤트
        public void CloseMissionView()
        {
            // Does nothing on mobile, so there the view is never closed through this path.
            if (GlobalConfig.Instance.IsMobile())
                return;

            string PathView = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5139_WIN_MissionView");
            BitWindow win = FindGUIWindow(PathView);

            if (win != null)
            {
                // The decoration buttons are only swapped when a view window was actually found
                // and deleted, so a second call leaves the buttons unchanged.
                DeleteGUIObject(win);

                string PathDeco = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                BitWindow winDeco = FindGUIWindow(PathDeco);

                if (winDeco != null)
                {
                    // The close button is hidden and the open button shown, so after the window is
                    // gone only the open action is offered.
                    winDeco.SetHidableControl<BitButton>("5133_BTN_CloseView", false);
                    winDeco.SetHidableControl<BitButton>("5133_BTN_OpenView", true);
                }
            }
        }

        /// <summary>
        /// Makes the decoration buttons match whether the mission view window exists. With no view
        /// window, enableOpen is true, so the open button is shown and the close button hidden.
        /// With the window open, it is the other way round.
        /// </summary>
        public void CheckBtnMissionView()
        {
            string PathView = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5139_WIN_MissionView");
            BitWindow winView = FindGUIWindow(PathView);
            bool enableOpen = false;
            if (winView == null)
            {
                enableOpen = true;
            }
            
            string PathDeco = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
            BitWindow winDeco = FindGUIWindow(PathDeco);

            if (winDeco != null)
            {
                // The two buttons always get opposite visibility, so exactly one of them is
                // offered while the decoration window exists.
                winDeco.SetHidableControl<BitButton>("5133_BTN_OpenView", enableOpen);
                winDeco.SetHidableControl<BitButton>("5133_BTN_CloseView", !enableOpen);
            }
        }




        #region TABLE_5139_TXT_MissionViewList

        /// <summary>
        /// Rebuilds the mission list table from the nation's in-progress quests and then resizes
        /// the window that holds the table.
        /// </summary>
        public void Update_5139_TXT_MissionViewList(BitTextureTable table)
        {
            PlayerInfoManager player = CSPlayer.Instance.GetPlayerInfo(0);
            Nation myNation = player.GetMyNation();
            List<long> values = myNation.GetQuestIngList();

            // 업적퀘스트는 표시하지 않음
            values = values.FindAll(q => !CSVDataParser.Instance.IsAchievePageQuest(q));

            // The table is reset before any rows are added, so old quests do not remain next to
            // the new ones.
            table.InitDataWithoutDelete();
            for (int nIDX = 0; nIDX < values.Count; ++nIDX)
            {
                long questID = values[nIDX];
                // Entries that are zero or negative are skipped. The loop index is still used as
                // the row key, so the keys of the rows that are added can have gaps.
                if (questID > 0)
                {
                    table.AddData(nIDX,
                                  null,
                                  questID,
                                  SortingDataType.SDT_Normal,
                                  true);
                }
            }
            // ReMakeTable is called after every AddData so the table is built once from the
            // complete set of data.
            table.ReMakeTable();

            BitWindow window = GetWindow(table);
            if (window != null)
            {
                // Height is 25 per entry plus 30, using the count of the filtered list. For
                // example, 3 quests give 3*25+30 = 105. Six give 180, and the next line caps any
                // count above 6 at 180, so 7 quests also give 180 instead of 0*25+30.
                int winSizeY = ((values.Count % 7) * 25) + 30;
                if (values.Count > 6)
                    winSizeY = 180;

                // Only the height changes. The raw value is passed through
                // MainScreenController.GetYLength before it is applied.
                window.ForceSetSize(window.Size.Width, MainScreenController.GetYLength(winSizeY));
            }
        }       // Update_5139_TXT_MissionViewList

        #endregion TABLE_5139_TXT_MissionViewList

        #region 5133_GRP_MissionState

        /// <summary>
        /// The flag only adds the first-time check. Both paths end in the parameterless refresh
        /// below.
        /// </summary>
        public void Update_5133_GRP_MissionState(bool IsFirst)
        {
            if (IsFirst)
            {
                // Reads the player's country ID from the BID block of player data and maps it to a
                // flag ID. The mission view is opened only when that flag ID is 4.
                long CountryID = CSPlayer.Instance.GetPlayerInfo().GetPlayerData((int)DefIndexOf.PlayerIndex.BID, (int)DefIndexOf.PlayerIndex.COUNTRY_ID);

                long CountryFlagID = GetCountryIDtoCountryFlagID(CountryID);

                if (CountryFlagID == 4) //맨 처음 0:01 국가를 선택한 사람들에게만 미션 퀘스트 창을 띄어준다.
                {
                    OpenMissionView();   
                }
            }

            Update_5133_GRP_MissionState();
        }

        /// <summary>
        /// Refreshes the mission mark animation and the completable-count label on the top
        /// decoration window.
        /// </summary>
        public void Update_5133_GRP_MissionState()
        {
            string PathDeco = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
            BitWindow winDeco = FindGUIWindow(PathDeco);
            // Leaves quietly when the decoration window, either control, or their visibility is
            // missing. The count and the animations then stay as they were.
            if (winDeco == null)
                return;

            BitAniBox Box_Flag = winDeco.GetControlByType<BitAniBox>("5133_BOX_MissionMark");
            BitLabel Lbl_Count = winDeco.GetControlByType<BitLabel>("5133_LBL_MissionCount");

            if (Box_Flag == null || Lbl_Count == null)
                return;

            if (Box_Flag.Visible == false || Lbl_Count.Visible == false)
                return;

            int maxCount, curCount;
            // curCount is the number of completable quests and maxCount the number of filtered
            // in-progress quests, both from CheckMissionState.
            CheckMissionState(out maxCount, out curCount);
            if (GlobalConfig.Instance.IsMobile())
            {
                // On mobile the label is just "cur/max", for example "2/5".
                Lbl_Count.Text = curCount.ToString() + "/" + maxCount.ToString();
                if (curCount > 0)
                {
                    // The animation is only started when it is not already playing and only
                    // stopped when it is. Repeated refreshes with the same count therefore do not
                    // restart it.
                    if (Box_Flag.IsPlayAni == false)
                    {
                        Box_Flag.StartBoxAni();
                    }
                }
                else
                {
                    if (Box_Flag.IsPlayAni == true)
                    {
                        Box_Flag.StopBoxAni();
                    }
                }
            }
            else
            {
                // On desktop the label is a bracketed localized string followed by "cur/max".
                Lbl_Count.Text = "[" + StringManager.Instance.GetString_KR(3900373) + "]";
                Lbl_Count.Text += curCount.ToString() + "/" + maxCount.ToString();
                if (curCount > 0)
                {
                    if (Box_Flag.IsPlayAni == false)
                    {
                        // The text animation and OpenMissionView run only on the change from not
                        // playing to playing. The mission view is therefore opened once when
                        // quests first become completable, not on every refresh.
                        Box_Flag.StartBoxAni();
                        Lbl_Count.StartTextAni();
                        OpenMissionView();
                    }
                }
                else
                {
                    if (Box_Flag.IsPlayAni == true)
                    {
                        // When nothing is completable, the box and text animations are stopped
                        // together, which undoes the start branch above.
                        Box_Flag.StopBoxAni();
                        Lbl_Count.StopTextAni();
                    }
                }
            }
            }           // Update_5133_GRP_MissionState


            /// <summary>
            /// 미션리스트에서 하나의 미션을 선택함.
            /// </summary>        
            private void OnRightclick_5139_TXT_MissionViewList(long questID)
            {
                // Non-positive quest IDs are ignored. Otherwise the left mission window is either
                // opened for this quest, or, if it is already open, this quest's row is selected
                // in its list.
                if (questID > 0)
                {
                    string PathLeft = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft");
                    BitWindow uiLeft = FindGUIWindow(PathLeft);
                    if (uiLeft == null)
                    {
                        //퀘스트 진행상태 반짝이기 해제
                        long idMissionXmas = 1;
                        // Only while quest 1 is in progress is the highlight on the decoration's
                        // mission button removed, before the left window is opened.
                        if (CSPlayer.Instance.GetPlayerInfo().IsHavingQuestIng(idMissionXmas))
                        {
                            string PathDeco = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                            BitWindow winDeco = FindGUIWindow(PathDeco);
                            if (winDeco != null)
                            {
                                BitButton btnMission = winDeco.GetControlByType<BitButton>("5133_BTN_Mission");
                                DeHighLightControl(btnMission, idMissionXmas);
                            }
                        }


                        // OpenMissionLeft runs only when the left window did not exist. When it
                        // exists, the row selection below is used instead of a reopen.
                        OpenMissionLeft(questID);
                    }
                    else
                    {
                        uiLeft.SelectGridGroupByKeyValue("5521_LST_MissionList", questID);
                    }
                }
            }           // OnRightclick_5139_TXT_MissionViewList

            /// <summary>
            /// Counts completable quests among the nation's in-progress quests, using the same
            /// achievement filter as the mission list. That keeps the count in step with the rows
            /// the list shows.
            /// </summary>
            public void CheckMissionState(out int maxCount , out int curCount)
            {
                List<long> values = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetQuestIngList();


                // 업적퀘스트는 표시하지 않음
                values = values.FindAll(q => !CSVDataParser.Instance.IsAchievePageQuest(q));


            // Both outputs are set before the loop, so they always have a value even when the list
            // is empty. An empty list gives 0/0.
            curCount = 0;
            maxCount = 0;
            for (int nIDX = 0; nIDX < values.Count; ++nIDX)
                {
                    long questID = values[nIDX];
                    if (questID > 0)
                    {
                        // state starts at 0, so a quest with no stored value is not counted.
                        long state = 0;
                        LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetQuestIng(questID);
                        questIng.GetData((int)DefIndexOf.QuestIngData.BID_ExtentionData1, out state);
                        // Only state 2 is counted. For example, states 1, 2, 2 and 4 give curCount
                        // = 2.
                        if (state == 2)//완료 가능
                        {
                            curCount++;
                        }
                    }
                }
                if (values.Count >= 0)
                {
                    // maxCount is the size of the filtered list, which includes any non-positive
                    // IDs that the loop skipped.
                    maxCount = values.Count;
                }
            }

            #region 5521_WIN_MissionLeft
            /*
             *  오른쪽에 있는 미션창을 눌러서 들어오게 됨.
             *  왼쪽에 항목을 누르면 오른쪽 미션창이 바뀜.
             * 
             */
            public void Open_5520_WIN_MissionRight(string GRPName, long QuestID)
            {
                // Opens or refreshes the right-hand mission detail. GRPName picks which of the
                // three action groups is shown when the window is first created. The picture,
                // rewards and content line are refreshed on every call.
                string PathForm = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight");
                BitWindow winMissionRight = FindGUIWindow(PathForm);
                // For whole numbers this range holds only for quest 10102, which is the only quest
                // that clears the scene's arrow buttons.
                if (10101 < QuestID && QuestID <= 10102)
                {
                    CSSceneController.Instance.ClearArrowBtns();
                }
                // All existing highlights are cleared first, so highlights from an earlier mission
                // do not remain in place.
                DeHighLightControlFromAllControl();

                if (winMissionRight == null)
                {
                    // The quest ID is passed to AddGUIObject when the window is created. An
                    // existing window instead has its contents updated with the link index as the
                    // key.
                    winMissionRight = AddGUIObject(PathForm, 0, QuestID);
                    if (winMissionRight != null)
                    {
                        //점령하기
                        winMissionRight.SetHidableControl<BitGroup>("5520_GRP_MissionAccept", false);
                        //도전하기
                        winMissionRight.SetHidableControl<BitGroup>("5520_GRP_Challenge", false);
                        //미션완료
                        winMissionRight.SetHidableControl<BitGroup>("5520_GRP_MissionOk", false);
                        // All three groups are hidden first. Then only the group named by GRPName
                        // is shown, so at most one action group is visible on a new window.
                        if (GRPName == "5520_GRP_MissionAccept")
                        {
                            //점령하기
                            long idType = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TYPE", QuestID);
                            long idLv = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_REQ_LV", QuestID);

                            winMissionRight.SetHidableControl<BitGroup>("5520_GRP_MissionAccept", true);

                            // Quest 10101 highlights the confirm button under the temporary
                            // tutorial quest ID. Other quests of type 2 with a required level
                            // under 10 use the highlight without an ID.
                            if (QuestID == 10101)
                            {
                                BitButton btnMessageCheck = winMissionRight.GetControlByType<BitButton>("5520_BTN_Confirm");
                                HighLightControl(winMissionRight, btnMessageCheck, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);
                            }
                            //영지 퀘스트 : idType == 2 && idLv < 10
                            else if (idType == 2 && idLv < 10)
                            {
                                BitButton btnMessageCheck = winMissionRight.GetControlByType<BitButton>("5520_BTN_Confirm");
                                HighLightControl(winMissionRight, btnMessageCheck);
                            }
                        }
                        else if (GRPName == "5520_GRP_Challenge")
                        {
                            winMissionRight.SetHidableControl<BitGroup>("5520_GRP_Challenge", true);
                        }
                        else if (GRPName == "5520_GRP_MissionOk")
                        {
                            winMissionRight.SetVisibleControl<BitGroup>("5520_GRP_MissionOk", true);
                        }
                    }
                }
                else
                {
                    // Reusing the open window keeps its current group layout. Only the contents
                    // are updated for the new quest.
                    UpdateContents(winMissionRight, (long)DefIndexOf.QuestIngData.SID_Extention_Link1, QuestID);
                }



                //완료상태 확인
                if (GRPName == "5520_GRP_MissionOk")
                {
                    // This check runs whether the window was just created or reused, so the button
                    // state always follows the quest's current state.
                    BitButton btnComplete = winMissionRight.GetControlByType<BitButton>("5520_BTN_Complete");
                    BitButton btnGiveUp = winMissionRight.GetControlByType<BitButton>("5520_BTN_GiveUp");

                    // The complete and give-up buttons always get opposite enabled states. For
                    // example, a completable quest enables Complete and disables Give up.
                    bool isok = CheckQuestComleteButton(QuestID);
                    btnComplete.Enabled = isok;
                    btnGiveUp.Enabled = !isok;

                    // Quests 1 and 10002 pass their own ID to the highlight, and others use the
                    // variant without an ID. When the quest is not completable, any highlight on
                    // the complete button is removed.
                    if (isok)
                    {
                        //완료됐으면 왼쪽 미션메뉴에서 완료됨 버튼 깜박이기
                        if (QuestID == 1 || QuestID == 10002)
                        {
                            HighLightControl(winMissionRight, btnComplete, QuestID);
                        }
                        else
                        {
                            HighLightControl(winMissionRight, btnComplete);
                        }
                    }
                    else
                    {
                        DeHighLightControl(btnComplete);
                    }
                }

                //영지별 퀘스트 그림
                UpdateQuestPIC(winMissionRight, QuestID);

                //보상을 표시
                UpdateCompensation(winMissionRight, QuestID);

                // 내용
                BitLabel lblQuestContent = winMissionRight.GetControlByType<BitLabel>("5520_LBL_MissionContent");
                // The content label is the fixed prefix string followed by the quest's localized
                // QUEST_INFO text.
                lblQuestContent.Text = "{C 321E15FF}" + CSVDataParser.Instance.GetKoreanName("Quest", "QUEST_INFO", QuestID);
            }       // Open_5520_WIN_MissionRight

            /// <summary>
            /// Builds a one-line reward summary for a quest from CSV columns. It lists up to three
            /// typed rewards, then a reward item name and a commander name, and adds a trailing
            /// localized word only if something was written.
            /// </summary>
            public string GetQuestCompensationString(long QuestID)
            {
                string ReType = "QUEST_RETURN_TYPE";
                string ReValue = "QUEST_RETURN_VALUE";
                string rtnString = string.Empty;
                //현재 3개까지만 표시하게 되어 있다.
                for (int i = 1; i < 4; i++)
                {
                    // Column names are built as QUEST_RETURN_TYPE1..3 and QUEST_RETURN_VALUE1..3,
                    // so i selects the reward slot.
                    long idReType = CSVDataParser.Instance.GetCSVIntData("Quest", ReType + i.ToString(), QuestID);
                    if (idReType > 0)
                    {
                        string REqType = GetStrReturnType(idReType);
                        string REValue = CSVDataParser.Instance.GetCSVData("Quest", ReValue + i.ToString(), QuestID);

                        // A value of "-" in the CSV marks an empty slot, which is left out even
                        // though its type is set.
                        if (REValue != "-")
                        {
                            // The comma separator depends on the column index, not on how many
                            // entries were already written.
                            if (i > 1)
                                rtnString += ", " + REqType + " " + REValue;
                            else
                                rtnString += REqType + " " + REValue;
                        }
                    }
                }


                long rtItemType = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_ITEM", QuestID);
                long rtCmdType = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_CMD", QuestID);
                // The item and commander parts are each added with a leading space and a localized
                // label, only when their ID is positive.
                if (rtItemType > 0)
                {
                    string rtStr = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", rtItemType);
                    rtnString += " " + LanvoTra.StringManager.Instance.GetString_KR(3900134) + ": " + rtStr;
                }
                if (rtCmdType > 0)
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("CMDID > 0");
                    string rtStr = CSVDataParser.Instance.GetKoreanName("Commander2", "CMD_STRING", rtCmdType);
                    rtnString += " " + LanvoTra.StringManager.Instance.GetString_KR(3900190) + ": " + rtStr;
                }
                // An empty summary is returned as is, without the trailing word. A quest with no
                // rewards therefore yields an empty string.
                if (rtnString.Length > 0)
                {
                    return rtnString + " " + LanvoTra.StringManager.Instance.GetString_KR(3900344); //보상
                }

                return rtnString;
            }
            /// <summary>
            /// Fills up to three reward slots from the CSV reward columns, then sets the quest type
            /// label and, for the two achievement-style types, a grade and progress label.
            /// </summary>
            private void UpdateCompensation(BitWindow window, long QuestID)
            {
                string GRP_ = "5520_GRP_Return_";
                string BOX_ = "5520_BOX_Return_";
                string LBL_ = "5520_LBL_ReturnValue_";
                string ReType = "QUEST_RETURN_TYPE";
                string ReValue = "QUEST_RETURN_VALUE";
                // nCnt is the next free display slot. Slots are packed, so controls are numbered
                // by nCnt while CSV columns are numbered by i.
                int nCnt = 1;
                //현재 3개까지만 표시하게 되어 있다.
                for (int i = 1; i < 4; i++)
                {
                    // Each group i is shown first. Trailing unused groups are hidden again after
                    // the loop.
                    window.SetHidableControl<BitGroup>(GRP_ + i.ToString(), true);
                    BitBox box = window.GetControlByType<BitBox>(BOX_ + nCnt.ToString());
                    BitLabel lbl = window.GetControlByType<BitLabel>(LBL_ + nCnt.ToString());

                    if (box != null && lbl != null)
                    {
                        long idReType = CSVDataParser.Instance.GetCSVIntData("Quest", ReType + i.ToString(), QuestID);
                        string REqIconPath = GetIconPathReturnType(idReType);
                        long REValue = CSVDataParser.Instance.GetCSVIntData("Quest", ReValue + i.ToString(), QuestID);
                        // A slot is filled only for a non-zero type and a positive value. For
                        // example, if column 1 is empty and columns 2 and 3 are set, they go into
                        // slots 1 and 2, nCnt ends at 3, and group 3 is hidden.
                        if (idReType != 0 && REValue > 0)
                        {
                            Texture2D imgEquipTexture;
                            imgEquipTexture = ImgFactory.LoadImage(REqIconPath);
                            box.SetImage(imgEquipTexture);
                            // The reward type is stored on the box so later handlers of the box
                            // can read it.
                            box.VarkeyValue = idReType;
                            lbl.Text = CSUtils.Instance.GetString_Currency(REValue);
                            nCnt++;
                        }
                    }
                }

                // Hides every group from nCnt through 3. With no valid rewards, nCnt stays 1 and
                // all three groups are hidden.
                for (int i = nCnt; i < 4; i++)
                {
                    window.SetHidableControl<BitGroup>(GRP_ + i.ToString(), false);
                }

                //퀘스트 구분 표시
                BitLabel lbl_Kind = window.GetControlByType<BitLabel>("5520_LBL_KindContent");
                // The raw QUEST_TYPE number is cast to QuestListType, so any value is accepted and
                // unknown ones fall through to GetStrQuestType's default.
                var QuestType = (LanvoTra.QuestListType)CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TYPE", QuestID);
                lbl_Kind.Text = "[" + GetStrQuestType(QuestType) + "]";

                //업적 퀘스트 표시
                if (QuestType == QuestListType.QLT8_CesarPaletteWork
                    || QuestType == QuestListType.QLT10_CWarWinRate)
                {
                    long questGrade = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_GRADE", QuestID);
                    long maxValue = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COM_VALUE1", QuestID);
                    
                    BitLabel lblGrade = window.GetControlByType<BitLabel>("5520_LBL_Grade");
                    if (lblGrade != null)
                    {
                        lblGrade.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor(questGrade);
                        lblGrade.Text = "[" + ItemSymbolicManager.Instance.GetStrGradeName(questGrade) + "] ";
                    }
                    
                    BitLabel lblProcess = window.GetControlByType<BitLabel>("5520_LBL_Progressing");
                    if (lblProcess != null)
                    {
                        QuestIng questIng = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetQuestIng(QuestID);
                        if (questIng != null)
                        {
                            long curValue = 0;

                            // Current progress is read from the second extension value.
                            // QUEST_COM_VALUE1 from the CSV is used as the target.
                            questIng.GetData((int)DefIndexOf.QuestIngData.BID_ExtentionData2, out curValue);

                            // Progress is clamped to the target before display. For example, 7 of
                            // 5 shows "[5/5]" in the quality colour, and 3 of 5 shows "[3/5]" in
                            // the legend colour.
                            if (curValue >= maxValue)
                            {
                                lblProcess.Style.normal.textColor = CSItemBasicInfo.Instance.m_ItemColorOfQuality;
                                curValue = maxValue;
                            }
                            else
                            {
                                lblProcess.Style.normal.textColor = CSItemBasicInfo.Instance.m_ItemColorOfLegend;
                            }

                            lblProcess.Text = "[" + CSUtils.Instance.GetString_Currency(curValue) + "/" + CSUtils.Instance.GetString_Currency(maxValue) + "]";
                        }
                    }
                }
            }       // UpdateCompensation

            /// <summary>
            /// Maps a reward type in the range 15001–15010 to a localized name by its offset from
            /// 15001. For example, 15003 is offset 2. Any other type leaves code at 0, and 0 is
            /// still passed to GetString_KR.
            /// </summary>
            private string GetStrReturnType(long returnType)
            {
                int code = 0;
                if (returnType >= 15001 && returnType <= 15010)
                {
                    switch (returnType - 15001)
                    {
                        case 0:
                            code = 3900054; break;
                        case 1:
                            code = 3900185; break;
                        case 2:
                            code = 3900186; break;
                        case 3:
                            code = 3900187; break;
                        case 4:
                            code = 3900056; break;
                        case 5:
                            code = 3900132; break;
                        case 6:
                            code = 3900188; break;
                        case 7:
                            code = 3900475; break;
                        case 8:
                            code = 3900190; break;
                        case 9:
                            code = 3900191; break;
                    }
                }
                return LanvoTra.StringManager.Instance.GetString_KR(code);
            }
            /// <summary>
            /// Maps the same 15001–15010 reward types to icon paths by offset. Offsets 6 and 9
            /// share the troops icon, and a type outside the range returns string.Empty.
            /// </summary>
            private string GetIconPathReturnType(long returnType)
            {
                string path = string.Empty;

                if (returnType >= 15001 && returnType <= 15010)
                {
                    switch (returnType - 15001)
                    {
                        case 0:
                            path = "Img/CompulsoryImg/Icon/Icon_24_Silver"; break;
                        case 1:
                            path = "Img/CompulsoryImg/Icon/Icon_24_Food"; break;
                        case 2:
                            path = "Img/CompulsoryImg/Icon/Icon_64_Order"; break;
                        case 3:
                            path = "Img/CompulsoryImg/Icon/Icon_24_Iron"; break;
                        case 4:
                            path = "Img/CompulsoryImg/Icon/Icon_64_Fame"; break;
                        case 5:
                            path = "Img/CompulsoryImg/Icon/Icon_24_Justice"; break;
                        case 6:
                            path = "Img/CompulsoryImg/Icon/Icon_24_Troops"; break;
                        case 7:
                            path = "Img/CompulsoryImg/Icon/Icon_64_Check"; break;
                        case 8:
                            path = "Img/CompulsoryImg/Icon/Icon_64_Bang"; break;
                        case 9:
                            path = "Img/CompulsoryImg/Icon/Icon_24_Troops"; break;
                    }
                }
                return path;
            }
            /// <summary>
            /// Turns a quest type into a localized name. Any type without a case keeps code 0,
            /// which is still passed to GetString_KR.
            /// </summary>
            private string GetStrQuestType(LanvoTra.QuestListType QuestType)
            {
                int code = 0;
                switch (QuestType)
                {
                    case QuestListType.QLT1_Main://               = 1,        //메인퀘스트
                        code = 3900192;
                        break;
                    case QuestListType.QLT2_CesarSub://           = 2,        //제국 서브 퀘스트
                        code = 3900193;
                        break;
                    case QuestListType.QLT3_CesarNormal://        = 3,        //제국 일상 퀘스트
                        code = 3900194;
                        break;
                    case QuestListType.QLT4_CesarAchieve://       = 4,        //제국 업적 퀘스트
                        code = 3900195;
                        break;
                    case QuestListType.QLT5_CWarOccupation://     = 5,        //연합전 점령 퀘스트
                        code = 3900196;
                        break;
                    case QuestListType.QLT6_CWarMonsterHunter://  = 6,        //연합전 괴물 사냥 퀘스트
                        code = 3900197;
                        break;
                    case QuestListType.QLT8_CesarPaletteWork://   = 8,        //초상화 만들기
                        code = 3901139;
                        break;
                  
                    case QuestListType.QLT10_CWarWinRate://       = 10        //연합전 승리횟수로 업적 달성
                        code = 3941030;
                        break;
                        
                }
                return LanvoTra.StringManager.Instance.GetString_KR(code);
            }

            /// <summary>
            /// True only when the quest's first extension value is 2, the same test
            /// CheckMissionState uses for counting.
            /// </summary>
            private bool CheckQuestComleteButton(long QuestID)
            {
                long state = 0;
                LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetQuestIng(QuestID);
                // GetData is called on the returned object without a null check, so the quest must
                // be in the nation's in-progress set.
                questIng.GetData((int)DefIndexOf.QuestIngData.BID_ExtentionData1, out state);
                if (state == 2)//완료 가능
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Returns true only for QUEST_TYPE 1 and false for every other type, including a
            /// missing row that reads as 0.
            /// </summary>
            private bool CheckQuestType(long QuestID)
            {
                long idType = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_TYPE", QuestID);
                if (idType == 1)//메인 퀘스트는 포기할수 없다.
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Shows at most one reward picture. The item group has priority, and the commander
            /// group is shown only when there is no positive item ID.
            /// </summary>
            private void UpdateQuestPIC(BitWindow window, long QuestID)
            {
                long idItem = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_ITEM", QuestID);
                long idCmd = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_CMD", QuestID);

                // Both groups are hidden first, so a quest with neither reward shows no picture at
                // all.
                window.SetHidableControl<BitGroup>("5520_GRP_Item", false);
                window.SetHidableControl<BitGroup>("5520_GRP_Cmd", false);
                if (idItem > 0)
                {
                    long nItemCount = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_ITEM_VALUE", QuestID);
                    window.SetHidableControl<BitGroup>("5520_GRP_Item", true);

                    BitDrawTexture imgItem = window.GetControlByType<BitDrawTexture>("5520_PIC_Item");
                    imgItem.Image = ImgFactory.LoadImage("Img/" + CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", idItem));

                    BitBox box_ItemGrade = window.GetControlByType<BitBox>("5520_BOX_ItemGrade");
                    // The grade background comes from ItemSymbolicManager and is drawn in its own
                    // box behind the item icon.
                    Texture2D imgEquipTexture = ImgFactory.LoadImage("Img/" + ItemSymbolicManager.Instance.GetItemGradeBgPath(idItem));
                    box_ItemGrade.SetImage(imgEquipTexture);

                    // The item ID and count are stored on the picture control's key fields so
                    // later handlers of the picture can read them.
                    imgItem.VarkeyValue = idItem;
                    imgItem.VarKeyName = nItemCount;

                    BitLabel labelItemCount = window.GetControlByType<BitLabel>("5520_LBL_ItemCount");
                    // The count label is shown only when IsOverlapItemCounts reports true for the
                    // item. Otherwise it is hidden, even if the CSV gives a count.
                    if (CSItemBasicInfo.Instance.IsOverlapItemCounts(idItem))
                    {
                        labelItemCount.Visible = true;
                        labelItemCount.Text = CSUtils.Instance.GetString_Currency(nItemCount);
                    }
                    else
                    {
                        labelItemCount.Visible = false;
                    }

                }
                else if (idCmd > 0)
                {
                    window.SetHidableControl<BitGroup>("5520_GRP_Cmd", true);
                    BitDrawTexture imgCmd = window.GetControlByType<BitDrawTexture>("5520_PIC_Cmd");
                    imgCmd.Image =ImgFactory.LoadImage( "Img/" + CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", idCmd));

                    // For a commander, the keys hold the quest ID and the link index instead of
                    // the commander ID.
                    imgCmd.VarkeyValue = QuestID;
                    imgCmd.VarKeyName = (long)DefIndexOf.QuestIngData.SID_Extention_Link1;
                }
            }

            /// <summary>
            /// Picks a list row's text colour from the quest's first extension value. Only state 2
            /// gets sea green. States 1, 3 and 4, and anything outside 1–4, are beige.
            /// </summary>
            private Color GetQuestFlagColor(long QuestID)
            {
                long state = 0;
                LanvoTra.PlayerData.QuestIng questIng = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetQuestIng(QuestID);
                questIng.GetData((int)DefIndexOf.QuestIngData.BID_ExtentionData1, out state);
                if (state >= 1 && state <= 4)
                {
                    switch (state - 1)
                    {
                        case 0:
                            return CSColors.BeigeColor; //진행중
                        case 1:
                            return CSColors.SeaGreenColor;//완료가능
                        case 2:
                            return CSColors.BeigeColor;// 완료됨
                        case 3:
                            return CSColors.BeigeColor;// 실패함
                    }
                }
                return CSColors.BeigeColor;
            }
            #endregion

            #region 5521_LST_MissionList
            /// <summary>
            /// Restyles every cell of the mission list grid after it is drawn, then updates the
            /// take-all button.
            /// </summary>
            private void Process5521_LST_MissionList(BitGridGroup gridgroup)
            {
                int nRow = 0;
                int nRowSize = gridgroup.GetRowSize();

                int nCol = 0;
                int nColSize = gridgroup.GridItemColumn.Length;

                long idMissionXmas = 1;
                // While quest 1 is in progress, the grid's background label is highlighted under
                // that ID. Otherwise its highlight is removed.
                bool IsHightLighting = CSPlayer.Instance.GetPlayerInfo().IsHavingQuestIng(idMissionXmas);

                if (IsHightLighting)
                {
                    BitLabel lbl = gridgroup.GetControlByType<BitLabel>("0x0_Back");
                    if (lbl != null)
                    {
                        HighLightGridgroup(GetWindow(gridgroup), lbl, idMissionXmas);
                    }
                }
                else
                {
                    BitLabel lbl = gridgroup.GetControlByType<BitLabel>("0x0_Back");
                    if (lbl != null)
                    {
                        DeHighLightControl(lbl, false);
                    }
                }

                // nCol stays 0, so every column of every row is visited.
                for (; nRow < nRowSize; ++nRow)
                {
                    BitLabel label = null;
                    for (int nIndex = nCol; nIndex < nColSize; ++nIndex)
                    {

                        label = gridgroup.GetChild(nRow, nIndex);
                        if(label != null)
                        {
                            SortingData SelectedData;
                            // The row's quest ID is always read from column 0, so all cells in a
                            // row share one colour.
                            gridgroup.GetSortData(nRow, 0, out SelectedData);
                            // Each cell gets a fresh GUIStyle, copying only the alignment, font
                            // and size from the grid. The text colour can then be set on that
                            // cell's own style object.
                            label.Style = new GUIStyle();
                            label.Style.alignment = gridgroup.Style.alignment;
                            label.Style.font = gridgroup.Style.font;
                            GlobalConfig.SetFontSize(label.Style, gridgroup.Style.fontSize);
                            Color flagColor = GetQuestFlagColor(SelectedData.KeyValue);
                            label.Style.normal.textColor = flagColor;
                        }
                    }
                }

                // Runs after the rows are coloured, so the take-all button follows the same
                // refresh of the list.
                UpdateTakeAllButton(gridgroup);
            }

            #endregion
            #region 5156_WIN_AchieveCompen

            /// <summary>
            /// Always returns true, so nothing here ever blocks adding the achievement reward
            /// window.
            /// </summary>
            public bool IsAdd_5156_WIN_AchieveCompen()
            {

                return true;
            }

            /// <summary>
            /// True as soon as any achievement-page quest is complete according to its in-progress
            /// record. It is false when there is no player or nation, or when no such quest is
            /// complete.
            /// </summary>
            private bool IsAchieveQuestCom()
            {
                PlayerInfoManager player = GetPlayerInfo();
                if (player == null) return false;

                Nation nation = player.GetMyNation();
                if (nation != null)
                {
                    List<long> allQuests = CSVDataParser.Instance.GetAllAchievePageQuestIDs();
                    for (int i = 0, icount = allQuests.Count; i < icount; i++)
                    {
                        if (nation.IsQuestCompleteByQuestIng(allQuests[i]))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            /// <summary>
            /// Plays the achievement effect animation while some achievement quest is complete and
            /// stops it otherwise. Nothing happens if the window is not open.
            /// </summary>
            public void Update_5156_BOX_AchieveEffect()
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5156_WIN_AchieveCompen");
                BitWindow window = FindGUIWindow(path);

                if (window == null) return;

                // 업적 보상 완료 상태에 대해 에니메이션 재생 및 정지하는 함수
                window.SetPalyBitAniBox<BitAniBox>("5156_BOX_AchieveEffect", this.IsAchieveQuestCom());
            }

            /// <summary>
            /// Toggles the achievement reward window. A missing window is created at step 1 with
            /// its tabs reset, and an open window is deleted at once.
            /// </summary>
            private void Open_5592_WIN_AchieveCompenUI()
            {
                string PathForm = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5592_WIN_AchieveCompenUI");
                BitWindow window = FindGUIWindow(PathForm);
                if (window == null)
                {
                    // 기본 스텝
                    _currentAchievePageStep = 1;

                    window = AddGUIObject(PathForm, 0, 0);

                    // 탭 초기화
                    InitAchievePageTabs();
                }
                else
                {
                    DeleteGUIObject(window, 0f);
                }
            }

            /// <summary>
            /// Shows the take-all button only when at least two non-achievement quests are
            /// completable. For example, one completable quest keeps it hidden and two show it.
            /// </summary>
            private void UpdateTakeAllButton(BitGridGroup gridgroup)
            {
                BitWindow window = GetWindow(gridgroup);
                if (window == null) return;

                BitButton btnAll = window.GetControlByType<BitButton>("5521_BTN_TAKEALL");
                if (btnAll == null) return;

                int completeMissionCount = 0;
                Nation myNation = CSPlayer.Instance.GetPlayerInfo().GetMyNation();
                if (null != myNation)
                {
                    var missions = myNation.GetQuestIngList();
                    for (int i = 0; i < missions.Count; ++i)
                    {
                        long questId = missions[i];
                        // Non-positive IDs, achievement-page quests and quests without an
                        // in-progress record are all skipped, so they never add to the count.
                        if (questId <= 0)
                            continue;

                        // 업적 퀘스트 제외
                        if (CSVDataParser.Instance.IsAchievePageQuest(questId))
                            continue;

                        QuestIng questIng = myNation.GetQuestIng(questId);
                        if (null == questIng)
                            continue;

                        long val = 0;
                        questIng.GetData((int)DefIndexOf.QuestIngData.BID_ExtentionData1, out val);
                        if (val == 2)
                        {
                            ++completeMissionCount;
                        }
                    }
                }

                btnAll.Visible = (completeMissionCount >= 2);
            }

            /// <summary>
            /// Turns tab 1 on and tabs 2–5 off, matching the step reset to 1 when the window opens.
            /// Missing tabs are skipped.
            /// </summary>
            private void InitAchievePageTabs()
            {
                string PathForm = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5592_WIN_AchieveCompenUI");
                BitWindow window = FindGUIWindow(PathForm);
                if (window == null) return;
                
                for (int i = 1; i <= 5; ++i)
                {
                    BitToggle tab = window.GetControlByType<BitToggle>($"5592_TAB_Step{i}");
                    if (null == tab)
                        continue;

                    tab.SetTABValueWithoutEvent((i == 1));
                }
            }

            /// <summary>
            /// Passes the quest ID straight to the nation's check, with no null check on the player
            /// or nation.
            /// </summary>
            private bool IsAchieveQuest(long questID)
            {
                // QuestExtraInfo 에 해당 quest 완료 상태 검사
                return GetPlayerInfo().GetMyNation().IsAchieveQuest(questID);
            }
            /// <summary>
            /// Passes the quest ID straight to the nation's check of the same name, again with no
            /// null checks.
            /// </summary>
            private bool isOnceCompleteQuest(long questID)
            {
                return GetPlayerInfo().GetMyNation().isOnceCompleteQuest(questID);
            }

            /// <summary>
            /// Fills the item table for the current page step with exactly 6 cells. Missing quests
            /// are padded with ID 0, then the completion check depth is applied.
            /// </summary>
            private void Update_5592_TXT_AchieveItemList(BitTextureTable table)
            {
                table.InitDataWithoutDelete();
                
                // 현재 달성도
                List<long> values = CSVDataParser.Instance.GetList_AchievePageQuest(_currentAchievePageStep, (int)AchievePageQuestColumnType.COL_ITEM);

                // 최대 개수 (6개 고정)
                for (int i = 0, maxCount = 6; i < maxCount; ++i)
                {
                    long questID = 0;

                    // For example, if the step has 4 item quests, cells 4 and 5 get quest ID 0.
                    if (i < values.Count)
                        questID = values[i];

                    // BID0: col index, VarKey: questid
                    // add data (row count fixed = 0)
                    table.AddData(i, null, questID, SortingDataType.SDT_Normal, true);
                }

                values = null;

                // The depth pass runs after ReMakeTable, because it walks the table's rebuilt
                // child cells.
                table.ReMakeTable();

                // table 전체에 대한 체크 뎁스 처리로 변경
                UpdateAchieveItemCheckDepth(table);
            }

            /// <summary>
            /// Sets the draw depth of each cell's check box. Completed quests always use INFOPANEL.
            /// Other cells use INFOPANEL when the member flag is 0 and INFOPANEL_FRONT otherwise.
            /// </summary>
            private void UpdateAchieveItemCheckDepth(BitTextureTable table)
            {
                if (null == table)
                    return;

                // 회원원 이고
                long isCompendium = CSPlayer.Instance.GetPlayerInfo().GetPlayerData((long)DefIndexOf.PlayerIndex.BID, (long)DefIndexOf.PlayerIndex.SID_CompendumMember);
                // For a player whose flag is 0, completed and uncompleted cells therefore end up
                // at the same depth.
                GUIDepth unchkDepth = (GUIDepth)(isCompendium == 0 ? GUIDepth.INFOPANEL : GUIDepth.INFOPANEL_FRONT);
                PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo();
                int rowCount = table.RowCount;
                int columnCount = table.ColumnCount;

                for (int iRow = 0; iRow < rowCount; iRow++)
                {
                    for (int iColumn = 0; iColumn < columnCount; iColumn++)
                    {
                        BitGroup child = table.GetChild(iRow, iColumn);
                        if (null == child)
                            continue;

                        BitBox box = child.GetControlByType<BitBox>("5592_BOX_ItemCheck");
                        if (null == box)
                            continue;

                        SortingData sortingData;
                        long questID = 0;
                        // When no sort data exists for a cell, questID stays 0 and the cell is
                        // treated as not complete.
                        if (table.GetSortData(iRow, iColumn, out sortingData))
                        {
                            questID = sortingData.KeyValue;
                        }

                        // Padding cells with quest ID 0 never count as complete, and neither does
                        // any cell when there is no player info.
                        bool isComplete = (questID > 0 && playerInfo != null) ? playerInfo.IsHavingQuestCom(questID) : false;
                        box.DrawOrderInWindow = isComplete ? GUIDepth.INFOPANEL : unchkDepth;
                    }
                }
            }

            /// <summary>
            /// Fills the commander table for the current step with exactly 12 cells, padding
            /// missing quests with ID 0. Unlike the item table, no depth pass follows.
            /// </summary>
            private void Update_5592_TXT_AchieveCmdList(BitTextureTable table)
            {
                table.InitDataWithoutDelete();

                // 현재 달성도
                List<long> values = CSVDataParser.Instance.GetList_AchievePageQuest(_currentAchievePageStep, (int)AchievePageQuestColumnType.COL_CMD);
                // 최대 개수 (12개 고정)
                for (int i = 0, maxCount = 12; i < maxCount; ++i)
                {
                    long questID = 0;
                    
                    if (i < values.Count)
                        questID = values[i];

                    // BID0: col index, VarKey: questid
                    // add data (row count fixed = 0)
                    table.AddData(i, null, questID, SortingDataType.SDT_Normal, true);
                }

                values = null;

                table.ReMakeTable();
            }


        /// <summary>
        /// Clamps the step to 1–5, then refreshes the window. For example, 0 becomes 1 and 7
        /// becomes 5.
        /// </summary>
        public void SetCurrentAchievePageStep(int step)
        {
            // range cut invalid path
            if (step < 1)
                step = 1;

            if (step > 5)
                step = 5;

            _currentAchievePageStep = step;
            Update_5592_WIN_AchieveCompenUI();
        }
        /// <summary>
        /// Finds which of the five tabs sent the click by comparing names, turns only that tab on,
        /// and switches the page to its step.
        /// </summary>
        private void OnClick_5592_TAB_Step(BitToggle sender)
        {
            if (null == sender)
                return;
            BitWindow window = sender.ParentWindow;
            if (null == window)
                return;

            // If no tab name matches the sender, every tab is turned off and the step falls back
            // to 1.
            int chkStep = 1;

            for (int i = 1; i <= 5; ++i)
            {
                string tabName = $"5592_TAB_Step{i}";
                BitToggle tab = window.GetControlByType<BitToggle>(tabName);
                if (null == tab)
                    continue;

                // Tabs are set with the no-event setter, so changing their values here does not
                // call this handler again.
                bool isChkDepthTab = (sender.name == tabName);
                tab.SetTABValueWithoutEvent(isChkDepthTab);

                if (isChkDepthTab)
                    chkStep = i;
            }

            SetCurrentAchievePageStep(chkStep);
        }
        /// <summary>
        /// Refreshes the achievement window's contents by path, with zero keys.
        /// </summary>
        public void Update_5592_WIN_AchieveCompenUI()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5592_WIN_AchieveCompenUI");
            UpdateContents(path, 0, 0);
        }
        #endregion
        /// <summary>
        /// Refreshes the achievement effect first. Then it refreshes only one achievement window,
        /// the 5751 layout on PK servers and the 5592 layout elsewhere.
        /// </summary>
        public void Update_WIN_AchieveCompenUI()
    {
        Update_5156_BOX_AchieveEffect();

        // pk server
        if (GlobalConfig.Instance.IsPKServer)
            Update_5751_WIN_AchieveCompenUI();
        else
            Update_5592_WIN_AchieveCompenUI();
    }


            //아이템, 사령관 분리
            private void Open_5751_WIN_AchieveCompenUI()
            {
                // Toggles the 5751 achievement window. Unlike the 5592 window, it has no step to
                // reset and no tabs to set on open.
                string PathForm = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5751_WIN_AchieveCompenUI");
                BitWindow window = FindGUIWindow(PathForm);
                if (window == null)
                {
                    window = AddGUIObject(PathForm, 0, 0);

                }
                else
                {
                    DeleteGUIObject(window, 0f);
                }
            }

            /// <summary>
            /// Lists every item achievement quest with no fixed cell count and no padding, so the
            /// table size follows the list length.
            /// </summary>
            private void Update_5751_TXT_AchieveItemList(BitTextureTable table)
            {
                table.InitDataWithoutDelete();
                // 현재 달성도
                List<long> itemMyAchieveProgress = CSVDataParser.Instance.GetList_AchieveQuest(GoodsType.ITEM);
                // The count is read once into maxIdx, so the loop bound is fixed at the start of
                // the loop.
                for (int iIDX = 0, maxIdx = itemMyAchieveProgress.Count; iIDX < maxIdx; ++iIDX)
                {
                    // BID0: col index, VarKey: questid
                    // add data (row count fixed = 0)
                    table.AddData(iIDX, null, itemMyAchieveProgress[iIDX], SortingDataType.SDT_Normal , true);
                }
                itemMyAchieveProgress = null;

                table.ReMakeTable();
            }

            /// <summary>
            /// Same as the item list but for commander achievement quests. The table has one cell
            /// per listed quest and no depth pass.
            /// </summary>
            private void Update_5751_TXT_AchieveCmdList(BitTextureTable table)
            {
                table.InitDataWithoutDelete();
                // 현재 달성도
                List<long> CommandersMyAchieveProgress = CSVDataParser.Instance.GetList_AchieveQuest(GoodsType.COMMANDER);
                for (int iIDX = 0, maxIdx = CommandersMyAchieveProgress.Count; iIDX < maxIdx; ++iIDX)
                {
                    // BID0: col index, VarKey: questid
                    // add data (row count fixed = 0)
                    table.AddData(iIDX, null, CommandersMyAchieveProgress[iIDX], SortingDataType.SDT_Normal, true);
                }
                CommandersMyAchieveProgress = null;

                // The table is rebuilt once, after all cells are added.
                table.ReMakeTable();
            }
            #endregion

        }
    }
