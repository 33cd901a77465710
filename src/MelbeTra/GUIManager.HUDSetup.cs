/*
 * Builds the HUD and keeps it in step with the player's progress. InitHUDMenuOfSmart deletes the
 * HUD windows that the given HUD type does not list. It then adds the listed windows that pass
 * their level, server and player-data gates, and records each window it actually adds in
 * HUDUIList. CheckHUDMenu then refreshes those windows in a fixed order. CheckHUDEnableDisableUI
 * unlocks main-deco buttons by main building level and ends in CheckHUDMouseLeftUI, which picks a
 * tutorial highlight. The national-war indicator and its start/end notices share the IsCwaringMsg
 * flag, so each notice is shown once per state change.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MelbeTra
{
public partial class GUIManager
{
	/// <summary>
	/// Shows exactly one indicator on the war window, chosen by the war state. Default shows the
	/// box2 animation with the play label, Readying shows box3 with the time label, Idle shows the
	/// box1 animation with the rd label, and any other state shows only the info label. Each branch
	/// first stops or hides the other indicators, so a state change never leaves two of them
	/// showing.
	/// </summary>
	public void SetEffect_5142_BOX_Cwar()
	{
		BitWindow bitWindow = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5142_WIN_CWar"));
		if( bitWindow == null ) return;

		BitAniBox box1 = bitWindow.GetControlByType<BitAniBox>("5142_BOX_Cwar_1");
		BitAniBox box2 = bitWindow.GetControlByType<BitAniBox>("5142_BOX_Cwar_2");

		BitBox box3 = bitWindow.GetControlByType<BitBox>("5142_BOX_Cwar_3");
		BitLabel textInfo = bitWindow.GetControlByType<BitLabel>("5142_LBL_Cwar_0");
		BitLabel textRd = bitWindow.GetControlByType<BitLabel>("5142_LBL_Cwar_1");
		BitLabel textPlay = bitWindow.GetControlByType<BitLabel>("5142_LBL_Cwar_2");
		BitLabel textTime = bitWindow.GetControlByType<BitLabel>("5142_LBL_Cwar_3");
		// All seven controls are required; if any lookup fails, the window is left exactly as it
		// was.
		if(box1==null || box2==null || box3==null || textInfo==null || textRd==null || textPlay==null || textTime==null) return;

		// When the right HUD is enabled, every indicator is stopped or hidden and the whole window
		// is disabled, whatever the war state.
		if(IsEnableRightHUD)
		{
			if(box1.IsPlayAni)	box1.StopBoxAni();
			if(box2.IsPlayAni)	box2.StopBoxAni();
			box3.Visible = false;
			textInfo.Visible = false;
			textRd.Visible = false;
			textPlay.Visible = false;
			textTime.Visible = false;

			bitWindow.Enabled = false;
		}
		else
		{
			long mainBuildingLV = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
			// Below level 21 the window's Enabled flag is not set here, so it keeps whatever value
			// it had before.
			if(mainBuildingLV >= 21)
			{
				 bitWindow.Enabled = true;
			}
			

			// 왕좌를 획득하지 못한 상태
			if( CSPlayer.Instance.GetPlayerData(0, 21069) <= 0 ) return;

			// Reached only when player data (0, 21069) is positive; otherwise the controls keep
			// their previous visibility.
			LanvoTra.PlayerData.CWaringState CWState = CSPlayer.Instance.GetCWaringState();
			if(CWState == LanvoTra.PlayerData.CWaringState.CWaringState_Default)
			{
				if(box1.IsPlayAni)	box1.StopBoxAni();

				box3.Visible = false;
				textInfo.Visible = false;
				textRd.Visible = false;
				textTime.Visible = false;

				if(!box2.IsPlayAni)	box2.StartBoxAni();
				textPlay.Visible = true;
			}
			else if(CWState == LanvoTra.PlayerData.CWaringState.CWaringState_Readying)
			{
				if(box1.IsPlayAni)	box1.StopBoxAni();
				if(box2.IsPlayAni)	box2.StopBoxAni();

				textInfo.Visible = false;
				textRd.Visible = false;
				textPlay.Visible = false;

				box3.Visible = true;
				textTime.Visible = true;
			}
			else if(CWState == LanvoTra.PlayerData.CWaringState.CWaringState_Idle)
			{
				if(box2.IsPlayAni)	box2.StopBoxAni();

				box3.Visible = false;
				textInfo.Visible = false;
				textPlay.Visible = false;
				textTime.Visible = false;

				if(!box1.IsPlayAni)	box1.StartBoxAni();
				textRd.Visible = true;
			}
			else
			{
				if(box1.IsPlayAni)	box1.StopBoxAni();
				if(box2.IsPlayAni)	box2.StopBoxAni();

				box3.Visible = false;
				textRd.Visible = false;
				textPlay.Visible = false;
				textTime.Visible = false;

				textInfo.Visible = true;
			}
		}
	}
	/// <summary>
	/// Refreshes the indicator first, then uses IsCwaringMsg to fire the start or end notice once
	/// per change. Example: the states Default, Readying, Idle, Default give one start notice with
	/// sound at Readying, nothing at Idle, and one end notice at the final Default.
	/// </summary>
	public void CheckEffect_5142_BOX_Cwar()
	{
		SetEffect_5142_BOX_Cwar();

		// 왕좌를 획득하지 못한 상태
		long king_NationID = CSPlayer.Instance.GetPlayerData(0, 21069);
		// Returning here leaves IsCwaringMsg untouched, so a pending end notice waits until this
		// value becomes positive again.
		if( king_NationID <= 0 ) return;

		// 전쟁상태 알림
		LanvoTra.PlayerData.CWaringState CWState = CSPlayer.Instance.GetCWaringState();
		if(CWState != LanvoTra.PlayerData.CWaringState.CWaringState_Default)
		{
			// 전쟁상태일때 메시지 1번만 출력
			if(!IsCwaringMsg)
			{
				// The flag is set before the sound and message, so later calls in any non-default
				// state skip this block.
				IsCwaringMsg = true;

				CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/PvP",false);
				MsgSystem.Instance.OnMsg("CWARSYS_START_NOTICE");
			}
		}
		else
		{
			// 전쟁 상태가 끝났을 알림 메시지
			if(IsCwaringMsg)
			{
				// Only a true-to-false change posts the end notice; calls that stay in Default do
				// nothing.
				IsCwaringMsg = false;

				MsgSystem.Instance.OnMsg("CWARSYS_END_NOTICE");
			}
		}
	}

	/// <summary>
	/// Runs every per-feature HUD refresh in a fixed order, reading the main building level once
	/// and passing it to the button-gating step. Most of the called refreshes look up their windows
	/// by path, so this is meant to run after the windows have been added.
	/// </summary>
	public void CheckHUDMenu()
	{
		CheckHUDMenuTxt();

		long mainBuildLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
		Update_5133_GRP_UpgradeCastle();
		
		// 메인 메뉴 활성화
		CheckHUDEnableDisableUI(mainBuildLv);

		// 퀘스트 & 시나리오
		Update_5111_WIN_ScenarioMode();

		// 빌딩퀘스트
		CheckBtnMissionView();

		// 월드퀘스트
		Update_5133_GRP_MissionState();

		// 국가전
		CheckEffect_5142_BOX_Cwar();		


		// gwar 정보
		UpdateGwarHUDUI();


		UpdateGuideHUDUI();

		// HUD 알림
		CheckHUDAlarm();

		// 업적보상
		Update_5156_BOX_AchieveEffect();

		// At main building level 2 or below, while quest 1 is not completed, the cool levy button
		// is disabled; this method never re-enables it.
		if(mainBuildLv <= 2 && CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestCom(1) == false)
		{
			string formPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5120_WIN_CoolLevy");
			SetEnableControl<BitButton>(FindGUIForm(formPath), "5120_BTN_CoolLevy", false);
		}
	}

	/// <summary>
	/// 빌딩 레벨업시에 HUD 메뉴 UI를 강제로 추가한다.(전쟁정보, 가이드, 길드전 등)
	/// </summary>
	public void AddHUD_LevelUP( long mainBuildLv )
	{
		// 국가전
		long bdLevel = CSVDataParser.Instance.GetCSVIntData("HUDMenu", "HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_CountryWar);
		// This is an equality test, not >=, so each window is added only on the exact level from
		// the HUDMenu table. Example: if the table gives 15, a level-up to 15 adds the window and
		// a level-up to 16 does nothing. Lower and higher levels get these windows through the >=
		// gates in InitHUDMenuOfSmart instead.
		if(mainBuildLv == bdLevel)
		{
			// 버튼
			string strPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5142_WIN_CWar");
			// The IsOpened check stops a second copy of the window from being added if it already
			// exists.
			if(!IsOpened(strPath))
			{
				AddGUIObject(strPath);
			}
		}



		// 가이드
		long bdLevel_Guide = CSVDataParser.Instance.GetCSVIntData("HUDMenu", "HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_Guide);
		// Same exact-level rule as above, using the guide threshold.
		if(mainBuildLv == bdLevel_Guide)
		{
			// 버튼
			string strPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen");
			if(!IsOpened(strPath))
			{
				AddGUIObject(strPath);
			}
		}


		// 길드전
		long bdLevel_Gwar = CSVDataParser.Instance.GetCSVIntData("HUDMenu", "HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_GuildWar);
		// Same exact-level rule as above, using the guild war threshold.
		if(mainBuildLv == bdLevel_Gwar)
		{
			// 버튼
			string strPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5117_WIN_GuildWar");
			if(!IsOpened(strPath))
			{
				AddGUIObject(strPath);
			}
		}
	}

	/// <summary>
	/// Enables or disables main-deco buttons by main building level, then hands over to
	/// CheckHUDMouseLeftUI. On shared game servers, or when display is disabled, it returns before
	/// any level gating. If highlighting is not yet allowed, it retries itself on a timer.
	/// </summary>
	public void CheckHUDEnableDisableUI(long MainBuildingLv)
	{
		// hud2Path keeps the top deco path. On mobile, hudPath switches to the bottom deco, so
		// bitWindow is the bottom window on mobile and the top window elsewhere.
		string hudPath =  UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");		string hud2Path = hudPath;
		if(GlobalConfig.Instance.IsMobile())
		{
			hudPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom");
		}

		BitWindow bitWindow = FindGUIWindow(hudPath);		BitWindow bitWindow2 = FindGUIWindow(hud2Path);
		// Both windows must exist; otherwise nothing is changed, including the gold buttons.
		if(bitWindow == null || bitWindow2 == null) return;

		ServerType serverType = GlobalConfig.Instance.GetServerType();
		// Shows at most one gold button: the China one on CHINA, none on either Japan type, and
		// the Kor one on every other server type.
		if(serverType == ServerType.CHINA)
		{
			bitWindow2.SetHidableControl<BitButton>("5133_BTN_ChaGold", true);
			bitWindow2.SetHidableControl<BitButton>("5133_BTN_JpnGold", false);
			bitWindow2.SetHidableControl<BitButton>("5133_BTN_KorGold", false);
		}
		else if(serverType == ServerType.JAPAN || serverType == ServerType.JAPAN_TEST)
		{
			bitWindow2.SetHidableControl<BitButton>("5133_BTN_ChaGold", false);
			bitWindow2.SetHidableControl<BitButton>("5133_BTN_JpnGold", false);
			bitWindow2.SetHidableControl<BitButton>("5133_BTN_KorGold", false);
		}
		else
		{
			bitWindow2.SetHidableControl<BitButton>("5133_BTN_ChaGold", false);
			bitWindow2.SetHidableControl<BitButton>("5133_BTN_JpnGold", false);
			bitWindow2.SetHidableControl<BitButton>("5133_BTN_KorGold", true);
		}



		bool IsShareGameServerType = false;
		long serverID = GlobalConfig.Instance.CurGameServerID;
		LanvoTra.CSGlobalGameServerInfo.GameServerData serverData = LanvoTra.CSGlobalGameServerInfo.Instance.FindServerData(serverID);
		if(serverData != null && serverData.ServerType == LanvoTra.CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType)
		{
			// 합동 서버라면 
			IsShareGameServerType = true;
		}

		// Shared game servers stop here, so their buttons keep the state that InitHUDMenuOfSmart
		// gave them.
		if(IsShareGameServerType) return;
		

		if(CSUtils.Instance.IsDisalbeDisPlay) return;

		if( !SwitchCheckHighlight )
		{
			// The timer is given the method name and null arguments, and the method returns
			// without touching any button. It runs again after 0.2 seconds.
			SGTimer.ReserveFunctions(0.2f,"CheckHUDEnableDisableUI",null);
			return;
		}

		if(MainBuildingLv >= 1)
		{
			bitWindow.SetEnableControl<BitButton>("5133_BTN_Castle",true);
			bitWindow.SetEnableControl<BitButton>("5133_BTN_Mission",true);

			bitWindow2.SetEnableControl<BitButton>("5133_BTN_Option",true);
			bitWindow2.SetEnableControl<BitButton>("5133_BTN_Mission",true);
		}
		else
		{
			bitWindow.SetEnableControl<BitButton>("5133_BTN_Castle",false);
			bitWindow.SetEnableControl<BitButton>("5133_BTN_Mission",false);

			bitWindow2.SetEnableControl<BitButton>("5133_BTN_Option",false);
			bitWindow2.SetEnableControl<BitButton>("5133_BTN_Mission",false);
		}
		// This unconditional call overrides the level-0 branch, so the top window's Option button
		// ends up enabled at every level.
		bitWindow2.SetEnableControl<BitButton>("5133_BTN_Option",true);	
		

		if(GlobalConfig.Instance.IsMobile())
		{
			// The mobile main menu opens at main building level 5, or earlier once the training
			// building reaches level 4. Example: main level 3 with training level 4 enables it;
			// training level 3 disables it.
			if(MainBuildingLv >= 5)
			{
				bitWindow.SetEnableControl<BitButton>("5133_BTN_MainMenu",true);
				
			}
			else
			{
				long trainingBuildingLV = CSPlayer.Instance.GetBuildingLV(GlobalVar.TrainingBuildingID);
				if(trainingBuildingLV >= 4)
				{
					bitWindow.SetEnableControl<BitButton>("5133_BTN_MainMenu",true);
				}
				else
				{
					bitWindow.SetEnableControl<BitButton>("5133_BTN_MainMenu",false);
				}
			}
		}


		// 군단 
		if(MainBuildingLv >= 6)
		{
			// 첫 시나리오 플레이 중 
			if(MainBuildingLv == 6)
			{
				// At exactly level 6, Go To War is enabled only while quest 10101 is in progress.
				// Above 6 it is always enabled, and below 6 it is always disabled.
				long questid = 10101;
				if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(questid) == true){
					bitWindow.SetEnableControl<BitButton>("5133_BTN_GoToWar",true);
				}
				else{
					bitWindow.SetEnableControl<BitButton>("5133_BTN_GoToWar",false);
				}
			}
			else
			{
				bitWindow.SetEnableControl<BitButton>("5133_BTN_GoToWar",true);
			}
		}
		else
		{
			bitWindow.SetEnableControl<BitButton>("5133_BTN_GoToWar",false);
		}


		// The World button needs level 10 and player data (120, 22003) equal to 1. Outside that
		// flag branch, the Area button is not changed at level 10 or above.
		if(MainBuildingLv >= 10)
		{
			bitWindow.SetEnableControl<BitButton>("5133_BTN_Letter",true);
			

			// 맵
			long mapFlag = CSPlayer.Instance.GetPlayerData(120, 22003);
			if( mapFlag == 1 )
			{

				bitWindow.SetEnableControl<BitButton>("5133_BTN_World",true);

				long questid = 17;
				// While quest 17 is in progress and quest 12 is completed, Area is disabled. World
				// is highlighted unless the current map state is already World or City.
				if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(questid) == true && 
					CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestCom(12) == true){

					bitWindow.SetEnableControl<BitButton>("5133_BTN_Area",false);

					if( CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_World &&
						CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_City) {

						HighLightControl(hudPath,"5133_BTN_World",typeof(BitButton),GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
					}
				}
				else{
					
					long mapOpenFlag = CSPlayer.Instance.GetPlayerData(0, 21008);
					// Otherwise Area is the inverse of player data (0, 21008): disabled when it
					// equals 1, enabled for any other value.
					if(mapOpenFlag == 1){
						bitWindow.SetEnableControl<BitButton>("5133_BTN_Area",false);
					}
					else{
						bitWindow.SetEnableControl<BitButton>("5133_BTN_Area",true);
					}
				}
			}
			else
			{
				bitWindow.SetEnableControl<BitButton>("5133_BTN_World",false);
			}
		}
		else
		{
			bitWindow.SetEnableControl<BitButton>("5133_BTN_Area",false);
			bitWindow.SetEnableControl<BitButton>("5133_BTN_Letter",false);
			bitWindow.SetEnableControl<BitButton>("5133_BTN_World",false);
		}

		// Farmland unlocks at level 12; the grain and history groups below share the same
		// threshold.
		if(MainBuildingLv >= 12)
		{
			bitWindow.SetEnableControl<BitButton>("5133_BTN_Farmland",true);
		}
		else
		{
			bitWindow.SetEnableControl<BitButton>("5133_BTN_Farmland",false);
		}

		if(MainBuildingLv >= 12)
		{
			bitWindow2.SetHidableControl<BitLabel>("5133_LBL_Grain",true);
			bitWindow2.SetEnableControl<BitGroup>("5133_GRP_Grain",true);

			bitWindow2.SetHidableControl<BitLabel>("5133_LBL_History",true);
			bitWindow2.SetEnableControl<BitGroup>("5133_GRP_History",true);
		}
		else
		{
			bitWindow2.SetHidableControl<BitLabel>("5133_LBL_Grain",false);
			bitWindow2.SetEnableControl<BitGroup>("5133_GRP_Grain",false);

			bitWindow2.SetHidableControl<BitLabel>("5133_LBL_History",false);
			bitWindow2.SetEnableControl<BitGroup>("5133_GRP_History",false);
		}
		
		// The iron label and group unlock only at level 50.
		if(MainBuildingLv >= 50)
		{
			bitWindow2.SetHidableControl<BitLabel>("5133_LBL_Iron",true);
			bitWindow2.SetEnableControl<BitGroup>("5133_GRP_Iron",true);
		}
		else
		{
			bitWindow2.SetHidableControl<BitLabel>("5133_LBL_Iron",false);
			bitWindow2.SetEnableControl<BitGroup>("5133_GRP_Iron",false);
		}

		// 병영 시간
		string hudp_BuildingCoolTime = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5123_WIN_CoolTraining");
		BitWindow windowBuildingCoolTime = FindGUIWindow(hudp_BuildingCoolTime);
		// The count label is toggled only on non-mobile, and only when the cool training window
		// exists; it appears from level 10.
		if(windowBuildingCoolTime != null && GlobalConfig.Instance.IsMobile() == false ) 
		{
			if(MainBuildingLv >= 10)
			{
				windowBuildingCoolTime.SetHidableControl<BitLabel>("5123_LBL_COUNT",true);
			}
			else
			{
				windowBuildingCoolTime.SetHidableControl<BitLabel>("5123_LBL_COUNT",false);
			}
		}


		// 다른 곳
		CheckHUDMouseLeftUI(MainBuildingLv);
	}

	// 마우스 왼쪽버튼을 클릭해 주세요.(하이라이트 메세지)
	public void CheckHUDMouseLeftUI(long MainBuildingLv)
	{
		// While a message dialog is open, no highlight is set and the level checks are skipped.
		// The level 6, 8 and 12 blocks are independent, so within one block more than one
		// HighLightControl call can run.
		if(MsgSystem.Instance.IsMSGDialogOpend) return;

		string hudPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");

		if( MainBuildingLv == 8 )
		{
			long questid = 28;
			if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(questid) && 
				CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Scenario )
			{
				// Quest 28 in progress during the scenario map points at the castle button.
				HighLightControl(hudPath,"5133_BTN_Castle",typeof(BitButton),GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
			}		

			long questid2 = 29;
			if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestCom(questid2) && 
				CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Scenario )
			{
				string windowPath= UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
				GameObject windowObj = FindGUIObject(windowPath);
				// The Go To War highlight is added only when the troops window is not open.
				if(windowObj == null) HighLightControl(hudPath,"5133_BTN_GoToWar",typeof(BitButton),GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
			}
		}
		if( MainBuildingLv == 12 ) 
		{
			long questid = 14;
			LanvoTra.PlayerData.QuestIng questInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetQuestIng(questid);
			if(questInfo != null)
			{
				long questestVal = 0;
				questInfo.GetData(22807, out questestVal);
				// The farmland highlight needs quest 14 in progress with its value 22807 equal to
				// 1, and the player not already on the farm map.
				if(questestVal == 1)
				{
					if(CSBackGroundViewController.Instance.CurBGMapState !=  BGMapState.BGMapS_Farm)
					{
						HighLightControl(hudPath,"5133_BTN_Farmland",typeof(BitButton),GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
					}
				}
			}	


			long questid2 = 32;
			if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestCom(questid2) && 
				CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity )
			{
				HighLightControl(hudPath,"5133_BTN_GoToWar",typeof(BitButton),GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
			}	
		}
		if( MainBuildingLv == 6 ) 
		{
			long questid = 10101;
			if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(questid) && 
				CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity )
			{
				HighLightControl(hudPath,"5133_BTN_GoToWar",typeof(BitButton),GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
			}	
		}
		// From level 9 the checks run in priority order, and each early return keeps later
		// highlights from running. Quest 11 comes first, then the map-flag and terrain case, then
		// the world-map quest, and last the gear step for levels 9 to 10.
		if( MainBuildingLv >= 9 ) 
		{
			long questid = 11;
			// 성으로 돌아가기.
			if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(questid)==true){

				if(CSBackGroundViewController.Instance.CurBGMapState !=  BGMapState.BGMapS_MYCity  &&
				   CSBackGroundViewController.Instance.CurBGMapState !=  BGMapState.BGMapS_Null ){
					
					// The castle highlight is skipped in the own city and in the Null map state,
					// but the return still runs, so quest 11 blocks every later check.
					HighLightControl(hudPath,"5133_BTN_Castle",typeof(BitButton),GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);				
				}
				return;
			}

			if( MainBuildingLv >= 10 )
			{
				// 맵 활성화.
				long mapFlag = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21008);
				// Only value 2 of player data (0, 21008) with player data (0, 21044) equal to 120,
				// outside the scenario map, highlights Go To War here.
				if(mapFlag == 2){
					long Terrain = CSPlayer.Instance.GetPlayerData(0, 21044);
					if(Terrain == 120 && CSBackGroundViewController.Instance.CurBGMapState != 
						BGMapState.BGMapS_Scenario) {

						HighLightControl(hudPath,"5133_BTN_GoToWar",typeof(BitButton),GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);

						return;
					}			
				}


				long mapOpenFlag = CSPlayer.Instance.GetPlayerData(120, 22003);
				
				// 월드맵 셋팅 연결
				if(mapOpenFlag == 1){
					
					long questid2 = 17;
					if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(questid2)==true && 
						CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestCom(12) == true){
						if( CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_World ){
					
							// Unlike CheckHUDEnableDisableUI, this path highlights World on the
							// City map as well; it skips only when already on World.
							HighLightControl(hudPath,"5133_BTN_World",typeof(BitButton),GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);

							return;
						}
					}
				}

			}

			if( MainBuildingLv >= 9 && MainBuildingLv <= 10 )
			{
				// 장수 강화
				long questid2 = 12;
				if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestCom(questid2)==true
					&& CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
				{
					string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
					GameObject popup = FindGUIObject(path);
					// Go To War is highlighted only when the strengthen gear popup is not open.
					if (popup == null)
					{
						// 전투버튼 가리킴
						HighLightControl(hudPath,"5133_BTN_GoToWar",typeof(BitButton),GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
					}
				}
			}
		}
	}
	


	/// <summary>
	/// Clearing first keeps repeated calls from adding the three cool-menu paths twice.
	/// </summary>
	public void SetSmartCoolMenuHUDList()
	{
		SmartCoolMenuHUDUIList.Clear();
		SmartCoolMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5120_WIN_CoolLevy"));
		SmartCoolMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5122_WIN_CoolGoToWar"));
		SmartCoolMenuHUDUIList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5123_WIN_CoolTraining"));
	}



	/// <summary>
	/// Switches the HUD to a hudType. It first deletes the windows that are tracked but not listed
	/// for the type, then adds each listed window that passes its gate. Each window that
	/// AddGUIObject returns is recorded in HUDUIList, its enabled state is set, and the shared
	/// refreshes run. _hudPathDic[hudType] is read in both loops, so hudType must be a key there.
	/// </summary>
	void InitHUDMenuOfSmart(HUDType hudType)
	{		
		ServerType serverType = GlobalConfig.Instance.GetServerType();
		long mainBuildLv	= CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);

		// 길드턴전을 삭제 
		if(hudType != HUDType._GChaos && hudType != HUDType._GCity)
		{
			// Guild chaos UI survives only when the new type is _GChaos or _GCity.
			Delete_GuildChaosUI();
		}

		// 지정된 hud ui가 아니면 삭제하기
		for(int i = 0; i < HUDUIList.Count; i++)
		{
			string hudPath = HUDUIList[i];

			// A scenario mode window deleted here also takes its 5297 companion UI with it.
			if(!_hudPathDic[hudType].Contains(hudPath))
			{
				// 리스트에 있는 UI만 표시. 나머지는 전부 비활성화.
				BitWindow bitwindow = FindGUIWindow(hudPath);
				if(bitwindow != null)
				{
					DeleteGUIObject(bitwindow);

					if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5111_WIN_ScenarioMode"))
					{
						Delete_5297_WIN_ScenarioModeUI();
					}
				}
			}
			else
			{
				// A scenario window kept for the _Scenario type is still deleted, with its
				// companion, if the nation linked through NAT_MODE_LINK is not enterable.
				if(hudType == HUDType._Scenario)
				{
					if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5111_WIN_ScenarioMode"))
					{
						long nationID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);
						long modeLink = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_LINK", nationID);
						if(CSLocalMapViewController.Instance.IsEnterableNation(modeLink) == false)
						{
							BitWindow bitwindow = FindGUIWindow(hudPath);
							if(bitwindow != null)
							{
								DeleteGUIObject(bitwindow);
								
								Delete_5297_WIN_ScenarioModeUI();
							}
						}
					}
				}
			}
		}
		// The list is emptied after the removal pass. It is then refilled only with windows that
		// the add loop actually created.
		HUDUIList.Clear();



		bool IsShareGameServerType = false;
		long serverID = GlobalConfig.Instance.CurGameServerID;
		LanvoTra.CSGlobalGameServerInfo.GameServerData serverData = LanvoTra.CSGlobalGameServerInfo.Instance.FindServerData(serverID);
		if(serverData != null && serverData.ServerType == LanvoTra.CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType)
		{
			// 합동 서버라면 
			IsShareGameServerType = true;
		}

		List<string> deleteList = ShareServerDeleteMobileUIList();
		// 지정된 hud ui만 추가
		for(int i = 0, max = _hudPathDic[hudType].Count; i < max; ++i)
		{
			if( IsShareGameServerType ) {
				string _str = _hudPathDic[hudType][i];
				// On shared servers, entries found in the shared-server delete list are skipped.
				// The test uses the raw dictionary entry, before path resolution.
				if(deleteList.Contains(_str)==true) continue;
			}

			string hudPath = UIPathInfo.Instance.GetGUIPath(_hudPathDic[hudType][i]);
			if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5112_WIN_HalidomAlarm"))
			{
				// Each branch of this chain is a gate, and continue skips adding the window. The
				// halidom alarm appears only when player data (0, 21089) is positive.
				long haliBuffState = CSPlayer.Instance.GetPlayerData(0, 21089); // Haridom_Buff_State
				if(haliBuffState <= 0)
				{
					continue;
				}
			}
			else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5156_WIN_AchieveCompen"))
			{
				if(IsAdd_5156_WIN_AchieveCompen() == false)
				{
					continue;
				}
			}
			else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5142_WIN_CWar")) 
			{
				long bdLevel = CSVDataParser.Instance.GetCSVIntData("HUDMenu", "HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_CountryWar);
				// The war, guide and guild war windows use >= against their HUDMenu thresholds, so
				// every level from the threshold up gets them.
				if(mainBuildLv < bdLevel)
				{
					continue;
				}
			}
			else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen")) 
			{
				// 가이드 
				long bdLevel = CSVDataParser.Instance.GetCSVIntData("HUDMenu", "HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_Guide);
				if(mainBuildLv < bdLevel)
				{
					continue;
				}
			}
			else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5117_WIN_GuildWar")) 
			{
				// 길드전, 군단전  
				long bdLevel = CSVDataParser.Instance.GetCSVIntData("HUDMenu", "HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_GuildWar);
				if(mainBuildLv < bdLevel)
				{
					continue;
				}
			}
			else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5106_WIN_Event"))
			{
				long bdLevel = CSVDataParser.Instance.GetCSVIntData("HUDMenu", "HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_Event);

				// 이벤트 기간 설정
				long title_Text = CSPlayer.Instance.GetPlayerData(0, 21091);	
				// The event window needs three things: a present running, player data (0, 21091)
				// below 28, and a level at the event threshold. Example: a value of 28 hides it
				// even during a present.
				if(LanvoTra.PlayerData.GlobalInfo.Instance.IsPresentIng() == false ||
					title_Text >= 28 ||
					mainBuildLv < bdLevel )
				{
					continue;
				}
			}
			else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5111_WIN_ScenarioMode"))
			{
				long nationID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);
				long modeLink = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_LINK", nationID);
				if(CSLocalMapViewController.Instance.IsEnterableNation(modeLink) == false)
				{
					continue;
				}
			}
			else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5154_WIN_HudCoupon"))
			{
				long bdLevel = CSVDataParser.Instance.GetCSVIntData("HUDMenu", "HUDMENU_BUILDING_LV", GlobalVar.HUD_UI_Event);
				
				// The coupon window needs a PK server with one of the two listed server types,
				// plus the event level threshold; every other server skips it.
				if(GlobalConfig.Instance.IsPKServer &&  (serverType == ServerType.DAUM_MOBILE || serverType == ServerType.DAUM_MOBILE_Test ) )
				{
					if(mainBuildLv < bdLevel)
					{
						continue;
					}
				}
				else
				{
					continue;
				}
			}

			// A null result means the window is neither tracked nor configured.
			BitWindow bitwindow = AddGUIObject(hudPath,(long)hudType );

			if(bitwindow != null)
			{
				HUDUIList.Add (hudPath);

				if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5159_WIN_Return"))
				{
					// The return window skips all enabled-state handling and keeps whatever state
					// it was created with.
					continue;
				}

				// This sets the default: windows start enabled only in _GHouse_Other and _GChaos.
				// The path branches below override it per window.
				if(hudType == HUDType._GHouse_Other || hudType == HUDType._GChaos)
				{
					bitwindow.Enabled = true;

				}
				else
				{
					bitwindow.Enabled = false;
				}
				
				if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5127_WIN_CoolInfo"))
				{
					bitwindow.Enabled = true;
				}
				else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5126_WIN_CoolMenu"))
				{
					// 집중 세율 (2레벨부터)
					if(mainBuildLv >= 2)
					{
						bitwindow.Enabled = true;
					}
				}
				else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_Letter"))
				{
					// 편지 (6레벨부터)
					if(mainBuildLv >= 6)
					{
						bitwindow.Enabled = true;
					}
				}
				else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5112_WIN_HalidomAlarm"))
				{
					BitAniBox box = bitwindow.GetControlByType<BitAniBox>("5112_BOX_HalidomAlarm");
					if(box != null) box.StartBoxAni();
				}
				else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"))
				{
					if(hudType == HUDType._GChaos)
					{
						// In _GChaos, the area, castle, farmland, war and world buttons on the
						// bottom deco are disabled.
						bitwindow.SetEnableControl<BitButton>("5133_BTN_Area", false);
						bitwindow.SetEnableControl<BitButton>("5133_BTN_Castle", false);

						bitwindow.SetEnableControl<BitButton>("5133_BTN_Farmland", false);
						bitwindow.SetEnableControl<BitButton>("5133_BTN_GoToWar", false);
						bitwindow.SetEnableControl<BitButton>("5133_BTN_World", false);
					}

					if(GlobalConfig.Instance.IsMobage)
					{
						bitwindow.SetHidableControl<BitButton>("5134_BTN_BanUser",false);						
					}

					// 합동 서버라면
					if( IsShareGameServerType )
					{
						// Shared servers disable the same five buttons and also hide the main menu
						// button.
						bitwindow.SetEnableControl<BitButton>("5133_BTN_Area", false);
						bitwindow.SetEnableControl<BitButton>("5133_BTN_Castle", false);
						
						bitwindow.SetEnableControl<BitButton>("5133_BTN_Farmland", false);
						bitwindow.SetEnableControl<BitButton>("5133_BTN_GoToWar", false);
						bitwindow.SetEnableControl<BitButton>("5133_BTN_World", false);
						
						bitwindow.SetVisibleControl<BitButton>("5133_BTN_MainMenu", false);
					}
				}
				else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5913_WIN_SearchNearEnemy"))
				{
					bitwindow.Enabled = true;
					// The window is placed at an X position worked out from its style's right
					// margin.
					bitwindow.ForceSetXPosition( MainScreenController.GetXLength(bitwindow.Style.margin.right) );

				}
				else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5917_WIN_HUD_GChaosRank"))
				{
					Update_5917_Btn(bitwindow);
					bitwindow.Enabled = true;
				}
				else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/RankUI/6014_WIN_BadgeBtn"))
				{
					bitwindow.Enabled = true;
				}
				else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5914_WIN_HUD_Back"))
				{
					BitButton backBtn = bitwindow.GetControlByType<BitButton>("5914_BTN_Back");
					backBtn.Enabled = false;
					
					backBtn.SetDelayEnable(true, 2.0f);
				}
				else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5918_WIN_HUD_GChaosBuff"))
				{
					bitwindow.Visible = true;
				}
				else if(hudPath == UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/6013_WIN_CallRaid"))
				{
					bitwindow.Enabled = true;
				}

			}
		}



		// This runs only after the windows have been added, because the refreshes look them up by
		// path and mostly skip any window that is missing.
		CheckHUDMenu();


		InitCoolTimeUIBtns();

		CheckPlusMapUI();
	}

	/// <summary>
	/// On non-mobile, this hides the cooltime init button on both cool build windows; on mobile it
	/// does nothing.
	/// </summary>
	private void InitCoolTimeUIBtns()
	{
		if( GlobalConfig.Instance.IsMobile() == false ) 
		{			
			this.SetHidableControl<BitButton> (FindGUIForm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5124_WIN_CoolBuild")), "5124_BTN_INIT_CoolTime", false);
			this.SetHidableControl<BitButton> (FindGUIForm(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5125_WIN_CoolBuild_2")), "5125_BTN_INIT_CoolTime", false);
		}
	}
}
}
