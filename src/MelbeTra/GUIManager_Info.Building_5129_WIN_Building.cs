/*
 * Runs the building-info window and two smaller windows, all found or created by their GUI path
 * through FindGUIWindow. Opening or refreshing the building window for one building ID fills it in
 * this order: requirement labels, shared contents, the promotion check (cost colours, property
 * text, build time, explanation text), the menu buttons, the window parameter and quest
 * highlights. Per-building figures come from CSVDataParser tables keyed by building ID or level;
 * live levels and resources come from CSPlayer. The collection window turns its levy, vassal tax,
 * stipend and forced-levy buttons on or off from player data values, and the one-on-one window
 * opens or closes as a toggle.
 */
using System;
using System.Collections.Generic;
using LanvoTra;
using System.Security.Cryptography;
using UnityEngine;

namespace MelbeTra
{
    public partial class GUIManager
    {

        /// <summary>
        /// Opens the building window, or reuses it if it is already open, then refreshes it for
        /// buildingID. Opening a different building while the window is up reuses the same window
        /// and only replaces its contents.
        /// </summary>
        public void Open_5129_WIN_Building(long buildingID)
        {
            string filePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building");
            BitWindow window = FindGUIWindow(filePath);
            if (window == null)
            {
                window = AddGUIObjectWithoutUpdate(filePath);
                // The upgrade-request flag is reset only when a new window is created, so a
                // refresh of a window that is already open keeps its current value.
                IsRequestUpgradeBLD = false;
            }
            // Runs on both paths, so calling Open again works as a full refresh.
            Update_5129_WIN_Building(window ,buildingID);
        }

        /// <summary>
        /// Central refresh for the building window, shared by Open and the public Update overload.
        /// It returns early when the window is not open.
        /// </summary>
        private void Update_5129_WIN_Building(BitWindow window, long buildingID)
        {
            if( window == null )
            {
                return;
            }
            //건설/승진
            window.SetVisibleControl<BitButton>("5129_BTN_PromotionMax", true);

            // The silver and iron labels take the font size of the silver contents label, so the
            // cost figures display at one size.
            BitLabel lbl_5129_LBL_ReqSilver = window.GetControlByType<BitLabel>("5129_LBL_ReqSilver");
            BitLabel lbl_5129_LBL_ReqIron = window.GetControlByType<BitLabel>("5129_LBL_ReqIron");
            BitLabel lbl_5129_LBL_ReqSilverConts = window.GetControlByType<BitLabel>("5129_LBL_ReqSilverConts");
            // The style copy runs only when all three labels exist. If any one is missing, none of
            // them is restyled and the refresh carries on.
            if (lbl_5129_LBL_ReqSilver != null && lbl_5129_LBL_ReqIron != null && lbl_5129_LBL_ReqSilverConts != null)
            {
                lbl_5129_LBL_ReqSilver.Style.imagePosition = ImagePosition.TextOnly;
                lbl_5129_LBL_ReqSilver.Style.fontSize = lbl_5129_LBL_ReqSilverConts.Style.fontSize;

                lbl_5129_LBL_ReqIron.Style.imagePosition = ImagePosition.TextOnly;
                lbl_5129_LBL_ReqIron.Style.fontSize = lbl_5129_LBL_ReqSilverConts.Style.fontSize;
            }    


            // CheckPromotionButton runs after UpdateContents, so its cost colours, property text
            // and button states are written over whatever the generic content pass set on the same
            // controls.
            UpdateContents(window, 22502L, buildingID);
            CheckPromotionButton(window, buildingID);
            CheckBuildingMenuButton(window, buildingID);
            // Stores the building ID on the window so that later handlers working from the window
            // alone know which building it shows.
            window.Param.Set(buildingID);

            // Quest highlighting runs last, after the promotion and menu buttons have their text
            // and enabled state.
            CheckQuest_5129_WIN_Building(window, buildingID);
        }

        //퀘스트 리퀘스트 전용
        public void Update_5129_WIN_Building(long buildingID)
        {
            // Looks the window up by the same path Open uses. If it is not open, the lookup
            // returns null and the private overload returns without doing anything.
            string filePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building");
            this.Update_5129_WIN_Building(FindGUIWindow(filePath), buildingID);
        }

        public void Close_5802_WIN_MOSSpecial()
        {
            this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5802_WIN_MOSSpecial"), 0f);
        }

        public void Close_6010_WIN_FormSpecial()
        {
            this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/6010_WIN_FormSpecial"), 0f);
        }

        public void Close_5801_WIN_LotteryMission()
        {
            this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5801_WIN_LotteryMission"), 0f);
        }


        /// <summary>
        /// Arrow buttons are cleared before the window is deleted, so quest arrows pointing into it
        /// do not stay behind.
        /// </summary>
        public void Close_5129_WIN_Building()
        {     
            CSSceneController.Instance.ClearArrowBtns();
            this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building"), 0f);
        }

