/*
 * Routes server-side changes to player and guild values into client reactions such as UI
 * refreshes, sounds, sprite updates, map state changes and quest checks. Init_CSObserverProcess
 * fills a table that maps each watched value's numeric key to a handler, and ProcessRespons looks
 * a key up and passes the argument array straight to that handler. Handlers that need data read it
 * from that array through CSParam.GetValue and return early when it reports false. Several keys
 * share one handler. The table is the only state the handlers share, so Init_CSObserverProcess
 * must run before any dispatch does anything.
 */
using System.Collections.Generic;
using LanvoTra;
using MelbeTra;

public class CSObserverProcess
{
    /// <summary>
    /// Lazily created singleton; the first read of Instance builds it, and the handler table stays
    /// empty until Init_CSObserverProcess is called.
    /// </summary>
    private static CSObserverProcess _instance = null;
    public static CSObserverProcess Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CSObserverProcess();
            }

            return _instance;
        }
    }


    /// <summary>
    /// Handler table keyed by the enum values cast to int and then widened to long, so callers must
    /// pass the same numeric value for a lookup to hit. Dictionary.Add throws on a duplicate key,
    /// so no two registered enum members may share a number.
    /// </summary>
    private Dictionary<long, ProcessFun> _processFunH = new Dictionary<long, ProcessFun>();
    /// <summary>
    /// Handlers take the raw argument array that ProcessRespons receives, so each one decides for
    /// itself how many values to read and in what order.
    /// </summary>
    private delegate void ProcessFun(params object[] arg);
    
    /// <summary>
    /// Clearing first lets this run more than once; without it, the second round of Add calls would
    /// throw on keys that are already present.
    /// </summary>
    public void Init_CSObserverProcess()
    {
        _processFunH.Clear();

        Init_CSObserverPlayerInfo();
        Init_CSObserverGuildInfo();

    }

    /// <summary>
    /// Keys with no registered handler are ignored silently, so values that are not listed in the
    /// two Init methods never reach the UI.
    /// </summary>
    public void ProcessRespons(long KeyVar, params object[] arg)
    {
        if (_processFunH.ContainsKey(KeyVar) == false)
        {
            return;
        }

        _processFunH[KeyVar](arg);
    }
    #region Guild Process

    /// <summary>
    /// Registers the guild-related keys. GMEM_GUILDUI and GMEM_ALLOW share one handler, and the
    /// three guild info keys that follow the flag key all end in the same UpdateOnReceiveGuild
    /// refresh.
    /// </summary>
    private void Init_CSObserverGuildInfo()
    {
        _processFunH.Add((int)GUILD.GLD_FLAGID, Process_UpdateInfo_Gld_FlagID);
        _processFunH.Add((int)GUILD.GLD_MASTERAID, Process_UpdateInfo_Gld_MasteraID);
        _processFunH.Add((int)GUILD.GLD_JOIN_TYPE, Process_UpdateInfo_Gld_JoinType);
        _processFunH.Add((int)GUILD.GLD_CURCOREP, Process_UpdateInfo_Gld_Curscore);
        _processFunH.Add((int)GUILD.GLD_GWAR_POINT, Process_UpdateInfo_Gld_GWar_Point);
        _processFunH.Add((int)GUILD.GMEM_GUILDUI, Process_UpdateInfo_GMem_GuildUI);
        _processFunH.Add((int)GUILD.GMEM_ALLOW, Process_UpdateInfo_GMem_GuildUI);
        _processFunH.Add((int)GUILD.GMEM_PRESENT, Process_UpdateInfo_GMem_Present);
        _processFunH.Add((int)GUILD.GWAR_ST, Process_UpdateInfo_GWar_State);
        _processFunH.Add((int)GUILD.GCBLD_EXP, Process_UpdateInfo_GCBld_Exp);
     }

    private void Process_UpdateInfo_Gld_FlagID(params object[] arg)
    {
        long GuildID;

        string FlagID;

        // Expects the guild ID followed by the flag ID; if either cannot be read, the banner is
        // left unchanged.
        if (CSParam.GetValue(out GuildID, out FlagID, arg) == false)
        {
            return;
        }

        GUIManager.Instance.Update_5540_PIC_CorpsBanner(GuildID, FlagID);

    }

    private void Process_UpdateInfo_Gld_MasteraID(params object[] arg)
    {
        GUIManager.Instance.UpdateOnReceiveGuild();
    }

    private void Process_UpdateInfo_Gld_JoinType(params object[] arg)
    {
        UnityEngine.Debug.Log("Process_UpdateInfo_Gld_JoinType CALLED");
        GUIManager.Instance.UpdateOnReceiveGuild();
    }

    private void Process_UpdateInfo_Gld_Curscore(params object[] arg)
    {
        GUIManager.Instance.UpdateOnReceiveGuild();
    }

    private void Process_UpdateInfo_Gld_GWar_Point(params object[] arg)
    {
        GUIManager.Instance.UpdateGWarHUDMainGauge();
    }

    /// <summary>
    /// Reopens the guild window on whichever tab is currently selected, so a member change redraws
    /// the visible tab. When GetCurToggle returns null, nothing is done.
    /// </summary>
    private void Process_UpdateInfo_GMem_GuildUI(params object[] arg)
    {
        BitToggle _CurrentToggle = GuildViewController.Instance.GetCurToggle();
        if (_CurrentToggle != null)
        {
            GUIManager.Instance.Open_5540_WIN_Guild(_CurrentToggle.name);
        }
    }

    private void Process_UpdateInfo_GMem_Present(params object[] arg)
    {
        GUIManager.Instance.Update_5540_LBL_StoreScoreConts_02();
    }

    private void Process_UpdateInfo_GWar_State(params object[] arg)
    {
        GUIManager.Instance.UpdateGuildWar();
    }

    private void Process_UpdateInfo_GCBld_Exp(params object[] arg)
    {
        long value;

        // The single value is the building's experience, passed through unchanged to the gauge.
        if (CSParam.GetValue(out value, arg) == false)
        {
            return;
        }

        GUIManager.Instance.Update_GuildAgitBld_GaugeExp(value);
    }


    #endregion



    #region Player Process

    /// <summary>
    /// Registers the player-related keys. Some handlers serve more than one key: POSITIONID and
    /// DISPOSVAL, CWAR_STATE and CONWAR, and ATTACK_POWER and ARENAATTACKPOWER each share a
    /// handler.
    /// </summary>
    private void Init_CSObserverPlayerInfo()
    {
        _processFunH.Add((int)PLAYER.PLY_HID, Process_UpdateInfo_Halidom_IsHaving);
        _processFunH.Add((int)PLAYER.PLY_SILVER, Process_UpdateInfo_Silver);
        _processFunH.Add((int)PLAYER.PLY_GOLD, Process_UpdateInfo_Gold);
        _processFunH.Add((int)PLAYER.PLY_SILVER_CHK, Process_UpdateInfo_SilverCheck);
        _processFunH.Add((int)PLAYER.PLY_VIRTUE, Process_UpdateInfo_Justice);
        _processFunH.Add((int)PLAYER.PLY_KEEPSAKE, Process_UpdateInfo_KeepSake);
        _processFunH.Add((int)PLAYER.PLY_COMPETE_MONEY, Process_UpdateInfo_Compete_Money);
        _processFunH.Add((int)PLAYER.PLY_EVENT_MILEAGE, Process_UpdateInfo_Event_MILEAGE);
        _processFunH.Add((int)PLAYER.PLY_EVENT_CASH_POINT, Process_UpdateInfo_Event_CASHPOINT);
        _processFunH.Add((int)PLAYER.PLY_CURPROVINCEID, Process_UpdateInfo_ProvinceID);
        _processFunH.Add((int)PLAYER.PLY_LAST_PLAY_SCENARIO_NATIONID, Process_UpdateInfo_LastPlayScenaro_NatID);
        _processFunH.Add((int)PLAYER.PLY_ORDER, Process_UpdateInfo_Order);
        _processFunH.Add((int)PLAYER.PLY_FAME, Process_UpdateInfo_Fame);
        _processFunH.Add((int)PLAYER.PLY_MAX_ITEMSLOT, Process_UpdateInfo_Max_ItemSlot);
        _processFunH.Add((int)PLAYER.PLY_POSITIONID, Process_UpdateInfo_Pos_UniqID);
        _processFunH.Add((int)PLAYER.PLY_DISPOSVAL, Process_UpdateInfo_Pos_UniqID);
        _processFunH.Add((int)PLAYER.PLY_PUBLICOFFICE, Process_UpdateInfo_PublicOffice);
        _processFunH.Add((int)PLAYER.PLY_STIPEND_COUNT, Process_UpdateInfo_Stipend_Count);
        _processFunH.Add((int)PLAYER.PLY_BATTLESTATE, Process_UpdateInfo_System_State);
        _processFunH.Add((int)PLAYER.PLY_GUILDID, Process_UpdateInfo_GuildID);
        _processFunH.Add((int)PLAYER.PLY_CWAR_STATE, Process_UpdateInfo_Cwar_State);
        _processFunH.Add((int)PLAYER.PLY_TROOPS, Process_UpdateInfo_Troops);
        _processFunH.Add((int)PLAYER.PLY_CONWAR, Process_UpdateInfo_Cwar_State);
        _processFunH.Add((int)PLAYER.PLY_DROPED_HID, Process_UpdateInfo_Droped_HaliID);
        _processFunH.Add((int)PLAYER.PLY_DUNGEON_LEFT_COUNT, Process_UpdateInfo_Dun_LeftCount);
        _processFunH.Add((int)PLAYER.PLY_PDUNGEON_LEFT_COUNT, Process_UpdateInfo_PDun_LeftCount);
        _processFunH.Add((int)PLAYER.PLY_EVENT_LEFT_PRESENT, Process_UpdateInfo_Left_Present);
        _processFunH.Add((int)PLAYER.PLY_EVENT_ACC_PRESENT, Process_UpdateInfo_Acc_Present);
        _processFunH.Add((int)PLAYER.PLY_COMPE_CONWIN, Process_UpdateInfo_Compe_Conwin);
        _processFunH.Add((int)PLAYER.PLY_EXPAND_TRADESLOT, Process_UpdateInfo_Expand_Tradeslot);
        _processFunH.Add((int)PLAYER.PLY_ATTACK_POWER, Process_UpdateInfo_ATTACK_POWER);
        _processFunH.Add((int)PLAYER.PLY_ARENAATTACKPOWER, Process_UpdateInfo_ATTACK_POWER);
        _processFunH.Add((int)PLAYER.PLY_AUTOBAT_LEFTTURN, Process_UpdateInfo_AutoBat_Leftturn);
        _processFunH.Add((int)PLAYER.PLY_OPTION_ENTRUST, Process_UpdateInfo_Option_Entrust);
        _processFunH.Add((int)PLAYER.PLY_REQ_PVP, Process_UpdateInfo_Req_Pvp);
        _processFunH.Add((int)PLAYER.PLY_COUNTRY, Process_UpdateInfo_Country);
        _processFunH.Add((int)PLAYER.PLY_EVENT_SERVERPVP_WAIT, Process_UpdateInfo_ServerPvp);
     }

    private void Process_UpdateInfo_Halidom_IsHaving(params object[] arg)
    {
        long LocalInfoIndex;

        long value;

        // Arguments are a local-map info index followed by a flag; a flag of 1 shows the marker
        // and any other value removes it.
        if (CSParam.GetValue(out LocalInfoIndex, out value, arg) == false)
        {
            return;
        }
        //아직 해당 화면이 아닌경우와 했더라도 프로톨에 리소스 아이디가 넘어오는 박하가  도시말고 승리맵에인경우 cpu100%이상됨
        if (CSBackGroundViewController.Instance.CurBGMapState== BGMapState.BGMapS_City)
        {
           // Translates the map info index into a resource index. Only results above
           // GlobalVar.ErrorValue are used, so a failed lookup skips all sprite work.
           long Index = CSCurLocalMapInfo.Instance.GetLocalResourcesIndex(LocalInfoIndex);
            if (Index > GlobalVar.ErrorValue)
            {
                string Key = CSVDataParser.Instance.GetCSVData("LocalEstate", "LOCAL_ESTATE_USER_SPR", Index);
                // The sprite key is built from the CSV sprite name plus the resource index, so
                // each estate on the map is found separately.
                UnityEngine.GameObject Stuff = CSCharacterObjectInfoManager.Instance.FindSpriteObject(CSLocalMapViewController.Instance.GetSpriteKeyName(Key, Index));

                string sKey = CSLocalMapViewController.Instance.GetSpriteKeyName("Utils/Halidom_01", Index);

                if (Stuff != null)
                {
                    if (value == 1)
                    {
                        // Detaching before attaching keeps repeated updates with a value of 1 from
                        // stacking a second marker under the same key.
                        CSCharacterObjectInfoManager.Instance.DetatchChildSprite(Stuff, sKey);
                        // Attaches the marker at z = -1 relative to the estate sprite, scaled by
                        // the screen's scale factor.
                        CSCharacterObjectInfoManager.Instance.AttatchSprite(Stuff, "Utils/Halidom_01", sKey, new UnityEngine.Vector3(0, 0, -1), 0.0f, MainScreenController.ScaleFactor);
                    }
                    else
                    {
                        CSCharacterObjectInfoManager.Instance.DetatchChildSprite(Stuff, sKey);
                    }
                }
            }

        }
    }

    private void Process_UpdateInfo_Silver(params object[] arg)
    {
        long OldSilver;

        long Silver;

        // Arguments arrive as old value then new value. The coin sound and collect-window refresh
        // only play when silver goes down (OldSilver > Silver), while the purchase layer is
        // refreshed on every change.
        if (CSParam.GetValue(out OldSilver, out Silver, arg) == false)
        {
            return;
        }

        if (OldSilver > Silver)
        {
            CSSoundController.Instance.AddAudioSource(null, "CompulsorySound/UISound/UI_GetMoney_02", false);

            GUIManager.Instance.Update_5561_WIN_Collect();
        }
        else if (Silver > OldSilver)
        {
        }

        GUIManager.Instance.Update5367_GRP_PurchaseLayer();
    }

    private void Process_UpdateInfo_Gold(params object[] arg)
    {
        long OldValue;

        long value;

        if (CSParam.GetValue(out OldValue, out value, arg) == false)
        {
            return;
        }

        // The sound plays only when gold rises; the purchase layer below is refreshed whatever the
        // direction.
        if (OldValue < value)
        {
            CSSoundController.Instance.AddAudioSource(null, "Effect/UI2/invite", false);
        }
        else if (OldValue > value)
        {
        }

        GUIManager.Instance.Update5375_GRP_PurchaseLayer();
    }

    private void Process_UpdateInfo_SilverCheck(params object[] arg)
    {
        long OldValue;

        long value;
        if (CSParam.GetValue(out OldValue, out value, arg) == false)
        {
            return;
        }

        if (OldValue < value)
        {
        }
        else if (OldValue > value)
        {
        }
    }

    private void Process_UpdateInfo_Justice(params object[] arg)
    {
        GUIManager.Instance.Update5367_GRP_PurchaseLayer();
    }

    private void Process_UpdateInfo_KeepSake(params object[] arg)
    {
        long OldValue;

        long value;
        if (CSParam.GetValue(out OldValue, out value, arg) == false)
        {
            return;
        }

        if (OldValue < value)
        {
        }

        // Both the purchase layer and the resource-exchange window are refreshed on every keepsake
        // change.
        GUIManager.Instance.Update5367_GRP_PurchaseLayer();
        GUIManager.Instance.Update_5381_WIN_ExchangeResource();
    }

    private void Process_UpdateInfo_Compete_Money(params object[] arg)
    {
        GUIManager.Instance.Update5367_GRP_PurchaseLayer();

    }

    private void Process_UpdateInfo_Event_MILEAGE(params object[] arg)
    {
        long OldValue;

        long value;

        if (CSParam.GetValue(out OldValue, out value, arg) == false)
        {
            return;
        }

        // The alarm flag is set only when the value drops (for example 10 to 7). A rise leaves the
        // flag as it was, and the purchase layer is refreshed either way.
        if (OldValue > value)
        {
            if (CSUtils.IsDebug() == true)
            {
                UnityEngine.Debug.Log("Mileage " + value + " > " + OldValue);
            }
            GUIManager.Instance.IsMileageAlarmState = true;
        }

        GUIManager.Instance.Update5375_GRP_PurchaseLayer();
    }

    private void Process_UpdateInfo_Event_CASHPOINT(params object[] arg)
    {
        long OldValue;

        long value;

        if (CSParam.GetValue(out OldValue, out value, arg) == false)
        {
            return;
        }

        // Same rule as mileage: only a drop from the old value raises the cash-point alarm flag.
        if (OldValue > value)
        {
            if (CSUtils.IsDebug() == true)
            {
                UnityEngine.Debug.Log("CashPoint " + value + " > " + OldValue);
            }

            GUIManager.Instance.IsCashPointAlarmState = true;
        }

        GUIManager.Instance.Update5375_GRP_PurchaseLayer();
    }

    private void Process_UpdateInfo_ProvinceID(params object[] arg)
    {
        // Reads four values in order: the province value, the ID it is compared with, the "normal"
        // ID and a floor. Nothing happens unless the first two differ.
        long value, newID, newNormal, newFloor;

        if (CSParam.GetValue(out value, out newID, out newNormal, out newFloor, arg) == false)
        {
            return;
        }


        if (value != newID)
        {
            // Migration
            CSClientErrorReporter.ReportAndLog(
                "[MIGRATE] province " + newID + " -> " + value,
                "[MIGRATE] province " + newID + " -> " + value +
                " normal=" + newNormal + " floor=" + newFloor +
                " timerObjs=" + UnityEngine.Object.FindObjectsOfType<SGTimer>().Length);

            {
                string column = "WP_MESSAGE_1";
                // Reads the province's message column from the WorldProvince CSV table. Only names
                // longer than five characters are scheduled through SGTimer, to run 2 seconds
                // later; an empty or missing name is reported instead.
                string callName = CSVDataParser.Instance.GetCSVData("WorldProvince", column, value);
                if (string.IsNullOrEmpty(callName))
                {
                    CSClientErrorReporter.ReportAndLog("[MIGRATE] WP_MESSAGE_1 null/empty. provinceID=" + value);
                }
                else if (callName.Length > 5)
                {
                    SGTimer.ReserveFunctions(2f, "CallESS", CSPlayer.Hash("ESSName", callName));
                }
            }

            // If the switch to the city background succeeds, value is overwritten with newNormal
            // before the local info request and the quest check below. For example, with value 5,
            // newID 3 and newNormal 2, the request uses 2 and the EnterSecondGobi check fires. If
            // the switch fails, value stays 5.
            if (CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_City) == true)
            {
                value = newNormal;
                GUIManager.Instance.DeleteResourceSubInfoWindow();

                CSBackGroundViewController.Instance.RequestLocalInfo(value, 1, newFloor);
            }

            {
                if (value == 2)
                {
                    CSPlayer.Instance.CheckSpecialQuestComplete((long)WorldSpecial.SpecialOpenContents_EnterSecondGobi);
                }

                // The generic province-entry quest check runs on every change, after the optional
                // second-area check.
                CSPlayer.Instance.CheckSpecialQuestComplete((long)WorldSpecial.SpecialOpenContents_EnterProvince);
            }
        }
    }

    private void Process_UpdateInfo_LastPlayScenaro_NatID(params object[] arg)
    {
        long newID;
        long curID;
        if (CSParam.GetValue(out newID, out curID, arg) == false)
        {
            return;
        }

        // Acts only while the scenario background is already showing. Re-entering the same state
        // when the two IDs differ reloads it for the new scenario.
        if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Scenario)
        {
            if (newID != curID)
            {
                CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_Scenario);
            }
        }
    }

    private void Process_UpdateInfo_Order(params object[] arg)
    {
        GUIManager.Instance.Update_5122_LBL_MilitaryOrderNumber();
    }

    private void Process_UpdateInfo_Fame(params object[] arg)
    {
        // Skipped during any special state; the castle-upgrade panel only refreshes when the
        // player's special state is NONE.
        if (CSPlayer.Instance.GetCurSpecialState() != SPECIALSTATE.NONE)
        {
            return;
        }

        GUIManager.Instance.Update_5133_GRP_UpgradeCastle();
    }

    private void Process_UpdateInfo_Max_ItemSlot(params object[] arg)
    {
        string GearWindow = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");

        // Does nothing when the gear window is not open. Otherwise the slot-count label and the
        // gear table are both redrawn.
        BitWindow window = GUIManager.Instance.FindGUIWindow(GearWindow);

        if (window != null)
        {
            //Inven_label 업데이트
            BitControl LabelControl = window.GetControlByType<BitLabel>("5202_LBL_Gear");
            GUIManager.Instance.UpdateContentsControl(LabelControl, null);

            BitTextureTable Table = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
            GUIManager.Instance.Update5202_TXT_Gear(Table);
        }
    }

    private void Process_UpdateInfo_Pos_UniqID(params object[] arg)
    {
        long disPosValue;

        // Shared by the position and disposition keys; either way the single value is written to
        // the disposition display.
        if (CSParam.GetValue(out disPosValue, arg) == false)
        {
            return;
        }

        GUIManager.Instance.Set5554_TXT_OwnDispositionValue(disPosValue);
    }

    private void Process_UpdateInfo_PublicOffice(params object[] arg)
    {
        long OfficeLevel;

        if (CSParam.GetValue(out OfficeLevel, arg) == false)
        {
            return;
        }

        // Only office levels above 1 trigger the quest check and the window refresh.
        if (OfficeLevel > 1)
        {
            CSPlayer.Instance.CheckSpecialQuestComplete((long)WorldSpecial.PublicOffice);
            GUIManager.Instance.Update5562_WIN_PublicOffice();
        }
    }

    private void Process_UpdateInfo_Stipend_Count(params object[] arg)
    {
        GUIManager.Instance.Update_5561_BTN_StipendReceipt();
    }
    
    private void Process_UpdateInfo_System_State(params object[] arg)
    {
        long NewState;

        long OldState;
        if (CSParam.GetValue(out NewState, out OldState, arg) == false)
        {
            return;
        }

        // The new state is passed on only when it differs from the old one, so repeated reports of
        // the same state cause no transition.
        if (NewState != OldState)
        {
            CSPlayer.Instance.OnChangedSpecialState(NewState);
        }
    }

    private void Process_UpdateInfo_GuildID(params object[] arg)
    {
        long guildID;
        if (CSParam.GetValue(out guildID, arg) == false)
        {
            return;
        }

        string GuildWindow = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");

        UnityEngine.GameObject window = GUIManager.Instance.FindGUIObject(GuildWindow);

        // Reacts only while the guild window exists. A guild ID of 0 closes it; any other ID
        // reopens it on the publicize tab.
        if (window == null) return;
        if (guildID == 0)
            GUIManager.Instance.Close_5540_WIN_Guild();
        else
            GUIManager.Instance.Open_5540_WIN_Guild("5540_TAB_Publicize"); //초기화
    }

    private void Process_UpdateInfo_Cwar_State(params object[] arg)
    {
        GUIManager.Instance.UpdateCWarUI();
    }

    private void Process_UpdateInfo_Troops(params object[] arg)
    {
        GUIManager.Instance.Update_5564_LBL_TroopsConts();
        GUIManager.Instance.Update5533_LBL_ReservistConts();
    }

    private void Process_UpdateInfo_Droped_HaliID(params object[] arg)
    {
        CSBackGroundViewController.Instance.CheckHaliItem();
    }

    private void Process_UpdateInfo_Dun_LeftCount(params object[] arg) // 남은 던전 입장 횟수.
    {
        // Refreshes the return UI with false before updating the remaining-count display.
        GUIManager.Instance.UpdateNormalDunReturnUI(false);
        GUIManager.Instance.Update_Dun_LeftCount();
    }

    private void Process_UpdateInfo_PDun_LeftCount(params object[] arg)
    {
        GUIManager.Instance.UpdatePrivateDunReturnUI(false);
        GUIManager.Instance.UpdatePirvetDunLeftCount();
    }

    private void Process_UpdateInfo_Left_Present(params object[] arg)
    {       
     long value;

    if (CSParam.GetValue(out value, arg) == false)
    {
        return;
    }

    // A value of 0 hides the event window and its effect; any other value, including a negative
    // one, shows both.
    if (value == 0)
    {
        GUIManager.Instance.SetWindowEnable(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5106_WIN_Event"), false);
        GUIManager.Instance.Update_5106_BOX_EvemtEffect(false);

    }
    else
    {
        GUIManager.Instance.SetWindowEnable(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5106_WIN_Event"), true);
        GUIManager.Instance.Update_5106_BOX_EvemtEffect(true);
    }
}

    private void Process_UpdateInfo_Acc_Present(params object[] arg)
    {
        // 이벤트 설정이 바뀌면 전체 업데이트  
        if (CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.NONE ||
            CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.MYAGIT)
        {
            // The HUD menu is rebuilt only when the player is in no special state or is in their
            // guild agit. The event tooltip is updated in every case.
            GUIManager.Instance.InitHUDMenu();
        }

        GUIManager.Instance.UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TooltipUI/5335_TLT_EventInfo"),0,0);
    }

    private void Process_UpdateInfo_Compe_Conwin(params object[] arg)
    {
        GUIManager.Instance.Update_5325_WIN_Compete();
    }

    private void Process_UpdateInfo_Expand_Tradeslot(params object[] arg)
    {
        // Refreshes both the slot-count label and the registration list, because expanding slots
        // changes both.
        GUIManager.Instance.UpdateTradeRegistrationSlotLbl();

        GUIManager.Instance.Update5576_GoodsRegistrationList(); //리스트 자체를 업데이트
    }

    private void Process_UpdateInfo_ATTACK_POWER(params object[] arg)
    {
        GUIManager.Instance.Update_5554_LBL_MyAttakPower();
    }

    private void Process_UpdateInfo_AutoBat_Leftturn(params object[] arg)
    {
        long value;
        long oldValue;
        long method;

        // Reads the new turn count, the old turn count and the battle method, in that order.
        if (CSParam.GetValue(out value, out oldValue, out method, arg) == false)
        {
            return;
        }

        // Going from a positive count to zero or below ends auto battle, and going from zero or
        // below to positive starts it. A change between two positive counts, such as 3 to 2, does
        // neither.
        if (oldValue > 0 && value <= 0)
        {
            GUIManager.Instance.EndAutoBattle();
        }
        else if (oldValue <= 0 && value > 0)
        {
            GUIManager.Instance.StartAutoBattle();
        }

        //자동전투 만료시간 셋팅. ( 기본 300초 )
        if (oldValue != value)
        {
            if (value > 0)
            {
                // The expiry is measured from now: 300 seconds per remaining turn, or 900 per turn
                // in the normal wifi method. For example, 3 turns give 900 s, or 2700 s with that
                // method. When the count drops to zero or below, the old expiry is left as it is.
                double timeOffset = 300d * value;
                if (method == (long)AutoBattleMethod.AutoBattle_Normal_wifi) // 일반 와이파이 모드
                {
                    timeOffset = 900d * value;
                }
                CSPlayer.Instance.AutoBattle_expireTime =
                    System.DateTime.Now.AddSeconds(timeOffset);

            }
            // The count label is refreshed on every change, including the change to zero.
            GUIManager.Instance.Update5284_LBL_AutoBattleCount();
        }
    }

    private void Process_UpdateInfo_Option_Entrust(params object[] arg)
    {
        long mode;

        if (CSParam.GetValue(out mode, arg) == false)
        {
            return;
        }

        CSBattleObjectMgr.Instance.UpdateEntrustUI(mode);
    }

    private void Process_UpdateInfo_Req_Pvp(params object[] arg)
    {
        long deletefile;

        if (CSParam.GetValue(out deletefile, arg) == false)
        {
            return;
        }

        // The value read here is passed unchanged to the free-war panel, and the hall-of-fame
        // animation then plays whatever the value is.
        GUIManager.Instance.Update_5800_GRP_FreeWarAct(deletefile);

        CSLocalMapViewController.Instance.PlayAnimationHallofFame();
    }

    private void Process_UpdateInfo_Country(params object[] arg)
    {
        long newCountry;
        long oldCountry;

        if (CSParam.GetValue(out newCountry, out oldCountry, arg) == false)
        {
            return;
        }

        // A country change is only reported and logged; this handler updates no UI.
        if (newCountry != oldCountry)
        {
            // Migration
            CSClientErrorReporter.ReportAndLog(
                "[COUNTRY] " + oldCountry + " -> " + newCountry,
                "[COUNTRY] " + oldCountry + " -> " + newCountry +
                " timerObjs=" + UnityEngine.Object.FindObjectsOfType<SGTimer>().Length);
        }
    }

    private void Process_UpdateInfo_ServerPvp(params object[] arg)
    {
        long value;
        if (CSParam.GetValue(out value, arg) == false)
        {
            return;
        }

        // set시점이 세팅되기 전이라, NONE에서 나가는 반영이 없음으로 민심지도에서 사라지는 경우가 생김(그렇다면 백그라운드 경우만 들어오면 체크해서 보여줌으로 해결 될듯)
        if (CSPlayer.Instance.IsTitleScene == SceneName.SCN_Map && CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
        {
            // A value of 1 adds the shared-server sprite; any other value removes it.
            if (value == 1)
            {
                CSLocalMapViewController.Instance.AddShareServerSprite();
            }
            else
            {
                CSLocalMapViewController.Instance.DeleteShareServerSprite();
            }
        }
    }

    #endregion
}
