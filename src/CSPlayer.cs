/*
 * Holds the client's session state as one Unity object that persists across scene loads: login
 * data, chat channel table, server time offset, and cached PlayerInfoManager data for the local
 * player and for other players keyed by AID. Item and commander lookups search the player's own
 * data first, then other players' caches, then mail and trade data, and return the first match.
 * UpdateNormalData stores incoming variable batches and, only once the DB download is done and the
 * map scene is active, forwards each change with its old value to CSObserverProcess. The tax,
 * population and stipend figures combine building levels, bonus variables and CSV config values
 * with integer percent arithmetic.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zenmelix.Unity.Gui;
using LanvoTra.PlayerData;
using LanvoTra;

public partial class CSPlayer : MonoBehaviour
{
	private long _authCode;

	public long AuthCode
	{
		get { return _authCode; }
		set { _authCode = value; }
	}

	private Rect
		TitleBGPosition = new Rect(20, 50, 400, 600);

	private long _curdunID;
	public long CurDunID
	{
		get { return _curdunID; }
		set {_curdunID = value; }
	}

	private long _tempAutoDungeonID;
	public long TempAutoDungeonID
	{
		get { return _tempAutoDungeonID; }
		set { _tempAutoDungeonID = value; }
	}

	private DateTime _autoBattle_expireTime;
	public DateTime AutoBattle_expireTime
	{
		get { return _autoBattle_expireTime; }
		set { _autoBattle_expireTime = value; }
	}

	public CMDQUEUE m_CMDQueue = new CMDQUEUE();

	public string TempBuildingMSG;
	private bool m_isNocmdState_LowlevelMSG;
	public bool ShouldReopenWatchedLordWindow;
	public bool IsRepeatChaosAttack;
	private MouseState _curmousestate = MouseState.Default;
	private GameObject _sourceGO;
	private BitControl _sourceContainer;
	private int _sourcerow;
	private int _sourcecolumn;
	private long _sourceKeyValue;
	private bool _isReservedReqMove;
	private int _des_xPos;
	private int _des_yPos;
	private bool _isCreatedCharacter;
	private string m_MobileBindID;
	private SPECIALSTATE _playerSpecialState;
	private bool _isESSOpend;
	public BGMapState BeforeMapState;
	private long _playingSecCount;
	private long _timeSynchErrorCount;
	private List<PresentReturnInfo> m_presentReturnInfo = new List<PresentReturnInfo>();
	private List<WatchedLordInfo> m_watchedLordList = new List<WatchedLordInfo>();
	public List<long> m_hellGateTroopPos = new List<long>();
	private List<long> myChatBanList = new List<long>();
	private List<long> m_RecommenderList = new List<long>();
	private long _curChatChannelID = 1000;
	private ChatChannel _curChatChannel = ChatChannel.DEFAULT;
	private SceneName _isTitleScene = SceneName.SCN_Title;
	public readonly long BattleTurnInfoCMDSize = 6;
	public float frequency = 0.15f;
	private readonly float diffUpdate = 1f;

	private static CSPlayer _instance;
	/// <summary>
	/// The first read finds the CSPlayer in the scene with FindObjectOfType, caches it, and marks
	/// its GameObject DontDestroyOnLoad so scene loads keep it; later reads return the cached
	/// reference.
	/// </summary>
	public static CSPlayer Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = FindObjectOfType<CSPlayer>();
				DontDestroyOnLoad(_instance.gameObject);
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Keeps the first CSPlayer as the only one; a second copy destroys itself. This relies on
	/// Instance having been read before the copy wakes, because Awake never sets _instance. The
	/// first CSPlayer, bound by Instance before it woke, stays.
	/// </summary>
	private void Awake()
	{
		if(_instance != null && _instance != this)
			Destroy(gameObject);
	}

	public void Init()
	{
		// Clears the channel table, chat ban list, recommender list and every cached player record
		// before the reservations are registered, so a new session starts from empty state.
		ResetChannelInfo();
		ResetChatBanList();
		ResetRecommenderList();
		ResetPlayerInfo();
		InitHellGateTroopsPos();
		// Registers a CWar and a FreeWar object, each built with 1, with the Reservation singleton
		// under their ContentsEnum keys.
		RENNOTIA.Reservation.CWar cwar = new RENNOTIA.Reservation.CWar(1);
		RENNOTIA.Reservation.Reservation.Instance.reserve(RENNOTIA.Reservation.ContentsEnum.CWar, cwar);
		RENNOTIA.Reservation.FreeWar freeWar = new RENNOTIA.Reservation.FreeWar(1);
		RENNOTIA.Reservation.Reservation.Instance.reserve(RENNOTIA.Reservation.ContentsEnum.FreeWar, freeWar);
		// The config value is read here only so that debug builds can log it.
		long buhwalCount = CSVDataParser.Instance.GetCSVIntData("ConfigVar", "CF_PAR1", "Gwar_Buhwal_Count");
		if (CSUtils.IsDebug())
		{
			Debug.Log("Gwar_Buhwal_Count " + buhwalCount);
		}
	}

	private void OnGUI()
	{
		// Redrawn on every GUI pass, but the buttons appear only for a GM; MoveServer requests a
		// game server change, and Clear and OnOff each set the debug string to empty.
		bool isGM = Instance.IsGM();
		if (isGM)
		{
			if (GUI.Button(new Rect(160, 100, 100, 20), "MoveServer"))
				Instance.ReqChangeGameServer();
			if (GUI.Button(new Rect(160, 125, 40, 20), "Clear"))
				GlobalConfig.Instance.SetDebugString(string.Empty);
			if (GUI.Button(new Rect(130, 125, 30, 20), "OnOff"))
				GlobalConfig.Instance.SetDebugString(string.Empty);
		}
	}




	private string _myID;
	public string myID
	{
		set { this._myID = value; }
		get { return this._myID; }
	}

	private string _myPasswd;
	public string myPasswd
	{
		set { this._myPasswd = value; }
		get { return this._myPasswd; }
	}

	private bool _isRepeatRaid = false;
	public bool IsRepeatRaid
	{
		get { return _isRepeatRaid; }
		set { _isRepeatRaid = value; }
	}

	private bool _isRepeatManToMan = false;
	public bool IsRepeatManToMan
	{
		get { return _isRepeatManToMan; }
		set { _isRepeatManToMan = value; }
	}



	public PlayerInfoManager myPlayerInfoManager = new PlayerInfoManager();
	private Dictionary<long, PlayerInfoManager> _otherPlayerInfoManager = new Dictionary<long, PlayerInfoManager>();
	public Dictionary<long, PlayerInfoManager> OtherPlayerInfoManager
	{
		get { return _otherPlayerInfoManager; }
	}
	public void ResetPlayerInfo()
	{
		// Each cached manager for another player is Reset before the dictionary is cleared, so a
		// reference still held elsewhere sees reset data instead of the previous session's values.
		myPlayerInfoManager.Reset();
		IDictionaryEnumerator enumerator = (IDictionaryEnumerator)OtherPlayerInfoManager.GetEnumerator();
		while (enumerator.MoveNext())
		{
			(((PlayerInfoManager)enumerator.Value)).Reset();
		}
		OtherPlayerInfoManager.Clear();
		if (CSUtils.IsDebug())
		{
			Debug.Log("ResetPlayerInfo " );
		}

	}


	public void ResetOtherPlayerMainNationInfo()
	{
		// Removes the player-nation entry from every cached other player but keeps the managers
		// and their other data.
		IDictionaryEnumerator enumerator = (IDictionaryEnumerator)OtherPlayerInfoManager.GetEnumerator();
		while ((enumerator.MoveNext()))
		{
			((PlayerInfoManager)enumerator.Value).DeleteNation(GlobalVar.CONST_PLAYERNATIONID);
		}
		if (CSUtils.IsDebug())
		{
			Debug.LogWarning("ResetOtherPlayerMainNationInfo " );
		}

	}
	public void ResetOtherAINationInfoInMyNation()
	{
		myPlayerInfoManager.DeleteNation(GlobalVar.CONST_OTHERNATIONID);
	}


	public bool IsBuyable(long ItemOID)
	{
		// An item with a positive once-quest ID can't be bought after the local player has
		// completed that quest; an ID of zero or below always counts as buyable, and moreInfo is
		// discarded.
		long QCID = CSItemBasicInfo.Instance.Get_QuestID_OnceItem(ItemOID);
		string moreInfo;
		if (QCID > 0 && GetPlayerInfo(0).Is_QuestCom_OnceItem(QCID, out moreInfo) == true)
			return false;

		return true;
	}
	public PlayerInfoManager GetPlayerInfo(long AID = 0)
	{
		// AID 0 and the player's own AID both mean the local player; an unknown AID gets a new
		// empty manager stamped with PAID and cached, so this never returns null and two calls
		// with the same AID return the same object.
		if (AID == 0 || AID == GetAID())
			return myPlayerInfoManager;

		if (OtherPlayerInfoManager.ContainsKey(AID))
			return OtherPlayerInfoManager[AID];
		
		PlayerInfoManager pm = new PlayerInfoManager();
		OtherPlayerInfoManager[AID] = pm;
		pm.PAID = AID;
		return pm;
	}
	private DateTime _serverTime = new DateTime();
	private DateTime _standartTime = new DateTime();
	private RequestOtherPlayerInfoType  _isRequestingOtherPlayerInfo = RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_NONE;
	public RequestOtherPlayerInfoType IsRequestingOtherPlayerInfo
	{
		get { return _isRequestingOtherPlayerInfo; }
		set { _isRequestingOtherPlayerInfo = value; }
	}

	public void RequestOtherUserinfo(RequestOtherPlayerInfoType type, long userAID)
	{
		// Only one request can be in flight: while IsRequestingOtherPlayerInfo is not NONE, calls
		// only log in debug builds.
		if (userAID > 0 && IsRequestingOtherPlayerInfo == RequestOtherPlayerInfoType.RequestOtherPlayerInfoType_NONE)
		{
			long myAID = Instance.GetAID();
			// The target AID is sent as a variable first, then the cached record for that player
			// is reset so the reply doesn't mix with stale values, and then the request command
			// goes out.
			CSGameConnector.Instance.SendVarOne(17, userAID, VarOwnerType.DataVarValueList, myAID);
			GetPlayerInfo(userAID).Reset();
			CSGameConnector.Instance.SendCommandOne(PacketCommandID.REQ_OTHER_PLAYER_INFO, VarOwnerType.CommandOwnerType, myAID);
			IsRequestingOtherPlayerInfo = type;
		}
		else if (CSUtils.IsDebug())
		{
			Debug.Log(" 다른 유저 정보 요청중임.");
		}
	}

	private bool _IsDBDataDownLoaded = false;
	public bool IsDBDataDownLoaded	//PlayerInfo 정보를 DB로 부터 로딩완료 되었냐?
	{
		get { return _IsDBDataDownLoaded; }
		set { _IsDBDataDownLoaded = value; }
	}

	/// <summary>
	/// Local clock minus the server's standard time, set in SetStandardTime; positive when the
	/// local clock is ahead.
	/// </summary>
	private TimeSpan _DiffTimeServer;		// 서버와 차이
	public DateTime ServerTime
	{
		get{ return _serverTime; }
		set{ _serverTime=value; }
	}

	public DateTime StandardTime
	{
		get{ return _standartTime; }
	}
	private void SetServerTime(Int64 len, params Byte[] inputBuf)
	{
		// GetConvertedDateTime reads the buffer at fixed offsets; len is passed along but not used
		// to bound the read.
		ConvertServerTimeToClient(len, out _serverTime, inputBuf);
	}
	private void SetStandardTime(Int64 len, params Byte[] inputBuf)
	{
		ConvertServerTimeToClient(len, out _standartTime, inputBuf);
		// Example: if the local clock reads 12:00:05 when a standard time of 12:00:00 arrives, the
		// offset is +5 s.
		_DiffTimeServer = DateTime.Now.Subtract(_standartTime);		// diff
	}
	public TimeSpan GetDiffTimeWithServerTime(DateTime time)
	{
		// Positive when the given time is later than the last received ServerTime.
		return time.Subtract(ServerTime);
	}
	public DateTime GetCurSyncTime()
	{
		// Returns the local clock minus the stored offset: with +5 s, local 12:10:05 gives
		// 12:10:00; with −3 s, the first branch adds 3 s.
		if (_DiffTimeServer.TotalSeconds < 0)
		{
			DateTime t = System.DateTime.Now.Add(-(_DiffTimeServer));
			return t;
		}
		else
		{
			DateTime t = System.DateTime.Now.Subtract(_DiffTimeServer);
			return t;
		}
	}

	//leftSec
	public TimeSpan GetLeftTime(long leftSec)
	{
		// Measures the end moment StandardTime + leftSec against ServerTime: with StandardTime
		// 10:00:00, ServerTime 10:00:30 and leftSec 120, the result is 90 s.
		return GetDiffTimeWithServerTime(StandardTime.AddSeconds(leftSec));
	}


	private void ConvertServerTimeToClient(Int64 len, out DateTime time, params Byte[] inputBuf)
	{
		time = GetConvertedDateTime(len, inputBuf);
	}

	public static DateTime GetConvertedDateTime(Int64 len, params Byte[] inputBuf)
	{
		// The buffer holds eight consecutive Int16 fields (16 bytes) in BitConverter's machine
		// byte order; date and week are read but not used in the result. A shorter buffer makes
		// BitConverter throw, and an invalid field makes the DateTime constructor throw
		// ArgumentOutOfRangeException.
		int index = 0;
		Int16 year = System.BitConverter.ToInt16(inputBuf, index);		index += sizeof(Int16);
		Int16 month = System.BitConverter.ToInt16(inputBuf, index);		index += sizeof(Int16);
		Int16 date = System.BitConverter.ToInt16(inputBuf, index);		index += sizeof(Int16);	// 0
		Int16 day = System.BitConverter.ToInt16(inputBuf, index);		index += sizeof(Int16);
		Int16 hour = System.BitConverter.ToInt16(inputBuf, index);		index += sizeof(Int16);
		Int16 min = System.BitConverter.ToInt16(inputBuf, index);		index += sizeof(Int16);
		Int16 sec = System.BitConverter.ToInt16(inputBuf, index);		index += sizeof(Int16);
		Int16 week = System.BitConverter.ToInt16(inputBuf, index);		index += sizeof(Int16);
		return new DateTime(year, month, day, hour, min, sec);			// 에러나면 뻑!
	}
	
	public bool IsMyChampion(long a_CMDUID)
	{
		// Checks only the local player's manager; unlike GetCommander, it does not search other
		// players, mail or trade.
		bool IsChampion = false;
        Commander commander = myPlayerInfoManager.GetCommander(a_CMDUID);
		if (commander != null)
		{
			IsChampion = true;
		}
		return IsChampion;
	}

	public long GetOriginCMDID(long cmd_id)
	{
		long originCmd = 0;
		
		// Uses the full GetCommander search, so the origin ID can come from another player's, mail
		// or trade commander; returns 0 when nothing is found or cmd_id is zero or below.
		Commander com = GetCommander(cmd_id);
		if (com != null)
		{
			com.GetData((long)DataVar.eD.CmdNormalVar.CMD_ORIGIN_CMDID, out originCmd);
			return originCmd;
		}

		return originCmd;
	}



	

	public bool IsFreewarIng()
	{
		long state;
		// True only when the global Freewar_State is exactly 1.
		GlobalInfo.Instance.GetData((long)DataVar.GlobalInfoEn.Freewar_State, out state);
		if (state == 1)
			return true;
		return false;
	}

	public bool IsWaitingPVP()
	{
		long val;
		// True only when PVPMatching can be read without the error value and is positive.
		if (myPlayerInfoManager.GetPlayerNormalData((long)DataVar.ePlayerVar.PVPMatching, out val) != GlobalVar.ErrorValue)
		{
			if (val > 0)
				return true;

			return false;
		}
		return false;
	}



	public long GetAID()
	{
        long Aaid;
		// Returns 0 before PAID is available, which GetPlayerInfo also reads as "the local
		// player".
		if (GlobalVar.Instance.GetMyVar((long)DataVar.ePlayerCommonVar.PAID, out Aaid))
			return Aaid;
		
		return 0;
	}
	long _curSelectedFormationID = 0;	// 현재 UI서 선택된 연대 UID
	public long CurSelectedFormationID
	{
		set { _curSelectedFormationID = value; }
		get { return _curSelectedFormationID; }
	}


	private void LogOutFromAnotherUser_Clicked(object source, ClickEventArgs e)
	{
		// Click handler that goes back to the title scene.
		ResourceMgr.Instance.LoadLevelTitleScene();
	}

	public void ForceDisconnectButton_Clicked()
	{
		if (CSUtils.IsDebug())
			Debug.Log("ForceDisconnectButton_Clicked");

        // Tells the login server to close the connection, then shows the double-login message.
        CSLoginConnector.Instance.SendCommandOne(PacketCommandID.CONNECTION_CLOSE, VarOwnerType.CommandOwnerType, 0);
		MsgSystem.Instance.OnMsg("SYS_LogIn_DoubleOut");
	}

	void OnLoginChattingServer()
	{
	}



	public void ResetChannelInfo()
	{
		ChannelInfoHashTable.Clear();
	}

	public long CountChannelInfoOnMe()
	{
		return ChannelInfoHashTable.Count;
	}


	/// <summary>
	/// Keyed by channel name string with ChannelInfo values, so there is at most one entry per
	/// name.
	/// </summary>
	public Hashtable ChannelInfoHashTable = new Hashtable();

	public void AddChannelInfo(ChannelInfo info)
	{


		// Hashtable.Add throws on a duplicate key; removing first makes a newer ChannelInfo
		// replace an older one with the same name.
		DeleteChannelInfo(info);
		ChannelInfoHashTable.Add(info.channelName, info);
	}

	public void DeleteChannelInfo(ChannelInfo info)
	{

		ChannelInfoHashTable.Remove(info.channelName);
	}

	public long GetChannelID(string channelName)
	{
		// Returns −1 when the name is not in the table.
		if (ChannelInfoHashTable.ContainsKey(channelName) == true)
		{
			return ((ChannelInfo)ChannelInfoHashTable[channelName]).channelID;
		}
		return -1;
	}

	public bool FindChannelInfo(string channelName, out ChannelInfo info)
	{

		// On a miss, info is still a new ChannelInfo with channelID 0, so callers can read it
		// without a null check.
		if (ChannelInfoHashTable.ContainsKey(channelName) == true)
		{
			info = (ChannelInfo)ChannelInfoHashTable[channelName];
			return true;
		}
		else
		{
			info = new ChannelInfo();
			info.channelID = 0L;
			return false;
		}
	}


	public void InitOtherNationInfo()
	{
		// Removes the commanders of the local player's OTHER nation but keeps the nation itself.
		Nation nation = myPlayerInfoManager.GetNation((int)NationID.OTHER);
		if (nation != null)
			nation.DeleteAllCommander();
	}

	public long GetPlayerData(long keyvalue, long varName)
	{
		return myPlayerInfoManager.GetPlayerData(keyvalue, varName);
	}


	public void UpdateNormalData(PlayerInfoManager playerInfoManager, long varName, long value)
	{
		bool IsChange;
		// Stores one value without notifying observers, unlike the list overload; the change flag
		// is discarded.
		playerInfoManager.m_NormalData.UpdateVar(varName, value, out IsChange);
	}



	public void UpdateNormalData(PlayerInfoManager playerInfoManager, List<VarDataPair> DataList, long AID)
	{
		// Works in three steps: capture old values, write the whole batch, then dispatch per
		// variable. Handlers that read other variables therefore see the values from the same
		// batch.
		long oldGID = 0;
		if (IsDBDataDownLoaded && GetAID() == AID)
		{
			playerInfoManager.m_NormalData.GetData((long)DataVar.ePlayerVar.GID, out oldGID);
		}
		SPECIALSTATE specialState = GetCurSpecialState();
		// So is the tutorial step, which the Level_Up_Complete handler gets as its old value.
		long oldLevelUpTutorial = playerInfoManager.GetPlayerData(0, (long)DataVar.eD.PlayerVar.Level_Up_N_Tutorial);
		// oldValues[i] lines up with DataList[i]; it must be captured before UpdateDataPair, or
		// the old values would equal the new ones.
		List<long> oldValues = DataList.ConvertAll(d => playerInfoManager.GetPlayerData(0, d.Var));
		playerInfoManager.m_NormalData.UpdateDataPair(DataList);

		// During the initial load, or outside the map scene, values are stored without any
		// observer notification.
		if (IsDBDataDownLoaded == false) return;
		if (IsTitleScene != SceneName.SCN_Map) return;
		long myAID = GetAID();

		for (int i = 0; i < DataList.Count; i++)
		{
			VarDataPair info = DataList[i];
			// For the local player each variable has its own handler call; for other players only
			// GID is forwarded.
			if (myAID == AID)
			{
				if (info.Var == (long)DataVar.ePlayerVar.Race)
				{
					// Class is read after the batch was written, so a Class value from the same
					// batch is already applied.
					long Class = myPlayerInfoManager.GetPlayerData(0, (long)DataVar.eD.PlayerVar.Class);
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, Class);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Gender)
				{
					// Race is read after the write, the same as in the Class branch below.
					long Race = myPlayerInfoManager.GetPlayerData(0, (long)DataVar.eD.PlayerVar.Race);
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, Race);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Class)
				{
					long Race = myPlayerInfoManager.GetPlayerData(0, (long)DataVar.eD.PlayerVar.Race);
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, Race);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Favor_CMD_Count)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.NewMail)
				{
					// The mailbox is read after UpdateDataPair has run, so a MailBox value sent in
					// the same batch is already stored.
					long oldMail = myPlayerInfoManager.GetPlayerData(0, (long)DataVar.eD.PlayerVar.MailBox);
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, oldMail);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Art_cmd_uid)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Freewar_cmd_uid)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Mileage_Current_Month)
				{
					long oldMileage = oldValues[i];
					if (CSUtils.IsDebug())
						Debug.Log("oldMileage " + oldMileage);

					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, oldMileage);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.CheckNationPrestige_Tax)
				{
					long oldValue = oldValues[i];
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, oldValue);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Level_Up_Complete)
				{
					long oldPC = oldLevelUpTutorial;
					long newLevel;
					// Level and NationID are read after the write, so a level-up that changes them
					// in the same batch passes the new values.
					myPlayerInfoManager.GetPlayerNormalData((long)DataVar.ePlayerVar.Level, out newLevel);
					long newNation;
					myPlayerInfoManager.GetPlayerNormalData((long)DataVar.ePlayerVar.NationID, out newNation);
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, oldPC, newLevel, newNation);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Level_Up_N_Tutorial)
				{
					long oldPC = oldValues[i];
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, oldPC);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Favor_CMD_UID)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.SessionIndex)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.AutoBattle_dun_uid)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Autobattle_ex_accel)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.NationPrestige)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.FormationPoint)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.PresetFormationCount)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.OpenFormationCount)
				{
					// specialState was captured before the batch was written.
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, (long)specialState);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.BossRaidStep)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value);
					// A BossRaidStep change also makes the GUI recheck the guild applicant state.
					MelbeTra.GUIManager.Instance.CheckIsGuildApplicant();
				}
				else if (info.Var == (long)DataVar.ePlayerVar.CK_9120)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.AutoBattle_DeleteMode)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.PublishingSuggestionCount)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.GID)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.PrivateTradeTransfromCount)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.GlagponBetting_count)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.SuccessionSoulUpgrade)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.AutoBattle_statistics)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.AutoBatlle_msg)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.World_Boss_State)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.GuildNotice)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.Guild_Doante_Pos)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.WantedList_IsHere)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.PVPMatching)
				{
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value);
				}
				else if (info.Var == (long)DataVar.ePlayerVar.CharacterRotation)
				{
					// The sync time is read after the write, so a value sent in the same batch is
					// used.
					long CharacterRotationSynchTime = myPlayerInfoManager.GetPlayerData(0, (long)DataVar.eD.PlayerVar.CharacterRotationSynchTime);
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, CharacterRotationSynchTime);
				}
				else if (info.Var == (long)PLAYER.PLY_AUTOBAT_LEFTTURN)
				{
					// The auto battle's runs to go: the new and old count and its kind (21172).
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, oldValues[i], myPlayerInfoManager.GetPlayerData(0, 21172));
				}
				else
				{
					// The player keys of the observer table (silver, fame, troops...) get the new and old value.
					CSObserverProcess.Instance.ProcessRespons(info.Var, info.Value, oldValues[i]);
				}
			}
			else
			{
				if (info.Var == (long)DataVar.ePlayerVar.GID)
				{
					// The handler gets the other player's AID and the new GID.
					CSObserverProcess.Instance.ProcessRespons(info.Var, AID, info.Value);
				}
			}
		}
	}

	public void CheckHalidom_Alarm()
	{
		// Does nothing unless the background shows the player's own city.
		if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_MYCity)
			return;

		// The key name comes from the sprite path, so attach and detach use the same key for the
		// alarm sprite.
		string Keyname = CSLocalMapViewController.Instance.GetSpriteKeyName("Utils/Halidom_Alarm_01", 0);
		GameObject halidom_Buiding = CSLocalMapViewController.Instance.FindBuildingSprite(GlobalVar.MainBuildingID);

		// Attaches the alarm on the main building when all halidoms are collected and removes it
		// otherwise; if the building sprite isn't found, nothing changes.
		if (myPlayerInfoManager.GetMyNation().IsAllCollectHalidom() == true)
		{
			if (halidom_Buiding != null)
				CSCharacterObjectInfoManager.Instance.AttatchSprite(halidom_Buiding, "Utils/Halidom_Alarm_01", Keyname, new Vector3(-12, 18, -1), 0f, MainScreenController.ScaleFactor);
		}
		else
		{
			if (halidom_Buiding != null)
				CSCharacterObjectInfoManager.Instance.DetatchChildSprite(halidom_Buiding, Keyname);
		}
	}



	public long GetPeopleCount()
	{
		long Idx = GlobalVar.PrivateHouseBID_Start;
		long CurHouseLv = 0;
		long TotalPeopleCount = 0;

		// Walks house IDs upward from the first one and stops at the first house with level zero
		// or below, so houses after a gap are not counted.
		for (; Idx <= GlobalVar.PrivateHouseBID_End; Idx++)
		{
			CurHouseLv = GetBuildingLV(Idx);
			if (CurHouseLv <= 0)
				break;
			// Each house adds level × 5 + 245: houses at level 3 and 1 give 260 + 250 = 510.
			TotalPeopleCount += (CurHouseLv * 5) + 245;
		}

		long OptPersent = myPlayerInfoManager.GetPlayerData(0, (long)DataVar.ePlayerVar.OptPersent);	// 세금 보너스
		if (OptPersent < 0)
			OptPersent = 0;

		// The bonus percent uses integer division: 510 with a 10 % bonus becomes 510 + 51 = 561;
		// the total never drops below 250.
		TotalPeopleCount += (TotalPeopleCount * OptPersent) / 100;

		if (TotalPeopleCount < 250)
		{
			TotalPeopleCount = 250;
		}

		return TotalPeopleCount;
	}


	// 백분율의 % 값이 리턴된다.
	public long GetPlusTaxPercent()
	{
		// Sums the collection bonus (clamped at 0), the App_Title global value and the account
		// hall level, for example 20 + 5 + 10 = 35.
		int optPercent = (int)myPlayerInfoManager.GetPlayerData(0, (long)DataVar.ePlayerVar.OptPointPercent); // 징수율 보너스
		if (optPercent < 0)
			optPercent = 0;


		int accountHallLV = (int)GetBuildingLV(GlobalVar.AccountHall_BID);	// 경리국
		long titleEffect = 0;
		GlobalInfo.Instance.GetData((long)DataVar.GlobalInfoEn.App_Title, out titleEffect);	// 칭호
		int sumPercent = optPercent + (int)titleEffect + accountHallLV;
		if (CSUtils.IsDebug())
			Debug.Log("총 징수금액 " + sumPercent);


		//국가 혜택
		long countryID = myPlayerInfoManager.GetPlayerData(0, (long)DataVar.ePlayerVar.CountryFlag);
		long countryFlagID = MelbeTra.GUIManager.Instance.GetCountryIDtoCountryFlagID(countryID);

		// Only country flag IDs 1 to 3 add the country silver buff.
		if (countryFlagID > 0 && countryFlagID < 4)
		{
			long CountryBuf = MelbeTra.GUIManager.Instance.GetCountrySilverBuf(countryFlagID);
						
			// Evaluated left to right as (sum × buff) / 100: 35 with a 20 buff gives 35 + 7 = 42;
			// the total is then capped at 350.
			sumPercent += sumPercent * (int)CountryBuf/100;

		}

		sumPercent = Mathf.Min(sumPercent, 350);	// 상한 제한..!
		if (CSUtils.IsDebug())
			Debug.Log("징수율 " + sumPercent);

		return sumPercent;
	}


	public long GetPlusStipendMoney()
	{
		int optPercent = (int)myPlayerInfoManager.GetPlayerData(0, (long)DataVar.ePlayerVar.OptPointPercent_stipend); // 봉급 보너스 증가
		long myLv = myPlayerInfoManager.GetPlayerData(0, (long)DataVar.ePlayerVar.Level);
		// Base stipend from the Stipend table for the player's level, raised by the stipend bonus
		// clamped at 0: a base of 1000 with 15 gives 1000 + 150 = 1150.
		long PlusStipend = CSVDataParser.Instance.GetCSVIntData("Stipend", "STIPEND_GET", myLv);	
		if (optPercent < 0)
			optPercent = 0;


		long result = PlusStipend + PlusStipend * (int)optPercent / 100;
		return result;
	}



	public long GetCollectTaxAmount()
	{
		// Raises the population by the tax percent, then multiplies by 15: 561 people at 42 %
		// gives 561 + 235 = 796, and 796 × 15 = 11940.
		long peopleCount = GetPeopleCount();
		
		long plusPercent = GetPlusTaxPercent();
		if (plusPercent > 0)
			peopleCount += (peopleCount * plusPercent/100);

		return peopleCount*15;
	}




	public long Find_CmdIDbyItemEID_Me(long ItemEID)
	{
		// Searches only the commanders of the local player's nation; IsMyCmdEquipedItem treats a
		// positive result as equipped.
		return myPlayerInfoManager.GetMyNation().GetCmdIDInCmdByEID(ItemEID);
	}

	public Commander Find_CommanderbyItemEID_All(long ItemEID)
	{
		// Checks the local nation first, then each cached other player's nation, and returns the
		// first commander found; returns null if there is none.
		Commander com = myPlayerInfoManager.GetMyNation().Find_CommanderInCmdByItemEID(ItemEID);
		if (com == null)
		{
			IDictionaryEnumerator enumerator2 = (IDictionaryEnumerator)OtherPlayerInfoManager.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				Nation nation = ((PlayerInfoManager)enumerator2.Value).GetMyNation();
				if (nation != null)
				{
					com = nation.Find_CommanderInCmdByItemEID(ItemEID);
					if (com != null)
						return com;
				}
			}
		}
		return com;
	}

	public bool IsMyCmdEquipedItem(long ItemEID)
	{
		long MyCMDID = Find_CmdIDbyItemEID_Me(ItemEID);
		if (MyCMDID > 0)
			return true;

		return false;
	}

	public ItemComponent GetItemByEID(long ItemEID)
	{
		// Search order: own items, items on the local nation's commanders, other players' items
		// (not their commanders), mail, then trade; the first non-null result wins.
		if (ItemEID <= 0) return null;
		ItemComponent item = myPlayerInfoManager.GetItem(ItemEID);
		if (item == null)
		{
			item = myPlayerInfoManager.GetMyNation().GetItemInCMDByEID(ItemEID);
		}
		if (item == null)
		{
			IDictionaryEnumerator enumerator2 = (IDictionaryEnumerator)OtherPlayerInfoManager.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				item = (((PlayerInfoManager)enumerator2.Value)).GetItem(ItemEID);
				if (item != null)
				{
					break;
				}
			}
		}
		
		if (item == null)
		{
			item = CSMailManager.Instance.GetItemInfoFromMailByEID(ItemEID);
		}

		if (item == null)
		{
			item = TradeManager.Instance.GetItemInfoFromTradeByEID(ItemEID);
		}

		return item;
	}

	public bool IsMyItem(long ItemEID)
	{
		if (ItemEID <= 0) return false;
		// Checks only the local player's own item storage, not items equipped on commanders.
		ItemComponent item = myPlayerInfoManager.GetItem(ItemEID);
		if (item != null)
		{
			return true;
		}


		return false;
	}


	public ItemComponent GetItemByEID_All(long ItemEID)
	{
		if (ItemEID <= 0) return null;
		// Same search as GetItemByEID, except other players are searched with Find_Item_All
		// instead of GetItem.
		ItemComponent item = myPlayerInfoManager.GetItem(ItemEID);
		if (item == null)
		{
			item = myPlayerInfoManager.GetMyNation().GetItemInCMDByEID(ItemEID);
		}
		if (item == null)
		{
			IDictionaryEnumerator enumerator2 = (IDictionaryEnumerator)OtherPlayerInfoManager.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				item = (((PlayerInfoManager)enumerator2.Value)).Find_Item_All(ItemEID);
				if (item != null)
				{
					break;
				}
			}
		}

		if (item == null)
		{
			item = CSMailManager.Instance.GetItemInfoFromMailByEID(ItemEID);
		}

		if (item == null)
		{
			item = TradeManager.Instance.GetItemInfoFromTradeByEID(ItemEID);
		}

		return item;
		
	}
	
	public ItemComponent GetItemByEID(long a_userAID, long a_itemUID)
	{
		if (a_itemUID <= 0) return null;

		ItemComponent l_item = null;
		
		// Limited to one player; an unknown AID gets an empty cached manager from GetPlayerInfo,
		// so the result is null and the empty entry stays.
		PlayerInfoManager l_playerInfoManager = GetPlayerInfo(a_userAID);
		if (l_playerInfoManager != null)
		{
			l_item = l_playerInfoManager.GetItem(a_itemUID);
			if (l_item == null)
			{
				l_item = l_playerInfoManager.GetMyNation().GetItemInCMDByEID(a_itemUID);
			}
		}

		return l_item;
	}

	public Commander GetCommander(long CommanderID)
	{
		// IDs of zero or below return null before any search.
		if (CommanderID <= 0) return null;

		bool IsOtherPlayerCMD;
		return GetCommander(CommanderID, out IsOtherPlayerCMD);
	}

    public bool IsMyCommander(long CommanderEID)
    {
        bool IsOtherPlayerCMD = false;
        // A commander from mail or trade also leaves the flag false, so the owner comparison with
        // the local nation ID decides for those.
        Commander Com = Instance.GetCommander(CommanderEID, out IsOtherPlayerCMD);
        if(Com != null && IsOtherPlayerCMD == false)
        {
			long AAID = Com.GetVarValue((long)DataVar.eD.CmdNormalVar.CMD_OWNER_AID);
			if (AAID == Instance.GetPlayerInfo(0).GetMyNationID())
            {
                return true;
            }
        }
        return false;
    }

	public Commander GetCommander(long CommanderID, out bool IsOtherPlayerCMD)
	{
		// Search order: own manager, other players' caches (the only case that sets the flag),
		// mail, then trade.
		IsOtherPlayerCMD = false;
		Commander cmd = myPlayerInfoManager.GetCommander(CommanderID);
		if (cmd == null)
		{
			IDictionaryEnumerator enumerator2 = (IDictionaryEnumerator)OtherPlayerInfoManager.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				cmd = (((PlayerInfoManager)enumerator2.Value)).GetCommander(CommanderID);
				if (cmd != null)
				{
					IsOtherPlayerCMD = true;
					break;
				}
			}
		}
		if (cmd == null)
		{//메일 정보에서
			cmd = CSMailManager.Instance.GetCommanderInfoFromMailByEID(CommanderID);
		}
		if (cmd == null)
		{//트레이드 정보에서
			cmd = TradeManager.Instance.GetCommanderInfoFromTradeByEID(CommanderID);
		}
		return cmd;
	}
}
