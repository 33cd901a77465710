/*
 * Builds and refreshes the battle windows of the GUI manager: the pre-battle corps window with its
 * button states and optional hint window, the position and ban-skill tables for that hint, the PVP
 * and PVE result windows, and the scenario-mode window with its tab. Nearly every method resolves
 * a GUI path through UIPathInfo, then finds, adds or deletes the window through the manager's own
 * helpers, and fills controls from CSV rows looked up by ID. Result windows close the mobile
 * end-app prefab first and move to Top depth when a message dialog is open. The last two methods
 * send auto-battle requests, writing three var values before the command packet.
 */
using Zenmelix.Unity.Gui;
using UnityEngine;
using System;
using LanvoTra;

using RENNOTIA.Reservation;

namespace MelbeTra
{
    public partial class GUIManager
    {
        // ------------------------------------------------------
        //   5292_WIN_GoToWarEnemyCorps - 수주토벌의장수 (PVP/만력대전/적군직전지체) -->
        // ------------------------------------------------------
        //
        /// <summary>
        /// Open_5292_WinGoToWarEnemyCorps
        /// NationID를 통해 상대의 TroopsPos 작성
        /// </summary>
        public void OpenAssetUI_5292_WIN_GoToWarEnemyCorps(long nationID, long troopsPosID)
        {
            // The repeat-raid flag is reset each time this window opens. UpdatePVEResult later
            // reads the same flag to choose which retry buttons to show, so opening the corps
            // window always starts from the non-repeat layout.
            CSPlayer.Instance.IsRepeatRaid = false;

            // Other dialogs are cleared before the corps window appears. Arrow buttons are cleared
            // only for nation IDs below 130, the same bound used further down to read per-player
            // TroopsPos progress.
            this.DeleteQuestDialogPvpUI();
            if (nationID < 130)
            {
                CSSceneController.Instance.ClearArrowBtns();
            }            
            this.DeleteMouseLeftClickUI();

            string filePath = "GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps";
            string strPaths = UIPathInfo.Instance.GetGUIPath(filePath);
            // An existing window is reused. A new window is added with var key 22202 bound to
            // troopsPosID, while an existing one gets its comment group shown again and its
            // contents refreshed with the same key and ID. Either way the window ends up bound to
            // the requested position.
            BitWindow window = FindGUIWindow(strPaths);

            if (window == null)
            {
                window = AddGUIObject(strPaths, 22202, troopsPosID);
            }
            else
            {
                window.SetVisibleControl<BitGroup>("5292_GRP_CorpsComentConts", true);
                UpdateContents(window, 22202, troopsPosID);
            }

            // The speech label acts as a presence check. If the layout lacks it, the method
            // returns before storing params or touching any button, so the window stays open with
            // whatever button states it had before.
            BitLabel enemyLabel = window.GetControlByType<BitLabel>("5292_LBL_CorpsEnemySpeech");
            if (enemyLabel == null)
                return;

            // Both IDs are stored on the window so code reading its Param later knows which nation
            // and position it shows.
            window.Param.Set(nationID, troopsPosID);

            // Two columns are read from the position's TroopsPosition row. The recharge count
            // gates the initialization/auto/boss block below, where only values above zero reach
            // the type-dependent branch. The type selects between the normal-boss case and the
            // others inside that branch.
            long TroopsRechargeMobCount = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_RECHARGE_COUNT", troopsPosID);
            long TroopsType = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", troopsPosID);

            bool outIsExistDF = false;
            // The helper returns the label text and, through outIsExistDF, a flag for this
            // position. That flag decides whether the corps button is enabled and is also required
            // before the auto and boss buttons can be enabled.
            enemyLabel.Text = GetString_5292_LBL_CorpsEnemySpeech(troopsPosID, out outIsExistDF);



            // 전투 모드 버튼 활성화 여부를 결정합니다.
            if (LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.PVPGOTO)              
            {
                // In the PVPGOTO dungeon type the corps button is hidden rather than disabled. The
                // same type check appears twice more below: once to hide the other battle buttons
                // and once to skip the hint window.
                window.SetVisibleControl<BitButton>("5292_BTN_Corps", false);
            }
            else
            {
                // Without the flag, the corps button is disabled. With it, the button is enabled
                // and may also be highlighted. Nation 100 always gets a highlight tied to the
                // fixed quest ID; nations 101 to 129 get one only while troops var 22204 is still
                // zero. Nations from 130 up are enabled with no highlight.
                if (outIsExistDF == true)
                {
                    if (nationID == 100)
                    {
                        long tempQuestID = GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW;
                        HighLightControl<BitButton>(strPaths, "5292_BTN_Corps", tempQuestID);
                    }
                    else if (nationID < 130)
                    {
                        // Per-player progress for this nation and position comes from the player
                        // info at index 0. The highlight here passes -1 where the nation-100
                        // branch passes a quest ID.
                        LanvoTra.PlayerData.TroopsPos troops = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(nationID, troopsPosID);

                        long currentBattleCount = troops.GetVarValue(22204); 

                        if (currentBattleCount == 0)
                        {
                            BitButton bt = window.GetControlByType<BitButton>("5292_BTN_Corps");
                            HighLightControl(window, bt, -1);
                        }

                    }

                    window.SetEnableControl<BitButton>("5292_BTN_Corps", true);
                }
                else
                {
                    window.SetEnableControl<BitButton>("5292_BTN_Corps", false);
                }
            }


            // 전투 모드 버튼 활성화 여부를 결정합니다.
            if (LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.PVPGOTO)
            {
                // This block sets the auto-battle, initialization and boss buttons, with branches
                // checked in order. PVPGOTO hides all three and the subjugation group. Nation IDs
                // up to 120 disable auto and boss and hide initialization. A positive recharge
                // count shows initialization and decides auto and boss by clear state and type.
                // Anything else is treated like the low-nation case. Example: nation 125 with
                // recharge count 0 reaches the last branch.
                window.SetVisibleControl<BitButton>("5292_BTN_AutoBattle", false);
                window.SetVisibleControl<BitButton>("5292_BTN_CorpsInitialization", false);
                window.SetVisibleControl<BitButton>("5292_BTN_BossBattle", false);
                window.SetVisibleControl<BitGroup>("5292_GRP_Corpsubjugation", false);
            }
            else if (nationID <= 120) // 튜토리얼 체크
            {
                window.SetEnableControl<BitButton>("5292_BTN_AutoBattle", false);
                window.SetVisibleControl<BitButton>("5292_BTN_CorpsInitialization", false);
                window.SetEnableControl<BitButton>("5292_BTN_BossBattle", false);
            }
            else if ( TroopsRechargeMobCount > 0)//drop mob체크
            {
                window.SetVisibleControl<BitButton>("5292_BTN_CorpsInitialization", true);

                // Auto and boss are enabled only when the speech flag is set and the player has
                // cleared this position; otherwise both are disabled. A normal-boss position keeps
                // auto battle disabled and enables only the boss button. Resource positions and
                // every other type enable both.
                if (outIsExistDF == true && CSPlayer.Instance.GetPlayerInfo(0).IsClearTroopsPos(nationID, troopsPosID) == true)
                {
                    if (TroopsType == (long)TroopsPosition.OT_NORMALBOSS) //normal boss type
                    {
                        window.SetEnableControl<BitButton>("5292_BTN_AutoBattle", false);
                        window.SetEnableControl<BitButton>("5292_BTN_BossBattle", true);
                    }
                    else if (TroopsType == (long)TroopsPosition.OT_RESOURCES) //resource
                    {            
                        window.SetEnableControl<BitButton>("5292_BTN_AutoBattle", true);
                        window.SetEnableControl<BitButton>("5292_BTN_BossBattle", true);
                    }
                    else
                    {
                        window.SetEnableControl<BitButton>("5292_BTN_AutoBattle", true);
                        window.SetEnableControl<BitButton>("5292_BTN_BossBattle", true);
                    }
                }
                else
                {
                    window.SetEnableControl<BitButton>("5292_BTN_AutoBattle", false);
                    window.SetEnableControl<BitButton>("5292_BTN_BossBattle", false);
                }
            }
            else
            {
                window.SetEnableControl<BitButton>("5292_BTN_AutoBattle", false);
                window.SetVisibleControl<BitButton>("5292_BTN_CorpsInitialization", false);
                window.SetEnableControl<BitButton>("5292_BTN_BossBattle", false);
            }

            // PVPGOTO returns here, so in that mode the hint window is neither opened nor deleted
            // and keeps whatever state it already had.
            if (LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.PVPGOTO)

            {
                return ;
            }
            // The advice text from the position's row decides the hint. A length above one
            // character opens the hint window; a length of zero or one removes any hint window
            // that is open.
            string strAdvice = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_ADVICE", troopsPosID);
            if (strAdvice.Length > 1)
            {
                Open_5323_WIN_BattleHint(troopsPosID);
            }
            else 
            {
                Delete_5323_WIN_BattleHint();
            }
        }

