/*
 * Dispatches server commands for the player. OnCommand drops data-list owners, then one switch
 * reads each command's values from the global variable store with PopMyVar, starting at Var_7, and
 * routes them to managers, models and windows. A missing value ends handling at once. Login
 * commands mostly show a notice and close the login link, and game commands usually update models
 * before refreshing windows. Some results are deferred through SGTimer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;

/// <summary>
/// 유저 패킷 받아서처리하는 디스패처(로그인과 게임은 객체가  다르다)
/// </summary>
public partial class CSPlayer : MonoBehaviour
{
    /// <summary>
    /// 게임서버에서 날라오는 커멘드 처리
    /// </summary>
    public void OnCommand(PacketCommandID CommandID, VarOwnerType OwnerType, long OwnerID)
    {
        // Values tied to a data list are never dispatched here; the whole command is dropped
        // before the switch, so no case below ever sees that owner type.
        if (OwnerType == VarOwnerType.DataList)
        {
            // The drop is logged only in debug builds; release builds return without any trace.
            if (CSUtils.IsDebug())
                Debug.Log("CriticalError OnCommand OwnerType ");
            return;
        }

        // Arguments come from the global variable store, never from the call parameters; OwnerType
        // is consulted only by the check above.
        switch (CommandID)
        {
            case PacketCommandID.PCCOMMAND_LA_FAIL_SERVER:    // 서버에 치명적인 문제가 생겨서 로그인이 종료 되었다.
                // The notice is queued before the disconnect, and most login failure cases below
                // keep that same order of notice first, then closing the login connector.
                MsgSystem.Instance.OnMsg("SYS_ConnectFail_SystemError");
                CSLoginConnector.Instance.Disconnect();
                break;

            case PacketCommandID.PCCOMMAND_LC_REQUEST_LOGIN_DENY:// 로긴 실패
                if (CSUtils.IsDebug()) Debug.Log(" PCOMMANDID_LC_REQUEST_LOGIN_DENY " + PacketCommandID.PCCOMMAND_LC_REQUEST_LOGIN_DENY.ToString());
                // A denied login gets its own notice key and then loses the login connection, just
                // like the server failure above.
                MsgSystem.Instance.OnMsg("SYS_LogIn_Discord");
                CSLoginConnector.Instance.Disconnect();
                break;

            case PacketCommandID.PCCOMMAND_LC_BLOCKING_LOGIN:    //총괄 운영원이 차단했다.
                if (CSUtils.IsDebug()) Debug.Log(" PCOMMANDID_LC_BLOCKING_LOGIN " + PacketCommandID.PCCOMMAND_LC_BLOCKING_LOGIN.ToString());
                // A blocked account uses a notice key distinct from the plain denial, so the user
                // can tell the two apart, and then the login connection is closed in the same way.
                MsgSystem.Instance.OnMsg("SYS_ConnectFail_BlockID");
                CSLoginConnector.Instance.Disconnect();
                break;

            // Unlike the other login failures, this one only shows the notice and leaves the login
            // connection open.
            case PacketCommandID.PCCOMMAND_LC_ACCOUNTID_ALREADYIN:   // 이불은 이미 로그인에 있다.
                MsgSystem.Instance.OnMsg("SYS_LogIn_DoubleIn");
                break;

            case PacketCommandID.PCCOMMAND_GL_LOGOUT_SUCCESS:        // 정상 적으로 로그아웃 성공
                // Even a normal logout goes through the notice-and-disconnect path, so the login
                // connector is closed after the logout message is queued.
                MsgSystem.Instance.OnMsg("SYS_LogOut_Disconnect");
                CSLoginConnector.Instance.Disconnect();
                break;

            case PacketCommandID.PCCOMMAND_LC_NOTICE_GAMERESTART_PAR2://게임 재 시작
                // No initializer is needed because PopMyVar assigns the out parameter before any
                // read, and a failed read returns before the variable is used.
                long GameRestartCmd;
                // Every PopMyVar below follows the same rule: values are read in slot order
                // starting at Var_7, and a missing slot leaves the whole method at once, so no
                // notice is shown and no disconnect happens for that command.
                if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out GameRestartCmd))
                    return;
                long GameRestartReson;
                // The reason in Var_8 is read only after the command in Var_7 succeeded, and it
                // reaches a message only when the restart-parameter config is on.
                if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out GameRestartReson))
                    return;
                // When the config asks for restart parameters, both raw values go into the notice.
                // Otherwise only a command value of 204 picks the maintenance text, and every
                // other value gets the generic restart text.
                if (GlobalConfig.Instance.IsGameRestartParam())
                {
                    MsgSystem.Instance.OnMsg("SYS_Notice_GameRestart2", GameRestartCmd, GameRestartReson);
                }
                else if (GameRestartCmd == 204)
                {
                    // Example: a command value of 204 with the parameter config off shows the
                    // maintenance text, the same key the closed-server case uses below.
                    MsgSystem.Instance.OnMsg("SYS_Server_Maintenance");
                }
                else
                {
                    MsgSystem.Instance.OnMsg("SYS_Notice_GameRestart");
                }
                // Reached on all three branches above, so the login link is always closed once
                // both values were read.
                CSLoginConnector.Instance.Disconnect();
                break;

            case PacketCommandID.PCCOMMAND_LA_NOTICE_LIFETIMEAUTH_PAR1: // 게임 시간 제한 걸림
                // The starting 0 is always replaced by the out parameter before use; the value
                // read from Var_7 goes into the time-limit notice.
                long LifeTimeAuth = 0;
                if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out LifeTimeAuth))
                    return;
                // The one value read becomes the argument of the time-limit notice, and only then
                // is the login connection closed.
                MsgSystem.Instance.OnMsg("SYS_LogIn_TimeLimit", LifeTimeAuth);
                CSLoginConnector.Instance.Disconnect();
                break;
            case PacketCommandID.PCCOMMAND_LC_CLOSED_SERVER:       //서버 점검 중
                // Maintenance here needs no values: the notice and disconnect run directly, unlike
                // the restart case, which reaches the same key only for one command value.
                MsgSystem.Instance.OnMsg("SYS_Server_Maintenance");
                CSLoginConnector.Instance.Disconnect();
                break;
            case PacketCommandID.PCCOMMAND_LC_ONLY_TABLET_PAR1:

                // No value is read for this command; the mobile notice is queued and the login
                // connection is closed right after.
                MsgSystem.Instance.OnMsg("SYS_Server_Mobile");
                CSLoginConnector.Instance.Disconnect();

                break;

            case PacketCommandID.PCCOMMAND_LC_CLIENTVER_ERROR://버전이 틀리다
                // Only iOS and Android players get the app version notice; every other platform,
                // editors and desktop players included, gets the other version key before the
                // disconnect.
                if ((UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer) || (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android))
                    MsgSystem.Instance.OnMsg("SYS_Version_App");
                else
                    MsgSystem.Instance.OnMsg("SYS_Version_Wep");
                CSLoginConnector.Instance.Disconnect();
                break;

            // This case closes the game connection, not the login one, and does so before the
            // notice is queued.
            case PacketCommandID.PCCOMMAND_GC_DOUBLELOGIN:    //이불은 이미 게임에 있다.   
                if (CSUtils.IsDebug())
                    Debug.LogError("서버에서 다른 유저 로그인 했으니 종료 했다고 메세지 왔음. ");
                CSGameConnector.Instance.Disconnect();
                MsgSystem.Instance.OnMsg("SYS_LogOut_Double");
                break;

            // Received but deliberately ignored; it exists only so this command does not reach the
            // default warning log.
            case PacketCommandID.PCCOMMAND_GC_DENY_LOGIN:
                break;

            case PacketCommandID.PCCOMMAND_GC_CONNECT_CHATTINGSERVER://채팅 서버에 요청해라고 왔다.
                // No value is read for this command; the whole chatting-server login is handed to
                // OnLoginChattingServer.
                OnLoginChattingServer();
                break;

            case PacketCommandID.PCCOMMAND_GC_BATTLEWAITING_TIMEOVER:
                // The waiting-room window path is resolved through UIPathInfo, and the window's
                // contents are updated with two zero arguments when the waiting time runs out.
                GUIManager.Instance.UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5524_WIN_CombiWaitingRoom"), 0, 0);
                break;

            case PacketCommandID.PCCOMMAND_GC_LOAD:	//로딩에 대한 커맨드
                // Sound volume is initialized first, before the downloaded flag is set and before
                // the loading scene and map check runs.
                CSSoundController.Instance.InitSoundVolum();
                if (CSUtils.IsDebug())
                    Debug.Log(" PCCOMMANDID_GC_LOAD ");
                // The player's data arrives before this command, so it is complete from here on.
                IsDBDataDownLoaded = true;
                // This check runs after the flag is set, so it already sees the player data as
                // downloaded.
                ResourceMgr.Instance.CheckLoadingSCN_Map();
                break;

            case PacketCommandID.PCCOMMAND_GC_KICKOUT_COMMANDER_PAR2://하나의 커맨더 박살 남
                {
                    // The account id comes from Var_7 and the template id from Var_8; a missing
                    // second value leaves the commander list unchanged.
                    long CmdAID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out CmdAID))
                        return;
                    long CmdTID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out CmdTID))
                        return;

                    // Both the account id and the template id are needed to pick out the commander
                    // to remove.
                    myPlayerInfoManager.DeleteCommander(CmdAID, CmdTID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_MAKE_START_BATTLE_UI:
                if (CSUtils.IsDebug())
                    Debug.Log("PCCOMMAND_GC_MAKE_START_BATTLE_UI");
                // No value is read for this command; the battle manager builds the start battle UI
                // on its own.
                CSBattleObjectMgr.Instance.OnMakeStartBattleUI();
                break;

            case PacketCommandID.PCCOMMAND_GC_SELECT_TARGET_AND_SKILL:
                {
                    long SelectAID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out SelectAID))
                        return;

                    long SelectedSkillID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out SelectedSkillID))
                        return;
                    // The selecting account's id from Var_7 and the chosen skill id from Var_8 go
                    // to the battle manager in that order.
                    CSBattleObjectMgr.Instance.OnSelectTargetAndSkillPar2(SelectAID, SelectedSkillID);

                }
                break;

            case PacketCommandID.PCCOMMAND_GC_RESULT_ATTACK_CMD_PAR9:	//명령에 사용에 의해 생성되는 명령
                {
                    long AtkAID = 0;
                    // A missing value at any of the nine slots drops the whole attack result, so
                    // the battle manager never gets a partial one.
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out AtkAID))
                        return;

                    long SpecialSkillID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out SpecialSkillID))
                        return;

                    long SpecialSkillLV = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out SpecialSkillLV))
                        return;

                    long SpecialSkillTurn = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_10, out SpecialSkillTurn))
                        return;

                    long RightSkillID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_11, out RightSkillID))
                        return;

                    long RightSkillLV = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_12, out RightSkillLV))
                        return;

                    long RightSkillTurn = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_13, out RightSkillTurn))
                        return;

                    long AttackSoldierCount = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_14, out AttackSoldierCount))
                        return;

                    long TargetKind = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_15, out TargetKind))
                        return;

                    // The nine values are passed in slot order, Var_7 through Var_15. Reordering
                    // the pops would shift every argument.
                    CSBattleObjectMgr.Instance.OnResultAttackPar9(AtkAID, SpecialSkillID, SpecialSkillLV, SpecialSkillTurn
                        , RightSkillID, RightSkillLV, RightSkillTurn, AttackSoldierCount, TargetKind);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_DELETE_BATTLEOBJECT:	//전투중인 객체의 삭제 명령 Dead State, Return State에 있는 객체에게 보낸다.
                {

                    long AID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out AID))
                        return;

                    long CMDTID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out CMDTID))
                        return;

                    long DeleteCmdSkillTID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out DeleteCmdSkillTID))
                        return;

                    // The object is named by account id and template id, and the skill template id
                    // from Var_9 is passed on unchanged with them.
                    CSBattleObjectMgr.Instance.OnDeleteBattleObjectFromServer(AID, CMDTID, DeleteCmdSkillTID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_BATTLEEND: // 전투 종료 커맨드가 속해있지 않은것이다. 
                {

                    long BattleLeaderAID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out BattleLeaderAID))
                        return;

                    // Only the leader's account id is read, and the battle manager ends the battle
                    // from that one value.
                    CSBattleObjectMgr.Instance.OnBattleEndFromServer(BattleLeaderAID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_DRAW_TOP_CMD_PAR3:		//최상위에 전장에 그리는 명령
                {

                    long CmdTID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out CmdTID))
                        return;

                    long CmdNum = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out CmdNum))
                        return;

                    long CmdPosition = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out CmdPosition))
                        return;

                    // Template id, count and position are read from Var_7 to Var_9 and passed in
                    // that same order to draw the topmost object.
                    CSBattleObjectMgr.Instance.OnDrawTopObject(CmdTID, CmdNum, CmdPosition);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CHANGE_MAINCMD_AND_EXP_PAR2://대표 명령번호와 계승 경험치 변경
                {

                    long CMDTID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out CMDTID))
                        return;

                    long Exp = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out Exp))
                        return;

                    // The template id from Var_7 and the experience from Var_8 are passed to
                    // SetSwitchSPExp in that order.
                    CSBattleObjectMgr.Instance.SetSwitchSPExp(CMDTID, Exp);
                }
                break;

            // Empty on purpose, for the same reason as the ignored deny case above.
            case PacketCommandID.PCCOMMAND_GC_UPGRADE_ADDEDVALUELV_CMD:  //계승 경험치에 대해서 처리하라 한다. 
                break;

            case PacketCommandID.PCCOMMAND_GC_CHANGE_BATTLEDIRECTION:        // 객체에 전장 방향 변경 명령
                {

                    long Direction = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out Direction))
                        return;

                    // Only a value of exactly 1 means LEFT. Zero, negatives and any other number
                    // all fall to RIGHT.
                    if (Direction == 1)
                        CSBattleObjectMgr.Instance.m_Battledata.DirectionOnBattle = SGDirection.LEFT;
                    else
                        CSBattleObjectMgr.Instance.m_Battledata.DirectionOnBattle = SGDirection.RIGHT;
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_DELETE_ITEM:					// 삭제
                {
                    // The item id comes from Var_7 and its index from Var_8, and the deletion and
                    // several refreshes below take that same pair.
                    long ItemID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out ItemID))
                        return;
                    long Index = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out Index))
                        return;

                    // The rename and change-country windows are closed before the item leaves the
                    // nation, while the deleted id can still be matched against them.
                    if (ItemID == GlobalVar.CONST_CHANGED_ITEMID)
                        GUIManager.Instance.Delete_5153_WIN_ChangedName();

                    // These are two separate checks, so an id equal to both constants would close
                    // both windows before the deletion.
                    if (ItemID == GlobalVar.CONST_CHANGECONTRY_ITEMID)
                        GUIManager.Instance.Delete_10001_WIN_ChangeCountry();

                    if (CSUtils.IsDebug())
                        Debug.Log("Delete Item itemID: " + ItemID + " index: " + Index);
                    // Model first, then every window that lists items, so the refreshes read the
                    // state after the deletion.
                    myPlayerInfoManager.GetMyNation().DeleteItem(ItemID, Index);
                    GUIManager.Instance.Update_Delete_Item(ItemID, Index);
                    GUIManager.Instance.Update_5367_GRP_PurchaseLayer(ItemID);
                    GUIManager.Instance.OnReceive_SendMAil_Toother_Complete();
                    GUIManager.Instance.Update5366_TXT_AllKind();
                    // The gem window refresh gets the same id and index as the deletion, plus a
                    // true flag.
                    GUIManager.Instance.Update_5362_WIN_StrengthenGem(ItemID, Index, true);

                }
                break;

            case PacketCommandID.PCCOMMAND_GC_COMMANDER_UNEQUIP_ITEM: //장비 해제에 대한 커맨드
                {
                    long CmdAID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out CmdAID))
                        return;
                    long Index = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out Index))
                        return;


                    // The commander is looked up by the account id from Var_7, and the index from
                    // Var_8 is passed to that commander's DeleteItem.
                    Commander pCommander = myPlayerInfoManager.GetCommander(CmdAID);
                    // An unknown commander id is ignored silently, and no window is refreshed.
                    if (pCommander != null)
                    {
                        if (CSUtils.IsDebug())
                            Debug.Log("장비 해제 해라. " + CmdAID + " " + Index);
                        pCommander.DeleteItem(Index);
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_INSERT_NEWCHARRACTER_NAME:
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_INSERT_NEWCHARRACTER_NAME ");
                    // No value is read; OnInsertNewCharacter does all the work once the debug
                    // trace is written.
                    OnInsertNewCharacter();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_NEWCHARRACTER_INITOK: // 다른 캐릭터 생성 완료

                // The other-character handler runs first; then the name window's path is resolved
                // per platform so the lookup matches the prefab the current platform uses.
                OnInsertAnotherCharacter();
                string path = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5151_WIN_NameGeneration");

                BitWindow window = GUIManager.Instance.FindGUIWindow(path);
                // The confirm button is turned back on only if the name window is still open. A
                // closed window is not an error.
                if (window != null)
                {
                    window.SetEnableControl<BitButton>("5151_BTN_Confirm", true);
                }

                break;

            case PacketCommandID.PCCOMMAND_GC_EMPIREDATA: // 전체적인 도시의 정보에 대한 내용
                // No value is read; the background view controller loads the global city
                // information by itself.
                CSBackGroundViewController.Instance.LoadGlobalCityInfo();
                break;

            case PacketCommandID.PCCOMMAND_GC_ITEMDATA:   // 아이템 방어구,장신구에 대한 내용
                {
                    long ItemID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out ItemID))
                        return;
                    long Level = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out Level))
                        return;
                    long Count = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out Count))
                        return;
                    // Item id, level and count are read from Var_7 to Var_9 and passed unchanged
                    // to build the local item sprite.
                    CSBackGroundViewController.Instance.LoadLocalInfoItemSprite(ItemID, Level, Count);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_EMPIREDATA_ADD_OTHERGUILDINFO_EX:
                {
                    long AID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out AID))
                        return;

                    long GuildIndex = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out GuildIndex))
                        return;

                    long PublicOfficeLevel = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out PublicOfficeLevel))
                        return;

                    long lastLogoffTime = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_10, out lastLogoffTime))
                        return;

                    long Flag = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_11, out Flag))
                        return;

                    long m_OnlineType = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_12, out m_OnlineType))
                        return;

                    long OnlineValue = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_13, out OnlineValue))
                        return;

                    if (CSUtils.IsDebug())
                        Debug.Log("AID " + AID + " m_OnlineType  " + m_OnlineType + " " + OnlineValue);
                    // Var_13 is read and appears in the debug log, while the update call receives
                    // the other six values in slot order, ending with the online type.
                    CSUsersInfo.Instance.UpdateGuildInfoAndPublicOffice(AID, GuildIndex, PublicOfficeLevel, lastLogoffTime, Flag, m_OnlineType);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_UPDATE_CAPITALTYPE_USERCNT:
                // No value is read; only the pub slot text is refreshed. The capital-type change
                // and placate-complete cases below refresh the same text.
                MelbeTra.GUIManager.Instance.Update_TXT_PubSlot();
                break;

            case PacketCommandID.PCCOMMAND_GC_UPDATE_USER_BUFFREWARD_COUNT:
                {
                    long BuffValue = 0;
                    long LastBuffSn = 0;
                    long EndTime = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out BuffValue))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out LastBuffSn))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out EndTime))
                        return;
                    // The first value is used as a battle-object id for the lookup. End time is
                    // read only to keep later slots aligned and is otherwise unused here.
                    CSBattleObject pMetro = CSBattleObjectMgr.Instance.GetBattleObject(BuffValue);
                    if (pMetro != null)
                    {
                        // The buff is removed by the serial number from Var_8. If no battle object
                        // matches the first value, nothing changes.
                        pMetro.Remove_Buff(LastBuffSn);
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_RESULT_TRAINING_INJURYDIE_HEAL:
                // The training window refresh runs before the special quest check for the king
                // button timing kind.
                MelbeTra.GUIManager.Instance.UpdateTrainingUI2();
                CheckSpecialQuestComplete((int)SpecialQuestGubunKind.KING_BUTTON_TIMING);
                break;

            case PacketCommandID.PCCOMMAND_GVC_EXECUTE_TRAINING_AUTOMODE:
                if (CSUtils.IsDebug())
                    Debug.Log("Call UpdateTrainingUI2 ");
                // The auto mode refreshes the same training window as the heal result above, and
                // also the count label, but does no special quest check.
                MelbeTra.GUIManager.Instance.UpdateTrainingUI2();
                MelbeTra.GUIManager.Instance.Update_5123_LBL_COUNT();
                break;

            case PacketCommandID.PCCOMMAND_GC_MAX_WEIGHT_OVER:
                {
                    long WeightValue = 0;
                    long MaxWeight = 0;
                    long plusSilver = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out WeightValue))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out MaxWeight))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out plusSilver))
                        return;

                    // The maximum weight from Var_8 goes to the strengthen-gear layer refresh, and
                    // this runs before the refund check.
                    MelbeTra.GUIManager.Instance.OnReceive_Update_5366_GRP_StrengthenGearLayer(MaxWeight);
                    if (CSUtils.IsDebug())
                        Debug.Log("returnSilver = " + plusSilver);

                    // The refund notice is shown only for a positive amount, so zero or negative
                    // silver stays silent.
                    if (plusSilver > 0)
                    {
                        MsgSystem.Instance.OnMsg("TEXTBOX_INITENCHANT_RETURN", plusSilver);
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_GEMINFO_CHANGGEITEM:
                {
                    long ItemID = 0;
                    long Index = 0;
                    long Kind = 0;
                    long Option = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out ItemID))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out Index))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out Kind))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_10, out Option))
                        return;

                    // Item id, index, kind and option are read from Var_7 to Var_10 and passed in
                    // that order to the changed-option message.
                    MelbeTra.GUIManager.Instance.TextMsgChangedItemOption(ItemID, Index, Kind, Option);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_RESULT_ITEM_ENCHANT:
                {
                    long ItemID = 0;
                    long Index = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out ItemID))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out Index))
                        return;
                    // Item id and index together identify the strengthened item for the result
                    // display.
                    MelbeTra.GUIManager.Instance.OnReceive_Result_Strength(ItemID, Index);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_RESULT_MIX_CMD_PAR5:
                {
                    long ItemID = 0;							//		결과 아이템 ID번호.
                    long Index = 0;							//		결과 아이템 인덱스.
                    long AddEXP = 0;							//		추가된 EXP.
                    long fail = 0;							//		결과 0[성공], -1[실패], -2[장비 등록 실패].
                    long Mixed_type = 0;						//		재료 아이템 타입 0 - > 구슬 , 1 - > 장비

                    // Five values, Var_7 to Var_11, are read first, so a missing one stops before
                    // any sound plays or the auto-mix request goes out.
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out ItemID))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out Index))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out AddEXP))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_10, out fail))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_11, out Mixed_type))
                        return;

                    // Result codes: 0 plays the tie sound and -1 plays the failure sound. Any
                    // other value, including -2, takes the last branch.
                    if (fail == 0)
                        CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/g_combine_tie");
                    else if (fail == -1)
                        CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/UI_Terrible_02");
                    else
                    {
                        CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/g_combine_success");
                        MixShineEffect mse = MelbeTra.GUIManager.Instance.GetMixShineEffectComponent();
                        // The shine effect is optional; without that component only the sound
                        // plays.
                        if (mse != null)
                        {
                            mse.StartSuccessEffect();
                        }
                    }
                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_RESULT_MIX_CMD_PAR5 arrived ");
                    // The raw material type is cast straight to CMDMIX_TYPE with no range check.
                    MelbeTra.GUIManager.Instance.OnResult5554_GRP_Mix(ItemID, Index, AddEXP, (CMDMIX_TYPE)Mixed_type);
                    // Runs after every mix result, whatever the outcome, so auto-mixing always
                    // gets its next request.
                    MelbeTra.GUIManager.Instance.GuiUtil.RequestNextAutoMixing();
                }
                break;
            case PacketCommandID.PCCOMMAND_GC_UPDATE_ITEM_ENCHANT:
                {
                    long Index = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out Index))
                        return;
                    // Only the index is read here. It goes to the same strengthen-gear refresh
                    // that the weight case feeds with the maximum weight.
                    MelbeTra.GUIManager.Instance.OnReceive_Update_5366_GRP_StrengthenGearLayer(Index);
                }
                break;
            case PacketCommandID.PCCOMMAND_LC_CONSENT_CHATTING_SERVER_PAR2:
                {
                    long _AID = 0;
                    long _Sub2 = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out _AID))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out _Sub2))
                        return;

                    // Both values must be read before the chat login request goes out, and the
                    // world channel is set only after the request.
                    CSGameConnector.Instance.RequestLoginToChattingServer();

                    SetCheckChatChannel(ChatChannel.WORLD);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_PLACATE_PAR1:
                {
                    long placateValue;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out placateValue))
                        return;

                    // The pub slot text refresh comes first, then the placate sound; neither
                    // happens unless the value in Var_7 exists.
                    MelbeTra.GUIManager.Instance.Update_TXT_PubSlot();
                    CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/UI_Placate_01");
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_PLACATE_COMPLETE:
                // Completion only refreshes the pub slot text, with no sound and no values read.
                MelbeTra.GUIManager.Instance.Update_TXT_PubSlot();
                break;

            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_PVEBATTLERESULT_PAR8: //pve

                {
                    long intWin = 0;
                    long myLostSoldier = 0;
                    long otherLostSoldier = 0;
                    long plusFame = 0;
                    long plusSilver = 0;
                    long getItem = 0;
                    long keepSake = 0;


                    // Seven values, Var_7 to Var_13, are packed by name into a hash. The reserved
                    // function receives that hash, so renaming a key changes what it can find.
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out intWin))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out myLostSoldier))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out otherLostSoldier))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_10, out plusFame))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_11, out plusSilver))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_12, out getItem))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_13, out keepSake))
                        return;


                    // A delay of 0 still defers the result screen to the timer rather than
                    // building it inside this packet handler.
                    SGTimer.ReserveFunctions(0f, "UpdatePVEResult", Hash("intWin", intWin,
               "myLostSoldier", myLostSoldier,
               "otherLostSoldier", otherLostSoldier,
               "plusFame", plusFame,
               "plusSilver", plusSilver,
               "getItem", getItem,
                "keepSake", keepSake));
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_PVEAUTOBATTLERESULT_PAR6://pve 자동 전투
                {
                    long intWin = 0;
                    long myLostSoldier = 0;
                    long otherLostSoldier = 0;
                    long plusJustice = 0;
                    long plusSilver = 0;
                    long getItem = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out intWin))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out myLostSoldier))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out otherLostSoldier))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_10, out plusJustice))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_11, out plusSilver))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_12, out getItem))
                        return;

                    // Auto battle results go to UpdateAutoPVPResult rather than a PVE handler. The
                    // hash carries justice in place of fame and has no keepsake entry.
                    SGTimer.ReserveFunctions(0f, "UpdateAutoPVPResult", Hash("intWin", intWin,
               "myLostSoldier", myLostSoldier,
               "otherLostSoldier", otherLostSoldier,
               "plusJustice", plusJustice,
               "plusSilver", plusSilver,
               "getItem", getItem));
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_PVPBATTLERESULT_PAR7: //pvp배틀 
                {
                    long intWin = 0;
                    long myLostSoldier = 0;
                    long otherLostSoldier = 0;
                    long plusFame = 0;
                    long plusJustice = 0;
                    long getRP = 0;


                    // The PVP result carries fame, justice and an RP value, six values in all,
                    // read in slot order like the PVE cases.
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out intWin))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out myLostSoldier))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out otherLostSoldier))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_10, out plusFame))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_11, out plusJustice))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_12, out getRP))
                        return;


                    // The PVP result waits 2 seconds, unlike the PVE results above, which are
                    // reserved with no delay.
                    SGTimer.ReserveFunctions(2f, "UpdatePVPResult", Hash("intWin", intWin,
                "myLostSoldier", myLostSoldier,
                "otherLostSoldier", otherLostSoldier,
                "plusFame", plusFame,
                "plusJustice", plusJustice,
                "getRP", getRP));
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_WEEK_RANKINFO: // 순위 정보 전송
                {
                    long BattleWin = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out BattleWin))
                        return;

                    // The single value from Var_7 is passed to ResetRank.
                    CSRankManager.Instance.ResetRank(BattleWin);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_WEEK_OR_CHUNJIN_FAME_AC_SCORE:
                {
                    long wFame = 0;
                    long wJusti = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out wFame))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out wJusti))
                        return;

                    // Both weekly scores are stored before either ranking window opens, so
                    // whichever window opens can read the new values.
                    CSRankManager.Instance.WeekFameAccScore = wFame;
                    CSRankManager.Instance.WeekJusticeAccScore = wJusti;

                    // The same score packet opens either the short rank view or the full ranking,
                    // depending on which one the rotation manager flagged as requested.
                    if (CSRotationManager.Instance.IsShortRankRequested)
                    {
                        MelbeTra.GUIManager.Instance.Open_6019_WIN_ShortRank();
                    }
                    else
                    {
                        MelbeTra.GUIManager.Instance.Add_5500_WIN_MyRanking();
                    }					
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_UPDATE_COMMANDER_SENDCOMPLETE:
                {
                    string troopsPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");

                    BitWindow winTroops = GUIManager.Instance.FindGUIWindow(troopsPath);
                    // The general label is refreshed only while the troops window is open; if the
                    // window is closed, this case does nothing.
                    if (winTroops != null)
                    {
                        BitLabel cont = winTroops.GetControlByType<BitLabel>("5554_LBL_General");
                        GUIManager.Instance.UpdateContentsControl(cont);
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_UPDATE_CAPITALTYPE_CHGDONE:
                // A capital type change only refreshes the pub slot text.
                MelbeTra.GUIManager.Instance.Update_TXT_PubSlot();
                break;

            case PacketCommandID.PCCOMMAND_GC_MASTER_INFO:
                {
                    long CourtierAID = 0;
                    long MasterAID = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out CourtierAID))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out MasterAID))
                        return;

                    // The courtier's info is found by the account id from Var_7, and the master id
                    // from Var_8 is stored on it.
                    PlayerInfoManager sPlayerInfo = GetPlayerInfo(CourtierAID);

                    // An unknown courtier account is skipped here. The two courtier cases below
                    // use the lookup result directly.
                    if (sPlayerInfo != null)
                        sPlayerInfo.MasterAID = MasterAID;
                };
                break;

            case PacketCommandID.PCCOMMAND_GC_DELETE_COURTIER:
                {
                    long CourtierAID = 0;
                    long MasterAID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out CourtierAID))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out MasterAID))
                        return;

                    if (CSUtils.IsDebug())
                        Debug.Log("신하 지우라고 옮. " + CourtierAID + " CourtierAID " + MasterAID);
                    PlayerInfoManager sPlayerInfo = GetPlayerInfo(CourtierAID);
                    // Var_8 is passed to DeleteCourtier on the courtier's info found through
                    // Var_7.
                    sPlayerInfo.DeleteCourtier(MasterAID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ADD_COURTIER:
                {
                    long CourtierAID = 0;
                    long CourtierTid = 0;
                    long pResidentCityID = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out CourtierAID))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out CourtierTid))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out pResidentCityID))
                        return;

                    PlayerInfoManager sPlayerInfo = GetPlayerInfo(CourtierAID);

                    // The courtier template id and resident city id are added together to the info
                    // found by the account id.
                    sPlayerInfo.AddCourtier(CourtierTid, pResidentCityID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_OTHERUSER_INFO:
                {
                    long cAID = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out cAID))
                        return;

                    CSLocalMapViewController.Instance.ShowLocalOtherUserInfo(cAID);
                    // The pending-request state is cleared only after the info view was shown.
                    IsRequestingOtherPlayerInfo = RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_NONE;
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_MAIL_SENDCOMPLETE:
                {
                    long MailAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out MailAID))
                        return;

                    // The mail inventory is rebuilt on every list packet. The refresh flag only
                    // decides whether the mailbox window opens.
                    CSMailManager.Instance.InitMailInven();

                    // A refresh request consumes the flag once: the next list packet without a new
                    // request opens the mailbox again.
                    if (CSMailManager.Instance.IsRefreshMailList)
                    {
                        CSMailManager.Instance.IsRefreshMailList = false;
                    }
                    else
                    {
                        GUIManager.Instance.Open_5557_WIN_MailBox();
                    }

                    // The mail alarm is cleared on every list packet, whether or not the mailbox
                    // window was opened.
                    GUIManager.Instance.IsMailAlarmState = false;
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_MAILDETAIL_PAR1:
                {
                    long MailAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out MailAID))
                        return;

                    // 답신메일 정보를 현재 금액의 꾸러미에 넣어두어야 한다.
                    CSMailManager.MailBasic_INFO sMailInfo = CSMailManager.Instance.GetMailBasicInfo(MailAID);

                    if (sMailInfo != null)
                    {
                        // Marks the mail as read and holding its detail, so the refresh below
                        // shows it opened.
                        sMailInfo.IsHavingDetailInfo = true;
                        sMailInfo.GMB_Read = 1;

                        if (CSUtils.IsDebug())
                            Debug.Log("Recive " + MailAID + " PCCOMMAND_GC_SENDCOMPLETE_MAILDETAIL_PAR1");
                        // False is passed to the refresh here, while the delete-complete case
                        // below passes true to the same window.
                        GUIManager.Instance.Refresh_5557_WIN_MailBox(false, MailAID);
                        // The alarm is cleared only for a known mail, unlike the list packet
                        // above, which clears it every time.
                        GUIManager.Instance.IsMailAlarmState = false;
                    }
                }

                break;

            case PacketCommandID.PCCOMMAND_GC_MAIL_RECV_COMMANDER_PAR2:
                {
                    long MailAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out MailAID))
                        return;
                    long CmdID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out CmdID))
                        return;

                    // An unknown mail id leaves everything as is, since both removals depend on
                    // the lookup.
                    CSMailManager.MailBasic_INFO sMailInfo = CSMailManager.Instance.GetMailBasicInfo(MailAID);
                    if (sMailInfo != null)
                    {
                        // The commander with the given id is removed, and then the entry with id 0
                        // as well.
                        sMailInfo.DeleteCommander(CmdID);
                        sMailInfo.DeleteCommander(0);
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_MAIL_RECV_ITEM_PAR2:
                {
                    long MailAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out MailAID))
                        return;
                    long ItemOrder;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out ItemOrder))
                        return;

                    CSMailManager.MailBasic_INFO sMailInfo = CSMailManager.Instance.GetMailBasicInfo(MailAID);
                    if (sMailInfo != null)
                    {
                        // The order number is narrowed from long to int for both the lookup and
                        // the removal.
                        ItemComponent mailItem = sMailInfo.GetItemByOrder((int)ItemOrder);
                        // The item slot is removed only if a valid item exists at that order. An
                        // out-of-range or empty order changes nothing.
                        if (mailItem != null)
                        {
                            sMailInfo.DelteByColumn((int)ItemOrder);
                        }
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_MAIL_DELETE_COMPLETE:
                {
                    long MailAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out MailAID))
                        return;

                    if (CSUtils.IsDebug())
                        Debug.Log("편지 삭제 완료" + MailAID);
                    // The model entry is removed before the mailbox refresh, so the refreshed list
                    // no longer holds it.
                    CSMailManager.Instance.DeleteMail(MailAID);
                    GUIManager.Instance.Refresh_5557_WIN_MailBox(true, MailAID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_MAIL_SEND_COMPLETE:
                if (CSUtils.IsDebug())
                    Debug.Log("편지 전송 완료");
                // The inscription special quest is checked first, so it is counted even when the
                // send window is not open.
                CheckSpecialQuestComplete((int)SpecialQuestGubunKind.INSCRIPTION);
                string mailSendPath = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend");
                if (CSUtils.IsDebug())
                    Debug.Log(mailSendPath);
                BitWindow mailSendWind = GUIManager.Instance.FindGUIWindow(mailSendPath);
                if (mailSendWind != null)
                {
                    // The send button is re-enabled on both success and failure, so the user can
                    // try again.
                    mailSendWind.SetEnableControl<BitButton>("5556_BTN_DelCollect", true);

                    var ctrl = mailSendWind.GetControlByType<BitLabel>("5556_LBL_Charge");
                    // With the window open, the charge label and the goods list are refreshed
                    // after the button is turned back on.
                    GUIManager.Instance.UpdateContentsControl(ctrl);
                    GUIManager.Instance.Init_5556_TST_ItemGoods(mailSendWind);
                }

                // This completion hook runs whether or not the send window was found. The item
                // deletion case calls it too.
                GUIManager.Instance.OnReceive_SendMAil_Toother_Complete();

                break;

            case PacketCommandID.PCCOMMAND_GC_MAIL_SEND_FAIL:
                // 메일 보내지지 않음을 알림
                if (CSUtils.IsDebug())
                    Debug.Log("편지 보내기 실패");
                string mailSendPath1 = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend");
                BitWindow mailSendWind1 = GUIManager.Instance.FindGUIWindow(mailSendPath1);
                if (mailSendWind1 != null)
                {
                    // On failure only the button comes back; the label, the goods list and the
                    // completion hook are left alone.
                    mailSendWind1.SetEnableControl<BitButton>("5556_BTN_DelCollect", true);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CHAT_TITLE_EMPIRE: // 채팅표시 - 제국 이름을 출력하라.
                {
                    long aid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out aid))
                        return;
                    // The account id from Var_7 opens the empire-name chat tooltip.
                    GUIManager.Instance.OpenChatLinkCmdEIDTLT(aid);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CHAT_TITLE_CHARACTER_ITEM_INFO://아이템 정보 왔다고 알림
                {
                    long itemTidInventory;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out itemTidInventory))
                        return;
                    // Zero or negative ids open nothing.
                    if (itemTidInventory > 0)
                    {
                        GUIManager.Instance.OpenChatLinkItemEIDTLT(itemTidInventory);
                        if (CSUtils.IsDebug())
                            Debug.Log("다른 유저 아이템 정보왔음. " + itemTidInventory);
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CHAT_TITLE_CHARACTER_ITEM: // 채팅표시 - 다른유저의 아이템정보
                {
                    long ItemID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out ItemID))
                        return;
                    // The number pairs passed here and in the two cases below are fixed arguments
                    // that differ per link kind; keep each pair with its case.
                    CSChatManager.Instance.RequestChat_Item(ItemID, 3900173, 3900174);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CHAT_TITLE_COMMANDER: // 채팅표시 - 다른 유저의 캐릭터 정보
                {
                    long commandID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out commandID))
                        return;
                    // The commander link and the skill link below both call RequestChat_Commander;
                    // only the number pair differs.
                    CSChatManager.Instance.RequestChat_Commander(commandID, 3900175, 3900176);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CHAT_TITLE_COMMANDERSKILL: // 채팅표시 - 다른 유저의 캐릭터 스킬 정보
                {
                    long cmdSkillID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out cmdSkillID))
                        return;
                    CSChatManager.Instance.RequestChat_Commander(cmdSkillID, 3900177, 3900178);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_NOTING_ASSIGNMENT_QUEST_AID://지정할지 없는지 물어보는 것. 
                {
                    long AID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out AID))
                        return;
                    // The account id is handed to the appointment handler, which decides what
                    // gaining a commander from it means.
                    GUIManager.Instance.GainCmdfromAppointment(AID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_OTHERUSER_INFO_AS_TLT:
                {
                    long aid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out aid))
                        return;
                    // The account id from Var_7 opens the mail user-info tooltip.
                    GUIManager.Instance.Open5346_TLT_TMail_UserInfo(aid);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACCEPTED_QUEST:
                {
                    //"1P커맨드 아이디",
                    //	"2P WPAR1 = 내가 수락한 퀘스트의 TID, 
                    long qTid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out qTid))
                        return;
                    // The accepted quest's table id goes straight to the GUI; this case makes no
                    // model change.
                    GUIManager.Instance.OnAcceptedQuest(qTid);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_FINISHED_QUEST:
                {
                    //"1P커맨드 아이디",
                    //"2P WPAR1 = 완료한 퀘스트의 TID 

                    long qTid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out qTid))
                        return;
                    GUIManager.Instance.OnFinishedQuest(qTid);
                    // The order is: quest list, then the completion message, then the achievement
                    // window, then the finish event.
                    ReqFinishQuestComOnMsg(qTid);
                    GUIManager.Instance.Update_WIN_AchieveCompenUI();

                    Nation pMyNation = myPlayerInfoManager.GetMyNation();
                    if (pMyNation != null)
                    {
                        // The completion type is read from the Quest table's QUEST_COMPLETE_TYPE
                        // column, keyed by the finished quest's table id.
                        long nQuestType = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COMPLETE_TYPE", qTid);

                        // The finish event fires only for quests whose table completion type is
                        // positive.
                        if (nQuestType > 0)
                        {
                            pMyNation.Check_QUEST_FINISH_EVENT(qTid);
                        }
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_DELETE_ACCEPTED_QUEST:
                {
                    //"1P커맨드 아이디",
                    //"2P WPAR1 = 포기할 퀘스트의 TID 

                    long qTid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out qTid))
                        return;
                    // The quest is removed from the in-progress list before the quest list window
                    // is rebuilt, so the rebuilt list no longer shows it.
                    myPlayerInfoManager.GetMyNation().DeleteQuestIng(qTid);
                    GUIManager.Instance.RefreshQuestList();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_DELETE_FINISH_QUEST:
                {
                    //"1P커맨드 아이디",
                    //"2P WPAR1 = 삭제할 퀘스트의 TID
                    long qTid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out qTid))
                        return;
                    // Only the model changes here. Unlike the abandon case above, no window is
                    // refreshed.
                    myPlayerInfoManager.GetMyNation().DeleteQuestCom(qTid);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CMDWARDECLARED_PAR1://전쟁 시나리오
                {
                    //"1P커맨드 아이디",
                    //"2P WPAR1 = 결과, 값은 실패하면 0, 성공하면 1"

                    long gw;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out gw))
                        return;

                    // Both updates run whatever the result value in Var_7 is; only its presence
                    // matters here.
                    CSLocalMapViewController.Instance.Update5293_WIN_GoToWarScenario();
                    GUIManager.Instance.Delete_5462_WIN_ScenarioSkip();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACK_ENTER_INSDUN_PAR1:
                {
                    long DungeonChannel = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out DungeonChannel))
                        return;

                    // The join room opens with the channel from Var_7.
                    GUIManager.Instance.OpenCombiJoinRoom(DungeonChannel);
                    // The channel id is stored after the join room opens.
                    CSDungeonChannelMgr.Instance.CurDunChannelID = DungeonChannel;
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_USER_ENTER_INSDUN_PAR2:
                {
                    //  팀에 대한 정보 여기에 넣어서 값 넣어준다.
                    long EnterAID;
                    // The entering account comes from Var_7 and the channel from Var_8.
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out EnterAID))
                        return;
                    long DungeonChannel;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out DungeonChannel))
                        return;

                    CSDungeonChannelMgr.DunChannelInfo pDunChannelInfo;

                    // An unknown channel changes no list and refreshes no room.
                    if (CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(DungeonChannel, out pDunChannelInfo))
                    {
                        //  따로 빠진다
                        if (pDunChannelInfo.UserList.Contains(EnterAID))
                        {
                            // A duplicate is only logged, so an account is never added twice on
                            // this path.
                            if (CSUtils.IsDebug())
                                Debug.Log("CriticalError EnterAID is already entered " + EnterAID);
                        }
                        else
                        {
                            pDunChannelInfo.UserList.Add(EnterAID);
                        }

                        //  화면을 갱신해줘야한다.
                        GUIManager.Instance.UpdateCombiJoinRoom(DungeonChannel);
                    }

                }
                break;

            case PacketCommandID.PCCOMMAND_GC_USER_OUT_INSDUN_PAR2:
                {
                    //   DungeonID가 어떤 건지 체크를 따로 해야한다.
                    long OutAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out OutAID))
                        return;
                    long DungeonChannel;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out DungeonChannel))
                        return;

                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_USER_OUT_INSDUN_PAR2 " + OutAID + " " + DungeonChannel);

                    CSDungeonChannelMgr.DunChannelInfo pDunChannelInfo;

                    if (CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(DungeonChannel, out pDunChannelInfo))
                    {
                        //  따로 빠진다
                        if (pDunChannelInfo.UserList.Contains(OutAID))
                        {
                            // Remove runs only after Contains matched, so an account that is not
                            // listed leaves the list unchanged and is only logged.
                            pDunChannelInfo.UserList.Remove(OutAID);
                        }
                        else
                        {
                            if (CSUtils.IsDebug())
                                Debug.Log("CriticalError EnterAID is not existed " + OutAID);
                            if (CSUtils.IsDebug())
                                Debug.Log("User 아웃 " + OutAID);
                        }

                        //  화면을 갱신해줘야한다.
                        GUIManager.Instance.UpdateCombiJoinRoom(DungeonChannel);
                    }

                    // This check runs even when the channel was not found, so the local user's
                    // channel is always cleared when the leaving account is its own.
                    if (OutAID == GetAID())
                    {
                        CSDungeonChannelMgr.Instance.CurDunChannelID = 0;
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CHANGE_LEADER_PAR2:
                {
                    long LeaderAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out LeaderAID))
                        return;

                    long DungeonChannel;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out DungeonChannel))
                        return;

                    // The new instance is replaced by the out parameter. The leader is set only
                    // when the lookup succeeds.
                    CSDungeonChannelMgr.DunChannelInfo pDunChannelInfo = new CSDungeonChannelMgr.DunChannelInfo();
                    if (CSDungeonChannelMgr.Instance.FindChannelInfo_Dun(DungeonChannel, out pDunChannelInfo))
                    {
                        pDunChannelInfo.LeaderAID = LeaderAID;

                        //  화면을 갱신해줘야한다.
                        GUIManager.Instance.UpdateCombiJoinRoom(DungeonChannel);

                        if (CSUtils.IsDebug())
                            Debug.Log("PCCOMMAND_GC_CHANGE_LEADER_PAR2" + "channelID= " + DungeonChannel + "LeaderAID= " + LeaderAID);
                    }

                    // Logged in debug builds on every pass through this case, found or not.
                    if (CSUtils.IsDebug())
                        Debug.Log("Not Finded ChannelID PCCOMMAND_GC_CHANGE_LEADER_PAR2 Why");

                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ONCHANGE_CHALLENGEMAXSCORE: // 최고점 기록
                {
                    long maxScore;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out maxScore))
                        return;
                    GUIManager.Instance.Update5526_GRP_RoomInfo(maxScore);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACK_END_INSDUN_PAR2:	//결과 처리 세부 알람
                {
                    long BgmGID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out BgmGID))
                        return;

                    long aid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out aid))
                        return;

                    // The map object and the dungeon's troop object are both removed by the same
                    // id from Var_7, map first.
                    CSLocalMapViewController.Instance.DeleteInDunObject(BgmGID);

                    DungeonManager.Instance.DeleteTroopsObject(BgmGID);

                    // Cleanup of the dungeon object runs for every account. Only the local account
                    // also ends war handling and clears its channel.
                    if (aid == GetAID())
                    {
                        GUIManager.Instance.EndGWarExceptionHandling();
                        CSDungeonChannelMgr.Instance.CurDunChannelID = 0;
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ANS_REFRESH_REMAINTIME_INSDUN://재도전 시간
                {
                    long du;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out du))
                        return;
                    long mdFrontstep;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out mdFrontstep))
                        return;
                    long mdBackstep;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out mdBackstep))
                        return;

                    Dungeon currDungeon = DungeonManager.Instance.GetDefaultDungeon();
                    if (currDungeon != null)
                    {
                        // Values 0, 1 and 2 map to the first order. Anything else, including
                        // negatives, maps to the second.
                        if (du == 0 || du == 1 || du == 2)
                        {
                            currDungeon.M_GWarDun_Order = GWarDun_Order.GWarDun_Order_One;
                        }
                        else
                        {
                            currDungeon.M_GWarDun_Order = GWarDun_Order.GWarDun_Order_Two;
                        }

                        // Only a back-step value of 1 means the battle is over; every other value
                        // means it is still in progress.
                        if (mdBackstep == 1)
                        {
                            currDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_After;
                        }
                        else
                        {
                            currDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_Ing;
                        }
                        // The refresh gets the raw values after order and state are set. Example:
                        // du 3 with back step 1 gives order two and the after state.
                        GUIManager.Instance.OnRecivereFreshTime(du, mdFrontstep, mdBackstep);
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ONEND_DUNGEON_PAR4:		//결과 갱신
                {
                    //TeamType 1:Attack, 2:Defense
                    //windowTime 계산 허기 위한 대기 시간 (ms)
                    long WinnerTeamType;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out WinnerTeamType))
                        return;

                    long selectTime;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out selectTime))
                        return;
                    long windowTime;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out windowTime))
                        return;
                    long showTime;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_10, out showTime))
                        return;
                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_ONEND_DUNGEON_PAR4 WinnerTeamType :" + WinnerTeamType + " selectReturnDelayTime : " + selectTime + " time : " + windowTime);

                    Dungeon currDungeon = DungeonManager.Instance.GetDefaultDungeon();
                    if (currDungeon != null)
                    {
                        // The battle state changes to after before any result window opens or
                        // either end handler runs.
                        currDungeon.M_GWarDun_BattleState = GWarDun_BattleState.DunState_After;
                        // -1000 is written as the left time once the battle ends. The
                        // private-dungeon start case below resets it to 0.
                        GUIManager.Instance.PDungeonLeftTime = -1000;

                        // The result info window opens for either winner.
                        GUIManager.Instance.OpenDunResultInfo();

                        // The result window opens only when team type 1, the attacking side, wins.
                        // Both end handlers run for either winner.
                        if (WinnerTeamType == 1)
                        {
                            // Example: a winner type of 2 skips this window, but the result info
                            // above and both end handlers below still run.
                            GUIManager.Instance.OpenDungeonResult(windowTime, showTime);
                        }

                        GUIManager.Instance.OnEndDunPVEBattleReSult(WinnerTeamType, selectTime);
                        // The dungeon manager also receives the window time, which the GUI end
                        // handler does not get.
                        DungeonManager.Instance.OnEndDunPVEBattle(WinnerTeamType, selectTime, windowTime);
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_UPDATE_DUN_RETURNINFO_PAR5:
                {
                    long ReturnType;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out ReturnType))
                        return;
                    long ReturnParam1;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out ReturnParam1))
                        return;
                    long ReturnParam2;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out ReturnParam2))
                        return;
                    long SelectFlag;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_10, out SelectFlag))
                        return;
                    long ReturnParam3;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_11, out ReturnParam3))
                        return;

                    Dungeon currDungeon = DungeonManager.Instance.GetDefaultDungeon();
                    if (currDungeon != null)
                    {
                        // The raw return type is cast straight to Dun_ReturnType, and the select
                        // flag is narrowed to int.
                        currDungeon.UpdateDunReturnInfo((int)SelectFlag, (Dun_ReturnType)ReturnType, ReturnParam1, ReturnParam2, ReturnParam3);
                        // The return UI refresh runs after the dungeon holds the new return info,
                        // and before the special quest check.
                        GUIManager.Instance.UpdateDunReturnUI();

                        DUNGEON_TYPE dunType = DungeonManager.Instance.GetDefaultDungeonType();
                        // All three must hold: the selection is final, the dungeon is private, and
                        // quest 161 is in progress.
                        if (SelectFlag == 1 && dunType == DUNGEON_TYPE.PRIVATE_DUNGEON && myPlayerInfoManager.IsHavingQuestIng(161))
                        {
                            if (CSUtils.IsDebug())
                                Debug.Log("개인 던전 선택 완료.");
                            CheckSpecialQuestComplete((int)SpecialQuestGubunKind.PRIVATE_DUNGEON_SELECT);
                        }
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_UPDATE_NPC_BATTLEICON:
                // No values are read; the battle manager updates every NPC battle icon by itself.
                CSBattleObjectMgr.Instance.UpdateNPCBattleIcon();
                break;

            case PacketCommandID.PCCOMMAND_GC_GOTOWAR_ENEMYCORPS_PAR2:
                {
                    long enemyParam1;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out enemyParam1))
                        return;
                    long enemyParam2;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out enemyParam2))
                        return;

                    // Both enemy values are passed in slot order when the enemy corps window
                    // opens.
                    GUIManager.Instance.OpenAssetUI_5292_WIN_GoToWarEnemyCorps(enemyParam1, enemyParam2);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_GUILDLIST_PAR2:
                {
                    long listParam1;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out listParam1))
                        return;
                    long listParam2;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out listParam2))
                        return;

                    // Both list values are passed in slot order to the guild manager's list
                    // completion handler.
                    GuildManager.Instance.OnReceiveCompleteGuildList(listParam1, listParam2);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_DELETE_GUILD_PAR1:
                {
                    long GuildID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out GuildID))
                        return;

                    // The guild id from Var_7 is removed from the guild manager.
                    GuildManager.Instance.DeleteGuild(GuildID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_INVITED_GUILD_PAR1:
                {
                    long GuildID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out GuildID))
                        return;

                    // The guild that sent the invitation is handed to the guild manager by id.
                    GuildManager.Instance.OnInvitedGuild(GuildID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_REQUEST_JOIN_GUILD_PAR1:
                {
                    long GuildID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out GuildID))
                        return;

                    // The player's own guild id is compared, not the id in the packet, which only
                    // picks the guild the join window shows.
                    long myGuildId = GuildManager.Instance.GetMyGuildID();
                    // The join window is offered only while the player has no guild, which is a
                    // guild id of 0.
                    if (myGuildId == 0)
                    {
                        GUIManager.Instance.Open_5546_WIN_GuildJoin(GuildID);
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_WITHDRAW_GUILD_PAR1:
                {
                    long WithdrawAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out WithdrawAID))
                        return;

                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_WITHDRAW_GUILD_PAR1 = " + WithdrawAID);
                    long myGuildId = GuildManager.Instance.GetMyGuildID();
                    // The guild is looked up by the player's own guild id, not an id from the
                    // packet, so withdrawals always act on the player's own guild.
                    Guild Myguild = GuildManager.Instance.FindGuild(myGuildId);
                    if (Myguild != null)
                    {
                        // Applicant state is rechecked only when a member was actually removed.
                        // The member window is refreshed either way.
                        if (Myguild.DeleteMember(WithdrawAID))
                        {
                            GUIManager.Instance.CheckIsGuildApplicant();
                            if (CSUtils.IsDebug())
                                Debug.Log("성공했다 길드 리스트 삭제 하는데 음하하하하하하하하하하");
                        }
                        GUIManager.Instance.OnDeletedMember(myGuildId, WithdrawAID);
                    }

                    // When the player withdraws, chat moves back to the world channel.
                    if (WithdrawAID == GetAID())
                    {
                        GUIManager.Instance.Set_ChatChannel_WORLD();
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_DELETE_PLAYERBUF_PAR1:
                {
                    long BufID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out BufID))
                        return;

                    // The local player's info is found by its own account id, to reach the nation
                    // that holds the player buff list.
                    PlayerInfoManager myInfoManager = GetPlayerInfo(GetAID());
                    Nation mNation = myInfoManager.GetMyNation();
                    if (mNation != null)
                    {
                        // Success and failure differ only in the debug log; the buff bar refresh
                        // below runs either way.
                        if (mNation.DeletePlayerBuf(BufID))
                        {
                            if (CSUtils.IsDebug())
                                Debug.Log("DeletePlayerBuf succeed ");
                        }
                        else
                        {
                            if (CSUtils.IsDebug())
                                Debug.Log("DeletePlayerBuf failed ");
                        }

                        // The buff bar is not rebuilt while the background map is the guild chaos
                        // state.
                        if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Guild_Chaos)
                            GUIManager.Instance.AddPlayerBuffUI();
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_BUILDING_UPGRADE_PAR2:
                {
                    long nSmallID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out nSmallID))
                        return;
                    long buildID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out buildID))
                        return;

                    // The sound, HUD refreshes and map building sprites come before the pending
                    // flag is cleared.
                    CSSoundController.Instance.AddAudioSource(null, "CompulsorySound/UISound/UI_Good_01");
                    MelbeTra.GUIManager.Instance.AddHUD_LevelUP(buildID);
                    MelbeTra.GUIManager.Instance.CheckHUDMenu();
                    MelbeTra.GUIManager.Instance.UpdateHUD();

                    CSLocalMapViewController.Instance.MakeMyBuildingSprite();
                    CSBackGroundViewController.Instance.CheckHaliItem();
                    // Clears the pending-upgrade flag so a new upgrade request can be sent.
                    MelbeTra.GUIManager.Instance.IsRequestUpgradeBLD = false;

                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_BUILDING_UPGRADE_PAR2 " + buildID);
                    // The building window refresh and the level-up effect use the small id from
                    // Var_7, while the HUD level-up above used the building id from Var_8.
                    MelbeTra.GUIManager.Instance.Update_5129_WIN_Building(nSmallID);

                    CSLocalMapViewController.Instance.MakeEffectBuildingLvUp(nSmallID);
                    MelbeTra.GUIManager.Instance.Update_TXT_PubSlot();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ONENDEXTENDEDTIME:
                {
                    long lLordTID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out lLordTID))
                        return;
                    // The lord template id from Var_7 both opens the gain window and prints the
                    // commander text box.
                    MelbeTra.GUIManager.Instance.OpenGainCmd(lLordTID);
                    MelbeTra.GUIManager.Instance.PrintTextBoxCmd(lLordTID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_LEFT_AUTH_USINGITEM_LIFETIMEAUTHTIME:
                {
                    // 좌측 메뉴중에 통행증 시간에 대하여 처리하라 한다. 
                    MelbeTra.GUIManager.Instance.Open_5560_WIN_Nation();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_NEW_RECV_MAIL://메일이 왔다. 다시 초기화 시켜라. 
                // 편지가 온것에 대해서 state를 바꿔준다. 
                GUIManager.Instance.IsMailAlarmState = true;
                break;

            case PacketCommandID.PCCOMMAND_GC_UPDATE_SILVER_PREDEFENSE_CAPACITY_PAR2:
                {
                    long ownerAid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out ownerAid))
                        return;
                    long plusSilver;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out plusSilver))
                        return;
                    // The build-up text is refreshed for the owner account before the growth
                    // message.
                    GUIManager.Instance.Update_5201_TXT_BildUp(ownerAid);
                    // The message key is built from the number. A value of 3, for example, gives
                    // "GSYS_GrowCmd_3".
                    string macSt = "GSYS_GrowCmd_" + plusSilver;
                    MsgSystem.Instance.OnMsgSetCmd(macSt, ownerAid);

                    // The special quest check for commanders on the battlefield runs after the
                    // message is queued.
                    CheckSpecialQuestComplete((int)SpecialQuestGubunKind.COMMANDER_ON_BATTLEFIELD);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SKILL_ADD_PAR2:		// 공물을 바쳐서 인정을 받았을때 
                // The pending skill request is cleared before the public office window refreshes,
                // so the window sees no request outstanding.
                GUIManager.Instance.IsRequestSTISKILL = false;
                GUIManager.Instance.Update5562_WIN_PublicOffice();
                break;

            /*
             * 계승경험치 획득 
             */
            case PacketCommandID.PCCOMMAND_GC_SUCCESS_GROW_UP_PAR2: //command ID,  2P 명령
                {
                    long autoSOID;
                    // The value in Var_7 is read, and the case then ends with no further action.
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out autoSOID))
                        return;
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_UPDATE_GUILD_LV_PAR1:			//"command ID
                {

                    long GID;
                    // After the read, the only other action is the debug log.
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out GID))
                        return;

                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_UPGRADED_GUILDLV_PAR1");
                }
                break;

            //command ID,
            //		2P 삭제할 건물의 인덱스 (옵션)"
            case PacketCommandID.PCCOMMAND_GC_GET_GUILD_BLD_PAR1:
                {
                    long Index;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out Index))
                        return;

                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_UPGRADED_GUILDLV_PAR1");
                    long myGuildId = GuildManager.Instance.GetMyGuildID();
                    Guild Myguild = GuildManager.Instance.FindGuild(myGuildId);
                    if (Myguild != null)
                    {
                        // A player without a known guild skips the removal, and the index from
                        // Var_7 is used only when the guild is found.
                        Myguild.DeleteBuilding(Index);
                    }
                    // The break sits inside the block here, unlike the other cases; moving it out
                    // would not change the flow.
                    break;
                }

            case PacketCommandID.PCCOMMAND_GC_DUEL_INFO_PAR1:  // 결투 요청 (Info - > Duel ) 1P커맨드 아이디, //2P 상대 AID >> 

                {
                    long RAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out RAID))
                        return;
                    if (CSUtils.IsDebug())
                        Debug.Log("다른유저가 결투 신청 옮.");
                    // The challenger's account id from Var_7 opens the duel window, and the duel
                    // sound plays after it.
                    GUIManager.Instance.Open5324_WIN_Duel(RAID);
                    CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/PvP");
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_UPDATE_INTERESTREGION_INFO:
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("5564_WIN_CWar Update 하라고 서버에서 왔어요.");

                    // No values are read; the region war window update is left to the GUI manager.
                    GUIManager.Instance.ReceiveUpdateCwarUI();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_BUY_COMPLETE_IDX:  //P커맨드 아이디, 
                {
                    //   2P 아이템 TID, Silver가 변경된다.
                    long pItemTID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out pItemTID))
                        return;
                    // The bought item's table id from Var_7 opens the purchase message.
                    GUIManager.Instance.OpenItemBuyTextMsg(pItemTID);
                    // 아이템을 구매하였습니다.
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACK_FIND_ANCIENT_RELIC_PAR1:
                {
                    long find;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out find))
                        return;
                    if (CSUtils.IsDebug())
                        Debug.Log("성물 얻었다고 패킷 날아옴 TextBox Msg 띄우자.");
                    // The relic value fills the notice. Then the relic window and the relic alarm
                    // are refreshed in that order.
                    MsgSystem.Instance.OnMsg("TEXTBOX_GET_HALIDOM", find);
                    GUIManager.Instance.Update5421_WIN_Halidom();
                    CheckHalidom_Alarm();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACK_REMOVE_ANCIENT_RELIC_PAR1:
                {
                    long find;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out find))
                        return;
                    // The relic is removed from the nation before the same window and alarm
                    // refresh as the find case.
                    myPlayerInfoManager.GetMyNation().DeleteHalidom(find);
                    GUIManager.Instance.Update5421_WIN_Halidom();
                    CheckHalidom_Alarm();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACK_TRY_ANCIENT_RELIC_PAR2:
                {
                    long ancRelArticleTID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out ancRelArticleTID))
                        return;

                    long totalCount;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out totalCount))
                        return;
                    if (CSUtils.IsDebug())
                        Debug.Log("서버에서 유물 검색 결과 왔다. ProID = " + ancRelArticleTID);

                    // A positive relic id means success and fills the message with the id and
                    // total count. Zero or below shows the failure text.
                    if (ancRelArticleTID > 0)
                    {
                        // Example: relic id 7 with a total of 3 puts both values into the success
                        // message; the 0 and 2 arguments are fixed for this key.
                        MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_HALIDOM_SEARCH_SUCCESS", 0, 2, ancRelArticleTID, totalCount);
                    }
                    else
                    {
                        MsgSystem.Instance.OnMsg("NSYS_HALIDOM_SEARCH_FAIL");
                    }

                    // The search button is refreshed after either message.
                    GUIManager.Instance.UpdateHalidomSearchBtn();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_COMPETE_RESULT:
                // The compete window is refreshed without reading any value.
                GUIManager.Instance.Update_5325_WIN_Compete();
                break;

            case PacketCommandID.PCCOMMAND_GC_SENDCOMPLETE_COMPLETE_WIN:
                // Starting a compete counts toward its special quest before the compete window
                // opens.
                CheckSpecialQuestComplete((int)SpecialQuestGubunKind.COMPETE_START);
                GUIManager.Instance.Open_5325_WIN_Compete();
                break;


            case PacketCommandID.PCCOMMAND_GC_ACK_INIT_CMDSKILL_PAR1:
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_INIT_CMDSKILL_PAR1");
                    long cmd;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out cmd))
                        return;
                    if (CSUtils.IsDebug())
                        Debug.Log("PacketCommandID.PCCOMMAND_GC_ACK_INIT_CMDSKILL_PAR1 = " + cmd);
                    // The value from Var_7 appears only in the debug log; the commander list
                    // refresh takes no arguments.
                    GUIManager.Instance.UpdateCommanderList();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACK_SEND_COMPLETE_CMDSKILL:
                /*
                 * spar1 - Var (17) - // _AID 원하는 사람의 보유 장교 리스트 출력 
                 */
                {
                    long cmd;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out cmd))
                        return;
                    // The value in Var_7 must be present, but the refresh itself takes no
                    // arguments, the same as the skill-init case above.
                    GUIManager.Instance.UpdateCommanderList();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_EXCHANGE_ACCEPT_MEME_SELL_IDX_PAR3_C: // 교환메모 이전
                {
                    long FirstParam;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out FirstParam))
                        return;
                    long SecondParam;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out SecondParam))
                        return;
                    long SellIDX;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out SellIDX))
                        return;
                    long SellerAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_10, out SellerAID))
                        return;
                    long BuyerAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_11, out BuyerAID))
                        return;

                    // The pending trade flag is cleared before the request list and the
                    // registration group are updated with the sale index, seller and buyer.
                    TradeManager.Instance.IsTradeSendRequest = false;
                    GUIManager.Instance.ResultTradeRequestList(SellIDX);
                    GUIManager.Instance.ResultTradeRegistrationGroup(SellIDX, SellerAID, BuyerAID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_EXCHANGE_SELL_IDX_INFO_PAR3_C:     // PCCOMMAND_GC_EXCHANGE_MEME_SELL_IDX_PAR3_C 는 변경하고, 이게 그대로 사용된다.
                {
                    // Cleared before the pops, so the flag is reset even when a value is missing.
                    TradeManager.Instance.IsTradeSendRequest = false; // 이건 일단 판매등록참조하라고.

                    long SellIDX;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out SellIDX))
                        return;
                    long SellerAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out SellerAID))
                        return;
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_EQUITEM_COMPOSE_PAR0: // 군량품 제작 성공
                {
                    // The pending material request flag is cleared. No values are read and no
                    // window is refreshed.
                    CSSupportManager.Instance.IsRequestConsumeMaterial = false;
                    if (CSUtils.IsDebug())
                        Debug.LogError("PCCOMMAND_GC_EQUIPITEM_COMPOSE_PAR0 ");
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_RECV_CASH_PAR1: // 수령못함 14 이상 초과됨
                {
                    long nRet;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out nRet))
                        return;
                    // The result code from Var_7 goes to the gain item box refresh unchanged.
                    GUIManager.Instance.UpdateGainItemBox(nRet);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SEND_COMPLETE_TOP3_REWARD_GUILD_AND_USER:
                {
                    //command ID
                    GUIManager.Instance.ReceiveGuildWarRank();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_RECV_COUPON_ITEM:
                {
                    long code;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out code))
                        return;

                    // The coupon result code from Var_7 goes to the coupon handler unchanged.
                    GUIManager.Instance.OnReceiveCoupon(code);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ENTER_INSDUN:
                // No values are read; the private dungeon window opens.
                GUIManager.Instance.OpenPrivateDungeon();
                break;

            case PacketCommandID.PCCOMMAND_GC_CHECK_ARTICLE_BYTABLEID:
                {
                    long articleTID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out articleTID))
                        return;

                    // Starts the private-dungeon timer from local time and zeroes the left and
                    // clear times.
                    GUIManager.Instance.PriDunStartTime = System.DateTime.Now;
                    GUIManager.Instance.PDungeonLeftTime = 0;
                    GUIManager.Instance.PDungeonClearTime = 0;
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_EXECUTE_GWAR_REFORMATION:  // 공성전 전 정비 단계 재정비
                {
                    //command ID
                    long AID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out AID))
                        return;

                    // A missing player info or a missing nation skips the reset without any log.
                    PlayerInfoManager playInfo = GetPlayerInfo(AID);
                    if (playInfo != null)
                    {
                        Nation nation = playInfo.GetMyNation();
                        if (nation != null)
                        {
                            // The war buff list of the account's nation, looked up through Var_7,
                            // is reset.
                            nation.InitGWarBufList();
                        }
                    }
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_NOTICE_RENAME_HEROSKILL_PAR2: //command ID,  2P (장교TID * 100000) + 스킬 Index 
                // No value is read; the changed-name refresh runs alone.
                MelbeTra.GUIManager.Instance.UpdateChangedName();
                break;

            case PacketCommandID.PCCOMMAND_GC_COMPE_CARVE_ING_PAR1:  // 보석 세공 진행 중이랑 알림다. 
                {
                    long progress;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out progress))
                        return;

                    // The progress value from Var_7 goes to the carving window unchanged.
                    GUIManager.Instance.OnReceive_Jewel_CompeCarveing(progress);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACK_CHANGE_GEM_PAR1:
                {
                    long gemGap;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out gemGap))
                        return;
                    // The gem difference from Var_7 goes to the change-gem handler unchanged.
                    GUIManager.Instance.OnReceive_Jewel_ChangeGem(gemGap);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_UPDATE_MIXPOINT_ITEM_INFO:
                {
                    long mixpoint;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out mixpoint))
                        return;
                    // The mix point value is passed to the myth update of the jewel window.
                    GUIManager.Instance.OnReceive_Jewel_UpdateMyth(mixpoint);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_UPGRADED_COMMANDERDEVELOP_EA_PAR3:
                {
                    long getEA;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out getEA))
                        return;
                    long TID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out TID))
                        return;
                    long AID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out AID))
                        return;

                    // The count from Var_7 and the account id from Var_9 are passed on in that
                    // order.
                    GUIManager.Instance.OnReceivedUpgradeCommander(getEA, AID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_NEED_STOP_MASTERY_EFFECT:
                GUIManager.Instance.OnReceivedStopMasteryEffect();
                break;

            case PacketCommandID.PCCOMMAND_GC_REQ_CMDTSD_PAR2:
                {
                    long GainCmdTID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out GainCmdTID))
                        return;
                    long ConsumeCmdID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out ConsumeCmdID))
                        return;
                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_REQ_CMDTSD_PAR2 " + GainCmdTID + " " + ConsumeCmdID);

                    // The gained commander template and the consumed commander id go to the
                    // transcend handler in slot order.
                    GUIManager.Instance.OnReceivedTranscend(GainCmdTID, ConsumeCmdID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CMDTSD_FAILED_PAR0:
                // A failed transcend only writes a debug log.
                if (CSUtils.IsDebug())
                    Debug.Log("PCCOMMAND_GC_CMDTSD_FAILED_PAR0");
                break;

            case PacketCommandID.PCCOMMAND_GC_USE_CMD_SKL_ING_PAR2:
                {
                    long skilltime;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out skilltime))
                        return;
                    long skillID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out skillID))
                        return;

                    // The skill block is reserved for 0.8 seconds later and keyed by the skill id
                    // from Var_8 under the name SkillID.
                    SGTimer.ReserveFunctions(0.8f, "BlockSkill", Hash("SkillID", skillID));
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_INSLOT:
                // No values are read; the support slot handler opens the slot.
                GUIManager.Instance.OnReceiveOpenSupportSlot();
                break;

            // 옵션 리턴
            case PacketCommandID.PCCOMMAND_LC_RETURN_OPTION_INFO_PAR1:
                {

                    long pLanguageOption = 0;
                    // The option value in Var_7 is read, and nothing else happens for this
                    // command.
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out pLanguageOption))
                        return;
                }
                break;


            case PacketCommandID.PCCOMMAND_GC_SEND_PARTY:
                // No values are read; the guild entry window opens.
                GUIManager.Instance.Open_5598_WIN_EnterGuild();
                break;

            case PacketCommandID.PCCOMMAND_GC_REFRESH_GUILD_LIST:
                {
                    // The guild dungeon list is reset before its window opens, so the window
                    // starts from a cleared list.
                    CSRankManager.Instance.ResetGDungeonList();
                    GUIManager.Instance.Open_5510_WIN_GuildDungeon();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ONCHANGE_GUILDPVPRANK:
                {
                    // The rank list is refreshed with no values read.
                    GUIManager.Instance.OnReceiveGuildDungeonRankList();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ORC_INFO_PAR2:
                {
                    long curHP;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out curHP))
                        return;

                    long TID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out TID))
                        return;

                    // Fixed point with three decimals: 45500 becomes 45.5.
                    float curHP_d_1000 = curHP / 1000.0f;

                    // The scaled HP and the template id from Var_8 are passed to update the HP of
                    // every matching commander.
                    CSBattleObjectMgr.Instance.UpdateAllHPOnCMDs(curHP_d_1000, TID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ORC_UPDATE_SP_PAR2:
                {
                    long curSP;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out curSP))
                        return;

                    long TID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out TID))
                        return;

                    // Same three-decimal scale: 1250 becomes 1.25.
                    float curAP_d_1000 = curSP / 1000.0f;

                    // The scaled value and the template id are passed to update that commander's
                    // AP.
                    CSBattleObjectMgr.Instance.UpdateAPOnCmd(curAP_d_1000, TID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_RESULT_REVIVAL:
                {
                    long TID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out TID))
                        return;

                    NSDebug.Log("<color=magenta>PCCOMMAND_GC_RESULT_REVIVAL</color>TID = " + TID);

                    // The delay scales with the battle speed parameter. A value of 0.5 gives a
                    // 1-second delay.
                    SGTimer.ReserveFunctions(2f * CSBattleObjectMgr.Instance.BattleAccParameter, "ShowRevivalSkillEffect", Hash("TargetID", TID));
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_BUILD_GUILD_AGIT_PAR1:
                // Var - C_17 -  number,  number - 길드본부 UID
                {
                    long guildAgitGID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out guildAgitGID))
                        return;
                    // The guild id of the base from Var_7 is stored on the guild manager, and no
                    // window is refreshed here.
                    GuildManager.Instance.CurGuildAgit_GuildID = guildAgitGID;
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_BUILD_GUILD_AGIT_COMPLETE://command ID
                {
                    long agitGID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out agitGID))
                        return;
                    // The value in Var_7 must be present, but the base window refresh itself takes
                    // no arguments.
                    GUIManager.Instance.UpdateGuildAgitUIOnOtherAgit();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ANIMATION_START_PAR1: // 다른 유저 배신 몬스터 공격 애니 시작
                {
                    long aid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out aid))
                        return;

                    if (CSUtils.IsDebug())
                        Debug.Log("애니시작 해라.");
                    // aid 값 전달해서 플레이어 찾고 배신몬스터에 애니실행
                    CSLocalMapViewController.Instance.PlayInDunObjAni(aid, "Work_01", 0.5f);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ANIMATION_END_PAR1:	// 다른 유저 배신 몬스터 공격 애니 스탑
                {
                    long aid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out aid))
                        return;
                    if (CSUtils.IsDebug())
                        Debug.Log("애니시작 중지 해라..");

                    //stop애니메이션 stand 실행
                    CSLocalMapViewController.Instance.PlayInDunObjAni(aid, "Stand_01", 0.5f);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_GWAR_END_PAR0:
                // The end notice shows for every player, before the check for being in another
                // guild's base.
                MsgSystem.Instance.OnMsg("GAWSYS_GAW_END");
                // The player leaves only if currently in another guild's base, and then goes back
                // to the home city.
                if (GuildManager.Instance.IsInOtherGuildAgit())
                {
                    GUIManager.Instance.RequestLeaveGuildAgit(BGMapState.BGMapS_MYCity);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_GWAR_SUCCESS_PAR0:	// 공성 성공
                // No values are read; the battle view plays the success effect.
                BattleViewForDesign.Instance.ShowSuccessFlagwarEffect();
                break;

            case PacketCommandID.PCCOMMAND_GC_GWAR_FAILED_PAR0:	// 공성 실패
                // The fail effect is played the same way, again with no values read.
                BattleViewForDesign.Instance.ShowFailFlagwarEffect();
                break;

            case PacketCommandID.PCCOMMAND_GC_GWAR_UPDATE_POINTS_PAR2: // 전 세계 포인트 초기화
                // No values are read here; the guild manager resets the flag war points on its
                // own.
                GuildManager.Instance.InitAllFlagwarPoint();
                break;

            case PacketCommandID.PCCOMMAND_GC_GUILD_CHAOS_REGISTERD_PAR1_C: // 등록됨
                {
                    long guildGid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out guildGid))
                        return;
                    long EmpireAID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out EmpireAID))
                        return;
                    long BGMGID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_9, out BGMGID))
                        return;

                    // Guild id, empire account id and map object id are read from Var_7 to Var_9
                    // and passed in that order.
                    GUIManager.Instance.OnReceiveMoveAttatchedData(guildGid, EmpireAID, BGMGID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CMDUNITE_EXCUTE_PAR3:		// command - MESSAGE_PACKETID_CMDUNITE_PAR3, 
                {
                    long cmdTID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out cmdTID))
                        return;
                    long cmdNum;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out cmdNum))
                        return;

                    // Template id and count go to the unite handler. The clear case below passes
                    // zeros to the same handler.
                    GUIManager.Instance.OnReceiveCMDUnite(cmdTID, cmdNum);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_MOSSPECIAL_EXCUTE_PAR1:
                {
                    long slot;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out slot))
                        return;

                    // The slot from Var_7 goes to the special handler; the formation case below
                    // works the same way.
                    GUIManager.Instance.OnReceiveMosSpecial(slot);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_FORMSPECIAL_EXCUTE_PAR1:		// command - MESSAGE_PACKETID_FORMSPECIAL_PAR1, par1 - int var17 "진형 슬롯,, "
                {
                    long slot;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out slot))
                        return;

                    GUIManager.Instance.OnReceiveFormSpecial(slot);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CREAR_SPECIAL_PAR0:
                // Passing zeros clears the unite state through the same handler that sets it.
                GUIManager.Instance.OnReceiveCMDUnite(0, 0);
                break;

            // 보급 문서 보상 추가
            case PacketCommandID.PCCOMMAND_GC_RECV_ITEM_CMD_SLOT_RESOLUTION:	// command - MESSAGE_PACKETID_CMD_SLOT_RESOLUTION, 
                {
                    long slot;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out slot))
                        return;
                    long state;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out state))
                        return;

                    // Slot and state from Var_7 and Var_8 go to the resolution reward handler in
                    // that order.
                    GUIManager.Instance.OnReceiveResolutionRewardState(slot, state);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CMD_SORT_ITEM_COMPLETE:
                // The arranged-items handler runs with no values read.
                GUIManager.Instance.ReceiveArrangeItem();
                break;

            case PacketCommandID.PCCOMMAND_GC_SERVERMODE_CHANGE:
                {
                    long curMode = 0;
                    long timeLeft = 0;		// ms
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out curMode))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out timeLeft))
                        return;

                    // The raw mode number is cast straight to ServerMode.
                    GlobalConfig.Instance.ServerMode = (ServerMode)curMode;

                    // Table data is reset only when the client did not itself request the state
                    // change.
                    if (GlobalConfig.Instance.ReqChangeServerState == false)
                    {
                        CSVDataParser.Instance.ResetCSVData();
                    }

                    // The main menu HUD list is checked after any table reset, so it sees the new
                    // mode.
                    GUIManager.Instance.CheckSmartMainMenuHUDUIList();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_BUTCHERY_PRIVATEDUN: // 도살
                {
                    long itemTID = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out itemTID))
                        return;

                    // The item table id from Var_7 goes to the completion handler.
                    GUIManager.Instance.OnReceiveCompleteButchery(itemTID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_COMPLETE_DECOMPOSE_JEWEL: // 충전 : 보석 분해 완료
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_ACK_DECOMPOSE_JEWEL_PAR1");

                    long jewelID = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out jewelID))
                        return;

                    // The jewel id from Var_7 goes to the decompose handler after the debug trace.
                    GUIManager.Instance.OnReceive_Jewel_Decompose(jewelID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACK_CARVEHORSE_PAR2: // 말 장식 보석 결과
                {
                    long itemID = 0;
                    long DesignBits = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out itemID))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out DesignBits))
                        return;

                    // The design bits are passed unchanged along with the item id.
                    GUIManager.Instance.OnReceiveCarveHorse(itemID, DesignBits);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_EXPERTMODE_CHANGE:// 주화 변경 성공시 아이템 정보는 따로 오기 때문에.
                {
                    long itemID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out itemID))
                        return;

                    // The item id from Var_7 goes to the change handler.
                    GUIManager.Instance.OnReceiveChangeHorse(itemID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_AREA_REFRESH_HIGHLIGHT:
                // No values are read; every attackable sign sprite is detached from the world map.
                CWorldMapViewController.Instance.DetachedAllSpriteAttackableSign();
                break;

            #region R.A.I.D

            case PacketCommandID.PCCOMMAND_GC_RAID_SENDCOMPLETE:
                // 레이드 - 랭킹 올리기에 대한 응답.
                if (CSUtils.IsDebug())
                    Debug.Log("PCCOMMAND_GC_RAID_SENDCOMPLETE_PAR0");
                // The jewel raid flag is consumed once, and the raid UI is chosen by whether a
                // last raid record exists for the nation.
                if (CSRaidInfo.Instance.IsOpenJewelRaidUI)
                {
                    CSRaidInfo.Instance.IsOpenJewelRaidUI = false;

                    // The jewel nation's table id is turned into a nation index through the Nation
                    // table before the record lookup.
                    long nationIndex = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", DungeonManager.Instance.JewelNationTID);
                    CSRaidInfo.MyGuildRaidInfo curMyInfo = CSRaidInfo.Instance.GetLastRaidInfoByNationGID(nationIndex);
                    if (curMyInfo == null)
                    {
                        // With no record, the g46_8 prefab opens; otherwise g46_7 opens and its
                        // list is refreshed.
                        TSingleton<UIPrefabManager>.Instance.UIOpen("g46_8", true, false);
                    }
                    else
                    {
                        // The opened object is cast to CSG46_7 so its list can be refreshed.
                        CSG46_7 script46_7 = (CSG46_7)TSingleton<UIPrefabManager>.Instance.UIOpen("g46_7", true, false);
                        script46_7.UpdateList();
                    }
                }
                else if (CSRotationManager.Instance.IsShortRankRequested)
                {
                    // Without the jewel flag, the short-rank request flag decides between the
                    // short view and the full raid ranking.
                    MelbeTra.GUIManager.Instance.Open_6019_WIN_ShortRank();
                }
                else
                {
                    MelbeTra.GUIManager.Instance.Open_5518_WIN_RaidRank();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_RECV_RAID_USE_ITEM:
                {
                    long itemTID = 0;
                    long cmdTID = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out itemTID))
                        return;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out cmdTID))
                        return;

                    // The item table id and the commander template id are passed to the special
                    // item handler in slot order.
                    GUIManager.Instance.OnReceiveSpecialItemTOCmd(itemTID, cmdTID);
                }
                break;
            #endregion

            case PacketCommandID.PCCOMMAND_GC_RACE_SENDCOMPLETE:// 명예의 전당
                // No values are read; the hall of fame window opens.
                GUIManager.Instance.Open_5800_WIN_HallofFame();
                break;

            // 무제한 공성
            case PacketCommandID.PCCOMMAND_GC_FW_USER_INFO:
                {
                    long cmdTID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out cmdTID))
                        return;

                    // The template id from Var_7 goes to the free war detail handler.
                    GUIManager.Instance.OnReceiveFreeWarDetailInfo(cmdTID);
                }
                break;

            // 금일 응시한 장교
            case PacketCommandID.PCCOMMAND_GC_TODAY_DESIGN_CMD_PAR1:
                {
                    // No values are read; the writing acknowledgement handler runs.
                    GUIManager.Instance.OnReceiveAckWritingTOCmd();
                }
                break;

            // 갈통
            case PacketCommandID.PCCOMMAND_GC_FACEOFF_ACK:
                {
                    // The acknowledgement is passed to the users info singleton without reading
                    // any value.
                    CSUsersInfo.Instance.OnReceiveManToManAck();
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_FACEOFF_STATE_OFF:
                // The end of the state is handled by the users info singleton, with no value read.
                CSUsersInfo.Instance.OnReceiveManToManEnded();
                break;

            #region 길드 혼란

            case PacketCommandID.PCCOMMAND_GP_ENTER_OTHERGUILD_AGIT_PAR1:
                {
                    if (CSUtils.IsDebug())
                        Debug.Log("PCCOMMAND_GC_OTHERGUILD_ALLMEMBERINFO_SEND_COMPLETE_PAR1");
                    long otherGuildGID = 0;

                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out otherGuildGID))
                        return;
                    // The other guild's id from Var_7 moves the background view to that guild's
                    // chaos map.
                    CSBackGroundViewController.Instance.OnReceiveMoveGuildChaos(otherGuildGID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_SEND_COMPLETE_CHAOS_RANK:		// 카오스 랭킹
                // The same short-rank flag as the score case decides between the short view and
                // the guild chaos ranking.
                if (CSRotationManager.Instance.IsShortRankRequested)
                {
                    MelbeTra.GUIManager.Instance.Open_6019_WIN_ShortRank();
                }
                else
                {
                    MelbeTra.GUIManager.Instance.Open_5602_WIN_GuildChaosRank();
                }
                break;

            #endregion

            case PacketCommandID.PCCOMMAND_GC_NEW_RECV_MAIL_ONLOGIN:	// 접속되면 메일을 다시 받아야함 (게임이 다시 로딩되는 contents.
                // No values are read; the game connector asks for the mail again.
                CSGameConnector.Instance.RequestLoadMail();
                break;

            // 타유저의 상점 정보
            case PacketCommandID.PCCOMMAND_GC_USERSHOP_INFO:
                {
                    long aid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out aid))
                        return;
                    // The account id from Var_7 opens that player's shop info.
                    GUIManager.Instance.OnReceive_OtherPlayerInfo(aid);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_ACCESSORIE_EVENTCASH: // 시간제 지정 (PCCOMMAND_GC_USE_ACCESSORIE)
                {
                    long aid;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out aid))
                        return;
                    long matserTID;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_8, out matserTID))
                        return;

                    // Account id and master table id are passed to the store inventory in slot
                    // order.
                    StoreItemsInven.Instance.SetEventCash(aid, matserTID);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_CHANGE_POS_OK_PAR1://포지션 변경 완료
                {
                    long Position = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out Position))
                        return;
                    if (CSUtils.IsDebug())
                        Debug.Log("Changed POS : " + Position);

                    // Defaults to LEFT. In PVP it switches to RIGHT when the PVP target is not
                    // this player.
                    SGDirection sgdiection = SGDirection.LEFT;
                    if (CSBattleObjectMgr.Instance.IsPVP())
                    {
                        long PVP_AID = 0;
                        // The PVP target's account id is read through the battle manager's
                        // variable store, not through PopMyVar.
                        CSBattleObjectMgr.Instance.GetVarValue((long)Quest.PVPTarget, out PVP_AID);
                        if (PVP_AID != Instance.GetAID())
                        {
                            sgdiection = SGDirection.RIGHT;
                        }
                    }

                    // The chosen side is passed to the support text of the battle UI.
                    CSBattleObjectMgr.Instance.Update_BattleUI_TXT_Support(sgdiection);
                }
                break;

            case PacketCommandID.PCCOMMAND_GC_REFRESH_RIVAL_POINT: // 길드 혼란 - 적대적 세력 리플레쉬
                {
                    long defAID = 0;
                    if (!GlobalVar.Instance.PopMyVar((long)Quest.Var_7, out defAID))
                        return;
                    // The account id from Var_7 is removed from the nation's reputation list.
                    myPlayerInfoManager.GetMyNation().DeleteReputation(defAID);
                }
                break;

            // Unhandled commands only log in debug builds and otherwise change nothing.
            default:
                if (CSUtils.IsDebug())
                    Debug.Log("OnCommand(PacketCommandID Is Default : Warnning " + CommandID);
                break;
        }
    }
}
