/*
 * Builds the list of HUD window paths for each game mode and registers it in _hudPathDic under a
 * HUDType key; it also draws a software mouse cursor. Each Add_HUDPath_ method follows the same
 * steps: it creates a new list and adds the windows shared by that mode. It then adds windows by
 * platform via IsMobile, adds WIN_PhaseEx in the editor or for GM players, and stores the list
 * with Dictionary.Add. Conditions are checked once, at registration, so later changes to platform,
 * GM status or server are not reflected until a list is rebuilt. For the cursor,
 * InitMouseCursorImage must run first, SetChangedMouseCursor hides or shows the system cursor, and
 * DrawChangeCursor paints the texture while the system cursor is hidden.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelbeTra
{
    public partial class GUIManager
    {
		/// <summary>
		/// Registers the _Default HUD. With no optional windows it holds 11 shared paths plus 4 on
		/// mobile (15 in total) or 15 on other platforms (26 in total). The PhaseEx and Return
		/// checks can each add one more.
		/// </summary>
		public void Add_HUDPath_Default()
		{
				// A new list is made on every call, so each HUDType entry owns its own list and no
				// two modes share one.
				List<string> hudList = new List<string>();
				// Each raw asset path goes through UIPathInfo.Instance.GetGUIPath, and the stored
				// value is that method's result, not the literal string. Adds run in order, so the
				// list keeps this order.
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5107_WIN_Profile"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5121_WIN_CoolStrengthen"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5143_WIN_PlayerBuff"));
				// This entry and the HudCoupon one come from the CompulsoryGUI_Kor folder, not
				// CompulsoryGUI, so the paths in one list do not all share a root.
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5112_WIN_HalidomAlarm"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5156_WIN_AchieveCompen"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5142_WIN_CWar"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5117_WIN_GuildWar"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5106_WIN_Event"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen"));

				// IsMobile picks one of two mutually exclusive sets. Mobile gets a short menu,
				// coupon and letter set, while the other branch adds the full row of per-feature
				// windows.
				if (GlobalConfig.Instance.IsMobile()) {
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5126_WIN_CoolMenu"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_Letter"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5127_WIN_CoolInfo"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5154_WIN_HudCoupon"));
				} else {
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5155_WIN_CurServer"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5120_WIN_CoolLevy"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5122_WIN_CoolGoToWar"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5123_WIN_CoolTraining"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5146_WIN_TutorialTip"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5298_WIN_Rank"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission"));
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP"));
				}
				
				// This check repeats in every method in this file. It is read only once, when the
				// list is built, so a player who becomes a GM later gets no PhaseEx window until
				// the list is rebuilt.
				if(GlobalConfig.IsEditor() || CSPlayer.Instance.IsGM())
				{
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
				}

				// The Return window depends on the type of the current game server, so the server
				// ID is looked up at this point.
				long currentServerID = GlobalConfig.Instance.CurGameServerID;
				LanvoTra.CSGlobalGameServerInfo.GameServerData currentGSData
						= LanvoTra.CSGlobalGameServerInfo.Instance.FindServerData(currentServerID);
				// FindServerData may give null. The null test comes first, so an unknown server ID
				// skips the Return window and does not throw.
				if (currentGSData != null &&
						(currentGSData.ServerType == LanvoTra.CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType)) {
						hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5159_WIN_Return"));
				}

				// Dictionary.Add throws ArgumentException if _Default is already a key, so this
				// method can run only once for each dictionary unless that entry is removed first.
				_hudPathDic.Add(HUDType._Default, hudList);
		}

		/// <summary>
		/// Registers the _Scenario HUD. It has the same shared windows as _Default, plus
		/// 5111_WIN_ScenarioMode added before GuideOpen. Its non-mobile branch lacks Cash, Pub,
		/// Rank, Guild and Trade, and it has no server-type check for Return.
		/// </summary>
		public void Add_HUDPath_Scenario()
		{
			List<string> hudList = new List<string>();
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5107_WIN_Profile"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5121_WIN_CoolStrengthen"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5143_WIN_PlayerBuff"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5112_WIN_HalidomAlarm"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5156_WIN_AchieveCompen"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5142_WIN_CWar"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5117_WIN_GuildWar"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5106_WIN_Event"));
			// This is the only entry that separates the shared part of this list from _Default's.
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5111_WIN_ScenarioMode"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen"));

			if (GlobalConfig.Instance.IsMobile())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5126_WIN_CoolMenu"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_Letter"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5127_WIN_CoolInfo"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5154_WIN_HudCoupon"));
			}
			else
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5155_WIN_CurServer"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5120_WIN_CoolLevy"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5122_WIN_CoolGoToWar"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5123_WIN_CoolTraining"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5146_WIN_TutorialTip"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP"));
			}
			
			if(GlobalConfig.IsEditor() || CSPlayer.Instance.IsGM())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
			}
			
			// Like every other method in this file, this throws if the key is already present.
			_hudPathDic.Add(HUDType._Scenario, hudList);
		}

		/// <summary>
		/// Registers the _GCity HUD. It is the _Default layout plus the GChaosRank and BadgeBtn
		/// windows, and it has no Return window. Counts: 13 shared, then 4 more on mobile or 15
		/// more on other platforms.
		/// </summary>
		public void Add_HUDPath_GuildCity()
		{
			List<string> hudList = new List<string>();
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5107_WIN_Profile"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5121_WIN_CoolStrengthen"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5143_WIN_PlayerBuff"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5112_WIN_HalidomAlarm"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5156_WIN_AchieveCompen"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5142_WIN_CWar"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5117_WIN_GuildWar"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5106_WIN_Event"));
			// These two windows also appear in the _GChaos list below, so both modes show the
			// chaos rank and the badge button.
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5917_WIN_HUD_GChaosRank"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/RankUI/6014_WIN_BadgeBtn"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6004_WIN_GuideOpen"));

			if (GlobalConfig.Instance.IsMobile())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5126_WIN_CoolMenu"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_Letter"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5127_WIN_CoolInfo"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5154_WIN_HudCoupon"));
			}
			else
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5155_WIN_CurServer"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5120_WIN_CoolLevy"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5122_WIN_CoolGoToWar"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5123_WIN_CoolTraining"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5146_WIN_TutorialTip"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5298_WIN_Rank"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP"));
			}
			
			if(GlobalConfig.IsEditor() || CSPlayer.Instance.IsGM())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
			}
			
			_hudPathDic.Add(HUDType._GCity, hudList);
		}

		/// <summary>
		/// Registers _GHouse_Me. Its shared part has eight entries and drops CWar, GuildWar and
		/// GuideOpen. Both platform branches add a CallRaid window, and the mobile branch also adds
		/// SearchNearEnemy from the agit-war folder.
		/// </summary>
		public void Add_HUDPath_GuildHouse_Me()
		{
			List<string> hudList = new List<string>();
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5107_WIN_Profile"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5121_WIN_CoolStrengthen"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5143_WIN_PlayerBuff"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5112_WIN_HalidomAlarm"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5156_WIN_AchieveCompen"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5106_WIN_Event"));

			if (GlobalConfig.Instance.IsMobile())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5126_WIN_CoolMenu"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_Letter"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5127_WIN_CoolInfo"));
				// SearchNearEnemy appears only in the mobile branch. The non-mobile branch has no
				// counterpart for it.
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5913_WIN_SearchNearEnemy"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/HUDMainUI/5154_WIN_HudCoupon"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/6013_WIN_CallRaid"));
			}
			else
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5155_WIN_CurServer"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5120_WIN_CoolLevy"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5122_WIN_CoolGoToWar"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5123_WIN_CoolTraining"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5146_WIN_TutorialTip"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5298_WIN_Rank"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5114_WIN_Trade"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6013_WIN_CallRaid"));
			}
			
			if(GlobalConfig.IsEditor() || CSPlayer.Instance.IsGM())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
			}
			
			_hudPathDic.Add(HUDType._GHouse_Me, hudList);
		}

		/// <summary>
		/// Registers _GHouse_Other. None of the main HUD windows are used. The list starts with
		/// five agit-war windows (time, help, out, guild info and swag info).
		/// </summary>
		public void Add_HUDPath_GuildHouse_Other()
		{
			List<string> hudList = new List<string>();
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5900_WIN_AWarTime"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5901_WIN_AWarDescHelp"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5902_WIN_AWarOut"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5903_WIN_AWarGuildInfo"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5904_WIN_AWarSwagInfo"));

			// Mobile adds the chat window and enemy search. Other platforms add only the
			// current-server display.
			if (GlobalConfig.Instance.IsMobile())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5172_WIN_GWarChat"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5913_WIN_SearchNearEnemy"));
			}
			else
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5155_WIN_CurServer"));
			}
			
			if(GlobalConfig.IsEditor() || CSPlayer.Instance.IsGM())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
			}
			
			_hudPathDic.Add(HUDType._GHouse_Other, hudList);
		}
		
		/// <summary>
		/// Registers _GChaos. The list mixes guild-war windows with the bottom deco bar from the
		/// main HUD, and it has nine shared entries.
		/// </summary>
		public void Add_HUDPath_GuildChaos()
		{
			List<string> hudList = new List<string>();
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5903_WIN_AWarGuildInfo"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/6012_WIN_ChaosWarMyInfo"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"));

			// These windows show the chaos-mode back button, points, rank, badge, buff and count.
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5914_WIN_HUD_Back"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5916_WIN_HUD_GChaosPoint"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5917_WIN_HUD_GChaosRank"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/RankUI/6014_WIN_BadgeBtn"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5918_WIN_HUD_GChaosBuff"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5921_WIND_HUD_GChaosCount"));

			// On mobile only the chat window is added. Other platforms get five shop and feature
			// shortcuts and no chat window.
			if (GlobalConfig.Instance.IsMobile())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5172_WIN_GWarChat"));
			}
			else
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5135_WIN_CombiMission"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5113_WIN_PVP"));
			}
			
			if(GlobalConfig.IsEditor() || CSPlayer.Instance.IsGM())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
			}
			
			_hudPathDic.Add(HUDType._GChaos, hudList);
		}

		/// <summary>
		/// Registers _Dungeon_Normal. It differs from _Dungeon_Private only in its third entry, the
		/// StrongholdHP window here against DunTime there. Both platform branches are otherwise the
		/// same.
		/// </summary>
		public void Add_HUDPath_Dungeon_Normal()
		{
			List<string> hudList = new List<string>();
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5531_WIN_Operation"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5533_WIN_Reservist"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5534_WIN_StrongholdHP"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5172_WIN_GWarChat"));

			// Mobile gets the dungeon's own SearchNearEnemy (the 5539 one, not 5913). Other
			// platforms get the description help window.
			if (GlobalConfig.Instance.IsMobile())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5539_WIN_SearchNearEnemy"));
			}
			else
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5530_WIN_DescHelp"));
			}
			
			if(GlobalConfig.IsEditor() || CSPlayer.Instance.IsGM())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
			}
			
			_hudPathDic.Add(HUDType._Dungeon_Normal, hudList);
		}

		/// <summary>
		/// Registers _Dungeon_Private. It is the same as _Dungeon_Normal except that it shows the
		/// dungeon timer in place of the stronghold HP bar.
		/// </summary>
		public void Add_HUDPath_Dungeon_Private()
		{
			List<string> hudList = new List<string>();
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5531_WIN_Operation"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5533_WIN_Reservist"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5441_WIN_DunTime"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5172_WIN_GWarChat"));

			if (GlobalConfig.Instance.IsMobile())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5539_WIN_SearchNearEnemy"));
			}
			else
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5530_WIN_DescHelp"));
			}
			
			if(GlobalConfig.IsEditor() || CSPlayer.Instance.IsGM())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
			}
			
			_hudPathDic.Add(HUDType._Dungeon_Private, hudList);
		}
		/// <summary>
		/// Registers _Dungeon_GWar. There is no else branch, so non-mobile platforms get only the
		/// three shared windows plus PhaseEx when it applies.
		/// </summary>
		public void Add_HUDPath_Dungeon_Gwar()
		{
			List<string> hudList = new List<string>();
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5160_WIN_GWarMainInfo"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5161_WIN_Guide"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDGWar/5172_WIN_GWarChat"));

			if (GlobalConfig.Instance.IsMobile())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5539_WIN_SearchNearEnemy"));
			}
			
			if(GlobalConfig.IsEditor() || CSPlayer.Instance.IsGM())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
			}
			
			_hudPathDic.Add(HUDType._Dungeon_GWar, hudList);
		}

		/// <summary>
		/// Registers _Dungeon_Jewel. Unlike the main-HUD modes, the Profile window is added only on
		/// mobile. Other platforms get seven shop and feature shortcuts in its place.
		/// </summary>
		public void Add_HUDPath_JewelDungeon()
		{
			List<string> hudList = new List<string>();
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom"));
			hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/6008_WIN_JewelDunHelp"));
			
			if (GlobalConfig.Instance.IsMobile())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5107_WIN_Profile"));
			}
			else
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5137_WIN_Store"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5118_WIN_Reinforce"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5115_WIN_General"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5145_WIN_Cash"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5138_WIN_Pub"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5298_WIN_Rank"));
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5116_WIN_Guild"));
			}
			
			if(GlobalConfig.IsEditor() || CSPlayer.Instance.IsGM())
			{
				hudList.Add(UIPathInfo.Instance.GetGUIPath("GUI/SCN_Map/WIN_PhaseEx"));
			}
			
			_hudPathDic.Add(HUDType._Dungeon_Jewel, hudList);
		}

        /// <summary>
        /// Loads the single cursor texture used here. DrawChangeCursor reads
        /// _currentCursorTexture's size, so this must run before the first draw while the cursor is
        /// hidden.
        /// </summary>
        public void InitMouseCursorImage()
        {
            _cursorAttackTexture = ImgFactory.LoadImage("Img/CompulsoryImg/Icon/CURSOR_01");

            // The current texture is simply the attack texture, so every hidden-cursor state draws
            // this same image.
            _currentCursorTexture = _cursorAttackTexture;
        }

        /// <summary>
        /// Only toggles the system cursor's visibility; the texture is not changed. Cursor_Normal
        /// shows it, and the three combat states hide it so that DrawChangeCursor takes over. Any
        /// other enum value leaves visibility as it was.
        /// </summary>
        public void SetChangedMouseCursor(MouseCursorState State)
        {
            switch (State)
            {
                case MouseCursorState.Cursor_Normal:
                    {
                        Cursor.visible = true;
                    }
                    break;
                case MouseCursorState.Cursor_Attack:
                    {
                        Cursor.visible = false;
                    }
                    break;
                case MouseCursorState.Cursor_Defense:
                    {
                        Cursor.visible = false;
                    }
                    break;
                case MouseCursorState.Cursor_Tactic:
                    {
                        Cursor.visible = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Draws the software cursor only while the system cursor is hidden, so the two cursors
        /// never appear at once. GUI.DrawTexture works only during Unity's OnGUI pass, so this must
        /// be called from there.
        /// </summary>
        public void DrawChangeCursor()
        {
            if (Cursor.visible == false)
            {
                // The texture's pixel size is passed through MainScreenController before use, and
                // the results set the drawn size of the rectangle.
                float width = MainScreenController.GetXLength(_currentCursorTexture.width);
                float height = MainScreenController.GetYLength(_currentCursorTexture.height);

                // Centers the rectangle on the mouse. Input.mousePosition counts y from the
                // bottom, while GUI space counts y from the top, so y is flipped against
                // CurScreen_Height. Example: mouse (400, 300), screen height 768, size 32×32 gives
                // x = 400 − 16 = 384 and y = 768 − 300 − 16 = 452.
                cursorRect.x = Input.mousePosition.x - width / 2;
                cursorRect.y = MainScreenController.CurScreen_Height - Input.mousePosition.y - height / 2;
                // cursorRect is a field reused on every draw, so no new Rect is built per frame.
                cursorRect.width = width;
                cursorRect.height = height;

                GUI.DrawTexture(cursorRect, _currentCursorTexture);
            }
        }
    }
}
