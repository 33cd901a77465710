/*
 * Static handlers that turn pointer events on map sprites into game actions;
 * CSCharacterObjectInfo.Set_CharacterObjectEventHandler binds them as its mouse delegates, and
 * each one receives the sprite plus an SPClickEventArgs button number. Click actions run on
 * mouse-up. SPMouseUp first filters out blocked states, then sends left clicks through
 * DisPatchSpriteLeftEvent and right clicks through DisPatchSpriteRightEvent. Both switch on the
 * sprite's SPType and call the map controllers or the GUI manager, passing Par1 and Par2. Enter
 * and exit swap hover and resting animations in matching pairs, so changing one side usually means
 * changing the other.
 */
using UnityEngine;

public static class CSCharacterEventResponse
{
	/// <summary>
	/// Returns 1 while the right button is held, else 2 while the middle button is held, else 0. A
	/// left press and no press both give 0, and right wins when right and middle are held together.
	/// </summary>
	public static int GetCurrentMouseButtonNumber()
	{
		if (Input.GetMouseButton(1))
		{
			return 1;
		}
		if (Input.GetMouseButton(2))
		{
			return 2;
		}
		return 0;
	}

	public static void SPMouseDown(CSCharacterObjectInfo info, SPClickEventArgs e)
	{
		if (!CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable)
		{
			return;
		}
		if (CSPlayer.Instance.IsAutoBatting())
		{
			return;
		}
	}

