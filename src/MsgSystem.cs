/*
 * Routes game messages, named by string IDs looked up in the MsgSystem CSV table, to chat lines,
 * floating text boards or modal dialog windows, and sends each dialog's button click back to a
 * handler for that ID. Callers come in through the OnMsg overloads, OnMsgWithString or
 * OnMsgFromServer. The private OnMsg reads MSGS_TYPE and picks a path; for dialog types it either
 * shows the window at once through ShowMsgSystem or parks the message in MsgQueue while another
 * dialog is open. Only one dialog is on screen at a time: IsMSGDialogOpend guards this, and the
 * button handlers clear it and call CheckMsgSystemQueue so the next queued message appears. The
 * lazy singleton builds two Hashtables once, one mapping IDs to click handlers and one to special
 * handlers that fire when a message arrives rather than when it is shown. Chat lines that name
 * other players wait in m_MsgReserveInfoList until CheckReservedSysMessage finds their user info
 * cached.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using DralaTec;
using MelbeTra;
using RENNOTIA.Reservation;

/// <summary>
/// Singleton reached through Instance. A plain new MsgSystem() starts with empty handler tables and
/// an empty exit ID list, because only the Instance getter fills them; lookups in MsgHandlerFns and
/// SpecialMsgHandlerFns would then find nothing and every click would take the generic close path.
/// </summary>
public class MsgSystem {
    /// <summary>
    /// Record of a chat message parked until the players it names are cached. An AIDPar2 of 0 marks
    /// a one-player message, so CheckReservedSysMessage checks only xxxList[0]; any other value
    /// makes it check both xxxList[0] and xxxList[1]. AIDPar1 is stored but the readiness checks
    /// read the list entries, not this field.
    /// </summary>
    public class MsgReserveInfo {
        public string MSGS_ID;
        public long AIDPar1;
        public long AIDPar2;
        /// <summary>
        /// This is the same list object the caller passed to ReserveSysMessageOnClient, not a copy.
        /// Later it goes unchanged to ProcessSysMessageOnClient to fill the string placeholders.
        /// </summary>
        public List<long> xxxList;
    }

    /// <summary>
    /// Button reported by a dialog. Many handlers test (int)clickedType == 0, which is Select, and
    /// others test Confirm. A handler reacts only to the value its dialog layout sends, and all
    /// other clicks fall through to the shared close-and-drain tail.
    /// </summary>
    public enum MSGButtonClickType : int {
        Select = 0,
        Confirm = 1,
        Cancel = 2,
    }

    /// <summary>
    /// True while a MsgSystem dialog is on screen. While it is set, OnMsg queues new dialog
    /// messages instead of showing them.
    /// </summary>
    private bool _isMSGDialogOpend = false;
    public bool IsMSGDialogOpend {
        get { return this._isMSGDialogOpend; }
        // The setter acts on every assignment, not only on a change. Setting true clears the
        // scene's arrow buttons each time, even when the dialog was already open. Setting false on
        // mobile brings the chat form back to the top depth.
        set {
            this._isMSGDialogOpend = value;
            if(this._isMSGDialogOpend)
            {
                // 화살표 끄기..
                CSSceneController.Instance.ClearArrowBtns();
            }
            else
            {
                if(GlobalConfig.Instance.IsMobile())
                    GUIManager.Instance.Set_FormDepth_MostTop_Chat();
            }
        }
    }

    /// <summary>
    /// Reports only MsgQueue, the waiting dialogs. Chat messages parked in m_MsgReserveInfoList are
    /// not counted.
    /// </summary>
    public bool IsMsgQueueEmpty() {
        return this.MsgQueue.IsEmpty();
    }

    /// <summary>
    /// Holds dialog messages that wait for the open dialog to close or for IsMsgSystemEnable to
    /// turn back on. CheckMsgSystemQueue takes out one entry per call.
    /// </summary>
    private MsgSystemQueue MsgQueue = new MsgSystemQueue();

    /// <summary>
    /// Nothing in this class writes this value. The training, nation choice and halidom buy
    /// handlers read it back through Instance to learn which commander, nation or product a click
    /// applies to, so it must be set before those dialogs open.
    /// </summary>
    private long _lastMSGKeyValue = 0L;
    public long LastMSGKeyValue {
        get { return this._lastMSGKeyValue; }
        set { this._lastMSGKeyValue = value; }
    }

    private static MsgSystem instance;
    /// <summary>
    /// Lazy singleton. The first access builds the instance and fills both handler tables and the
    /// exit ID list exactly once. Hashtable.Add throws on a duplicate key, so repeating an ID
    /// inside either Init method would make this first access throw.
    /// </summary>
    public static MsgSystem Instance {
        get {
            if (instance == null)
            {
                instance = new MsgSystem();
                instance.InitMsgHandlerFns();
                instance.InitSpecialMsgHandlerFns();
                // 일단 초기화..
                instance.InitExitMsgIDList();
            }
            return instance;
        }
    }

    /// <summary>
    /// Signature shared by all dialog click handlers. MsgUIButtonClicked and DeleteMsgUI invoke
    /// them through MsgHandlerFns and pass the dialog's own window, whose Param many handlers read.
    /// </summary>
    delegate void MSGButtonHandler(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window);
    /// <summary>
    /// Maps MSGS_ID strings to MSGButtonHandler delegates. Several IDs share one handler. An ID
    /// missing here is closed generically by MsgUIButtonClicked.
    /// </summary>
    private Hashtable MsgHandlerFns = new Hashtable();

    /// <summary>
    /// Dialog text that OnMsgWithString builds in advance. It is set only for the length of that
    /// method's OnMsg call, so UpdateMSGContents uses it only when the dialog opens in that same
    /// call. A message that gets queued instead is rendered later from the CSV template.
    /// </summary>
    private string _pendingStringParamText = null;

    /// <summary>
    /// Registers the click handler for each dialog ID. Keys are compared as exact, case-sensitive
    /// strings against the ID being handled, so each key must match the MsgSystem CSV ID character
    /// for character.
    /// </summary>
    private void InitMsgHandlerFns()
    {
        this.MsgHandlerFns.Add("SYS_LogIn_DoubleIn", (MSGButtonHandler)this.OnSYS_LogIn_DoubleIn);
        this.MsgHandlerFns.Add("SYS_LogOut_Double", (MSGButtonHandler)this.OnSYS_LogOut_Double);
        this.MsgHandlerFns.Add("SYS_Connect_CloseServer", (MSGButtonHandler)this.OnSYS_SYS_Connect_CloseServer);
        this.MsgHandlerFns.Add("SYS_LogIn_DoubleOut", (MSGButtonHandler)this.OnSYS_LogIn_DoubleOut);
        
        this.MsgHandlerFns.Add("NSYS_GETRIGHT_GAINLEVELQUEST", (MSGButtonHandler)this.OnNSYS_GetRight_GainLevelQuest);
        this.MsgHandlerFns.Add("NSYS_GETRIGHT_GAINLEVELQUEST_DONE", (MSGButtonHandler)this.OnNSYS_GetRight_GainLevelQuest_Done);
        this.MsgHandlerFns.Add("NSYS_CHOOSE_COUNTRY_USINGGOLD", (MSGButtonHandler)this.OnNSYS_CHOOSE_COUNTRY_USINGGOLD);
        this.MsgHandlerFns.Add("NSYS_CHOOSE_COUNTRY_CONFIRM", (MSGButtonHandler)this.OnNSYS_CHOOSE_COUNTRY_CONFIRM);
        this.MsgHandlerFns.Add("NSYS_CHOOSE_COUNTRY_RANDOM", (MSGButtonHandler)this.OnNSYS_CHOOSE_COUNTRY_RANDOM);
        this.MsgHandlerFns.Add("NSYS_INIT_COOLTIME_USINGGOLD", (MSGButtonHandler)this.OnNSYS_INIT_COOLTIME_USINGGOLD);
        this.MsgHandlerFns.Add("NSYS_ADDSLOT_ITEM_USINGGOLD", (MSGButtonHandler)this.OnNSYS_ADDSLOT_ITEM_USINGGOLD);
        // The out-of-inventory prompt reuses the gold slot expansion handler, so selecting it
        // sends the same UseGoldReqMng_Res request and the same quest check.
        this.MsgHandlerFns.Add("NSYS_NOINVENTORY_GETITEM", (MSGButtonHandler)this.OnNSYS_ADDSLOT_ITEM_USINGGOLD);
        this.MsgHandlerFns.Add("NSYS_REVISIT_COMMANDER", (MSGButtonHandler)this.OnNSYS_REVISIT_COMMANDER);
        this.MsgHandlerFns.Add("NSYS_TRAINING_FORCE", (MSGButtonHandler)this.OnNSYS_TRAINING_FORCE);
        this.MsgHandlerFns.Add("NSYS_FAME_TRAINING", (MSGButtonHandler)this.OnNSYS_FAME_TRAINING);
        this.MsgHandlerFns.Add("NSYS_TRAINING_CENCEL", (MSGButtonHandler)this.OnNSYS_TRAINING_CENCEL);
        this.MsgHandlerFns.Add("NSYS_ADDSLOT_TRAINING", (MSGButtonHandler)this.OnNSYS_ADDSLOT_TRAINING);
        // Four sell confirmations share one handler, which only forwards a Select click to
        // Update_Confirm_MultiSellItems.
        this.MsgHandlerFns.Add("NSYS_CONFIRM_SELLITEM", (MSGButtonHandler)this.OnNSYS_CONFIRM_MULTISELLITEMS);
        this.MsgHandlerFns.Add("NSYS_CONFIRM_SELLBLOCK", (MSGButtonHandler)this.OnNSYS_CONFIRM_MULTISELLITEMS);
        this.MsgHandlerFns.Add("NSYS_CONFIRM_SELLRARE", (MSGButtonHandler)this.OnNSYS_CONFIRM_MULTISELLITEMS);
        this.MsgHandlerFns.Add("NSYS_CONFIRM_SELLBUILDUP", (MSGButtonHandler)this.OnNSYS_CONFIRM_MULTISELLITEMS);
        this.MsgHandlerFns.Add("NSYS_ADDSLOT_COMMANDER", (MSGButtonHandler)this.OnNSYS_ADDSLOT_COMMANDER);
        // The no-free-commander-slot prompt sends the same CmdSlotAddReq as the direct expansion
        // prompt.
        this.MsgHandlerFns.Add("NSYS_NOCMDSLOT_ADDCMDSLOT", (MSGButtonHandler)this.OnNSYS_ADDSLOT_COMMANDER);
        this.MsgHandlerFns.Add("NSYS_ADDTAVERN_COMMANDER", (MSGButtonHandler)this.OnNSYS_ADDTAVERN_COMMANDER);
        this.MsgHandlerFns.Add("SYS_Exit_Game", (MSGButtonHandler)this.OnSYS_Exit_Game);
        this.MsgHandlerFns.Add("NSYS_REFILL_TROOPS", (MSGButtonHandler)this.OnNSYS_REFILL_TROOPS);
        this.MsgHandlerFns.Add("MSYS_BANISHMENT_HOST", (MSGButtonHandler)this.OnMSYS_BANISHMENT_HOST);
        this.MsgHandlerFns.Add("MSYS_BANISHMENT_GUEST", (MSGButtonHandler)this.OnMSYS_BANISHMENT_GUEST);
        this.MsgHandlerFns.Add("MSYS_DUNGEONROOM_FULL", (MSGButtonHandler)this.OnMSYS_DUNGEONROOM_FULL);
        this.MsgHandlerFns.Add("MSYS_PASSWORD_WARNING", (MSGButtonHandler)this.OnMSYS_PASSWORD_WARNING);
        this.MsgHandlerFns.Add("MSYS_CANNOTJOIN_EXPROOM", (MSGButtonHandler)this.OnMSYS_CANNOTJOIN_EXPROOM);
        this.MsgHandlerFns.Add("MSYS_NOTFOUND_ROOM", (MSGButtonHandler)this.OnMSYS_NOTFOUND_ROOM);
        this.MsgHandlerFns.Add("QSYS_QUESTING_REQDELETE", (MSGButtonHandler)this.OnQSYS_QUESTING_REQDELETE);

        this.MsgHandlerFns.Add("GMSYS_FINAL_APPLY_ORDER", (MSGButtonHandler)this.OnGMSYS_FINAL_APPLY_ORDER);
        this.MsgHandlerFns.Add("GMSYS_FINAL_APPLY_GOLD", (MSGButtonHandler)this.OnGMSYS_FINAL_APPLY_GOLD);
        this.MsgHandlerFns.Add("GMSYS_FINAL_APPLY_DROPITEM", (MSGButtonHandler)this.OnGMSYS_FINAL_APPLY_DROPITEM);
        this.MsgHandlerFns.Add("GMSYS_FINAL_APPLY_EXPCMD", (MSGButtonHandler)this.OnGMSYS_FINAL_APPLY_EXPCMD);
        this.MsgHandlerFns.Add("GMSYS_FINAL_APPLY_GAMBLE", (MSGButtonHandler)this.OnGMSYS_FINAL_APPLY_GAMBLE);
        this.MsgHandlerFns.Add("GMSYS_FINAL_APPLY_INITDAY", (MSGButtonHandler)this.OnGMSYS_FINAL_APPLY_INITDAY);
        this.MsgHandlerFns.Add("GMSYS_FINAL_ADD_GOLD", (MSGButtonHandler)this.OnGMSYS_FINAL_ADD_GOLD);
        this.MsgHandlerFns.Add("GMSYS_FINAL_ADD_ORDER", (MSGButtonHandler)this.OnGMSYS_FINAL_ADD_ORDER);
        this.MsgHandlerFns.Add("GMSYS_FINAL_ADD_SILVER", (MSGButtonHandler)this.OnGMSYS_FINAL_ADD_SILVER);
        this.MsgHandlerFns.Add("GMSYS_FINAL_CHAT_BLOCK", (MSGButtonHandler)this.OnGMSYS_FINAL_CHAT_BLOCK);
        this.MsgHandlerFns.Add("GMSYS_FINAL_CHAT_FREE", (MSGButtonHandler)this.OnGMSYS_FINAL_CHAT_FREE);
        this.MsgHandlerFns.Add("GMSYS_FINAL_EXPEL_USER", (MSGButtonHandler)this.OnGMSYS_FINAL_EXPEL_USER);
        
        this.MsgHandlerFns.Add("DSYS_INDUNGEON_OUT", (MSGButtonHandler)this.OnDSYS_INDUNGEON_OUT);
        this.MsgHandlerFns.Add("GDSYS_MEMBER_OUT", (MSGButtonHandler)this.OnGDSYS_MEMBER_OUT);
        this.MsgHandlerFns.Add("GDSYS_MASTER_OUT", (MSGButtonHandler)this.OnGDSYS_MASTER_OUT);
        this.MsgHandlerFns.Add("GDSYS_BANISHMENT_MEMBER", (MSGButtonHandler)this.OnGDSYS_BANISHMENT_MEMBER);
        this.MsgHandlerFns.Add("MSYS_NEWSEND_LOSE", (MSGButtonHandler)this.OnMSYS_NEWSEND_LOSE);

        this.MsgHandlerFns.Add("NSYS_INIT_STIPENDSKILL", (MSGButtonHandler)this.OnNSYS_INIT_STIPENDSKILL);
        this.MsgHandlerFns.Add("NSYS_REFILL_MILITARY", (MSGButtonHandler)this.OnNSYS_REFILL_MILITARY);
        this.MsgHandlerFns.Add("SYS_LogOut_Banishment", (MSGButtonHandler)this.OnSYS_LogOut_Banishment);
        this.MsgHandlerFns.Add("NSYS_COOLTIME_MILITARY", (MSGButtonHandler)this.OnNSYS_COOLTIME_MILITARY);

        // NSYS_NO_MILITARY shares the refill handler, so selecting it sends the same
        // MilitaryOrderAddReq.
        this.MsgHandlerFns.Add("NSYS_NO_MILITARY", (MSGButtonHandler)this.OnNSYS_REFILL_MILITARY);
        this.MsgHandlerFns.Add("NSYS_NOCHOOSE_COUNTRY", (MSGButtonHandler)this.OnNSYS_NOCHOOSE_COUNTRY);

        this.MsgHandlerFns.Add("NSYS_MIX_GRADE_WARNING", (MSGButtonHandler)this.OnNSYS_MIX_GRADE_WARNING);

        this.MsgHandlerFns.Add("NSYS_HALIDOM_BUY", (MSGButtonHandler)this.OnNSYS_HALIDOM_BUY);
        this.MsgHandlerFns.Add("NSYS_HALIDOM_SEARCH_SUCCESS", (MSGButtonHandler)this.OnNSYS_HALIDOM_SEARCH_SUCCESS);

        this.MsgHandlerFns.Add("NSYS_COMPETE_INIT", (MSGButtonHandler)this.OnNSYS_COMPETE_INIT);
        this.MsgHandlerFns.Add("NSYS_COMPETE_GAIN", (MSGButtonHandler)this.OnNSYS_COMPETE_GAIN);
        this.MsgHandlerFns.Add("NSYS_COMPETE_CHALLENGE", (MSGButtonHandler)this.OnNSYS_COMPETE_CHALLENGE);

        this.MsgHandlerFns.Add("NSYS_NOMONEY_SILVER", (MSGButtonHandler)this.OnNSYS_NOMONEY_SILVER);
        this.MsgHandlerFns.Add("NSYS_NOADD_COMMANDER", (MSGButtonHandler)this.OnNSYS_NOADD_COMMANDER);

        this.MsgHandlerFns.Add("MSYS_RECEIVE_WARNING", (MSGButtonHandler)this.OnMSYS_RECEIVE_WARNING);
        // Three mail warnings share one handler, which moves focus back to the recipient field of
        // the mail send window.
        this.MsgHandlerFns.Add("MSYS_NO_SELFMAIL", (MSGButtonHandler)this.OnMSYS_RECEIVE_WARNING);
        this.MsgHandlerFns.Add("MSYS_ITEM_WARNING", (MSGButtonHandler)this.OnMSYS_RECEIVE_WARNING);

        this.MsgHandlerFns.Add("MSYS_TITLE_WARNING", (MSGButtonHandler)this.OnMSYS_TITLE_WARNING);
        this.MsgHandlerFns.Add("GDSYS_NOTENOUGH_SILVER", (MSGButtonHandler)this.OnGDSYS_NOTENOUGH_SILVER);
        this.MsgHandlerFns.Add("GDSYS_INPUT_WARNING", (MSGButtonHandler)this.OnGDSYS_INPUT_WARNING);

        this.MsgHandlerFns.Add("NSYS_NOMONEY_GOLD", (MSGButtonHandler)this.OnNSYS_NOMONEY_GOLD);
        // The cash shortage uses the gold recharge handler. Under Mobage, OnMsg renames both
        // shortage IDs with a 2 suffix. Those renamed IDs are not registered here, so their clicks
        // take the generic close path in MsgUIButtonClicked.
        this.MsgHandlerFns.Add("NSYS_NOMONEY_CASH", (MSGButtonHandler)this.OnNSYS_NOMONEY_GOLD);

        this.MsgHandlerFns.Add("NSYS_INIT_CMDMOS", (MSGButtonHandler)this.OnNSYS_INIT_CMDMOS);
        // The gold and normal skill change prompts share a handler. Any difference between them
        // comes from the window.Param values the caller supplied.
        this.MsgHandlerFns.Add("NSYS_CHANGE_GOLD_CMDSKILL", (MSGButtonHandler)this.OnNSYS_NSYS_CHANGE_CMDSKILL);
        this.MsgHandlerFns.Add("NSYS_CHANGE_CMDSKILL", (MSGButtonHandler)this.OnNSYS_NSYS_CHANGE_CMDSKILL);
        this.MsgHandlerFns.Add("NSYS_INIT_CMDMOS_USETICKET", (MSGButtonHandler)this.OnNSYS_INIT_CMDMOS);
        this.MsgHandlerFns.Add("NSYS_INIT_CMDSTAT_USETICKET", (MSGButtonHandler)this.OnNSYS_INIT_CMDSTAT_USETICKET);
        this.MsgHandlerFns.Add("NSYS_INIT_CMDSTAT_USETICKET2", (MSGButtonHandler)this.OnNSYS_INIT_CMDSTAT_USETICKET);
        this.MsgHandlerFns.Add("NSYS_INIT_CMDSKILL", (MSGButtonHandler)this.OnNSYS_INIT_CMDSKILL);

        this.MsgHandlerFns.Add("TRDSYS_SLOTADD_TRADE", (MSGButtonHandler)this.OnTRDSYS_SLOTADD_TRADE);
        this.MsgHandlerFns.Add("TRDSYS_REGISTRATION_CMD", (MSGButtonHandler)this.OnTRDSYS_REGISTRATION_CMD);
        this.MsgHandlerFns.Add("TRDSYS_REGISTRATION_ITEM", (MSGButtonHandler)this.OnTRDSYS_REGISTRATION_ITEM);
        // Cancelling a commander or an item listing both call RequestTraadeCancel with flag 0. The
        // period-over IDs below share a handler that passes 1.
        this.MsgHandlerFns.Add("TRDSYS_SELLINGCMD_CANCEL", (MSGButtonHandler)this.OnTRDSYS_SELLINGCMD_GOODS);
        this.MsgHandlerFns.Add("TRDSYS_SELLINGITEM_CANCEL", (MSGButtonHandler)this.OnTRDSYS_SELLINGCMD_GOODS);
        this.MsgHandlerFns.Add("TRDSYS_PERIOD_OVER_CMD", (MSGButtonHandler)this.OnTRDSYS_PERIOD_OVER_GOODS);
        this.MsgHandlerFns.Add("TRDSYS_PERIOD_OVER_ITEM", (MSGButtonHandler)this.OnTRDSYS_PERIOD_OVER_GOODS);
        // Three purchase prompts share one buy handler, which reads the listing key from
        // window.Param.
        this.MsgHandlerFns.Add("TRDSYS_TRADE_BUY_CMD", (MSGButtonHandler)this.OnTRDSYS_TRADE_BUY_GOODS);
        this.MsgHandlerFns.Add("TRDSYS_PURCHASE_FOREIGNER", (MSGButtonHandler)this.OnTRDSYS_TRADE_BUY_GOODS);
        this.MsgHandlerFns.Add("TRDSYS_TRADE_BUY_ITEM", (MSGButtonHandler)this.OnTRDSYS_TRADE_BUY_GOODS);
        this.MsgHandlerFns.Add("TRDSYS_SEARCH_WARNING", (MSGButtonHandler)this.OnTRDSYS_SEARCH_WARNING);

        this.MsgHandlerFns.Add("DSYS_DUNGEON_RECORD_WARNING", (MSGButtonHandler)this.OnDSYS_DUNGEON_RECORD_WARNING);
        this.MsgHandlerFns.Add("SYS_LogIn_Discord", (MSGButtonHandler)this.OnSYS_LogIn_Discord);
        this.MsgHandlerFns.Add("GWARSYS_REENTRY_WARNING", (MSGButtonHandler)this.OnGWARSYS_REENTRY_WARNING);
        this.MsgHandlerFns.Add("NSYS_WARNING_LACKTROOPS", (MSGButtonHandler)this.OnNSYS_WARNING_LACKTROOPS);
        this.MsgHandlerFns.Add("NSYS_WARNING_NOCMDSTATE", (MSGButtonHandler)this.OnNSYS_WARNING_NOCMDSTATE);
        this.MsgHandlerFns.Add("NSYS_WARNING_NOCMDSTATE_LOWLEVEL", (MSGButtonHandler)this.OnNSYS_WARNING_NOCMDSTATE_LOWLEVEL);
        this.MsgHandlerFns.Add("NSYS_EMPLOY_SHADOW", (MSGButtonHandler)this.OnNSYS_EMPLOY_SHADOW);
        this.MsgHandlerFns.Add("NSYS_DISMISS_SHADOW", (MSGButtonHandler)this.OnNSYS_DISMISS_SHADOW);
        this.MsgHandlerFns.Add("TRDSYS_USECOUPON_COMMISSION", (MSGButtonHandler)this.OnTRDSYS_USECOUPON_COMMISSION);

        this.MsgHandlerFns.Add("NSYS_MIX_NINTH_WARNING", (MSGButtonHandler)this.OnNSYS_MIX_NINTH_WARNING);
        this.MsgHandlerFns.Add("NSYS_MIX_TENTH_WARNING", (MSGButtonHandler)this.OnNSYS_MIX_TENTH_WARNING);
        this.MsgHandlerFns.Add("NSYS_CMDREINFORCE_GRADE_WARNING", (MSGButtonHandler)this.OnNSYS_CMDREINFORCE_GRADE_WARNING);
        this.MsgHandlerFns.Add("NSYS_CMDREINFORCE_REINFORCED_WARNING", (MSGButtonHandler)this.OnNSYS_CMDREINFORCE_REINFORCED_WARNING);
        this.MsgHandlerFns.Add("NSYS_EQUIP_UNSUITABLE", (MSGButtonHandler)this.OnNSYS_EQUIP_UNSUITABLE);

        // Short and long range formation warnings share one handler. The window parameters carry
        // whatever differs between them.
        this.MsgHandlerFns.Add("NSYS_FORMATION_SHORTDISTANCE", (MSGButtonHandler)this.OnNSYS_FORMATION_DISTANCE);
        this.MsgHandlerFns.Add("NSYS_FORMATION_LONGDISTANCE", (MSGButtonHandler)this.OnNSYS_FORMATION_DISTANCE);

        this.MsgHandlerFns.Add("NSYS_AUTOBATTLE_STOP", (MSGButtonHandler)this.OnNSYS_AUTOBATTLE_STOP);
        this.MsgHandlerFns.Add("NSYS_AUTOBATTLE_PROMPT", (MSGButtonHandler)this.OnNSYS_AUTOBATTLE_PROMPT);
        this.MsgHandlerFns.Add("DSYS_DUNGEON_REENTRY", (MSGButtonHandler)this.OnDSYS_DUNGEON_REENTRY);
        this.MsgHandlerFns.Add("NSYS_BUILDUP_CASTLE", (MSGButtonHandler)this.OnNSYS_BUILDUP_CASTLE);
        this.MsgHandlerFns.Add("MSYS_COMMANDER_FULL", (MSGButtonHandler)this.OnMSYS_COMMANDER_FULL);
        // The four support slot IDs map to handlers that differ only in the value passed to
        // RequestOpenSupportSlot: USEGOLD2 0, USEJUSTICE 1, USESILVERCHECK 2 and USEGOLD 3.
        this.MsgHandlerFns.Add("NSYS_CMDRF_USEGOLD2", (MSGButtonHandler)this.OnMSYS_NSYS_CMDRF_USEGOLD_OR_CHECK);
        this.MsgHandlerFns.Add("NSYS_CMDRF_USEJUSTICE", (MSGButtonHandler)this.OnMSYS_NSYS_CMDRF_USEJUSTICE);
        this.MsgHandlerFns.Add("NSYS_CMDRF_USESILVERCHECK", (MSGButtonHandler)this.OnNSYS_CMDRF_USESILVERCHECK);
        this.MsgHandlerFns.Add("NSYS_CMDRF_USEGOLD", (MSGButtonHandler)this.OnNSYS_CMDRF_USEGOLD);

        this.MsgHandlerFns.Add("SYS_Recommand_Confirm", (MSGButtonHandler)this.OnSYS_Recommand_Confirm);
        this.MsgHandlerFns.Add("SYS_Recommand_Succeed", (MSGButtonHandler)this.OnSYS_SYS_Recommand_Succeed);

        this.MsgHandlerFns.Add("GASYS_BUILDGA_CONFIRM", (MSGButtonHandler)this.OnGASYS_BUILDGA_CONFIRM);
        // Build, mine, decompose and manufacture prompts all share one start handler. The job type
        // read from window.Param decides which input window it closes.
        this.MsgHandlerFns.Add("GASYS_BUILD_GACASTLE", (MSGButtonHandler)this.OnGASYS_JOB_GAGITBLD_START);
        this.MsgHandlerFns.Add("GASYS_MINE_GAMINE_FORSILVER", (MSGButtonHandler)this.OnGASYS_JOB_GAGITBLD_START);
        this.MsgHandlerFns.Add("GASYS_MINE_GAMINE_FORIRON", (MSGButtonHandler)this.OnGASYS_JOB_GAGITBLD_START);
        this.MsgHandlerFns.Add("GASYS_DECOMPOSE_GACRAFT", (MSGButtonHandler)this.OnGASYS_JOB_GAGITBLD_START);
        this.MsgHandlerFns.Add("GASYS_MANUFACTURE_GACRAFT", (MSGButtonHandler)this.OnGASYS_JOB_GAGITBLD_START);
        // Both cooldown skip prompts complete the job whose type is held in window.Param.
        this.MsgHandlerFns.Add("GASYS_INIT_COOLTIME_USINGGOLD", (MSGButtonHandler)this.OnGASYS_JOB_GAGITBLD_SKIP);
        this.MsgHandlerFns.Add("GASYS_INIT_COOLTIME_USINGGOLD_GACRAFT", (MSGButtonHandler)this.OnGASYS_JOB_GAGITBLD_SKIP);
        this.MsgHandlerFns.Add("GASYS_DECOMPOSE_CANCEL", (MSGButtonHandler)this.OnGASYS_JOB_GAGITBLD_CANCEL);
        this.MsgHandlerFns.Add("GASYS_MANUFACTURE_CANCEL", (MSGButtonHandler)this.OnGASYS_JOB_GAGITBLD_CANCEL);

        this.MsgHandlerFns.Add("SYS_Server_Mobile", (MSGButtonHandler)this.OnSYS_Server_Mobile);
        this.MsgHandlerFns.Add("EVESYS_CONTACT_FAILED", (MSGButtonHandler)this.OnEVESYS_CONTACT_FAILED);
        this.MsgHandlerFns.Add("SYS_GAME_LOGOUT", (MSGButtonHandler)this.OnSYS_GAME_LOGOUT);
        // The waiting-time and both recharge prompts request entry to the agit ID held in
        // window.Param.
        this.MsgHandlerFns.Add("GAWSYS_ATTACK_WAITING_TIME", (MSGButtonHandler)this.OnGAWSYS_ATTACK_WAITING_TIME);
        this.MsgHandlerFns.Add("GAWSYS_ATTACK_RECHARGE_02", (MSGButtonHandler)this.OnGAWSYS_ATTACK_WAITING_TIME);
        this.MsgHandlerFns.Add("GAWSYS_ATTACK_RECHARGE", (MSGButtonHandler)this.OnGAWSYS_ATTACK_WAITING_TIME);

        this.MsgHandlerFns.Add("SYS_PURCHASE_GOLD", (MSGButtonHandler)this.OnSYS_PURCHASE_GOLD);
        
        this.MsgHandlerFns.Add("GAWSYS_GA_OUT", (MSGButtonHandler)this.OnGAWSYS_GA_OUT);
        // Leaving when there is no pillage reuses the agit exit handler.
        this.MsgHandlerFns.Add("GAWSYS_NOPILLAGE_EXIT", (MSGButtonHandler)this.OnGAWSYS_GA_OUT);

        this.MsgHandlerFns.Add("NSYS_CMD_BIND", (MSGButtonHandler)this.OnNSYS_CMD_BIND);
        this.MsgHandlerFns.Add("NSYS_WARNING_NOCMD", (MSGButtonHandler)this.OnNSYS_WARNING_NOCMD);
        this.MsgHandlerFns.Add("GASYS_RANCH_BUTCHERY", (MSGButtonHandler)this.OnGASYS_RANCH_BUTCHERY);
        this.MsgHandlerFns.Add("GASYS_RANCH_BUTCHERY_SP", (MSGButtonHandler)this.OnGASYS_RANCH_BUTCHERY_SP);
        this.MsgHandlerFns.Add("GASYS_RANCH_EVOLUTION", (MSGButtonHandler)this.OnGASYS_RANCH_EVOLUTION);
        this.MsgHandlerFns.Add("GASYS_RANCH_CHANGE", (MSGButtonHandler)this.OnGASYS_RANCH_CHANGE);
        this.MsgHandlerFns.Add("GASYS_WEAVE_UPGRADE", (MSGButtonHandler)this.OnGASYS_WEAVE_UPGRADE);

        // Three use variants call the same RequestSpecialItemTOCmdUI. Nothing in the handler tells
        // them apart.
        this.MsgHandlerFns.Add("SBSYS_SB_USE", (MSGButtonHandler)this.OnSBSYS_SB_USE);
        this.MsgHandlerFns.Add("SBSYS_SB_USE_IN", (MSGButtonHandler)this.OnSBSYS_SB_USE);
        this.MsgHandlerFns.Add("SBSYS_SB_USE_RE", (MSGButtonHandler)this.OnSBSYS_SB_USE);
        this.MsgHandlerFns.Add("TRDSYS_REGISTRATION_SB_CMD", (MSGButtonHandler)this.OnTRDSYS_REGISTRATION_SB_CMD);
        this.MsgHandlerFns.Add("SBSYS_SB_EXPORT", (MSGButtonHandler)this.OnSBSYS_SB_EXPORT);
        this.MsgHandlerFns.Add("SBSYS_BEXCHANGE_EXPORT", (MSGButtonHandler)this.OnSBSYS_SB_EXPORT);

        this.MsgHandlerFns.Add("DUELSYS_COMPETE", (MSGButtonHandler)this.OnDUELSYS_COMPETE);
        this.MsgHandlerFns.Add("DUELSYS_COMPETE_GOLD", (MSGButtonHandler)this.OnDUELSYS_COMPETE);

        this.MsgHandlerFns.Add("GCSYS_NOTJOINED_GUILD", (MSGButtonHandler)this.OnGCSYS_NOTJOINED_GUILD);

        this.MsgHandlerFns.Add("NSYS_CRV_UPGRADE", (MSGButtonHandler)this.OnNSYS_CRV_UPGRADE);
        this.MsgHandlerFns.Add("NSYS_JEWEL_DECOMPOSITION_NM", (MSGButtonHandler)this.OnNSYS_JEWEL_DECOMPOSITION_NM);
        this.MsgHandlerFns.Add("NSYS_JEWEL_DECOMPOSITION_SP", (MSGButtonHandler)this.OnNSYS_JEWEL_DECOMPOSITION_SP);
        this.MsgHandlerFns.Add("NSYS_NO_BUYITEM_CHANCE", (MSGButtonHandler)this.OnNSYS_NO_BUYITEM_CHANCE);
        this.MsgHandlerFns.Add("NSYS_USEDGOLDONLY_PURCHASE", (MSGButtonHandler)this.OnNSYS_USEDGOLDONLY_PURCHASE);
        this.MsgHandlerFns.Add("NSYS_REINFORCE_TRANSCEND", (MSGButtonHandler)this.OnNSYS_REINFORCE_TRANSCEND);
        this.MsgHandlerFns.Add("NSYS_TRANSCEND_WARNING", (MSGButtonHandler)this.OnNSYS_TRANSCEND_WARNING);
        this.MsgHandlerFns.Add("NSYS_REVIVAL_WARNING", (MSGButtonHandler)this.OnNSYS_REVIVAL_WARNING);
        this.MsgHandlerFns.Add("NSYS_AWAKE_WARNING", (MSGButtonHandler)this.OnNSYS_AWAKE_WARNING);

        this.MsgHandlerFns.Add("SYS_CLOSED_SHARESERVER", (MSGButtonHandler)this.OnSYS_CLOSED_SHARESERVER);
        this.MsgHandlerFns.Add("NSYS_CHANGE_COUNTRY", (MSGButtonHandler)this.OnNSYS_NSYS_CHANGE_COUNTRY);

        this.MsgHandlerFns.Add("SYS_RECHARGE_JEWELORDER", (MSGButtonHandler)this.OnSYS_RECHARGE_JEWELORDER);

        this.MsgHandlerFns.Add("NSYS_INIT_ITEM_REINFORCE", (MSGButtonHandler)this.OnNSYS_INIT_ITEM_REINFORCE);    

        this.MsgHandlerFns.Add("SYS_ChaosMock_Battle", (MSGButtonHandler)this.On_SYS_ChaosMock_Battle);

        this.MsgHandlerFns.Add("SYS_CHANGE_CMD_SKILL", (MSGButtonHandler)this.On_SYS_CHANGE_CMD_SKILL);

        this.MsgHandlerFns.Add("SYS_Auto_Dun", (MSGButtonHandler)this.On_SYS_Auto_Dun);

        this.MsgHandlerFns.Add("NSYS_CONFIRM_SELLITEM_GROUP", (MSGButtonHandler)this.OnNSYS_CONFIRM_SELLITEM_GROUP);

        this.MsgHandlerFns.Add("NSYS_EVOLUTION_WARNING", (MSGButtonHandler)this.OnNSYS_EVOLUTION_WARNING);

        this.MsgHandlerFns.Add("NSYS_Chaos_AutoAttack", (MSGButtonHandler)this.OnNSYS_Chaos_AutoAttack);
    }


    /// <summary>
    /// Confirm returns to the title scene, and other clicks only close. The special handler for the
    /// same ID already reserved a SYSLogOutDouble timer when the message arrived.
    /// </summary>
    private void OnSYS_LogOut_Double(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm)
        {
            ResourceMgr.Instance.LoadLevelTitleScene();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary>
    /// Confirm quits the application. Cancel just closes and lets the next queued message show.
    /// </summary>
    private void OnSYS_SYS_Connect_CloseServer(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm)
        {
            Application.Quit();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary>
    /// Confirm disconnects the login link and calls the hosting page's unityClose through
    /// Application.ExternalCall. Every click then clears the flag, drains the queue and loads the
    /// title scene, in that order. The game connection was already dropped by the special handler
    /// for this ID when the message arrived.
    /// </summary>
    private void OnSYS_LogIn_DoubleOut(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm)
        {
            CSLoginConnector.Instance.Disconnect();
            // 여따가 웹에서면 브라우저 닫고.
            Application.ExternalCall("unityClose", "The game says hello!");
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();

        ResourceMgr.Instance.LoadLevelTitleScene();
    }

    /// <summary>
    /// Core dispatcher. It reads MSGS_TYPE from the CSV and routes the message: types 3, 6, 7 and 8
    /// go to chat, 4 to chat plus a text board, other non-negative types to a dialog, and negative
    /// types to a NoMsg chat line. The special handler runs exactly once on each path. On the
    /// immediate dialog path it runs before display; on every other path it runs after routing.
    /// </summary>
    private void OnMsg(string MSGS_ID, long cmdid, object[] windParam, List<long> xxxlist) {
        // Mobage builds swap the two shortage IDs for their 2 variants before the lookup. The CSV
        // row, the window key and the handler lookup therefore all use the renamed ID.
        if(GlobalConfig.Instance.IsMobage) {
            if(MSGS_ID == "NSYS_NOMONEY_CASH")
                MSGS_ID = "NSYS_NOMONEY_CASH2";
            else if(MSGS_ID == "NSYS_NOMONEY_GOLD")
                MSGS_ID = "NSYS_NOMONEY_GOLD2";
        }

        long MSGS_TYPE = CSVDataParser.Instance.GetCSVIntData("MsgSystem", "MSGS_TYPE", MSGS_ID);

        // Example: a type 3 message whose xxxlist[0] player is not cached is reserved and printed
        // later by CheckReservedSysMessage. Types 6 and 8 skip that wait, and type 7 prints to the
        // guild channel.
        if (MSGS_TYPE == 3 || MSGS_TYPE == 6 || MSGS_TYPE == 7 || MSGS_TYPE == 8)
        {
            // 채팅 메세지... 유저의 ID 값이 들어오면... 유저 정보 요청하고 캐쉬 챙기기.
            CheckSysMessageOnClient(MSGS_ID, xxxlist, MSGS_TYPE);  // 채팅 메세지로.
        }
        else if (MSGS_TYPE == 4)
        {
            // 박스에 메세지 띄우는거.
            CheckTextBoxMessageOnClient(MSGS_ID, xxxlist, (long)GUIStateKeyValueName.KeyValueNameSTR, cmdid);
        }
        else if (MSGS_TYPE >= 0)
        {
            // A dialog is shown at once only when none is open and the system is enabled. The
            // special handler runs first, and the early return keeps it from running a second time
            // at the bottom.
            if (!IsMSGDialogOpend && IsMsgSystemEnable)
            {
                CheckSpecialMSGHandler(MSGS_ID, cmdid, xxxlist);
                ShowMsgSystem(MSGS_ID, cmdid, windParam, xxxlist);
                return;
            }
            else
            {
                // Otherwise the message waits in the queue. If no dialog is open, the wait can
                // only be because IsMsgSystemEnable is false, and CheckMsgSystemQueue then just
                // logs without showing anything.
                this.MsgQueue.EnQueue(MSGS_ID, cmdid, windParam, xxxlist);
                if (!this.IsMSGDialogOpend)
                    this.CheckMsgSystemQueue();
            }
        }
        else
        {
            // 메세지 타입 오류..
            CSChatManager.Instance.Update_Chat(ChatType.SYSTEM, ChatChannel.DEFAULT, "NoMsg " + MSGS_ID, default(AccountUserGrade));
        }
        // Every path except the immediate dialog reaches this call, so chat, text board, queued
        // and unknown-type messages trigger their special handler when they arrive. A queued
        // dialog that CheckMsgSystemQueue shows later does not trigger it again.
        CheckSpecialMSGHandler(MSGS_ID, cmdid, xxxlist);
    }

    /// <summary>
    /// Entry with no command ID and no window parameters. CSParam.GetValueList turns the loose
    /// arguments into the long list used to fill string placeholders.
    /// </summary>
    public void OnMsg(string MSGS_ID, params object[] arg)
    {
        List<long> xxxlist = new List<long>();
        CSParam.GetValueList(ref xxxlist, arg);
        this.OnMsg(MSGS_ID, 0L, null, xxxlist);
    }
    #region 문자열 대체 파라미터 지원
    // String KEY Value 로 %s 에 들어가는걸 조정해줌.
    public void OnMsgWithString(string MSGS_ID, params string[] strArgs)
    {
        // Builds the final text from string arguments, then routes through the normal OnMsg with
        // an empty list. If the ID has no string in the table, strKR is null and nothing is shown,
        // queued or handled.
        string strName = CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_STRING", MSGS_ID);
        string strKR = LanvoTra.StringManager.Instance.GetString_KR(strName);
        if(strKR != null)
        {
            List<string> xxxlist = new List<string>(strArgs);
            ScriptNameType nType;
            // The out type is discarded; only the finished text is kept, for UpdateMSGContents to
            // pick up during the OnMsg call below.
            _pendingStringParamText = LanvoTra.StringManager.Instance.MakeStringWithStrParam(strKR, xxxlist, 0L, 0L, out nType);
            this.OnMsg(MSGS_ID);
            // Cleared right after the call, so no later message can reuse this text.
            _pendingStringParamText = null;
        }
    }
    #endregion

    /// <summary>
    /// Same as OnMsg but carries cmdid. ShowMsgSystem hands cmdid to the window and to MakeString
    /// as the KeyValueNameSTR key value.
    /// </summary>
    public void OnMsgSetCmd(string MSGS_ID, long cmdid, params object[] arg)
    {
        List<long> xxxlist = new List<long>();
        CSParam.GetValueList(ref xxxlist, arg);
        this.OnMsg(MSGS_ID, cmdid, null, xxxlist);
    }

    /// <summary>
    /// paramCount and the arguments go to CSParam.GetValueArrayAndList, which fills both windParam
    /// and the list. windParam ends up in window.Param for the click handler, and the list fills
    /// the text placeholders.
    /// </summary>
    public void OnMsgSetKeyvalue(string MSGS_ID, long cmdid, int paramCount, params object[] arg) {
        List<long> xxxlist = new List<long>();
        object[] windParam = null;
        CSParam.GetValueArrayAndList(out windParam, ref xxxlist, paramCount, arg);

        this.OnMsg(MSGS_ID, cmdid, windParam, xxxlist);
    }

    /// <summary>
    /// Puts a server message straight into MsgQueue. It skips type routing and special handlers and
    /// does not drain the queue, so the message waits until some later CheckMsgSystemQueue call.
    /// </summary>
    private void AddMsgFromServer(string msgs_id, long cmdID, params object[] arg) {
        List<long> xxxlist = new List<long>();
        CSParam.GetValueList(ref xxxlist, arg);
        this.MsgQueue.EnQueue(msgs_id, cmdID, null, xxxlist);
    }

    /// <summary>
    /// Entry for numeric IDs from the server. The number is converted to its string ID through the
    /// CSV. Unknown numbers are logged in debug builds and otherwise dropped.
    /// </summary>
    public void OnMsgFromServer(long MSGS_ID, long cmdid, params object[] arg)
    {
        string MSGS_IDString = CSVDataParser.Instance.GetMSGS_ID(MSGS_ID);
        if (MSGS_IDString != null)
        {
            // Numeric ID 834, arriving while SCN_Title_Extra is the loaded scene or a level is
            // loading, is queued as a dialog message instead of being handled. That message then
            // never reaches the GlobalVar branch below.
            if(MSGS_ID == 834) // MSGS_ID: 'USERLOG_GaRoulette_GetLog' 이었을 때.
            {                               
                if(Application.loadedLevelName.Equals("SCN_Title_Extra") || Application.isLoadingLevel)
                {
                    this.AddMsgFromServer(MSGS_IDString, cmdid, arg);
                    return;
                }                    
            }

            // The roulette log does not go through OnMsg here. Its three values are stored in
            // GlobalVar, and no dialog, chat line or special handler follows from this path. If
            // CSParam.GetValue returns false, the stored values are left unchanged.
            if(MSGS_IDString == "USERLOG_GaRoulette_GetLog") {
                long agitID, resType, resValue;
                if(CSParam.GetValue(out agitID, out resType, out resValue, arg)) {
                    GlobalVar.Instance.UpdateMyVarOne(15014L, agitID);
                    GlobalVar.Instance.UpdateMyVarOne(15015L, resType);
                    GlobalVar.Instance.UpdateMyVarOne(15016L, resValue);
                }
            }
            else
                this.OnMsgSetCmd(MSGS_IDString, cmdid, arg);
        }
        else
            if (CSUtils.IsDebug()) Debug.Log("2 OnMsgFromServer MSGS_ID 가 없음. " + MSGS_ID);
    }

    /// <summary>
    /// For windows opened outside ShowMsgSystem. While the flag is set, OnMsg queues other dialogs
    /// until SetMSGDialogClosed is called.
    /// </summary>
    public void SetMSGDialogOpened()
    {
        this.IsMSGDialogOpend = true;
    }

    /// <summary>
    /// Counterpart of SetMSGDialogOpened. Closing also shows the next queued message, if there is
    /// one and the system is enabled.
    /// </summary>
    public void SetMSGDialogClosed()
    {
        this.IsMSGDialogOpend = false;
        
        // 메세지큐에 메세지가 있으면 호출해줌
        this.CheckMsgSystemQueue();
    }

    /// <summary>
    /// 채팅 메세지에 메세지를 출력함.
    /// </summary>
    private void ProcessSysMessageOnClient(string MSGS_ID, List<long> xxxlist)
    {
        // Final rendering step for chat messages, used both directly and for reserved messages.
        // Types 1, 2 and 5 return at once. Of the remaining types only 7 and 3, 4, 6, 8 print, so
        // any other type builds its string and then prints nothing.
        long MSGS_TYPE = CSVDataParser.Instance.GetCSVIntData("MsgSystem", "MSGS_TYPE", MSGS_ID);
        if(MSGS_TYPE == 1 || MSGS_TYPE == 2 || MSGS_TYPE == 5)
        {
            return;
        }

        string strName = CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_STRING", MSGS_ID);
        string strKR = LanvoTra.StringManager.Instance.GetString_KR(strName);
        if (strKR != null) {
            ScriptNameType nType;
            // Fills placeholders from xxxlist with no key name and no key value, unlike the dialog
            // and text board paths, which pass one.
            string msg = LanvoTra.StringManager.Instance.MakeString(strKR, xxxlist, 0, 0, out nType);
            if (MSGS_TYPE == 7)
            {
                CSChatManager.Instance.Update_Chat(ChatType.GUILD, ChatChannel.DEFAULT, msg, default(AccountUserGrade));
            }
            else if(MSGS_TYPE == 3 || MSGS_TYPE == 4 || MSGS_TYPE == 6 || MSGS_TYPE == 8)
            {
                // The two user-lookup failures go to the whisper channel and chat restraint goes
                // to the SPECIAL type. All other listed types go to SYSTEM on the default channel.
                if(MSGS_ID == "CHATLOG_NoExist_User" || MSGS_ID == "CHATLOG_NoConnect_User") // 모바일에서 귓속말했는데 로그오프 해있을때.
                    CSChatManager.Instance.Update_Chat(ChatType.NORMAL, ChatChannel.WHISPER, msg, default(AccountUserGrade));
                else if(MSGS_ID == "USERLOG_Chatting_Restraint")
                    CSChatManager.Instance.Update_Chat(ChatType.SPECIAL, ChatChannel.DEFAULT, msg, default(AccountUserGrade));
                else
                    CSChatManager.Instance.Update_Chat(ChatType.SYSTEM, ChatChannel.DEFAULT, msg, default(AccountUserGrade));
            }
        }
    }

    /// <summary>
    /// 클라이언트에서만 필요한 메세지... 유저 정보가 도착할 때까지 예약해둠.
    /// </summary>
    private void ReserveSysMessageOnClient(string MSGS_ID, List<long> xxxlist, long AIDPar1, long AIDPar2)
    {
        // Parks a chat message until user info arrives. This method sends no request; the callers
        // pair it with CSGameConnector.RequestUserInfo.
        if (CSUtils.IsDebug()) Debug.Log("ReserveSysMessageOnClient ");
        MsgReserveInfo item = new MsgReserveInfo();
        item.AIDPar1 = AIDPar1;
        item.AIDPar2 = AIDPar2;
        item.MSGS_ID = MSGS_ID;
        // Keeps the caller's list object. CheckReservedSysMessage reads its first one or two
        // entries as the player IDs to check.
        item.xxxList = xxxlist;
        this.m_MsgReserveInfoList.Add(item);

    }

    // 예약된 메세지가 있다면, 체크한다.
    public void CheckReservedSysMessage(long AID)
    {
        // Called when user info arrives. The AID argument is only logged; readiness is judged from
        // each entry's own IDs. The break after RemoveAt means at most one message is processed
        // per call, and it also keeps the cached nMax from running past the shortened list.
        // Example: with two ready reservations, two calls are needed to print both.
        for (int i = 0, nMax = this.m_MsgReserveInfoList.Count; i < nMax; i++) {
            MsgReserveInfo item = this.m_MsgReserveInfoList[i];
            // An AIDPar2 of 0 marks a one-player entry. An entry reserved from USERLOG_PVPWin
            // whose second ID is 0 is therefore also checked as one-player.
            if (item.AIDPar2 == 0L) {
                // 1명 유저의 정보만 필요할때
                if (CSUsersInfo.Instance.IsHavingUserInfo(item.xxxList[0])) {
                    if (CSUtils.IsDebug()) Debug.Log("1 예약된 메세지 처리. " + CSUsersInfo.Instance.GetPlayerName("USER_NAME", item.xxxList[0]));
                    this.ProcessSysMessageOnClient(item.MSGS_ID, item.xxxList);
                    this.m_MsgReserveInfoList.RemoveAt(i);
                    break;
                }
                else {
                    if (CSUtils.IsDebug()) Debug.Log("서버에서 업데이트 온 AID " + AID + " " + item.xxxList[0]);
                }
            }
            else {
                // Two-player entries need both xxxList[0] and xxxList[1] cached. An entry that is
                // not ready stays in the list, and the loop moves on to the next one.
                if (CSUtils.IsDebug()) Debug.Log("2 예약된 메세지 처리 " + CSUsersInfo.Instance.GetPlayerName("USER_NAME", item.xxxList[0]));
                // 2명 유저의 정보가 필요할때
                if (CSUsersInfo.Instance.IsHavingUserInfo(item.xxxList[0]) && CSUsersInfo.Instance.IsHavingUserInfo(item.xxxList[1])) {
                    if (CSUtils.IsDebug()) Debug.Log("3 예약된 메세지 처리 " + CSUsersInfo.Instance.GetPlayerName("USER_NAME", item.xxxList[0]));
                    this.ProcessSysMessageOnClient(item.MSGS_ID, item.xxxList);
                    this.m_MsgReserveInfoList.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Pending chat messages, oldest first, because new ones are appended and the scan starts at
    /// index 0. Each is removed once it is processed.
    /// </summary>
    private List<MsgReserveInfo> m_MsgReserveInfoList= new List<MsgReserveInfo>();

    /// <summary>
    /// 채팅창에 표시, 박스 표시...
    /// </summary>
    private void CheckTextBoxMessageOnClient(string MSGS_ID, List<long> xxxlist, long KeyVarName, long KeyValue)
    {
        string msg = "Nothing Msg ";
        // The MSGS_SE column supplies the text board sound here, just as it supplies the dialog
        // sound in ShowMsgSystem.
        string shippath = CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_SE", MSGS_ID);
        string strName = CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_STRING", MSGS_ID);

        string strKR = LanvoTra.StringManager.Instance.GetString_KR(strName);

        // From OnMsg this runs for type 4, which falls to the SYSTEM chat type below.
        long type = CSVDataParser.Instance.GetCSVIntData("MsgSystem", "MSGS_TYPE", MSGS_ID);

        string msgWOS = null;
        if (strKR != null) {
            ScriptNameType nType;
            msg = LanvoTra.StringManager.Instance.MakeString(strKR, xxxlist, KeyVarName, KeyValue, out nType);
            // msgWOS is the same text passed through GetDeleteString with brace delimiters. It
            // feeds the text board and the one notice ID below.
            msgWOS = LanvoTra.StringManager.Instance.GetDeleteString('{', '}', msg);
            ChatType chattype = ChatType.SYSTEM;
            if (type == 3 || type == 6)
                chattype = ChatType.DEFAULT;
            else if (type == 7)
                chattype = ChatType.GUILD;

            // Only this notice posts the brace-processed text to chat; every other ID posts the
            // full text.
            if (MSGS_ID == "CWARSYS_GETITEM_NOTICE") {
                CSChatManager.Instance.Update_Chat(chattype, ChatChannel.DEFAULT, msgWOS, default(AccountUserGrade));
            }
            else {
                CSChatManager.Instance.Update_Chat(chattype, ChatChannel.DEFAULT, msg, default(AccountUserGrade));
            }
        }



        // The floating board is drawn from msgWOS whether or not the chat step ran.
        CSTextBoard textboard = CSTextBoardManager.Instance.GetTextBoard(TextBoardType.NormalDesc);
        if (textboard != null) {
            #region 메시지 자동 줄바꿈
            // 특수 상태이면서, 메시지의 전체 길이가 16글자를 넘어가면 중간에 줄바꿈 시켜준다.
            if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.DEMONKEY && msgWOS != null && msgWOS.Length > 16) {
                // Under the DEMONKEY special state, text longer than 16 characters gets one line
                // break, placed after the first word whose end passes position 10.
                int insert_pos = 0; // 줄바꿈 넣어줄 자리.

                // 우선 공백 기준으로 한 단어씩 위치를 파악해 보자.
                string[] strContents = msgWOS.Split(' ');
                // 10글자씩 묶이는 단어가 몇번째 단어인지..

                int loop = 0;
                // accumul_len holds the index just past the current word, counting one separator
                // after each word.
                int accumul_len = 0; // 단어들 길이 누적을 위한 값, 공백 한칸은 더해줘야 한다.
                // Example: "Alpha Bravo Charlie Delta" has 25 characters. Alpha ends at 5, the
                // separator makes 6, and Bravo ends at 11, which is over 10, so insert_pos is 11,
                // the space after Bravo. A break position is always found, because the last word
                // ends at the full length, which is over 16.
                while (loop < strContents.Length) {
                    accumul_len += strContents[loop].Length;
                    if (accumul_len > 10) {
                        insert_pos = accumul_len;
                        break;
                    }

                    ++loop;
                    ++accumul_len;
                }

                // 해당 위치에 줄바꿈 시켜줌, 2줄에서 시작하는 단어에 " " 이 붙으므로 제거해 준다.
                msgWOS = msgWOS.Insert(insert_pos, "\n");
                // The insert lands before the space and gives a newline followed by " Charlie";
                // this replace removes that leading space.
                msgWOS = msgWOS.Replace("\n ", "\n");
            }
            #endregion

            // Every message on this path uses the same duration, color and size values.
            textboard.MakeTextBoard(msgWOS, 3.0f, CSColors.TextBoarSystemColor, shippath, 6.5f, 0);


        }



    }

    /// <summary> 
    /// 문자열을 분석해서 출력 내용을 만듬.. 현재 단순 LOCAL  STR 가 있는 내용만 리턴해줌.
    /// </summary>
    private void CheckSysMessageOnClient(string MSGS_ID, List<long> xxxlist, long MSGS_TYPE)
    {
        // Chat routing step. USERLOG_PVPWin needs both players cached; with a null list or fewer
        // than two IDs it shows nothing at all.
        if(MSGS_ID == "USERLOG_PVPWin") { // 두 유저의 정보가 필요함.
            if( xxxlist != null && xxxlist.Count > 1) {
                if (CSUsersInfo.Instance.IsHavingUserInfo(xxxlist[0]) 
                    && CSUsersInfo.Instance.IsHavingUserInfo(xxxlist[1])
                  ) {
                    ProcessSysMessageOnClient(MSGS_ID, xxxlist);
                    return;
                }

                // Requests only the players that are missing, then reserves the message with both
                // IDs so CheckReservedSysMessage waits for both.
                if (!CSUsersInfo.Instance.IsHavingUserInfo(xxxlist[0])) CSGameConnector.Instance.RequestUserInfo(xxxlist[0]);
                if(!CSUsersInfo.Instance.IsHavingUserInfo(xxxlist[1])) CSGameConnector.Instance.RequestUserInfo(xxxlist[1]);            
                ReserveSysMessageOnClient(MSGS_ID, xxxlist, xxxlist[0], xxxlist[1]);
            }
            return;
        }
        // 채팅창에 뜨는 메세지.. 아이디가 파라메터 목록에 있어서.. 캐쉬가 없을시 정보 요청해줌.....
        switch (MSGS_TYPE)
        {
            // Types 6 and 8 print right away without checking user info.
            case 6:
            case 8:
                break;
            default :
                // USER LOG 인지 확인해서 처리해줌. 콘솔과 채팅창으로 인해 문제가 생김.
                if (xxxlist != null && xxxlist.Count > 0 && !CSUsersInfo.Instance.IsHavingUserInfo(xxxlist[0]))
                {
                    // Other types wait only when xxxlist[0] is not cached; a null or empty list
                    // prints at once. The reservation is stored before the request is sent.
                    ReserveSysMessageOnClient(MSGS_ID, xxxlist, xxxlist[0], 0L);
                    CSGameConnector.Instance.RequestUserInfo(xxxlist[0]);
                    return;
                }                
                break;
        }
        ProcessSysMessageOnClient(MSGS_ID, xxxlist);
    }
    #region 현재 출력 중이거나 출력 예정인 시스템 메세지 MSGS_KEY를 리턴
    /// <summary>
    /// ID of the last dialog ShowMsgSystem started to show. It is set even when the prefab later
    /// fails to load.
    /// </summary>
    private string _laststr_MSGS_ID;
    public string LastStr_MSGS_ID
    {
        get { return this._laststr_MSGS_ID;}
    }

    /// <summary>
    /// IDs whose type 1 dialogs also lower all GUI depths on PC. On mobile, every type 1 dialog
    /// does so.
    /// </summary>
    private List<string> _exitMsgIDList = new List<string>();
    /// <summary>
    /// Called once from Instance. It appends without clearing; a duplicate entry would still only
    /// matter to Contains.
    /// </summary>
    public void InitExitMsgIDList()
    {
        this._exitMsgIDList.Add("SYS_Connect_CloseServer");
        this._exitMsgIDList.Add("SYS_LogOut_Banishment");
        this._exitMsgIDList.Add("SYS_LogOut_Double");
        this._exitMsgIDList.Add("SYS_Notice_GameRestart");
        this._exitMsgIDList.Add("SYS_Login_Disconnect");
        this._exitMsgIDList.Add("SYS_Notice_GameRestart2");
        this._exitMsgIDList.Add("SYS_LogOut_Disconnect");
    }

    #endregion
    #region SystemMessage Display
    /// <summary>
    /// Builds or reuses the dialog window for MSGS_ID, fills its text and parameters, sets
    /// IsMSGDialogOpend and attaches the sound. It does not check whether a dialog is already open;
    /// the callers make that check.
    /// </summary>
    private void ShowMsgSystem(string MSGS_ID, long cmdid, object[] winParam, List<long> xxxlist)
    {
        this._laststr_MSGS_ID = MSGS_ID;
        long msgType = CSVDataParser.Instance.GetCSVIntData("MsgSystem", "MSGS_TYPE", MSGS_ID);
        if (msgType == 1) 
        {
            // confrim 팝업인 경우는 우선 UI들 뎁스를 가장 낮게 만들자
            if(GlobalConfig.Instance.IsMobile())
                GUIManager.Instance.AllGUIFormDepthLow();
            else // PC 에서는 
            {
                if(this._exitMsgIDList.Contains(MSGS_ID))
                {
                    GUIManager.Instance.AllGUIFormDepthLow();
                }
            }
        }

        // MSGS_PREFAB gives the resource path. A null path means the ID has no dialog, and only a
        // debug log follows.
        string strObjectPath = CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_PREFAB", MSGS_ID);

        // Tutorial 메시지는 모바일에서는 Tutorial 폴더 아래에 별도로 배치된 경로를 따른다.
        if (GlobalConfig.Instance.IsMobile() && strObjectPath != null) {
            // 예고 베팅 Tutorial
            if (strObjectPath.Contains("5461_WIN_TutorialScenario")) strObjectPath = "Prefabs/GUIMobile/CompulsoryGUI/TutorialUI/5461_WIN_TutorialScenario";
            // 책사추천 Tutorial
            else if (strObjectPath.Contains("5460_WIN_Tutorial")) strObjectPath = "Prefabs/GUIMobile/CompulsoryGUI/TutorialUI/5460_WIN_Tutorial";
        }

        if (strObjectPath != null)
        {
            GUIManager.Instance.DeHighLightControlFromAllControl();
            // The window key is the path with the ID appended, so each ID gets its own window.
            // DeleteMsgUI rebuilds the key from the same two parts.
            string key = strObjectPath + MSGS_ID;
            BitWindow window = GUIManager.Instance.FindGUIWindow(key);
            // A missing window is instantiated. An existing one is refreshed in place through
            // UpdateContents with the new cmdid.
            if (window == null)
            {
                GameObject prefab;

                // Tutorial prefabs load through ResourceMgr.Load; all others load through
                // NoLoadBundle.
                if (key.Contains("5461_WIN_TutorialScenario") || key.Contains("5460_WIN_Tutorial"))
                    prefab = (GameObject)ResourceMgr.Instance.Load(strObjectPath, typeof(GameObject));
                else
                    prefab = (GameObject)ResourceMgr.Instance.NoLoadBundle(strObjectPath, typeof(GameObject));
                // A load failure returns before IsMSGDialogOpend is set. The message is then
                // dropped, and the queue is not drained here.
                if (prefab == null) {
                    if (CSUtils.IsDebug())
                        Debug.Log("CriticalError loadprefab is null " + strObjectPath);
                    return;
                }

                GameObject generatedObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
                if (generatedObject == null && CSUtils.IsDebug())
                    Debug.Log("CriticalError Instantiate is null " + strObjectPath);

                // Registers the new object under key, with cmdid as the KeyValueNameSTR value.
                window = GUIManager.Instance.AddGUIObject(key, generatedObject, (long)GUIStateKeyValueName.KeyValueNameSTR, cmdid);
            }
            else
                GUIManager.Instance.UpdateContents(window, (long)GUIStateKeyValueName.KeyValueNameSTR, cmdid);

            if (window == null)
                return;

            GameObject dialogobj = GUIManager.Instance.GetRootGameObject(window);          

            // 튜토리얼이라면... ArrowBtn 정리.
            if (key.Contains("5461_WIN_TutorialScenario") || key.Contains("5460_WIN_Tutorial"))
            {                
                CSSceneController.Instance.ClearArrowBtns();
                GUIManager.Instance.SleepHighLightControl();
                GUIManager.Instance.ClearQuestDialog();
                // DeleteCurTutorialMsgUI later deletes the tutorial by this name. Each tutorial
                // dialog overwrites it.
                this._laststr_Tutorial = dialogobj.name; // 내용이 보이진 않지만 아예 지우는 값 관리..
                if (CSUtils.IsDebug()) Debug.Log(" Call SleepHighLightControl " + key);
            }
            // The flag is set before the text update, and its setter also clears the arrow buttons
            // again.
            IsMSGDialogOpend = true;
            UpdateMSGContents(window, MSGS_ID, cmdid, xxxlist);
            // MsgSystemID and winParam stay on the window. Click handlers read winParam back with
            // window.Param.GetValue in the order the caller packed it.
            window.Param.MsgSystemID = MSGS_ID;
            window.Param.Set(winParam);

            string shippath = CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_SE", MSGS_ID);
            // Any existing audio source is removed first, so a reused window does not keep the
            // previous message's sound. "-" in MSGS_SE means no sound.
            CSSoundController.Instance.DeleteAudioSource(dialogobj, 0.0f);
            if (shippath.Equals("-") == false) {               
                CSSoundController.Instance.AddAudioSource(dialogobj, shippath, false);
            }

        }
        else
        {
            if (CSUtils.IsDebug()) Debug.Log(" 없는 시스템 메세지 아이디를 호출 했음. : " + MSGS_ID);

        }
    }

    private string _laststr_Tutorial;
    
    /// <summary>
    /// 창을 갱신할때는 항상 이 함수를 호출해줌.
    /// </summary>
    private string UpdateMSGContents(BitWindow window, string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // Picks the label by window name and renders the text. The checks run in order and the
        // first name that matches wins; a window that matches none keeps the 140_LBL_Message
        // lookup made first.
        GUIManager.Instance.SetDepthLowResultWindow();

        BitLabel label = window.GetControlByType<BitLabel>("140_LBL_Message");
        if (window.name.Contains("WIN_ConfirmNormal"))
        {
            label = window.GetControlByType<BitLabel>("140_LBL_Message");
        }
        else if (window.name.Contains("WIN_ConfirmDont"))
        {
            label = window.GetControlByType<BitLabel>("142_LBL_Message");
        }
        else if (window.name.Contains("WIN_SelectCaution"))
        {
            label = window.GetControlByType<BitLabel>("161_LBL_Message");


            // 던전 입장 
            if (MSGS_ID == "DSYS_DUNGEON_REENTRY" || MSGS_ID == "GWARSYS_REENTRY_WARNING") {
                // For the two reentry prompts, Select stays disabled while downloads are
                // incomplete. Nothing in this method enables it again.
                if (!ResourceMgr.Instance.IsAllDataDownLoaded()) {
                    window.SetEnableControl<BitButton>("161_BTN_Select", false);
                }
            }



        }
        else if (window.name.Contains("WIN_ConfirmCaution"))
        {
            label = window.GetControlByType<BitLabel>("141_LBL_Message");
        }
        else if (window.name.Contains("WIN_SelectNormal"))
        {
            label = window.GetControlByType<BitLabel>("160_LBL_Message");
        }
        else if (window.name.Contains("5132_WIN_GoldUse")) // 금화 사용 메세지.
        {
            if (CSUtils.IsDebug()) Debug.Log("금화 사용 메세지 나온다. ");
            label = window.GetControlByType<BitLabel>("5132_LBL_GoldUseCoolTime");
        }
        else if (window.name.Contains("5460_WIN_Tutorial"))
        {
            if (CSUtils.IsDebug()) Debug.Log("튜토리얼 메세지. ");
            label = window.GetControlByType<BitLabel>("5460_LBL_TutorialSpeech");
        }
        else if (window.name.Contains("5461_WIN_TutorialScenario"))
        {
            label = window.GetControlByType<BitLabel>("5460_LBL_TutorialSpeech");
        }

        string strName = CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_STRING", MSGS_ID);
        string strKR = LanvoTra.StringManager.Instance.GetString_KR(strName);
        if (label != null && strKR != null) {
            // Text from OnMsgWithString replaces template rendering when it is present.
            if(_pendingStringParamText != null)
                label.Text = _pendingStringParamText;
            else {
                ScriptNameType nType;
                // Placeholders are filled from xxxlist, with cmdid as the KeyValueNameSTR key
                // value.
                label.Text = LanvoTra.StringManager.Instance.MakeString(strKR, xxxlist, (long)GUIStateKeyValueName.KeyValueNameSTR, cmdid, out nType);
            }

            // Returns the rendered text, or an empty string when no label or string was found.
            // ShowMsgSystem ignores the return value.
            return label.Text; // 갱신된 내용을 리턴해줌.
        }

        return string.Empty;
    }
    #endregion
    #region 메세지 시스템 관련 오브젝트들 생성 및 초기화 관련

    /// <summary>
    /// When false, dialog messages only pile up in MsgQueue. Chat and text board messages are not
    /// affected.
    /// </summary>
    private bool _isMsgSystemEnable = true;

    public bool IsMsgSystemEnable {
        get { return this._isMsgSystemEnable; }
        set { this._isMsgSystemEnable = value; }
    }

    /// <summary>
    /// 현재 튜토리얼 메세지 차단하기.
    /// </summary>
    public void DeleteCurTutorialMsgUI()
    {
        // Deletes by the name ShowMsgSystem saved for the last tutorial, then clears the flag and
        // drains the queue the way a click handler does.
        GUIManager.Instance.DeleteGUIObject(_laststr_Tutorial, 0f);
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary>
    /// MsgSystem 의 objectPath 와 MSGS_ID 가 들어간 object를 삭제 시켜준다.
    /// </summary>
    public void DeleteMsgUI(string MSGS_ID)
    {        
        // Rebuilds the window key from MSGS_PREFAB plus the ID. Nothing happens unless that window
        // exists and the ID has a click handler. The handler runs with Cancel before the window is
        // deleted, and the flag is cleared and the queue drained afterwards.
        string strObjectPath = CSVDataParser.Instance.GetCSVData("MsgSystem", "MSGS_PREFAB", MSGS_ID) + MSGS_ID;
        BitWindow window = GUIManager.Instance.FindGUIWindow(strObjectPath);
        if (window != null && this.MsgHandlerFns.Contains(MSGS_ID))
        {
            ((MSGButtonHandler)MsgHandlerFns[MSGS_ID])(MSGS_ID, MSGButtonClickType.Cancel, window);
            GUIManager.Instance.DeleteGUIObject(window, 0.0f);
            this.IsMSGDialogOpend = false;
            this.CheckMsgSystemQueue();
        }
    }

    #endregion

    /// <summary>
    /// Entry point for dialog buttons. A null ID only deletes the window and leaves
    /// IsMSGDialogOpend untouched. A registered handler runs while the window still exists, which
    /// matters because many handlers read window.Param; clearing the flag and draining the queue is
    /// then up to the handler.
    /// </summary>
    public void MsgUIButtonClicked(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (MSGS_ID == null)
        {
            GUIManager.Instance.DeleteGUIObject(window, 0.0f);
            return;
        }

        if (this.MsgHandlerFns.Contains(MSGS_ID))
        {
            ((MSGButtonHandler)this.MsgHandlerFns[MSGS_ID])(MSGS_ID, clickedType, window);
            GUIManager.Instance.DeleteGUIObject(window, 0.0f);
            return;
        }

        // 처리되지 않은 메세지박스는 다음번 메세지박스를 띄울 수 있게 닫아준다
        GUIManager.Instance.DeleteGUIObject(window, 0.0f);
        // Unregistered IDs get the same close-and-drain the handlers do, so the queue keeps
        // moving.
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary>
    /// Shows at most one queued message. It does not look at IsMSGDialogOpend, so callers clear it
    /// first. It returns true whenever the queue was non-empty, even if nothing was shown because
    /// the system is disabled or DeQueue returned null.
    /// </summary>
    public bool CheckMsgSystemQueue()
    {
        if (!this.MsgQueue.IsEmpty())
        {
            if (this.IsMsgSystemEnable)
            {
                MsgSystemQueue.MSG_UNIT unit = this.MsgQueue.DeQueue();
                if (unit != null)
                    ShowMsgSystem(unit.MSGS_ID, unit.cmdid, unit.winParam, unit.xxxlist);
            }
            else
            {
                if(CSUtils.IsDebug()) Debug.Log("메세지 시스템이 disable 된 상태임.  ");
            }
            return true;
        }
        return false;
    }

    #region MSGButtonHandler 구현
    private void OnNSYS_GetRight_GainLevelQuest_Done(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        // Refreshes the achievement compensation UI on any click, including Cancel.
        GUIManager.Instance.Update_WIN_AchieveCompenUI();
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }
    private void OnNSYS_GetRight_GainLevelQuest(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (CSUtils.IsDebug()) Debug.Log("[APQ-UNLOCK] dialog clicked type=" + clickedType);
        // Accepts Confirm or Select, so every click except Cancel sends the unlock request.
        if (clickedType == MSGButtonClickType.Confirm || (int)clickedType == 0)
        {
            Debug.LogError("[APQ-UNLOCK] send ReqAchievePageUnlock to server");
            CSGameConnector.Instance.ReqAchievePageUnlock();
        }
        else
        {
            Debug.LogError("[APQ-UNLOCK] cancelled");
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSYS_LogIn_DoubleIn(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        // Select forces the earlier session off. Any other click disconnects the login link and,
        // outside the web player, also quits.
        if((int)clickedType == 0) {
            // 기존 접속을 끊기 위해 (서버에 기존 접속의 로그자를 요청해서 강제접속을 요청하게 되 있음)
            CSPlayer.Instance.ForceDisconnectButton_Clicked();
        }
        else
        {
            CSLoginConnector.Instance.Disconnect();
            if (!GlobalConfig.IsWebPlayer())
            {
                Application.Quit();                
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }    

    private void OnNSYS_INIT_COOLTIME_USINGGOLD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        // Select only. The last selected cooldown command decides the request: the item slot
        // marker sends the gold management command, and any other command ID is sent with
        // SendVarOne(17, ...) ahead of InitCoolTimeReqMsg. In each var/command pair in this class,
        // the SendVarOne calls come first and SendCommandOne follows.
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            long SelectCoolTimeCommand = GUIManager.Instance.GuiUtil.LastSelectedCoolTimeCommand;
            if(SelectCoolTimeCommand == GlobalVar.TEMP_COMMAND_ID_ITEMSLOT) {
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.UseGoldReqMng_Res, VarOwnerType.CommandOwnerType, AID);
                CSPlayer.Instance.CheckSpecialQuestComplete(13005);
            }
            else {
                CSGameConnector.Instance.SendVarOne(17, SelectCoolTimeCommand, VarOwnerType.DataVarValueList, AID); // 커맨더 아이디
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.InitCoolTimeReqMsg, VarOwnerType.CommandOwnerType, AID);
                CSPlayer.Instance.CheckSpecialQuestComplete(12001);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_ADDSLOT_ITEM_USINGGOLD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.UseGoldReqMng_Res, VarOwnerType.CommandOwnerType, AID);
            CSPlayer.Instance.CheckSpecialQuestComplete(13005);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_REVISIT_COMMANDER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CmdReVisitReqMng_Res, VarOwnerType.CommandOwnerType, AID);
            CSPlayer.Instance.CheckSpecialQuestComplete(10006);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 훈련장 구입 확인 </summary>
    private void OnNSYS_TRAINING_FORCE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        // Select only. The commander key comes from LastMSGKeyValue, and the training command
        // lookup must succeed. That command's MapOpenTableID is sent under 17 and the key under
        // 18, both before the training command.
        if ((int)clickedType == 0)
        {
            long CommanderKey = MsgSystem.Instance.LastMSGKeyValue;

            LanvoTra.PlayerData.UserCommand command = GUIManager.Instance.GetTrainingCommand(CommanderKey);
            if(command != null)
            {
                long curCommandID;
                command.GetData(DataVarName.MapOpenTableID, out curCommandID);
                long AID = CSPlayer.Instance.GetAID();
                CSGameConnector.Instance.SendVarOne(17, curCommandID, VarOwnerType.DataVarValueList, AID);
                CSGameConnector.Instance.SendVarOne(18, CommanderKey, VarOwnerType.DataVarValueList, AID); // 커맨더 아이디
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.TrainingCommReqMng_Res, VarOwnerType.CommandOwnerType, AID);
                CSPlayer.Instance.CheckSpecialQuestComplete(12003);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 명성 훈련 </summary>
    private void OnNSYS_FAME_TRAINING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long CommanderKey = MsgSystem.Instance.LastMSGKeyValue;

            if (CSUtils.IsDebug()) Debug.Log(" OnNSYS_TRAINING_FORCE " + CommanderKey);
            // A key of 0 or less sends nothing, but the dialog still closes.
            if (CommanderKey > 0)
            {
                long AID = CSPlayer.Instance.GetAID();
                CSGameConnector.Instance.SendVarOne(17, CommanderKey, VarOwnerType.DataVarValueList, AID); // 커맨더 아이디
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.UseFameReqMng_Res, VarOwnerType.CommandOwnerType, AID);
            }
            
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 훈련 중지 </summary>
    private void OnNSYS_TRAINING_CENCEL(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long CommanderKey = MsgSystem.Instance.LastMSGKeyValue;

            if (CSUtils.IsDebug()) Debug.Log(" OnNSYS_TRAINING_CENCEL " + CommanderKey);
            // Cancelling training sends the same two values as starting it, in the same order, but
            // with TrainingCenCelMng_Res; it also needs a positive key and a found command.
            if (CommanderKey > 0)
            {                
                LanvoTra.PlayerData.UserCommand command = GUIManager.Instance.GetTrainingCommand(CommanderKey);
                if(command != null)
                {
                    long curCommandID;
                    command.GetData(DataVarName.MapOpenTableID, out curCommandID);
                    long AID = CSPlayer.Instance.GetAID();
                    CSGameConnector.Instance.SendVarOne(17, curCommandID, VarOwnerType.DataVarValueList, AID);
                    CSGameConnector.Instance.SendVarOne(18, CommanderKey, VarOwnerType.DataVarValueList, AID); // 커맨더 아이디
                    CSGameConnector.Instance.SendCommandOne(PacketCommandID.TrainingCenCelMng_Res, VarOwnerType.CommandOwnerType, AID);
                }                
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 훈련장 슬롯 확인 </summary>
    private void OnNSYS_ADDSLOT_TRAINING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.AddSlotTrainingReqMng_Res, VarOwnerType.CommandOwnerType, AID);
            CSPlayer.Instance.CheckSpecialQuestComplete(13004);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    // 아이템 강화 확인
    public void RequestInitItemPlusInCMD(long cmdID, long itemType, long Number, long Option)
    {
        // Sends the four arguments under 17 to 20 in argument order, then the in-commander reset
        // command. RequestInitItemPlus below differs only in the command it sends and in what its
        // first two values are.
        long AID = CSPlayer.Instance.GetAID();
        CSGameConnector.Instance.SendVarOne(17, cmdID, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendVarOne(18, itemType, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendVarOne(19, Number, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendVarOne(20, Option, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendCommandOne(PacketCommandID.InitItemPlusInCMDReqMng_Res, VarOwnerType.CommandOwnerType, AID);
    }

    public void RequestInitItemPlus(long itemID, long itemIndex, long Number, long Option)
    {
        long AID = CSPlayer.Instance.GetAID();
        CSGameConnector.Instance.SendVarOne(17, itemID, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendVarOne(18, itemIndex, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendVarOne(19, Number, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendVarOne(20, Option, VarOwnerType.DataVarValueList, AID);
        CSGameConnector.Instance.SendCommandOne(PacketCommandID.InitItemPlusReqMng_Res, VarOwnerType.CommandOwnerType, AID);
    }

    /// <summary> 보유 슬롯 이상 판매 확인 </summary>
    private void OnNSYS_CONFIRM_MULTISELLITEMS(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            GUIManager.Instance.Update_Confirm_MultiSellItems();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 장비 그룹 판매 확인 </summary>
    private void OnNSYS_CONFIRM_SELLITEM_GROUP(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            GUIManager.Instance.Update_Confirm_SellItems_Group();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 커맨더 슬롯이 부족합니다. 슬롯 증가 시킬지에 대해 묻는 메시지. </summary>
    private void OnNSYS_ADDSLOT_COMMANDER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CmdSlotAddReq, VarOwnerType.CommandOwnerType, AID);
            CSPlayer.Instance.CheckSpecialQuestComplete(13002);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 객잔 슬롯이 더 이상 추가되지 않습니다. 슬롯 증가 시킬지에 대해 묻는 메시지. </summary>
    private void OnNSYS_ADDTAVERN_COMMANDER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.RecuitSlotAddReq, VarOwnerType.CommandOwnerType, AID);
            CSPlayer.Instance.CheckSpecialQuestComplete(13003);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSYS_Exit_Game(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            if (CSUtils.IsDebug()) Debug.Log("OnSYS_Exit_Game");
            Application.Quit();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    // 단위 보충
    private void OnNSYS_REFILL_TROOPS(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        // Select requests a troop refill.
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.MosAddReq, VarOwnerType.CommandOwnerType, AID);
            if (CSUtils.IsDebug()) Debug.Log("보충해 달라고 요총했는데 왜 안해줘잉~");
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
        // This quest check runs after the queue drain and for every click, not only for Select.
        CSPlayer.Instance.CheckSpecialQuestComplete(13012);
    }

    /// <summary> 입장 채널에서 강퇴 </summary>
    private void OnMSYS_BANISHMENT_HOST(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            // If the selected user is the player, nothing is sent; the early return repeats the
            // close-and-drain so the queue still moves.
            long senderAID = GUIManager.Instance.GetSelectedUserInDunChannelIn();
            long AID = CSPlayer.Instance.GetAID();

            if (AID == senderAID) { // 나는 AID 이므로 지워준다.
                this.IsMSGDialogOpend = false;
                this.CheckMsgSystemQueue();
                return;
            }

            CSGameConnector.Instance.SendVarOne(17, senderAID, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.BanishmentChannelReqMsg, VarOwnerType.CommandOwnerType, AID);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 입장 채널에서 강퇴 </summary>
    private void OnMSYS_BANISHMENT_GUEST(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm)
        {
            // Confirm reuses the room window's own out-button logic: it fetches that window's
            // 5526_BTN_Out and passes it to ButtonClicked_5526_BTN_Out.
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5526_WIN_CombiJoinRoom");
            BitWindow WinDunCombiJoinRoom = GUIManager.Instance.FindGUIWindow(GUIPath);
            BitButton BtnOut = WinDunCombiJoinRoom.GetControlByType<BitButton>("5526_BTN_Out");
            GUIManager.Instance.ButtonClicked_5526_BTN_Out(BtnOut);            
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }
    
    /// <summary> 채널 정원 초과, 방 다시 만들기 </summary>
    private void OnMSYS_DUNGEONROOM_FULL(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        // Confirm reopens the combined waiting room. The full-room, password, special-room and
        // room-not-found errors all do the same.
        if (clickedType == MSGButtonClickType.Confirm) {
            GUIManager.Instance.OpenCombiWaitingRoom();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 채널 비밀번호 오류 </summary>
    private void OnMSYS_PASSWORD_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if (clickedType == MSGButtonClickType.Confirm) {
            GUIManager.Instance.OpenCombiWaitingRoom();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 특별 채널 입장 불가 </summary>
    private void OnMSYS_CANNOTJOIN_EXPROOM(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if (clickedType == MSGButtonClickType.Confirm) {
            GUIManager.Instance.OpenCombiWaitingRoom();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 방을 찾을 수 없다. </summary>
    private void OnMSYS_NOTFOUND_ROOM(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if (clickedType == MSGButtonClickType.Confirm) {
            GUIManager.Instance.OpenCombiWaitingRoom();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }
    // 퀘스트 삭제
    private void OnQSYS_QUESTING_REQDELETE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight");
            GameObject obj = GUIManager.Instance.FindGUIObject(GUIPath);
            if (obj != null)
            {
                BitWindow win = GUIManager.Instance.GetWindow(obj);
                // The quest ID is the VarkeyValue of the mission window, not a value from this
                // dialog. The mission window is deleted after the request, and nothing happens if
                // it is not open.
                long TryAgainQuestID = win.VarkeyValue;
                CSGameConnector.Instance.ReqDeleteQuestIng(TryAgainQuestID);
                GUIManager.Instance.DeleteGUIObject(GUIPath, 0.0f);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGMSYS_FINAL_APPLY_ORDER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            // The GM confirmations that follow each act on Select and pass one key or command to a
            // GUIManager request helper.
            GUIManager.Instance.SendRequestOperation(PacketCommandID.GmResetAtkOrderReqMng_Res);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }
    private void OnGMSYS_FINAL_APPLY_GOLD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            GUIManager.Instance.SendRequestOperation(PacketCommandID.GmResetAllMosReqMng_Res);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGMSYS_FINAL_APPLY_DROPITEM(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            // The three probability handlers differ only in the GMProbabCtrl value passed to
            // SendRequestProbabCtrl.
            long lKey = (long)GMProbabCtrl.ITEM_DROP;
            GUIManager.Instance.SendRequestProbabCtrl(lKey);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }
    private void OnGMSYS_FINAL_APPLY_EXPCMD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long lKey = (long)GMProbabCtrl.EXP_CMD;
            GUIManager.Instance.SendRequestProbabCtrl(lKey);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }
    private void OnGMSYS_FINAL_APPLY_GAMBLE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long lKey = (long)GMProbabCtrl.GAMBLE_ITEM;
            GUIManager.Instance.SendRequestProbabCtrl(lKey);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGMSYS_FINAL_APPLY_INITDAY(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            GUIManager.Instance.SendRequestInitDay();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGMSYS_FINAL_ADD_GOLD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            // The add handlers differ only in the UsedVarName passed to SendRequestValUser.
            long varName = (long)UsedVarName.GoldCntRes;
            GUIManager.Instance.SendRequestValUser(varName);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGMSYS_FINAL_ADD_ORDER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long varName = (long)UsedVarName.AddAtkRightCntRes;
            GUIManager.Instance.SendRequestValUser(varName);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGMSYS_FINAL_ADD_SILVER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long varName = (long)UsedVarName.SilverCntRes;
            GUIManager.Instance.SendRequestValUser(varName);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGMSYS_FINAL_CHAT_BLOCK(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long varName = (long)UsedVarName.GmChatBlockedReq;                
            // Chat block uses SendRequestChatUser with the block constant; the other GM value
            // handlers call SendRequestValUser.
            GUIManager.Instance.SendRequestChatUser(varName, GlobalVar.GM_USER_CHAT_BLOCK);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGMSYS_FINAL_CHAT_FREE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long varName = (long)UsedVarName.GmChatFreeReq;
            GUIManager.Instance.SendRequestValUser(varName);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGMSYS_FINAL_EXPEL_USER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long varName = (long)UsedVarName.GmChatFreeReq;
            if (CSUtils.IsDebug()) Debug.Log("2 OnGMSYS_FINAL_EXPEL_USER clicked");
            GUIManager.Instance.SendRequestValUser(varName);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 개인 던전의 퇴장 요청 확인 </summary>
    private void OnDSYS_INDUNGEON_OUT(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            // Select goes through the public reqExitDungeon.
            reqExitDungeon();            
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    public void reqExitDungeon()
    {
        // After the exit request, the two result-effect timers are cancelled by name, all particle
        // effects are deleted and the multi-dungeon reservation is cancelled.
        long AID = CSPlayer.Instance.GetAID();
        CSGameConnector.Instance.SendCommandOne(PacketCommandID.DunRewardExitReqReq_Res, VarOwnerType.CommandOwnerType, AID);
        SGTimer.CancelReserveFunctions("UpdateResultPDunEffect");
        SGTimer.CancelReserveFunctions("DeleteResultPDunEffect");
        CSParticleEffectMgr.Instance.DeleteAllEffect();
        Reservation.Instance.cancel(ContentsEnum.MULTI_DUNGEON);
    }

    /// <summary> 길드원 탈퇴 </summary>
    private void OnGDSYS_MEMBER_OUT(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            GuildManager.Instance.AckyGuilWithdrawal(AID);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 길드장 길드 해체 </summary>
    private void OnGDSYS_MASTER_OUT(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
	{
		if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            // Disband is requested only when the player's duty ID marks a guild master; otherwise
            // the click just closes.
            long dutyID = GuildManager.Instance.GetDutyID(AID);
            if (GuildManager.Instance.IsGuildMaster(dutyID))
            {
                GuildManager.Instance.RequestDisbandGuild("1208");
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
	}

    /// <summary> 길드원 강제 탈퇴 요청 확인 </summary>
    private void OnGDSYS_BANISHMENT_MEMBER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            long mAID = GUIManager.Instance.GetSelectedGuildInMemberListT();
            // Banishing needs a selected member with a positive AID that is not the player. The
            // warning is raised while IsMSGDialogOpend is still true, so if its type routes to a
            // dialog, OnMsg queues it and the CheckMsgSystemQueue call below shows it next.
            if (AID != mAID && mAID > 0L)
                GuildManager.Instance.RequestBannedGuildMember(mAID, "1208");
            else
                Instance.OnMsg("GDSYS_ORDER_WARNING");
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }  

    /// <summary> 열어서 확인하지 않은 우편이 있을때 손실 처리할때 </summary>
    private void OnMSYS_NEWSEND_LOSE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            // The selected mail item is reopened through OnMailListClicked.
            long item = GUIManager.Instance.GetSelectedMailBoxInMailListT();
            GUIManager.Instance.OnMailListClicked(item);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 국가 선택 </summary>
    private void OnNSYS_CHOOSE_COUNTRY_USINGGOLD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            // The nation comes from LastMSGKeyValue, and the nation window is deleted after the
            // request. This handler sends GoldSetNationCmd; RANDOM and CONFIRM below both send
            // RandomSetNationCmd.
            long mNationtype = MsgSystem.Instance.LastMSGKeyValue;
            CSGameConnector.Instance.SendVarOne(17, mNationtype, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.GoldSetNationCmd, VarOwnerType.CommandOwnerType, AID);
            GUIManager.Instance.Delete_5560_WIN_Nation();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_CHOOSE_COUNTRY_RANDOM(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            long mNationtype = MsgSystem.Instance.LastMSGKeyValue;
            CSGameConnector.Instance.SendVarOne(17, mNationtype, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.RandomSetNationCmd, VarOwnerType.CommandOwnerType, AID);
            GUIManager.Instance.Delete_5560_WIN_Nation();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_CHOOSE_COUNTRY_CONFIRM(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();

            // 위치 이동과 관계없이 국가 선택창에서 국가선택 확인을 누르면 
            // 1. 랜덤 선택자 : 선택 되었다는 팝업이 뜨게 된다.(기존대로)
            // 2. 국가별 부하 선택자 : 국가에 따른 부하 목록이 기존 목록 밑으로 새로 생겨난다.  

            long mNationtype = MsgSystem.Instance.LastMSGKeyValue;
            // Same request as the random choice handler above.
            CSGameConnector.Instance.SendVarOne(17, mNationtype, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.RandomSetNationCmd, VarOwnerType.CommandOwnerType, AID);
            GUIManager.Instance.Delete_5560_WIN_Nation();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary>
    /// UsingTypetocmdnation
    /// </summary>
    private void OnNSYS_INIT_STIPENDSKILL(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.UsingTypetocmdnationReqMng_Res, VarOwnerType.CommandOwnerType, AID);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_REFILL_MILITARY(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            long reqType; long reqGetOrder;
            // The order value comes from GlobalVar.GetReqGetOrder and is sent under 17 before
            // MilitaryOrderAddReq.
            GlobalVar.Instance.GetReqGetOrder(out reqType, out reqGetOrder);

            CSGameConnector.Instance.SendVarOne(17, reqGetOrder, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.MilitaryOrderAddReq, VarOwnerType.CommandOwnerType, AID);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSYS_LogOut_Banishment(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (CSUtils.IsDebug()) Debug.Log("다른곳에서 유저가 같은 아이디로 접속 했음.  ");
        if (clickedType == MSGButtonClickType.Confirm)
        {

            Application.Quit();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_COOLTIME_MILITARY(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            // The constant 31 takes the place the commander ID holds in the other cooldown
            // request, followed by the same InitCoolTimeReqMsg and quest check. The war window's
            // corps button is then enabled again if that window is open.
            long mVal = 31;
            CSGameConnector.Instance.SendVarOne(17, mVal, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.InitCoolTimeReqMsg, VarOwnerType.CommandOwnerType, AID);
            CSPlayer.Instance.CheckSpecialQuestComplete(12001);

            // 쿨타임 초기화 성공 창.
            string gui = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps");
            BitWindow window2 = GUIManager.Instance.FindGUIWindow(gui);
            if (window2 != null)
            {
                 window2.SetEnableControl<BitButton>("5292_BTN_Corps", true);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_NOCHOOSE_COUNTRY(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            GUIManager.Instance.Open_5560_WIN_Nation();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_MIX_GRADE_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)      
        {
            long mixCount; long mixOption;
            // Param holds the mix count, then the option. A count of 0 or less starts nothing.
            window.Param.GetValue(out mixCount, out mixOption);
            if (mixCount > 0L)
                GUIManager.Instance.GuiUtil.StartAutoMixing((int)mixCount, mixOption);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 성물 구매 확인 메세지 창 </summary>
    private void OnNSYS_HALIDOM_BUY(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long proID = MsgSystem.Instance.LastMSGKeyValue;
            GUIManager.Instance.RequestBuyHalidom(proID);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 성물 찾았을때.. 지역이동 확인 메세지 창 /// </summary>
    private void OnNSYS_HALIDOM_SEARCH_SUCCESS(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) // 확인
        {
            long proID; long FloorID;
            // Param holds the product ID, then the floor ID. The halidom window is closed either
            // way. If the map is already in the city state, no request is sent; otherwise the
            // local info request follows only a successful ChangeState to the city.
            window.Param.GetValue(out proID, out FloorID);

            if (CSUtils.IsDebug()) Debug.Log("성물 찾았다고 지역이동 한다고 요청하자. proID = " + proID + " FloorID = " + FloorID);
            GUIManager.Instance.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5421_WIN_Halidom"), 0f);
            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_City)
            {
                this.IsMSGDialogOpend = false;
                this.CheckMsgSystemQueue();
                return;
            }

            if (CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_City)) {
                CSBackGroundViewController.Instance.RequestLocalInfo(proID, 1L, FloorID);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 경쟁 초기화 </summary>
    private void OnNSYS_COMPETE_INIT(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) // 확인 
        {
            CSGameConnector.Instance.RequestCompeteList();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 경쟁 보상 </summary>
    private void OnNSYS_COMPETE_GAIN(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) // 확인 
        {
            CSGameConnector.Instance.RequestCompleteReturn();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 경쟁 도전 </summary>
    private void OnNSYS_COMPETE_CHALLENGE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) // 확인 
        {
            long xValue; long yValue;
            // Param holds the target's x and y. The attack is sent only if IsAttackState passes
            // with the compete troop constant.
            window.Param.GetValue(out xValue, out yValue);

            // 쿨타임 유효한지 확인 후 보낸다... // 1등이라는 메세지를 보내서.. 이메시지는 무시할 수 있게 처리함.
            if (CSPlayer.Instance.IsAttackState(GlobalVar.CONST_LACKTROOPS_COMPETE, xValue, yValue, 0L))
                CSGameConnector.Instance.AttackCompeteTarget(xValue, yValue);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_NOMONEY_SILVER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        // Confirm refreshes the pub slot text; the no-add commander handler below does the same.
        if (clickedType == MSGButtonClickType.Confirm) {
            GUIManager.Instance.Update_TXT_PubSlot();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_NOADD_COMMANDER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm)
        {
            GUIManager.Instance.Update_TXT_PubSlot();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnMSYS_RECEIVE_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if (clickedType == MSGButtonClickType.Confirm) {
            string strfind = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend");
            // Confirm moves focus back to the field the warning is about. The title, silver and
            // banner warnings below follow the same pattern with other windows and fields.
            GUIManager.Instance.SetWindowInTextfieldFocus(strfind, "5556_TXF_SendManContent");
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnMSYS_TITLE_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if (clickedType == MSGButtonClickType.Confirm) {
            string strfind = UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5556_WIN_MailSend");
            GUIManager.Instance.SetWindowInTextfieldFocus(strfind, "5556_TXF_SendTitleLatterContent");
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGDSYS_NOTENOUGH_SILVER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if (clickedType == MSGButtonClickType.Confirm) {
            string strfind = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5553_WIN_SilverContribute");
            GUIManager.Instance.SetWindowInTextfieldFocus(strfind, "5553_TXF_SilverConts");
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGDSYS_INPUT_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if (clickedType == MSGButtonClickType.Confirm) {
            string strfind = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5544_WIN_GuildBanner");
            GUIManager.Instance.SetWindowInTextfieldFocus(strfind, "5544_TXF_InputBanner");
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }    

    private void OnNSYS_NOMONEY_GOLD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            // Select opens the gold recharge flow. NSYS_NOMONEY_CASH shares this handler.
            GUIManager.Instance.CallReChargeGold();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 커맨더 재배치 초기화 </summary>
    private void OnNSYS_INIT_CMDMOS(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) // 확인 
        {
            long myNumber; long useticket;
            // Param holds the commander number, then the ticket flag, and the request goes out
            // only for a positive number. The skill change and stat reset handlers below read the
            // same two values.
            window.Param.GetValue(out myNumber, out useticket);
            if (myNumber > 0L)
                GUIManager.Instance.RequestInitMosUI(myNumber, useticket);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 커맨더 스킬 변경 </summary>
    private void OnNSYS_NSYS_CHANGE_CMDSKILL(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) // 확인 
        {
            long myNumber; long useticket;
            window.Param.GetValue(out myNumber, out useticket);
            if (myNumber > 0L)
                GUIManager.Instance.RequestChangeCmdSkillUI(myNumber, useticket);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 커맨더 스텟 초기화 </summary>
    private void OnNSYS_INIT_CMDSTAT_USETICKET(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) // 확인 
        {
            long myNumber; long useticket;
            window.Param.GetValue(out myNumber, out useticket);
            if (myNumber > 0L)
                GUIManager.Instance.RequestInitStatUI(myNumber, useticket);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_INIT_CMDSKILL(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) // 초기화 하겠다는 버튼 클릭
        {
            long myNumber;
            // Param holds a single value, used both for the CMD_GRADE lookup and in the request.
            window.Param.GetValue(out myNumber); // 커맨더 무기 종류 얻어옴.
            if (myNumber > 0L)
            {
                // 얼마 필요한지 계산해서 보냄.
                long moneyCnt = CSPlayer.Instance.GetMyMoney();
                long cmdGrade = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", myNumber);
                // The cost comes from the commander's CMD_GRADE. Example: with 500 money and a
                // cost of 800, NSYS_NOMONEY_GOLD is raised instead of the request; because the
                // dialog flag is still set, that prompt is queued if it routes to a dialog and
                // shown by the drain below.
                long needMoney = CSCMDBasicInfo.Instance.GetReqGoldOfInitSkillPoint((int)cmdGrade);
                if (moneyCnt < needMoney) { // 필요한 골드가 부족함...
                    Instance.OnMsg("NSYS_NOMONEY_GOLD");
                }
                else {
                    long AID = CSPlayer.Instance.GetAID();
                    CSGameConnector.Instance.SendVarOne(17, myNumber, VarOwnerType.DataVarValueList, AID);
                    CSGameConnector.Instance.SendCommandOne(PacketCommandID.InitSkillPointReqMng_Res, VarOwnerType.CommandOwnerType, AID);
                }
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnTRDSYS_SLOTADD_TRADE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            TradeManager.Instance.RequestTraadeAddSlot();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnTRDSYS_REGISTRATION_CMD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            GUIManager.Instance.RequestGoodsRegistration();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnTRDSYS_REGISTRATION_ITEM(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            GUIManager.Instance.RequestGoodsRegistration();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnTRDSYS_SELLINGCMD_GOODS(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long faild;
            window.Param.GetValue(out faild);
            // Param holds the listing key. Flag 0 marks a seller cancel; the period-over handler
            // below sends 1 to the same call.
            TradeManager.Instance.RequestTraadeCancel(faild, 0);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnTRDSYS_PERIOD_OVER_GOODS(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long faild;
            window.Param.GetValue(out faild);
            TradeManager.Instance.RequestTraadeCancel(faild, 1);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnTRDSYS_TRADE_BUY_GOODS(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long faild;
            // Param holds the listing key to buy.
            window.Param.GetValue(out faild);
            TradeManager.Instance.RequestTraadeBuy(faild);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnTRDSYS_SEARCH_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm) // 확인 버튼 클릭                
        {
            // Confirm restores the page that was current before the request page, refreshes the
            // arrow buttons of the visible buy tab and resets the menus for that tab.
            if(GUIManager.Instance.IsTradeRequestPage)
            {
                GUIManager.Instance.TradeCurpage = GUIManager.Instance.TradePreviouspage;
                GUIManager.Instance.IsTradeRequestPage = false;
            }            
            string curToggleName = TradeViewController.Instance.GetToggleNameFromeCurGroupVisible();
            if (curToggleName == "5576_TAB_BuyItem")
            {
                GUIManager.Instance.UpdateTradeItemArrowBtn(true);
            }
            else if (curToggleName == "5576_TAB_BuyCmd")
            {
                GUIManager.Instance.UpdateTradeCmdArrowBtn(true);
            }
            TradeViewController.Instance.AllResetTradeViewMenu(curToggleName);

            
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnDSYS_DUNGEON_RECORD_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5523_WIN_PrivateDungeon");
            BitWindow winfind = GUIManager.Instance.FindGUIWindow(GUIPath);
            if (winfind != null)
            {
                // Select starts the private dungeon keyed by the VarkeyValue of the dungeon
                // window's info group. Without that window, nothing is sent.
                BitGroup currentDungeonGroup = winfind.GetControlByType<BitGroup>("5523_GRP_DungeonInfo");
                DungeonManager.Instance.RequestPrivateDunStart(currentDungeonGroup.VarkeyValue);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSYS_LogIn_Discord(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm) // 확인 버튼 클릭
        {            
            // Confirm enables the login window's Select button again if that window is open.
            string gui = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5152_WIN_Login");
            BitWindow window2 = GUIManager.Instance.FindGUIWindow(gui);
            if (window2 != null) {
                window2.SetEnableControl<BitButton>("5152_BTN_Select", true);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 길드전 재입장 확인 </summary>
    private void OnGWARSYS_REENTRY_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        // Select sends 1 and starts the regen timer windows. Cancel sends 0 and lifts the display
        // block the special handler set on arrival. Confirm sends nothing.
        if ((int)clickedType == 0) // 확인 버튼 클릭
        {
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17, 1L, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.GWarIn_Res, VarOwnerType.CommandOwnerType, AID);      
            GUIManager.Instance.Set_RegenTime_War(0);
            GUIManager.Instance.Add_5169_WIN_RegenTime(0);
        }
        else if (clickedType == MSGButtonClickType.Cancel)
        {
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne(17, 0L, VarOwnerType.DataVarValueList, AID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.GWarIn_Res, VarOwnerType.CommandOwnerType, AID);
            CSUtils.Instance.IsDisalbeDisPlay = false;
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }       

   private void OnNSYS_WARNING_LACKTROOPS(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) // 확인 버튼 클릭
        {
            // Select passes this dialog window to RequestAttackOrder; the two no-commander-state
            // handlers below do the same on Select.
            GUIManager.Instance.RequestAttackOrder(window);            
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_WARNING_NOCMDSTATE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            GUIManager.Instance.RequestAttackOrder(window);            
        }
        else if (clickedType == MSGButtonClickType.Cancel) {
            // Cancel opens the troops window on its disposition tab.
            GUIManager.Instance.Add_5554_WIN_Troops("5554_TAB_Disposition");
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_WARNING_NOCMDSTATE_LOWLEVEL(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            GUIManager.Instance.RequestAttackOrder(window);            
        }
        else if (clickedType == MSGButtonClickType.Cancel) {
            // Cancel moves to the player's city unless the map is already there or the HUD main
            // button state is set. The resource info window is removed only if the state change
            // succeeds, and the training building window opens either way within that branch.
            if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_MYCity && !CSUtils.Instance.IsHUDMainBtnState) {
                if(CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_MYCity))
                    GUIManager.Instance.DeleteResourceSubInfoWindow();
                GUIManager.Instance.Open_5129_WIN_Building(GlobalVar.TrainingBuildingID);
            }                
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_EMPLOY_SHADOW(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) 
    {
        if ((int)clickedType == 0)
        {
            // Employ uses the commander selected in the pub office list, and dismiss below uses
            // the commander list selection. Both send nothing for an ID of 0 or less.
            long cmdID = GUIManager.Instance.GetSelectedPubOfficeCmdInCmdID();
            if (cmdID > 0L)
            {
                long AID = CSPlayer.Instance.GetAID();
                CSGameConnector.Instance.SendVarOne(17, cmdID, VarOwnerType.DataVarValueList, AID);
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.EmployShadowHireMng_Res, VarOwnerType.CommandOwnerType, AID);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_DISMISS_SHADOW(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long cmdID = GUIManager.Instance.GetSelectedCommanderInCommanderListT();
            if (cmdID > 0L)
            {
                long AID = CSPlayer.Instance.GetAID();
                CSGameConnector.Instance.SendVarOne(17, cmdID, VarOwnerType.DataVarValueList, AID);
                CSGameConnector.Instance.SendCommandOne(PacketCommandID.EmployShadowFireMng_Res, VarOwnerType.CommandOwnerType, AID);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnTRDSYS_USECOUPON_COMMISSION(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        long faild;
        // The listing key is read before the click check because both Select (1) and Cancel (0)
        // send a money request; Confirm sends none.
        window.Param.GetValue(out faild);
        if ((int)clickedType == 0)  // 확인 버튼 클릭
        {
            TradeManager.Instance.RequestTraadeGetMoney(faild, 1L);
        }
        else if (clickedType == MSGButtonClickType.Cancel)   // 취소 버튼 클릭
        {
            TradeManager.Instance.RequestTraadeGetMoney(faild, 0L);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 9단 혼합 </summary>
    private void OnNSYS_MIX_NINTH_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)      
        {
            // The ninth and tenth stage warnings both continue with the same mix button action on
            // Select.
            GUIManager.Instance.OnClicked_5554_BTN_MIX();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 10단 혼합 </summary>
    private void OnNSYS_MIX_TENTH_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)      
        {
            GUIManager.Instance.OnClicked_5554_BTN_MIX();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 그룹 등급이 다를때... 강화 할까 말까 </summary>
    private void OnNSYS_CMDREINFORCE_GRADE_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            // Both commander reinforce warnings continue with RequestMasteryCommanderUI on Select.
            GUIManager.Instance.RequestMasteryCommanderUI();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 이미 강화된 커맨더일때... 강화 할까 말까 </summary>
    private void OnNSYS_CMDREINFORCE_REINFORCED_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            GUIManager.Instance.RequestMasteryCommanderUI();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 등급 차이로 착용할 수 없을 때 </summary>
    private void OnNSYS_EQUIP_UNSUITABLE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            long cmdID;
            long slotIndex;
            long itemID;
            // Param holds the commander ID, slot index and item ID, in that order, passed
            // unchanged to RequestEquipItem.
            window.Param.GetValue(out cmdID, out slotIndex, out itemID);
            CSGameConnector.Instance.RequestEquipItem(cmdID, slotIndex, itemID);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 진형 거리 경고 </summary>
    private void OnNSYS_FORMATION_DISTANCE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            long nToggle;
            long aid;
            // Param holds the AID first and the toggle second; they are passed to
            // RequestMoveDispositionCmd in the opposite order.
            window.Param.GetValue(out aid, out nToggle);
            CSPlayer.Instance.RequestMoveDispositionCmd(nToggle, aid, false);
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 자동 전투 중지 확인 </summary>
    private void OnNSYS_AUTOBATTLE_STOP(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            // Stop cancels the auto battle, while the prompt handler below finishes it. When
            // NSYS_AUTOBATTLE_COMPLETED arrives, DeleteMsgUI runs both handlers with Cancel, which
            // sends neither request.
            GUIManager.Instance.RequestCancelAutoBattle();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 자동 전투 진행 중 안내 확인 </summary>
    private void OnNSYS_AUTOBATTLE_PROMPT(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            GUIManager.Instance.RequestFinishAutoBattle();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 던전 재입장 </summary>
    private void OnDSYS_DUNGEON_REENTRY(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long AID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.DungeonReenterMsg, VarOwnerType.CommandOwnerType, AID);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_BUILDUP_CASTLE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) // 예.
        {
            // Select requests the main building upgrade with 1L. Cancel refreshes the castle
            // upgrade group instead.
            GUIManager.Instance.RequestUpgradeBLDSub(GlobalVar.MainBuildingID, 1L);
        }
        else if (clickedType == MSGButtonClickType.Cancel) // 아니오.
        {
            GUIManager.Instance.Update_5133_GRP_UpgradeCastle();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnMSYS_COMMANDER_FULL(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm)
        {
            GUIManager.Instance.Update_WIN_AchieveCompenUI();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnMSYS_NSYS_CMDRF_USEGOLD_OR_CHECK(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            GUIManager.Instance.RequestOpenSupportSlot(0L);
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnMSYS_NSYS_CMDRF_USEJUSTICE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            GUIManager.Instance.RequestOpenSupportSlot(1L);
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_CMDRF_USESILVERCHECK(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            GUIManager.Instance.RequestOpenSupportSlot(2L);
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_CMDRF_USEGOLD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            GUIManager.Instance.RequestOpenSupportSlot(3L);
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSYS_Recommand_Confirm(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0) 
        {
            // The recommender name is taken from CSUtils.TempString and cleared once it has been
            // sent.
            CSGameConnector.Instance.RequestRecommand(CSUtils.Instance.TempString);
            CSUtils.Instance.TempString = null;
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSYS_SYS_Recommand_Succeed(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm)
        {
            // Confirm closes the name entry window, adds the block-state UI and requests a fresh
            // recommender list.
            GUIManager.Instance.Delete_5594_WIN_RecommendName();
            GUIManager.Instance.AddBlockStateUI();
            CSGameConnector.Instance.RequestRecommanderList();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGASYS_BUILDGA_CONFIRM(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if((int)clickedType == 0) // 5593_BTN_Ok
        {
            GUIManager.Instance.RequestCreateGuildAgit();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGASYS_JOB_GAGITBLD_START(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            long jobType; long reqCount; long invenLoc;
            // Param holds the job type, request count and inventory location. Types 200 to 203
            // close the decompose window, 300 to 303 close the making window, and any other type
            // closes neither; the request is sent in every case. Example: type 302 closes the
            // making window, then sends RequestStartGuildAgitJob(302, ...).
            window.Param.GetValue(out jobType, out reqCount, out invenLoc);
            if(jobType >= 200 && jobType <= 203) {
                GUIManager.Instance.Delete_5596_WIN_AgitDecompose(true);
            }
            else if(jobType >= 300 && jobType <= 303) {
                GUIManager.Instance.Delete_5597_WIN_AgitMaking(true);
            }
            GUIManager.Instance.RequestStartGuildAgitJob(jobType, reqCount, invenLoc);
        }
        else if (clickedType == MSGButtonClickType.Cancel)
        {
            // Cancel enables the decompose and making buttons again, in whichever of those windows
            // are open.
            string WIN_DECOMPOSE = "GUI/UIGuildAgit/5596_WIN_AgitDecompose";
            string path1 = UIPathInfo.Instance.GetGUIPath(WIN_DECOMPOSE);
            BitWindow winDecompose = GUIManager.Instance.FindGUIWindow(path1);
            if (winDecompose != null)
            {
                winDecompose.SetEnableControl<BitButton>("5596_BTN_Decompose", true);
            }

            string WIN_MAKING = "GUI/UIGuildAgit/5597_WIN_AgitMaking";
            string path2 = UIPathInfo.Instance.GetGUIPath(WIN_MAKING);
            BitWindow winMaking = GUIManager.Instance.FindGUIWindow(path2);
            if (winMaking != null)
            {
                winMaking.SetEnableControl<BitButton>("5597_BTN_Making", true);
            }
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGASYS_JOB_GAGITBLD_SKIP(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            long jobType;
            // Param holds the job type, for skip here and for cancel below.
            window.Param.GetValue(out jobType);
            GUIManager.Instance.RequestCompleteGuildAgitJob(jobType);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGASYS_JOB_GAGITBLD_CANCEL(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            long jobType;
            window.Param.GetValue(out jobType);
            GUIManager.Instance.RequestCancelGuildAgitJob(jobType);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSYS_Server_Mobile(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm)
        {
            Application.Quit();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnEVESYS_CONTACT_FAILED(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if (clickedType == MSGButtonClickType.Confirm)
        {
            string gui = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5150_WIN_GServer_List");
            BitWindow window2 = GUIManager.Instance.FindGUIWindow(gui);
            if (window2 != null)
            {
                window2.SetEnableControl<BitButton>("5150_BTN_Confirm", true);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSYS_GAME_LOGOUT(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            ResourceMgr.Instance.LoadLevelTitleScene();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGAWSYS_ATTACK_WAITING_TIME(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            long agitID;
            window.Param.GetValue(out agitID);
            // Param holds the agit ID; entry is requested with 1 as the second argument.
            GUIManager.Instance.RequestEnterGuildAgit(agitID, 1);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }    

    private void OnSYS_PURCHASE_GOLD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            if (window != null) {
                long poppedID;
                window.Param.GetValue(out poppedID);
            }
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGAWSYS_GA_OUT(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window)
    {
        if ((int)clickedType == 0)
        {
            // Select leaves the agit and returns to the player's city map state.
            GUIManager.Instance.RequestLeaveGuildAgit(BGMapState.BGMapS_MYCity);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_CMD_BIND(string msgId, MSGButtonClickType click, BitWindow win)
    {
        if((int)click == 0) {
            long cmdID, fromCorps, toCorps;
            // Param holds the commander ID, source corps and target corps, sent unchanged for
            // confirmation.
            win.Param.GetValue(out cmdID, out fromCorps, out toCorps);
            CSGameConnector.Instance.RequestConfirmCMDPOS(cmdID, fromCorps, toCorps);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_WARNING_NOCMD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if(clickedType == MSGButtonClickType.Confirm) {
            string gui = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps");
            BitWindow window2 = GUIManager.Instance.FindGUIWindow(gui);
            if (window2 != null)
                window2.SetEnableControl<BitButton>("5292_BTN_Corps", true);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

	#region 길드아지트 양계장 콜백 추가.

    private void OnGASYS_RANCH_BUTCHERY(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            // Butchery sends the selected slot item with 0L; the SP variant below sends 1L.
            GUIManager.Instance.RequestButchery(GUIManager.Instance.GetItemEIDBy_5705_GRP_ItemSlotInfo(),0L);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 대형을 도축해보자. </summary>
    private void OnGASYS_RANCH_BUTCHERY_SP(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            GUIManager.Instance.RequestButchery(GUIManager.Instance.GetItemEIDBy_5705_GRP_ItemSlotInfo(), 1L);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGASYS_RANCH_EVOLUTION(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            long LastSelectedItemEID = GUIManager.Instance.GetItemEIDBy_5705_GRP_ItemSlotInfo();
            long carveItemID = GUIManager.Instance.GetItemIDBy_5705_GRP_CarveGainItem();
            // Evolution sends the 5705 slot item and carve result. The weave upgrade below sends
            // their 5517 counterparts to the same RequestCarveHorse call.
            GUIManager.Instance.RequestCarveHorse(LastSelectedItemEID, carveItemID);		
		}
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGASYS_WEAVE_UPGRADE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            long LastSelectedItemEID = GUIManager.Instance.GetItemEIDBy_5517_GRP_ItemSlotInfo();
            long carveItemID = GUIManager.Instance.GetItemIDBy_5517_GRP_GainItem();
            GUIManager.Instance.RequestCarveHorse(LastSelectedItemEID, carveItemID);		
		}
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

	private void OnGASYS_RANCH_CHANGE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            long isTraining;
            // A Param flag of 0 takes the item from the 5705 slot group; any other value takes it
            // from the 5517 group.
            window.Param.GetValue(out isTraining);
            if(isTraining == 0) {
                GUIManager.Instance.RequestChangeHorse(GUIManager.Instance.GetItemEIDBy_5705_GRP_ItemSlotInfo());
            }
            else {
                GUIManager.Instance.RequestChangeHorse(GUIManager.Instance.GetItemEIDBy_5517_GRP_ItemSlotInfo());
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

	#endregion 길드아지트 양계장 콜백 추가.

    private void OnSBSYS_SB_USE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            GUIManager.Instance.RequestSpecialItemTOCmdUI();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnTRDSYS_REGISTRATION_SB_CMD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            // Uses CSPlayer.SourceKeyValue as the item to delete, then refreshes the goods box
            // with false.
            GUIManager.Instance.RequestDeleteSpecialItemTOCmd(CSPlayer.Instance.SourceKeyValue);
            GUIManager.Instance.OnDropUpdate5577_GRP_GoodsBox(false);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSBSYS_SB_EXPORT(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            GUIManager.Instance.RequestWritingTOCmd();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnDUELSYS_COMPETE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            CSUsersInfo.Instance.RequestManToManCompete();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnGCSYS_NOTJOINED_GUILD(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if (clickedType == MSGButtonClickType.Confirm)
        {
            CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_MYCity);
            // 치성전 길드마스터 아닐때 일단 시피관련 창 닫는데 기능이 있어서 일단 배경화면 호출.
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_CRV_UPGRADE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) 
        {
            long act; long haveGrade; long reqGrade;
            // Param holds the action, owned grade and required grade, passed unchanged to
            // Request_Jewel_UpdateMyth.
            window.Param.GetValue(out act, out haveGrade, out reqGrade);
            GUIManager.Instance.Request_Jewel_UpdateMyth(act, haveGrade, reqGrade);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_JEWEL_DECOMPOSITION_NM(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0)   // 확인 버튼 클릭
        {
            long decomposeKey;
            long decomposeValue;
            // Param holds the key, then the value. The decompose buttons are enabled again on
            // every click, Cancel included. The SP handler below does the same.
            window.Param.GetValue(out decomposeKey, out decomposeValue);
            GUIManager.Instance.Request_Jewel_Decompose(decomposeKey, decomposeValue);            
        }

        string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
        BitWindow win = GUIManager.Instance.FindGUIWindow(GUIPath);
        if(win != null) {
            win.SetEnableControl<BitButton>("5362_BTN_Decompose", true);
            win.SetEnableControl<BitButton>("5362_BTN_DecomposeGold", true);
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_JEWEL_DECOMPOSITION_SP(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0)   // 확인 버튼 클릭
        {
            long decomposeKey;
            long decomposeValue;
            window.Param.GetValue(out decomposeKey, out decomposeValue);
            GUIManager.Instance.Request_Jewel_Decompose(decomposeKey, decomposeValue);            
        }

        string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
        BitWindow win = GUIManager.Instance.FindGUIWindow(GUIPath);
        if(win != null) {
            win.SetEnableControl<BitButton>("5362_BTN_Decompose", true);
            win.SetEnableControl<BitButton>("5362_BTN_DecomposeGold", true);
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_NO_BUYITEM_CHANCE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0)   // 확인 버튼 클릭
        {
            GUIManager.Instance.Close_5608_WIN_StoreEvent();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_USEDGOLDONLY_PURCHASE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0)   // 확인 버튼 클릭
        {
            long shopkey;
            window.Param.GetValue(out shopkey);
            StoreItemsInven.ShopType targetShopType;
            // The purchase goes ahead only if CheckPurchase_EventStore passes and both the store
            // window and its purchase button exist. The button is disabled before the buy request,
            // which uses the shop type returned by the check.
            if (CSItemBasicInfo.Instance.CheckPurchase_EventStore(shopkey, out targetShopType))
            {
                String GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5608_WIN_StoreEvent");
                BitWindow winfind = GUIManager.Instance.FindGUIWindow(GUIPath);
                if (winfind != null)
                {
                    BitButton BtnPurchase = winfind.GetControlByType<BitButton>("5608_BTN_Purchase");      
                    if (BtnPurchase != null)
                    {
                        BtnPurchase.Enabled = false;
                        GUIManager.Instance.GuiUtil.RequestBuyItem(shopkey, (int)targetShopType, 0L, 1L);
                    }
                }
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 강화 탭에서 승급하는 쪽으로 이동시켜줌 </summary>
    private void OnNSYS_REINFORCE_TRANSCEND(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0)   // 확인 버튼 클릭
        {
            String path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
            BitWindow winfind = GUIManager.Instance.FindGUIWindow(path);
            if (winfind != null)
            {
                // Select switches the strengthen window from its strengthen tab to the transcend
                // tab by setting both toggles directly, then selects that menu.
                BitToggle RF_TAB_StrengthenCmd = winfind.GetControlByType<BitToggle>("5361_TAB_StrengthenCmd");
                BitToggle RF_TAB_Transcend = winfind.GetControlByType<BitToggle>("5361_TAB_Transcend");
                RF_TAB_StrengthenCmd.Value = false; // 강한 커맨더
                RF_TAB_Transcend.Value = true; // 승급시키도록
                StrengthenCmdViewController.Instance.SelectCmdViewMenu(RF_TAB_Transcend);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();        
    }

    private void OnNSYS_TRANSCEND_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0)   // 확인 버튼 클릭
        {
            GUIManager.Instance.RequestTranscend();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_REVIVAL_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            GUIManager.Instance.RequestRevive();
        }
        
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_AWAKE_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            GUIManager.Instance.RequestAwake();
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_EVOLUTION_WARNING(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            GUIManager.Instance.RequestEvolution();
        }

        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSYS_CLOSED_SHARESERVER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if (clickedType == MSGButtonClickType.Confirm)   // 확인 버튼 클릭
        {
            // Confirm asks CSPlayer to change game server.
            CSPlayer.Instance.ReqChangeGameServer();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_NSYS_CHANGE_COUNTRY(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            long nationType;
            // Param holds the nation type passed to ReqChangeCountry.
            window.Param.GetValue(out nationType);

            CSGameConnector.Instance.ReqChangeCountry(nationType);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnSYS_RECHARGE_JEWELORDER(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0)  // 확인 버튼 클릭
        {
            DungeonManager.Instance.RequestBuyJewelOrder();
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_INIT_ITEM_REINFORCE(string MSGS_ID, MSGButtonClickType clickedType, BitWindow win) {
        if ((int)clickedType == 0)  // 확인 버튼 클릭
        {
            String GUIPath5366 = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
            BitWindow window5366 = GUIManager.Instance.FindGUIWindow(GUIPath5366);
            if(window5366 != null)
            {
                // The item comes from the open strengthen gear window, not from this dialog.
                // Without that window, nothing is sent.
                ItemComponent item = GUIManager.Instance.Get5366_BOX_Item(window5366);
                GUIManager.Instance.RequestInitStrengthenItem(item);
            }
            
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void On_SYS_ChaosMock_Battle(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0)  // 확인 버튼 클릭
        {
            long g_id;
            // Param holds the target ID; 1 is passed as the second argument to
            // RequestAttackPopularWar.
            window.Param.GetValue(out g_id);
            GUIManager.Instance.RequestAttackPopularWar(g_id, 1); // 거점참여
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    /// <summary> 커맨더 스킬 변경 확인 </summary>
    private void On_SYS_CHANGE_CMD_SKILL(string MSGS_ID, MSGButtonClickType clickedType, BitWindow windowa)
    {
        if ((int)clickedType == 0)  // 확인 버튼 클릭
        {
            // The values come from the skill change window, not from this dialog, which arrives as
            // windowa. If that window is gone, the close-and-drain runs early and nothing is sent.
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/6009_WIN_CMDSkill_Change");
            BitWindow window = GUIManager.Instance.FindGUIWindow(GUIPath);
            if (window == null)
            {
                this.IsMSGDialogOpend = false;
                this.CheckMsgSystemQueue();
                return;
            }

            long useItemtype; long useItemId; long useitemkey; long iscash;
            // Param order is iscash, item type, item ID, then item key.
            window.Param.GetValue(out iscash, out useItemtype, out useItemId, out useitemkey);

            if (CSUtils.IsDebug()) Debug.Log("On_SYS_CHANGE_CMD_SKILL:");
            if (CSUtils.IsDebug()) Debug.Log(" " + iscash);
            if (CSUtils.IsDebug()) Debug.Log(" " + useItemtype);
            if (CSUtils.IsDebug()) Debug.Log(" " + useItemId);

            // Builds a packet of size PACKETSIZE_64 holding iscash, item type and item ID as
            // variant-encoded integers, in that order, and sends only the length actually written.
            byte[] buffer = new byte[VarParser.PACKETSIZE_64];
            COutputBuffer bufferedData = new COutputBuffer(buffer);
            bufferedData.WriteVariant64(iscash);
            bufferedData.WriteVariant64(useItemtype);
            bufferedData.WriteVariant64(useItemId);
            CSGameConnector.Instance.SendSerialPacket(PacketCommandID.ChangeListUseTypeReq, bufferedData.Length(), buffer);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void On_SYS_Auto_Dun(string MSGS_ID, MSGButtonClickType clickedType, BitWindow windowa)
    {
        if ((int)clickedType == 0) // 확인 버튼 클릭
        {
            // Starts the auto multi dungeon stored in CSPlayer.TempAutoDungeonID.
            GUIManager.Instance.Start_AutoMultiDungeon(CSPlayer.Instance.TempAutoDungeonID);
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    private void OnNSYS_Chaos_AutoAttack(string MSGS_ID, MSGButtonClickType clickedType, BitWindow window) {
        if ((int)clickedType == 0) {
            // Select sets both repeat flags before the request, then reserves
            // ChaosAutoAttackWatchdog for 15 seconds. If the rank window is open, it hides the
            // auto attack button and shows the cancel button.
            CSPlayer.Instance.IsRepeatChaosAttack = true;
            CSPlayer.Instance.ShouldReopenWatchedLordWindow = true;

            CSGameConnector.Instance.RequestChaosAutoAttack();

            SGTimer.ReserveFunctions(15f, "ChaosAutoAttackWatchdog", null);

            // 자동 출전 버튼은 숨기고 취소 버튼을 보여준다.
            string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5602_WIN_GuildChaosRank");
            BitWindow winRank = GUIManager.Instance.FindGUIWindow(GUIPath);
            if (winRank != null) {
                winRank.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_AutoAttack", false);
                winRank.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_Cancel", true);
            }
        }
        this.IsMSGDialogOpend = false;
        this.CheckMsgSystemQueue();
    }

    #endregion MSGButtonHandler 구현


    #region 특별히 처리해줘야 하는 핸들러들
    /// <summary>
    /// Signature for arrival-time side effects. These run from OnMsg whatever the message type,
    /// independent of any button, and receive the raw cmdid and list.
    /// </summary>
    private delegate void SpecialMSGHander(string MSGS_ID, long cmdid, List<long> xxxlist);
    /// <summary>
    /// Maps IDs to SpecialMSGHander delegates. Some IDs also appear in MsgHandlerFns, so one
    /// message can have both an arrival effect and a click effect.
    /// </summary>
    private Hashtable SpecialMsgHandlerFns = new Hashtable();
    private void InitSpecialMsgHandlerFns()
    {
        this.SpecialMsgHandlerFns.Add("USERLOG_Login", (SpecialMSGHander)this.OnUSERLOG_Login);

        // Attacks on the city, farm, silver and iron holdings, plus the master notice, all toggle
        // the attack window through one handler.
        this.SpecialMsgHandlerFns.Add("USERLOG_City_Attacked", (SpecialMSGHander)this.OnUSERLOG_City_Attacked);
        this.SpecialMsgHandlerFns.Add("USERLOG_Farm_Attacked", (SpecialMSGHander)this.OnUSERLOG_City_Attacked);
        this.SpecialMsgHandlerFns.Add("USERLOG_Silver_Attacked", (SpecialMSGHander)this.OnUSERLOG_City_Attacked);
        this.SpecialMsgHandlerFns.Add("USERLOG_Iron_Attacked", (SpecialMSGHander)this.OnUSERLOG_City_Attacked);
        this.SpecialMsgHandlerFns.Add("USERLOG_Attacked_PlusMsg_Master", (SpecialMSGHander)this.OnUSERLOG_City_Attacked);

        // The courtier notice swaps in the defense window instead.
        this.SpecialMsgHandlerFns.Add("USERLOG_Attacked_PlusMsg_Courtier", (SpecialMSGHander)this.OnUSERLOG_City_LordDefensed);

        // Defense outcomes, every fail variant and the takeaway text box all clear both state
        // windows.
        this.SpecialMsgHandlerFns.Add("USERLOG_Defence_Success", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);
        this.SpecialMsgHandlerFns.Add("USERLOG_Defence_Failed", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);

        this.SpecialMsgHandlerFns.Add("USERLOG_CityDef_Failed", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);
        this.SpecialMsgHandlerFns.Add("USERLOG_FarmDef_Failed", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);
        this.SpecialMsgHandlerFns.Add("USERLOG_SilverDef_Failed", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);
        this.SpecialMsgHandlerFns.Add("USERLOG_IronDef_Failed", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);

        this.SpecialMsgHandlerFns.Add("USERLOG_Master_CityDef_Failed", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);
        this.SpecialMsgHandlerFns.Add("USERLOG_Master_FarmDef_Failed", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);
        this.SpecialMsgHandlerFns.Add("USERLOG_Master_SilverDef_Failed", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);
        this.SpecialMsgHandlerFns.Add("USERLOG_Master_IronDef_Failed", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);

        this.SpecialMsgHandlerFns.Add("TEXTBOX_TAKEAWAY_Success", (SpecialMSGHander)this.OnUSERLOG_Defence_Success);

        this.SpecialMsgHandlerFns.Add("USERLOG_GAIN_CMD", (SpecialMSGHander)this.OnUSERLOG_GAIN_CMD);
        this.SpecialMsgHandlerFns.Add("USERLOG_GAIN_ITEM", (SpecialMSGHander)this.OnUSERLOG_GAIN_ITEM);
        this.SpecialMsgHandlerFns.Add("USERLOG_GAIN_ITEM_Count", (SpecialMSGHander)this.OnUSERLOG_GAIN_ITEM);
        this.SpecialMsgHandlerFns.Add("USERLOG_Cmd_LevelUp", (SpecialMSGHander)this.OnUSERLOG_Cmd_LevelUp);

        this.SpecialMsgHandlerFns.Add("TEXTBOX_MASTER_DEFENCE", (SpecialMSGHander)this.OnTEXTBOX_MASTER_DEFENCE);

        // These three logout IDs have both a click handler and an arrival handler. The arrival one
        // runs first, when OnMsg receives the message.
        this.SpecialMsgHandlerFns.Add("SYS_LogOut_Banishment", (SpecialMSGHander)this.OnSYS_LogOut_BanishmentChatOff);
        this.SpecialMsgHandlerFns.Add("SYS_LogIn_DoubleOut", (SpecialMSGHander)this.OnSYS_LogIn_DoubleOut);
        this.SpecialMsgHandlerFns.Add("SYS_LogOut_Double", (SpecialMSGHander)this.OnSYS_LogOut_Double);

        this.SpecialMsgHandlerFns.Add("CHATLOG_ItemBuff_Start", (SpecialMSGHander)this.OnCHATLOG_ItemBuff_Start);
        this.SpecialMsgHandlerFns.Add("NSYS_PERIOD_COMPLETED_ITEM", (SpecialMSGHander)this.OnNSYS_PERIOD_COMPLETED_ITEM);

        // Arrival of the reentry warning sets the display block, which the click handler's Cancel
        // branch later lifts.
        this.SpecialMsgHandlerFns.Add("GWARSYS_REENTRY_WARNING", (SpecialMSGHander)this.OnGWARSYS_REENTRY_WARNING);        

        this.SpecialMsgHandlerFns.Add("CHATLOG_Trade_Sell_CMD", (SpecialMSGHander)this.OnCHATLOG_Trade_Sell_Goods);
        this.SpecialMsgHandlerFns.Add("CHATLOG_Trade_Sell_Item", (SpecialMSGHander)this.OnCHATLOG_Trade_Sell_Goods);

        this.SpecialMsgHandlerFns.Add("NSYS_NO_INVENTORY", (SpecialMSGHander)this.OnNSYS_NO_INVENTORY);
        // Success, failure, skill change and hero change confirmations all end in
        // OnReceiveInitMos.
        this.SpecialMsgHandlerFns.Add("NSYS_CONFIRM_CMDMOS", (SpecialMSGHander)this.OnNSYS_CONFIRM_CMDMOS);
        this.SpecialMsgHandlerFns.Add("NSYS_CONFIRM_CMDMOS_SUCESS", (SpecialMSGHander)this.OnNSYS_CONFIRM_CMDMOS);
        this.SpecialMsgHandlerFns.Add("NSYS_CONFIRM_CMDMOS_FAIL", (SpecialMSGHander)this.OnNSYS_CONFIRM_CMDMOS);
        this.SpecialMsgHandlerFns.Add("NSYS_CHANGE_CMDSKILL_CONFIRM", (SpecialMSGHander)this.OnNSYS_CONFIRM_CMDMOS);
        this.SpecialMsgHandlerFns.Add("NSYS_CONFIRM_CHANGEHERO_SUCCESS", (SpecialMSGHander)this.OnNSYS_CONFIRM_CMDMOS);
        this.SpecialMsgHandlerFns.Add("NSYS_CONFIRM_CHANGEHERO_FAIL", (SpecialMSGHander)this.OnNSYS_CONFIRM_CMDMOS);

        this.SpecialMsgHandlerFns.Add("NSYS_NOINIT_NOTICKET", (SpecialMSGHander)this.OnNSYS_NOINIT_NOTICKET);
        this.SpecialMsgHandlerFns.Add("NSYS_NOINIT_CLEARITEM", (SpecialMSGHander)this.OnNSYS_NOINIT_NOTICKET);
        
        this.SpecialMsgHandlerFns.Add("NSYS_AUTOBATTLE_COMPLETED", (SpecialMSGHander)this.OnNSYS_AUTOBATTLE_COMPLETED);

        this.SpecialMsgHandlerFns.Add("CHATLOG_CWar_AIMatching", (SpecialMSGHander)this.OnCHATLOG_CWar_AIMatching);
        // Reached only when this ID goes through OnMsg. OnMsgFromServer handles the same ID itself
        // and does not call OnMsg.
        this.SpecialMsgHandlerFns.Add("USERLOG_GaRoulette_GetLog", (SpecialMSGHander)this.OnUSERLOG_GaRoulette_GetLog);
        this.SpecialMsgHandlerFns.Add("GAWSYS_GUILDAREA_ALARM", (SpecialMSGHander)this.OnGAWSYS_GUILDAREA_ALARM);
        // 길드 탈퇴 관련
        this.SpecialMsgHandlerFns.Add("USERLOG_Guild_Disband", (SpecialMSGHander)this.OnUSERLOG_Guild_Leave);
        this.SpecialMsgHandlerFns.Add("USERLOG_Guild_Withdraw", (SpecialMSGHander)this.OnUSERLOG_Guild_Leave);
        this.SpecialMsgHandlerFns.Add("USERLOG_Guild_Banned", (SpecialMSGHander)this.OnUSERLOG_Guild_Leave);

        this.SpecialMsgHandlerFns.Add("GCSYS_GCHAOS_ENDTIME", (SpecialMSGHander)this.OnGCSYS_GCHAOS_ENDTIME);

        this.SpecialMsgHandlerFns.Add("GASYS_LEGACY_NOSPIRIT", (SpecialMSGHander)this.OnGASYS_LEGACY_NOSPIRIT);// '영령의 노기 문파 재료 대체 불가'
    }
    /// <summary>
    /// IDs with no entry pass through without any effect.
    /// </summary>
    private void CheckSpecialMSGHandler(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        if(this.SpecialMsgHandlerFns.Contains(MSGS_ID))
        {
            ((SpecialMSGHander)this.SpecialMsgHandlerFns[MSGS_ID])(MSGS_ID, cmdid, xxxlist);
        }
    }

    // 다른 유저가 로그인 해서 들어올때.
    private void OnUSERLOG_Login(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // xxxlist[0] is the player who logged in. Only players CSPlayer already knows are marked,
        // and only then are the guild war and guild chat tab refreshed.
        if (xxxlist != null && xxxlist.Count > 0)
        {
            long mAID = xxxlist[0];
            PlayerInfoManager playerinfo = CSPlayer.Instance.GetPlayerInfo(mAID);
            if (playerinfo != null)
            {
                playerinfo.UpdateNormalData(VarName.LoginState, (long)1);
                GUIManager.Instance.UpdateGuildWar();
                string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/ChattingUI/5101_WIN_ChatingOutput");
                GUIManager.Instance.UpdateControlSpecial<BitToggle>(winPath, "5101_TAB_Guild", null, 0L, 0L);
            }
        }
    }

    private void OnUSERLOG_City_Attacked(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // Toggles the attack warning window for a player CSPlayer knows: the first message creates
        // the window and starts its animation, and the next one deletes it. Example: two attacked
        // messages in a row leave no window.
        if (xxxlist != null && xxxlist.Count > 0)
        {
            long AID = xxxlist[0];
            if (CSUtils.IsDebug()) Debug.Log("OnUSERLOG_City_Attacked = " + AID);
            PlayerInfoManager playerinfo = CSPlayer.Instance.GetPlayerInfo(AID);
            if (playerinfo != null)
            {
                string WIN_AttackState = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5141_WIN_AttackState");

                BitWindow winorigin = GUIManager.Instance.FindGUIWindow(WIN_AttackState);
                if (winorigin == null)
                {
                    winorigin = GUIManager.Instance.AddGUIObject(WIN_AttackState, (long)GUIStateKeyValueName.KeyValueNameKID, AID);

                    if (winorigin != null)
                    {
                        BitAniBox AniLight = winorigin.GetControlByType<BitAniBox>("5141_BOX_AttackState");
                        AniLight.StartBoxAni();	
                    }
                }
                else
                    GUIManager.Instance.DeleteGUIObject(winorigin, 0.0f);
            }
        }
    }

    private void OnUSERLOG_City_LordDefensed(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        if (xxxlist != null && xxxlist.Count > 0)
        {
            long mAID = xxxlist[0];
            PlayerInfoManager playerinfo = CSPlayer.Instance.GetPlayerInfo(mAID);
            if (playerinfo != null)
            {
                // Lord defense removes the attack window and toggles the defense window in the
                // same way.
                GUIManager.Instance.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5141_WIN_AttackState"), 0f);
                


                string WIN_DefenseState = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5144_WIN_DefenseState");
                BitWindow winorigin = GUIManager.Instance.FindGUIWindow(WIN_DefenseState);
                if(winorigin == null)
                {
                    winorigin = GUIManager.Instance.AddGUIObject(WIN_DefenseState, (long)GUIStateKeyValueName.KeyValueNameKID, mAID);
                    BitAniBox AniLight = winorigin.GetControlByType<BitAniBox>("5144_BOX_DefenseState");
                    AniLight.StartBoxAni();	
                }
                else
                    GUIManager.Instance.DeleteGUIObject(winorigin, 0.0f);
            }
        }
        else
        {
            if (CSUtils.IsDebug()) Debug.Log("xxxlist is null");
        }
    }

    private void OnUSERLOG_Defence_Success(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // Shared by all the defense outcome IDs and the takeaway text box: deletes both state
        // windows by path.
        GUIManager.Instance.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5141_WIN_AttackState"), 0f);
        GUIManager.Instance.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5144_WIN_DefenseState"), 0f);
    }

    private void OnUSERLOG_GAIN_CMD(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        if (xxxlist != null && xxxlist.Count > 0)
        {
            long mCmdID = xxxlist[0];
            long cmdType = 0L;
            // The third entry is the command type, 0 when absent. A negative value suppresses the
            // gain popup while the text box still prints. Example: a list of [id, n, -1] prints
            // only the text box.
            if (xxxlist.Count > 2)
            {
                cmdType = xxxlist[2];
            }
            if (cmdType >= 0)
            {
                GUIManager.Instance.OpenGainCmd(mCmdID);
            }
            GUIManager.Instance.PrintTextBoxCmd(mCmdID);
        }
    }

    private void OnUSERLOG_GAIN_ITEM(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        if (xxxlist != null && xxxlist.Count > 0)
        {
            long itemID = xxxlist[0];
            long itemCount = 0L;
            // The second entry is the count and the third the type, each 0 when absent. A negative
            // type skips the popup, while the text box, halidom box, support item and store alarms
            // update for every gain.
            if (xxxlist.Count > 1)
            {
                itemCount = xxxlist[1];
            }
            long itemType = 0L;
            if (xxxlist.Count > 2)
            {
                itemType = xxxlist[2];
            }
            if (itemType >= 0)
            {
                GUIManager.Instance.OpenGainItem(itemID, itemCount);
            }
            GUIManager.Instance.PrintTextBoxItem(itemID, itemCount);
            GUIManager.Instance.UpdateReturnHalidomBox(itemID);

			CSSupportManager.Instance.Update_UI_OnceItem(itemID);
			// 알림 New 갱신체크(상점)
			GUIManager.Instance.CheckStoreAlarm();
			GUIManager.Instance.CheckHUDStoreAlarm();

        }
    }

    /// <summary> 커맨더가 레벨 업을 하여, 커맨더 습득을 할 수 있다 </summary>
    private void OnUSERLOG_Cmd_LevelUp(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        if (xxxlist != null && xxxlist.Count > 0) {
            // Any non-empty list sets the commander alarm; its contents are not read.
            GUIManager.Instance.IsCmdAlarmState = true;
        }
    }

    private void OnSYS_LogOut_BanishmentChatOff(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // Banishment drops both the game and the login connection as soon as the message arrives,
        // before any click.
        CSGameConnector.Instance.Disconnect();
        CSLoginConnector.Instance.Disconnect();
        if (CSUtils.IsDebug()) Debug.Log("채팅 접속 끊었음..  ");
    }

    private void OnTEXTBOX_MASTER_DEFENCE(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        BattleViewForDesign.Instance.IsMasterofOtherUser = true;
        if (CSUtils.IsDebug()) Debug.Log("상대방의 주군이 대신 방어중이라 전투에 대신나왔다는 메세지. ");
    }

    private void OnSYS_LogIn_DoubleOut(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // On arrival, the double-out logout drops only the game connection; the click handler
        // later disconnects the login link.
        CSGameConnector.Instance.Disconnect();
    }

    private void OnSYS_LogOut_Double(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // Defers SYSLogOutDouble by 0.8 seconds through SGTimer.
        SGTimer.ReserveFunctions(0.8f, "SYSLogOutDouble", null);
    }

    private void OnCHATLOG_ItemBuff_Start(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // Selecting the current toggle again refreshes the buff view.
        BitToggle curToggle = PlayerBuffViewController.Instance.GetCurToggle();
        PlayerBuffViewController.Instance.SelectPlayerBuffViewMenu(curToggle);
    }

    private void OnNSYS_PERIOD_COMPLETED_ITEM(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        GUIManager.Instance.DeleteQuestDialogPvpUI(); // 0페이지로 초기화 되기 때문에, 0페이지 이외에는 다 지워주는 많은 양의 계산이 필요해 진다.. 그래서 아에 창을 다 닫아버림.
        // Requires at least one entry, the expired item ID. The follow-up CHATLOG_ItemBuff_End
        // goes back through OnMsg, including its own special handler lookup, before the buff view
        // is refreshed.
        long itemID = xxxlist[0];
        Instance.OnMsg("CHATLOG_ItemBuff_End", itemID);
        BitToggle curToggle = PlayerBuffViewController.Instance.GetCurToggle();
        PlayerBuffViewController.Instance.SelectPlayerBuffViewMenu(curToggle);
    }

    private void OnGWARSYS_REENTRY_WARNING(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // Arrival sets the display block and resets the winner team. The click handler's Cancel
        // branch lifts the block.
        CSUtils.Instance.IsDisalbeDisPlay = true;
        GUIManager.Instance.GWarwinnerTeamType = 0L;

    }

    private void OnCHATLOG_Trade_Sell_Goods(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        GUIManager.Instance.IsTradeAlarmState = true;
    }

    /// <summary> 빈 슬롯이 없을 때 이름 변경 창을 닫는다. </summary>
    private void OnNSYS_NO_INVENTORY(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
		// The rename window is closed as soon as the no-inventory message arrives.
		GUIManager.Instance.Delete_5153_WIN_ChangedName();
    }

    /// <summary> 커맨더 초기화가 완료 되었음. </summary>
    private void OnNSYS_CONFIRM_CMDMOS(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // Each CMDMOS and hero change result ends up here on arrival.
        GUIManager.Instance.OnReceiveInitMos();
    }

    /// <summary> 커맨더 재배치 요청했는데, 티켓이나 청소권이 없을때 </summary>
    private void OnNSYS_NOINIT_NOTICKET(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // Both the no-ticket and clear-item failures report through the same fail callback.
        GUIManager.Instance.OnReceiveInitMosFail();
    }

    private void OnNSYS_AUTOBATTLE_COMPLETED(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        // Closes both auto battle dialogs through DeleteMsgUI, which runs their handlers with
        // Cancel and acts only on windows that are found.
        this.DeleteMsgUI("NSYS_AUTOBATTLE_STOP");
        this.DeleteMsgUI("NSYS_AUTOBATTLE_PROMPT");
    }

    private void OnCHATLOG_CWar_AIMatching(string MSGS_ID, long cmdid, List<long> xxxlist)
    {
        if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.DEMONKEY)
            GUIManager.Instance.Add_5171_WIN_RightBattleAI();
    }

    private void OnUSERLOG_GaRoulette_GetLog(string MSGS_ID, long cmdid, List<long> xxxlist) {
        // The roulette view is refreshed first, so it updates even if building the text below
        // fails.
        GUIManager.Instance.Update_GuildRouletteMain();

        // The StringBuilder is capped at 64 characters. An Append past that cap, or a list with
        // fewer than three entries, throws, and the empty catch leaves StrRouletteResult
        // unchanged.
        try {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(32, 64);

            builder.Append(GUIManager.Instance.FUN_STR_AGITRESOURCE_TYPE(xxxlist[1]));
            builder.Append(" ");
            builder.Append(CSUtils.Instance.GetString_Currency(xxxlist[2]));
            builder.Append(LanvoTra.StringManager.Instance.GetString_KR(3900585));	// 3900585	개를
            builder.Append(" ");
            builder.Append(LanvoTra.StringManager.Instance.GetString_KR(3900344));	// 3900344	획득
            GUIManager.Instance.StrRouletteResult = builder.ToString();

            // Length is cleared first because setting Capacity below the current Length throws;
            // with Length at 0, Capacity can drop to 0.
            builder.Length = 0;
            builder.Capacity = 0;
        }
        catch {
        }
    }

    /// <summary> 투표가 열려서, '원하시는 지역을 탈환하여... ' 로그가 나왔음.  </summary>
    private void OnGAWSYS_GUILDAREA_ALARM(string MSGS_ID, long cmdid, List<long> xxxlist) {
        if (CSPlayer.Instance.GetCurSpecialState() != SPECIALSTATE.DEMONKEY) // 배경화면이 주성일때는  좌측 성공이랑 합쳐진 대화창을 쓰니까.. 오른쪽은 처리할필요가 없음.        
            GUIManager.Instance.Open5906_WIN_AWarAlert();
    }

    /// <summary> 길드를 탈퇴 했을때... 등등....? </summary>
    private void OnUSERLOG_Guild_Leave(string MSGS_ID, long cmdid, List<long> xxxlist) {
        if (xxxlist != null && xxxlist.Count > 0) {
            long senderAID = xxxlist[0];
            // Only when the player who left is this player does the background view check its
            // guild-related state.
            if (CSPlayer.Instance.GetAID() == senderAID) {
                // 내가 처리된 경우 주군보로...
                CSBackGroundViewController.Instance.CheckGuildRelated();
            }
        }
    }

    /// <summary> 치성전이 끝나서, 시스템 메시지가 옴. </summary>
    private void OnGCSYS_GCHAOS_ENDTIME(string MSGS_ID, long cmdid, List<long> xxxlist) {
        GuildManager.Instance.ResetGuildChaosRankList(); // 랭킹 정보 초기화.
        GUIManager.Instance.Update_5917_WIN_HUD_GChaosRank(); // 5917 랭킹 창 갱신.
    }

    /// <summary> 영령의 노기는 문파 재료가 없으면 VIP 문파 스탭 카드를 대체재로 쓸수 없다는 오류 메시지 발생 시 </summary>
    private void OnGASYS_LEGACY_NOSPIRIT(string MSGS_ID, long cmdid, List<long> xxxlist) {
        // Cancels the HellGate guild reservation when this error arrives.
        Reservation.Instance.cancel(ContentsEnum.GUILD_HellGate);
    }

    #endregion 특별히 처리해줘야 하는 핸들러들
}
