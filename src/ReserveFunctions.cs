/*
 * Dispatches named, often time-delayed, callbacks to game actions through a table that maps each
 * handler name to a method taking a Hashtable of arguments. OnMsg looks the name up, runs the
 * handler and reports any exception it throws instead of letting it escape to the caller. Handlers
 * unpack their arguments with the Pop helpers and call into GUI, battle, player, network, sound
 * and event singletons. Many handlers reserve themselves or other handlers again through
 * SGTimer.ReserveFunctions under the same names, which drives countdown labels, periodic checks
 * and the repeating chaos auto-attack loop with its watchdog. The Pop helpers remove each key they
 * read, so a handler can forward the rest of the table untouched.
 */
using UnityEngine;
using System.Collections;
using System;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// Single shared dispatcher; its handler table is filled once, when the Instance getter first
/// creates it.
/// </summary>
public class ReserveFunctions
{
    #region Main_Members
    /// <summary>
    /// Signature every handler shares. Handlers that this class reserves with null arguments leave
    /// args unread, so a null table reaches none of the Contains calls below.
    /// </summary>
    private delegate void ReservedFns(Hashtable args);

    static private ReserveFunctions instance;
    /// <summary>
    /// Lazy singleton: the first read builds the object and runs Init before returning it, so the
    /// table is complete before any OnMsg call made through Instance.
    /// </summary>
    public static ReserveFunctions Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ReserveFunctions();
                // Init must run exactly once per object, because Hashtable.Add throws
                // ArgumentException when a name is already present.
                instance.Init();
            }
            return instance;
        }
    }

    // 워치독 안전망: RequestChaosAutoAttack 호출 시 15초 후 전투 시작 여부 확인, 미시작 시 강제 중단.
    private const float CHAOS_AUTOATTACK_WATCHDOG_SEC = 15f;

    /// <summary>
    /// Maps a handler name string to its ReservedFns delegate. Lookups use plain string equality,
    /// so names are case-sensitive. Several keys differ from their method names, such as
    /// "EndDeleteBattleTutorialUI" for OnDeleteBattleTutorialUI, so reservations must use the key
    /// registered in Init.
    /// </summary>
    private Hashtable FNHandlers = new Hashtable();

    //---------------------------------------
    public ReserveFunctions()
    {
    }
    /// <summary>
    /// Reads a string argument without removing it; returns null when the key is absent.
    /// </summary>
    string GetStringPar(String name, Hashtable args)
    {
        if (args.Contains(name))
        {
            return (string)args[name];
        }
        return null;
    }
    /// <summary>
    /// Reads and removes a string argument, so a table forwarded afterwards no longer carries it;
    /// null when absent.
    /// </summary>
    string PopStringPar(String name, Hashtable args)
    {
        if (args.Contains(name))
        {
            string val = (string)args[name];
            args.Remove(name);
            return val;
        }
        return null;
    }
    /// <summary>
    /// Unboxes the value as long without removing it; a missing key yields
    /// GlobalVar.NonSelectedValue instead of zero.
    /// </summary>
    long GetIntPar(String name, Hashtable args)
    {
        if (args.Contains(name))
        {
            return (long)args[name];
        }
        return GlobalVar.NonSelectedValue;
    }
    /// <summary>
    /// Reads and removes a Vector3 argument; Vector3.zero when absent.
    /// </summary>
    Vector3 PopVector3Par(String name, Hashtable args)
    {
        if (args.Contains(name))
        {
            Vector3 val = (Vector3)args[name];
            args.Remove(name);
            return val;
        }
        return Vector3.zero;
    }
    /// <summary>
    /// Reads and removes an integer argument, accepting either a boxed int or a boxed long. A
    /// missing key yields GlobalVar.NonSelectedValue.
    /// </summary>
    public long PopIntPar(String name, Hashtable args)
    {
        if (args.Contains(name))
        {
            // The exact type check is needed because unboxing a boxed int straight to long throws
            // InvalidCastException; the int is read as int and then widened.
            if (args[name].GetType() == typeof(int))
            {
                int val = (int)args[name];
                args.Remove(name);
                return val;
            }
            else
            {
                // Every type other than int goes through this long unbox, so a boxed value of any
                // other type throws here and OnMsg reports the failure.
                long val = (long)args[name];
                args.Remove(name);
                return val;
            }
        }
        return GlobalVar.NonSelectedValue;
    }
    /// <summary>
    /// Unboxes a float without removing it; a missing key yields GlobalVar.NonSelectedValue
    /// converted to float.
    /// </summary>
    float GetFloatPar(String name, Hashtable args)
    {
        if (args.Contains(name))
        {
            return (float)args[name];
        }
        return GlobalVar.NonSelectedValue;
    }
    /// <summary>
    /// Reads and removes a float argument; a missing key yields GlobalVar.NonSelectedValue
    /// converted to float.
    /// </summary>
    float PopFloatPar(String name, Hashtable args)
    {
        if (args.Contains(name))
        {
            float val = (float)args[name];
            args.Remove(name);
            return val;
        }
        return GlobalVar.NonSelectedValue;
    }
    /// <summary>
    /// Missing keys read as false.
    /// </summary>
    bool GetBoolPar(String name, Hashtable args)
    {
        if (args.Contains(name))
            return (bool)args[name];
        return false;
    }
    /// <summary>
    /// Reads and removes a bool argument; a missing key reads as false.
    /// </summary>
    bool PopBoolPar(String name, Hashtable args)
    {
        if (args.Contains(name))
        {
            bool val = (bool)args[name];
            args.Remove(name);
            return val;
        }
        return false;
    }
    BattleViewForDesign GetUtils()
    {
        return BattleViewForDesign.Instance;
    }
	
	/// <summary>
	/// Unknown names fall through and are silently ignored. A handler that throws is reported with
	/// its name and the exception text, and the caller carries on. Any reservation the handler
	/// would have made after the throw point never happens, so a self-repeating chain stops at its
	/// first failure.
	/// </summary>
	public void OnMsg(string FNname, Hashtable args)
    {
		if (FNHandlers.Contains (FNname))
		{
			try
			{
				((ReservedFns)FNHandlers [FNname]).Invoke (args);
			}
			catch (Exception e)
			{
				// 핸들러 throw 시 오류 보고.
				CSClientErrorReporter.ReportAndLog ("[RSVFN] " + FNname + " failed\n" + e);
			}
		}
    }
	#endregion

    /// <summary>
    /// Registers every handler under its name. The order of registration does not matter, but each
    /// name may appear only once.
    /// </summary>
    private void Init()
    {
        FNHandlers.Add("PlayAnimation", new ReservedFns(PlayAnimation));
        FNHandlers.Add("CommanderMoveToRsv", new ReservedFns(CommanderMoveToRsv));
        FNHandlers.Add("OnReturnNormalPhaseFromBattle", new ReservedFns(OnReturnNormalPhaseFromBattle));
        FNHandlers.Add("ReopenWatchedLordWindow", new ReservedFns(OnReopenWatchedLordWindow));
        FNHandlers.Add("RequestChaosAutoAttackTimer", new ReservedFns(OnRequestChaosAutoAttackTimer));
        FNHandlers.Add("ChaosAutoAttackWatchdog", new ReservedFns(OnChaosAutoAttackWatchdog));

        FNHandlers.Add("BSEffectRsv", new ReservedFns(BSEffectRsv));
        FNHandlers.Add("BSCameraShakeRsv", new ReservedFns(BSCameraShakeRsv));
        FNHandlers.Add("RequestNextPhase", new ReservedFns(RequestNextPhase));
        FNHandlers.Add("SetMsgSystemEnable", new ReservedFns(SetMsgSystemEnable));
        FNHandlers.Add("RequestNextPhaseOnNatLog", new ReservedFns(OnRequestNextPhaseOnNatLog));
        FNHandlers.Add("SetEnableGlobalWindowClickFlag", new ReservedFns(OnSetEnableGlobalWindowClickFlag));
        FNHandlers.Add("SetIconDragState", new ReservedFns(OnSetIconDragState));
        FNHandlers.Add("SetReleaseDragState", new ReservedFns(OnSetReleaseDragState));
        FNHandlers.Add("DeleteToolTipGUI", new ReservedFns(OnDeleteToolTipGUI));
        FNHandlers.Add("ClientLoadingComplete", new ReservedFns(OnClientLoadingComplete));
        FNHandlers.Add("CallTPhase_0", new ReservedFns(OnCallTPhase_0));
        FNHandlers.Add("CallTPhase_1", new ReservedFns(OnCallTPhase_1));
        FNHandlers.Add("CallTPhase_2", new ReservedFns(OnCallTPhase_2));
        FNHandlers.Add("CallESS", new ReservedFns(OnCallESS));
        FNHandlers.Add("MakeQuestESS", new ReservedFns(OnMakeQuestESS));
        FNHandlers.Add("ResourceAssetCoolTime", new ReservedFns(OnResourceAssetCoolTime));
        FNHandlers.Add("ReRequestOccupation", new ReservedFns(OnReRequestOccupation));
        FNHandlers.Add("ResultAttackFromServer", new ReservedFns(OnResultAttackFromServer));
        FNHandlers.Add("LeftTimeOfSelectTarget", new ReservedFns(OnLeftTimeOfSelectTarget));
        FNHandlers.Add("OpenMouseCursorMove", new ReservedFns(OnOpenMouseCursorMove));
        FNHandlers.Add("OpenMouseCursorMoveOnDisPos", new ReservedFns(OnOpenMouseCursorMoveOnDisPos));
        FNHandlers.Add("RequestMixCommander", new ReservedFns(OnRequestMixCommander));
        FNHandlers.Add("OnFinishedCoolTime", new ReservedFns(OnOnFinishedCoolTime));
        FNHandlers.Add("PlayTownBGM", new ReservedFns(OnPlayTownBGM));
        FNHandlers.Add("RequestMove", new ReservedFns(OnRequestMove));
        FNHandlers.Add("TryAttack", new ReservedFns(OnTryAttack));
        FNHandlers.Add("SetFalseSendingTryAttack", new ReservedFns(OnSetFalseSendingTryAttack));

        FNHandlers.Add("DeleteEffectInBattle", new ReservedFns(OnDeleteEffectInBattle));
        FNHandlers.Add("StopShineEffect", new ReservedFns(OnStopShineEffect));

        FNHandlers.Add("UpdatePVEResult", new ReservedFns(OnUpdatePVEResult));
        FNHandlers.Add("UpdateAutoPVPResult", new ReservedFns(OnUpdateAutoPVPResult));
        FNHandlers.Add("UpdatePVPResult", new ReservedFns(OnUpdatePVPResult));
        FNHandlers.Add("AddCmdToLeftMix", new ReservedFns(OnAddCmdToLeftMix));
        FNHandlers.Add("AddCmdToRightMix", new ReservedFns(OnAddCmdToRightMix));
        FNHandlers.Add("RequestMixCMD", new ReservedFns(OnRequestMixCMD));
        FNHandlers.Add("StopSwapBoxEffect", new ReservedFns(OnStopSwapBoxEffect));
        FNHandlers.Add("RequestMixHalidom", new ReservedFns(OnRequestMixHalidom));

        FNHandlers.Add("AddAdviceUI", new ReservedFns(OnAddAdviceUI));
        FNHandlers.Add("DeleteAdviceUI", new ReservedFns(OnDeleteAdviceUI));

        FNHandlers.Add("ChatlogPlayingTime", new ReservedFns(OnChatlogPlayingTime));
        FNHandlers.Add("NonSelectedServer", new ReservedFns(OnNonSelectedServer));

        FNHandlers.Add("SYSLogOutDouble", new ReservedFns(OnSYSLogOutDouble));

        FNHandlers.Add("UpdateGainEventCmd", new ReservedFns(OnUpdateGainEventCmd));
        FNHandlers.Add("MovingGainEventCmd", new ReservedFns(OnMovingGainEventCmd));

        FNHandlers.Add("TestBattleParticle", new ReservedFns(OnTestBattleParticle));

        FNHandlers.Add("UpdateResultPDunEffect", new ReservedFns(OnUpdateResultPDunEffect));
        FNHandlers.Add("DeleteResultPDunEffect", new ReservedFns(OnDeleteResultPDunEffect));


        FNHandlers.Add("DeleteTutorialsAndAttack", new ReservedFns(OnDeleteTutorialsAndAttack));

        FNHandlers.Add("TurnOnMouseDetecting", new ReservedFns(OnTurnOnMouseDetecting));

        FNHandlers.Add("OpenGwarResultInfo", new ReservedFns(OnOpenGwarResultInfo));

        FNHandlers.Add("UpdateHUDMainBtnState", new ReservedFns(OnUpdateHUDMainBtnState));
        FNHandlers.Add("CheckRequestMailList", new ReservedFns(OnCheckRequestMailList));

        FNHandlers.Add("EndTutorialCmdMixUI", new ReservedFns(OnEndTutorialCmdMixUI));
        FNHandlers.Add("EndTutorialItemOptionUI", new ReservedFns(OnEndTutorialItemOptionUI));
        FNHandlers.Add("EndTutorialCmdMosInitUI", new ReservedFns(OnEndTutorialCmdMosInitUI));
        FNHandlers.Add("EndDeleteBattleTutorialUI", new ReservedFns(OnDeleteBattleTutorialUI));
        FNHandlers.Add("EndDeleteBattleTutorialUI2", new ReservedFns(OnDeleteBattleTutorialUI2));

        FNHandlers.Add("StrengthGemRequest", new ReservedFns(OnStrengthGemRequest));
        FNHandlers.Add("StrengthenGemComAniEffect", new ReservedFns(OnStrengthenGemComAniEffect));
        FNHandlers.Add("ChangeGemComAniEffect", new ReservedFns(OnChangeGemComAniEffect));

        FNHandlers.Add("StrengthenCmdBonus", new ReservedFns(OnStrengthenCmdBonus));
        FNHandlers.Add("StartEffectStrengthenCmd", new ReservedFns(OnStartEffectStrengthenCmd));
        FNHandlers.Add("EndEffectStrengthenCmd", new ReservedFns(OnEndEffectStrengthenCmd));
        FNHandlers.Add("MasteryCmdUpdateGauge", new ReservedFns(OnMasteryCmdUpdateGauge));

        FNHandlers.Add("CheckDeadBattleObject", new ReservedFns(OnCheckDeadBattleObject));
        FNHandlers.Add("ResvDeleteBattleObject", new ReservedFns(OnResvDeleteBattleObject));

        FNHandlers.Add("StartRequestInitMos", new ReservedFns(OnStartRequestInitMos));
        FNHandlers.Add("StartRequestInitStat", new ReservedFns(OnStartRequestInitStat));
        FNHandlers.Add("StartRequestChangeCmdSkill", new ReservedFns(OnStartRequestChangeCmdSkill));
        FNHandlers.Add("UpdateHUD", new ReservedFns(OnUpdateHUD));
        FNHandlers.Add("DeleteMainBuildingLvUpEffect", new ReservedFns(OnDeleteMainBuildingLvUpEffect));

        FNHandlers.Add("BlockSkill", new ReservedFns(OnBlockSkill));
        FNHandlers.Add("ShowDefenceEffect", new ReservedFns(OnShowDefenceEffect));
        FNHandlers.Add("ShowRevivalSkillEffect", new ReservedFns(OnShowRevivalSkillEffect));

        FNHandlers.Add("CMDElevate", new ReservedFns(OnCMDElevate));

        FNHandlers.Add("ReserveBtnHighLight", new ReservedFns(OnReserveBtnHighLight));

        FNHandlers.Add("SwitchCheckHighlight", new ReservedFns(OnSwitchCheckHighlight));

        FNHandlers.Add("CheckHUDEnableDisableUI", new ReservedFns(OnCheckHUDEnableDisableUI));

        FNHandlers.Add("UpdatePVEResultBtn", new ReservedFns(OnUpdatePVEResultBtn));

        FNHandlers.Add("StopRobAniAndRequestServer", new ReservedFns(OnStopRobAniAndRequestServer));

        FNHandlers.Add("TstoreDeleteAllPurchases", new ReservedFns(OnTstoreDeleteAllPurchases));

        FNHandlers.Add("Update_5511_GRP_UpgradeTime", new ReservedFns(OnUpdate_5511_GRP_UpgradeTime));
        FNHandlers.Add("Update_GldAgitTXTInRemainTime", new ReservedFns(OnUpdate_GldAgitTXTInRemainTime));
        FNHandlers.Add("Delete5906_WIN_AWarAlert", new ReservedFns(OnDelete5906_WIN_AWarAlert));

        FNHandlers.Add("StartEffectGAResolution", new ReservedFns(OnStartEffectGAResolution));
        FNHandlers.Add("EndEffectGAResolutionOne", new ReservedFns(OnEndEffectGAResolutionOne));
        FNHandlers.Add("EndEffectGAResolutionTwo", new ReservedFns(OnEndEffectGAResolutionTwo));

        FNHandlers.Add("StartShowBattleWeather", new ReservedFns(OnStartShowBattleWeather));

        FNHandlers.Add("ArrangeItemCooTiem", new ReservedFns(OnArrangeItemCooTiem));

        FNHandlers.Add("Update_CmdBackTUI", new ReservedFns(OnUpdate_CmdBackTUI));

        FNHandlers.Add("Request_SilverBox", new ReservedFns(OnRequest_SilverBox));

        FNHandlers.Add("RequestCompete", new ReservedFns(OnRequestCompete));

        FNHandlers.Add("ShowDefenceBoxEffect", new ReservedFns(OnShowDefenceBoxEffect));

        FNHandlers.Add("UpdateContents", new ReservedFns(OnUpdateContents));
        FNHandlers.Add("UpdateContentsGroup", new ReservedFns(OnUpdateContentsGroup));
    }

    /// <summary>
    /// Runs when a command's cool time ends. It notifies the GUI only if the command still exists
    /// in the player's nation and the value it stores under key 24010 equals SPECIALSTATE_NONE; any
    /// other value, or an unknown id, does nothing.
    /// </summary>
    void OnOnFinishedCoolTime(Hashtable args)
    {
        // A missing FIN_COMMAND_ID becomes NonSelectedValue, which is then looked up like any
        // other id.
        long cmdID = PopIntPar("FIN_COMMAND_ID", args);
        UserCommand cmd = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetUserCommand(cmdID);
        if (cmd != null)
        {
            long cmdOwner;
            cmd.GetData(24010, out cmdOwner);
            if (cmdOwner == (long)SPECIALSTATE.SPECIALSTATE_NONE)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("명령어 클리어 " + cmdID);
                MelbeTra.GUIManager.Instance.OnCoolTimeFinished(cmd, cmdID);
            }
        }
    }
    /// <summary>
    /// Asks the GUI to send the commander mix request, then checks special quest 10004 for
    /// completion.
    /// </summary>
    void OnRequestMixCommander(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.GuiUtil.CallRequestMixCommander();

        if (CSUtils.IsDebug())
            Debug.Log("RequestMixCommander in reservedfns");
        CSPlayer.Instance.CheckSpecialQuestComplete(10004);
    }

    /// <summary>
    /// Pops both keys, so the table is not forwarded anywhere; plays the named animation on the
    /// object with that ID.
    /// </summary>
    void PlayAnimation(Hashtable args)
    {
        string Ani = PopStringPar("Ani", args);
        long ID = PopIntPar("ID", args);
        GetUtils().PlayAnimation(ID, Ani);
    }

    /// <summary>
    /// TargetID is popped first so that the table passed on to CommanderMoveTo carries only the
    /// remaining movement arguments.
    /// </summary>
    void CommanderMoveToRsv(Hashtable args)
    {
        long TargetID = PopIntPar("TargetID", args);
        GetUtils().CommanderMoveTo(TargetID, args);
    }

    /// <summary>
    /// Runs on the way back from battle: refreshes the quest list and other nation data, and zeroes
    /// TimeSynchErrorCount so sync errors counted before the battle do not carry over.
    /// </summary>
    void OnReturnNormalPhaseFromBattle(Hashtable args)
    {
        CSQuestUpdate.Instance.UpdateQuestList();
        CSPlayer.Instance.InitOtherNationInfo();
        CSPlayer.Instance.TimeSynchErrorCount = 0;
    }

    /// <summary>
    /// Rebuilds the guild chaos rank view after a chaos battle and, while repeat mode is on, starts
    /// the next auto-attack round two seconds later.
    /// </summary>
    void OnReopenWatchedLordWindow(Hashtable args)
    {
        // 창 재오픈 시 워치독 취소.
        SGTimer.CancelReserveFunctions("ChaosAutoAttackWatchdog");

        // If the PVE result window is still open, repeat raids are switched off, the scenario boss
        // is reset and the window is deleted with no delay before the rank window is opened.
        string resultGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result");
        BitWindow resultWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(resultGUIPath);
        if (resultWindow != null)
        {
            CSPlayer.Instance.IsRepeatRaid = false;
            MelbeTra.GUIManager.Instance.GuiUtil.ResetScenarioBoss();
            MelbeTra.GUIManager.Instance.DeleteGUIObject(resultWindow, 0f);
        }

        // The rank button flag is set before Open_5602_WIN_GuildChaosRank runs, and the window is
        // then looked up again to reach its controls.
        MelbeTra.GUIManager.Instance.GuiUtil.IsGChaosRankButton = true;
        MelbeTra.GUIManager.Instance.Open_5602_WIN_GuildChaosRank();

        string rankGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank");
        BitWindow rankWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(rankGUIPath);
        Debug.Log("[WatchedLord] window=" + (rankWindow != null));
        if (rankWindow != null)
        {
            // Selects tab 05 through the view controller only when the toggle exists; a missing
            // toggle leaves the current tab unchanged.
            BitToggle rankToggle = rankWindow.GetControlByType<BitToggle>("5602_TAB_05");
            if (rankToggle != null)
                GuildChaosRankViewController.Instance.SelectGuildChaosRankViewMenu(rankToggle);

            // The next round is reserved only when the rank window was found, so if it fails to
            // open the repeat loop stops here even though IsRepeatChaosAttack stays true.
            if (CSPlayer.Instance.IsRepeatChaosAttack)
            {
                SGTimer.ReserveFunctions(2, "RequestChaosAutoAttackTimer", null);
            }
        }
    }

    /// <summary>
    /// One round of chaos auto-attack. It stops at once if repeat mode was turned off during the
    /// two-second wait, ends repeat mode when the player value read under key 21196 is zero or
    /// less, and otherwise sends the attack request only for players with the VIP buff.
    /// </summary>
    void OnRequestChaosAutoAttackTimer(Hashtable args)
    {
        if (!CSPlayer.Instance.IsRepeatChaosAttack)
            return;

        // Read with 0 as the first argument; the value is treated as the remaining points that
        // allow another attack.
        long defPoint = CSPlayer.Instance.GetPlayerInfo().GetPlayerData(0, 21196);
        if (defPoint <= 0)
        {
            // Stopping repeat mode here also resets the two auto-attack buttons on the rank
            // window, matching the other two stop paths in this class; the three places should
            // stay alike.
            CSPlayer.Instance.IsRepeatChaosAttack = false;
            string rankGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank");
            BitWindow rankWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(rankGUIPath);
            if (rankWindow != null)
            {
                rankWindow.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_AutoAttack", true);
                rankWindow.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_Cancel", false);
            }
            return;
        }

        if (CSPlayer.Instance.IsHavingVIPbuf())
        {
            // ShouldReopenWatchedLordWindow is set before the request goes out, and the watchdog
            // is reserved right after it, so every request sent here has a watchdog behind it.
            CSPlayer.Instance.ShouldReopenWatchedLordWindow = true;
            CSGameConnector.Instance.RequestChaosAutoAttack();
            // 15초 워치독 안전망.
            SGTimer.ReserveFunctions(CHAOS_AUTOATTACK_WATCHDOG_SEC, "ChaosAutoAttackWatchdog", null);
        }
        else
        {
            // Without the VIP buff, repeat mode ends, the error message is queued and the buttons
            // are reset exactly as in the zero-points case.
            CSPlayer.Instance.IsRepeatChaosAttack = false;
            MsgSystem.Instance.OnMsg("NSYS_CHAOS_CON_BATTLE_ERROR");

            string rankGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank");
            BitWindow rankWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(rankGUIPath);
            if (rankWindow != null)
            {
                rankWindow.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_AutoAttack", true);
                rankWindow.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_Cancel", false);
            }
        }
    }

    /// <summary>
    /// Safety check reserved after each auto-attack request. It does nothing once repeat mode is
    /// off. While the player is in battle it re-reserves itself every 15 seconds; otherwise it
    /// reports the stall, ends repeat mode and resets the buttons. The chain ends only through
    /// these paths or through the cancel in OnReopenWatchedLordWindow.
    /// </summary>
    void OnChaosAutoAttackWatchdog(Hashtable args)
    {
        if (!CSPlayer.Instance.IsRepeatChaosAttack)
            return;

        // 서버가 전투 시작 응답했으면 정상 진행 중 → 재예약만
        if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.SPECIALSTATE_BATTLE)
        {
            // Re-reserving instead of returning keeps checking through long battles; for example,
            // a battle lasting 40 seconds is seen in battle at 15 and 30 seconds and checked again
            // at 45.
            SGTimer.ReserveFunctions(CHAOS_AUTOATTACK_WATCHDOG_SEC, "ChaosAutoAttackWatchdog", null);
            return;
        }

        // 전투 미시작 감지.
        // 자동 재요청 차단 + 명시 에러 로그로 디버깅 단서 확보.
        CSClientErrorReporter.ReportAndLog("[CHAOS] auto attack stalled - no battle, no NoTarget ack. force stop.");
        // Turning the flag off stops OnRequestChaosAutoAttackTimer from sending another request
        // even if it was already reserved.
        CSPlayer.Instance.IsRepeatChaosAttack = false;
        string rankGUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank");
        BitWindow rankWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(rankGUIPath);
        if (rankWindow != null)
        {
            rankWindow.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_AutoAttack", true);
            rankWindow.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_Cancel", false);
        }
    }
	
	/// <summary>
	/// Pops time, position and type before building the message, so those three keys do not become
	/// message parameters; every remaining key in args goes to SkillUSE_TMSG.SetParameter with
	/// TMSGID_NONE.
	/// </summary>
	public void BSEffectRsv(Hashtable args)
	{
		float time = PopFloatPar("time", args);
        long position = PopIntPar("position", args);
        string type = PopStringPar("type", args);
		SkillUSE_TMSG msg = new SkillUSE_TMSG();
		msg.SetParameter (TMSG.TMSG_ID.TMSGID_NONE, args ) ;
		GetUtils().BSEffect(msg, time, type, position);
	}
	
	/// <summary>
	/// Passes the whole table through unchanged.
	/// </summary>
	public void BSCameraShakeRsv(Hashtable args)
	{
		GetUtils().BSCameraShake(args);
	}

    /// <summary>
    /// Sends the next-phase request with no conditions.
    /// </summary>
    public void RequestNextPhase(Hashtable args)
    {
        CSGameConnector.Instance.RequestNextPhase();
    }

    /// <summary>
    /// Advances the phase only once the message queue is empty, then clears IsMSGDialogOpend; with
    /// messages pending it processes the queue instead and does not request the next phase. GUINAME
    /// is used only in the debug log.
    /// </summary>
    public void OnRequestNextPhaseOnNatLog(Hashtable args)
    {
        string GUIName = PopStringPar("GUINAME", args);
        if (MsgSystem.Instance.IsMsgQueueEmpty())
        {
            MsgSystem.Instance.IsMSGDialogOpend = false;
            CSGameConnector.Instance.RequestNextPhase();
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log("메세지 큐가 있음. 로그 보여주는게 완료 된 상태 : " + GUIName);
            MsgSystem.Instance.CheckMsgSystemQueue();
        }
    }

    /// <summary>
    /// Sets the global window click flag back to true.
    /// </summary>
    public void OnSetEnableGlobalWindowClickFlag(Hashtable args)
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnSetEnableGlobalWindowClickFlag ");

        MelbeTra.GUIManager.Instance.GlobalWindowClickFlag = true;
    }

    public void OnSetReleaseDragState(Hashtable args)
    {
        CSPlayer.Instance.ReleaseDragState();
    }

    /// <summary>
    /// Pops GUIName and delay and hands both to DeleteTooltipGUI; a missing delay arrives as
    /// NonSelectedValue converted to float.
    /// </summary>
    public void OnDeleteToolTipGUI(Hashtable args)
    {
        string GUIName = PopStringPar("GUIName", args);
        float delay = PopFloatPar("delay", args);
        MelbeTra.GUIManager.Instance.DeleteTooltipGUI(GUIName, delay);

    }

    /// <summary>
    /// Sends packet command 143 with the command-owner type and the player's own AID.
    /// </summary>
    public void OnClientLoadingComplete(Hashtable args)
    {
        long AID = CSPlayer.Instance.GetAID();
        CSGameConnector.Instance.SendCommandOne((PacketCommandID)143, VarOwnerType.CommandOwnerType, AID);
    }

    /// <summary>
    /// Moves the background to scenario state, opens the TPhase_0 event script and reserves
    /// ClientLoadingComplete one second later, so the loading-complete packet follows the first
    /// tutorial phase.
    /// </summary>
    public void OnCallTPhase_0(Hashtable args)
    {
        CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_Scenario);
        CSEventController.Instance.OpenESS("TPhase_0");
        SGTimer.ReserveFunctions(1, "ClientLoadingComplete", null);
    }
    public void OnCallTPhase_1(Hashtable args)
    {
        CSEventController.Instance.OpenESS("TPhase_1");
    }
    public void OnCallTPhase_2(Hashtable args)
    {
        CSEventController.Instance.OpenESS("TPhase_2");
    }
    /// <summary>
    /// Opens whichever event script name the caller put under ESSName.
    /// </summary>
    public void OnCallESS(Hashtable args)
    {
        string ESSName = PopStringPar("ESSName", args);
        if (CSUtils.IsDebug())
            Debug.Log(" OnCallESS " + ESSName);
        CSEventController.Instance.OpenESS(ESSName);
    }

    /// <summary>
    /// Refreshes the natural resource cool-time label once per second. It only acts while the
    /// resource window is open and its Param equals SubIndex, so closing the window or switching to
    /// another sub index ends the chain. LeftTime is passed along unchanged on every tick, and
    /// GetLeftTime turns it into the remaining span each time.
    /// </summary>
    public void OnResourceAssetCoolTime(Hashtable args)
    {
        long LeftTime = PopIntPar("LeftTime", args);
        long SubIndex = PopIntPar("SubIndex", args);
        string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/NaturalResources/5220_WIN_NaturalResources");
        BitWindow resourceWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(GUIPath);
        if (resourceWindow != null)
        {
            
            long index;
            // The window's Param holds the sub index it currently shows, and only a matching
            // update touches the label.
            resourceWindow.Param.GetValue(out index);
            if (SubIndex == index)
            {                
                BitLabel coolTimeLabel = resourceWindow.GetControlByType<BitLabel>("5220_LBL_CoolTime");
                if (coolTimeLabel != null)
                {
                    // A LeftTime of zero or less leaves the label as it is and reserves nothing.
                    if (LeftTime > 0)
                    {
                        TimeSpan time = CSPlayer.Instance.GetLeftTime(LeftTime);
                        coolTimeLabel.Text = time.ToString();
                        // While the span is still positive, the same LeftTime and SubIndex are
                        // reserved one second later under this handler's own name; once it reaches
                        // zero or less, the label is cleared and the chain ends.
                        if (time.CompareTo(TimeSpan.Zero) > 0)
                            SGTimer.ReserveFunctions(1, "ResourceAssetCoolTime", CSPlayer.Hash("LeftTime", LeftTime, "SubIndex", SubIndex));
                        else
                            coolTimeLabel.Text = string.Empty;
                    }
                }
            }
        }

    }

    /// <summary>
    /// Pops the four keys and resends the occupation request with the same values; a missing key
    /// reaches the request as NonSelectedValue.
    /// </summary>
    public void OnReRequestOccupation(Hashtable args)
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnReRequestOccupation ");

        long resourceType = PopIntPar("ResourceType", args);
        long floor = PopIntPar("Floor", args);
        long subIndex = PopIntPar("SubIndex", args);
        long lastRequestProID = PopIntPar("LastRequestProID", args);

        CSGameConnector.Instance.RequestOccupation(resourceType, floor, subIndex, lastRequestProID);
    }
    /// <summary>
    /// Puts the player's mouse state into Drag.
    /// </summary>
    public void OnSetIconDragState(Hashtable args)
    {
        CSPlayer.Instance.CurMouseState = CSPlayer.MouseState.Drag;
        if (CSUtils.IsDebug())
            Debug.Log("OnSetIconDragState");

    }
    /// <summary>
    /// Enables the message system and then processes its queue at once, so messages that piled up
    /// while it was disabled are handled now.
    /// </summary>
    public void SetMsgSystemEnable(Hashtable args)
    {
        MsgSystem.Instance.IsMsgSystemEnable = true;
        MsgSystem.Instance.CheckMsgSystemQueue();
    }



    /// <summary>
    /// Unpacks a server attack result. All nine values, including the success flag, are longs, and
    /// any missing one arrives as NonSelectedValue, before everything goes to OnResultAttack.
    /// </summary>
    public void OnResultAttackFromServer(Hashtable args)
    {
        long AttackerAID = PopIntPar("AttackerAID", args);
        long AttackerID = PopIntPar("AttackerID", args);
        long TargetAID = PopIntPar("TargetAID", args);
        long TargetID = PopIntPar("TargetID", args);
        long SkillID = PopIntPar("SkillID", args);
        long intIsSucceed = PopIntPar("intIsSucceed", args);
        long IsRequestNextSkill = PopIntPar("IsRequestNextSkill", args);
        long IsSecondSkill = PopIntPar("IsSecondSkill", args);
        long Amount = PopIntPar("Amount", args);

        CSBattleObjectMgr.Instance.OnResultAttack(AttackerAID, AttackerID, TargetAID, TargetID, SkillID, intIsSucceed, IsRequestNextSkill, IsSecondSkill, Amount);
    }

    /// <summary>
    /// Drives the once-per-second target and skill selection countdown label on the battle count
    /// window. The base label text depends on the mode: 8 for PVP, 10 at raid start, 15 for the
    /// quest and GWar/AWar types. Any other PVE type clears the label and returns, which ends the
    /// chain.
    /// </summary>
    public void OnLeftTimeOfSelectTarget(Hashtable args)
    {
        // FIN_BTL_ID is popped from the same table that is re-reserved below, so later ticks no
        // longer carry it and read the missing-key default.
        long FIN_BTL_ID = PopIntPar("FIN_BTL_ID", args);

        long Left = CSBattleObjectMgr.Instance.LeftTimeOfSelectTargetAndSkill;
        string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5485_WIN_BattleCount");
        BitWindow guiWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(GUIPath);
        if (guiWindow != null)
        {
            BitLabel restLabel = guiWindow.GetControlByType<BitLabel>("5485_LBL_Count");
            if (restLabel != null)
            {
                if (CSBattleObjectMgr.Instance.IsPVP())
                    restLabel.Text = StringManager.Instance.GetString_KR(3900566) + ": " + (8).ToString();
                else
                {
                    BattleDetailType detailType = CSBattleObjectMgr.Instance.GetBattleDetailType();
                    if (detailType == BattleDetailType.BDT_RaidStart)
                        restLabel.Text = StringManager.Instance.GetString_KR(3900566) + ": " + (10).ToString();
                    else if (detailType == BattleDetailType.BDT_QuestSecond || detailType == BattleDetailType.BDT_CheckQuestBefore)
                        restLabel.Text = StringManager.Instance.GetString_KR(3900566) + ": " + (15).ToString();
                    else if (detailType == BattleDetailType.BDT_Gwar || detailType == BattleDetailType.BDT_AWar)
                        restLabel.Text = StringManager.Instance.GetString_KR(3900566) + ": " + (15).ToString();
                    else
                    {
                        restLabel.Text = string.Empty;
                        return;
                    }
                }

                // While the counter is above zero, the fixed text is replaced by the live count
                // and this handler is reserved again one second later with the same table. At zero
                // or below, only the fixed per-mode text remains and no further tick is reserved.
                if (Left > 0)
                {
                    restLabel.Text = StringManager.Instance.GetString_KR(3900566) + ": " + Left.ToString();
                    SGTimer.ReserveFunctions(1, "LeftTimeOfSelectTarget", args);
                }

				// The decrement happens after the reservation, so the next tick shows one less.
				// For example, Left 3 shows 3 and stores 2; the next tick shows 2 and stores 1. A
				// FIN_BTL_ID of 1 leaves the counter unchanged for this tick.
				if (FIN_BTL_ID != 1) {
					CSBattleObjectMgr.Instance.LeftTimeOfSelectTargetAndSkill--;
				}
            }
        }

    }

    /// <summary>
    /// Polls every 5 to 6 seconds, with the wait picked at random each time, to restart the map
    /// BGM.
    /// </summary>
    public void OnPlayTownBGM(Hashtable args)
    {
        float waitingTime = UnityEngine.Random.Range(5.0f, 6.0f);
        // The next poll is reserved before the early returns, so polling continues through battles
        // and while the track is already playing, and it survives a later exception in this
        // method.
        SGTimer.ReserveFunctions(waitingTime, "PlayTownBGM", null);

        if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.SPECIALSTATE_BATTLE)
            return;

        if (CSSoundController.Instance.IsPlayingAudio("BGM_Kor/BGM_Map"))
            return;

        // Starts the map BGM only outside battle and only when it is not already playing; false
        // and 2.0 are passed straight to PlayBGM.
        CSSoundController.Instance.PlayBGM("BGM_Kor/BGM_Map", false, 2.0f);
    }

    public void OnRequestMove(Hashtable args)
    {
        CSPlayer.Instance.RequestMovea();
    }

    /// <summary>
    /// Stops the mix shine effect when its component exists; otherwise nothing happens.
    /// </summary>
    void OnStopShineEffect(Hashtable args)
    {
        if (CSUtils.IsDebug())
            Debug.Log("OnStopShineEffect");

        MixShineEffect mixShineEffect = MelbeTra.GUIManager.Instance.GetMixShineEffectComponent();
        if (mixShineEffect != null)
        {
            mixShineEffect.StopShineEffect();
        }
    }

    /// <summary>
    /// IsAlreadyTryAttack is cleared before TryAttack runs with the position popped from TO_ID, so
    /// this call is not treated as a repeat of an earlier attempt.
    /// </summary>
    void OnTryAttack(Hashtable args)
    {
        long tPOS_ID = PopIntPar("TO_ID", args);
        CSLocalMapViewController.Instance.IsAlreadyTryAttack = false;
        CSLocalMapViewController.Instance.TryAttack(tPOS_ID);
    }

    /// <summary>
    /// Clears IsSendingTryAttack on the local map controller.
    /// </summary>
    void OnSetFalseSendingTryAttack(Hashtable args)
    {
        CSLocalMapViewController.Instance.IsSendingTryAttack = false;
    }

    /// <summary>
    /// Deletes the battle effect named by EffectName.
    /// </summary>
    void OnDeleteEffectInBattle(Hashtable args)
    {
        string effectName = PopStringPar("EffectName", args);
        BattleViewForDesign.Instance.DeleteEffect(effectName);
    }

    /// <summary>
    /// Auto-PVP results reuse the PVE result screen: plusJustice is passed in the slot
    /// OnUpdatePVEResult fills with plusFame, and the flag false with a keepsake value of 0 marks
    /// the call as not a PVE result.
    /// </summary>
    void OnUpdateAutoPVPResult(Hashtable args)
    {
        long intWin = PopIntPar("intWin", args);
        long myLostSoldier = PopIntPar("myLostSoldier", args);
        long otherLostSoldier = PopIntPar("otherLostSoldier", args);
        long plusJustice = PopIntPar("plusJustice", args);
        long plusSilver = PopIntPar("plusSilver", args);
        long getItem = PopIntPar("getItem", args);

        MelbeTra.GUIManager.Instance.UpdatePVEResult(intWin, myLostSoldier, otherLostSoldier, plusJustice, plusSilver, getItem, false, 0);
    }

    /// <summary>
    /// PVE results pass the fame gain, true and the popped keepSake value to the same GUI method
    /// the auto-PVP handler uses.
    /// </summary>
    void OnUpdatePVEResult(Hashtable args)
    {
        long intWin = PopIntPar("intWin", args);
        long myLostSoldier = PopIntPar("myLostSoldier", args);
        long otherLostSoldier = PopIntPar("otherLostSoldier", args);
        long plusFame = PopIntPar("plusFame", args);
        long plusSilver = PopIntPar("plusSilver", args);
        long getItem = PopIntPar("getItem", args);
        long keepSake = PopIntPar("keepSake", args);

        MelbeTra.GUIManager.Instance.UpdatePVEResult(intWin, myLostSoldier, otherLostSoldier, plusFame, plusSilver, getItem, true, keepSake);
    }

    /// <summary>
    /// PVP results go to UpdatePVPResult with fame, justice and RP gains; missing keys arrive as
    /// NonSelectedValue.
    /// </summary>
    void OnUpdatePVPResult(Hashtable args)
    {
        long intWin = PopIntPar("intWin", args);
        long myLostSoldier = PopIntPar("myLostSoldier", args);
        long otherLostSoldier = PopIntPar("otherLostSoldier", args);
        long plusFame = PopIntPar("plusFame", args);
        long plusJustice = PopIntPar("plusJustice", args);
        long getRP = PopIntPar("getRP", args);

        MelbeTra.GUIManager.Instance.UpdatePVPResult(intWin, myLostSoldier, otherLostSoldier, plusFame, plusJustice, getRP);
    }

    /// <summary>
    /// Builds a quest event script from the popped ESSName.
    /// </summary>
    public void OnMakeQuestESS(Hashtable args)
    {
        if (CSUtils.IsDebug())
            Debug.Log(" OnMakeQuestESS ");

        string ESSName = PopStringPar("ESSName", args);
        CSEventController.Instance.MakeQuestESS(ESSName);
    }

    /// <summary>
    /// Puts the commander from CMDID into the first mix card slot; the next handler fills the
    /// second.
    /// </summary>
    void OnAddCmdToLeftMix(Hashtable args)
    {
        long cmdID = PopIntPar("CMDID", args);
        MelbeTra.GUIManager.Instance.MIX_5554_PIC_Card_CMD_1_Add(cmdID);
    }

    void OnAddCmdToRightMix(Hashtable args)
    {
        long cmdID = PopIntPar("CMDID", args);
        MelbeTra.GUIManager.Instance.MIX_5554_PIC_Card_CMD_2_Add(cmdID);
    }

    /// <summary>
    /// Sends the commander mix request without the special quest check that OnRequestMixCommander
    /// adds.
    /// </summary>
    void OnRequestMixCMD(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.GuiUtil.CallRequestMixCommander();
    }

    /// <summary>
    /// Stops the swap box effect when its component exists.
    /// </summary>
    void OnStopSwapBoxEffect(Hashtable args)
    {
        SwapItemEffect swapItemEffect = MelbeTra.GUIManager.Instance.GetSwapBoxEffectComponent();
        if (swapItemEffect != null)
        {
            swapItemEffect.StopSwapEffect();
        }
    }

    /// <summary>
    /// Requests a halidom mix for the popped HALIDOMID.
    /// </summary>
    void OnRequestMixHalidom(Hashtable args)
    {
        long halidompid = PopIntPar("HALIDOMID", args);
        MelbeTra.GUIManager.Instance.RequestMixHalidom(halidompid);
    }

    /// <summary>
    /// Shows the defence box effect on TargetID with the given Amount.
    /// </summary>
    void OnShowDefenceBoxEffect(Hashtable args)
    {
        long targetID = PopIntPar("TargetID", args);
        long Amount = PopIntPar("Amount", args);
        CSBattleObjectMgr.Instance.ShowDefenceBoxEffect(targetID, Amount);
    }

    /// <summary>
    /// Updates the contents of the GUI at GUIPath, keyed by KeyVar and KeyValue.
    /// </summary>
    void OnUpdateContents(Hashtable args)
    {
        string GUIPath = PopStringPar("GUIPath", args);
        long intKeyVar = PopIntPar("KeyVar", args);
        long intKeyValue = PopIntPar("KeyValue", args);

        MelbeTra.GUIManager.Instance.UpdateContents(GUIPath, intKeyVar, intKeyValue);
    }

    /// <summary>
    /// Same update scoped to one group; returns quietly when the window at GUIPath is not open.
    /// </summary>
    void OnUpdateContentsGroup(Hashtable args)
    {
        string GUIPath = PopStringPar("GUIPath", args);
        string GroupName = PopStringPar("GroupName", args);
        long intKeyVar = PopIntPar("KeyVar", args);
        long intKeyValue = PopIntPar("KeyValue", args);

        BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow(GUIPath);
        if (null == window)
            return;

        MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, GroupName, intKeyVar, intKeyValue);
    }

    /// <summary>
    /// Opens the advice window only outside any special state, and reserves DeleteAdviceUI nine
    /// seconds later so it closes on its own.
    /// </summary>
    void OnAddAdviceUI(Hashtable args)
    {
        if (CSPlayer.Instance.IsSpecialState() == false)
        {
            MelbeTra.GUIManager.Instance.Open_5326_WIN_Advice();
            SGTimer.ReserveFunctions(9, "DeleteAdviceUI", null);
        }
    }

    /// <summary>
    /// Closes the advice window through its AdviceUpdateMove component rather than deleting the
    /// object directly; if the window or component is gone, nothing happens.
    /// </summary>
    void OnDeleteAdviceUI(Hashtable args)
    {
        string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5326_WIN_Advice");
        GameObject adviceGUI = MelbeTra.GUIManager.Instance.FindGUIObject(GUIPath);
        if (adviceGUI != null)
        {
            AdviceUpdateMove exeMove = (AdviceUpdateMove)adviceGUI.GetComponent(typeof(AdviceUpdateMove));
            if (exeMove != null)
            {
                exeMove.DeleteAdvice();
            }
        }
    }

    /// <summary>
    /// Hour count shown by the play-time warning; starts at 1 and is raised after each message.
    /// </summary>
    private long _playingTime = 1L;
    public long PlayingTime
    {
        get { return _playingTime; }
        set { _playingTime = value; }
    }

    /// <summary>
    /// Shows the play-time message once an hour, using the CHINA server's own message key on that
    /// server type. For example, the first call shows 1 and the call 3600 seconds later shows 2.
    /// </summary>
    void OnChatlogPlayingTime(Hashtable args)
    {
        ServerType type = GlobalConfig.Instance.GetServerType();
        if (type == ServerType.CHINA)
            MsgSystem.Instance.OnMsg("SYS_Game_TimeLimit_Rest", PlayingTime);
        else
            MsgSystem.Instance.OnMsg("CHATLOG_PlayingTime_Warning", PlayingTime);

        // Re-reserves itself before the increment, so the next message shows the incremented
        // count.
        SGTimer.ReserveFunctions(3600, "ChatlogPlayingTime", null);
        PlayingTime++;

    }

    /// <summary>
    /// Re-enables the confirm button on the server list window when it is open.
    /// </summary>
    void OnNonSelectedServer(Hashtable args)
    {
        string strPath = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5150_WIN_GServer_List");
        BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow(strPath);
        if (window == null)
            return;

        window.SetEnableControl<BitButton>("5150_BTN_Confirm", true);
    }

    /// <summary>
    /// Disconnects from the game server.
    /// </summary>
    void OnSYSLogOutDouble(Hashtable args)
    {
        CSGameConnector.Instance.Disconnect();
    }

    /// <summary>
    /// Moves the event commander card only for a positive CMDID2; zero, negatives and
    /// NonSelectedValue are ignored.
    /// </summary>
    void OnMovingGainEventCmd(Hashtable args)
    {
        long CMDID2 = PopIntPar("CMDID2", args);
        if (CMDID2 > 0)
            MelbeTra.GUIManager.Instance.MoveEventCmdCard(CMDID2);
    }

    /// <summary>
    /// Opens the gained event commander view only for a positive CMDID, passing ORDER with it.
    /// </summary>
    void OnUpdateGainEventCmd(Hashtable args)
    {
        long CMDID = PopIntPar("CMDID", args);
        long ORDER = PopIntPar("ORDER", args);
        if (CMDID > 0)
            MelbeTra.GUIManager.Instance.OpenGainEventCmd(CMDID, ORDER);
    }

    void OnTestBattleParticle(Hashtable args)
    {
    }

    /// <summary>
    /// Deletes every effect held by the particle manager.
    /// </summary>
    void OnDeleteResultPDunEffect(Hashtable args)
    {
        CSParticleEffectMgr.Instance.DeleteAllEffect();
    }

    /// <summary>
    /// Shows the dungeon result effect and reserves DeleteResultPDunEffect six seconds later, which
    /// removes all particle effects, not only this one.
    /// </summary>
    void OnUpdateResultPDunEffect(Hashtable args)
    {
        CSParticleEffectMgr.Instance.UpdatePDunResultEffect();
        SGTimer.ReserveFunctions(6, "DeleteResultPDunEffect", null);
    }

    /// <summary>
    /// Opens the mouse guide for the popped Number.
    /// </summary>
    void OnOpenMouseCursorMove(Hashtable args)
    {
        long Number = PopIntPar("Number", args);
        MelbeTra.GUIManager.Instance.OpenMouseCourseMove(Number);
    }

    void OnOpenMouseCursorMoveOnDisPos(Hashtable args)
    {
        long Number = PopIntPar("Number", args);
        MelbeTra.GUIManager.Instance.OpenMouseCursorMoveOnDisPos(Number);
    }

    /// <summary>
    /// Deletes the tutorial window named GUIName, removes the highlight from a control and, when
    /// asked, sends the pending skill use.
    /// </summary>
    void OnDeleteTutorialsAndAttack(Hashtable args)
    {
        string GuiName = PopStringPar("GUIName", args);
        MelbeTra.GUIManager.Instance.DeleteGUIObject(GuiName, 0f);

        string dehighlightPath = PopStringPar("DehighlightPath", args);
        string dehighlightCtlName = PopStringPar("DehighlightCtlName", args);


        // The control type is chosen by name substring in a fixed order: GAU_, BOX_, LBL_, TGL_,
        // then BitGroup for anything else. For example, "5361_LBL_Count" goes to BitLabel, and a
        // name holding both GAU_ and BOX_ is treated as a gauge.
        if (dehighlightCtlName.Contains("GAU_"))
            MelbeTra.GUIManager.Instance.DeHighLightControl<BitGauge>(dehighlightPath, dehighlightCtlName);
        else if (dehighlightCtlName.Contains("BOX_"))
            MelbeTra.GUIManager.Instance.DeHighLightControl<BitBox>(dehighlightPath, dehighlightCtlName);
        else if (dehighlightCtlName.Contains("LBL_"))
            MelbeTra.GUIManager.Instance.DeHighLightControl<BitLabel>(dehighlightPath, dehighlightCtlName);
        else if (dehighlightCtlName.Contains("TGL_"))
            MelbeTra.GUIManager.Instance.DeHighLightControl<BitToggle>(dehighlightPath, dehighlightCtlName);
        else
            MelbeTra.GUIManager.Instance.DeHighLightControl<BitGroup>(dehighlightPath, dehighlightCtlName);

        // Only a value of exactly 1 sends the skill, using the skill, enemy and attacker ids
        // already stored on the battle manager.
        long requestUseSkill = PopIntPar("RequestUseSkill", args);
        if (requestUseSkill == 1)
        {
            long skillId = CSBattleObjectMgr.Instance.CurSkillID;
            long EnemyAID = CSBattleObjectMgr.Instance.CurEnemyID;
            long AttackerAID = CSBattleObjectMgr.Instance.CurAttackerID;

            CSGameConnector.Instance.RequestUseSkill(AttackerAID, EnemyAID, skillId);
            // After the request, the attacker's preview count is zeroed, skill tooltips and the
            // skill list are cleared, the player's turn ends and battle mouse detection is
            // re-enabled.
            CSBattleObject bo = CSBattleObjectMgr.Instance.GetBattleObject(AttackerAID);
            if (bo != null)
                bo.BactPreViewCount = 0;

            CSBattleObjectMgr.Instance.ClearSkillTooltipOnBattleField();
            CSBattleObjectMgr.Instance.ClearSkillList();
            CSBattleObjectMgr.Instance.PlayerAttackTurn = false;
            CSBattleObjectMgr.Instance.ForceOffDetectMouseOnBattle = false;
        }

    }

    /// <summary>
    /// Re-enables battle mouse detection and re-checks whether the cursor is over a window, so
    /// hover state is correct as soon as detection resumes.
    /// </summary>
    void OnTurnOnMouseDetecting(Hashtable args)
    {
        CSBattleObjectMgr.Instance.ForceOffDetectMouseOnBattle = false;
        MelbeTra.GUIManager.Instance.CheckWindowMouseOverOnBattle();
    }

    void OnOpenGwarResultInfo(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.OpenGwarResultInfo();
    }

    /// <summary>
    /// Clears the HUD main button state flag.
    /// </summary>
    void OnUpdateHUDMainBtnState(Hashtable args)
    {
        CSUtils.Instance.IsHUDMainBtnState = false;
    }

    void OnCheckRequestMailList(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.CheckRequestMailBoxList();
    }

    void OnEndTutorialCmdMixUI(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.DeleteTutorialCmdMixUI();
    }

    void OnEndTutorialItemOptionUI(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.DeleteTutorialItemOptionUI();
    }

    void OnEndTutorialCmdMosInitUI(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.DeleteTutorialCmdMosInitUI();
    }

    void OnDeleteBattleTutorialUI(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.DeleteBattleTutorialUI();
    }

    void OnDeleteBattleTutorialUI2(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.DeleteBattleTutorialUI2();
    }

    /// <summary>
    /// Sends the jewel carving request.
    /// </summary>
    void OnStrengthGemRequest(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.RequestCarvesJewel();
    }

    /// <summary>
    /// Plays the strengthen-complete animation and refreshes the strengthen group for ItemEID, but
    /// only while the strengthen gem window is open.
    /// </summary>
    void OnStrengthenGemComAniEffect(Hashtable args)
    {
        long ItemEID = PopIntPar("ItemEID", args);

        string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
        BitWindow strengthenGemWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(GUIPath);
        if (strengthenGemWindow == null)
            return;

        MelbeTra.GUIManager.Instance.Update_5362_BOX_EffectAni(strengthenGemWindow, "5362_BOX_EffectAniCom", false);
        MelbeTra.GUIManager.Instance.Update_5362_GRP_StrengthenGem(ItemEID);
    }

    /// <summary>
    /// Plays the change-complete animation and refreshes the change group; the kind-of-gem group is
    /// updated only when tab _02 is current, with the tab value as the key.
    /// </summary>
    void OnChangeGemComAniEffect(Hashtable args)
    {
        long ItemEID = PopIntPar("ItemEID", args);
        string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
        BitWindow strengthenGemWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(GUIPath);
        if (strengthenGemWindow == null)
            return;

        MelbeTra.GUIManager.Instance.Update_5362_BOX_EffectAni(strengthenGemWindow, "5362_BOX_ChangeEffectAniCom", false);
        MelbeTra.GUIManager.Instance.Update_5362_GRP_ChangeGem(ItemEID);
        GUITAB emTab = StrengthenGemViewController.Instance.GetTab_Current(strengthenGemWindow);
        if (emTab == GUITAB._02)
            MelbeTra.GUIManager.Instance.UpdateContentsGroup(strengthenGemWindow, "5362_GRP_KindOfGem", (int)emTab, ItemEID);
    }

    void OnStrengthenCmdBonus(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.OnStrengthenCmdBonus();
    }

    /// <summary>
    /// True starts and false ends the same strengthen effect animation.
    /// </summary>
    void OnStartEffectStrengthenCmd(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.Update_5361_BOX_EffectAni(true);
    }

    void OnEndEffectStrengthenCmd(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.Update_5361_BOX_EffectAni(false);
    }

    /// <summary>
    /// Stops the mastery effect, then, when the strengthen window is open, refreshes its current
    /// gauge group with zero keys and passes false for the result bonus box.
    /// </summary>
    void OnMasteryCmdUpdateGauge(Hashtable args)  // 숙련
    {
        MelbeTra.GUIManager.Instance.OnReceivedStopMasteryEffect();

        string strPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
        BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow(strPath);
        if ( window != null)
        {
           MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5361_GRP_CurGauge", 0, 0);
           window.SetHidableControl<BitBox>("5361_BOX_ResultBonus", false);
        }
    }

    /// <summary>
    /// Hands the dead check to the battle manager with the popped reserve time; a missing
    /// RESERVETIME arrives as NonSelectedValue converted to float.
    /// </summary>
    void OnCheckDeadBattleObject(Hashtable args)
    {
        long AttackerID = PopIntPar("AttackerID", args);
        long TargetID = PopIntPar("TargetID", args);
        long SkillID = PopIntPar("SkillID", args);
        float ReserveTime = PopFloatPar("RESERVETIME", args);
        CSBattleObjectMgr.Instance.CheckDead(AttackerID, TargetID, SkillID, ReserveTime);
    }

    /// <summary>
    /// Deletes the battle object for the popped CMDID.
    /// </summary>
    void OnResvDeleteBattleObject(Hashtable args)
    {
        long CMDID = PopIntPar("CMDID", args);
        CSBattleObjectMgr.Instance.OnDeleteBattleObject(CMDID);
    }

    /// <summary>
    /// The next three handlers forward a command id and a ticket or type value to the matching GUI
    /// request.
    /// </summary>
    void OnStartRequestInitMos(Hashtable args)
    {
        long CMDID = PopIntPar("CMDID", args);
        long TicketType = PopIntPar("TicketType", args);
        MelbeTra.GUIManager.Instance.RequestInitMos(CMDID, TicketType);
    }

    void OnStartRequestInitStat(Hashtable args)
    {
        long CMDID = PopIntPar("CMDID", args);
        long TicketType = PopIntPar("TicketType", args);
        MelbeTra.GUIManager.Instance.RequestInitStat(CMDID, TicketType);
    }

    void OnStartRequestChangeCmdSkill(Hashtable args)
    {
        long CMDID = PopIntPar("CMDID", args);
        long Type = PopIntPar("Type", args);
        MelbeTra.GUIManager.Instance.RequestChangeCmdSkill(CMDID, Type);
    }

    /// <summary>
    /// Rebuilds the HUD menu.
    /// </summary>
    void OnUpdateHUD(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.InitHUDMenu();
    }

    /// <summary>
    /// Deletes the effect at EffectPath through the battle view.
    /// </summary>
    void OnDeleteMainBuildingLvUpEffect(Hashtable args)
    {
        string EffectPath = PopStringPar("EffectPath", args);
        BattleViewForDesign.Instance.DeleteEffect(EffectPath);
    }

    /// <summary>
    /// Shows the blocked-skill effect for SkillID.
    /// </summary>
    void OnBlockSkill(Hashtable args)
    {
        long SkillID = PopIntPar("SkillID", args);
        if (CSUtils.IsDebug())
            Debug.Log("스킬이 막혔음.  SkillID:   " + SkillID);
        CSBattleObjectMgr.Instance.ShowBlockedSkillEffect(SkillID);
    }

    /// <summary>
    /// IsLeft is passed as a long, as popped.
    /// </summary>
    void OnShowDefenceEffect(Hashtable args)
    {
        long IsLeft = PopIntPar("IsLeft", args);
        CSBattleObjectMgr.Instance.ShowDefenceEffect(IsLeft);
    }

    void OnShowRevivalSkillEffect(Hashtable args)
    {
        long TargetID = PopIntPar("TargetID", args);
        CSBattleObjectMgr.Instance.ShowRevivalSkillEffect(TargetID);
    }

    /// <summary>
    /// Checks special quest 10002 for completion.
    /// </summary>
    void OnCMDElevate(Hashtable args)
    {
        CSPlayer.Instance.CheckSpecialQuestComplete(10002);
    }

    /// <summary>
    /// Highlights a tutorial control once no message dialog is open. If a dialog is open, it
    /// retries every half second, rebuilding the table from the popped values because they were
    /// removed from args. When the window is not open, it only logs and does not retry.
    /// </summary>
    void OnReserveBtnHighLight(Hashtable args)
    {
        string GUIName = PopStringPar("GUIName", args);
        string BtnName = PopStringPar("BtnName", args);
        long QuestID = PopIntPar("QuestID", args);

        BitWindow _2511 = MelbeTra.GUIManager.Instance.FindGUIWindow(GUIName);
        if (null != _2511)
        {
            if (CSUtils.IsDebug())
                Debug.Log("OnReserveBtnHighLight " + GUIName + " " + BtnName);
            if (!MsgSystem.Instance.IsMSGDialogOpend)
            {
                // Quest 9 takes its own path on non-mobile platforms while quest 9 is in progress;
                // for every other quest the control named by BtnName is highlighted.
                if (QuestID == 9)
                {
                    if (CSPlayer.Instance.GetPlayerInfo().IsHavingQuestIng(9) &&
                        !GlobalConfig.Instance.IsMobile())
                    {
                        BitBox _5554_btn_1 = _2511.GetControlByType<BitBox>("5554_PIC_Weapon");
                        BitBox _5554_btn_1_Box_1 = _2511.GetControlByType<BitBox>("5554_BOX_Weapon"); //투명하면 투명으로 적용
                        
                        // The weapon box is highlighted while the weapon picture has no image and
                        // loses its highlight once one is set.
                        if(null == _5554_btn_1.GetImage())
                            MelbeTra.GUIManager.Instance.HighLightControl(_2511, _5554_btn_1_Box_1, QuestID); 
                        else
                            MelbeTra.GUIManager.Instance.DeHighLightControl(_5554_btn_1_Box_1, QuestID); 

                        string strCommandPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
                        BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow(strCommandPath);
                        // The gear window is opened when it is not already open, then looked up
                        // again so its controls can be reached.
                        if (null == window)
                        {
                            MelbeTra.GUIManager.Instance.Open_5202_WIN_Gear();
                            window = MelbeTra.GUIManager.Instance.FindGUIWindow(strCommandPath);
                        }

                        BitTextureTable _5202_TXT_Gear = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
                      
                        // Cell 0,0 of the gear table is the main weapon slot; its item picture is
                        // highlighted under the temporary tutorial quest id rather than quest 9.
                        BitGroup _5202_GRP_Item = _5202_TXT_Gear.GetChild(0, 0);  //주 무기 슬롯에 있는 아이템
                        if (null != _5202_GRP_Item)
                        {
                            BitBox _5202_PIC_Item = _5202_GRP_Item.GetControlByTypeOfContainer<BitBox>("5202_PIC_Item");

                            MelbeTra.GUIManager.Instance.HighLightControl(window, _5202_PIC_Item, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RS);
                        }
                    }
                }
                else
                {
                    BitButton BtnControl = _2511.GetControlByType<BitButton>(BtnName);

                    MelbeTra.GUIManager.Instance.HighLightControl(_2511, BtnControl, QuestID);
                }
            }
            else
            {
                SGTimer.ReserveFunctions(0.5f, "ReserveBtnHighLight", CSPlayer.Hash("GUIName", GUIName, "BtnName", BtnName, "QuestID", QuestID));
            }
        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log("there is no  " + GUIName + " " + BtnName);
        }
    }

    /// <summary>
    /// Sets the GUI's SwitchCheckHighlight flag to true.
    /// </summary>
    void OnSwitchCheckHighlight(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.SwitchCheckHighlight = true;
    }

    /// <summary>
    /// Enables or disables HUD elements from the main building's level.
    /// </summary>
    void OnCheckHUDEnableDisableUI(Hashtable args)
    {
        long lv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
        MelbeTra.GUIManager.Instance.CheckHUDEnableDisableUI(lv);
    }


    /// <summary>
    /// True only for the two raid nation ids.
    /// </summary>
    bool IsRaidNation(long natID)
    {
        if (natID == GlobalVar.CONST_RAID_NATIONID ||
            natID == GlobalVar.CONST_RAID_NATIONID_2 )
            return true;

        return false;
    }
    /// <summary>
    /// Sets up the PVE result window's buttons after a battle at TPOS_ID. The nation comes from the
    /// TroopsPosition table; raid nations and scenario bosses each take their own path.
    /// </summary>
    void OnUpdatePVEResultBtn(Hashtable args)
    {
        long TPOS_ID = PopIntPar("TPOS_ID", args);
        PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo();
        long natID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", TPOS_ID);
        if (IsRaidNation(natID))
        {
            string strPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result");
            BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow(strPath);
            if (null != window)
            {
                // Raid results always get the view-raid-info button enabled when the window is
                // open, before any boss checks.
                window.SetEnableControl<BitButton>("5322_BTN_ViewRaidInfo", true);
            }

            if (CSUtils.IsDebug())
                Debug.Log("OnUpdatePVEResultBtn DungeonManager.Instance.CurRaidBossToID :" + DungeonManager.Instance.CurRaidBossToID);

            if (DungeonManager.Instance.CurRaidBossToID > 0)
            {
                DunTroopsObject objectData = DungeonManager.Instance.GetDunTroopsObject(DungeonManager.Instance.CurRaidBossToID);
                // An id whose object no longer exists is reset to 0, so later calls skip the boss
                // checks.
                if(objectData==null)
                    DungeonManager.Instance.CurRaidBossToID = 0;
                else
                {
                    // Further steps happen only in the guild house background. The value read
                    // under key 23657 picks the case: 0 continues the raid, 1 ends it, and any
                    // other value does nothing.
                    if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_House)
                    {
                        long endTime;
                        objectData.GetData(23657, out endTime);

                        if (endTime == 0)
                        {
                            if (window != null)
                            {
                                // With repeat raid on, VIP players attack the same boss again at
                                // once and others get an error message; without repeat raid, only
                                // the battle-again button is enabled.
                                if (CSPlayer.Instance.IsRepeatRaid)
                                {
                                    if (CSPlayer.Instance.IsHavingVIPbuf())
                                        MelbeTra.GUIManager.Instance.RequestAttackInDungeon(DungeonManager.Instance.CurRaidBossToID);
                                    else
                                        MsgSystem.Instance.OnMsg("NSYS_RAID_CON_BATTLE_ERROR");
                                }
                                else
                                    window.SetEnableControl<BitButton>("5322_BTN_BattleAgain", true);
                            }
                        }
                        else if (endTime == 1)
                        {
                            // Repeat raid ends and the result window is closed.
                            CSPlayer.Instance.IsRepeatRaid = false;
                            MelbeTra.GUIManager.Instance.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result"), 0);
                        }
                    }
                }
            }
        }
        else
        {
            // Outside raids, the player value read under TPOS_ID and key 22203 is the scenario
            // boss id. A positive id either continues to the boss or enables battle again;
            // otherwise the scenario boss is reset.
            long iScenarioBossID = playerInfo.GetPlayerData(TPOS_ID, 22203);
            if (iScenarioBossID > 0)
            {
                string strPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result");
                BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow(strPath);
                if (null != window)
                {
                    long TPOS_TYPE = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", TPOS_ID);
                    // Continues straight to the boss only for a position type of 1 or more with a
                    // boss already set; any other case just enables the battle-again button.
                    if (TPOS_TYPE >= 1 && MelbeTra.GUIManager.Instance.GuiUtil.IsSetScenarioBoss())
                        MelbeTra.GUIManager.Instance.RequestGoToWarScenarioBoss();
                    else
                        window.SetEnableControl<BitButton>("5322_BTN_BattleAgain", true);
                }
            }
            else
            {
                MelbeTra.GUIManager.Instance.GuiUtil.ResetScenarioBoss();
            }
        }
    }

    /// <summary>
    /// Sends the guild agit rob animation request.
    /// </summary>
    void OnStopRobAniAndRequestServer(Hashtable args)
    {
        GuildManager.Instance.RequestRobAniGAgit();
    }

    void OnTstoreDeleteAllPurchases(Hashtable args)
    {
    }

    void OnUpdate_5511_GRP_UpgradeTime(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.Update_5511_GRP_UpgradeTime();
    }

    /// <summary>
    /// JobTpye is the key name the sender uses and must match exactly.
    /// </summary>
    void OnUpdate_GldAgitTXTInRemainTime(Hashtable args)
    {
        long intJobTpye = PopIntPar("JobTpye", args);
        MelbeTra.GUIManager.Instance.Update_GldAgitTXTInRemainTime(intJobTpye);
    }

    /// <summary>
    /// Deletes the AWar alert only when it is present.
    /// </summary>
    void OnDelete5906_WIN_AWarAlert(Hashtable args)
    {
        string strPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5906_WIN_AWarAlert");
        GameObject objKing = MelbeTra.GUIManager.Instance.FindGUIObject(strPath);
        if (null != objKing)
        {
            MelbeTra.GUIManager.Instance.DeleteGUIObject(strPath, 0);
        }
    }

    /// <summary>
    /// Effect 1 is started here and ended by the next handler; effect 2 is only ended below.
    /// </summary>
    void OnStartEffectGAResolution(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.Update_5516_BOX_EffectAni1(true);
    }

    void OnEndEffectGAResolutionOne(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.Update_5516_BOX_EffectAni1(false);
    }

    void OnEndEffectGAResolutionTwo(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.Update_5516_BOX_EffectAni2(false);
    }

    /// <summary>
    /// Shows battle weather only while a battle background exists.
    /// </summary>
    void OnStartShowBattleWeather(Hashtable args)
    {
        if (CSBattleObjectMgr.Instance.BackgroundGO != null)
        {
            BattleViewForDesign.Instance.OnShowBattleWeather(true);
        }
    }

    /// <summary>
    /// Remaining sort cool time in whole seconds; the cast drops the fraction, so 12.7 seconds
    /// shows as 12, and a time already past gives a negative value.
    /// </summary>
    void OnArrangeItemCooTiem(Hashtable args)
    {
        TimeSpan span = MelbeTra.GUIManager.Instance.ArrangeItemCoolTiem.Subtract(DateTime.Now);

        MelbeTra.GUIManager.Instance.Udpate_5202_BTN_Sort((long)span.TotalSeconds);
    }

    /// <summary>
    /// Refreshes the command back group in battle for CMDID, with key 23153 and false.
    /// </summary>
    void OnUpdate_CmdBackTUI(Hashtable args)
    {
        long CMDID = PopIntPar("CMDID", args);

        MelbeTra.GUIManager.Instance.Update_InBattle_GRP_CmdBact(CMDID, 23153, false);

    }

    /// <summary>
    /// Sends the silver box request.
    /// </summary>
    void OnRequest_SilverBox(Hashtable args)
    {
        MelbeTra.GUIManager.Instance.Request_SilverBox();
    }

    /// <summary>
    /// Sends the man-to-man compete request only when all three hold: VIP buff, free matches left
    /// and repeat mode still on. Each other case only logs in debug builds.
    /// </summary>
    void OnRequestCompete(Hashtable args)
    {
        if (CSPlayer.Instance.IsHavingVIPbuf())
        {
            if (MelbeTra.GUIManager.Instance.IsLeftFreeMantoMan())
            {
                if (CSPlayer.Instance.IsRepeatManToMan)
                {
                    CSUsersInfo.Instance.RequestManToManCompete();
                }
                else
                {
                    if (CSUtils.IsDebug())
                        UnityEngine.Debug.Log("취소한것 같음.");
                }
            }
            else
            {
                if (CSUtils.IsDebug())
                    UnityEngine.Debug.Log("횟수가 더이상 없음.");
            }
        }
    }

	
}