        /// <summary>
        /// Adds the hint window bound to var key 23655 and the troops ID. It then hides the
        /// ban-skill group when the position's ban-skill column is zero or negative; a positive
        /// value leaves the group as the layout defines it.
        /// </summary>
        private void Open_5323_WIN_BattleHint(long troopsID)
        {
            string filePath = "GUI/CompulsoryGUI/PVPUI/5323_WIN_BattleHint";
            string strPaths = UIPathInfo.Instance.GetGUIPath(filePath);
            BitWindow window = AddGUIObject(strPaths, 23655, troopsID);

            long BattleBanskillSlot = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BATTLE_BANSKILL", troopsID);
            if (BattleBanskillSlot <= 0) 
            {
                window.SetHidableControl<BitGroup>("5323_GRP_BanSkill", false);
            }
        }

        private void Delete_5323_WIN_BattleHint()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5323_WIN_BattleHint");
            // Deletion goes by the same resolved path that Open_5323_WIN_BattleHint uses, so the
            // two stay paired only while both use this prefab path.
            DeleteGUIObject(path, 0);
        }

        /// <summary>
        /// Fills a nine-cell table with main-position values from the ValidPosition row referenced
        /// by the TroopsPosition row. When that reference is zero or negative, every cell gets the
        /// default 1.
        /// </summary>
        private void Update_5323_TXT_PositionList(BitTextureTable table, long troopsID)
        {            
            table.InitDataWithoutDelete();

            long validPosition = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", troopsID);

            table.Visible = true;

            // iField runs one ahead of iDX, so cell 0 reads VP_MAIN_POS1 and cell 8 reads
            // VP_MAIN_POS9.
            for (int iDX = 0, iField = 1; iDX < 9; ++iDX, ++iField )
            {
                long defaultValue = 1;

                if (validPosition > 0)
                {
                    defaultValue = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + iField, validPosition);
                }


                table.AddData(iDX, null, defaultValue, LanvoTra.SortingDataType.SDT_Normal, true);
            }

