/*
 * Switches the client between special play states (battle, dungeon, jewel dungeon, minigame, guild
 * hideout and normal), tearing down and rebuilding GUI, camera and background map for each, and
 * recording in BeforeMapState which map to return to. Start launches two endless coroutines: one
 * pumps the network connectors and command queue every frame, the other advances ServerTime and
 * the PlayingSecCount tick counter every diffUpdate seconds. That tick counter drives staged
 * one-time startup work, periodic notices and, inside dungeons, automatic attacks that need both
 * an option and a VIP buff. SetSpecialState and the tick share PlayerSpecialState, which the tick
 * reads to choose its per-state work.
 */
using PlayerData = LanvoTra.PlayerData;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;

using LanvoTra;
using MelbeTra;

/// <summary>
/// Per-target record whose win and loss counts have no default, so they start at 0 like any int
/// field.
/// </summary>
public class WatchedLordInfo
{
    public int TargetAID = 0;     //주시 했던 타겟 AID
    public int AutoAttack = 0;    //자동공격 여부
    public int WinCount;
    public int LossCount;

}
public class PresentReturnInfo
{
    public int Order;
    public int Type;
    public int Val_1;
    public int Val_2;
}
public partial class CSPlayer : MonoBehaviour
{
    public enum ListDataUpdateType
    {
        ADD = 0,
        DELETE = 1,
        CONTENTS = 2,
    }
    public enum AttackAbleState
    {
        DeclarationWarPossible = 0,
        StartAttackPossible = 1,
        None = 2,
    }
    public struct ChannelInfo
    {
        public long channelID;
        public long IsOnMe;
        public string channelName;
    }
    public enum RequestOtherPlayerInfoType
    {
        RequestOtherPlayerInfoType_NONE = 0,
        RequestOtherPlayerInfoType_CITY,
        RequestOtherPlayerInfoType_MAIL,
    }