	public static void SPMouseUp(CSCharacterObjectInfo info, SPClickEventArgs e)
	{
		// Checks run in this order: auto battle, then an open message dialog or ESS window, then
		// the global handler switch. Any one of them ends the click with no action.
		if (CSPlayer.Instance.IsAutoBatting())
		{
			return;
		}
		if (MsgSystem.Instance.IsMSGDialogOpend || CSPlayer.Instance.IsESSOpened)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log(string.Concat(new object[]
				{
					"SPMouseUp failed ",
					BitFormsManager.Instance.IsModalWindowOpened()
				}));
			}
			return;
		}
		if (!CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("SPMouseUp IsEventHandlerEnable failed " + CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable);
			}
			return;
		}
		// A null argument is treated as a left click, so callers may pass null to fire the left
		// action.
		if (e == null)
		{
			CSCharacterEventResponse.DisPatchSpriteLeftEvent(info, new SPClickEventArgs(0));
			return;
		}
		// Button 2 (middle) matches neither branch and is dropped.
		if (e.MouseButton == 0)
		{
			CSCharacterEventResponse.DisPatchSpriteLeftEvent(info, e);
		}
		else if (e.MouseButton == 1)
		{
			CSCharacterEventResponse.DisPatchSpriteRightEvent(info, e);
		}
	}

	/// <summary>
	/// Left-click action for one sprite. It re-reads the handler switch and the display flag, stops
	/// if the pointer is over UI, and otherwise dispatches on SPType with Par1 and Par2 as the
	/// target's arguments.
	/// </summary>
	private static void DisPatchSpriteLeftEvent(CSCharacterObjectInfo info, SPClickEventArgs e)
	{
		if (!CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable)
		{
			return;
		}
		if (CSUtils.Instance.IsDisalbeDisPlay)
		{
			return;
		}
		Vector3 vector = Input.mousePosition;
		// On mobile with at least one touch, the first touch position replaces the mouse position
		// for the UI test, so a tap is tested where the finger is.
		if (GlobalConfig.Instance.IsMobile() && Input.touchCount > 0)
		{
			vector.x = Input.GetTouch(0).position.x;
			vector.y = Input.GetTouch(0).position.y;
		}
		// When UICamera.Raycast hits a UI element at that point, the click belongs to the UI and
		// no sprite action runs.
		if (UICamera.Raycast(vector))
		{
			return;
		}
		if (info != null)
		{
			bool flag = false;
			// The current game server is looked up by its ID. A shared server narrows the dispatch
			// to three sprite types, and a missing server entry counts as not shared.
			long curGameServerID = GlobalConfig.Instance.CurGameServerID;
			LanvoTra.CSGlobalGameServerInfo.GameServerData gameServerData = LanvoTra.CSGlobalGameServerInfo.Instance.FindServerData(curGameServerID);
			if (gameServerData != null && gameServerData.ServerType == LanvoTra.CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType)
			{
				flag = true;
			}
			if (flag)
			{
				// Both branches release the camera's mouse movement and call OpenSubMenu(100)
				// before dispatching, so these two calls run even for sprite types that have no
				// case.
				CSCameraManager.Instance.MCam.Temp_FreeMouseMove();
				MelbeTra.GUIManager.Instance.OpenSubMenu(100);
				// On a shared server only dungeon objects, the hall of fame and the shared server
				// gate respond.
				switch (info.SPType)
				{
				case SpriteObjectType.SPOT_DungeonTObj:
					CSLocalMapViewController.Instance.OnDunObjectLeftClicked(info.Par1, info.Par2);
					break;
				case SpriteObjectType.SPOT_HallofFame:
					MelbeTra.GUIManager.Instance.OnClickedHallofFame();
					break;
				case SpriteObjectType.SPOT_ShareServerGate:
					MelbeTra.GUIManager.Instance.OnClickedShareServer();
					break;
				}
			}
			else
			{
				CSCameraManager.Instance.MCam.Temp_FreeMouseMove();
				MelbeTra.GUIManager.Instance.OpenSubMenu(100);
				switch (info.SPType)
				{
				case SpriteObjectType.SPOT_LocalFarm:
					CSLocalMapViewController.Instance.OnLocalFarmClicked(info.Par1, info.Par2);
					break;
				case SpriteObjectType.SPOT_LocalIron:
					CSLocalMapViewController.Instance.OnLocalIronClicked(info.Par1, info.Par2);
					break;
				case SpriteObjectType.SPOT_LocalOtherUser:
					CSLocalMapViewController.Instance.OnLocalOtherUserClicked(info.Par1, info.Par2);
					break;
				case SpriteObjectType.SPOT_LocalSilver:
					CSLocalMapViewController.Instance.OnLocalSilverClicked(info.Par1, info.Par2);
					break;
				case SpriteObjectType.SPOT_MyBuilding:
					// On mobile, a tap on the main building (Par1 equal to
					// GlobalVar.MainBuildingID) goes to the first child sprite of type
					// SPOT_QuestAlarm, using that sprite's Par1, and the return skips
					// OnMyBuildingClicked. With no such child, it falls through to the normal
					// building click.
					if (GlobalConfig.Instance.IsMobile() && info.Par1 == GlobalVar.MainBuildingID)
					{
						foreach (CSObjectSprite cSObjectSprite in info.GetComponentsInChildren<CSObjectSprite>())
						{
							if (cSObjectSprite.SPType == SpriteObjectType.SPOT_QuestAlarm)
							{
								CSLocalMapViewController.Instance.OnQuestAlarmClicked(cSObjectSprite.Par1);
								return;
							}
						}
					}
					CSLocalMapViewController.Instance.OnMyBuildingClicked(info.Par1);
					break;
				case SpriteObjectType.SPOT_WorldAsset:
					CWorldMapViewController.Instance.OnWorldAssetClicked(info.Par1);
					break;
				case SpriteObjectType.SPOT_WorldCity:
					CWorldMapViewController.Instance.OnWorldCityClicked(info.Par1);
					break;
				case SpriteObjectType.SPOT_ScenarioNat:
					CSLocalMapViewController.Instance.OnTroopsClicked(info.Par1, info.Par2);
					break;
				case SpriteObjectType.SPOT_DungeonTObj:
					CSLocalMapViewController.Instance.OnDunObjectLeftClicked(info.Par1, info.Par2);
					break;
				case SpriteObjectType.SPOT_QuestAlarm:
					CSLocalMapViewController.Instance.OnQuestAlarmClicked(info.Par1);
					break;
				case SpriteObjectType.SPOT_Halidom:
					CSLocalMapViewController.Instance.OnHalidomClicked(info.Par1);
					break;
				case SpriteObjectType.SPOT_Recommend:
					CSLocalMapViewController.Instance.OnRecommendClicked();
					break;
				case SpriteObjectType.SPOT_LotteryQuest:
					CSLocalMapViewController.Instance.OnLotteryQuestClicked();
					break;
				case SpriteObjectType.SPOT_EnterGuild:
					CSLocalMapViewController.Instance.OnEnterGuildClicked();
					break;
				case SpriteObjectType.SPOT_GuildAgitBld:
					// Clicks on a guild agit building do nothing unless the guild manager reports
					// the building with that program ID as active.
					if (LanvoTra.PlayerData.GuildManager.Instance.isActiveGuildAgitBldByProgramID(info.Par1))
					{
						CSLocalMapViewController.Instance.OnGuildAgitBldClicked(info.Par1);
					}
					break;
				case SpriteObjectType.SPOT_GuildArea:
					MelbeTra.GUIManager.Instance.Open_5599_WIN_GuildAreaInfo(info.Par1);
					break;
				case SpriteObjectType.SPOT_HallofFame:
					MelbeTra.GUIManager.Instance.OnClickedHallofFame();
					break;
				case SpriteObjectType.SPOT_ShareServerGate:
					MelbeTra.GUIManager.Instance.OnClickedShareServer();
					break;
				case SpriteObjectType.SPOT_ManToMan:
					MelbeTra.GUIManager.Instance.OnClickManToMan();
					break;
				case SpriteObjectType.SPOT_JoyStic:
					CSCameraManager.Instance.MCam.Test_SetMovePosition(info.Par1);
					break;
				case SpriteObjectType.SPOT_GuildChaos:
					// Par2 holds an account ID here. The player's own ID opens the info window
					// directly; any other ID sends a request for that user's city info.
					if (info.Par2 == CSPlayer.Instance.GetAID())
					{
						MelbeTra.GUIManager.Instance.Open_5601_WIN_GuildChaosUserInfo(info.Par2);
					}
					else
					{
						CSPlayer.Instance.RequestOtherUserinfo(CSPlayer.RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_CITY, info.Par2);
					}
					break;
				case SpriteObjectType.SPOT_JewelDungeon:
				{
					// After the quest PvP dialog is cleared, a HUD main button state ends the
					// click. Otherwise, inside the guild house the move goes through the
					// leave-agit request. Anywhere else the background switches straight to the
					// jewel nation map, and on a successful switch the resource sub info window is
					// removed.
					MelbeTra.GUIManager.Instance.DeleteQuestDialogPvpUI();
					if (CSUtils.Instance.IsHUDMainBtnState)
					{
						return;
					}
					MelbeTra.GUIManager.Instance.OpenSubMenu(100);
					if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_House)
					{
						MelbeTra.GUIManager.Instance.RequestLeaveGuildAgit(BGMapState.BGMapS_Jewel_Nation);
					}
					else if (CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_Jewel_Nation))
					{
						string uIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
						MelbeTra.GUIManager.Instance.DeleteResourceSubInfoWindow();
					}
					break;
				}
				}
			}
		}
	}

	/// <summary>
	/// Right-click action. Of the listed sprite types only dungeon objects react; every other type
	/// reaches a break with no effect.
	/// </summary>
	private static void DisPatchSpriteRightEvent(CSCharacterObjectInfo info, SPClickEventArgs e)
	{
		if (!CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable)
		{
			return;
		}
		if (info != null)
		{
			switch (info.SPType)
			{
			case SpriteObjectType.SPOT_MyBuilding:
			case SpriteObjectType.SPOT_LocalFarm:
			case SpriteObjectType.SPOT_LocalIron:
			case SpriteObjectType.SPOT_LocalOtherUser:
			case SpriteObjectType.SPOT_LocalSilver:
			case SpriteObjectType.SPOT_WorldAsset:
			case SpriteObjectType.SPOT_WorldCity:
			case SpriteObjectType.SPOT_ScenarioNat:
				break;
			case SpriteObjectType.SPOT_DungeonTObj:
				CSLocalMapViewController.Instance.OnDunObjectRightClicked(info.Par1, info.Par2);
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// Hover start. It is skipped when IsSmartPhone is true, during auto battle, or with handlers
	/// off. Each case here has a counterpart in SPMouseExit that restores the resting look.
	/// </summary>
	public static void SPMouseEnter(CSCharacterObjectInfo info, SPClickEventArgs e)
	{
		if (!CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable)
		{
			return;
		}
		if (CSPlayer.Instance.IsAutoBatting())
		{
			return;
		}
		if (GlobalConfig.IsSmartPhone())
		{
			return;
		}
		if (info != null)
		{
			switch (info.SPType)
			{
			case SpriteObjectType.SPOT_MyBuilding:
			{
				info.PlayAnim("Hover");
				long buildingLV = CSPlayer.Instance.GetBuildingLV(info.Par1);
				// An unbuilt building (level 0) shown as a sprite also gets a tooltip. The
				// ObjectType check guarantees the cast to CSObjectSprite yields a non-null object.
				if (buildingLV == 0L && info.GetObjectType() == CSCharacterObjectInfo.ObjectType.SPRITE)
				{
					CSObjectSprite csobjectSprite = info as CSObjectSprite;
					MelbeTra.GUIManager.Instance.OpenMyBuildingTooltip(csobjectSprite.Sprite, info.Par1);
					break;
				}
				break;
			}
			case SpriteObjectType.SPOT_GuildAgitBld:
				if (LanvoTra.PlayerData.GuildManager.Instance.isActiveGuildAgitBldByProgramID(info.Par1))
				{
					info.PlayAnim("Hover");
				}
				break;
			case SpriteObjectType.SPOT_WorldCity:
				// Attaches a hover outline sprite to the city at a fixed offset. SPMouseExit
				// detaches it by the same path string, so the two strings must match.
				CWorldMapViewController.Instance.AttatchCitySprite(info.Par1, "World2/Etcs/World_HoverCity_Line", new Vector3(0.2f, -4.1f, 0f));
				break;
			case SpriteObjectType.SPOT_HallofFame:
			{
				// The hall of fame animation name comes from CSFreeWar, with false on enter and
				// true on exit.
				string animationName = CSFreeWar.Instance.GetAnimationName(false);
				info.PlayAnim(animationName);
				break;
			}
			case SpriteObjectType.SPOT_ScenarioNat:
			{
				// Scenario troops pick one of three hover looks. A sprite in IdleStand goes to
				// IdleHover; otherwise a cleared troop position plays Lose_Hover; otherwise it
				// plays Hover and opens an NPC dialog keyed by Par2.
				bool flag = CSPlayer.Instance.GetPlayerInfo(0L).IsClearTroopsPos(info.Par1, info.Par2);
				if (info.GetObjectType() == CSCharacterObjectInfo.ObjectType.SPRITE)
				{
					CSObjectSprite csobjectSprite2 = info as CSObjectSprite;
					if (csobjectSprite2.Sprite.GetCurAnim() != null && csobjectSprite2.Sprite.GetCurAnim().name == "IdleStand")
					{
						csobjectSprite2.PlayAnim("IdleHover");
					}
					else if (flag)
					{
						csobjectSprite2.PlayAnim("Lose_Hover");
					}
					else
					{
						csobjectSprite2.PlayAnim("Hover");
						CSLocalMapViewController.Instance.MakeNPCDialLog(csobjectSprite2.Par2);
					}
				}
				break;
			}
			case SpriteObjectType.SPOT_DungeonTObj:
				CSLocalMapViewController.Instance.OnDunObejctMouseEnter(info.Par1, info.Par2);
				break;
			case SpriteObjectType.SPOT_JoyStic:
				info.PlayAnim("Hover_01");
				break;
			default:
				// Unlisted types log their type when CSUtils.IsDebug is true and try a generic
				// Hover. PlayAnim returns false when that animation is missing, and the miss is
				// only logged.
				if (CSUtils.IsDebug())
				{
					Debug.Log("info.SPType :" + info.SPType.ToString());
				}
				if (!info.PlayAnim("Hover") && CSUtils.IsDebug())
				{
					Debug.Log("Hover 애니가 없음:" + info.name);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Hover end, mirroring SPMouseEnter case by case. It has no smartphone check, so it also runs
	/// when an exit is fired on phones.
	/// </summary>
	public static void SPMouseExit(CSCharacterObjectInfo info, SPClickEventArgs e)
	{
		if (!CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable)
		{
			return;
		}
		if (CSPlayer.Instance.IsAutoBatting())
		{
			return;
		}
		if (info != null)
		{
			switch (info.SPType)
			{
			case SpriteObjectType.SPOT_MyBuilding:
			{
				info.PlayAnim("Stand");
				long buildingLV = CSPlayer.Instance.GetBuildingLV(info.Par1);
				// The tooltip is closed for any level-0 building, matching the level-0 condition
				// that opened it on enter.
				if (buildingLV == 0L)
				{
					MelbeTra.GUIManager.Instance.CloseMyBuildingTooltip(info.name, info.Par1);
				}
				break;
			}
			case SpriteObjectType.SPOT_LocalSilver:
				// Silver spots return to Active when Par1 is positive, and to Stand when it is
				// zero or negative.
				if (info.Par1 > 0L)
				{
					info.PlayAnim("Active");
				}
				else
				{
					info.PlayAnim("Stand");
				}
				break;
			case SpriteObjectType.SPOT_GuildAgitBld:
				// Guild agit buildings go back to Stand when active and to Disable when not, so
				// inactive ones keep their disabled look after a hover.
				if (LanvoTra.PlayerData.GuildManager.Instance.isActiveGuildAgitBldByProgramID(info.Par1))
				{
					info.PlayAnim("Stand");
				}
				else
				{
					info.PlayAnim("Disable");
				}
				break;
			case SpriteObjectType.SPOT_WorldCity:
				CWorldMapViewController.Instance.DetatchCitySprite(info.Par1, "World2/Etcs/World_HoverCity_Line");
				break;
			case SpriteObjectType.SPOT_HallofFame:
			{
				string animationName = CSFreeWar.Instance.GetAnimationName(true);
				info.PlayAnim(animationName);
				break;
			}
			case SpriteObjectType.SPOT_ScenarioNat:
			{
				bool flag = CSPlayer.Instance.GetPlayerInfo(0L).IsClearTroopsPos(info.Par1, info.Par2);
				if (info.GetObjectType() == CSCharacterObjectInfo.ObjectType.SPRITE)
				{
					CSObjectSprite csobjectSprite = info as CSObjectSprite;
					// Reverses the enter choice: IdleHover returns to IdleStand, a cleared
					// position plays Lose, and otherwise the sprite plays Stand and the NPC dialog
					// opened on enter is deleted.
					if (csobjectSprite.Sprite.GetCurAnim() != null && csobjectSprite.Sprite.GetCurAnim().name == "IdleHover")
					{
						csobjectSprite.PlayAnim("IdleStand");
					}
					else if (flag)
					{
						csobjectSprite.PlayAnim("Lose");
					}
					else
					{
						csobjectSprite.PlayAnim("Stand");
						MelbeTra.GUIManager.Instance.DeleteNPCDialog();
					}
				}
				break;
			}
			case SpriteObjectType.SPOT_DungeonTObj:
				CSLocalMapViewController.Instance.OnDunObjectMouseExit(info.Par1, info.Par2);
				break;
			case SpriteObjectType.SPOT_JoyStic:
				info.PlayAnim("Normal_01");
				break;
			default:
				// Generic types try Stand and fall back to Stand_01 when Stand is missing.
				if (!info.PlayAnim("Stand"))
				{
					if (CSUtils.IsDebug())
					{
						Debug.Log("Stand 애니가 없음:" + info.name);
					}
					info.PlayAnim("Stand_01");
				}
				break;
			}
		}
	}

	public static void SPMouseOver(CSCharacterObjectInfo info, SPClickEventArgs e)
	{
		if (!CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable)
		{
			return;
		}
		if (CSPlayer.Instance.IsAutoBatting())
		{
			return;
		}
	}

	public static void SPMouseDrag(CSCharacterObjectInfo info, SPClickEventArgs e)
	{
		if (!CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable)
		{
			return;
		}
		if (CSPlayer.Instance.IsAutoBatting())
		{
			return;
		}
	}
}