        /// <summary>
        /// Clears any existing arrow buttons, then adds highlights based on the building's base
        /// file name. The main-building check after the name chain is separate, so a main building
        /// can receive a highlight from both parts.
        /// </summary>
        private void CheckQuest_5129_WIN_Building(BitWindow window, long buildID)
        {
            CSSceneController.Instance.ClearArrowBtns();
            // The BLD_BASE_INFO_FILENAME column decides the branch. A name not listed here adds no
            // highlight from this chain.
            string buildingName = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_FILENAME", buildID);
            if (buildingName == "BldPrivateHouse")
            {
                this.OnHighLightWindowInBtn(window, "5129_BTN_Promotion", 6L);
            }
            else if (buildingName == "BldTrainingGround")
            {
                // The two quest checks are not exclusive. When both quests are in progress, both
                // highlight calls run on the same promotion button.
                if (CSPlayer.Instance.GetPlayerInfo(0L).IsHavingQuestIng(7L))
                {
                    this.OnHighLightWindowInBtn(window, "5129_BTN_Promotion", 7L);
                }

                if (CSPlayer.Instance.GetPlayerInfo(0L).IsHavingQuestIng(23L))
                {
                    this.OnHighLightWindowInBtn(window, "5129_BTN_Promotion", 23L);
                }

                // This level is read from GlobalVar.TrainingBuildingID rather than from buildID,
                // so the menu-button highlight depends on that fixed building's level.
                long BuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.TrainingBuildingID);
                if (BuildingLv >= 11L)
                {
                    this.OnHighLightWindowInBtn(window, "5129_BTN_Unsettled2", 162L);
                }
            }
            else if (buildingName == "BldShop")
            {
                this.OnHighLightWindowInBtn(window, "5129_BTN_Promotion", 11L);
            }
            else if (buildingName == "BldBarracks")
            {
                this.OnHighLightWindowInBtn(window, "5129_BTN_Unsettled1", 32L);
            }
            else if (buildingName == "BldTavern")
            {
                this.OnHighLightWindowInBtn(window, "5129_BTN_Unsettled1", 28L);
            }
            else if (buildingName == "BldCastle")
            {
                this.OnHighLightWindowInBtn(window, "5129_BTN_Unsettled2", 31L);
            }

            if (buildID == GlobalVar.MainBuildingID)
            {
                long mainBuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                // Applies only while the main building is at level 9 or lower, and only when
                // CSPlayer reports that it can level up from its current level.
                if (mainBuildingLv <= 9L)
                {
                    if (CSPlayer.Instance.IsCanMainBuildingLevelUP(mainBuildingLv))
                    {
                        long QuestID = GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW;
                        // Highlights by window path and control name instead of through the window
                        // object used above, and passes the tutorial quest ID constant.
                        this.HighLightControl<BitButton>(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building"), "5129_BTN_Promotion", QuestID);
                    }
                }
            }
        }

        /// <summary>
        /// Sets up one menu button per menu slot for the building: its caption, its enabled state,
        /// and parameters the click handler can read. Slots whose menu ID is "-" are disabled.
        /// </summary>
        public void CheckBuildingMenuButton(BitWindow window, long BuildingID)
        {
            long MainBuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);