    #region Special State
    /////<각종 특수 이벤트에 의한 액션 셋팅 
    public void SetSpecialState(LanvoTra.SPECIALSTATE state)
    {
        // Outside the map scene the request is dropped (only logged in debug builds), so a state
        // asked for during title or login is never applied later.
        if (IsTitleScene != SceneName.SCN_Map)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("this is title scene " + state);
            }
            return;
        }
		
		// Only a repeated Normal request is skipped; repeating any other state, such as Dungeon
		// while already in Dungeon, runs its whole setup again.
		if ( PlayerSpecialState == SPECIALSTATE.Normal &&
			PlayerSpecialState == state )
		{
			return;
		}

        // 마우스 상태 초기화.
        GUIManager.Instance.SetChangedMouseCursor(GUIManager.MouseCursorState.Cursor_Normal);
        // The cursor reset and chat-line update run for every accepted state, including the battle
        // paths below that return early.
        GUIManager.Instance.Update_5103_WIN_ChatingOutputOneLine(false);
        switch (state)
        {
            case SPECIALSTATE.BATTLESTART:
                // This case hands off to the battle manager and does not assign PlayerSpecialState
                // itself.
                CSBattleObjectMgr.Instance.OnSetBattleState();
                break;
            case SPECIALSTATE.Dungeon: ///< 던전
                {
                    if (this.PlayerSpecialState == SPECIALSTATE.BATTLESTART)
                    {
                        // A true result means the battle manager handled the exit from battle; the
                        // state is then recorded as Normal, not Dungeon, and all dungeon setup
                        // below is skipped.
                        if (CSBattleObjectMgr.Instance.OnDungeonFromBattle())
                        {
                            this.PlayerSpecialState = SPECIALSTATE.Normal;
                            return;
                        }
                    }
                    GUIManager.Instance.DeleteAllGUIObject();

                    GUIManager.Instance.SleepHUDMenu(GUIManager.HUDType._Default);

                    // BeforeMapState must be read before ChangeState; read afterwards it would
                    // hold the dungeon map, and the Normal case could not return to where the
                    // player was.
                    BeforeMapState = CSBackGroundViewController.Instance.CurBGMapState;
                    CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_Dungeon);
                    if (CSUtils.IsDebug()) { Debug.Log("SetSpecialState Dungeon "); }
                    MsgSystem.Instance.SetMSGDialogClosed();
                    CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable = true;

                    if (CSUtils.IsDebug()) { Debug.Log("SPECIALSTATE.Dungeon " + BeforeMapState); }

                    this.PlayerSpecialState = SPECIALSTATE.Dungeon;

                }
                break;
            // Same flow as Dungeon, with its own battle hand-off, but the default HUD menu is not
            // put to sleep here.
            case SPECIALSTATE.JewelDungeon: ///< 던전
                {
                    if (this.PlayerSpecialState == SPECIALSTATE.BATTLESTART)
                    {
                        if (CSBattleObjectMgr.Instance.OnJewelDunFromBattle())
                        {
                            this.PlayerSpecialState = SPECIALSTATE.Normal;
                            return;
                        }
                    }
                    GUIManager.Instance.DeleteAllGUIObject();
                    BeforeMapState = CSBackGroundViewController.Instance.CurBGMapState;
                    CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_Jewel_Dungeon);
                    if (CSUtils.IsDebug()) { Debug.Log("SetSpecialState Jewel Dungeon "); }
                    MsgSystem.Instance.SetMSGDialogClosed();
                    CSCharacterObjectInfoManager.Instance.IsEventHandlerEnable = true;

                    if (CSUtils.IsDebug()) { Debug.Log("SPECIALSTATE.JewelDun " + BeforeMapState); }

                    this.PlayerSpecialState = SPECIALSTATE.JewelDungeon;

                }
                break;
            // Only the state is recorded; GUI, camera and map are left as they are.
            case SPECIALSTATE.MINIGAME: ///< 미니게임
                this.PlayerSpecialState = SPECIALSTATE.MINIGAME;
                break;
            case SPECIALSTATE.Normal: ///< 노멀
                {
                    GUIManager.Instance.SleepHUDMenu(GUIManager.HUDType._Default);
                    // Leaving battle: if the battle manager handles it, state becomes Normal and
                    // none of the restore steps below run.
                    if (this.PlayerSpecialState == SPECIALSTATE.BATTLESTART)
                    {
                        if (CSBattleObjectMgr.Instance.OnNoneFromBattle())
                        {
                            this.PlayerSpecialState = SPECIALSTATE.Normal;
                            return;
                        }
                    }
                    else if (this.PlayerSpecialState == SPECIALSTATE.GuildAgit)
                    {
                        // Leaving the guild hideout, the return map is taken from
                        // WantingBGMapState, replacing the City value stored on entry.
                        BeforeMapState = CSBackGroundViewController.Instance.WantingBGMapState;
                        PlayerData.GuildManager.Instance._guildFlagWarBasicInfo.Init();
                        GUIManager.Instance.DeleteUIOnExitOtherGuildAgit();

                        // Even after the guild cleanup above, a true result here skips the map
                        // restore and HUD rebuild below.
                        if (CSBattleObjectMgr.Instance.OnAgitFromBattle())
                        {
                            this.PlayerSpecialState = SPECIALSTATE.Normal;
                            return;
                        }
                    }
                    else if (this.PlayerSpecialState == SPECIALSTATE.JewelDungeon)
                    {
                        // Leaving a jewel dungeon always returns to the jewel nation map, whatever
                        // map was stored on entry, and clears the nation TID.
                        BeforeMapState = BGMapState.BGMapS_Jewel_Nation;
                        GUIManager.Instance.DeleteAllGUIObject();
                        PlayerData.DungeonManager.Instance.JewelNationTID = 0;
                    }

                    GUIManager.Instance.Delete_CurGwarState();
                    GUIManager.Instance.Delete_5171_BOX_RightBattleAI();

                    CSTextBoardManager.Instance.DeleteTextBoardCountObj();

                    // Dungeon data and the dungeon channel ID are cleared on every return to
                    // Normal that gets this far, whatever the previous state was.
                    PlayerData.DungeonManager.Instance.Reset();
                    CSDungeonChannelMgr.Instance.CurDunChannelID = 0;

                    MsgSystem.Instance.SetMSGDialogClosed();
                    // The named callback runs one second later with CurType set to "Normal";
                    // unloading afterwards frees assets no longer referenced once the GUI above
                    // has been deleted.
                    SGTimer.ReserveFunctions(1f, "OnReturnNormalPhaseFromBattle", Hash("CurType", "Normal"));
                    Resources.UnloadUnusedAssets();
                    if (CSUtils.IsDebug()) { Debug.Log(" BeforeMapState " + BeforeMapState); }
                    // A missing return map falls back to the player's own city, e.g. NULL becomes
                    // MYCity and is then handled by the final else branch.
                    if (BeforeMapState == BGMapState.BGMapS_NULL)
                        BeforeMapState = BGMapState.BGMapS_MYCity;
                    if (BeforeMapState == BGMapState.BGMapS_World)
                    {
                        // The world map is restored with the two-argument overload and then needs
                        // its global city info loaded again.
                        CSBackGroundViewController.Instance.ChangeState(BeforeMapState, false);
                        CSBackGroundViewController.Instance.LoadGlobalCityInfo();
                    }
                    else if (BeforeMapState == BGMapState.BGMapS_Guild_Chaos)
                    {
                        // The chaos map is reentered only while the guild still stays there;
                        // otherwise the player is sent to their own city through the one-argument
                        // overload.
                        if (PlayerData.GuildManager.Instance.IsStayGuildChaos() == true)
                            CSBackGroundViewController.Instance.ChangeState(BeforeMapState, false);
                        else
                            CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_MYCity);
                    }
                    else
                    {
                        CSBackGroundViewController.Instance.ChangeState(BeforeMapState, false);

                        // Resource and city maps ask again for their local info for that map
                        // state; the guild city map instead requests a move to the last requested
                        // guild city layer.
                        if( BeforeMapState == BGMapState.BGMapS_Farm ||
                            BeforeMapState == BGMapState.BGMapS_Iron ||
							BeforeMapState == BGMapState.BGMapS_Silver||BeforeMapState == BGMapState.BGMapS_City )
						{
							CSCurLocalMapInfo.Instance.ReRequestCurLocalInfo( BeforeMapState );
						}
                        else if (BeforeMapState == BGMapState.BGMapS_Guild_City)
                        {
                            CSBackGroundViewController.Instance.RequestMoveGuildArea(CSCurLocalMapInfo.Instance.LastRequestGuildCityLayer);
                        }
						
                        
                    }

                    // The HUD menu was put to sleep at the start of this case and is rebuilt only
                    // after the map has been restored.
                    GUIManager.Instance.InitHUDMenu();

                    this.PlayerSpecialState = SPECIALSTATE.Normal;

                    // The flag is consumed once: it is cleared, the pending chaos auto-attack
                    // watchdog is cancelled, and the watched-lord window reopens two seconds
                    // later.
                    if (CSPlayer.Instance.ShouldReopenWatchedLordWindow == true)
                    {
                        CSPlayer.Instance.ShouldReopenWatchedLordWindow = false;
                        SGTimer.CancelReserveFunctions("ChaosAutoAttackWatchdog");
                        SGTimer.ReserveFunctions(2f, "ReopenWatchedLordWindow", null);
                    }
                    // The player buff UI is added on every return except to the guild chaos map.
                    if( BeforeMapState != BGMapState.BGMapS_Guild_Chaos)
                        GUIManager.Instance.AddPlayerBuffUI();

                  
                    // Camera bounds are reset to one screen, e.g. 0..1280 by 0..720 on a 1280x720
                    // screen, undoing the doubled bounds set for the guild hideout.
                    CSCameraManager.Instance.MCam.InitGameBGMinMaxValue(0, MainScreenController.CurScreen_Width, 0, MainScreenController.CurScreen_Height);
                }
                break;
            case SPECIALSTATE.GuildAgit: ///<길드아지트
                {
                    // Flag war info is reset only on a direct entry; coming from battle keeps it.
                    if (this.PlayerSpecialState != SPECIALSTATE.BATTLESTART)
                    {
                        PlayerData.GuildManager.Instance._guildFlagWarBasicInfo.Init();
                    }

                    // Every GUI object is removed except the PVE result window, so a result shown
                    // from battle stays on screen.
                    GUIManager.Instance.DeleteExceptAllGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result"));
                    GUIManager.Instance.SleepHUDMenu(GUIManager.HUDType._Default);
                    if (CSUtils.IsDebug()) { Debug.Log("SetSpecialState GuildAgit "); }

                    // The hideout map gets twice the screen size as camera bounds, e.g. 0..2560 by
                    // 0..1440 on a 1280x720 screen.
                    CSCameraManager.Instance.MCam.InitGameBGMinMaxValue(0, MainScreenController.CurScreen_Width*2, 0, MainScreenController.CurScreen_Height*2);

                    // Fixed to City here; leaving through the Normal case replaces it with
                    // WantingBGMapState.
                    BeforeMapState = BGMapState.BGMapS_City;

                    if (this.PlayerSpecialState == SPECIALSTATE.BATTLESTART)
                    {
                        // Unlike the dungeon cases, the result is ignored and hideout setup
                        // continues either way.
                        CSBattleObjectMgr.Instance.OnAgitFromBattle();
                    }
                    CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_Guild_House);

                    MsgSystem.Instance.SetMSGDialogClosed();
                    
                	if (CSUtils.IsDebug()) { Debug.Log("SPECIALSTATE.Dungeon " + BeforeMapState); }

                    this.PlayerSpecialState = SPECIALSTATE.GuildAgit;

                    GUIManager.Instance.AddPlayerBuffUI();

                    // When the temporary hideout display flag is set, its update runs after the
                    // buff UI has been added.
                    if (CSUtils.Instance.IsTempDisplayGuildHouse == true)
                        CSUtils.Instance.Update_TempGuildAgitUpdate();
                }
                break;

            default:
                break;
        }
        // Cleared after any state that gets this far; early returns (wrong scene, repeated Normal,
        // battle hand-offs) leave it untouched.
        CSUtils.Instance.IsEnableInitHUD = false;
    }

    /// <summary>
    /// Sizes the top deco window's gold icon and check label from the digit counts of two player
    /// values; nothing happens unless the window is open and both labels exist.
    /// </summary>
    private void UpdateRePositionCheckLable()
    {
        float origin = 40.0f;
        float miniOrigin = 20.0f;
        long val = (long)myPlayerInfoManager.GetPlayerData(0, 21019);
        float fIcon = 8.0f;
        // Width grows by 7 per extra digit plus 5 per 3 extra digits, e.g. 12345 gives 4 extra
        // digits, 28 + 6.67, so the icon is 8 + 34.67 = 42.67 and the label starts at 40 + 34.67 =
        // 74.67, before GetXLength scaling.
        float lenth = (float)val.ToString().Length - 1;
        float progressC = (float)lenth * 7.0f;
        float add = (float)((float)lenth / 3.0f) * 5.0f;

        long miniVal = (long)myPlayerInfoManager.GetPlayerData(0, 21020);
        // Same rule for the second value, e.g. 99 gives 1 extra digit, so the label width is 20 +
        // 7 + 1.67 = 28.67.
        float lenth_mini = (float)miniVal.ToString().Length - 1;
        float miniProgressC = (float)lenth_mini * 7.0f;
        float miniAdd = (float)((float)lenth_mini / 3.0f) * 5.0f;

        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top"); /// 이창이 열려있는지.
        BitWindow window = GUIManager.Instance.FindGUIWindow(path);
        if (window != null)
        {
            BitLabel textLabel = window.GetControlByType<BitLabel>("5133_LBL_Check");
            BitLabel iconLabel = window.GetControlByType<BitLabel>("5133_LBL_Gold");
            if (textLabel != null && iconLabel != null)
            {
                iconLabel.ForceSetSize(MainScreenController.GetXLength(fIcon + progressC + add), textLabel.Position.height);
                textLabel.ForceSetXPosition(MainScreenController.GetXLength(origin + progressC + add));
                textLabel.ForceSetSize(MainScreenController.GetXLength(miniOrigin + miniProgressC + miniAdd), textLabel.Position.height);
            }
        }
    }

    public void OnChangedSpecialState(long state)
    {
        // The long is cast straight to SPECIALSTATE with no range check and passed on.
        SetSpecialState((SPECIALSTATE)state);
    }
    /////<애니메이션 상태가 바뀐 후 호출됨
    public void EndOFESS(long ESCID)
    {
        // Only logs in debug builds; ESCID is not used.
        if (CSUtils.IsDebug()) { Debug.Log("EndOFESS"); }
    }

    /////<애니메이션 상태가 바뀌기 전 호출됨
    public void OnTurnESS()
    {
    }
    #endregion

    #region 일반적인 로직 실행구간
    public long PlayingSecCount { get { return this._playingSecCount; } set { _playingSecCount = value; } }
    /// <summary> 초기화 </summary>
    void Start()
    {
        // Both coroutines start once and loop for as long as this component's GameObject stays
        // active.
        StartCoroutine(this.PassOneSecond());
        StartCoroutine(this.ProcessNetWork());
    }
	/// <summary> 매 프레임 실행 할 로직들 </summary>
	IEnumerator ProcessNetWork()
	{
        // yield return null resumes the loop on the next frame, so UpdatePlayerSub runs once per
        // frame.
        while (true)
		{
            UpdatePlayerSub();
            yield return null;
        }
	}
	
	/// <summary> 매 프레임 갱신할 부분 </summary>
    void UpdatePlayerSub()
    {
		// Outside the map scene the login connector is pumped as well; in the map scene only the
		// game connector and command queue run.
		if (IsTitleScene != SceneName.SCN_Map)
		{
            // Each step has its own try so an exception is reported and the later steps still run;
            // unhandled, it would also end the ProcessNetWork coroutine and stop all per-frame
            // processing.
            try { CSLoginConnector.Instance.ProcessNetwork(); }
            catch (Exception ex) { CSClientErrorReporter.ReportAndLog("[NET] login ProcessNetwork failed\n" + ex); }

            try { CSGameConnector.Instance.ProcessNetwork(); }
            catch (Exception ex) { CSClientErrorReporter.ReportAndLog("[NET] game ProcessNetwork failed\n" + ex); }

            // The command queue is checked after both connectors, in the same frame.
            try { m_CMDQueue.CheckCommand(this); }                  //핸들러 큐에서 데이터 빼서 연산 처리
            catch (Exception ex) { CSClientErrorReporter.ReportAndLog("[CMDQ] CheckCommand failed\n" + ex); }

            return;
        }

        try { CSGameConnector.Instance.ProcessNetwork(); }
        catch (Exception ex) { CSClientErrorReporter.ReportAndLog("[NET] game ProcessNetwork failed\n" + ex); }

        try { m_CMDQueue.CheckCommand(this); }                  //핸들러 큐에서 데이터 빼서 연산 처리
        catch (Exception ex) { CSClientErrorReporter.ReportAndLog("[CMDQ] CheckCommand failed\n" + ex); }
    }
    IEnumerator PassOneSecond()
    {
        // The first tick runs immediately when the coroutine starts; later ticks come every
        // diffUpdate seconds.
        while (true)
        {
            OneSecondComplete();
            yield return new WaitForSeconds(diffUpdate);
        }
    }


    bool IsAutoBattling()
    {
        // Any positive AUTO_BATTLE value counts as auto-battling; zero or a negative value does
        // not.
        long autoBattle = myPlayerInfoManager.GetPlayerData(0, (int)PlayerInfoTypes.AUTO_BATTLE);
        if (autoBattle > 0)
            return true;
        return false;
    }

    //login_time_synch_error
    public long TimeSynchErrorCount { get { return this._timeSynchErrorCount; } set { _timeSynchErrorCount = value; } }
    /////< 1초마다 한번씩 실행 할 구간
    private void OneSecondComplete()
    {
        ///>실제 서버 시간을 가진다.
        ServerTime = ServerTime.AddSeconds(diffUpdate);

        // ServerTime advances in every scene, but the tick counter and all work below run only in
        // the map scene; the counter counts ticks, which are seconds only when diffUpdate is 1.
        if (IsTitleScene == SceneName.SCN_Map)
        {
            PlayingSecCount++;

            RENNOTIA.Reservation.Reservation.Instance.Check();

            // 1에서 실행할 것
            if (PlayingSecCount == 1)
            {
                // Startup work is staged by tick: tick 1 initialises quests and building data and
                // sends the level-up rate request, tick 2 checks the message queue, tick 3 reloads
                // quests, and tick 5 fetches the Mobage block list; each runs once unless
                // PlayingSecCount is reset through its setter.
                CSQuestUpdate.Instance.Init();
                long aid = GetAID();
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.GC_REQUEST_LEVELUP_RATE_INFO_END, VarOwnerType.CommandOwnerType, aid);
                CSVDataParser.Instance.Init_BuildingMaxLevelUpDic();
            }
            else if (PlayingSecCount == 2)
            {
                MsgSystem.Instance.CheckMsgSystemQueue();
            }
            else if (PlayingSecCount == 3)
            {
                //지금 퀘스트 재로딩.
                ServerType serType = GlobalConfig.Instance.GetServerType();
                //서버 타입에 따라서 퀘스트 설정.
                CSQuestUpdate.Instance.UpdateQuestList();
                // DAUM_MOBILE and DAUM_MOBILE_Test servers skip the two user-info chat messages.
                if (serType == ServerType.DAUM_MOBILE || serType == ServerType.DAUM_MOBILE_Test)
                {
                    ///> 다음모바일은 암/수 상점 버튼 폐지.
                }
                else
                {
                    //Stealth.
                    MsgSystem.Instance.OnMsg("CHATLOG_Stealth_UserInfo");
                    //Changed.
                    MsgSystem.Instance.OnMsg("CHATLOG_Changed_UserInfo");
                }

                //중국 정책 => 1시간부터 체험관 표시로 수정하였다.
                if (serType == ServerType.CHINA)
                {
                    // On the CHINA server the hour-long (60 * 60 = 3600 second) playing-time
                    // reminder is reserved only when IS_CX_CHINA reads 1; every other server
                    // always reserves it.
                    long cxchina;
                    //중국 CX에서는 냅둬.
                    myPlayerInfoManager.GetPlayerNormalData((int)PlayerInfoTypes.IS_CX_CHINA, out cxchina);
                    if (cxchina == 1)
                    {
                        //체험 딜레이.
                        SGTimer.ReserveFunctions(60 * 60, "ChatlogPlayingTime", null);
                    }
                }
                else
                {
                    //체험 딜레이.
                    SGTimer.ReserveFunctions(60 * 60, "ChatlogPlayingTime", null);
                }

                GUIManager.Instance.UpdatePlayerBuffUI();

                CSSupportManager.Instance.CheckShowGmaeStartOnlyOne();//앱 초기 구동시 상점및 추천 도우미창 보여주기
            }
            else if (PlayingSecCount == 5)
            {
                if(GlobalConfig.Instance.IsMobage)
                    Mobage.Instance.getBlackList(50, 1);
            }
            else if (PlayingSecCount == 10)
            {
            }

            // On the CHINA server every 30th tick (30, 60, 90...) sends the game-data string to
            // the hosting page, except in the editor.
            if (PlayingSecCount % 30 == 0 && GlobalConfig.Instance.GetServerType() == ServerType.CHINA)
            {
                string strgamecontens = GetStrMyLeftGameContents();
                if (strgamecontens != null && !GlobalConfig.IsEditor())
                    Application.ExternalCall("setgamedata", strgamecontens);
            }

            // Notices refresh every 420 ticks, or every 30 on DAUM_TEST, plus once at tick 7; with
            // 420 that is ticks 7, 420, 840 and so on.
            long checkDelay = 420;

            if (GlobalConfig.Instance.GetServerType() == ServerType.DAUM_TEST)
                checkDelay = 30;

            if (PlayingSecCount % checkDelay == 0 || PlayingSecCount == 7)
            {
                CSNoticeManager.Instance.IsScrollNotice = true;
                CSNGUIManager.Instance.Update_NGUI_Text();
            }

            // 리소스 다운로드 중에는 연타를 막는다..
            if (PlayingSecCount >= 1)
            {
                // Recomputed every tick, so blocking lifts on the first tick after all resources
                // have finished downloading.
                CSUtils.Instance.BlockingState = !ResourceMgr.Instance.IsAllDataDownLoaded();


            }

            // While auto-battling only the remaining-time label is updated; scenario, timeline and
            // dungeon checks below are skipped.
            if (IsAutoBattling())
            {
                GUIManager.Instance.Update_5284_LBL_RemainTime();
            }
            else
            {
                {
                    if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Scenario)
                    {
                        long curScenarioLepel = myPlayerInfoManager.GetPlayerData(0, (int)PlayerInfoTypes.SCENARIO_LEVEL);
                        CSLocalMapViewController.Instance.CheckScenarioObject(curScenarioLepel);
                    }

                    // In Normal or GuildAgit the timelines and main building level-up are checked
                    // each tick, and HUD enabling is checked only while the main building is level
                    // 35 or lower.
                    if (GetCurSpecialState() == SPECIALSTATE.Normal || GetCurSpecialState() == SPECIALSTATE.GuildAgit)
                    {
                        long mainBuildingLevel = GetBuildingLV(GlobalVar.MainBuildingID);

                        GUIManager.Instance.UpdateAllTimeLine();
                        CheckMainBuildingLevelUP();

                        if (mainBuildingLevel <= 35)
                        {
                            GUIManager.Instance.CheckHUDEnableDisableUI(mainBuildingLevel);
                        }
                    }
                    else if (PlayerData.DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.BATTLE_DUN)
                    {
                        GUIManager.Instance.UpdateAllTimeLine();
                    }
                    else if (PlayerData.DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DUN_NORMAL)
                    {
                        // In normal dungeons auto-attack is checked on ticks 1, 4, 7..., in jewel
                        // dungeons on odd ticks 1, 3, 5....
                        if (PlayingSecCount % 3 == 1)
                        {
                            CheckAutoAttackInDungeon();
                        }
                    }
                    else if (PlayerData.DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.JEWEL_DUN)
                    {
                        if (PlayingSecCount % 2 == 1)
                        {
                            CheckAutoAttackInDungeon();
                        }
                    }
                }
            }
        }
    }

    bool CanAutoBattleInDungeon()
    {
        // The option is stored as the string "true"; without a VIP buff it is written back as
        // "false", so the option stays off even if the buff returns later.
        if (PlayerPrefsInfo.Instance.GetAutoBattleOptionInDungeon().Equals("true"))
        {
            if (CSPlayer.Instance.IsHavingVIPbuf() == true)
                return true;
            else
            {
                PlayerPrefsInfo.Instance.SetAutoBattleOptionInDungeon("false");
                return false;
            }
        }
        else
            return false;
    }
    void CheckAutoAttackInDungeon()
    {
        // Skipped while the option is off, during battle, or once an attack has already been
        // tried.
        if (CanAutoBattleInDungeon() == false)
            return;

        if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.BATTLESTART)
            return;

        if (CSLocalMapViewController.Instance.IsAlreadyTryAttack == false)
        {
            // With no attack request pending, another NPC is selected and an attack on it
            // requested; otherwise the pending flag is scheduled to be cleared one second later so
            // a later tick can try again.
            if (CSLocalMapViewController.Instance.IsSendingTryAttack == false)
            {
                CSLocalMapViewController.Instance.SelectOtherNPC();
                GUIManager.Instance.RequestAttackInDungeon(CSLocalMapViewController.Instance.SelectObectID);
            }
            else
                SGTimer.ReserveFunctions(1f, "SetFalseSendingTryAttack", null);
        }
    }
    string GetStrMyLeftGameContents()
    {

        long aid = myPlayerInfoManager.GetPlayerData(0, (int)PlayerInfoTypes.AID);
        long cqid = myPlayerInfoManager.GetPlayerData(0, (int)PlayerInfoTypes.CQEST_ID);

        long serCode = myPlayerInfoManager.GetPlayerData(0, 21169);

        long extraValue = myPlayerInfoManager.GetPlayerData(0, -21211);

        long lang = myPlayerInfoManager.GetPlayerData(0, 21030);


        // Joins the AID, the CQEST_ID and three values read by raw numeric key with underscores,
        // e.g. 1001, 5, 3, 0 and 1 give "1001_5_3_0_1".
        return aid.ToString() + "_" + cqid.ToString() + "_" + serCode.ToString() + "_" + extraValue.ToString() + "_" + lang.ToString();
    }
    #endregion
}