            // ReMakeTable runs once after all nine AddData calls, so the table is rebuilt from the
            // complete set rather than per cell.
            table.ReMakeTable();
        }

        /// <summary>
        /// Same scheme as the position list, but with six cells read from columns 10 to 15. Cell 0
        /// reads VP_MAIN_POS10 and cell 5 reads VP_MAIN_POS15, so the two tables together cover
        /// columns 1 to 15 without overlap.
        /// </summary>
        private void Update_5323_TXT_PositionSupportList(BitTextureTable table, long troopsID)
        {
            table.InitDataWithoutDelete();

            long validPosition = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_VALIDPOSITON", troopsID);

            table.Visible = true;

            for (int iDX = 0, iField = 10; iDX < 6; ++iDX, ++iField )
            {
                long defaultValue = 1;

                if (validPosition > 0)
                {
                    defaultValue = CSVDataParser.Instance.GetCSVIntData("ValidPosition", "VP_MAIN_POS" + iField, validPosition);
                }

                table.AddData(iDX, null, defaultValue, LanvoTra.SortingDataType.SDT_Normal, true);
            }

            table.ReMakeTable();
        }

        /// <summary>
        /// Lists up to fifteen banned skills from the BanSkill row that the position references.
        /// Columns BS_1 to BS_15 with zero or negative values are skipped but still use up their
        /// index. Example: a row with only BS_3 set adds a single entry at index 2.
        /// </summary>
        private void Update_TXT_BanSkillList(BitTextureTable table, long troopsID)
        {
            table.InitDataWithoutDelete();

            long banSkill = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BATTLE_BANSKILL", troopsID);


            // When the ban-skill reference is zero or negative, the table is only reset.
            // ReMakeTable is not called, so the table keeps the state InitDataWithoutDelete left
            // it in.
            if (banSkill > 0)
            {
                long data = 0;
                long field = 1;

                for (int index = 0; index < 15; ++index, ++field)
                {
                    data = CSVDataParser.Instance.GetCSVIntData("BanSkill", "BS_" + field, banSkill);

                    if (data > 0)
                    {
                        table.AddData(index, null, data, LanvoTra.SortingDataType.SDT_Normal, true);
                    }
                }

                table.ReMakeTable();
            }
        }


        /// <summary>
        /// Reports whether the position drops an item and gives its ID. A positive TPOS_DROPITEM_1
        /// wins immediately. Otherwise, if player info exists, TPOS_DROPITEM_2 is used, with
        /// non-positive values clamped to 0. Example: column 1 = 0 and column 2 = 50 give true with
        /// 50. Both zero give false with 0.
        /// </summary>
        private bool CheckCorpRewardAddGear(long troopsID, out long dropItemID)
        {
            dropItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_1", troopsID);

            if (dropItemID > 0)
            {
                return true;
            }
            else
            {
                LanvoTra.PlayerData.PlayerInfoManager myInfo = GetPlayerInfo();

                if (myInfo != null)
                {
                    dropItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_2", troopsID);
                    if (dropItemID <= 0)
                    {
                        dropItemID = 0;
                    }

                    if (dropItemID > 0)
                    {
                        return true;
                    }
                }
            }

            return false;

        }

        /// <summary>
        /// Reads the second drop column only after the first is positive. A positive
        /// TPOS_DROPITEM_1 with player info present is overwritten by TPOS_DROPITEM_2, and the
        /// result is true only if that value is positive. Example: column 1 = 7 and column 2 = 0
        /// give false with 0. Column 1 = 0 gives false with dropItemID still holding column 1's
        /// value.
        /// </summary>
        public bool CheckCorpRewardAddGear2(long troopsID, out long dropItemID)
        {
            dropItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_1", troopsID);

            if (dropItemID > 0)
            {
                LanvoTra.PlayerData.PlayerInfoManager myInfo = GetPlayerInfo();

                if (myInfo != null)
                {
                    dropItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_2", troopsID);
                    if (dropItemID <= 0)
                    {
                        dropItemID = 0;
                    }

                    if (dropItemID > 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// update_5321_wind_pvp_result
        /// </summary>
        public void UpdatePVPResult(long isWin, long myLostSoldier, long otherLostSoldier, long plusFame, long plusJustice, long getRP)
        {
            // On mobile the end-app prefab is deleted before the result window is added. Its path
            // is converted per platform instead of going through GetGUIPath.
            if (GlobalConfig.Instance.IsMobile()) 
            {
                string filePath2 = "StartView/Prefabs/164_WIN_EndApp";

                string strPaths2 = UIPathInfo.Instance.GetConvertPathByPlatfrom(filePath2);

                DeleteGUIObject(strPaths2, 0);
            }

            string filePath = "GUI/PVPUI/5321_WIN_PVP_Result";
            string strPaths = UIPathInfo.Instance.GetGUIPath(filePath);
            // Added with zero as both key and value; every label below is filled directly by this
            // method.
            BitWindow window = AddGUIObject(strPaths, 0, 0);

            // When a message dialog is already open, the result form's depth is set to Top. The
            // form is read from the window's root GameObject and left unchanged if it has no
            // BitForm.
            if (MsgSystem.Instance.IsMSGDialogOpend)
            {
                GameObject rootObj = GetRootGameObject(window);
                BitForm form = (BitForm)rootObj.GetComponent(typeof(BitForm));
                if (form != null)
                {
                    form.FormDepth = Zenmelix.Unity.Gui.GUIDepth.Top;
                }
            }

            // In the tutorial open-UI special state, the message dialog is marked as opened after
            // this window is created.
            if ( CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.TUTORIAL_OPENUI )
            {
                MsgSystem.Instance.SetMSGDialogOpened();
            }

            // isWin holds a BattleWinType value as a long and is cast the same way for the advice
            // UI, the title and the body text.
            CheckResultAdviceUI((BattleWinType)isWin);

            BitLabel labelRestLT = window.GetControlByType<BitLabel>("5321_LBL_ResultData");
            BitLabel labelRestContent = window.GetControlByType<BitLabel>("5321_LBL_CorpsEnemySpeech");
            
            labelRestLT.Text = GetWinResultTitleStr((BattleWinType)isWin);
            labelRestContent.Text = GetWinResultContents((BattleWinType)isWin);
            
            // Negative loss counts are clamped to zero before display. Fame and justice are shown
            // as passed, so a negative value would appear as is. Example: myLostSoldier -3 shows
            // as 0.
            if (myLostSoldier < 0) //손실을 본적은 없다.
            {
                myLostSoldier = 0;
            }
            BitLabel labelMyLaostSoldier = window.GetControlByType<BitLabel>("5321_LBL_LoosAllyMilitary");
            labelMyLaostSoldier.Text = StringManager.Instance.GetString_KR(3900129) + myLostSoldier.ToString();

            if (otherLostSoldier < 0) //손실을 본적은 없다.
            {
                otherLostSoldier = 0;
            }
            
            BitLabel labelOtherLostSoldier = window.GetControlByType<BitLabel>("5321_LBL_LoosEnemyMilitary");
            labelOtherLostSoldier.Text = StringManager.Instance.GetString_KR(3900130) + otherLostSoldier.ToString();

            BitLabel labelWinFame = window.GetControlByType<BitLabel>("5321_LBL_WinFameNumber");
            labelWinFame.Text = StringManager.Instance.GetString_KR(3900131) + " : " + plusFame.ToString();

            BitLabel labelWinPower = window.GetControlByType<BitLabel>("5321_LBL_WinPowerNumber");
            labelWinPower.Text = StringManager.Instance.GetString_KR(3900132) + " : " + plusJustice.ToString();

            BitLabel labelWinRP = window.GetControlByType<BitLabel>("5321_LBL_WinRPNumber");
            // The RP label is hidden, so getRP never reaches the screen in this method.
            labelWinRP.Visible = false;

            BitDrawTexture drawEnemyGeneral = window.GetControlByType<BitDrawTexture>( "5321_PIC_CorpsEnemyGeneral" );
            // PvpCmdImgPath returns null when the opponent's info or portrait ID is missing.
            // String concatenation turns null into an empty string, so the load then receives just
            // "Img/".
            drawEnemyGeneral.Image = ImgFactory.LoadImage( "Img/" + this.PvpCmdImgPath() );                      
        }

        /// <summary>
        /// update_5322_wind_pve_result
        /// </summary>
        public void UpdatePVEResult(long isWin, long myLostSoldier, long otherLostSoldier, long plusFame, long plusSilver, long getItem, bool IsScenario, long KeepSake)
        {
            if (GlobalConfig.Instance.IsMobile())
            {
                string filePath3 = "StartView/Prefabs/164_WIN_EndApp";
                string strPaths3 = UIPathInfo.Instance.GetConvertPathByPlatfrom(filePath3);
                DeleteGUIObject(strPaths3, 0);
            }



            long TroopID = 0;
            // The troop ID read from battle var 23003 feeds several steps: the window's key value,
            // the CSV row for drop exp and nation, and the tutorial check below.
            CSBattleObjectMgr.Instance.GetVarValue(23003, out TroopID); //전장ID에 있는 TROOP를 가져옴

            string filePath = "GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result";
            string strPaths = UIPathInfo.Instance.GetGUIPath(filePath);
            // Unlike the PVP result, this window is added with isWin as its key and the troop ID
            // as its value.
            BitWindow window = AddGUIObject(strPaths, isWin, TroopID); 
            
            GameObject rootWin = GetRootGameObject(window);
            
            if (MsgSystem.Instance.IsMSGDialogOpend)
            {
                BitForm form = (BitForm)rootWin.GetComponent(typeof(BitForm));
                if (form != null)
                {
                    form.FormDepth = Zenmelix.Unity.Gui.GUIDepth.Top;
                }
            }

            if ( CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.TUTORIAL_OPENUI )
            {
                MsgSystem.Instance.SetMSGDialogOpened();
            }


            // WIN, PERFECTWIN and LOSECURING all count here. With troop ID 1, any of them sets the
            // battle manager's tutorial-win flag; other results leave the flag untouched.
            if (isWin == (long)BattleWinType.WIN || isWin == (long)BattleWinType.PERFECTWIN || isWin == (long)BattleWinType.LOSECURING)
            {
                if (TroopID == 1 )
                {
                    CSBattleObjectMgr.Instance.IsDocWuWinForTutorial = true;
                }
            }

            CheckResultAdviceUI((BattleWinType)isWin);

            // Fame, silver and keepsake are clamped to zero here. The loss counts are displayed as
            // given, which differs from the PVP result.
            if (plusFame < 0)
            {
                plusFame = 0;
            }

            if (plusSilver < 0)
            {
                plusSilver = 0;
            }

            if (KeepSake < 0)
            {
                KeepSake = 0;
            }
            BitLabel labelResult = window.GetControlByType<BitLabel>("5322_LBL_ResultData");
            BitLabel labelResultData = window.GetControlByType<BitLabel>("5322_LBL_CorpsEnemySpeech");
            labelResult.Text = GetWinResultTitleStr((BattleWinType)isWin);
            labelResultData.Text = GetWinResultContents((BattleWinType)isWin);


            BitLabel labelMyLaostSoldier = window.GetControlByType<BitLabel>("5322_LBL_LoosAllyMilitary");
            labelMyLaostSoldier.Text = StringManager.Instance.GetString_KR(3900129) + myLostSoldier.ToString();

            BitLabel labelOtherSoldier = window.GetControlByType<BitLabel>("5322_LBL_LoosEnemyMilitary");
            labelOtherSoldier.Text = StringManager.Instance.GetString_KR(3900130) + otherLostSoldier.ToString();

            BitLabel labelWinFame = window.GetControlByType<BitLabel>("5322_LBL_WinFameNumber");
            long dropExp =  CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROP_EXP", TroopID);

            // isItem starts true, and only the match branch below clears it, which hides the item
            // icon and skips the gain popup even when getItem is positive. In scenario mode the
            // fame label varies by result type. Example: an event-scenario perfect win with fame
            // 30 and silver 5 shows "... 30(+5)", with the bonus in green.
            bool isItem = true;
            
            //시나리오표시// 시나리오일때만 표시된다고 기획에서 전달받음
            if (IsScenario)
            {
                //승점표시
                if(isWin == (long)BattleWinType.HERO_PERFECTWIN || isWin == (long)BattleWinType.HERO_WIN)
                    labelWinFame.Text = StringManager.Instance.GetString_KR(3900894) + " : " + plusFame.ToString();
                else if (isWin == (long)BattleWinType.EVENTSCENARIO_PERFECTWIN)
                    labelWinFame.Text = StringManager.Instance.GetString_KR(811) + " " + plusFame.ToString() + "(<color=#005400ff>+" + plusSilver + "</color>)";
                else if (isWin == (long)BattleWinType.EVENTSCENARIO_WIN)
                    labelWinFame.Text = StringManager.Instance.GetString_KR(811) + " " + plusFame.ToString();
                else if (isWin == (long)BattleWinType.MATCH_PERFECTWIN || isWin == (long)BattleWinType.MATCH_WIN)
                    labelWinFame.Text = StringManager.Instance.GetString_KR(3900132) + " : " + plusFame.ToString();
                else
                {
                    // Reached in scenario mode when the result is not a hero, event-scenario or
                    // match type. For troop nation 3002, the label shows drop exp clamped to zero,
                    // and a result that GetWinResultBool counts as not won cancels the
                    // GUILD_HellGate reservation. Any other nation shows fame.
                    long LastNationID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", TroopID);

                    if (LastNationID == 3002)
                    {
                        labelWinFame.Text = LanvoTra.StringManager.Instance.GetString_KR(3900103) + " : " + System.Math.Max(dropExp, (long)0).ToString();

                        if (!GetWinResultBool((BattleWinType)isWin))
                        {
                            RENNOTIA.Reservation.Reservation.Instance.cancel(RENNOTIA.Reservation.ContentsEnum.GUILD_HellGate);
                        }

                    }
                    else
                    {
                        labelWinFame.Text = StringManager.Instance.GetString_KR(3900131) + " : " + plusFame.ToString();
                    }
                }


            }
            else  //시나리오가 아니면 무공으로 체크됨
            {
                // Outside scenario mode, every result type shows fame under string 3900132, the
                // same label that match results use inside scenario mode.
                labelWinFame.Text = StringManager.Instance.GetString_KR(3900132) + " : " + plusFame.ToString();//무공으로 변경됨 by 기획서
            }

            // The silver label depends on the result type. Hero results show silver clamped to
            // zero and relabel the win caption. Event-scenario results only relabel the caption
            // and leave the silver label as the layout set it. Match results get a breakdown. All
            // others show plain silver.
            BitLabel silverWinLabel = window.GetControlByType<BitLabel>("5322_LBL_WinSilverNumber");

            if (isWin == (long)BattleWinType.HERO_PERFECTWIN || isWin == (long)BattleWinType.HERO_WIN)
            {
                silverWinLabel.Text = StringManager.Instance.GetString_KR(3900899) + " " + System.Math.Max(plusSilver,(long)0).ToString();
                var lorCont = window.GetControlByType<BitLabel>("5322_LBL_Win");

                if (lorCont != null)
                    lorCont.Text = StringManager.Instance.GetString_KR(3900900); //획득함()
            }
            else if (isWin == (long)BattleWinType.EVENTSCENARIO_PERFECTWIN || isWin == (long)BattleWinType.EVENTSCENARIO_WIN)//획득함 추가 하드모드이다
            {
                var hardOrCont = window.GetControlByType<BitLabel>("5322_LBL_Win");
                if (hardOrCont != null)
                    hardOrCont.Text = StringManager.Instance.GetString_KR(3900900); //획득함()
            }
            else if (isWin == (long)BattleWinType.MATCH_PERFECTWIN || isWin == (long)BattleWinType.MATCH_WIN)
            {
                isItem = false;

                // The label is widened by 40 before the longer breakdown text is set. Each call
                // adds 40 to the label's current width.
                silverWinLabel.ForceSetSize(silverWinLabel.Size.Width + 40, silverWinLabel.Size.Height);
                silverWinLabel.Text = StringManager.Instance.GetString_KR(3901011) + " : "
                                    + StringManager.Instance.GetString_KR(3900165) + plusSilver.ToString();
                // The breakdown subtracts getItem from the clamped silver. Example: plusSilver 120
                // and getItem 20 show a total of 120, split as 100 plus 20 in green. getItem
                // itself is not clamped.
                silverWinLabel.Text +=     " (" + StringManager.Instance.GetString_KR(3901033)+ " " + (plusSilver - getItem) + " + <color=#005400ff>" + StringManager.Instance.GetString_KR(3900865) + " " + getItem + "</color>)";
            }
            else
            {
                silverWinLabel.Text = StringManager.Instance.GetString_KR(3900054) + " : " + plusSilver.ToString();
            }

            //-----------------
            BitLabel lKeepSake = window.GetControlByType<BitLabel>("5322_LBL_WinKeepsakeNumber");
            // For match results, a positive keepsake is treated as a user ID and shown as that
            // player's name. For other results, a positive keepsake is shown as a number. A zero
            // keepsake leaves the label as the layout set it.
            if( isWin == (long)BattleWinType.MATCH_PERFECTWIN || isWin == (long)BattleWinType.MATCH_WIN )
            {
                if (KeepSake > 0)
                {
                    string PlayerName = CSUsersInfo.Instance.GetPlayerName(KeepSake);
                    lKeepSake.Text = LanvoTra.StringManager.Instance.GetString_KR(3941053) + " : " + PlayerName;
                }
            }
            else
            {
                if( KeepSake > 0 )
                {
                    lKeepSake.Text = LanvoTra.StringManager.Instance.GetString_KR(3900437) + " : " + KeepSake.ToString();
                }
            }

            //drop item
            BitBox picItemBox = window.GetControlByType<BitBox>("5322_PIC_WinItem");
            BitBox imgItemGrade = window.GetControlByType<BitBox>("5322_BOX_WinItemGrade");

            // Item boxes appear only for non-match results with a positive item. The icon comes
            // from the Item row's ITEM_ICON column and the grade background from
            // ItemSymbolicManager. The box then carries the item ID under key 22303.
            if (isItem && getItem > 0)
            {
                // OpenGainItem runs before the icons are set, and only on this branch, so match
                // results never trigger it.
                OpenGainItem(getItem, 0);

                picItemBox.Visible = true;
                imgItemGrade.Visible = true;

                string strGradePath = "Img/" + CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", getItem);
                Texture2D img = ImgFactory.LoadImage(strGradePath);

                Texture2D img2 = ImgFactory.LoadImage("Img/" + ItemSymbolicManager.Instance.GetItemGradeBgPath(getItem));

                imgItemGrade.SetImage(img2);
                picItemBox.SetImage(img);
                picItemBox.VarkeyValue = getItem;
                picItemBox.VarKeyName = 22303;
            }
            else
            {
                picItemBox.Visible = false;
                imgItemGrade.Visible = false;
            }


            // On mobile, an extra grade-background box follows the same visibility rule as the
            // item boxes when the layout has it; a missing box is simply skipped.
            if(GlobalConfig.Instance.IsMobile()) 
            {
                //아이템 등급 배경 박스를 하나더 생성후 설정함
                BitBox boxItemGradeBgBoxIcon = window.GetControlByType<BitBox>("5322_BOX_WinItemGradebg");
                if(boxItemGradeBgBoxIcon != null)
                {
                    if(isItem && getItem > 0)
                    {  
                        boxItemGradeBgBoxIcon.Visible = true;
                    }
                    else
                    {
                        boxItemGradeBgBoxIcon.Visible = false;
                    }
                }
            }
            
            
            // Retry buttons depend on hero results. A hero perfect win clears the repeat-raid flag
            // first, so only a plain hero win with the flag still set shows the second pair of
            // buttons, both disabled. Other hero cases hide that pair and show ViewRaidInfo
            // disabled. Non-hero results hide both view-info buttons and BattleAgain2; BattleAgain
            // keeps its layout state.
            if (isWin == (long)BattleWinType.HERO_PERFECTWIN || isWin == (long)BattleWinType.HERO_WIN)
            {

                if (isWin == (long)BattleWinType.HERO_PERFECTWIN)
                {
                    CSPlayer.Instance.IsRepeatRaid = false;
                }

                // 재도벌여부

                // 기본 상태.
                if (CSPlayer.Instance.IsRepeatRaid == true)
                {

                    window.SetHidableControl<BitButton>("5322_BTN_BattleAgain", false);
                    window.SetHidableControl<BitButton>("5322_BTN_ViewRaidInfo", false);
                    window.SetHidableControl<BitButton>("5322_BTN_ViewRaidInfo2", true);
                    window.SetHidableControl<BitButton>("5322_BTN_BattleAgain2", true);

                    window.SetEnableControl<BitButton>("5322_BTN_ViewRaidInfo2", false);
                    window.SetEnableControl<BitButton>("5322_BTN_BattleAgain2", false);
                }
                else
                {
                    window.SetHidableControl<BitButton>("5322_BTN_ViewRaidInfo2", false);
                    window.SetHidableControl<BitButton>("5322_BTN_BattleAgain2", false);

                    window.SetHidableControl<BitButton>("5322_BTN_ViewRaidInfo", true);
                    window.SetEnableControl<BitButton>("5322_BTN_ViewRaidInfo", false);
                }
            }
            else
            {
                window.SetHidableControl<BitButton>("5322_BTN_ViewRaidInfo", false);
                window.SetHidableControl<BitButton>("5322_BTN_ViewRaidInfo2", false);
                window.SetHidableControl<BitButton>("5322_BTN_BattleAgain2", false);
            }
        }

        /// <summary>
        /// Maps result types to won or not won. The three time-over types are false. PERFECTWIN,
        /// WIN, LOSECURING and the perfect variants of hero, event-scenario and match are true.
        /// Plain hero, event-scenario and match wins, and any unlisted value, are false. In this
        /// file it only decides whether the reservation is cancelled.
        /// </summary>
        private bool GetWinResultBool(BattleWinType wintype)
        {
            switch (wintype)
            {
                case BattleWinType.TIMEOVER_PERFECTWIN:
                    return false;//time over는 원래 모두 패배 처리
                case BattleWinType.TIMEOVER_LOSECURING:
                    return false;
                case BattleWinType.TIMEOVER_LOSE:
                    return false;
                case BattleWinType.PERFECTWIN:
                    return true;
                case BattleWinType.WIN:
                    return true;
                case BattleWinType.LOSECURING:
                    return true;
                case BattleWinType.HERO_PERFECTWIN:
                    return true;
                case BattleWinType.HERO_WIN:
                    return false;
                case BattleWinType.EVENTSCENARIO_PERFECTWIN:
                    return true;
                case BattleWinType.EVENTSCENARIO_WIN:
                    return false;
                case BattleWinType.MATCH_PERFECTWIN:
                    return true;
                case BattleWinType.MATCH_WIN:
                    return false;
                default:
                    break;
            }

            return false;
        }
        /// <summary>
        /// wintype 체크해서 텍스트 출력
        /// </summary>
        /// <param name="wintype"></param>
        /// <returns></returns>
        private string GetWinResultTitleStr(BattleWinType wintype)
        {
            // Each base and time-over type maps to its own title ID. Hero, event-scenario and
            // match share 3900126 for their perfect variants and 3900127 for their plain ones.
            switch (wintype)
            {
                case BattleWinType.TIMEOVER_PERFECTWIN:
                    return StringManager.Instance.GetString_KR(3900425);   //승리에 가까움...TextID 3900425
                case BattleWinType.TIMEOVER_LOSECURING:
                    return StringManager.Instance.GetString_KR(3900424);   //패배에 가까움...TextID 3900424
                case BattleWinType.TIMEOVER_LOSE:
                    return StringManager.Instance.GetString_KR(3900423);   //대패함...TextID 3900423
                case BattleWinType.PERFECTWIN:
                    return StringManager.Instance.GetString_KR(3900422);   //비기지 말고, 격멸해라 !...TextID 3900422
                case BattleWinType.WIN:
                    return StringManager.Instance.GetString_KR(3900421);   //고전 끝에 쟁취한 승리...TextID 3900421
                case BattleWinType.LOSECURING:
                    return StringManager.Instance.GetString_KR(3900420);   //제대로 붙어볼 만했다...TextID 3900420
                case BattleWinType.HERO_PERFECTWIN:
                    return StringManager.Instance.GetString_KR(3900126);       //승점 획득
                case BattleWinType.HERO_WIN:
                    return StringManager.Instance.GetString_KR(3900127);       //승점 손실    
                case BattleWinType.EVENTSCENARIO_PERFECTWIN:
                    return StringManager.Instance.GetString_KR(3900126);       //승점 획득
                case BattleWinType.EVENTSCENARIO_WIN:
                    return StringManager.Instance.GetString_KR(3900127);       //승점 손실           
                case BattleWinType.MATCH_PERFECTWIN:
                    return StringManager.Instance.GetString_KR(3900126);       //승점 획득
                case BattleWinType.MATCH_WIN:
                    return StringManager.Instance.GetString_KR(3900127);       //승점 손실         
                default:
                    break;
            }

            // Types missing from the switch fall through to this fixed literal instead of a string
            // ID lookup.
            return "win or lose ?";
        }

        /// <summary>
        /// wintype 체크해 텍스트 표시
        /// </summary>
        /// <param name="wintype"></param>
        /// <returns></returns>
        private string GetWinResultContents(BattleWinType wintype)
        {
            // The hero, event-scenario and match perfect variants reuse WIN's body string 3900427.
            // Their plain variants reuse TIMEOVER_LOSECURING's 3900430.
            switch (wintype)
            {
                case BattleWinType.TIMEOVER_PERFECTWIN:
                    return StringManager.Instance.GetString_KR(3900431);   //승리에 가까움...TextID 3900431
                case BattleWinType.TIMEOVER_LOSECURING:
                    return StringManager.Instance.GetString_KR(3900430);   //패배에 가까움...TextID 3900430
                case BattleWinType.TIMEOVER_LOSE:
                    return StringManager.Instance.GetString_KR(3900429);   //대패함...TextID 3900429
                case BattleWinType.PERFECTWIN:
                    return StringManager.Instance.GetString_KR(3900428);   //비기지 말고, 격멸해라 !...TextID 3900428
                case BattleWinType.WIN:
                    return StringManager.Instance.GetString_KR(3900427);   //고전 끝에 쟁취한 승리...TextID 3900427
                case BattleWinType.LOSECURING:
                    return StringManager.Instance.GetString_KR(3900426);   //제대로 붙어볼 만했다...TextID 3900426
                case BattleWinType.HERO_PERFECTWIN:
                    return StringManager.Instance.GetString_KR(3900427);
                case BattleWinType.HERO_WIN:
                    return StringManager.Instance.GetString_KR(3900430);
                case BattleWinType.EVENTSCENARIO_PERFECTWIN:
                    return StringManager.Instance.GetString_KR(3900427);
                case BattleWinType.EVENTSCENARIO_WIN:
                    return StringManager.Instance.GetString_KR(3900430);
                case BattleWinType.MATCH_PERFECTWIN:
                    return StringManager.Instance.GetString_KR(3900427);
                case BattleWinType.MATCH_WIN:
                    return StringManager.Instance.GetString_KR(3900430);
                default:
                    break;
            }

            return "win or lose ?";
        }

        /// <summary>
        /// Finds the opponent's account ID from battle vars 23004 and 23005. If the first differs
        /// from the player's own AID, it is returned without reading the second. Otherwise the
        /// second is read and returned. Example: own AID 10, var 23004 = 10, var 23005 = 20 gives
        /// 20.
        /// </summary>
        private long GetPVPOtherPlayerAID()
        {
            long myAID = CSPlayer.Instance.GetAID();

            long _onePlayerAID = 0;
            long _twoPlayerAID = 0;
            CSBattleObjectMgr.Instance.GetVarValue(23004, out _onePlayerAID);
            
            if( myAID != _onePlayerAID )
            {
                return _onePlayerAID;
            }
            
            CSBattleObjectMgr.Instance.GetVarValue(23005, out _twoPlayerAID);
            
            return _twoPlayerAID;
        }
        /// <summary>
        /// Returns the opponent's Commander2 CMD_PORTRAIT_FR path when their player info exists and
        /// player data 21075 is positive; otherwise it returns null.
        /// </summary>
        private string PvpCmdImgPath()
        {
            string path = null;
            
            long otherPlayerAID = this.GetPVPOtherPlayerAID();
            LanvoTra.PlayerData.PlayerInfoManager otherPlayerInfo = CSPlayer.Instance.GetPlayerInfo(otherPlayerAID);

            if (otherPlayerInfo != null)
            {
                //지휘관 아이디
                long setPotraitID = otherPlayerInfo.GetPlayerData(0, 21075);
                if (setPotraitID > 0)
                {
                    path = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", setPotraitID);
                }
            }

            return path;
        }
        // ------------------------------------------------------
        //   5111_WIN_ScenarioMode
        // ------------------------------------------------------
        //
        public void Update_5111_WIN_ScenarioMode()
        {
            // Returns early if this HUD window or the player info is missing. The nation ID comes
            // from player data 21044. A NAT_MODE_CLASS of 0 shows the normal button; any other
            // value shows the hero button.
            string filePath = "GUI/CompulsoryGUI/HUDMainUI/5111_WIN_ScenarioMode";
            string strPaths = UIPathInfo.Instance.GetGUIPath(filePath);

            BitWindow window = this.FindGUIWindow(strPaths);
            if (window == null)
                return;

            LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo();
            if (playerInfo == null)
                return;
            
            // 현재 사용 중 국가의 모드에 맞는 버튼을 보여줍니다.
            long nationID = playerInfo.GetPlayerData(0, 21044);
            long curModeClass = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", nationID);
            if (curModeClass == 0)
            {
                window.SetHidableControl<BitButton>("5111_BTN_ScenarioNormal", true);
                window.SetHidableControl<BitButton>("5111_BTN_ScenarioHero", false);
            }
            else
            {
                window.SetHidableControl<BitButton>("5111_BTN_ScenarioNormal", false);
                window.SetHidableControl<BitButton>("5111_BTN_ScenarioHero", true);
            }
            // Update5297_WIN_ScenarioModeUI returns unless the 5297 window is open, so this
            // refresh reaches it only while it is shown.
            Update5297_WIN_ScenarioModeUI(nationID);
        }

        /// <summary>
        /// 5297_WIN_ScenarioModeUI
        /// 시나리오 UI
        /// 
        /// </summary>
        private void Open_5297_WIN_ScenarioModeUI()
        {
            // Works as a toggle: the window is added, bound to key 21044 and the player's nation,
            // when absent, and deleted when present. If player info is missing, nothing opens.
            string filePath = "GUI/PVPUI/5297_WIN_ScenarioModeUI";
            string strPaths = UIPathInfo.Instance.GetGUIPath(filePath);

            BitWindow window = this.FindGUIWindow(strPaths);
            if (window == null)
            {
                LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo();
                if (playerInfo == null)
                    return;

                long nationID = playerInfo.GetPlayerData(0, 21044);

                window = AddGUIObject(strPaths, 21044, nationID);
                this.Update_5297_GRP_TAB(window, nationID);
            }
            else
            {
                DeleteGUIObject(strPaths, 0);
            }                      
        }
        public void Delete_5297_WIN_ScenarioModeUI()
        {
            string filePath = "GUI/PVPUI/5297_WIN_ScenarioModeUI";
            string strPaths = UIPathInfo.Instance.GetGUIPath(filePath);

            DeleteGUIObject(strPaths, 0);           
        }
        /// <summary>
        /// Refreshes the enemy-general picture through UpdateContentsControl with key 21044 and the
        /// nation, then reselects the tab. Nothing happens unless the window is open and player
        /// info exists.
        /// </summary>
        private void Update5297_WIN_ScenarioModeUI(long nationID)
        {
            string filePath = "GUI/PVPUI/5297_WIN_ScenarioModeUI";
            string strPaths = UIPathInfo.Instance.GetGUIPath(filePath);
            BitWindow window = this.FindGUIWindow(strPaths);
            if (window == null)
                return;

            LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo();
            if (playerInfo == null)
                return;
            
            BitDrawTexture picEnemyGeneral = window.GetControlByType<BitDrawTexture>("5297_PIC_EnemyGeneral");
            UpdateContentsControl(picEnemyGeneral, null, 21044, nationID);

            this.Update_5297_GRP_TAB(window, nationID);
        }
        private void Update_5297_GRP_TAB(BitWindow window, long nationID)
        {
            LanvoTra.PlayerData.PlayerInfoManager info = GetPlayerInfo();

            if (info == null)
                return;

            string tabName = "5297_TAB_Normal";
            // A mode class of 0 selects the Normal tab and 1 selects the Hero tab. Any other value
            // keeps the default Normal, which differs from Update_5111_WIN_ScenarioMode, where any
            // non-zero class shows the hero button.
            long modeClass = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", nationID);
            switch (modeClass)
            {
                case 0:
                    {
                        tabName = "5297_TAB_Normal";
                    }
                    break;
                case 1:
                    {
                        tabName = "5297_TAB_Hero";
                    }
                    break;
                default:
                    break;
            }

            BitToggle tab = window.GetControlByType<BitToggle>(tabName);

            if (tab != null)
            {
                // The nation is written into the tab's parent VarkeyValue before the view
                // controller is called; a missing tab control skips both steps.
                tab.Parent.VarkeyValue = nationID;
                ScenarioModeViewController.Instance.SelectScenarioModeViewMenu(tab,false);
            }
        }
        /// <summary>
        /// Moves whichever result windows exist to Top depth, the same step the result windows
        /// perform when a message dialog is open, and then deletes the end-app prefab.
        /// </summary>
        public void SetDepthLowResultWindow()
        {
            string filePath1 = UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5321_WIN_PVP_Result");
            GameObject existObj1 = FindGUIObject(filePath1);

            string filePath2 = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result");
            GameObject existObj2 = FindGUIObject(filePath2);

            if (existObj1 != null)
            {
                BitForm form = (BitForm)existObj1.GetComponent(typeof(BitForm));
                if (form != null)
                {
                    form.FormDepth = Zenmelix.Unity.Gui.GUIDepth.Top;
                }
            }

            if (existObj2 != null)
            {
                BitForm form = (BitForm)existObj2.GetComponent(typeof(BitForm));
                if (form != null)
                {
                    form.FormDepth = Zenmelix.Unity.Gui.GUIDepth.Top;
                }
            }

            string filePath3 = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/164_WIN_EndApp");
            DeleteGUIObject(filePath3, 0);
        }

        /// <summary>
        /// 자동 전투 명령
        /// </summary>
        /// <param name="autoType">자동 전투 종류</param>
        /// <param name="autoCount">자동 전투 반복 수</param>
        /// <param name="TargetID">대상값</param>
        public void RequestAutoBattle(long autoType, long autoCount, long TargetID)
        {
            long aid = CSPlayer.Instance.GetAID();

            // Type, count and target are written as var values 17, 18 and 19 owned by the player's
            // AID. All three are sent before the command, so moving the command earlier would send
            // it ahead of its parameters.
            CSGameConnector.Instance.SendVarOne(17, autoType, LanvoTra.VarOwnerType.DataVarValueList, aid); //탐색, PVP, 자원
            CSGameConnector.Instance.SendVarOne(18, autoCount, LanvoTra.VarOwnerType.DataVarValueList, aid);
            CSGameConnector.Instance.SendVarOne(19, TargetID, LanvoTra.VarOwnerType.DataVarValueList, aid);
            
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.REQ_GAME_AUTO_BATTLE, LanvoTra.VarOwnerType.CommandOwnerType, aid);
        }

        /// <summary>
        /// 자동 전투를 종료하라는 명령.
        /// </summary>
        public void RequestCancelAutoBattle()
        {
            long aid = CSPlayer.Instance.GetAID();
            // Ending auto battle sends only the end command with the player's AID; no var values
            // precede it.
            CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.REQ_GAME_AUTO_BATTLE_END, LanvoTra.VarOwnerType.CommandOwnerType, aid);
        }
    }
}