            // Walks each slot index from MENU_ONE up to, but not including, MENU_END. Index i
            // selects both the column suffix in BldBase and the button name suffix.
            for (int i = (int)GlobalVar.BuildingMenu.MENU_ONE; i < (int)GlobalVar.BuildingMenu.MENU_END; i++)
            {
                string BuildMenuID = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_MENU_ID_" + i.ToString(), BuildingID);
                BitButton BuildingBTN = window.GetControlByType<BitButton>("5129_BTN_Unsettled" + i.ToString());
                // IntPar1 is set before the menu-ID check, so even a disabled slot carries the
                // current building ID.
                BuildingBTN.IntPar1 = BuildingID;

                // "-" in BLD_MENU_ID_i marks an empty slot. Only filled slots get a caption, a
                // level check and IntPar2/StrPar1, so an empty slot keeps whatever text and
                // parameters it already had.
                if (BuildMenuID != "-")
                {
                    long requireBuildingLv = CSVDataParser.Instance.GetCSVIntData(
                        "BldBase",
                        "BLD_MENU_REQ_" + i.ToString(),
                        BuildingID);
                    long currentBuildingLv = CSPlayer.Instance.GetBuildingLV(BuildingID);

                    string BuildMenuName = CSVDataParser.Instance.GetKoreanName(
                        "BldBase",
                        "BLD_MENU_" + i.ToString(),
                        BuildingID);

                    BuildingBTN.Text = BuildMenuName;

                    // For these building/slot pairs (store slots one and three, training slot
                    // three, tavern slot two), the unlock level is compared against the main
                    // building's level instead of the building's own. For example, a store at
                    // level 3 with the main building at level 12 unlocks a slot that needs level
                    // 10.
                    if ( i == (long)GlobalVar.BuildingMenu.MENU_ONE && BuildingID == GlobalVar.StoreBuildingID)
                    {
                        currentBuildingLv = MainBuildingLv;
                    }

                    if ((long)i == (long)GlobalVar.BuildingMenu.MENU_THREE && BuildingID == GlobalVar.StoreBuildingID)
                    {
                        currentBuildingLv = MainBuildingLv;
                    }

                    if ((long)i == (long)GlobalVar.BuildingMenu.MENU_THREE && BuildingID == GlobalVar.TrainingBuildingID)
                    {
                        currentBuildingLv = MainBuildingLv;
                    }

                    if ((long)i == (long)GlobalVar.BuildingMenu.MENU_TWO && BuildingID == GlobalVar.TavernBuildingID)
                    {
                        currentBuildingLv = MainBuildingLv;
                    }

                    // A menu unlocks when the compared level is at least BLD_MENU_REQ_i. With a
                    // requirement of 5, level 5 enables the button and level 4 disables it.
                    if (currentBuildingLv >= requireBuildingLv)
                    {
                        if (BuildMenuID == "CASTLE_HALIDOM")
                        {
                            // CASTLE_HALIDOM has an extra gate: the player's country ID is mapped
                            // to a flag ID, and one flag value keeps the button disabled even when
                            // the level is high enough.
                            long countryID = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21069L);
                            long flagID = this.GetCountryIDtoCountryFlagID(countryID);
                            if (flagID == 4L)
                            {
                                BuildingBTN.Enabled = false;
                            }
                            else
                            {
                                BuildingBTN.Enabled = true;
                            }
                        }
                        else
                        {
                            BuildingBTN.Enabled = true;
                        }
                    }
                    else
                    {
                        BuildingBTN.Enabled = false;
                    }

                    // IntPar2 holds the slot index and StrPar1 the menu ID, so the click handler
                    // can tell which menu was chosen.
                    BuildingBTN.IntPar2 = i;
                    BuildingBTN.StrPar1 = BuildMenuID;
                }
                else
                {
                    BuildingBTN.Enabled = false;
                }
            }
        }

        /// <summary>
        /// 건물명 
        /// 레벨
        /// 효과 BUILD_BASE
        /// 필요조건
        /// 건설시간 갱신
        /// </summary>
        private void UpdateBuildingComent(BitWindow window, string BuildName, long buildingID, long buildLevel)
        {
            // Fills the current/next property labels, the extra text and the build time for the
            // building whose base file name is BuildName. Each branch picks a caption, formats the
            // values for buildLevel and buildLevel + 1, and names the CSV column that holds the
            // build time.
            BitLabel CurProperty = window.GetControlByType<BitLabel>("5129_LBL_CurrentProperty");
            BitLabel CurPropertyConts = window.GetControlByType<BitLabel>("5129_LBL_CurrentPropertyConts");
            BitLabel NextProperty = window.GetControlByType<BitLabel>("5129_LBL_NextProperty");
            BitLabel NextPropertyConts = window.GetControlByType<BitLabel>("5129_LBL_NextPropertyConts");
            BitLabel NextAddProperty = window.GetControlByType<BitLabel>("5129_LBL_NextAddProperty");
            BitLabel BuildTimeConts = window.GetControlByType<BitLabel>("5129_LBL_BuildTimeConts");
            BitLabel curSpecialProperty= window.GetControlByType<BitLabel>("5129_LBL_CurSpecialProperty");

            BitGroup specialPropertyGroup = window.GetControlByType<BitGroup>("5129_GRP_SpecialProperty");
            


            // These defaults cover building names not handled below. BuildTime holds a column
            // name, not a time.
            string CurPropertyText = string.Empty;
            string CurPropertyContsText = string.Empty;
            string NextPropertyContsText = string.Empty;
            string BuildTime = string.Empty;
            string BuildAddText = string.Empty;

            // The special-property group starts hidden and is shown again only by the training
            // ground and tavern branches below their level limits.
            specialPropertyGroup.Visible = false;

            // For the castle, the displayed value is simply the level: level 7 shows 7 now and 8
            // next.
            if (BuildName == "BldCastle")
            {
                CurPropertyText = LanvoTra.StringManager.Instance.GetString_KR(3900321);
                CurPropertyContsText = buildLevel.ToString();
                NextPropertyContsText = (buildLevel + 1L).ToString();
                BuildTime = "BLD_CAST_GET_TIME";
            }
            else if (BuildName == "BldShop")
            {
                CurPropertyText = LanvoTra.StringManager.Instance.GetString_KR(3900322);

                CurPropertyContsText = buildLevel.ToString();
                NextPropertyContsText = (buildLevel + 1L).ToString();
                BuildTime = "BLD_SHOP_GET_TIME";

                // The extra line appears only when the next level is exactly 21. On Japanese
                // configurations it needs the COMBAT_JP server mode too. NextAddProperty is
                // assigned only in some branches and is never cleared here, so in other cases it
                // keeps its earlier text.
                if (buildLevel + 1L == 21L)
                {
                    if (GlobalConfig.Instance.IsJapan() == true)
                    {
                        if (GlobalConfig.Instance.ServerMode == ServerMode.COMBAT_JP)
                        {
                            NextAddProperty.Text = LanvoTra.StringManager.Instance.GetString_KR(3900563);
                        }
                    }
                    else
                    {
                        NextAddProperty.Text = LanvoTra.StringManager.Instance.GetString_KR(3900563);
                    }
                }
            }
            else if (BuildName == "BldTrainingGround")
            {
                // Experience values are read for the current and next level and formatted with the
                // currency formatter, which is used here for thousands-style display.
                long currentDefaultExp = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_TRAG_EXP_NORMAL", buildLevel);
                long nextDefaultExp = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_TRAG_EXP_NORMAL", buildLevel + 1L);

                CurPropertyText = LanvoTra.StringManager.Instance.GetString_KR(3900323);
                CurPropertyContsText = CSUtils.Instance.GetString_Currency(currentDefaultExp);
                NextPropertyContsText = CSUtils.Instance.GetString_Currency(nextDefaultExp);
                BuildTime = "BLD_TRAG_GET_TIME";

                // Looks for a formation unlocked exactly at the next level. Any positive formation
                // ID adds its name to the extra line.
                long nextDisposition = BldTrainingGroundNewDisposition(buildLevel + 1L);
                if (nextDisposition > 0L)
                {
                    string nextDispositionName = LanvoTra.StringManager.Instance.GetStringFromCSVTable("Formation", "FORM_NAME", nextDisposition);
                    NextAddProperty.Text = nextDispositionName + LanvoTra.StringManager.Instance.GetString_KR(3900332);
                }

                // The special-property group is shown below level 61 for the training ground (and
                // below level 76 for the tavern), and filled from the same content key 22502 used
                // for the whole window.
                if (buildLevel < 61L)
                {
                    specialPropertyGroup.Visible = true;
                    this.UpdateContentsGroup(window, "5129_GRP_SpecialProperty", 22502L, buildingID);
                }
            }else if (BuildName == "BldBarracks")
            {
                long CurMaxTroopCount = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_BARC_MAX_TROOPS", buildLevel);
                long NextMaxTroopCount = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_BARC_MAX_TROOPS", buildLevel + 1L);

                CurPropertyText = LanvoTra.StringManager.Instance.GetString_KR(3900324);
                CurPropertyContsText = CSUtils.Instance.GetString_Currency(CurMaxTroopCount) + " " + LanvoTra.StringManager.Instance.GetString_KR(3900466);
                NextPropertyContsText = CSUtils.Instance.GetString_Currency(NextMaxTroopCount) + " " + LanvoTra.StringManager.Instance.GetString_KR(3900466);
                BuildTime = "BLD_BARC_GET_TIME";
            }
            else if (BuildName == "BldBreadbasket")
            {
                long CurMaxFoodCount = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_BRED_MAX_FOOD", buildLevel);
                long NextMaxFoodCount = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_BRED_MAX_FOOD", buildLevel + 1L);

                CurPropertyText = LanvoTra.StringManager.Instance.GetString_KR(3900325);
                CurPropertyContsText = CSUtils.Instance.GetString_Currency(CurMaxFoodCount) + " " + LanvoTra.StringManager.Instance.GetString_KR(3900465);
                NextPropertyContsText = CSUtils.Instance.GetString_Currency(NextMaxFoodCount) + " " + LanvoTra.StringManager.Instance.GetString_KR(3900465);
                BuildTime = "BLD_BRED_GET_TIME";
            }
            else if (BuildName == "BldIronStorage")
            {
                long CurIron = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_IRON_MAX_IRON", buildLevel);
                // A fixed 6000 is added to both table values before display. A table value of 4000
                // therefore shows as 10,000, or whatever the currency formatter produces for
                // 10000.
                CurIron += 6000L;
                long NextIron = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_IRON_MAX_IRON", buildLevel + 1L);
                NextIron += 6000L;

                CurPropertyText = LanvoTra.StringManager.Instance.GetString_KR(3900326);
                CurPropertyContsText = CSUtils.Instance.GetString_Currency(CurIron);
                NextPropertyContsText = CSUtils.Instance.GetString_Currency(NextIron);
                BuildTime = "BLD_IRON_GET_TIME";
            }
            else if (BuildName == "BldTavern")
            {
                // The tavern shows a command grade, not a raw table value. Both current and next
                // grades come from the highest BLD_TAVE_CMDPRO_ column that is positive at that
                // level.
                long CurNewCmdGrede = BldTavernNewCmdGreade(buildLevel);
                long NextNewCmdGrede = BldTavernNewCmdGreade(buildLevel + 1L);

                CurPropertyText = LanvoTra.StringManager.Instance.GetString_KR(3900327);
                CurPropertyContsText = CurNewCmdGrede.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900079);
                NextPropertyContsText = NextNewCmdGrede.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900079);
                BuildTime = "BLD_TAVE_GET_TIME";

                // The extra line appears only when the next level raises the grade, for example
                // from 2 at the current level to 3 at the next.
                if (NextNewCmdGrede > CurNewCmdGrede)
                {
                    NextAddProperty.Text = NextNewCmdGrede.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900331);
                }

                // The tavern's extra text is set only below level 21. From level 21 on it stays
                // empty.
                if (buildLevel < 21L)
                {
                    BuildAddText = LanvoTra.StringManager.Instance.GetString_KR(3900663);
                }

                if (buildLevel < 76L)
                {
                    specialPropertyGroup.Visible = true;
                    this.UpdateContentsGroup(window, "5129_GRP_SpecialProperty", 22502L, buildingID);
                }
            }else if (BuildName == "BldVassalHall")
            {
                long CurMaxVassal = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_VASS_MAX_VASSAL", buildLevel);
                long NextMaxVassal = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_VASS_MAX_VASSAL", buildLevel + 1L);

                CurPropertyText = LanvoTra.StringManager.Instance.GetString_KR(3900328);
                CurPropertyContsText = CurMaxVassal.ToString();
                NextPropertyContsText = NextMaxVassal.ToString();
                BuildTime = "BLD_VASS_GET_TIME";
            }else if (BuildName == "BldAccountHall")
            {
                CurPropertyText = LanvoTra.StringManager.Instance.GetString_KR(3900329);
                // The account hall shows the level itself as a percentage: level 4 displays "4 %"
                // now and "5 %" next. The extra text adds the player's current bonus tax percent
                // from CSPlayer.
                CurPropertyContsText = buildLevel.ToString() + " %";
                NextPropertyContsText = (buildLevel + 1L).ToString() + " %";
                BuildTime = "BLD_ACON_GET_TIME";

                long buildExtraTaxResultPoint = CSPlayer.Instance.GetPlusTaxPercent();
                BuildAddText = LanvoTra.StringManager.Instance.GetString_KR(3900165) + " ";
                BuildAddText = BuildAddText + LanvoTra.StringManager.Instance.GetString_KR(3900479) +" " + buildExtraTaxResultPoint.ToString() + " %";
            }else if (BuildName == "BldPrivateHouse")
            {
                long CurMaxDuty = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_HOUS_DUTY", buildLevel);
                long NextMaxDuty = CSVDataParser.Instance.GetCSVIntData(BuildName, "BLD_HOUS_DUTY", buildLevel + 1L);

                CurPropertyText = LanvoTra.StringManager.Instance.GetString_KR(3900330);
                CurPropertyContsText = CurMaxDuty.ToString() + " " +  LanvoTra.StringManager.Instance.GetString_KR(3900466);
                NextPropertyContsText = NextMaxDuty.ToString() + " " + LanvoTra.StringManager.Instance.GetString_KR(3900466);
                BuildTime = "BLD_HOUS_GET_TIME";

                // The private house's extra text adds the player's current people count to the
                // per-level duty values.
                long populationCount = CSPlayer.Instance.GetPeopleCount();
                BuildAddText = LanvoTra.StringManager.Instance.GetString_KR(3900165) + " " + LanvoTra.StringManager.Instance.GetString_KR(3900188);
                BuildAddText = BuildAddText +" "+ CSUtils.Instance.GetString_Currency(populationCount) + " " + LanvoTra.StringManager.Instance.GetString_KR(3900466);
            }
            else
            {
                // Buildings not listed above get blank property text and an empty build-time
                // column name.
                CurPropertyText = string.Empty;
                CurPropertyContsText = string.Empty;
                NextPropertyContsText = string.Empty;
                BuildTime = string.Empty;
                BuildAddText = string.Empty;
            }

            CurProperty.Text = CurPropertyText;
            CurPropertyConts.Text = CurPropertyContsText;
            // Both property captions get the same heading text. Only the value labels differ
            // between current and next.
            NextProperty.Text = CurPropertyText;
            NextPropertyConts.Text = NextPropertyContsText;
            curSpecialProperty.Text = BuildAddText;

            // The build time is read for the next level, since it is the time to reach that level.
            // The integer result is widened to double for AddSeconds.
            double buildTimeSecond = CSVDataParser.Instance.GetCSVIntData(BuildName, BuildTime, buildLevel + 1L);
            System.DateTime dt;
            dt = new System.DateTime();
            // The seconds are added to the default DateTime and shown as hours, minutes and
            // seconds. For example, 3725 seconds produces 01 : 02 : 05.
            dt = dt.AddSeconds(buildTimeSecond);
            if (BuildTimeConts != null)
            {
                BuildTimeConts.Text = string.Format("{0:HH : mm : ss}", dt);
            }
                window.SetHidableControl<BitGroup>("5129_GRP_BuildTime", false);
        }



        /// <summary>
        /// Picks the string ID for the explanation label. A building still below its level ceiling
        /// gets its own default description. At the ceiling, the main building gets one of two
        /// messages depending on whether it is at level 150, and every other building gets one
        /// shared message.
        /// </summary>
        private int GetStrNumber5129_LBL_Explanation(long BuildingID, long buildingLv)
        {
            long MainBuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
            int StrNumber = GetStrNumDefaultCExplanation(BuildingID);

            // IsRestricBldLv returns false at or above the ceiling, so this branch covers
            // buildings that cannot go higher for now.
            if (IsRestricBldLv(buildingLv, BuildingID) == false)
            {
                //주성은 만레벨에는 대체 텍스트 출력 
                if (BuildingID == GlobalVar.MainBuildingID)
                {
                    // This compares the main building's actual level, not the ceiling, so the
                    // level-150 text appears only when the main building has reached level 150.
                    if (MainBuildingLv == 150L)
                    {
                        StrNumber = 3900117;
                    }
                    else
                    {
                        StrNumber = 3900118;
                    }
                }
                else
                {
                    StrNumber = 3900057;
                }
            }
            return StrNumber;
        }

        /// <summary>
        /// if( 건설 가능? ){ true }else{ false}
        /// 건설 버튼 활성화 - 건설 처리
        /// </summary>
        public void CheckPromotionButton(BitWindow window, long BuildingID)
        {
            // Decides whether the promotion buttons are enabled. The next level's fame, iron and
            // silver costs are compared with the player's values, and the building must also be
            // below its level ceiling. The same pass loads the building image, colours the cost
            // labels and writes the property and explanation texts.
            long buildingLv = CSPlayer.Instance.GetBuildingLV(BuildingID);
            bool buildable = true;

            // The base file name chooses the per-building table, and the column prefix builds the
            // cost column names. A prefix X gives X_REQ_FAME, X_REQ_IRON and X_REQ_SILVER.
            string csvFileName = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_FILENAME", BuildingID);
            string colName = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_COLNAME", BuildingID);
            string strReqFame = colName + "_REQ_FAME";
            string strReqIron = colName + "_REQ_IRON";
            string strReqSilver = colName + "_REQ_SILVER";

            long playerFame = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21022L);
            long playerIron = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21026L);
            long playerSilver = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21021L);

            // Costs are looked up at buildingLv + 1 because they are the price of the next level.
            long reqSilver = CSVDataParser.Instance.GetCSVIntData(csvFileName, strReqSilver, buildingLv + 1L);
            long reqIron = CSVDataParser.Instance.GetCSVIntData(csvFileName, strReqIron, buildingLv + 1L);
            long reqFame = CSVDataParser.Instance.GetCSVIntData(csvFileName, strReqFame, buildingLv + 1L);

            //건물 이미지
            BitGroup group_5129_GRP_Unsettled = window.GetControlByType<BitGroup>("5129_GRP_Unsettled");
            if (group_5129_GRP_Unsettled != null)
            {
                // A "-" image path falls back to a fixed default image.
                string imagePath = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_UI_IMG_PATH", BuildingID);
                if (imagePath == "-")
                {
                    imagePath = "Img/CompulsoryImg/UI//City_infoBox_BldTavern";
                }
                Texture2D buildingImage = ImgFactory.LoadImage(UIPathInfo.Instance.GetGUIPath(imagePath));
                group_5129_GRP_Unsettled.Style.normal.background = buildingImage;
            }

            //요구사항 요구성화의 백그라운드 체크 
            BitGroup group_5129_GRP_ReqFame = window.GetControlByType<BitGroup>("5129_GRP_ReqFame");
            BitLabel label_5129_LBL_ReqFameConts = window.GetControlByType<BitLabel>("5129_LBL_ReqFameConts");
            label_5129_LBL_ReqFameConts.Text = CSUtils.Instance.GetString_Currency(reqFame);

            BitGroup group_5129_GRP_ReqSilver = window.GetControlByType<BitGroup>("5129_GRP_ReqSilver");
            BitLabel label_5129_LBL_ReqSilverConts = window.GetControlByType<BitLabel>("5129_LBL_ReqSilverConts");
            label_5129_LBL_ReqSilverConts.Text = CSUtils.Instance.GetString_Currency(reqSilver);

            BitGroup group_5129_GRP_ReqIron = window.GetControlByType<BitGroup>("5129_GRP_ReqIron");
            BitLabel label_5129_LBL_ReqIronConts = window.GetControlByType<BitLabel>("5129_LBL_ReqIronConts");
            label_5129_LBL_ReqIronConts.Text = CSUtils.Instance.GetString_Currency(reqIron);

            // The three checks run independently, so each cost shows its own state. A shortfall
            // uses the onActive background with pink text; enough resources use the active
            // background with beige text. Any single shortfall makes buildable false.
            if (playerFame < reqFame)
            {
                group_5129_GRP_ReqFame.Style.normal.background = group_5129_GRP_ReqFame.Style.onActive.background;
                label_5129_LBL_ReqFameConts.Style.normal.textColor = CSColors.PinkColor;
                buildable = false;
            }
            else
            {
                group_5129_GRP_ReqFame.Style.normal.background = group_5129_GRP_ReqFame.Style.active.background;
                label_5129_LBL_ReqFameConts.Style.normal.textColor = CSColors.BeigeColor;
            }
            if (playerIron < reqIron)
            {
                group_5129_GRP_ReqIron.Style.normal.background = group_5129_GRP_ReqIron.Style.onActive.background;
                label_5129_LBL_ReqIronConts.Style.normal.textColor = CSColors.PinkColor;
                buildable = false;
            }
            else
            {
                group_5129_GRP_ReqIron.Style.normal.background = group_5129_GRP_ReqIron.Style.active.background;
                label_5129_LBL_ReqIronConts.Style.normal.textColor = CSColors.BeigeColor;
            }
            if (playerSilver < reqSilver)
            {
                group_5129_GRP_ReqSilver.Style.normal.background = group_5129_GRP_ReqSilver.Style.onActive.background;
                label_5129_LBL_ReqSilverConts.Style.normal.textColor = CSColors.PinkColor;
                buildable = false;
            }
            else
            {
                group_5129_GRP_ReqSilver.Style.normal.background = group_5129_GRP_ReqSilver.Style.active.background;
                label_5129_LBL_ReqSilverConts.Style.normal.textColor = CSColors.BeigeColor;
            }

            //건물 텍스트 업데이트
            UpdateBuildingComent(window, csvFileName, BuildingID, buildingLv);

            //주성은 만레벨에 다른 텍스트 출력
            int StrNumber = GetStrNumber5129_LBL_Explanation(BuildingID, buildingLv);

            // Being at the level ceiling blocks promotion even when every cost is met.
            if (IsRestricBldLv(buildingLv, BuildingID) == false)
            {
                buildable = false;
            }

            BitLabel window5129_LBL_Explanation = window.GetControlByType<BitLabel>("5129_LBL_Explanation");

            // Only explanation ID 3900118, which the main building gets at its ceiling below level
            // 150, uses the onActive background. Every other explanation uses the active
            // background.
            if ( StrNumber == 3900118)
            {
                window5129_LBL_Explanation.Style.normal.background = window5129_LBL_Explanation.Style.onActive.background;
            }
            else
            {
                window5129_LBL_Explanation.Style.normal.background = window5129_LBL_Explanation.Style.active.background;
            }

            window5129_LBL_Explanation.Text = LanvoTra.StringManager.Instance.GetString_KR(StrNumber); 


            //버튼 체크
            window.SetEnableControl<BitButton>("5129_BTN_Promotion", buildable);
            // Both promotion buttons share one enabled state, so the max-promotion button is never
            // enabled when a single promotion is not possible.
            window.SetEnableControl<BitButton>("5129_BTN_PromotionMax", buildable);
        }

        // 최대 승급레벨 구하기
        private long GetUpgradeBldOnceMaxLevel(long buildingID,bool isRealUp)
        {
            // Works out how many levels one promotion can add. It starts from a level-count cap,
            // then lowers it to the number of consecutive next-level costs the player can pay for,
            // then lowers it again to the next table-defined stopping level when isRealUp is set.
            long mainBuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
            long buildLv = CSPlayer.Instance.GetBuildingLV(buildingID);
            long resultBuildingLv = 0;
            // The main building is limited to one level at a time. Its cost loop below still runs
            // once and can lower the result to 0.
            if(buildingID == GlobalVar.MainBuildingID) 
            {
                //주성에서는 2업이 불가능하다. 
                resultBuildingLv = 1;
            }
            else
            {
                // Other buildings may not pass the main building's level and are capped by the
                // constant. With the main building at 10, this building at 7 and a constant of 5,
                // the cap is min(3, 5) = 3.
                resultBuildingLv = System.Math.Min(mainBuildingLv - buildLv,GlobalVar.CONST_BUILDUP_ONCE_MAXLEVEL);
            }

            long playerFame = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21022L);
            long playerSilver = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21021L);
            long playerIron = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21026L);

            string csvFileName = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_FILENAME", buildingID);
            string colName = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_COLNAME", buildingID);
            string strReqFame = colName + "_REQ_FAME";
            string strReqIron = colName + "_REQ_IRON";
            string strReqSilver = colName + "_REQ_SILVER";

            // Costs for each successive level are subtracted from copies of the player's values.
            // Continuing the example, levels 8, 9 and 10 are priced in turn.
            for (int i = 0; i < resultBuildingLv; i++)
            {
                long reqSilver = CSVDataParser.Instance.GetCSVIntData(csvFileName, strReqSilver, buildLv + i + 1L);
                long reqIron = CSVDataParser.Instance.GetCSVIntData(csvFileName, strReqIron, buildLv + i + 1L);
                long reqFame = CSVDataParser.Instance.GetCSVIntData(csvFileName, strReqFame, buildLv + i + 1L);

                playerFame -= reqFame;
                playerSilver -= reqSilver;
                playerIron -= reqIron;

                if (playerFame < 0 || playerSilver < 0 || playerIron < 0)
                {
                    // The first level that drives any value below zero ends the count at i, the
                    // number of levels already paid for. If level 9 is the first one the player
                    // cannot afford (i = 1), the result is 1.
                    resultBuildingLv = System.Math.Min(i, resultBuildingLv);
                    break;
                }
            }

            //최대 승급법이 건물 제한이 걸릴 때
            List<long> levelList = null;
            // Building IDs at or above PrivateHouseBID_Start are clamped to that value, so all of
            // them share one entry in buildingMaxLevelUpDic.
            if (isRealUp && CSVDataParser.Instance.buildingMaxLevelUpDic.TryGetValue(System.Math.Min(buildingID,GlobalVar.PrivateHouseBID_Start), out levelList))
            {
                foreach (long level in levelList)
                {
                    if (level > buildLv)
                    {
                        // Each listed level above the current one caps the jump at the distance to
                        // it. With buildLv 7 and levels {10, 20}, the caps are 3 and 13, so the
                        // smaller one applies.
                        resultBuildingLv = System.Math.Min(level - buildLv,resultBuildingLv);
                    }
                }
            }
            return resultBuildingLv;
        }

        /// <summary>
        /// Returns true while buildingLv is below the building's ceiling, meaning it may still
        /// level up. The main building's ceiling is WP_REQ_LV of WorldProvince at the player's land
        /// level; every other building's ceiling is the main building's current level.
        /// </summary>
        private bool IsRestricBldLv(long buildingLv, long buildingID)
        {
            long MainBuildingLv = 0L;
            if (buildingID == GlobalVar.MainBuildingID)
            {
                long playerLandLv = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21008L);
                MainBuildingLv = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_REQ_LV", playerLandLv);
            }
            else
            {
                MainBuildingLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
            }

            // The comparison is strict, so a building at exactly the ceiling level returns false.
            if (buildingLv < MainBuildingLv)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps the building's base file name to its default explanation string ID.
        /// </summary>
        private int GetStrNumDefaultCExplanation(long BuildingID)
        {
            string BuildingName = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_FILENAME", BuildingID);
            switch (BuildingName)
            {
                case "BldCastle":
                    return 3900333;
                case "BldShop":
                    return 3900334;
                case "BldTrainingGround":
                    return 3900335;
                case "BldBarracks":
                    return 3900336;
                case "BldBreadbasket":
                    return 3900337;
                case "BldIronStorage":
                    return 3900338;
                case "BldTavern":
                    return 3900339;
                case "BldVassalHall":
                    return 3900340;
                case "BldAccountHall":
                    return 3900341;
                case "BldPrivateHouse":
                    return 3900342;
            }
            // Names that match no case get the same ID as the castle.
            return 3900333;
        }

        //훈련소에서 특정 건물에 따라 진형 잠겨짐 
        private long BldTrainingGroundNewDisposition(long buildLevel)
        {
            // Scans the Formation table in key-list order and returns the key, as a number, of the
            // first row whose FORM_REQ_LV equals buildLevel exactly. If no row matches, it returns
            // NonSelectedValue.
            long formationID = GlobalVar.NonSelectedValue;
            CSVStream formationCVSTable  = CSVDataParser.Instance.GetCSVTable("Formation");
            List<string> stringKeyList = formationCVSTable.GetKeyList();
            for (int i = 0, iMax = stringKeyList.Count; i < iMax; i++)
            {
                string index = stringKeyList[i];
                long reqLevel = formationCVSTable.GetIntData(index, "FORM_REQ_LV");

                if( reqLevel == buildLevel)
                {
                    formationID = CSVStream.GetInt(index);
                    break;
                }
            }
            stringKeyList = null;
            formationCVSTable = null;
            return formationID;
        }
        //주막에서 확인하는 특정빌딩의 명령길드 등급
        private long BldTavernNewNextCmdGreadeLevel(long buildingID) 
        {
            // Maps the tavern level plus 15 to a level threshold. For example, level 20 gives 35
            // and returns 31, level 40 gives 55 and returns 46, and any level from 61 up returns
            // 76. Sums below 31 return 16.
            long tavernlv = CSPlayer.Instance.GetBuildingLV(buildingID);
            long increasedLevel = tavernlv + 15L;
            if (increasedLevel < 16L)
            {
                return 16L;
            }
            if (increasedLevel < 31L)
            {
                return 16L;
            }
            if (increasedLevel < 46L)
            {
                return 31L;
            }
            if (increasedLevel < 61L)
            {
                return 46L;
            }
            if (increasedLevel < 76L)
            {
                return 61L;
            }
            return 76L; 
        }
        //주막에서 확인하는 특정빌딩의 명령길드 등급
        private long BldTavernNewNextCmdGreade(long buildingID) 
        {
            // Uses the same level + 15 bands to return a grade from 1 to 6. For example, level 0
            // gives 15 and returns 1, level 10 gives 25 and returns 2, and level 61 or more
            // returns 6.
            long tavernlv = CSPlayer.Instance.GetBuildingLV(buildingID);
            long increasedLevel = tavernlv + 15L;
            if (increasedLevel < 16L)
            {
                return 1L;
            }
            if (increasedLevel < 31L)
            {
                return 2L;
            }
            if (increasedLevel < 46L)
            {
                return 3L;
            }
            if (increasedLevel < 61L)
            {
                return 4L;
            }
            if (increasedLevel < 76L)
            {
                return 5L;
            }
            return 6L; 
        }
        //주막에서 해당 빌딩에 보여줄 명령길드 등급
        private long BldTavernNewCmdGreade(long buildLevel)
        {
            // Checks BLD_TAVE_CMDPRO_9 down to _1 at this level and returns the index of the first
            // column above zero. If columns 1 to 3 are positive and 4 to 9 are zero, the result is
            // 3. It falls back to 1 when none is positive.
            int i = 9;
            while (i > 0)
            {
                long CurNewCmdPro = CSVDataParser.Instance.GetCSVIntData("BldTavern", "BLD_TAVE_CMDPRO_" + i.ToString(), buildLevel);
                if (CurNewCmdPro > 0L)
                {
                    return (long)i;
                }
                i--;
            }
            return 1L;
        }

        /// <summary>
        /// Works as a toggle: if the collection window is already open, calling this closes it.
        /// </summary>
        private void Open_5561_WIN_Collect()
        {
            string filePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect");
            BitWindow window = FindGUIWindow(filePath);
            // A newly created window starts with every action button disabled. Check5561_BTN
            // enables them later, when the collection window is updated.
            if (window == null)
            {
                window = AddGUIObject(filePath, 1L, 0L);
                window.SetEnableControl<BitButton>("5561_BTN_Levy", false);
                window.SetEnableControl<BitButton>("5561_BTN_StipendReceipt", false);
                window.SetEnableControl<BitButton>("5561_BTN_VassalTax", false);
                window.SetHidableControl<BitGroup>("5561_GRP_VassalTax", false);
                // On Mobage configurations the forced-levy button goes through the hidable setter;
                // elsewhere it is only disabled.
                if (GlobalConfig.Instance.IsMobage)
                {
                    window.SetHidableControl<BitButton>("5561_BTN_CoercionLevy", false);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5561_BTN_CoercionLevy", false);
                }
            }
            else
            {
                DeleteGUIObject(window);
            }
        }
        private void Close_5561_WIN_Collect()
        {
            this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect"), 0f);
        }

        /// <summary>
        /// Does nothing while the collection window is closed. Otherwise it refreshes the shared
        /// contents and then the button states.
        /// </summary>
        public void Update_5561_WIN_Collect()
        {
            string filePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect");
            BitWindow window = FindGUIWindow(filePath);
            if(window != null )
            {
                UpdateContents(window, 0L, 0L);
                Check5561_BTN(window);
            }
        }

        /// <summary>
        /// Recomputes the enabled state of the collection buttons from the levy cooldown timeline,
        /// player data values and the player level.
        /// </summary>
        public void Check5561_BTN(BitWindow window )
        {
            if( window == null)
            {
                return;
            }
           
            BitButton btn_Levy = window.GetControlByType<BitButton>("5561_BTN_Levy");
            // Levy needs the LevyCool timeline to be available and a nonzero value in player data
            // 21030. If either condition fails, the button is disabled.
            if (this.IsAvailableTimeLine(GlobalVar.TimeLineValue.LevyCool))
            {
                long levyTaxBillResult = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21030L);
                if (levyTaxBillResult == 0L)
                {
                    btn_Levy.Enabled = false;
                }
                else
                {
                    btn_Levy.Enabled = true;
                }
            }
            else
            {
                btn_Levy.Enabled = false;
                if(CSUtils.IsDebug())
                {
                    Debug.Log("징수 불가. 쿨타임.");
                }
            }

            //봉신 세금
            BitButton btn_VassalTax = window.GetControlByType<BitButton>("5561_BTN_VassalTax");
            long vassalTax = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21042L);
            // Vassal tax is enabled only for a positive amount. Zero or a negative value disables
            // it.
            if (vassalTax > 0)
            {
                btn_VassalTax.Enabled = true;
            }
            else
            {
                btn_VassalTax.Enabled = false;
            }

            //녹봉
            BitButton btn_Stipend = window.GetControlByType<BitButton>("5561_BTN_StipendReceipt");
            long receiveStipendResult = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21032L);
            // Stipend is enabled only when player data 21032 is 0 and player data 21043 is not 1.
            if (receiveStipendResult == 0L)
            {
                //최초 체크만 하고. - 받기 완료시 업데이트해준다. 
                long enableReceiveStipend = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21043L);
                if (enableReceiveStipend == 1L)
                {
                    btn_Stipend.Enabled = false;
                }
                else
                {
                    btn_Stipend.Enabled = true;
                }
            }
            else
            {
                btn_Stipend.Enabled = false;
                if (CSUtils.IsDebug())
                {
                    Debug.Log("녹봉 징수 불가. ");
                }
            }

            //강제 징수
            long level = CSUsersInfo.Instance.GetPlayerLevel(0L);
            // Forced levy depends only on player level: below 5 it is disabled, and from 5 on it
            // is enabled.
            if (level < 5L)
            {
                window.SetEnableControl<BitButton>("5561_BTN_CoercionLevy", false);
            }
            else
            {
                window.SetEnableControl<BitButton>("5561_BTN_CoercionLevy", true);
            }
        }

        /// <summary>
        /// Repeats the stipend rule from Check5561_BTN for a single button, and skips the update if
        /// the button control is missing.
        /// </summary>
        private void Update_5561_BTN_StipendReceipt(BitWindow window )
        {
            if (window == null)
            {
                return;
            }
            long receiveStipendResult = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21032L);
            BitButton btn_Stipend = window.GetControlByType<BitButton>("5561_BTN_StipendReceipt");
            if( btn_Stipend != null )
            {
                if (receiveStipendResult == 0L)
                {
                    //최초 체크만 하고. - 받기 완료시 업데이트해준다. 
                    long enableReceiveStipend = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21043L);
                    if (enableReceiveStipend == 1L)
                    {
                        btn_Stipend.Enabled = false;
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("녹봉 징수 불가. ");
                        }
                    }
                    else
                    {
                        btn_Stipend.Enabled = true;
                    }
                }
                else
                {
                    btn_Stipend.Enabled = false;
                }
            }
        }
        /// <summary>
        /// 패킷 받는 부분 전용 함수
        /// </summary>
        public void Update_5561_BTN_StipendReceipt()
        {
            string filePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect");
            this.Update_5561_BTN_StipendReceipt(FindGUIWindow(filePath));
        }

        /// <summary>
        /// Writes the cooldown text and colour, then rechecks every button, so the levy button
        /// follows the cooldown display. Nothing happens if the window or the label is missing.
        /// </summary>
        private void Update_5561_LBL_LevyTimeCoolTime(string strTime, Color color)
        {
            string filePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect");
            BitWindow window = FindGUIWindow(filePath);
            if (window != null)
            {
                BitLabel lbl_LevyTimeCoolTime = window.GetControlByType<BitLabel>("5561_LBL_LevyTimeCoolTime");
                if (lbl_LevyTimeCoolTime != null)
                {
                    lbl_LevyTimeCoolTime.Text = strTime;
                    lbl_LevyTimeCoolTime.Style.normal.textColor = color;
                    Check5561_BTN(window);
                }
            }
        }

        /// <summary>
        /// Works as a toggle. When opening, it passes the player data value 21207 as the second
        /// window parameter.
        /// </summary>
        public void Open_5405_WIN_ManToMan()
        {
            string filePath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5405_WIN_ManToMan");
            BitWindow window = FindGUIWindow(filePath);
            if (window == null)
            {
                long taregetPerConIndex = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21207L);
                AddGUIObject(filePath, 0L, taregetPerConIndex);
                // When repeat mode is on, opening the window also asks SGTimer to reserve the
                // function named RequestCompete, passing 2f.
                if (CSPlayer.Instance.IsRepeatManToMan)
                {
                    SGTimer.ReserveFunctions(2f, "RequestCompete", null);
                }
            }
            else
            {
                DeleteGUIObject(window);
            }
        }
    }
}
