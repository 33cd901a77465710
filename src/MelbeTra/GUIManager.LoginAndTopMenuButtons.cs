/*
 * Routes clicks from GUI controls to handler methods, and holds the handlers for login, character
 * naming, country change, battle skills, building upgrades and the HUD menu buttons. ButtonClicked
 * is the entry point: it re-sorts a grid when a grid title is clicked, plays the button's move-out
 * action, then finds the handler registered under the control's name and clears the control's
 * highlight. Most handlers read ids from the window's or the control's VarkeyValue and send
 * requests through CSGameConnector, or toggle a window by finding it and then creating or deleting
 * it. The map-navigation handlers share one chain of guards before they change the background map
 * state, and they leave the guild house first when the player is in it.
 */
#define CHANGE_PROFILE


using System;
using UnityEngine;
using Zenmelix.Unity.Gui;
using LanvoTra;
using Zenmelix;



using Random = UnityEngine.Random;


namespace MelbeTra
{
    public partial class GUIManager
    {
        public bool IsRequestUpgradeBLD
        {
            get
            {
                return _isRequestUpgradeBLD;
            }
            set
            {
                _isRequestUpgradeBLD = value;
            }
        }

        /// <summary>
        /// Entry point for every registered click. Grid sorting and the move-out action run before
        /// the handler lookup, so they happen even for controls with no registered handler; those
        /// controls only get a debug log and are never dehighlighted.
        /// </summary>
        void ButtonClicked(BitControl source, ClickEventArgs e)
        {
            if (source is BitButton)
            {
                BitButton btn = source as BitButton;
                // A grid title's GridIndex picks the column and its GridSortType picks the order.
                // The first BitGridGroup in the parent window is sorted and rebuilt, and a window
                // with no grid group is skipped without error.
                if (btn.IsGridTitle)
                {
                    BitGridGroup Group = source.ParentWindow.GetControlByType<BitGridGroup>();
                    if (Group != null)
                    {
                        if (CSUtils.IsDebug()) { Debug.Log("Sort index: " + btn.GridIndex + " sortType " + btn.GridSortType); }
                        Group.SortData(btn.GridIndex, btn.GridSortType);
                        Group.ReMakeTable(false);
                    }
                }
            }
            SGButtonAction buttonAction = source.GetComponent<SGButtonAction>();
            if (buttonAction != null)
            {
                buttonAction.MoveOut();
            }
            // Handlers are keyed by the GameObject name, so a renamed control in a prefab silently
            // loses its handler. Dehighlighting runs after the handler, so it also covers controls
            // that the handler keeps open.
            if (ButtonHandler.ContainsKey(source.name))
            {
                Process_ButtonClickHandler(source);
                DeHighLightControl(source);
                return;
            }
            if (CSUtils.IsDebug()) Debug.Log("CriticalError There is no Button Handler " + source.name);
        }

        /// <summary>
        /// When the GlobalConfig platform flag tested here is set, an entry in
        /// ButtonHandlerSpecailH replaces the normal handler of the same name. Any other name falls
        /// back to ButtonHandler, which the caller has already checked for the key.
        /// </summary>
        void Process_ButtonClickHandler(BitControl source)
        {
            if (GlobalConfig.Instance.IsMobage && ButtonHandlerSpecailH.ContainsKey(source.name))
            {
                ButtonHandlerSpecailH[source.name](source);
            }
            else
            {
                ButtonHandler[source.name](source);
            }
        }

        void ButtonClicked_5152_BTN_GameClose(BitControl source)
        {
            // Quitting is limited to mobile builds, so on other platforms this button does
            // nothing.
            if (GlobalConfig.Instance.IsMobile())
            {
                Application.Quit();
            }
        }
        public void ButtonClicked_5152_BTN_Select(BitControl source)
        {
            RequestLoginUI(GetWindow(source));
        }

        void ButtonClicked_201_BTN_Cancel(BitControl source)
        {
            CSSceneManager.Instance.LoadScene("EventScenes");
        }

        /// <summary>
        /// Destroys the whole root GameObject of the clicked control, which removes the confirm
        /// popup together with all of its children.
        /// </summary>
        void ButtonClicked_141_BTN_Confirm(BitControl source)
        {
            GameObject rootObj = GetRootGameObject(source);
            UnityEngine.Object.Destroy(rootObj);
        }

