/*
 * Builds, shows, hides and removes the HUD window set for the current map or dungeon, and keeps
 * alarm flags that light badges on HUD buttons. InitHUDMenu maps the background map state to a
 * HUDType and hands it to the mobile builder or to InitHUDMenuOfWeb. That builder and
 * WakeUpDungeonHUD follow the same steps: delete windows in HUDUIList that are not in the type's
 * _hudPathDic list, clear HUDUIList, then create each wanted path and record it. HUDUIList is the
 * shared record that ActiveHUDMenu, SleepHUDMenu, DisableAllHUDUI and the dungeon helpers loop
 * over. HUDInit runs the whole setup once, and the smart phone helpers open or close menu windows
 * according to their two flags.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

using DralaTec;
using LanvoTra;


using LanvoTra.PlayerData;

namespace MelbeTra
{
	public partial class GUIManager
	{
		
        /// <summary>
        /// Adds the movement or scenario window that matches the current background map state.
        /// States other than city, scenario and guild city fall through the switch with no effect,
        /// and none of these windows are recorded in HUDUIList.
        /// </summary>
        private void CheckPlusMapUI()
        {
            BGMapState mapState = CSBackGroundViewController.Instance.CurBGMapState;
            string createUIPath = null;
            switch (mapState)
            {
                case BGMapState.BGMapS_City:
                    createUIPath = UIPathInfo.Instance.GetGUIPath ("GUI/UIMovement/5294_WIN_AreaMovement");
                    // The city area movement window is added only when it is absent, so repeated
                    // calls keep a single copy.
                    if (FindGUIObject(createUIPath) == null)
                    {
                        AddGUIObject(createUIPath);						
                    }
                    break;
                case BGMapState.BGMapS_Scenario:
                    // A value other than 100 under player data key 21044 selects the go-to-war
                    // window directly; only when it equals exactly 100 is the troop position
                    // record consulted.
                    long mainBuildingLevel = CSPlayer.Instance.GetPlayerData(0, 21044);
                    if (mainBuildingLevel != 100)
                    {
                        createUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario");
                    }
                    else
                    {
                        // The nation position comes from row 1, column TPOS_NAT of the
                        // TroopsPosition table; together with slot 1 it picks the troop position
                        // read next.
                        long nationPisotion = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", 1);
                        TroopsPos troopPos = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(nationPisotion, 1);
                        if (troopPos != null)
                        {
                            // When variable 22204 of slot 1 equals 1 the go-to-war window is
                            // chosen; for any other value no path is chosen, and slot 2 of the
                            // same position is checked, opening the scenario skip window when its
                            // 22204 equals 1.
                            long state = troopPos.GetVarValue(22204);
                            if (state == 1)
                            {
                                createUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario");
                            }
                            else
                            {
                                //캐슬에서 스킵시 상태가이상함
                                TroopsPos castleTroopPos = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(nationPisotion, 2);
                                if ((castleTroopPos != null) && (castleTroopPos.GetVarValue(22204) == 1))
                                {
                                    Open_5462_WIN_ScenarioSkip();
                                }
                            }
                            
                        }
                            
                    }
                    // Unlike the city branch this adds without a presence check, then the local
                    // map controller refreshes the go-to-war window.
                    AddGUIObject(createUIPath);
                    CSLocalMapViewController.Instance.Update5293_WIN_GoToWarScenario();
                    break;
                case BGMapState.BGMapS_Guild_City:
                    createUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5291_WIN_GuildAreaMovement");
                    // An absent guild area window is added without an immediate contents update;
                    // an existing one is refreshed with its own key name and key value.
                    BitWindow plustGuildMenuWin = FindGUIWindow (createUIPath);
                    if (plustGuildMenuWin == null) 
                    {
						AddGUIObjectWithoutUpdate(createUIPath);
                    }
                    else
                        UpdateContents(plustGuildMenuWin, plustGuildMenuWin.VarKeyName, plustGuildMenuWin.VarkeyValue);
                    break;
            }
        }
		

        /// <summary>
        /// Clears the caption text of the named button and returns quietly when the window is null;
        /// the button's enabled state is left unchanged.
        /// </summary>
        private void HUD_BTNBottomDisable(BitWindow window, string BtnName)
        {
		    if(window == null)
		        return;
			
			BitButton button = window.GetControlByType<BitButton>(BtnName);
			button.Text = string.Empty;			
        }
		
        /// <summary>
        /// Rebuilds the desktop HUD for hudType. It deletes unwanted windows, clears HUDUIList,
        /// then creates each allowed path, records it and applies placement or state per window. It
        /// ends with menu, cool-time and map refreshes.
        /// </summary>
        private void InitHUDMenuOfWeb(HUDType hudType)
        {			
			// Read once and compared below against the HUDMENU_BUILDING_LV threshold of several
			// gated windows.
			long bqBuildLevel  = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
			
			// Guild chaos UI is kept only for the chaos and guild city HUD types and removed for
			// every other type.
			if (hudType != HUDType._GChaos &&  hudType != HUDType._GCity) {
				Delete_GuildChaosUI();
			}
			
			//기존 UI 제거 
			for (int i = 0; i< HUDUIList.Count; i++)
			{
                string deleteMenuPath = HUDUIList[i];

				// A window already on screen that the new type does not list is deleted; listed
				// windows are left in place at this stage.
				if (!_hudPathDic[hudType].Contains(deleteMenuPath)) 
				{
					//해당 HUDType에 해당 UI가 포함 되어 있지 않음.
					//지워 줘야 됨.
					BitWindow destroyWindow = FindGUIWindow(deleteMenuPath);
					if(destroyWindow != null)
					{
						DeleteGUIObject(destroyWindow);
						// Deleting the scenario mode window always also deletes the 5297 scenario
						// mode UI, here and in the scenario branch below.
						if (deleteMenuPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5111_WIN_ScenarioMode"))
						{
							Delete_5297_WIN_ScenarioModeUI();
						}						
					}
				}
                else if (hudType == HUDType._Scenario && deleteMenuPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5111_WIN_ScenarioMode"))
				{
					// Even when the scenario type lists the scenario mode window, it is deleted if
					// the nation reached through the Nation table's NAT_MODE_LINK is not
					// enterable; the creation loop runs the same test.
					long meNationID   = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);
					long GoScenNation = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_LINK", meNationID);
					
					if (!CSLocalMapViewController.Instance.IsEnterableNation(GoScenNation))
					{
						BitWindow destroyWindow = FindGUIWindow(deleteMenuPath);
						if(destroyWindow != null)
						{
							DeleteGUIObject(destroyWindow);
							Delete_5297_WIN_ScenarioModeUI();
						}						
					}
				}
			}
			
			// From here on HUDUIList holds only windows created in the loop below, so a window
			// skipped by a gate or returned as null is not tracked.
			HUDUIList.Clear();
			
			//샤크 게임 서버에선 에딧샵, 대륙 이동 없앰. 
			bool bShareGameServerType = false;
			// The share server flag is true only when server data is found and its role is
			// ShareGameServerType; a missing entry counts as an ordinary server.
			long curServerIdx = GlobalConfig.Instance.CurGameServerID;
			var serverData = LanvoTra.CSGlobalGameServerInfo.Instance.FindServerData(curServerIdx);
			if (serverData != null && serverData.ServerType == LanvoTra.CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType) 
			{
				bShareGameServerType = true;
			}
			
			List<string> shareServerDeleteWebUIList = ShareServerDeleteWebUIList();
			
			// Each path first passes the share server filter, then one gate in the else-if chain;
			// any continue skips that window entirely for this build.
			for (int j = 0,max = _hudPathDic[hudType].Count; j < max; j++)
			{
				if (bShareGameServerType) {
					// On share servers the raw _hudPathDic entry, before GetGUIPath, is matched
					// against ShareServerDeleteWebUIList.
					string curPath = _hudPathDic[hudType][j];
					if (shareServerDeleteWebUIList.Contains(curPath)) {
						continue;
					}
				}
				
				
				string createUIPath = UIPathInfo.Instance.GetGUIPath(_hudPathDic[hudType][j]);
				
				if(createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5112_WIN_HalidomAlarm"))
				{	 
					long halidomState      = CSPlayer.Instance.GetPlayerData(0, 21089);
					
					// The halidom alarm is created only when player data 21089 is positive; zero
					// or a negative value skips it.
					if(halidomState <= 0) {
						continue;
					}					
				}
				else if(createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5156_WIN_AchieveCompen")) 
				{
					if(IsAdd_5156_WIN_AchieveCompen() == false) {
						continue;
					}
				}
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5111_WIN_ScenarioMode"))
				{
					long meNationID   = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);
					long GoScenNation = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_LINK", meNationID);
					
					//보급필요 지역.
					if (!CSLocalMapViewController.Instance.IsEnterableNation(GoScenNation))
						continue;
				}
                //_trade
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"))
				{
					// On Japan configs the trade window is skipped unless the server mode is
					// COMBAT_JP.
					if (GlobalConfig.Instance.IsJapan() && GlobalConfig.Instance.ServerMode != ServerMode.COMBAT_JP)
						continue;
				}
				
				//전쟁/공성전
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5142_WIN_CWar"))
				{
					// Each level gate reads its own HUDMenu row; for example, with a threshold of
					// 15, a main building level of 14 skips the window and 15 creates it.
					long uiOpenLimitLevel  = CSVDataParser.Instance.GetCSVIntData("HUDMenu","HUDMENU_BUILDING_LV",GlobalVar.HUD_UI_CountryWar);
					if (bqBuildLevel < uiOpenLimitLevel) {
						continue;
					}
				}
                else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen"))
                {
                    long uiOpenLimitLevel = CSVDataParser.Instance.GetCSVIntData("HUDMenu", "HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_Guide);
                    if (bqBuildLevel < uiOpenLimitLevel)
                    {
                        continue;
                    }
                }
				
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5117_WIN_GuildWar"))
				{
					long uiOpenLimitLevel  = CSVDataParser.Instance.GetCSVIntData("HUDMenu","HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_GuildWar);
					if (bqBuildLevel < uiOpenLimitLevel) {
						continue;
					}
				}
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5106_WIN_Event"))
				{
					long uiOpenLimitLevel  = CSVDataParser.Instance.GetCSVIntData("HUDMenu","HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_Event);
					long eventRewardCountAfterPresent  = CSPlayer.Instance.GetPlayerData(0, 21091);
					// The event window needs a running present, a 21091 count below 28 and the
					// level threshold met; a count of 28 hides it even while the present is
					// running.
					if ( ! GlobalInfo.Instance.IsPresentIng() || eventRewardCountAfterPresent>=28  || bqBuildLevel < uiOpenLimitLevel) {
						continue;
					}
						
				}
				else
				{
					//pass
				}
				
 				BitWindow newWindow = AddGUIObject(createUIPath, (long)hudType, 0);
				// A window that could not be created is skipped without being recorded.
				if (newWindow == null) {
					continue;
				}
				
				// Recorded before the setup below, so the return window stays tracked although it
				// skips that setup.
				HUDUIList.Add(createUIPath);
				
				// The return window keeps the enabled state it was created with; no default or
				// per-window setup is applied to it.
				if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5159_WIN_Return"))
				{
					continue;
				}
				
				// Default state: enabled only in the other guild house and guild chaos HUDs,
				// disabled in every other type, with a few windows below enabling themselves
				// again.
				if (hudType == HUDType._GHouse_Other || hudType == HUDType._GChaos)
				{
					newWindow.Enabled = true;
				}
				else 
				{
					newWindow.Enabled = false;
				}
				
				if (createUIPath ==  UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP"))
				{
					// Scenario and chaos layouts place PVP at 860 units, others at 580, converted
					// by GetXLength; the combination mission window uses 790 and 510, so the pair
					// stays 70 units apart in both layouts.
					if (hudType == HUDType._Scenario || hudType == HUDType._GChaos)
					{
						newWindow.ForceSetXPosition(MainScreenController.GetXLength(860));
					}
					else
					{
						newWindow.ForceSetXPosition(MainScreenController.GetXLength(580));
					}
					
					HUD_BTNBottomDisable(newWindow, "5113_BTN_HUDBOTTOM_PVP");
				}
				else if (createUIPath ==  UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"))
				{
					HUD_BTNBottomDisable(newWindow, "5115_BTN_HUDBOTTOM_General");
				}
				else if (createUIPath ==  UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild"))
				{
					HUD_BTNBottomDisable(newWindow, "5116_BTN_HUDBOTTOM_Guild");
				}					
				else if (createUIPath ==  UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"))
				{
					HUD_BTNBottomDisable(newWindow, "5118_BTN_HUDBOTTOM_Reinforce");
				}
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission"))
				{
					if (hudType == HUDType._Scenario || hudType == HUDType._GChaos)
					{
						newWindow.ForceSetXPosition(MainScreenController.GetXLength(790));
					}
					else
					{
						newWindow.ForceSetXPosition(MainScreenController.GetXLength(510));
					}
					
					HUD_BTNBottomDisable(newWindow, "5135_BTN_HUDBOTTOM_Combination");
				}
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash"))
				{
					HUD_BTNBottomDisable(newWindow, "5145_BTN_HUDBOTTOM_Cash");
				}
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"))
				{
					HUD_BTNBottomDisable(newWindow, "5137_BTN_HUDBOTTOM_Store");
 				}
				else if (createUIPath ==  UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub"))
				{
					HUD_BTNBottomDisable(newWindow, "5138_BTN_HUDBOTTOM_Pub");
				}
				else if (createUIPath ==  UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5298_WIN_Rank"))
				{
					HUD_BTNBottomDisable(newWindow, "5298_BTN_HUDBOTTOM_Rank");
				}
				else if (createUIPath ==  UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"))
				{
					// Trade sits at 580 units in the player's own guild house and at 440 in every
					// other type.
					if (hudType == HUDType._GHouse_Me)
					{
						newWindow.ForceSetXPosition(MainScreenController.GetXLength(580));
					}
					else
					{
						newWindow.ForceSetXPosition(MainScreenController.GetXLength(440));
					}
					
					HUD_BTNBottomDisable(newWindow, "5114_BTN_HUDBOTTOM_Trade");
				}
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5112_WIN_HalidomAlarm"))
				{	
					// The halidom animation starts only if its box control is found in the window.
					BitAniBox aniHalidom  = (BitAniBox) newWindow.GetControlByType<BitAniBox>("5112_BOX_HalidomAlarm");
					if(aniHalidom != null) {
						aniHalidom.StartBoxAni();
					}					
				}
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top"))
				{
					// The mission group's hidable setting is false in the guild city HUD and true
					// in every other type.
					if (hudType == HUDType._GCity)
					{
						newWindow.SetHidableControl<BitGroup>("5133_GRP_Mission", false);
					}
					else
					{
						newWindow.SetHidableControl<BitGroup>("5133_GRP_Mission", true);
					}
					// On share servers all five movement buttons of the top decoration are
					// disabled while the window itself stays.
					if(bShareGameServerType) {
						newWindow.SetEnableControl<BitButton>("5133_BTN_Area", false);
						newWindow.SetEnableControl<BitButton>("5133_BTN_Castle", false);
						newWindow.SetEnableControl<BitButton>("5133_BTN_Farmland", false);
						newWindow.SetEnableControl<BitButton>("5133_BTN_GoToWar", false);
						newWindow.SetEnableControl<BitButton>("5133_BTN_World", false);
					}
				}
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"))
				{
					// The ban user button gets hidable false only on Mobage configs; elsewhere it
					// keeps its created state.
					if (GlobalConfig.Instance.IsMobage == true)
                    {
						newWindow.SetHidableControl<BitButton>("5134_BTN_BanUser", false);
					}
				}
                else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5917_WIN_HUD_GChaosRank"))
                {
                    // The chaos rank window is refreshed and then enabled whatever the HUD type,
                    // overriding the default set above.
                    Update_5917_Btn(newWindow);
					newWindow.Enabled = true;
                }
                else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/RankUI/6014_WIN_BadgeBtn"))
                {
                    newWindow.Enabled = true;
                }
                else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5914_WIN_HUD_Back"))
                {
                    // The back button starts disabled and is handed to SetDelayEnable(true, 2f),
                    // so it does not accept a press right after creation.
                    BitButton destroyBtn = newWindow.GetControlByType<BitButton>("5914_BTN_Back");
                    destroyBtn.Enabled = false;
                    destroyBtn.SetDelayEnable(true, 2f);
                }
				else if(createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5918_WIN_HUD_GChaosBuff"))
				{
					newWindow.Visible = true;
				}
				else if(createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6013_WIN_CallRaid")) 
				{
					newWindow.Enabled = true;
				}
				else
				{
					//pass
				}
			}

			// These run after HUDUIList is final, so they see the new windows; windows
			// CheckPlusMapUI adds stay out of HUDUIList.
			CheckHUDMenu();
			InitCoolTimeUIBtns();
			CheckPlusMapUI();
		}
		
		/// <summary>
		/// Inits the main HUD menu.
		/// </summary>
		public void InitHUDMenu()
		{
			// Picks the HUD type from the map state and falls back to _Default for unlisted
			// states; chaos, guild city and jewel dungeon also close the mission view first.
			HUDType hudType = HUDType._Default;
			
			if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Scenario)
			{
				hudType = HUDType._Scenario;
			}
			else if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_House)
			{
				long hostGuildID= GuildManager.Instance.CurGuildAgit_GuildID;					
				// A host guild ID of 0 counts as the player's own house, as does a match with the
				// player's own guild ID; any other ID gives _GHouse_Other.
				if (hostGuildID != 0 && hostGuildID != GuildManager.Instance.GetMyGuildID())
				{
					hudType = HUDType._GHouse_Other;
				}
				else 
				{
					hudType = HUDType._GHouse_Me;
				}
			}
			else if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_Chaos)
			{
				CloseMissionView();
				hudType = HUDType._GChaos;
			}
			else if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_City)
			{		
				CloseMissionView();
				hudType = HUDType._GCity; 
			}
			else if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Jewel_Dungeon)
			{
				CloseMissionView();
				hudType = HUDType._Dungeon_Jewel;
			}
			else 
			{
				//pass
			}

			// Mobile configs use InitHUDMenuOfSmart and every other config uses InitHUDMenuOfWeb
			// with the same type.
			if(GlobalConfig.Instance.IsMobile()) 
			{				
				InitHUDMenuOfSmart(hudType);
			}
			else 
			{
				InitHUDMenuOfWeb(hudType);
			}
		}
		
		/// <summary>
		/// Actives the main HUD menu.
		/// </summary>
		/// <param name="isActive">If set to <c>true</c> is active.</param>
		public void ActiveHUDMenu(bool isActive)
		{
			// On deactivation the one-line chat output is updated first; the flag and background
			// are then set for every special state.
			if (!isActive) {
				Update_5103_WIN_ChatingOutputOneLine(false);
			}
			

			_isActive_HUD = isActive;
			CSLocalMapViewController.Instance.ActiveBackGround(isActive);//active ground
			
			// In NORMAL state the listed windows, buff UI and go-to-war window are toggled, plus
			// on mobile the castle upgrade and area movement windows, which are not in HUDUIList.
			if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.NORMAL)//active MainUI
			{
				CloseMissionView();
				
				if (GlobalConfig.Instance.IsMobile()) {
					if (!isActive) {
						DeHighLightControlFromAllControl();
					}
					
					SetActive_5108_WIN_DetailUserInfo(isActive);
					
				}
				
				for (int i = 0, max = HUDUIList.Count; i < max; i++)
				{
					GameObject destroyObject = FindGUIObject(HUDUIList[i]);
					if(destroyObject != null)
					{
						destroyObject.SetActive(isActive);
					}
				}
				ActiveAllPlayerBuffBuffUI(isActive);
				
				
				// The go-to-war scenario window is toggled by path because CheckPlusMapUI creates
				// it outside HUDUIList.
				string destroyPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario");

				GameObject destroyObject1 = FindGUIObject(destroyPath);
				if(destroyObject1 != null)
				{
					destroyObject1.SetActive(isActive);
				}
					
				if (GlobalConfig.Instance.IsMobile()) 
				{
					string destroyPath1 = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_UpgradeCastle");
					GameObject destroyObject2 = FindGUIObject(destroyPath1);
					if(destroyObject2 != null)
					{
						destroyObject2.SetActive(isActive);
					}
					
					string destroyPath2 = UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5294_WIN_AreaMovement");
					GameObject destroyObject3 = FindGUIObject(destroyPath2);
					
					if(destroyObject3 != null)
					{
						destroyObject3.SetActive(isActive);
					}
				}
	            
			}
			else if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.DUNGEON)
			{
				CSCharacterObjectInfoManager.Instance.ActiveAllSpriteMGObject(isActive,CSCharacterObjectInfo.ObjectType.SPRITE_MG);
				// Always passed false, so dungeon HUD windows are deactivated and dungeon info and
				// result removed even when isActive is true.
				ActiveAllDungeonHUD(false);
			}else if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.TRAIN)
			{
				
				// TRAIN state toggles only the listed windows and buff UI; states other than
				// NORMAL, DUNGEON and TRAIN change just the flag and background.
				CloseMissionView();
				
				for (int i = 0, max = HUDUIList.Count; i < max; i++)
				{
					GameObject destroyObject4 = FindGUIObject(HUDUIList[i]);
					
					if(destroyObject4 != null)
					{
						destroyObject4.SetActive(isActive);
					}
				}
				
				ActiveAllPlayerBuffBuffUI(isActive);
			}
			else 
			{
				//pass
			}
				
		}
		
		/// <summary>
		/// Sleeps the main HUD menu.(Camera Lost)
		/// </summary>
		public void SleepHUDMenu(HUDType type)
		{
			// Each listed window is deleted with argument 0, but HUDUIList is left as is until the
			// next build clears and refills it.
			for (int i = 0, max = HUDUIList.Count; i < max; i++)
			{
				
				DeleteGUIObject(HUDUIList[i],0);
			}
			
			//런타임 컨텐츠
			if (type == HUDType._Dungeon_Normal ||type == HUDType._Dungeon_Private || type == HUDType._Dungeon_GWar)
			{
				DeleteDunUIInfomation();
				DeleteDunResult();
			}
			else 
			{
				if (GlobalConfig.Instance.IsMobile()) 
				{
					string destroyPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_UpgradeCastle");
					DeleteGUIObject(destroyPath,0);
				}
				
				CloseMissionView();
				
				CSUtils.Instance.BlockingState = false;
			}
		}
		/// <summary>
		/// Disables all HUD UI.
		/// </summary>
		public void DisableAllHUDUI()
		{
			// Guarded by _isEnable_HUD, so a repeat call does nothing; this method only ever sets
			// the flag to false.
			if (!_isEnable_HUD) {
				return;
			}
			
		    for (int i = 0, max = HUDUIList.Count; i < max; i++)
			{
				BitWindow window = FindGUIWindow(HUDUIList[i]);
				if(window != null)
				{
					window.Enabled = false;
				}
			}
			
			_isEnable_HUD = false;
		}
		
		
		/// <summary>
		/// Disables all dungeon HUD.
		/// DUN에서만 사용됨.
		/// </summary>
		/// <param name="flag">If set to <c>true</c> flag.</param>
		public void DisableAllDungeonHUD(bool flag)
		{
			// Each listed window found gets Enabled set to flag, so true enables them; dungeon
			// info UI is deleted for either value.
			for (int i = 0, max = HUDUIList.Count; i < max; i++)
			{
				BitWindow window = FindGUIWindow(HUDUIList[i]);
				if(window != null)
				{
					window.Enabled = flag;
				}
			}
			
			DeleteDunUIInfomation();
		}
		
		/// <summary>
		/// Actives all dungeon HUD.
		/// 
		/// DUN에서만 나타나는 UI를 삭제해줌
		/// </summary>
		/// <param name="isActive">If set to <c>true</c> is active.</param>
		public void ActiveAllDungeonHUD(bool isActive)
		{
			// Toggles GameObject active state rather than BitWindow.Enabled, and deletes dungeon
			// info and result whether isActive is true or false.
			for (int i = 0, max = HUDUIList.Count; i < max; i++)
			{
				GameObject destroyObject = FindGUIObject(HUDUIList[i]);
				if(destroyObject != null)
				{
					destroyObject.SetActive(isActive);
				}
			}
			DeleteDunUIInfomation();
			
			DeleteDunResult();
		}
		
		/// <summary>
		/// Wakes up dungeon HUD.
		/// </summary>
		public void WakeUpDungeonHUD()
		{
			// _End is only a starting value; a default dungeon type other than EXP, PRIVATE or
			// GWAR returns before any window changes.
			GUIManager.HUDType hudType = HUDType._End;
			switch (DungeonManager.Instance.GetDefaultDungeonType())
			{
				case LanvoTra.DUNGEON_TYPE.EXP:
					hudType = HUDType._Dungeon_Normal; break;
				case LanvoTra.DUNGEON_TYPE.PRIVATE:
					hudType = HUDType._Dungeon_Private; break;
				case LanvoTra.DUNGEON_TYPE.GWAR:
					hudType = HUDType._Dungeon_GWar; break;
				default: return;
			}

			//기존 UI 제거 
			for (int i = 0; i< HUDUIList.Count; i++)
			{
				string deleteMenuPath = HUDUIList[i];
				
				// Same removal step as the web builder, without the scenario pairing; _hudPathDic
				// entries are used directly here, with no GetGUIPath.
				if (!_hudPathDic[hudType].Contains(deleteMenuPath)) 
				{
					//해당 HUDType에 해당 UI가 포함 되어 있지 않음.
					//지워 줘야 됨.
					 
					BitWindow destroyWindow = FindGUIWindow(deleteMenuPath);
					if(destroyWindow != null)
					{
						DeleteGUIObject(destroyWindow);
					}
				}
			}
			
			HUDUIList.Clear();
			
			for (int j = 0,max = _hudPathDic[hudType].Count; j < max; j++)
			{
				string createUIPath = _hudPathDic[hudType][j];
				 
				// No gates here: every path that loads is created with 0, 0 and recorded.
				BitWindow newWindow = AddGUIObject(createUIPath, 0, 0);
				
				if (newWindow == null) {
					continue;
				}
				
				HUDUIList.Add(createUIPath);
			
				// In private dungeons the help window is moved to 85, 14, both values passed
				// through GetXLength.
				if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5530_WIN_DescHelp"))
				{	
					if (hudType == HUDType._Dungeon_Private) {
						newWindow.ForceSetPosition(MainScreenController.GetXLength(85), MainScreenController.GetXLength(14));					
					}
				}
                else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5533_WIN_Reservist"))
                {	
					if (hudType == HUDType._Dungeon_Private) {
						// In private dungeons the auto dungeon group and the score button get
						// hidable false; other dungeon types keep the created state.
						newWindow.SetHidableControl<BitGroup>("5533_GRP_AutoDungeon",false);						
					}
				}
				else if (createUIPath == UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5531_WIN_Operation"))
				{	
					//개인 던젼에서는 점수 보여줄 이유 없음. 숨김.
					if (hudType == HUDType._Dungeon_Private) {
						newWindow.SetHidableControl<BitButton>("5531_BTN_Score",false);
					}
				}
				else 
				{
					//pass
				}
			}			
		}
		
		/// <summary>
		/// Runs the full HUD setup once; IsHUDInit is set only after every step, so later calls
		/// return without doing anything.
		/// </summary>
		public void HUDInit()
		{
			if (!IsHUDInit) {
				InitHUDMenu();
				Open_5101_WIN_ChatingOutput();
				Open_5100_WIN_ChatingInput();
				Add_5103_WIN_ChatingOutputOneLine();
				
				// Only desktop configs show the chat output window straight away.
				if(!GlobalConfig.Instance.IsMobile())
					instance.SetActive_5101_WIN_ChatingOutput(true);
				
				OnResizeResolution(); // last.
				
				IsHUDInit = true;
			}
		}
		
		#region Smart Phone

		/// <summary>
		/// On mobile PK servers of both DAUM mobile types, trade is removed from
		/// SmartMainMenuHUDUIList; List.Remove on an absent path does nothing, so repeat calls are
		/// harmless.
		/// </summary>
		public void CheckSmartMainMenuHUDUIList()
		{
			if (GlobalConfig.Instance.IsMobile() && GlobalConfig.Instance.IsPKServer)
			{
                if (GlobalConfig.Instance.GetServerType() == ServerType.DAUM_MOBILE ||
                    GlobalConfig.Instance.GetServerType() == ServerType.DAUM_MOBILE_Test)
				{
					// 다음 PK 서버는 거래 안한다고 증언함
					SmartMainMenuHUDUIList.Remove(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"));
				}
			}
		}
		
		/// <summary>
		/// Opens the cool main menu on smart phone.
		/// </summary>
		/// <param name='IsToggle'>
		/// Is toggle.
		/// </param>
		/// <param name='IsOpen'>
		/// Is open.
		/// </param>
		public void OpenCoolMainMenuOnSmartPhone(bool IsToggle, bool IsOpen)
		{
			// A missing window is created when IsToggle or IsOpen is true, and an existing one is
			// deleted when IsToggle is true or IsOpen is false; with toggle false and open true
			// only missing windows open.
			if (GlobalConfig.Instance.IsMobile())
			{
				// The list is cleared and these three paths are added on every call, so each entry
				// appears once.
				SmartCoolMenuHUDUIList.Clear();
				SmartCoolMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5120_WIN_CoolLevy"));
				SmartCoolMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5122_WIN_CoolGoToWar"));
				SmartCoolMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5123_WIN_CoolTraining"));
				
				// Go-to-war is disabled below level 10 and training below 16; for example, level
				// 12 enables go-to-war but disables training, and levy has no gate.
				long mainBuildingLevel = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
				
				for (int i = 0; i < SmartCoolMenuHUDUIList.Count; i++)
				{ 
					string menuUIPath = SmartCoolMenuHUDUIList[i];
										
					BitWindow menuWin = FindGUIWindow(menuUIPath);
					if (menuWin == null)
					{
						if (IsToggle || IsOpen)
						{	
							menuWin = AddGUIObject(menuUIPath);
						
							if (menuUIPath.Contains("5122_WIN_CoolGoToWar"))
							{	
								//출전
								if (mainBuildingLevel < 10)
									menuWin.Enabled = false;
							}
							else if (menuUIPath.Contains("5123_WIN_CoolTraining"))
							{   //수련
								if (mainBuildingLevel < 16)
									menuWin.Enabled = false;
							}
						}
					}
					else 
					{
						if ( IsToggle || !IsOpen)
							DeleteGUIObject(menuWin, 0);
					}  
				}
			}
		}
		
		/// <summary>
		/// Opens the main menu on smart phone.
		/// </summary>
		/// <param name='IsToggle'>
		/// Is toggle.
		/// </param>
		/// <param name='IsOpen'>
		/// Is open.
		/// </param>
		public void OpenMainMenuOnSmartPhone(bool IsToggle, bool IsOpen)
		{
			// Same rules as the cool menu, except each new window is created disabled;
			// CheckHUDMenuTxt runs after the loop whichever windows changed.
			if (GlobalConfig.Instance.IsMobile())
			{
				for (int i = 0; i < SmartMainMenuHUDUIList.Count; i++)
				{
					string menuUIPath = SmartMainMenuHUDUIList[i];
					
					BitWindow menuWin = FindGUIWindow(menuUIPath);
					if (menuWin == null)
					{
						if (IsToggle)
						{ 
							menuWin = Instance.AddGUIObject(menuUIPath);
							if(menuWin != null)
							{
								menuWin.Enabled = false;
							}
						}
						else if (IsOpen)
						{  
							menuWin = Instance.AddGUIObject(menuUIPath);
							if(menuWin != null)
								menuWin.Enabled = false;
						}
					}
					else 
					{
						if ( IsToggle)
							DeleteGUIObject(menuWin, 0);
						else if ( ! IsOpen)
							DeleteGUIObject(menuWin, 0);
					} 
				}
				
				Instance.CheckHUDMenuTxt();
			}
		}
		#endregion	
		
		// GM 버프 아이콘. 우측 하단에 매번 갱신 물어서 표시함
		public void CheckGMBufUI()
		{
			// 해당 아이콘 날리기.
			string deleteMenuPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5299_WIN_GMBuff");
			// The GM buff window is added while the global GM buff runs and is absent, passing the
			// server's tradeType; with no server data it is not added.
			if( GlobalInfo.Instance.IngGlobaGMBuf() == true ) {
				if ( FindGUIWindow(deleteMenuPath) == null ) {					
					var serverData = LanvoTra.CSGlobalGameServerInfo.Instance.FindServerData(GlobalConfig.Instance.CurGameServerID);
					if ( serverData != null ) {
						AddGUIObject(deleteMenuPath, 0, (long)serverData.tradeType);
					}
				}				
			}
			else {
				// When no GM buff runs an existing window is deleted, so each call keeps at most
				// one copy matching the buff state.
				if ( FindGUIWindow(deleteMenuPath) != null ) {
					DeleteGUIObject(deleteMenuPath);
				}
			}
		}
		
		/// <summary>
		/// The setter acts only on a real change; the general badge updates only while its button
		/// is enabled.
		/// </summary>
		public bool IsCmdAlarmState {
			get {
				return _isCmdAlarmState;
			}
			set {
				if (_isCmdAlarmState != value)
				{
					_isCmdAlarmState = value;
					
					string destroyPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General");
					if (this.IsEnableControl<BitButton>(FindGUIForm(destroyPath), "5115_BTN_HUDBOTTOM_General"))
					{
						Update_HUDAlarm(destroyPath, "5115_BOX_GeneralAlarm", _isCmdAlarmState);
					}
					
					if(GlobalConfig.Instance.IsMobile()) 
					{
						// The mobile menu mark is also written by the reinforce and pub setters,
						// so it shows whichever flag changed last, not a combination.
						Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark",_isCmdAlarmState);
					}
				}
			}
		}
		
		/// <summary>
		/// Same pattern as IsCmdAlarmState, but the mobile menu mark is updated only when the main
		/// building level is 13 or higher.
		/// </summary>
		public bool IsReinforceAlarmState 
		{
			get {
				return _isReinforceAlarmState;
			}
			set {
				if (_isReinforceAlarmState != value) 
				{
					_isReinforceAlarmState = value;
					
					string destroyPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce");
					if (this.IsEnableControl<BitButton>(FindGUIForm(destroyPath), "5118_BTN_HUDBOTTOM_Reinforce"))
					{
						Update_HUDAlarm(destroyPath, "5118_BOX_ReinforceAlarm", _isReinforceAlarmState);
					}
					
					if(GlobalConfig.Instance.IsMobile()) 
					{						
						long mainBuildingLevel = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
						
						if (mainBuildingLevel >= 13)//본성 13제 이상만 보임
						{
							Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark",_isReinforceAlarmState);
						}
					}
					
				}
			}
		}
		
		/// <summary>
		/// Same pattern again; the path is computed before the change check, so it is built even
		/// when the value is unchanged.
		/// </summary>
		public bool IsPubAlarmState
		{
			get{return _isPubAlarmState;}
			set {
				string destroyPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub");
				if (_isPubAlarmState != value) {
					_isPubAlarmState = value;
					
					if(this.IsEnableControl<BitButton>(FindGUIForm(destroyPath), "5138_BTN_HUDBOTTOM_Pub")) {
						Update_HUDAlarm(destroyPath, "5138_BOX_PubAlarm", _isPubAlarmState);
					}
					
					if(GlobalConfig.Instance.IsMobile()) {
						Update_HUDAlarm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"), "5133_BOX_MenuMark", _isPubAlarmState);
					}
				}
			}
		}

	}	
}
