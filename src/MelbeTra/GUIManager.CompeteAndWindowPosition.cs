/*
 * Handles several screens and the shared mouse-over and mouse-out logic of the GUI manager. It
 * styles grid labels and fills tables for a commander skill-change window, a compete window and a
 * guide window, which toggle or open from CSV and player data. Hover and leave events on controls
 * drive button hover animations, tooltips, explanation labels and battle-field skill previews.
 * Hovered buttons collect in SGButtonList so ClearSGButton can move them all out at once. Helpers
 * at the end derive a window's on-screen position from its current scale and re-apply locations
 * down a control tree.
 */
using System;
using Zenmelix.Unity.Gui;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using Random = UnityEngine.Random;
using LanvoTra;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Visits every row and column of the grid group and gives each existing child label a new
        /// GUIStyle that copies the group's alignment, font, font size and text color. Rows come
        /// from GetRowSize and columns from GridItemColumn.Length, so a 3-row by 4-column grid
        /// visits 12 cells. Any style previously set on a label is replaced.
        /// </summary>
        private void Process6001_LST_SkillList(BitGridGroup gridgroup)
        {
            int mRow = 0;
            int mRow_Max = gridgroup.GetRowSize();

            int mColumn = 0;
            int mColumn_Max = gridgroup.GridItemColumn.Length;
            for (; mRow < mRow_Max; mRow++)
            {
                BitLabel gridLabel = null;

                // mColumn stays 0, so this inner loop covers every column of each row.
                for (int i = mColumn; i < mColumn_Max; i++)
                {
                    gridLabel = gridgroup.GetChild(mRow, i);
                    // GetChild can return null for an empty cell, and those cells are skipped.
                    if (gridLabel != null)
                    {
                        LanvoTra.SortingData sortData;
                        gridgroup.GetSortData(mRow, 0, out sortData);

                        // Each label gets its own style object, so a later change to one label's
                        // style does not reach the group or other labels. Font size goes through
                        // GlobalConfig.SetFontSize instead of a direct assignment.
                        gridLabel.Style = new GUIStyle();
                        gridLabel.Style.alignment = gridgroup.Style.alignment;
                        gridLabel.Style.font = gridgroup.Style.font;
                        GlobalConfig.SetFontSize(gridLabel.Style, gridgroup.Style.fontSize);
                        gridLabel.Style.normal.textColor = gridgroup.Style.normal.textColor;
                    }
                }
            }
        }

        /// <summary>
        /// Same styling pass as Process6001_LST_SkillList, applied to another grid; the two bodies
        /// match line for line.
        /// </summary>
        private void Process6002_LST_MosList(BitGridGroup gridgroup)
        {
            int mRow = 0;
            int mRow_Max = gridgroup.GetRowSize();

            int mColumn = 0;
            int mColumn_Max = gridgroup.GridItemColumn.Length;
            for (; mRow < mRow_Max; mRow++)
            {
                BitLabel gridLabel = null;

                for (int i = mColumn; i < mColumn_Max; i++)
                {
                    gridLabel = gridgroup.GetChild(mRow, i);
                    if (gridLabel != null)
                    {
                        LanvoTra.SortingData sortData;
                        gridgroup.GetSortData(mRow, 0, out sortData);

                        gridLabel.Style = new GUIStyle();
                        gridLabel.Style.alignment = gridgroup.Style.alignment;
                        gridLabel.Style.font = gridgroup.Style.font;
                        GlobalConfig.SetFontSize(gridLabel.Style, gridgroup.Style.fontSize);
                        gridLabel.Style.normal.textColor = gridgroup.Style.normal.textColor;
                    }
                }
            }
        }

        /// <summary>
        /// Works as a toggle: if the window is not found it is added, otherwise it is deleted.
        /// Update_6009_WIN_CMDSkill_Change runs in both branches and returns on its own if it
        /// cannot find the window.
        /// </summary>
        void Open_6009_WIN_CMDSkill_Change(long CMDEID, long SkillID)
        {
            string strWinName = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/6009_WIN_CMDSkill_Change");
            BitWindow Win_Arena = FindGUIWindow(strWinName);
            if (Win_Arena == null)
            {
                // The window is added without an update here; the Update_6009 call below fills it.
                AddGUIObjectWithoutUpdate(strWinName);
            }
            else
            {
                DeleteGUIObject(Win_Arena);
            }

            if (CSUtils.IsDebug())
            {
                Debug.Log("Open_6009_WIN_CMDSkill_Change " + SkillID);
            }

            Update_6009_WIN_CMDSkill_Change(CMDEID, SkillID);
        }

        /// <summary>
        /// Returns quietly if the window or its skill table is missing. For the commander with
        /// CMDEID it reads the value under key 22119 and looks up MOS_ASK_TYPE for it in the Mos
        /// CSV. It then gets the skill list for that type and fills the table. Finally it refreshes
        /// the title and the change button. If the commander is not found, the window stays as it
        /// was.
        /// </summary>
        void Update_6009_WIN_CMDSkill_Change(long CMDEID, long SkillID)
        {
            string strWinName = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/6009_WIN_CMDSkill_Change");
            BitWindow Win_Arena = FindGUIWindow(strWinName);
            if (Win_Arena == null)
            {
                return;
            }

            BitTextureTable SkillListTable = Win_Arena.GetControlByType<BitTextureTable>("6009_TXT_SkillList");
            if (SkillListTable == null)
            {
                return;
            }

            // 커맨더에 병과id 찾고, skillids 찾아서 한방에 보여주기
            LanvoTra.PlayerData.Commander PlayerHaveCommander = CSPlayer.Instance.GetCommander(CMDEID);
            if (PlayerHaveCommander != null)
            {
                long lPlayerCommanderMosId = (int)PlayerHaveCommander.GetVarValue(22119);
                long lEMosType = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_ASK_TYPE", lPlayerCommanderMosId);
                List<long> MosGetSkillList = CSVDataParser.Instance.GetDicMosGetSkillList(lEMosType);

                //선택된 인덱스 처리 여부 파악을 위한 데이터
                Win_Arena.VarKeyName = CMDEID;
                // VarKeyName holds the commander id and VarkeyValue the skill id, so later code
                // that reads the window can recover both.
                Win_Arena.VarkeyValue = SkillID;
                Update_6009_TXT_SkillList(SkillListTable, MosGetSkillList, CMDEID);
 
                BitLabel title = Win_Arena.GetControlByType<BitLabel>("6009_LBL_Title");
                // The title and change button get a generic content refresh with no parameters.
                UpdateContentsControl(title, null, 0L, 0L);

                BitButton exchangeBtn = Win_Arena.GetControlByType<BitButton>("6009_BTN_Change");
                UpdateContentsControl(exchangeBtn, null, 0L, 0L);
            }
        }

        /// <summary>
        /// Clears the table's data without deleting its controls. It then adds one row per skill
        /// id, with the loop index as the row, and rebuilds once at the end. An empty list gives an
        /// empty table.
        /// </summary>
        void Update_6009_TXT_SkillList(BitTextureTable table, List<long> GetSkillList, long CmdEID)
        {
            table.InitDataWithoutDelete();
            for (int i = 0; i < GetSkillList.Count; i++)
            {
                table.AddData(i, null, GetSkillList[i], SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();
        }

        /// <summary>
        /// Does nothing while the player is in any special state. Otherwise it toggles the window:
        /// a first call creates it and positions the current-win marker, and a second call closes
        /// it.
        /// </summary>
        public void Open_5325_WIN_Compete()
        {
            if (CSPlayer.Instance.PlayerSpecialState != SPECIALSTATE.None)
                return;

            string strWinName = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5325_WIN_Compete");
            BitWindow Win_Arena = FindGUIWindow(strWinName);
            if (Win_Arena == null)
            {
                Win_Arena = AddGUIObject(strWinName);

                Update5325_GRP_CurWin(Win_Arena);
            }
            else
            {
                DeleteGUIObject(Win_Arena);
            }
        }

        /// <summary>
        /// Refreshes only if the window is already open: it runs the general contents update first
        /// and then repositions the marker.
        /// </summary>
        public void Update_5325_WIN_Compete()
        {
            string strWinName = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5325_WIN_Compete");
            BitWindow Win_Arena = FindGUIWindow(strWinName);
            if (Win_Arena != null)
            {
                UpdateContents(Win_Arena);
                Update5325_GRP_CurWin(Win_Arena);
            }
        }

        /// <summary>
        /// Shows the marker group only when player data 21047 is positive, and shifts it right by
        /// (value − 1) slots. A slot is 101 units wide on mobile and 64 elsewhere, scaled through
        /// GetXLength. For example, value 3 on PC gives an X of 2 × GetXLength(64). A value of 0 or
        /// below hides the group.
        /// </summary>
        public void Update5325_GRP_CurWin(BitWindow window)
        {
            if (window != null)
            {
                BitGroup GRP_CurWin = window.GetControlByType<BitGroup>("5325_GRP_CurWin");
                if (GRP_CurWin != null)
                {
                    long CurrentFirstCompete = CSPlayer.Instance.GetPlayerData(0L, 21047L);
                    if (CurrentFirstCompete > 0)
                    {
                        GRP_CurWin.Visible = true;
                        if (GlobalConfig.Instance.IsMobile())
                            GRP_CurWin.ForceSetXPosition(((CurrentFirstCompete - 1) * MainScreenController.GetXLength(101.0f)));
                        else
                            GRP_CurWin.ForceSetXPosition(((CurrentFirstCompete - 1) * MainScreenController.GetXLength(64.0f)));
                    }
                    else
                    {
                        GRP_CurWin.Visible = false;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the sort data of the given cell in the compete list table and returns its par3.
        /// GlobalVar.ErrorValue is returned when the window, the table or the cell's sort data is
        /// missing.
        /// </summary>
        long GetSelectedCompeteListCompe_STTaID(BitWindow window, int row, int column)
        {
            long aValue = GlobalVar.ErrorValue;
            if (window != null)
            {
                LanvoTra.SortingData tSortData;
                BitTextureTable DestTable = window.GetControlByType<BitTextureTable>("5325_TXT_CompeteList");
                if (DestTable != null)
                {
                    if (DestTable.GetSortData(row, column, out tSortData))
                        aValue = tSortData.par3;
                }
            }

            return aValue;
        }

        /// <summary>
        /// Clears the compete table and rebuilds it with CONST_MAX_COMPETE_USERCOUNT rows. Each row
        /// holds the player's value under that index's Compe_TaID key and the index's STTaID enum.
        /// If the player's info is not found, the table is rebuilt empty.
        /// </summary>
        public void Update_5325_TXT_CompeteList(BitTextureTable table)
        {
            table.InitDataWithoutDelete();
            LanvoTra.PlayerData.PlayerInfoManager TPlayerInfoManager = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
            if (TPlayerInfoManager != null)
            {
                for (int nIndex = 0; nIndex < GlobalVar.CONST_MAX_COMPETE_USERCOUNT; nIndex++)
                {
                    // Negative stored values are clamped to 0, so a stored -1 appears as 0.
                    long TaID = System.Math.Max(TPlayerInfoManager.GetPlayerData(0, CSVDataParser.Instance.GetEnum_Compe_TaID(nIndex)), 0);
                    table.AddData(nIndex, null, TaID, CSVDataParser.Instance.GetEnum_Compe_STTaID(nIndex), 0L, 0L, SortingDataType.SDT_Normal, true);
                }
            }

            table.ReMakeTable();
        }

        // 2014.12.26 Update Conquer SeriseVictory List
        public void Update_5325_TXT_SeriesOfVictories(BitTextureTable table)
        {
            // Rows are numbered from 1: row i holds i + 1. If CONST_MAX_COMPETE_RETURNCOUNT were
            // 5, the rows would hold 1 to 5. j only tracks i + 1.
            table.InitDataWithoutDelete();
            for (int i = 0, j = 1; i < GlobalVar.CONST_MAX_COMPETE_RETURNCOUNT; i++)
            {
                table.AddData(i, null, j, SortingDataType.SDT_Normal, true);
                j++;
            }
            table.ReMakeTable();
        }

        // 사용자 가이드 창
        public void Open_5326_WIN_Advice()
        {
            // Opens the guide window only if it is not already open; unlike the compete window, a
            // second call does not close it. The two move buttons are set opposite to each other
            // around main building level 10. Below 10, MoveCmd gets false and MoveSkill gets true;
            // from 10 up, the values swap. When the level read for StoreBuildingID is below 9,
            // both the strengthen label and its button get false.
            string strWinName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5326_WIN_Advice");

            BitWindow Win_Guide = FindGUIWindow(strWinName);
            if (Win_Guide == null)
            {
                Win_Guide = AddGUIObject(strWinName);
                long mainBuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);

                long mainBuildingStrengthenLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.StoreBuildingID);
                if (mainBuildingLv < 10)
                {
                    Win_Guide.SetHidableControl<BitButton>("5326_BTN_MoveCmd", false);
                    Win_Guide.SetHidableControl<BitButton>("5326_BTN_MoveSkill", true);
                }
                else
                {
                    Win_Guide.SetHidableControl<BitButton>("5326_BTN_MoveSkill", false);
                    Win_Guide.SetHidableControl<BitButton>("5326_BTN_MoveCmd", true);
                }

                if (mainBuildingStrengthenLv < 9)
                {
                    Win_Guide.SetHidableControl<BitLabel>("5326_LBL_Strengthen", false);
                    Win_Guide.SetHidableControl<BitButton>("5326_BTN_MoveStrengthen", false);
                }
            }
        }

        /// <summary>
        /// Records a hovered control so ClearSGButton can later move it out. No duplicate check is
        /// made, so the same control can be listed more than once.
        /// </summary>
        private void AddSGButton(BitControl ctl)
        {
            SGButtonList.Add(ctl);
        }

        /// <summary>
        /// Calls MoveOut on each listed control that is non-null and has an SGButtonAction, then
        /// empties the list. A control listed twice gets MoveOut twice.
        /// </summary>
        public void ClearSGButton()
        {
            int Count = SGButtonList.Count;
            for (int i = 0; i < Count; i++)
            {
                BitControl bitControl = SGButtonList[i];
                if (bitControl != null)
                {
                    SGButtonAction SGcomponent = bitControl.GetComponent<SGButtonAction>();
                    if (SGcomponent != null)
                    {
                        SGcomponent.MoveOut();
                    }
                }
            }

            SGButtonList.Clear();
        }

        /// <summary>
        /// Handles a hover in a fixed order: a debug log for windows, the GM phase update, the
        /// description tip, and box-specific handling. Buttons then get their hover animation and
        /// name-specific behaviour, and animated buttons get their hover animation. The generic
        /// tooltip comes last. Several name-specific branches return early, which also skips the
        /// generic tooltip.
        /// </summary>
        protected void ControlMouseOver(BitControl source, ClickEventArgs e)
        {
            {
                if (source is BitWindow)
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("윈도우 ControlMouseOver " + source.name + "content.text  " + source.Content.text);
                }
                if (CSPlayer.Instance.IsGM())
                {
                    // GM accounts only; the matching call with false runs in ControlMouseOut.
                    Update_WIN_PhaseEx(source.name, true);
                }

                On_Update5131_TLT_DescriptionTip(source);
                if (source is BitBox)
                {
                    CheckToolTipBoxSpecialProcessMouseOver(source as BitBox);
                }

                // Name-specific branches are tested in else-if order, so only the first matching
                // one runs.
                if (source is BitButton)
                {
                    if (source.Enabled)
                    {
                        SGButtonAction SGcomponent = source.GetComponent<SGButtonAction>();
                        if (SGcomponent != null)
                        {
                            SGcomponent.MoveHover();
                            AddSGButton(source);
                        }
                    }

                    // Matches any name containing this text and writes the building menu
                    // explanation into the window's explanation label.
                    if (source.name.Contains("5129_BTN_Unsettled"))
                    {
                        BitButton targetBtn = source as BitButton;
                        BitWindow Win_Building = GetWindow(source);
                        if (Win_Building != null)
                        {
                            BitLabel LBL_Explanation = Win_Building.GetControlByType<BitLabel>("5129_LBL_Explanation");
                            long BuildingID = targetBtn.IntPar1;
                            long LevelOrder = targetBtn.IntPar2;
                            // For the main building below level 50, unless IsRestricBldLv reports
                            // a restriction, the label gets string 3900118 and the method returns
                            // without any tooltip. For example, MainLV 30 with no restriction ends
                            // here.
                            if (BuildingID == GlobalVar.MainBuildingID)
                            {
                                long MainLV = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                                if (MainLV < 50)
                                {
                                    // PC, 모바일 예외구간
                                    bool bRest = IsRestricBldLv(MainLV, BuildingID);
                                    if ((!bRest))
                                    {
                                        // 50미만 스트링 바꿔 넣고
                                        LBL_Explanation.Text = StringManager.Instance.GetString_KR(3900118);
                                        return;
                                    }
                                }
                            }

                            // An enabled button shows the text from column BLD_MENU_EXP_<IntPar2>
                            // (IntPar2 = 2 reads BLD_MENU_EXP_2). A disabled button shows the
                            // required level from BLD_MENU_REQ_<IntPar2> followed by string
                            // 3900343. If that level is 0 or less, the label is left unchanged.
                            if (source.Enabled)
                            {
                                LBL_Explanation.Text = CSVDataParser.Instance.GetKoreanName("BldBase", "BLD_MENU_EXP_" + LevelOrder, BuildingID);
                            }
                            else
                            {
                                long NecessityBuildingLV = CSVDataParser.Instance.GetCSVIntData("BldBase", "BLD_MENU_REQ_" + LevelOrder, BuildingID);
                                if (NecessityBuildingLV > 0)
                                {
                                    LBL_Explanation.Text = NecessityBuildingLV.ToString() + StringManager.Instance.GetString_KR(3900343);
                                }
                            }
                        }
                    }
                    else if (source.name.Contains("5366_BTN_BuildUp"))
                    {
                        // Only an enabled button changes the strengthen window's description, and
                        // only if that window is open. ControlMouseOut puts back a random text.
                        if (source.Enabled)
                        {
                            string strWindowPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
                            BitWindow buildupWindow = FindGUIWindow(strWindowPath);
                            if (buildupWindow != null)
                            {
                                BitLabel lBsGear_Chat = buildupWindow.GetControlByType<BitLabel>("5366_LBL_OptionDesc");
                                lBsGear_Chat.Text = StringManager.Instance.GetString_KR(3900382);
                            }
                        }
                    }
                    else if (source.name.Contains("692_BTN_Act_") || source.name.Contains("692_BTN_Skill_") || source.name.Contains("693_BTN_Act_") || source.name.Contains("693_BTN_Skill_"))
                    {
                        // Skill buttons of the 692 and 693 windows are handed to MouseOnSkillBtn.
                        // The return skips the animated-button step and the generic tooltip.
                        MouseOnSkillBtn(source as BitButton);
                        return;
                    }
                    else if (source.name == "5106_BTN_Event")
                    {
                        // The event tooltip appears only from main building level 6. Its size is
                        // 120 by 64 units, scaled to the screen.
                        long MainLV = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                        if (MainLV >= 6)
                        {
                            string tooltipPath = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5335_TLT_EventInfo");
                            float width = MainScreenController.GetXLength(120f);
                            float height = MainScreenController.GetYLength(64f);
                            AddTooltip(source, tooltipPath, source.VarKeyName, source.VarkeyValue, (long)width, (long)height);
                        }
                    }
                    else if (source.name == "6003_BTN_Reward")
                    {
                        string strTooltipPath = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo");
                        AddTooltip(source, strTooltipPath, source.VarKeyName, source.VarkeyValue, 20, 10, false);
                    }
                    else if (source.name == "5516_BTN_Reward")
                    {
                        // The current resolution id is passed as both the key name and the key
                        // value of the tooltip.
                        int ResolID = GetCurrentResolID(GetWindow(source));
                        string strTooltipPath = UIPathInfo.Instance.GetGUIPath("CompulsoryGUI/TooltipUI/6018_TLT_ResolutionReward");
                        AddTooltip(source, strTooltipPath, ResolID, ResolID, 20, 10, false);
                    }
                }

                if (source is BitAniButton)
                {
                    if (source.Enabled)
                    {
                        SGButtonAction SGcomponent = source.GetComponent<SGButtonAction>();
                        if (SGcomponent != null)
                        {
                            SGcomponent.MoveHover();
                            AddSGButton(source);
                        }
                    }
                }

                // 일반적인 툴팁 처리 
                if (!(source is BitGridGroup || source is BitTextureTable))
                {
                    // A control whose grandparent is a texture table gets no tooltip unless its
                    // VarkeyValue is positive, so an empty table cell holding 0 returns here.
                    if (source.Parent != null && source.Parent.Parent != null)
                    {
                        if (source.Parent.Parent is BitTextureTable && source.VarkeyValue <= 0)
                        {
                            return;
                        }
                    }
                    // Draw textures never get the generic tooltip.
                    if (source is BitDrawTexture)
                    {
                        return;
                    }

                    // ParentWindow is read only while a message dialog is open, because && stops
                    // at the first false operand.
                    if ((MsgSystem.Instance.IsMSGDialogOpend) && source.ParentWindow.FormMode == GUIFormMode.PassThrough)
                    {
                        // MsgSys 메시지 에디터 박스 예외 처리
                        // GUIOption.UpdateChildrenTooltipMode = 0 이 지원되지 않음.
                        ProcessTooltip(source);
                    }
                    else
                    {
                        ProcessTooltip(source);
                    }
                }
            }
        }

        /// <summary>
        /// Undoes what ControlMouseOver set up: GM phase, tooltip, box handling, hover animation,
        /// explanation texts and skill previews.
        /// </summary>
        protected void ControlMouseOut(BitControl source, ClickEventArgs e)
        {
            // The right-click flag is reset before the null check, so any mouse-out ends
            // right-click state even without a source.
            if (Instance.IsRightClicking)
            {
                Instance.IsRightClicking = false;

                if (source != null)
                {
                    source.StopRightClicking();
                }
            }

            if (source == null)
            {
                return;
            }
            if (CSPlayer.Instance.IsGM())
            {
                Update_WIN_PhaseEx(source.name, false);
            }

            // The tooltip window is deleted only for boxes, labels, windows, buttons and toggles.
            // Grid groups, texture tables and draw textures are excluded first.
            if (!(source is BitGridGroup || source is BitTextureTable || source is BitDrawTexture))
            {
                if (source is BitBox || source is BitLabel || source is BitWindow || source is BitButton || source is BitToggle)
                {
                    DeleteTooltipGUI(GetWindow(source));
                }
            }

            if (source is BitBox)
            {
                CheckBoxSpecialProcessMouseOut(source as BitBox);
            }

            if (source is BitButton)
            {
                SGButtonAction SGcomponent = source.GetComponent<SGButtonAction>();
                if (SGcomponent != null)
                {
                    SGcomponent.MoveOut();
                }
                // Restores the default explanation: GetStrNumber5129_LBL_Explanation picks a
                // string number from the selected building id and its current level.
                if (source.name == "5129_BTN_Unsettled")
                {
                    string strWindowPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building");
                    BitWindow Win_Building = FindGUIWindow(strWindowPath);
                    if (Win_Building != null)
                    {
                        BitButton targetBtn = source as BitButton;
                        long selectedBuildingID = targetBtn.IntPar1;
                        long Building_LV = CSPlayer.Instance.GetBuildingLV(selectedBuildingID);
                        int ExplanationNum = GetStrNumber5129_LBL_Explanation(selectedBuildingID, Building_LV);
                        BitLabel LBL_Explanation = Win_Building.GetControlByType<BitLabel>("5129_LBL_Explanation");
                        LBL_Explanation.Text = StringManager.Instance.GetString_KR(ExplanationNum);
                    }
                }
                else if (source.name == "5366_BTN_BuildUp")
                {
                    string strWindowPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
                    BitWindow buildupWindow = FindGUIWindow(strWindowPath);
                    if (buildupWindow != null)
                    {
                        // Random.Range with int arguments excludes the upper bound, so the text is
                        // string 3900380 or 3900381.
                        int strNumber = 3900380;
                        strNumber += Random.Range(0, 2);
                        BitLabel lBsGear_Chat = buildupWindow.GetControlByType<BitLabel>("5366_LBL_OptionDesc");
                        lBsGear_Chat.Text = StringManager.Instance.GetString_KR(strNumber);
                    }
                }
                else if (source.name.Contains("692_BTN_Act_") || source.name.Contains("692_BTN_Skill_") || source.name.Contains("693_BTN_Act_") || source.name.Contains("693_BTN_Skill_"))
                {
                    // Returning here skips the animated-button step below.
                    MouseOutSkillBtn(source as BitButton);
                    return;
                }
            }

            if (source is BitAniButton)
            {
                SGButtonAction SGcomponent = source.GetComponent<SGButtonAction>();
                if (SGcomponent != null)
                {
                    SGcomponent.MoveOut();
                }
            }
        }

        /// <summary>
        /// Takes the skill id from the button's VarkeyValue. A zero id opens no tooltip and only
        /// logs in debug builds, but the preview calls at the end still run. If the skill tooltip
        /// is already open, the method returns at once and skips those previews as well.
        /// </summary>
        void MouseOnSkillBtn(BitButton skillbtn)
        {
            long skillid = skillbtn.VarkeyValue;
            long enemyid = CSBattleObjectMgr.Instance.CurEnemyID;
            long attackerid = CSBattleObjectMgr.Instance.CurAttackerID;

            if (skillid != 0)
            {
                string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TooltipUI/TLT_TBattle_SkillDetail");
                BitWindow wintooltip = FindGUIWindow(path);
                if (wintooltip != null)
                {
                    return;
                }
                // The reserved tooltip is attached to the button's parent window and carries the
                // skill id.
                wintooltip = ReserveAddTooltipGUI(skillbtn.ParentWindow, path, 0, 2300L, skillid);
                GameObject go = GetRootGameObject(wintooltip);
                if (go == null)
                {
                    return;
                }

                // Battle Field 상의 Skill Tooptip은 버튼의 width 를 계산하여, X 좌표에 넣어주도록 함.
                long skillTooltipOnBattleFieldPosition_X = (long)(skillbtn.Size.Width) + (int)MainScreenController.GetXLength(10f);

                // The tooltip's X offset is the button width plus 10 scaled units. For example, a
                // width of 80 with GetXLength(10) = 10 gives 90.
                wintooltip.Visible = true;
                // A new positioning component is added to the tooltip's root object. The component
                // is fixed in place, and the tooltip form is drawn at the top depth.
                CSSkillTooltipOnBattleField tooltip = (CSSkillTooltipOnBattleField)go.AddComponent(typeof(CSSkillTooltipOnBattleField));
                tooltip.Init(skillTooltipOnBattleFieldPosition_X, 0, skillbtn.AbsoluteLocation);
                tooltip.IsFixedPosition = true;
                BitForm form = (BitForm)go.GetComponent(typeof(BitForm));
                form.FormDepth = GUIDepth.MostTop;

                BitLabel title = wintooltip.GetControlByType<BitLabel>("3010_LBL_Head");
                BitLabel context = wintooltip.GetControlByType<BitLabel>("3010_LBL_Desc");

                // The title is built as a color tag, the range label with ASK_MAX_DIST, and the
                // GetASK_USE_BACTStr text. It ends with " / " and the AP label with ASK_REQ_AP.
                // The body text is then set according to the button state.
                if (context != null && title != null)
                {
                    title.Text = "{C 53A616FF}" + StringManager.Instance.GetString_KR(3900395) + " : " + CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_MAX_DIST", skillid).ToString();
                    title.Text = title.Text + " " + GetASK_USE_BACTStr(skillid);

                    long askUseAPValue = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_REQ_AP", skillid);
                    title.Text = title.Text + " / " + StringManager.Instance.GetString_KR(3900476) + askUseAPValue.ToString();
                    if (!skillbtn.Enabled)  // 버튼이 Disable 일때는 텍스트 표시
                    {
                        context.Style.normal.textColor = CSColors.DarkPinkColor;
                        // VarKeyName picks the reason for a disabled button. For value 2, the text
                        // also depends on whether ASK_REQ_RAIN equals 2. Any other value leaves
                        // the text unchanged, but the pink color still applies.
                        if (skillbtn.VarKeyName == 1)
                        {
                            context.Text = StringManager.Instance.GetString_KR(3900390);
                        }
                        else if (skillbtn.VarKeyName == 2)
                        {
                            long skillAskReqRainValue = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_REQ_RAIN", skillid);
                            if (skillAskReqRainValue == 2L)
                                context.Text = StringManager.Instance.GetString_KR(3900549);
                            else
                                context.Text = StringManager.Instance.GetString_KR(3900389);
                        }
                        else if (skillbtn.VarKeyName == 3)
                        {
                            context.Text = StringManager.Instance.GetString_KR(3900873);
                        }
                    }
                    else
                    {
                        string skillname = GetSkillName(attackerid, skillid);
                        context.Text = skillname;
                    }

                    // The description is resized to its measured text, plus 64 units of width.
                    float tWidth, tHeight;
                    StringManager.Instance.GetParsingStrLength(context.Text, context, out tWidth, out tHeight);
                    context.ForceSetSize(tWidth + 64f, tHeight);

                    // Puts the tooltip above the button by its text height. Act buttons sit
                    // directly above, and other buttons 30 scaled units lower. For example, window
                    // y 500, button y 20 and text height 40 give 480 for an Act button. If the
                    // button has no window, the tooltip keeps its own y.
                    float yPos = wintooltip.Position.y;
                    BitWindow window = GetWindow(skillbtn);
                    if (window != null)
                    {
                        if (skillbtn.name.Contains("BTN_Act"))
                            yPos = window.Position.y + skillbtn.Position.y - tHeight;
                        else
                            yPos = window.Position.y + skillbtn.Position.y - tHeight + MainScreenController.GetYLength(30.0f);
                    }

                    // The tooltip keeps its x and width. Its height becomes the text height plus
                    // the description's y offset.
                    Rect backgroundRect = new Rect(wintooltip.Position.x, yPos, wintooltip.Position.width, tHeight + context.Position.y);
                    wintooltip.ForceSetPosition(backgroundRect);
                }
            }
            else
            {
                if (CSUtils.IsDebug())
                    Debug.Log("툴팁 오픈 못함 스킬아이디: " + skillid);
            }
            // The splash preview runs only for enabled buttons, matching MouseOutSkillBtn, which
            // clears it only for enabled buttons. The bact preview and the skill name UI run in
            // every case, even when skillid is 0.
            if(skillbtn.Enabled)
                CSBattleObjectMgr.Instance.OnSplashSkill(attackerid, enemyid, skillid);
            CSBattleObjectMgr.Instance.ShowPreBact(skillid, CSBattleObjectMgr.Instance.CurAttackerID);
            CSBattleObjectMgr.Instance.ShowSkillNameUI(CSBattleObjectMgr.Instance.CurAttackerID, skillid);
        }

        /// <summary>
        /// Always clears the battle-field skill tooltip. The skill list is cleared, except for the
        /// current enemy, only when the button is enabled, which mirrors the splash shown on hover.
        /// </summary>
        void MouseOutSkillBtn(BitButton skillbtn)
        {
            long enemyid = CSBattleObjectMgr.Instance.CurEnemyID;
            CSBattleObjectMgr.Instance.ClearSkillTooltipOnBattleField();
            if (skillbtn.Enabled)
                CSBattleObjectMgr.Instance.ClearSkillListExcept(enemyid);
        }


        /// <summary>
        /// Places the window at the point from GetLeftPoint, then scales its size, so a width of
        /// 400 at scale 0.5 becomes 200. GetLeftPoint must run first because it reads the unscaled
        /// size.
        /// </summary>
        private void UpdateWindowPosition(BitWindow window)
        {
            float x, y;
            GetLeftPoint(window, out x, out y);

            window.Set_Location(x, y);
            window.Set_Size(window.Size.Width * window.XCurrentScale, window.Size.Height * window.YCurrentScale);
        }


        /// <summary>
        /// HUD클릭으로 인해 미니멈 상태에서 원래 상태로 돌아갈때, 위치와 크기 정보를 갱신시킴
        /// </summary>
        /// <param name="window"></param>
        private void GotoInitSizeAndPosition(BitWindow window)
        {
            // Both scales are reset to 1, so a later GetLeftPoint adds no offset.
            window.XCurrentScale = 1f;
            window.YCurrentScale = 1f;
            window.Location = window.InitLocation;
            window.Size = window.InitSize;
        }

        /// <summary>
        /// For a scale other than 1, adds size × (1 − scale) to each axis, so the shrunken window
        /// keeps its right and bottom edges in place. For example, width 400, scale 0.5, Location.X
        /// 100 and ViewRect.x 0 give 300; 300 + 200 = 500, the same right edge as 100 + 400. Only
        /// the X axis adds ViewRect.x.
        /// </summary>
        public void GetLeftPoint(BitWindow control, out float posX, out float posY)
        {
            float x = 0.0f;
            float y = 0.0f;
            if (control.XCurrentScale != 1.0f)
            {
                x = control.Size.Width * (1.0f - control.XCurrentScale);
            }

            if (control.YCurrentScale != 1.0f)
            {
                y = control.Size.Height * (1.0f - control.YCurrentScale);
            }

            posX = MainScreenController.Instance.ViewRect.x + control.Location.X + x;
            posY = control.Location.Y + y;
        }

        /// <summary>
        /// Walks the control tree recursively and assigns each control's Location and Size to
        /// themselves, which runs their property setters again. Children without a BitControl
        /// component are skipped along with their subtrees; only BitContainerControl children are
        /// descended into.
        /// </summary>
        private static void UpdatePosition(BitContainerControl ctl)
        {
            // Unity's bool conversion is false for a null or destroyed object, and in that case
            // the container's own setters are not re-run.
            if ((bool)ctl)
            {
                ctl.Location = ctl.Location;
                ctl.Size = ctl.Size;
            }
            for (int i = 0, count = ctl.transform.childCount; i < count; i++)
            {
                Transform child = ctl.transform.GetChild(i);
                var k = (BitControl)child.GetComponent(typeof(BitControl));
                if (k != null)
                {
                    // 자식컴포넌트의 컨테이너도 업데이트 시킨다
                    if (k is BitContainerControl)
                    {
                        UpdatePosition(k as BitContainerControl);
                    }
                    else
                    {
                        k.Location = k.Location;
                        k.Size = k.Size;
                    }
                }
            }
        }
    }
}