        /// <summary>
        /// Uses the skill id stored on the button and the current attacker and enemy from
        /// CSBattleObjectMgr. CurSkillID is set before the request is sent, so code that runs on
        /// the server's reply can read which skill was used.
        /// </summary>
        void ButtonClicked_692_BTN_SkillAct(BitControl source)
        {
            long nSkillID = source.VarkeyValue;
            long nEnemyID = CSBattleObjectMgr.Instance.CurEnemyID;
            long nPlayerID = CSBattleObjectMgr.Instance.CurAttackerID;
            CSBattleObjectMgr.Instance.CurSkillID = nSkillID;
            if (CSUtils.IsDebug()) Debug.Log("스킬 사용 : " + nSkillID + " " + nEnemyID);
            DeHighLightControl(source);
            CSGameConnector.Instance.RequestUseSkill(nPlayerID, nEnemyID, nSkillID);
            CSBattleObject BattleObject = CSBattleObjectMgr.Instance.GetBattleObject(nPlayerID);
            // The attacker's preview count is reset only when its battle object is still
            // registered. The tooltip and skill list are cleared and PlayerAttackTurn is turned
            // off in every case, so the skill bar cannot issue a second skill in the same turn.
            if (BattleObject != null)
            {
                BattleObject.BactPreViewCount = 0;
            }

            CSBattleObjectMgr.Instance.ClearSkillTooltipOnBattleField();
            CSBattleObjectMgr.Instance.ClearSkillList();
            CSBattleObjectMgr.Instance.PlayerAttackTurn = false;
        }

        void ButtonClicked_COMMON_BTN_End(BitControl source)
        {
            // Turns off repeat man-to-man mode before the parent window is deleted, so closing the
            // window also stops the repeat.
            CSPlayer.Instance.IsRepeatManToMan = false;
            DeleteGUIObject(source.ParentWindow);
        }
        void ButtonClicked_5201_BTN_End(BitControl source)
        {
            Close_5201_WIN_BildUp(source);
        }

        /// <summary>
        /// Requests one level of growth for the skill on this button, in the building whose id is
        /// stored on the window. A missing window sends nothing.
        /// </summary>
        void ButtonClicked_5201_BTN_Plus(BitControl source)
        {
            BitWindow win = GetWindow(source);
            if (win != null)
            {
                long nBuildingID = win.VarkeyValue;
                long nDecSkillID = source.VarkeyValue;
                long nCount = 1;
                GuiUtil.RequestCG_GROWTH_CMD_PAR3(nBuildingID, nDecSkillID, nCount);
            }
        }

        void ButtonClicked_5201_BTN_PlusMax(BitControl source)
        {
            BitWindow win = GetWindow(source);
            if (win != null)
            {
                long nBuildingID = win.VarkeyValue;
                long nDecSkillID = source.VarkeyValue;
                // The count is the number of levels that can be bought in one step. A result of 0
                // or less sends no request, for example when the skill is capped or cannot be
                // afforded.
                long nCount = GetUpgradeCmdSkillOnceMaxLevel(nBuildingID, nDecSkillID);
                if (nCount <= 0) return;
                GuiUtil.RequestCG_GROWTH_CMD_PAR3(nBuildingID, nDecSkillID, nCount);
            }
        }

        void ButtonClicked_5150_BTN_Confirm(BitControl source)
        {
            RequestSelectServer();
        }
        /// <summary>
        /// Validates the new character name and sends the creation request only when every check
        /// passes. Each failure writes a message from the string table into the warning label and
        /// leaves the confirm button enabled so the player can retry.
        /// </summary>
        public void ButtonClicked_5151_BTN_Confirm(BitControl source)
        {
            BitWindow win = GetWindow(source);
            if (win == null)
            {
                return;
            }
            BitTextField txfID = (BitTextField)win.GetControlByType<BitTextField>("5151_TXF_NameInput");
            BitLabel name_label = (BitLabel)win.GetControlByType<BitLabel>("5151_LBL_NotName");
            // Only the label is checked for null here; the text field is used further down without
            // a check.
            if (name_label == null) return;

            string text = txfID.Text;
            // Splitting on a space is the test for a space in the name. "ab cd" gives two parts
            // and shows the no-space message, while "abcd" gives one part and continues.
            string[] charName = text.Split(' ');

            if (charName.Length >= 2)
            {
                string strRefString = GetStringFromStringTable("3900041");
                name_label.Text = strRefString;
                source.Enabled = true;
            }
            else
            {
                text = charName[0];
                // An empty field gives a single empty part of length 0, so nothing happens and no
                // message is shown.
                if (text.Length >= 1)
                {
                    string ID = text;
                    // The field is cleared before the ban and completeness checks, so a rejected
                    // name must be typed again.
                    txfID.Text = string.Empty;
                    if (CSBanString.Instance.IsContainingBanName(ID))
                    {
                        //사용불가능한 문자입니다.
                        string strRefString = GetStringFromStringTable("3900040");
                        name_label.Text = strRefString;
                        source.Enabled = true;
                    }
                    else if (!CSTextBoardManager.Instance.IsCharNonCompelete(ID))
                    {
                        string strRefString = GetStringFromStringTable("3900040");
                        name_label.Text = strRefString;
                        source.Enabled = true;
                    }
                    else
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("아이디 만들어 달라고 서버에 요청했는데.....");

                        // The button is disabled before the request is sent, so repeated clicks
                        // while waiting cannot send duplicate creation requests. It is not
                        // re-enabled anywhere in this method.
                        source.Enabled = false; //disable confirm button..

                        CSGameConnector.Instance.RequestMakeCharacter(ID, false);
                    }
                }
            }
        }


        /// <summary>
        /// Auto-creation sends a fixed placeholder name with the auto flag set to true. The confirm
        /// button in the same window is disabled so a manual request cannot be sent alongside it.
        /// </summary>
        public void ButtonClicked_5151_BTN_AutoCreate(BitControl source)
        {
            string ID = "temp";
            source.ParentWindow.SetEnableControl<BitButton>("5151_BTN_Confirm", false);
            CSGameConnector.Instance.RequestMakeCharacter(ID, true);
        }

        /// <summary>
        /// Same validation as the name-creation confirm above, but a valid name goes to
        /// RequestChangeName along with the window's VarKeyName and VarkeyValue. The text field and
        /// the warning label are used without null checks here.
        /// </summary>
        public void ButtonClicked_5153_BTN_Confirm(BitControl source)
        {
            BitWindow win = GetWindow(source);

            if (win != null)
            {
                BitTextField txfName = win.GetControlByType<BitTextField>("5153_TXF_NameInput");
                BitLabel warningLabel = win.GetControlByType<BitLabel>("5153_LBL_Warning");
                string text = txfName.Text;
                string[] charName = text.Split(' ');

                if (charName.Length >= 2)
                {
                    //문단에서 스페이스 금지
                    string strRefString = GetStringFromStringTable("3900041");
                    warningLabel.Text = strRefString;

                    source.Enabled = true;
                }
                else
                {
                    text = charName[0];
                    if (text.Length >= 1)
                    {
                        string ID = text;
                        txfName.Text = string.Empty;
                        if (CSBanString.Instance.IsContainingBanName(ID))
                        {
                            //사용불가능한 문자
                            string strRefString = GetStringFromStringTable("3900040");
                            warningLabel.Text = strRefString;

                            source.Enabled = true;
                        }
                        else if (!CSTextBoardManager.Instance.IsCharNonCompelete(ID))
                        {
                            string strRefString = GetStringFromStringTable("3900040");
                            warningLabel.Text = strRefString;

                            source.Enabled = true;
                        }
                        else
                        {
                            // Disabling the button blocks a second rename request for the same
                            // click sequence; the failure branches above re-enable it.
                            source.Enabled = false;
                            RequestChangeName(win.VarKeyName, win.VarkeyValue, ID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The three country buttons differ only in the country id they pass: 1, 2 or 3.
        /// </summary>
        public void ButtonClicked_10001_BTN_WE(BitControl source)
        {
            ButtonClicked_10001_BTN_Country_Sub(1);

        }

        public void ButtonClicked_10001_BTN_CHOK(BitControl source)
        {
            ButtonClicked_10001_BTN_Country_Sub(2);
        }

        public void ButtonClicked_10001_BTN_OH(BitControl source)
        {
            ButtonClicked_10001_BTN_Country_Sub(3);
        }

        /// <summary>
        /// A player who belongs to a guild (guild id above 0) cannot change country. Otherwise a
        /// confirmation message carrying the target id is raised, unless the target is the current
        /// country. For example, a player in country 2 who presses the button that passes 2 gets
        /// the same-country message.
        /// </summary>
        public void ButtonClicked_10001_BTN_Country_Sub(long a_fin_pc_country)
        {
            long myGuildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
            if (myGuildID > 0)
            {
                MsgSystem.Instance.OnMsg("NSYS_CANNT_CHANGECOUNTRY_GUILD");
                return;
            }

            long playerCountry = CSPlayer.Instance.GetMyCountryID();

            if (playerCountry != a_fin_pc_country)
            {
                // The target country id is passed twice as key values into the confirmation
                // message; the change itself is done by whatever handles that message.
                MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_CHANGE_COUNTRY", 0, 1, a_fin_pc_country, a_fin_pc_country);
            }
            else
            {
                MsgSystem.Instance.OnMsg("NSYS_CANNT_SAMECOUNTRY");
            }
        }

        public void ButtonClicked_5153_BTN_End(BitControl source)
        {
            Delete_5153_WIN_ChangedName();
        }

        public void ButtonClicked_10001_BTN_End(BitControl source)
        {
            Delete_10001_WIN_ChangeCountry();
        }
        /// <summary>
        /// Shows a server message in the name-generation window, and creates the window first if it
        /// is not open. The input cap is applied only when the window is created here, so a window
        /// that was already open keeps its current maximum length.
        /// </summary>
        public void MessageOnMakeCharaterName(string str)
        {
            // The prefab path is converted per platform before the lookup, so the same logical
            // window resolves to the platform's own prefab.
            string win_path = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5151_WIN_NameGeneration");
            BitWindow win = FindGUIWindow(win_path);
            if (win == null)
            {
                win = AddGUIObjectWithFullPath(win_path);

                if (GlobalConfig.Instance.IsMobage)
                {
                    BitTextField txfName = win.GetControlByType<BitTextField>("5151_TXF_NameInput");
                    if (txfName != null)
                    {
                        txfName.MaxLenght = GlobalVar.CONST_MOBAGE_MAXINPUT;
                    }
                }
            }

            if (win != null)
            {
                BitLabel name_label = (BitLabel)win.GetControlByType<BitLabel>("5151_LBL_NotName");
                if (name_label != null)
                    name_label.Text = str;
            }
        }

        /// <summary>
        /// Shared guard chain used by the map buttons: do nothing on a shared game server, always
        /// close the quest PvP dialog, then stop if the HUD main buttons are busy, if the world map
        /// is already shown, or if downloads are incomplete.
        /// </summary>
        void ButtonClicked_5133_BTN_World(BitControl source)
        {
            long CurGameServerID = GlobalConfig.Instance.CurGameServerID;
            CSGlobalGameServerInfo.GameServerData val = CSGlobalGameServerInfo.Instance.FindServerData(CurGameServerID);
            if (val != null && val.ServerType == CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType) return;
            // Runs before the HUD-state check, so the quest PvP dialog closes even when the click
            // is then ignored.
            DeleteQuestDialogPvpUI();
            if (CSUtils.Instance.IsHUDMainBtnState)
            {
                return;
            }

            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_World)
            {
                return;
            }
            // 전체 다운로드
            if (!ResourceMgr.Instance.IsAllDataDownLoaded())
            {
                MsgSystem.Instance.OnMsg("SYS_Game_Download");
                return;
            }
            OpenSubMenu();
            // Inside the guild house the map is not changed directly. RequestLeaveGuildAgit is
            // given the world state as its destination, so the switch happens after leaving.
            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_House)
            {
                RequestLeaveGuildAgit(BGMapState.BGMapS_World);
                return;
            }
            else
            {
                // The highlight, sub-info and toggled windows are cleared and world info is
                // requested only when ChangeState reports success; a refused change leaves the UI
                // as it was.
                if (CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_World))
                {
                    string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                    DeHighLightControl<BitButton>(path, "5133_BTN_World");
                    DeleteResourceSubInfoWindow();
                    DeleteToggledUI();

                    CSBackGroundViewController.Instance.RequestWorldInfo();
                }
            }
        }

        /// <summary>
        /// Same guard chain as the world button, with the farm map as the target. The nation window
        /// and the resource sub-info window close before the guild-house check, so they close even
        /// when the player must leave the guild house first.
        /// </summary>
        void ButtonClicked_5133_BTN_Farmland(BitControl source)
        {
            long CurGameServerID = GlobalConfig.Instance.CurGameServerID;
            CSGlobalGameServerInfo.GameServerData val = CSGlobalGameServerInfo.Instance.FindServerData(CurGameServerID);
            if (val != null && val.ServerType == CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType) return;
            DeleteQuestDialogPvpUI();
            if (CSUtils.Instance.IsHUDMainBtnState)
            {
                return;
            }

            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Farm)
            {
                return;
            }
            // 전체 다운로드
            if (!ResourceMgr.Instance.IsAllDataDownLoaded())
            {
                MsgSystem.Instance.OnMsg("SYS_Game_Download");
                return;
            }
            OpenSubMenu();
            Delete_5560_WIN_Nation();
            DeleteResourceSubInfoWindow();
            // Always true here, because the earlier return handles the case where the farm map is
            // already shown.
            if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Farm)
            {
                DeleteToggledUI();
            }
            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_House)
            {
                RequestLeaveGuildAgit(BGMapState.BGMapS_Farm);
                return;
            }
            else
            {
                if (CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_Farm))
                {
                    OpenFarmLandSub();
                }
            }
        }

        /// <summary>
        /// Requests the local farm view using two player data values as page and field, with 2 as
        /// the middle argument. In phase 2 of the scene, character event handling is turned off and
        /// a scripted sequence is scheduled through SGTimer before the request goes out.
        /// </summary>
        public void OpenFarmLandSub()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
            DeHighLightControl<BitButton>(path, "5133_BTN_Farmland");

            long MyPage;
            CSPlayer.Instance.GetPlayerInfo().GetPlayerNormalData(21008, out MyPage);
            long MyField;
            CSPlayer.Instance.GetPlayerInfo().GetPlayerNormalData(21015, out MyField);
            long nPhaseNumber = CSSceneController.Instance.GetPhaseNumber();
            if (CSUtils.IsDebug()) Debug.Log("PhaseNumber : " + nPhaseNumber);
            if (nPhaseNumber == 2)
            {
                CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable = false;
                // The ESS script name is passed in a hash under the key "ESSName";
                // ReserveFunctions delays the "CallESS" call by the first argument.
                SGTimer.ReserveFunctions(1, "CallESS", CSPlayer.Hash("ESSName", "TPhase_Castle_011_Resource"));
            }
            CSBackGroundViewController.Instance.RequestLocalInfo(MyPage, 2, MyField);
        }

        /// <summary>
        /// Same guard chain as the world button, with the city map as the target. On success
        /// OpenCitySub requests the local city view.
        /// </summary>
        void ButtonClicked_5133_BTN_Area(BitControl source)
        {
            long CurGameServerID = GlobalConfig.Instance.CurGameServerID;
            CSGlobalGameServerInfo.GameServerData val = CSGlobalGameServerInfo.Instance.FindServerData(CurGameServerID);
            if (val != null && val.ServerType == CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType) return;
            DeleteQuestDialogPvpUI();
            if (CSUtils.Instance.IsHUDMainBtnState)
            {
                return;
            }

            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_City)
            {
                return;
            }
            // 전체 다운로드
            if (!ResourceMgr.Instance.IsAllDataDownLoaded())
            {
                MsgSystem.Instance.OnMsg("SYS_Game_Download");
                return;
            }
            OpenSubMenu();
            Delete_5560_WIN_Nation();
            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_House)
            {
                RequestLeaveGuildAgit(BGMapState.BGMapS_City);
                return;
            }
            else
            {
                if (CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_City))
                {
                    OpenCitySub();
                }
            }
        }

        /// <summary>
        /// Mirrors OpenFarmLandSub but uses a different player data key for the field and 1 as the
        /// middle argument, and it has no phase-dependent tutorial step.
        /// </summary>
        public void OpenCitySub()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
            DeHighLightControl<BitButton>(path, "5133_BTN_Area");
            DeleteResourceSubInfoWindow();

            long MyPage;
            CSPlayer.Instance.GetPlayerInfo().GetPlayerNormalData(21008, out MyPage);
            long MyField;
            CSPlayer.Instance.GetPlayerInfo().GetPlayerNormalData(21013, out MyField);
            CSBackGroundViewController.Instance.RequestLocalInfo(MyPage, 1, MyField);
        }

        /// <summary>
        /// Unlike the other map buttons, there is no download check here. Clicking while already on
        /// the own-city map is ignored unless the player has the RequestNationInCSB tutorial quest
        /// active, in which case the state change is attempted again.
        /// </summary>
        void ButtonClicked_5133_BTN_Castle(BitControl source)
        {
            long CurGameServerID = GlobalConfig.Instance.CurGameServerID;
            CSGlobalGameServerInfo.GameServerData val = CSGlobalGameServerInfo.Instance.FindServerData(CurGameServerID);
            if (val != null && val.ServerType == CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType) return;
            DeleteQuestDialogPvpUI();
            if (CSUtils.Instance.IsHUDMainBtnState)
            {
                return;
            }

            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
            {
                if (!CSPlayer.Instance.GetPlayerInfo().IsHavingQuestIng((long)LanvoTra.Quest.TutorialCQuestID.RequestNationInCSB))
                {
                    return;
                }
            }

            OpenSubMenu();
            // The special-quest check runs on every click that passes the guards, including when
            // the player is still inside the guild house.
            CSPlayer.Instance.CheckSpecialQuestComplete(13021);
            Delete_5560_WIN_Nation();

            if (CSUtils.IsDebug()) Debug.Log(CSBackGroundViewController.Instance.CurBGMapState);
            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_House)
            {
                RequestLeaveGuildAgit(BGMapState.BGMapS_MYCity);
                return;
            }
            else
            {
                if (CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_MYCity))
                {
                    string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                    DeHighLightControl<BitButton>(path, "5133_BTN_Castle");
                    DeleteResourceSubInfoWindow();
                }
            }
        }


        /// <summary>
        /// Same guard chain with the scenario map as the target. Players whose condition value is
        /// forced exit or civil-war death skip the download check, so they can reach the scenario
        /// map before all data is downloaded.
        /// </summary>
        void ButtonClicked_5133_BTN_GoToWar(BitControl source)
        {
            long CurGameServerID = GlobalConfig.Instance.CurGameServerID;
            CSGlobalGameServerInfo.GameServerData val = CSGlobalGameServerInfo.Instance.FindServerData(CurGameServerID);
            if (val != null && val.ServerType == CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType) return;
            DeleteQuestDialogPvpUI();
            if (CSUtils.Instance.IsHUDMainBtnState)
            {
                return;
            }

            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Scenario)
            {
                return;
            }
            // 전체 다운로드
            long nPlayerConditionValue = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 21044);
            if (nPlayerConditionValue != (long)LanvoTra.cfg_ConditionState.CS_FORCEDEXIT && nPlayerConditionValue != (long)LanvoTra.cfg_ConditionState.CS_CWARDIE)
            {
                if (!ResourceMgr.Instance.IsAllDataDownLoaded())
                {
                    MsgSystem.Instance.OnMsg("SYS_Game_Download");
                    return;
                }
            }

            OpenSubMenu();
            Delete_5560_WIN_Nation();
            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_House)
            {
                RequestLeaveGuildAgit(BGMapState.BGMapS_Scenario);
                return;
            }
            else
            {
                if (CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_Scenario))
                {
                    string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                    DeHighLightControl<BitButton>(path, "5133_BTN_GoToWar");
                    DeleteResourceSubInfoWindow();
                }
            }
        }

        /// <summary>
        /// Requests civil-war user info; the window itself is opened by whatever handles the reply.
        /// The special-quest check is made before the request.
        /// </summary>
        void ButtonClicked_5142_BTN_CWar(BitControl source)
        {
            OpenSubMenu();
            CSPlayer.Instance.CheckSpecialQuestComplete(13025);
            CSCWarManager.Instance.ReqeustCwarUerinfo();
        }

        void ButtonClicked_5117_BTN_GWar(BitControl source)
        {
            OpenSubMenu();
            CSPlayer.Instance.CheckSpecialQuestComplete(13026);
            OpenGuildWarWindow();
        }

        void ButtonClicked_5143_BTN_PlayerBuff(BitControl source)
        {
            OpenSubMenu((int)SubMenuType.ST_BONUS);
        }

        /// <summary>
        /// Event info is fetched by a single command keyed to the player's account id; this method
        /// opens no window itself.
        /// </summary>
        void ButtonClicked_5106_BTN_Event(BitControl source)
        {
            OpenSubMenu();
            long PlayerAID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PACKET_CG_EVENT_INFO, VarOwnerType.CommandOwnerType, PlayerAID);
        }

        /// <summary>
        /// Toggle: the first click creates the coupon window and the next click deletes it.
        /// </summary>
        void ButtonClicked_5154_BTN_HudCoupon(BitControl source)
        {
            string win_path = UIPathInfo.Instance.GetGUIPath("GUI/Utils/5584_WIN_Coupon");
            BitWindow win = FindGUIWindow(win_path);
            if (win == null)
            {
                win = AddGUIObject(win_path, 0, 0);
            }
            else
            {
                DeleteGUIObject(win);
            }
        }

        /// <summary>
        /// Only the one server type tested here opens the event page; on every other server type
        /// the button does nothing.
        /// </summary>
        void ButtonClicked_5109_BTN_SpecialEvent(BitControl source)
        {
            if (GlobalConfig.Instance.GetServerType() == ServerType.CHINA)
            {
                CallOpenEventPage();
            }
        }

        void ButtonClicked_5146_BTN_TutorialTip(BitControl source)
        {
            OpenTutorialTip();
        }

        void ButtonClicked_5111_BTN_Scenario(BitControl source)
        {
            Open_5297_WIN_ScenarioModeUI();
        }

        void ButtonClicked_5297_BTN_End(BitControl source)
        {
            Delete_5297_WIN_ScenarioModeUI();
        }

        void ButtonClicked_5159_BTN_Return(BitControl source)
        {
            CSPlayer.Instance.ReqChangeGameServer();
        }

        /// <summary>
        /// On non-mobile builds the chat output window is moved back to its default position before
        /// both chat windows are shown.
        /// </summary>
        void ButtonClicked_5134_BTN_Chat(BitControl source)
        {
            if (!GlobalConfig.Instance.IsMobile())
            {
                ResetPos_5101_WIN_ChatingOutput();
            }
            instance.SetActive_5101_WIN_ChatingOutput(true);
            instance.SetActive_5100_WIN_ChatingInput(true);
        }

        void ButtonClicked_5134_BTN_BanUser(BitControl source)
        {
            OpenSubMenu();
            Open_5102_WIN_ChatingBanUser();
        }

        void ButtonClicked_5102_BTN_End(BitControl source)
        {
            Delete_5102_WIN_ChatingBanUser();
        }

        void ButtonClicked_5102_BTN_AddUser(BitControl source)
        {
            Open_5119_WIN_ChatingBanInput();
        }

        /// <summary>
        /// The user to unban is identified by the id stored on the clicked row's button.
        /// </summary>
        void ButtonClicked_5102_BTN_FreeUser(BitControl source)
        {
            CSGameConnector.Instance.RequestDeleteChatBan(source.VarkeyValue);
        }

        void ButtonClicked_5119_BTN_End(BitControl source)
        {
            Delete_5119_WIN_ChatingBanInput();
        }

        void ButtonClicked_5119_BTN_Confirm(BitControl source)
        {
            RequestChatBanUI();
        }

        /// <summary>
        /// Sends the nation id and the target position id as data variables 17 and 18, then the
        /// march command, all keyed to the player's account id. The two variables are sent first,
        /// ahead of the command that follows them.
        /// </summary>
        public void GoToWarOnScenario(long NationID, long TPOS_ID)
        {
            long PlayerAID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17, NationID, VarOwnerType.DataVarValueList, PlayerAID);
            CSGameConnector.Instance.SendVarOne(18, TPOS_ID, VarOwnerType.DataVarValueList, PlayerAID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PACKET_CG_WARMARRY_FROM_SENARIO, VarOwnerType.CommandOwnerType, PlayerAID);
        }

        void ButtonClicked_5114_BTN_HUDBOTTOM_Trade(BitControl source)
        {
            IsTradeAlarmState = false;
            Open5576_WIN_Trade();
            OpenSubMenu();
        }

        /// <summary>
        /// The tutorial highlights on this button are cleared only when the troops window is not
        /// yet open; the window is then opened on its General tab in either case.
        /// </summary>
        void ButtonClicked_5115_BTN_General(BitControl source)
        {
            IsCmdAlarmState = false;
            string CommanderPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
            BitWindow win = FindGUIWindow(CommanderPath);
            if (win == null)
            {
                DeHighLightControl(source, (long)GM_GSTEP.GM_GSTEP_HIRE_ON);
                DeHighLightControl(source, (long)GM_GSTEP.GM_GSTEP_ORGANIZE_ON);
                DeHighLightControl(source, (long)GM_GSTEP.GM_GSTEP_SKILL_SELECT_ON);
                DeHighLightControl(source, (long)GM_GSTEP.GM_GSTEP_RANKUP_ON);
                DeHighLightControl(source, (long)GM_GSTEP.GM_GSTEP_EQUIP);
                DeHighLightControl(source, (long)GM_GSTEP.GM_GSTEP_EQUIP_ON); //EQUIPMENT
                DeHighLightControl(source, (long)GM_GSTEP.GM_GSTEP_EXP_HERO_UNLOCK);
            }
            Add_5554_WIN_Troops("5554_TAB_General");
            ClearQuestDialog();
            OpenSubMenu();
        }

        /// <summary>
        /// On non-mobile builds, a player with the equipment-installation quest active also gets
        /// the troops window, so the gear and commander windows are open together.
        /// </summary>
        void ButtonClicked_5118_BTN_Reinforce(BitControl source)
        {
            Open_5202_WIN_Gear();
            IsReinforceAlarmState = false;
            CSPlayer.Instance.CheckSpecialQuestComplete(13009);
            if (!GlobalConfig.Instance.IsMobile())
            {
                if (CSPlayer.Instance.GetPlayerInfo().IsHavingQuestIng(LanvoTra.BattleQuest.ManToManQuestID.InstallCommanderEquipment))
                {
                    Add_5554_WIN_Troops("5554_TAB_General");
                }
            }
            OpenSubMenu();
        }


        void ButtonClicked_5138_BTN_Pub(BitControl source)
        {
            Open5555_WIN_Pub("5555_TAB_Pub");
            OpenSubMenu();
        }

        /// <summary>
        /// The ranking window is blocked until all data is downloaded, like the map buttons.
        /// </summary>
        public void ButtonClicked_5298_BTN_Rank(BitControl source)
        {
            // 전체 다운로드
            if (!ResourceMgr.Instance.IsAllDataDownLoaded())
            {
                MsgSystem.Instance.OnMsg("SYS_Game_Download");
                return;
            }
            Open_5500_WIN_MyRanking();
            OpenSubMenu();
        }

        void ButtonClicked_5137_BTN_Store(BitControl source)
        {
            OpenSubMenu();
            Add_5367_WIN_Store("5367_TAB_Silver");
            CSPlayer.Instance.CheckSpecialQuestComplete(13018);
            CheckStoreAlarm();
        }

        /// <summary>
        /// Cash store contents come from the server's reply to this command. The mileage and
        /// cash-store alarm checks run right after the request is sent.
        /// </summary>
        void ButtonClicked_5145_BTN_HUDBOTTOM_Cash(BitControl source)
        {
            long PlayerAID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PACKET_CG_CASHSTORE_REQUEST, VarOwnerType.CommandOwnerType, PlayerAID);

            OpenSubMenu();
            CheckMileageAlarm();
            CheckCashStoreAlarm();
        }

        void ButtonClicked_5116_BTN_Guild(BitControl source)
        {
            Request_5540_WIN_Guild();
            CSPlayer.Instance.CheckSpecialQuestComplete(13029);
            OpenSubMenu();
        }

        /// <summary>
        /// Clears the two dungeon-related tutorial highlights before opening dungeon mode.
        /// </summary>
        void ButtonClicked_5135_BTN_Combination(BitControl source)
        {
            DeHighLightControl(source, (long)GM_GSTEP.GM_GSTEP_DUNGEON_ON);
            DeHighLightControl(source, (long)GM_GSTEP.GM_GSTEP_EXP_DUNGEON_UNLOCK_ON);
            OpenDungeonMode();
            OpenSubMenu();
        }

        void ButtonClicked_5113_BTN_PVP(BitControl source)
        {
            long PlayerAID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.PACKET_CG_DUEL_DATA, VarOwnerType.CommandOwnerType, PlayerAID);
            OpenSubMenu();
        }

        void ButtonClicked_5133_BTN_Mission(BitControl source)
        {
            OpenSubMenu();
            CSPlayer.Instance.CheckSpecialQuestComplete(13020);
            DeHighLightControl(source, (long)GM_GSTEP.GM_GSTEP_SUPERIOR_ON);
            OpenMissionLeft(0);
        }


        /// <summary>
        /// Toggle: the mission view opens when it is not found and closes when it is.
        /// </summary>
        void ButtonClicked_5133_BTN_MissionCount(BitControl source)
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5139_WIN_MissionView");
            BitWindow win = FindGUIWindow(path);
            if (win == null)
            {
                OpenMissionView();
            }
            else
            {
                CloseMissionView();
            }
        }

        void ButtonClicked_5133_BTN_OpenView(BitControl source)
        {
            OpenSubMenu();
            OpenMissionView();
        }
        void ButtonClicked_5133_BTN_CloseView(BitControl source)
        {
            OpenSubMenu();
            CloseMissionView();
        }
        /// <summary>
        /// Two buttons share this handler. The one named 5133_BTN_KorGold opens an external shop
        /// page in the browser, and any other name opens the in-game gold recharge.
        /// </summary>
        void ButtonClicked_5133_BTN_Gold(BitControl source)
        {
            OpenSubMenu();

            if (source.name == "5133_BTN_KorGold")
            {
                Application.OpenURL("https://shop.example/itemshop/shop_item_list.asp");
            }
            else
            {
                CallReChargeGold();
            }
        }
        void ButtonClicked_5133_BTN_History(BitControl source)
        {
            OpenSubMenu();
            Open_5390_WIN_Barracks();
        }

        /// <summary>
        /// Upgrading is refused when the player data value read with key 21028 is already at or
        /// above the requirement from the WorldProvince CSV row for the current castle level. For
        /// example, a requirement of 5 with a value of 5 gives the can't-upgrade message; with a
        /// value of 4 the button is hidden and the build-up message is shown.
        /// </summary>
        void ButtonClicked_5133_BTN_UpgradeCastle(BitControl source)
        {
            OpenSubMenu();
            DeHighLightControl(source);

            long nCastleLevel = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0 /* MYSELF */, 21008);                        // 현재 성 레벨

            long NeedLevel = CSVDataParser.Instance.GetCSVIntData("WorldProvince", "WP_REQ_LV", nCastleLevel);
            long nBarracksLevel = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0 /* MYSELF */, 21028);

            if (nBarracksLevel >= NeedLevel)
            {
                MsgSystem.Instance.OnMsg("NSYS_CANTUPGRADE_MAIN_BLD");
            }
            else
            {
                source.Visible = false;
                DeHighLightControl(source);
                MsgSystem.Instance.OnMsg("NSYS_BUILDUP_CASTLE");
            }
        }

        void ButtonClicked_5133_BTN_Credit(BitControl source)
        {
        }


        void ButtonClicked_5133_BTN_Option(BitControl source)
        {
            OpenSubMenu();
            string win_path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5148_WIN_Option");
            // Two server types tested here use a separate option prefab; all others use the
            // default one.
            if (GlobalConfig.Instance.GetServerType() == ServerType.DAUM_MOBILE ||
                GlobalConfig.Instance.GetServerType() == ServerType.DAUM_MOBILE_Test)
            {
                win_path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5148_WIN_Option_Mobile");
            }

            // Toggle: a new window gets its button states refreshed and the battle-view effect
            // group set to not hidable, and a window that is already open is deleted.
            BitWindow win = FindGUIWindow(win_path);
            if (win == null)
            {
                win = AddGUIObject(win_path, 0, 0);

                Update_ButtonsOf5148_WIN_Option(win);

                win.SetHidableControl<BitGroup>("5148_GRP_BattleViewEffect", false);
            }
            else
            {
                DeleteGUIObject(win);
            }
        }
    }
}
