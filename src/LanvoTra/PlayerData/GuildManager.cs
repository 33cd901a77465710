/*
 * Client-side store and request sender for guild data. Guilds live in a dictionary keyed by guild
 * ID and are filled by OnReceiveGuildList. Most queries first resolve the player's own guild
 * through CSPlayer's AID and that player's PC_GUILD_ID, then look up Guild and GuildMember
 * objects. Separate collections hold the flag-war rank list and the guild-chaos player and guild
 * rankings, each parsed from varint-encoded buffers. Outgoing requests send any SendVarOne values
 * first and the SendCommandOne last, so the variables are already set when the command arrives.
 * State is shared through the lazily created static Instance.
 */
using System.Collections.Generic;
using System.Linq;
namespace LanvoTra.PlayerData
{
	public class GuildManager
	{
        // Agit building data key: its level, 24303 as the other readers take it.
        public enum KEY
        {
            GA_BUILD_LEVEL = 24303
        }
		/// <summary>
		/// One parsed flag-war ranking entry: the guild ID and its point total, as read by
		/// ParseGuildFlagwarRankList.
		/// </summary>
		public class GuildOrderOfFlagwarInfo
		{
			public long geid;
			public int flagwarpoint;
		}

		/// <summary>
		/// Rob state for the agit being visited. CanRequestRob gates RequestRobAniGAgit,
		/// last_BldgID remembers which building the rob started on, and the four counters are
		/// checked by CanRobGAgit, where a building already robbed once loses its result.
		/// </summary>
		public class GuildFlagwarBasicInfo
		{
			public bool CanRequestRob;
			public GUILD_AGITBLDG last_BldgID;

			// flagwar serverd until now
			public int gld_MainBldgRobCount;
			public int gld_MineBldgRobCount;
			public int gld_CraftRobCount;
			public int gld_DungeonRobCount;
			

			/// <summary>
			/// Returns the state to idle, with no rob pending, no building and all four counters at
			/// zero.
			/// </summary>
			public void Init()
			{
				CanRequestRob = false;
				last_BldgID = GUILD_AGITBLDG.AGITBLDG_NONE;

				gld_MainBldgRobCount = 0;
				gld_MineBldgRobCount = 0;
				gld_CraftRobCount = 0;
				gld_DungeonRobCount = 0;
			}
		}

		/// <summary>
		/// Guild whose agit the player is visiting. It starts at 0, and IsEquipableGuildAgitID
		/// treats only positive values as a real agit.
		/// </summary>
		long _curGuildAgit_GuildID;
		public long CurGuildAgit_GuildID
		{
			set { _curGuildAgit_GuildID = value; }
			get { return _curGuildAgit_GuildID; }
		}


		static GuildManager _instance;

		/// <summary>
		/// True from RequestGuildInfoList until OnReceiveCompleteGuildList clears it. While it is
		/// set, further list requests, including those made by changing CurGuildPage, are dropped.
		/// </summary>
		bool _requestGuildInfoList = false;

		public GuildManager()
		{}

		/// <summary>
		/// Flag-war ranking in received order. Each parse replaces it as a whole.
		/// </summary>
		List<GuildOrderOfFlagwarInfo> _guildFlagwarRankList     = new List<GuildOrderOfFlagwarInfo>();

		public GuildFlagwarBasicInfo _guildFlagWarBasicInfo = new GuildFlagwarBasicInfo();
		/// <summary>
		/// Each record is a varint64 guild ID followed by a varint32 point value. A fresh
		/// CInputBuffer is opened at curPos for every record, and its Length() is added to curPos
		/// and taken from length, so the loop stops once the remaining length reaches zero or
		/// below. For example, length 10 with two 5-byte records yields two entries and ends at 0.
		/// </summary>
		public void ParseGuildFlagwarRankList(int length, byte[] buffer)
		{
			// The list is cleared first, so an empty buffer (length 0) leaves no entries.
			_guildFlagwarRankList.Clear();

			int curPos = 0;
			while (length > 0)
			{
				DralaTec.CInputBuffer inBuf = new DralaTec.CInputBuffer(buffer, curPos);

				GuildOrderOfFlagwarInfo guildOrder = new GuildOrderOfFlagwarInfo();

				guildOrder.geid          = inBuf.ReadVarint64();
				guildOrder.flagwarpoint  = inBuf.ReadVarint32();

				curPos += inBuf.Length();
				length -= inBuf.Length();
				_guildFlagwarRankList.Add(guildOrder);

				if( global::CSUtils.IsDebug())
					UnityEngine.Debug.Log(" ParseGuildFlagwarRankList geid:" + guildOrder.geid + " fwarpoint: " + guildOrder.flagwarpoint );
			}

			
			// The logged length is the remainder after parsing: 0 when the records fill the buffer
			// exactly, negative when the last record ran past it.
			if( global::CSUtils.IsDebug())
				UnityEngine.Debug.Log("parsed buffer length: " + length );
		}

		/// <summary>
		/// Returns a new list of the guild IDs in the same received order, so callers can change it
		/// without touching the stored ranking.
		/// </summary>
		public List<long> GetguildFlagwarRankGuildIDList()
		{
			List<long> guildIDList = new List<long>();

			for( int i = 0 ; i < _guildFlagwarRankList.Count ; ++i )
			{
				guildIDList.Add(_guildFlagwarRankList[i].geid);
			}
			return guildIDList;
		}

		/// <summary>
		/// Linear search that returns the first matching entry's points, widened to long. An
		/// unknown guild returns 0, the same value as a listed guild that has 0 points.
		/// </summary>
		public long GetFlagwarPointAtGFlagWarRankList(long guildID)
		{
			foreach( GuildOrderOfFlagwarInfo info in _guildFlagwarRankList )
			{
				if( info.geid == guildID)
					return info.flagwarpoint;
			}

			return 0;
		}

		/// <summary>
		/// True from StartRobAniGAgit until RequestRobAniGAgit or StopRobAniGAgit clears the flag.
		/// </summary>
		public bool IsStartRobAniGAgit() 
		{
			return _guildFlagWarBasicInfo.CanRequestRob; 
		}

		public GUILD_AGITBLDG GetLastRobBldg() 
		{
			return _guildFlagWarBasicInfo.last_BldgID; 
		}

		/// <summary>
		/// Marks the rob as pending on bldg and tells the server it has started. The building-type
		/// variable is sent as 0 here, and the real building type is sent later by
		/// RequestRobAniGAgit.
		/// </summary>
		public void StartRobAniGAgit(GUILD_AGITBLDG bldg)
		{
			_guildFlagWarBasicInfo.CanRequestRob = true;
			_guildFlagWarBasicInfo.last_BldgID = bldg;
			long AID = CSPlayer.Instance.GetAID();

			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_GAW_ROB_BLDGTYPE, 0, VarOwnerType.DataVarValueList, AID); // 강탈 건물이 무엇인지
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GAW_START_ROB, VarOwnerType.CommandOwnerType, AID); // 강탈시작에 대한 설정

			// The function named by the string is reserved to run 5 seconds later. StopRobAniGAgit
			// cancels it by the same name, so both strings must stay identical.
			const float ANI_TIME = 5.0f;
			SGTimer.ReserveFunctions(ANI_TIME, "StopRobAniAndRequestServer");

			if( global::CSUtils.IsDebug())
				UnityEngine.Debug.Log("StartRobAniGAgit " + _guildFlagWarBasicInfo.last_BldgID.ToString());
		}

		/// <summary>
		/// Completes a pending rob at most once per start, because the flag is cleared before
		/// anything is sent. It sends the building type, then the action type, then the
		/// GAW_ROB_REQUEST command, in that order.
		/// </summary>
		public void RequestRobAniGAgit()
		{
			if( _guildFlagWarBasicInfo.CanRequestRob )
			{
				_guildFlagWarBasicInfo.CanRequestRob = false;
				long AID = CSPlayer.Instance.GetAID();	
		
				CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_GAW_ROB_BLDGTYPE, (long)_guildFlagWarBasicInfo.last_BldgID, VarOwnerType.DataVarValueList, AID); // 강탈 건물이 무엇인지
				CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_GAW_ACTION_TYPE, (long)GAW_ACTION_TYPE.CLIENT_ACTION_START_ROBED, VarOwnerType.DataVarValueList, AID); // 강탈 완료에 대한 설정
				CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GAW_ROB_REQUEST, VarOwnerType.CommandOwnerType, AID); // 강탈 완료에 대한 설정

				// The local rob count is raised before last_BldgID is cleared. If the order were
				// reversed, RobedGAgit would receive AGITBLDG_NONE and count nothing. Once
				// counted, CanRobGAgit returns false for that building.
				RobedGAgit(_guildFlagWarBasicInfo.last_BldgID);
				_guildFlagWarBasicInfo.last_BldgID = GUILD_AGITBLDG.AGITBLDG_NONE;

				if( global::CSUtils.IsDebug())
					UnityEngine.Debug.Log("RequestRobAniGAgit " + _guildFlagWarBasicInfo.last_BldgID.ToString());
			}
		}

		/// <summary>
		/// Cancels the rob whether or not one was pending. It resets the local state, cancels the
		/// reserved timer call, sends a zero building type and then GAW_STOP_ROB, shows the
		/// "GAWSYS_TAKE_FAIL" message and refreshes the open map view of the other guild's
		/// buildings.
		/// </summary>
		public void StopRobAniGAgit()
		{
			_guildFlagWarBasicInfo.CanRequestRob = false;
			_guildFlagWarBasicInfo.last_BldgID = GUILD_AGITBLDG.AGITBLDG_NONE;
			SGTimer.CancelReserveFunctions("StopRobAniAndRequestServer");

			long AID = CSPlayer.Instance.GetAID();			

			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_GAW_ROB_BLDGTYPE, 0, VarOwnerType.DataVarValueList, AID); 	// 강탈중 타입이 초기화 된다.
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GAW_STOP_ROB, VarOwnerType.CommandOwnerType, AID); 		// 강탈 중 진행을 취소 한다

			if( global::CSUtils.IsDebug())
				UnityEngine.Debug.Log("StopRobAniGAgit ");		
	
			MsgSystem.Instance.OnMsg("GAWSYS_TAKE_FAIL");
			global::CSLocalMapViewController.Instance.UpdateOtherGuildAgitBuildingInfoIfOpend();	
			
		}
		/// <summary>
		/// Adds one to the counter that matches the building. AGITBLDG_NONE and any other value
		/// change nothing.
		/// </summary>
		public void RobedGAgit(GUILD_AGITBLDG bldType)
		{
			switch( bldType)
			{
				case GUILD_AGITBLDG.AGITBLDG_MAIN:
					_guildFlagWarBasicInfo.gld_MainBldgRobCount += 1;
					break;
				case GUILD_AGITBLDG.AGITBLDG_MINEFIELD:
					_guildFlagWarBasicInfo.gld_MineBldgRobCount += 1;
					break;
				case GUILD_AGITBLDG.AGITBLDG_WORKSHOP:
					_guildFlagWarBasicInfo.gld_CraftRobCount += 1;
					break;
				case GUILD_AGITBLDG.AGITBLDG_DUNGEON:
					_guildFlagWarBasicInfo.gld_DungeonRobCount += 1;
					break;
				default:
					break;
			}
		}		

		/// <summary>
		/// Returns true only while visiting another guild's valid agit, when the building has not
		/// yet been robbed in this session and it holds something. Main and dungeon need a positive
		/// building record ID. Minefield also accepts positive skill or skin set counts, and
		/// workshop accepts a positive item set count. For example, a workshop with craft count 0,
		/// a building record ID of 0 or below and item count 3 gives true. Any other building type
		/// gives false.
		/// </summary>
		public bool CanRobGAgit(GUILD_AGITBLDG bldid)
		{
			if( IsInOtherGuildAgit() == false )
				return false;


			long attendedGuildID = GuildManager.Instance.CurGuildAgit_GuildID;
			// 인벤토리 체크
			long fin_guild_id = GetAgitBldgDataInGuild( attendedGuildID, (long)bldid , (long)GAW_BLD.GA_BLD_FIN_GCBRID);
			
			// These counts stay 0 when the visited guild is not stored, so only the building
			// record ID can then make the result true.
			long item_count = 0;
			long skill_count = 0;
			long skin_count = 0;

			Guild tempGuild = GuildManager.Instance.FindGuild(attendedGuildID);
			if( tempGuild != null )
			{
				tempGuild.GetData( ( long )GUILD.CONST_GLD_ITEM_SET_COUNT, out item_count);
				tempGuild.GetData( ( long )GUILD.CONST_GLD_SKILL_SET_COUNT, out skill_count);
				tempGuild.GetData( ( long )GUILD.CONST_GLD_SKIN_SET_COUNT, out skin_count);
			}

			bool bIsProtected = false;
			switch ( bldid ) 
			{
				case GUILD_AGITBLDG.AGITBLDG_MAIN:
					bIsProtected = (_guildFlagWarBasicInfo.gld_MainBldgRobCount > 0)?false:true;
					
					if( fin_guild_id <= 0 )
						bIsProtected = false;	
					break;

				case GUILD_AGITBLDG.AGITBLDG_MINEFIELD:
					bIsProtected = (_guildFlagWarBasicInfo.gld_MineBldgRobCount > 0)?false:true;

					if( fin_guild_id <= 0  && skill_count <= 0 && skin_count <= 0 )
						bIsProtected = false;
					break;

				case GUILD_AGITBLDG.AGITBLDG_WORKSHOP:
					bIsProtected = (_guildFlagWarBasicInfo.gld_CraftRobCount > 0)?false:true;

					if( fin_guild_id <= 0  && item_count  <= 0 )
						bIsProtected = false;
					break;
				case GUILD_AGITBLDG.AGITBLDG_DUNGEON:
					bIsProtected = (_guildFlagWarBasicInfo.gld_DungeonRobCount > 0)?false:true;

					if( fin_guild_id <= 0 )
						bIsProtected = false;
					break;
				default:
					break;
			}
			
			return bIsProtected;
		}

		/// <summary>
		/// Two-level lookup: the guild by ID, then its agit building by fin_gcbld_id, then the
		/// variable enumKey on that building. GlobalVar.ErrorValue is returned when either the
		/// guild or the building is missing.
		/// </summary>
		public long GetAgitBldgDataInGuild( long guildID , long fin_gcbld_id, long enumKey )
		{
			Guild guildInfo = GuildManager.Instance.FindGuild(guildID);
			if (guildInfo != null) 
			{
				InventoryBase inventBldg = guildInfo.FindAgitBldg(fin_gcbld_id);

				if( inventBldg != null )
					return inventBldg.GetVarValue( enumKey );
			}
			return GlobalVar.ErrorValue;
		}

		/// <summary>
		/// Same lookup, using the player's own guild ID. That ID is -1 when the player's info is
		/// not loaded.
		/// </summary>
		public long GetAgitBldgDataInMyGuild( long fin_gcbld_id, long enumKey )
		{
			long guildID = GetMyGuildID();
			return GetAgitBldgDataInGuild(guildID, fin_gcbld_id, enumKey);
		}	


		/// <summary>
		/// IDs of 100 and above, and the treasure building, always count as active. For any other
		/// ID, the visited agit's guild level, read from building 0, must reach the
		/// GA_BLD_REQ_CASTLE_LV column of row gAgitBldID + 1 in "GaBldgList". For example, ID 5
		/// reads row 6, and a guild level of 3 against a requirement of 4 gives false.
		/// </summary>
		public bool isActiveGuildAgitBldByProgramID( long gAgitBldID )
		{
			if( gAgitBldID >= 100 || gAgitBldID == (long)GUILD_AGITFUNC.AGITFUNC_BUILDING_TREASURE )	// 본진강화(201), 경험치특성(202) 보물(103)은 업그레이드 기능에 일시적으로 포함
				return true;

			// 인벤토리 체크
			long guildLevel  = GetAgitBldgDataInGuild( GuildManager.Instance.CurGuildAgit_GuildID, 0, (long)GAW_BLD.GA_BLD_GUILD_LEVEL );
			
			long needGuildLev = CSVDataParser.Instance.GetCSVIntData( "GaBldgList", "GA_BLD_REQ_CASTLE_LV", gAgitBldID + 1 ); // 현재 시점의 건물 레벨은 이전레벨이다 서버에서 응답을 준다.
									
			if( guildLevel >= needGuildLev ) 
				return true;
						
			return false;
		}



		/// <summary>
		/// Delegates to the player's own guild. If that guild is not stored, it returns 0 with
		/// buffFloor set to 0.
		/// </summary>
		public long GetGuildDungeonBuffID(long curFloor, out long buffFloor)
		{
			Guild guild = FindGuild(GetMyGuildID());
			if( guild != null )
			{
				return guild.GetGuildDungeonBuffIDInMember(curFloor, out buffFloor);
			}
			buffFloor = 0;
			return 0;
		}

		/// <summary>
		/// Returns null when the player's own guild is not stored, so callers must check for null.
		/// </summary>
		public List<long> GetGuildDungeonTopMemberList()
		{
			Guild guild = FindGuild(GetMyGuildID());
			if( guild != null )
			{
				return guild.GetGuildDungeonInTopMemberList();
			}
			return null;
		}

		/// <summary>
		/// Reads player properties 71 to 74 from player info 0 and returns true when any of them is
		/// positive. It returns false when that player info is missing.
		/// </summary>
		public bool IsStealResourceAtFlagWar()
		{
			PlayerInfoManager tempPm = CSPlayer.Instance.GetPlayerInfo(0);
			if( tempPm != null )
			{
				// 3366 GAW_TIMESLICE_SILVER 초당 빼앗기는 은화 수
				// 3367 GAW_TIMESLICE_FOOD 초당 빼앗기는 식량 수
				// 3368 GAW_TIMESLICE_METAL 초당 빼앗기는 목재 수
				// 3369 GAW_TIMESLICE_MANA 초당 빼앗기는 마나 수
				long silver = tempPm.GetPlayerData(0, (long)PLAYERDATA.PC_PROPERTY_71);
				long mana = tempPm.GetPlayerData(0, (long)PLAYERDATA.PC_PROPERTY_74);
				long metal = tempPm.GetPlayerData(0, (long)PLAYERDATA.PC_PROPERTY_73);
				long food = tempPm.GetPlayerData(0, (long)PLAYERDATA.PC_PROPERTY_72);
				if(silver > 0 || mana > 0 || metal > 0 || food > 0)
				{
					return true;
				}
			}
			return false;
		}		

		/// <summary>
		/// Skips null dictionary values before resetting each guild's flag-war points.
		/// </summary>
		public void InitAllFlagwarPoint()
		{
			foreach (Guild guild in m_GuildH.Values)
			{
				if (guild != null)
					guild.InitAllFlagwarPoint();
			}
		}

		/// <summary>
		/// Writes 0 to field key 24115 on every stored guild. This is the same key that
		/// OnReceiveGuildList fills with ACCREQRank. The isnew result is not used.
		/// </summary>
		public void ResetGuildCwarPSum()
		{
			bool isnew = false;
			foreach (Guild guild in m_GuildH.Values)
			{
				guild.UpdateVar(24115, 0, out isnew);
			}
		}

		/// <summary>
		/// Field 24156 of the player's own member record is read as the last attendance time. The
		/// player can attend once GlobalInfo reports more than zero days passed since then. With no
		/// member record, the result is false.
		/// </summary>
		public bool IsGuildAttendable()
		{
			long myGuildID = GetMyGuildID();
			GuildMember member = FindGuildMember(myGuildID, CSPlayer.Instance.GetAID());
			if (member != null)
			{
				long lastAttendance;
				member.GetData(24156, out lastAttendance);
				long passedDay = GlobalInfo.Instance.GetPassedDay(lastAttendance);
				if (passedDay > 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Created on first access. The constructor does nothing, so every field starts from its
		/// initialiser.
		/// </summary>
		public static GuildManager Instance
		{
			get
			{
				if( _instance == null )  
					_instance = new GuildManager();
				return _instance;
			}
		}

		/// <summary>
		/// A name comes back only when var is exactly "GUILD_NAME" and the guild is stored. Any
		/// other key or an unknown guild returns "Non".
		/// </summary>
		public string GetGuildName( string var, long guildID )
		{
			if( var == "GUILD_NAME" )
			{
				Guild g = FindGuild(guildID);
				if( g != null )
					return g.GuildName;
			}
			return "Non";
		}

		/// <summary>
		/// The bool tells a real name apart from the "Non" fallback, which the string overload
		/// cannot do.
		/// </summary>
		public bool GetGuildName( long guildID, out string guildName )
		{
			Guild g = FindGuild(guildID);
			if( g != null )
			{
				guildName = g.GuildName;
				return true;
			}
			guildName = "Non";
			return false;
		}
		/// <summary>
		/// Current and total page of the public guild list. Both start at 1 and are updated by the
		/// list reply handlers.
		/// </summary>
		long _curGuildPage = 1;

		long _toTalGuildPage = 1;


		/// <summary>
		/// The setter ignores values below 1 or above the total. An in-range value that differs
		/// from the current one is stored and a list request is sent. The Max and Min clamps cannot
		/// change an in-range value. For example, with a total of 5, setting 7 is ignored, while
		/// setting 3 from 1 stores 3 and requests that page. If a request is still pending, the
		/// page is stored but nothing is sent.
		/// </summary>
		public long CurGuildPage
		{
			get { return _curGuildPage; }
			set 
			{ 
				if (value <1 || value > _toTalGuildPage) return;
				if (_curGuildPage != value)
				{
					_curGuildPage = System.Math.Max(value, 1);
					_curGuildPage = System.Math.Min(_curGuildPage, _toTalGuildPage);
					RequestGuildInfoList();
				}
			}
		}

		/// <summary>
		/// Stored without checks. Lowering it does not clamp the current page.
		/// </summary>
		public long ToTalGuildPage
		{
			get { return _toTalGuildPage; }
			set 
			{ 	
				_toTalGuildPage = value; 
			}
		}
		/// <summary>
		/// 길드 리스트
		/// </summary>
		Dictionary<long, Guild> m_GuildH = new Dictionary<long, Guild>();
		
		/// <summary>
		/// IDs of the guilds on the current page, in received order and without duplicates.
		/// ResetGuildPage clears it.
		/// </summary>
		List<long> _curGuildPageList = new List<long>();

		/// <summary>
		/// Returns the stored list itself, so a caller that changes it changes this manager's page.
		/// </summary>
		public List<long> GetCurGuildPageList()
		{
			return _curGuildPageList;
		}

		/// <summary>
		/// Called at the start of each received page, so the list holds only the guilds from the
		/// latest reply.
		/// </summary>
		public void ResetGuildPage(long curPage, long totalPage)
		{
			SetGuidPage(curPage, totalPage);
			_curGuildPageList.Clear();
		}

		/// <summary>
		/// Writes both values directly, without the CurGuildPage setter's range check and without
		/// sending a request.
		/// </summary>
		public void SetGuidPage(long curPage, long totalPage)
		{
			_curGuildPage = curPage;
			_toTalGuildPage = totalPage;
		}

		public long GetMyGuildRank(long guildID)		// 랭킹을 가져와 버린다. 임시방편
		{
			// Returns 0 when the guild is not stored. The guild ID parameter means this works for
			// any guild, not only the player's own.
			long curAccReqRank = 0;
			Guild guild = FindGuild(guildID);
			if( guild != null )
			{
				guild.GetData((long)GUILD.CONST_GLD_ACC_REQ_RANK_CURRENT, out curAccReqRank);
			}
			return curAccReqRank;
		}

		public bool IsInMyGuildAgit()
		{
			// Both conditions must hold: the player is in the agit-visit state, and the visited
			// guild is the player's own guild.
			if(CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.VISIT_GUILD_AGIT && CurGuildAgit_GuildID == GetMyGuildID())
				return true;
			return false;
		}
		public bool IsInOtherGuildAgit()
		{
			// Outside the agit-visit state, the stored agit guild ID is not consulted at all.
			if(CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.VISIT_GUILD_AGIT )
				return IsEquipableGuildAgitID();	//! 내가 속한 길드 아지트가 아니라는게 중요한게 아니라, 길드 아지트의 id가 유효한지를 중요하다.
			return false;
		}

		public bool IsEquipableGuildAgitID()
		{
			// When the player has no guild, GetMyGuildID returns -1, so any positive agit ID
			// passes this check.
			if(CurGuildAgit_GuildID > 0 && CurGuildAgit_GuildID != GetMyGuildID() )		// 유효길드 체크 필수. 초기에는 길드아지트 id는 0이다.(36.2기준)
				return true;
			return false;
		}
		

        /// <summary>
        /// Get-or-create by guild ID, where IsNew reports which case happened. A newly created
        /// Guild is not given its ID here; OnReceiveGuildList writes it into field 24102 right
        /// after.
        /// </summary>
        public Guild GetNewGuild(long guildID, out bool IsNew)
        {
            if (m_GuildH.ContainsKey(guildID))
            {
                IsNew = false;
                return m_GuildH[guildID];
            }

            Guild tmp = new Guild();
            m_GuildH.Add(guildID, tmp);
            IsNew = true;
            return tmp;
        }

        /// <summary>
        /// Returns true only when an entry was actually removed.
        /// </summary>
        public bool DeleteGuild(long GuildID)
        {
            if (m_GuildH.ContainsKey(GuildID))
            {
                m_GuildH.Remove(GuildID);
                return true;
            }
            return false;
        }

		/// <summary>
		/// Resets every stored guild except the player's own. Entries are only reset, never
		/// removed, so looping over Keys does not change the dictionary while it is being
		/// enumerated.
		/// </summary>
		private void ResetExceptMine()
		{
			GuildManager gm = GuildManager.Instance;
			long myGuildID = gm.GetMyGuildID();

			foreach (long guildID in m_GuildH.Keys)
            {
				if (guildID == myGuildID) continue;
				
				Guild guildData = m_GuildH[guildID];
				guildData.Reset();
			}
		}

        /// <summary>
        /// Returns null for any ID not in the table, including 0 and -1.
        /// </summary>
        public Guild FindGuild(long guildID)
        {
            if (m_GuildH.ContainsKey(guildID)) return m_GuildH[guildID];
            return null;
        }

		/// <summary>
		/// Only positive guild IDs are looked up, so a player with no loaded info, whose ID is -1,
		/// gets null.
		/// </summary>
		public Guild GetGuildByAID(long MemberAID) 
		{
			long id = GetGuildID(MemberAID); 
			if (id > 0)
			{
				return FindGuild(id); 
			}
			return null;
		}

        /// <summary>
        /// Returns null when either the guild or the member inside it is missing.
        /// </summary>
        public GuildMember FindGuildMember(long guildID, long memberAID)
        {
            Guild guild = FindGuild(guildID);
            if (guild != null)
            {
                GuildMember tmp = guild.FindGuildMember(memberAID);
                if (tmp != null) return tmp;
            }
            return null;
        }

        /// <summary>
        /// The guild is taken from the member's own player data, so this works only for players
        /// whose info is loaded.
        /// </summary>
        public GuildMember FindGuildMemberByAID(long memberAID)
        {
			long id = GetGuildID(memberAID);
			if (id > 0) return FindGuildMember(id, memberAID);
            return null;
        }

        /// <summary>
        /// Same two-level lookup as FindGuildMember, but for a building by its ID.
        /// </summary>
        public GuildBuilding FindGuildBuiling(long guildID, long buildingID)
        {
            Guild guild = FindGuild(guildID);
            if (guild != null)
            {
                GuildBuilding building = guild.FindBuilding(buildingID);
                if (building != null) return building;
            }
            return null;
        }

        /// <summary>
        /// Returns -1 when the guild is not stored. Otherwise it returns whatever the guild holds
        /// under CONST_GUILD_MASTER.
        /// </summary>
        public long GetGuildMasterAID(long GuildID)
        {
            long MY_INFO_VILLAGE_MASTER = -1;

            Guild guild = FindGuild(GuildID);
            if (guild != null)
            {
                guild.GetData((long)GUILD.CONST_GUILD_MASTER, out MY_INFO_VILLAGE_MASTER);
            }
            return MY_INFO_VILLAGE_MASTER;
        }



        /// <summary>
        /// Reads PC_GUILD_ID from the player's info, or returns -1 when the info is missing.
        /// Callers throughout this class treat only values above 0 as guild membership.
        /// </summary>
        public long GetGuildID(long AID)
		{
			long MY_INFO_GUILDID = -1;
			PlayerInfoManager pm = CSPlayer.Instance.GetPlayerInfo(AID);
			if (pm != null)
			{
				MY_INFO_GUILDID = pm.GetPlayerData(0, (long)PLAYERDATA.PC_GUILD_ID);
			}
			return MY_INFO_GUILDID;
		}

		

		public long GetMyGuildID()
        {
            return GetGuildID(CSPlayer.Instance.GetAID());
        }

		/// <summary>
		/// Returns the player's guild only when the player holds a duty above 1. Applicants, who
		/// have duty 1, and players with no member record, whose duty is -1, get null.
		/// </summary>
		public Guild GetMyGuild()
		{
			long MY_INFO_GUILDID = GetMyGuildID();

			if (MY_INFO_GUILDID > 0)
			{
				// 나의 직위를 구한다
				long MY_INFO_DUTYID = GetDutyID(MY_INFO_GUILDID, CSPlayer.Instance.GetAID());
                // 유령은 잠시제외
				if(MY_INFO_DUTYID > 1)
                {
					Guild guild = FindGuild(MY_INFO_GUILDID);
					return guild;
				}
			}
			return null;
		}

		/// <summary>
		/// Only guild dungeons can refuse revival, and only when the player's war fail count is
		/// above the "Gwar_Buhwal_Count" setting in ConfigVar. With a limit of 3, a count of 3
		/// still allows revival and a count of 4 does not. Outside a guild dungeon, or without a
		/// guild or member record, the result is true.
		/// </summary>
		public bool IsCanBuwhalState()
		{
			if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DUNGEON_GUILD)
			{
				Guild guild = GetMyGuild();
				if (guild != null)
				{
					GuildMember member = guild.FindGuildMember(CSPlayer.Instance.GetAID());
					if (member != null)
					{
						long loseCount = member.GetVarValue((long)ePLAYERDATA.GUILDMEMBER_GWAR_FAIL_COUNT);
						long maxCount = CSVDataParser.Instance.GetCSVIntData("ConfigVar", "CF_PAR1", "Gwar_Buhwal_Count");
						if (global::CSUtils.IsDebug())
							UnityEngine.Debug.Log("loseCount " + loseCount + "Gwar_Buhwal_Count " + maxCount);
						if (loseCount > maxCount)
						{
							return false;
						}
						return true;
					}
				}
			}
			return true;
		}


		/// <summary>
		/// Returns the member's GUILDMEMBER_RANK, or -1 when the member is not found. The checks
		/// below treat 1 as joining, 2 as master and 2 or 3 as vice master, and anything above 1
		/// counts as an approved member.
		/// </summary>
		public long GetDutyID(long GuildID, long MemberID)
        {
            long curID = -1;
            GuildMember member = GuildManager.Instance.FindGuildMember(GuildID, MemberID);
            if (member != null)
            {
                member.GetData((long)ePLAYERDATA.GUILDMEMBER_RANK, out curID);
                return curID;
            }
            return curID;
        }

		/// <summary>
		/// Same as the two-argument overload, but the guild is taken from the member's own player
		/// data.
		/// </summary>
		public long GetDutyID(long MemberID)
		{
			long curID = -1;

			long GuildID = GetGuildID(MemberID);

			GuildMember member = GuildManager.Instance.FindGuildMember(GuildID, MemberID);
			if (member != null)
			{
				member.GetData((long)ePLAYERDATA.GUILDMEMBER_RANK, out curID);
				return curID;
			}
			return curID;
		}

        /// <summary>
        /// Returns 0 when the member is missing, not -1 as the duty lookups do, so a missing member
        /// cannot be told apart from a stored 0.
        /// </summary>
        public long GetKeyValueByKeyName(long memberAID, long enumKey)
        {
            long curValue = 0;
            long GuildID = GetGuildID(memberAID);
            GuildMember member = GuildManager.Instance.FindGuildMember(GuildID, memberAID);
            if (member != null)
            {
                member.GetData(enumKey, out curValue);
            }
            return curValue;
        }

		/// <summary>
		/// Scans the guild's member AIDs in order and compares each player name from CSUsersInfo
		/// with the given name, using exact case-sensitive equality. The first match wins. It
		/// returns -1 when there is no match or the guild is not stored.
		/// </summary>
		public long GetMemberAIDfromMemberName( long GuildID, string memberName)
		{
			long curID = -1;

			List<long> MyGuildMemberAIDArray = new List<long>();

			Guild MyGuildInfo = GuildManager.Instance.FindGuild(GuildID);
			if (MyGuildInfo != null)
			{
				MyGuildMemberAIDArray = MyGuildInfo.GetMemberList();
				for (int index = 0; index < MyGuildMemberAIDArray.Count; index++)
				{
					long AID = MyGuildMemberAIDArray[index];
					string MEMBERNAME = CSUsersInfo.Instance.GetPlayerName(AID);
					if (memberName == MEMBERNAME)
					{
						return AID;
					}
				}
			}
			return curID;
		}

        /// <summary>
        /// Adds every guild with at least one member to the sorter, keyed by its accumulated score,
        /// and sorts with all four flags false. It returns at most
        /// GlobalVar.CONST_MAX_GUILD_RANKCOUNT guild IDs. index starts at 1 and counts the IDs
        /// added, so the loop stops once that limit is passed.
        /// </summary>
        public List<long> GetGuildRankList()
        {
			StructSort ss = new StructSort();
			
			foreach (long ID in m_GuildH.Keys)
			{
				Guild guild = m_GuildH[ID];
				if (guild.GuildMemberCount > 0)
				{
					ss.AddData(guild.GetGuildID(), guild.GetGuildACCScore(), 0, 0, 0);
				}
			}

			ss.Sort(false, false, false, false);

			List<long> rankList = new List<long>();
			int cnt = 0;
			for (int index = 1; cnt < ss.GetSize(); cnt++)
			{
				if (index > GlobalVar.CONST_MAX_GUILD_RANKCOUNT) break;
				LongSortingData outputit;
				ss.GetData(cnt, out outputit);
				rankList.Add(outputit.KeyValue);
				index++;
			}
			// Clears the sorter after the IDs have been copied out.
			ss.Reset();
			return rankList;
        }

        /// <summary>
        /// Keeps only guilds that have members, whose selected country equals CountryID and whose
        /// war point sum is positive. They are sorted by war order and the first ten are returned.
        /// For example, 12 qualifying guilds give 10 IDs.
        /// </summary>
        public List<long> GetCwarGuildRankList(long CountryID)
        {
			StructSort ss = new StructSort();

			foreach (long ID in m_GuildH.Keys)
			{
				Guild guild = m_GuildH[ID];
				if (guild.GuildMemberCount <= 0) continue;
				long country;
				guild.GetData((long)GUILD.CONST_GLD_SELECTED_COUNTRYID, out country);
				if (country != CountryID) continue;

				long psum = guild.GetGuildCwarPsum();
				if (psum <= 0) continue;
				ss.AddData(guild.GetGuildID(), guild.GetGuildCwarOrder(), 0, 0, 0);
			}
			ss.Sort(true, true, true, false);
			List<long> rankList = new List<long>();
			int cnt = 0;
			for (int index = 1; cnt < ss.GetSize(); cnt++)
			{
				if (index > 10) break;
				LongSortingData outputit;
				ss.GetData(cnt, out outputit);
				rankList.Add(outputit.KeyValue);
				index++;
			}
			ss.Reset();
			return rankList;
        }

        public List<long> GetGuildList()
        {
            List<long> retList = new List<long>();
            foreach (long guildID in m_GuildH.Keys)
            {
                Guild guildData = m_GuildH[guildID];
                if (guildData.GuildMemberCount > 0) retList.Add(guildID);
            }
            return retList;
        }

		/// <summary>
		/// Expects the guild to be in the table, because the result of FindGuild is used without a
		/// null check.
		/// </summary>
		public List<long> GetGuildInMemberList(long GuildID)
		{
			Guild guild = GuildManager.Instance.FindGuild(GuildID);
			return guild.GetMemberList();
		}
        /// <summary>
        /// 가입중인 길드원 리스트를 반환한다
        /// </summary>
        /// <returns></returns>
        public List<long> GetMyGuildInMemberList()
        {
            return GetGuildInMemberList(GetMyGuildID());
        }

		/// <summary>
		/// Returns GlobalVar.NonSelectedValue when the player's guild is not stored.
		/// </summary>
		public long GetGWarMemberRank( long userAID)
		{
			Guild mg = GuildManager.Instance.GetGuildByAID(userAID);
			if (mg != null) 
			{
				return mg.GetGWarRank( userAID );
			}
			return GlobalVar.NonSelectedValue;
		}

		/// <summary>
		/// Returns null while global value 20015 equals 1. Otherwise it ranks guilds with members
		/// whose result type is 1, 2 or 3, sorted by result type and then by war rank. All of them
		/// are returned, with no cap.
		/// </summary>
		public List<long> GetGWarRankList()
		{
			long gwarFlow;
			GlobalInfo.Instance.GetData(20015, out gwarFlow);
			if (gwarFlow == 1)
				return null;
			StructSort ss = new StructSort();
			foreach (long ID in m_GuildH.Keys)
			{
				Guild guild = m_GuildH[ID];
				if (guild.GuildMemberCount > 0)
				{
					long rank;
					guild.GetData((long)GUILD.CONST_GLD_RESULT_TYPE, out rank);
					if (0 < rank && rank < 4)
					{
						long gguarRank;
						guild.GetData((long)GUILD.CONST_GLD_GWAR_RANK, out gguarRank);
						ss.AddData(ID, rank, gguarRank, 0, 0);
					}
				}
			}
			ss.Sort(true, true, true, false);
			List<long> rankList = new List<long>();
			for (int index = 0; index < ss.GetSize(); index++)
			{
				LongSortingData outputit;
				ss.GetData(index, out outputit);
				rankList.Add(outputit.KeyValue);
			}
			ss.Reset();
			return rankList;
		}

		/// <summary>
		/// Only guilds with result type 1 take part. Every sorted entry whose Key1 equals rank
		/// overwrites result, so if several match, the last one in sorted order wins. It returns 0
		/// when none match.
		/// </summary>
		public long GetGuilDIdByGWarRank(long rank)
		{
			long result = 0;
			StructSort ss = new StructSort();
			foreach (long ID in m_GuildH.Keys)
			{
				Guild guild = m_GuildH[ID];
				if (guild.GuildMemberCount > 0)
				{
					long curResult;
					guild.GetData((long)GUILD.CONST_GLD_RESULT_TYPE, out curResult);
					if ( curResult == 1)
					{
						long gguarRank;
						guild.GetData((long)GUILD.CONST_GLD_GWAR_RANK, out gguarRank);
						ss.AddData(ID, gguarRank, 0, 0, 0);
					}
				}
			}
			ss.Sort(true, true, true, false);
			for (int index = 0; index < ss.GetSize(); index++)
			{
				LongSortingData outputit;
				ss.GetData(index, out outputit);
				if( outputit.Key1 == rank )
				{
					result = outputit.KeyValue;
				}
			}
			ss.Reset();
			return result;
		}

		/// <summary>
		/// Same precondition as GetGuildInMemberList: the guild must be stored.
		/// </summary>
		public List<long> GetGuildInMemberListByAscendValue(long GuildID, long enumKey)
		{
			Guild guild = GuildManager.Instance.FindGuild(GuildID);
			return guild.GetMemberValueListByAscending(enumKey);
		}

		/// <summary>
		/// 정렬되어진 가입중인 길드원 리스트를 반환한다
		/// </summary>
		/// <returns></returns>
		public List<long> GetMyGuildInMemberListAscendValue(long enumKey)
		{
			return GetGuildInMemberListByAscendValue(GetMyGuildID(), enumKey);
		}

		/// <summary>
		/// 본인권한을 가지는지 유무
		/// </summary>
		/// <param name="UserAID"></param>
		/// <returns></returns>
		public bool IsMemeberSelfSelect(long UserAID)
		{
			if (UserAID == CSPlayer.Instance.GetAID()) return true;
			return false;
		}

		/// <summary>
		/// 길드의 가입 여부
		/// </summary>
		/// <returns></returns>
		public bool IsGuildJoin()
		{
			long MY_INFO_GUILDID = GuildManager.Instance.GetMyGuildID();
		
			if (MY_INFO_GUILDID > 0)
				return true;
			return false;
		}

		/// <summary>
		/// 길드의 가입 여부
		/// </summary>
		/// <param name="DutyID"></param>
		/// <returns></returns>
		public bool IsGuildJoining(long DutyID)
		{
			// Duty 1 is the joining state that the membership checks below exclude by requiring a
			// duty above 1.
			if (DutyID == 1)
				return true;
			return false;
		}

        /// <summary>
        /// 부길마 여부 확인
        /// </summary>
        /// <param name="DutyID"></param>
        /// <returns></returns>
		public bool IsGuildVisMaster(long DutyID)
        {
            // Duty 2 also passes, so a guild master counts as a vice master here.
            if (DutyID == 2 || DutyID == 3)
                return true;
            return false;
        }

		/// <summary>
		/// 길드마스터 여부 확인
		/// </summary>
		/// <param name="DutyID"></param>
		/// <returns></returns>
		public bool IsGuildMaster(long DutyID)
        {
            if (DutyID == 2)
                return true;
            return false;
        }

		/// <summary>
		/// 소속된 맴버인지 확인
		/// </summary>
		/// <param name="GuildID"></param>
		/// <param name="AID"></param>
		/// <returns></returns>
		public bool CheckGuildMemberDutyID(long GuildID, long AID)
		{
			// True only for a member record with a duty above 1. A missing record has duty -1 and
			// gives false.
			long MY_INFO_DUTYID = GetDutyID(GuildID, AID);
			// 유령은 잠시제외
			if (MY_INFO_DUTYID > 1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 소속된 맴버인지 확인
		/// </summary>
		/// <param name="GuildID"></param>
		/// <param name="MyAID"></param>
		/// <param name="OtherAID"></param>
		/// <returns></returns>
		private bool CheckGuildMemberDutyID(long GuildID, long MyAID, long OtherAID)
		{
			// 비교대상은 실무가이상부터원 카공가능 인간 
			long MY_INFO_DUTYID = GetDutyID(GuildID, MyAID);
			// Both players must hold a duty above 1 in the same guild.
			long OtherInfoDUTYID = GetDutyID(GuildID, OtherAID);
			if (MY_INFO_DUTYID > 1 && OtherInfoDUTYID > 1)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 나의 길드원인지 확인
		/// </summary>
		/// <param name="OtherAID"></param>
		/// <returns></returns>
		public bool CheckIsMyGuidMember(long OtherAID)
        {
			// Both guild IDs must be positive and equal, and both players must be approved members
			// of that guild. Passing the player's own AID gives true whenever the player is an
			// approved member.
			long MyAID = CSPlayer.Instance.GetAID();

			long MY_INFO_GUILDID = GuildManager.Instance.GetMyGuildID();

			long OtherInfoGuildID = GuildManager.Instance.GetGuildID(OtherAID);

			// 백 확인 임시패치
			if (MY_INFO_GUILDID > 0 && OtherInfoGuildID > 0 && MY_INFO_GUILDID == OtherInfoGuildID
				&& GuildManager.Instance.CheckGuildMemberDutyID(MY_INFO_GUILDID, MyAID, OtherAID))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 길드원 확인
		/// </summary>
		/// <param name="OtherAID"></param>
		/// <returns></returns>
		public bool CheckGuildJoinComplete(long OtherAID)
		{
			// True when the other player has a positive guild ID and a duty above 1 in that guild,
			// whatever that guild is.
			long OtherInfoGuildID = GuildManager.Instance.GetGuildID(OtherAID);
			if (OtherInfoGuildID > 0)
			{
				long OtherInfoDUTYID = GetDutyID(OtherInfoGuildID, OtherAID);
				// 가입승인
				if (OtherInfoDUTYID > 1)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// GWar 길드 레그 전화 얻기
		/// </summary>
		/// <param name="leagueNo"></param>
		/// <returns></returns>
		public string GetStrGWarLeagueByLeagueNum( long leagueNo )
		{
			// League numbers 1 to 3 each map to their own string ID. Every other value, including
			// 0 and negatives, gets the fallback string 3900193.
			if (1 <= leagueNo && leagueNo <= 3)
			{
				switch (leagueNo - 1)
				{
					case 0: return StringManager.Instance.GetString_KR(3900358);//		수성 모드	
					case 1: return StringManager.Instance.GetString_KR(3900588);//		비전성지  모드	
					case 2: return StringManager.Instance.GetString_KR(3900589);//		유적문명  모드	
				}
			}
			return StringManager.Instance.GetString_KR(3900193);
		}
		/// <summary>
		/// Returns null, not the fallback string, when the guild is not stored.
		/// </summary>
		public string GetStrGWarLeagueByGuildID(long guildID)
		{
			Guild guild = GuildManager.Instance.FindGuild(guildID);
			if (guild != null)
			{
				long leagueNo;
				guild.GetData((long)GUILD.CONST_GLD_RESULT_TYPE, out leagueNo);
				return GetStrGWarLeagueByLeagueNum(leagueNo);
			}
			return null;
		}



		/// <summary>
		/// Returns GlobalVar.NonSelectedValue when the guild is not stored.
		/// </summary>
		public long GetContributieRank(long guildID, long userAID)
		{
			Guild guild = GuildManager.Instance.FindGuild(guildID);
			if (guild != null)
			{
				return guild.GetInMemberContributieRank(userAID);
			}
			return GlobalVar.NonSelectedValue;
		}

		/// <summary>
		/// Requires the guild-chaos guild to be present in the table and the player to hold a duty
		/// above 1 in their own guild. The chaos guild ID is not compared with the player's guild
		/// ID.
		/// </summary>
		public bool IsStayGuildChaos()
		{
			long guildID = global::CSLocalMapViewController.Instance.GetGuildChaosGuildID();
			Guild guild = FindGuild(guildID);
			if (guild != null)
			{
				long MY_INFO_GUILDID = GetMyGuildID();
				if (MY_INFO_GUILDID > 0)
				{
					long MyAID = CSPlayer.Instance.GetAID();
					long dutyID = GetDutyID(MY_INFO_GUILDID, MyAID);
					if( dutyID > 1 )
                    {
						return true;
					}
				}
			}
			return false;
		}


		/// <summary>
		/// Both ranking tables are cleared before the request is sent, so the receive handlers,
		/// which only add entries, start from empty.
		/// </summary>
		public void RequestGuildChaosRankList()
		{
			ResetGuildChaosRankList();
			long MyAID = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_PC_RANK, VarOwnerType.CommandOwnerType, MyAID);
		}

		/// <summary>
		/// Maps of player AID to points and guild ID to points. The rank helpers below take the
		/// enumeration order as rank order. Entries are only added by the receive handlers and
		/// removed all at once by ResetGuildChaosRankList.
		/// </summary>
		Dictionary<long, long> _guildChaosPlayerRankList = new Dictionary<long, long>();
		Dictionary<long, long> _guildChaosGuildRankList = new Dictionary<long, long>();

		public List<long> GetGuildChaosPlayerRankList()
		{
			return _guildChaosPlayerRankList.Keys.ToList<long>();
		}

		public List<long> GetGuildChaosGuildRankList()
		{
			return _guildChaosGuildRankList.Keys.ToList<long>();
		}

		public void ResetGuildChaosRankList()
		{
			_guildChaosPlayerRankList.Clear();
			_guildChaosGuildRankList.Clear();
		}



		/// <summary>
		/// Returns GlobalVar.ErrorValue for a player not in the ranking.
		/// </summary>
		public  long GetGuildChaosPlayerPoint( long userAID )
		{
			if( _guildChaosPlayerRankList.ContainsKey(userAID))
			{
				return _guildChaosPlayerRankList[userAID];
			}
			return GlobalVar.ErrorValue;
		}

		
		/// <summary>
		/// Returns GlobalVar.ErrorValue for a guild not in the ranking.
		/// </summary>
		public  long GetGuildChaosGuildPoint( long guildID )
		{
			if( _guildChaosGuildRankList.ContainsKey(guildID))
			{
				return _guildChaosGuildRankList[guildID];
			}
			return GlobalVar.ErrorValue;
		}		

		/// <summary>
		/// index is zero-based into the guild ranking. An index at or past the count returns
		/// GlobalVar.ErrorValue.
		/// </summary>
		public long GetGuildChaosGuildRank(int index)
		{
			if (_guildChaosGuildRankList.Count > index)
			{
				return _guildChaosGuildRankList.Keys.ElementAt(index);
			}
			return GlobalVar.ErrorValue;			
		}

		/// <summary>
		/// Finds the 1-based position of the current chaos guild in the ranking and maps it to a
		/// map index. Positions 1 to 3 give 1, positions 4 to 7 give 2, and position 8 or later
		/// gives 3. A guild missing from the ranking stays at 0 and also gives 3. For example,
		/// position 5 gives 2.
		/// </summary>
		public long GetGuildChaosMapIndex()
		{
			long curGuildID = global::CSLocalMapViewController.Instance.GetGuildChaosGuildID();
			int rankIndex = 0;
			if(_guildChaosGuildRankList.ContainsKey(curGuildID))
			{
				System.Collections.IDictionaryEnumerator it = _guildChaosGuildRankList.GetEnumerator();
				while (it.MoveNext())
				{
					rankIndex++;
					if((long)it.Key == curGuildID)
						break;
				}
			}

			if( rankIndex <= 0 )
				return 3;
			else if (rankIndex < 4)
				return 1;
			else if (rankIndex < 8)
				return 2;

			return 3;
		}

		/// <summary>
		/// Returns the 1-based position of guildID in the ranking, or GlobalVar.ErrorValue when it
		/// is absent.
		/// </summary>
		public long GetGuildChaosGuildTopRank(long guildID)
		{
			int rank = 0;
			if(_guildChaosGuildRankList.ContainsKey(guildID))
			{
				System.Collections.IDictionaryEnumerator it = _guildChaosGuildRankList.GetEnumerator();
				while (it.MoveNext())
				{
					rank ++;
					if((long)it.Key == guildID)
						return rank;
				}
			}
			return GlobalVar.ErrorValue;
		}


		/// <summary>
		/// Records are a varint32 AID followed by a varint32 point value, walked the same way as
		/// the flag-war parser. Dictionary.Add throws on a duplicate key, so the table must be
		/// cleared first, which RequestGuildChaosRankList does.
		/// </summary>
		public void OnReciveGuildChaosPlayerRankList( int length, byte[] buffer )
		{
            int curPos = 0;
            while (length > 0)
            {
                DralaTec.CInputBuffer inBuf = new DralaTec.CInputBuffer(buffer, curPos);

                int userAID = inBuf.ReadVarint32();
                int point = inBuf.ReadVarint32();

                _guildChaosPlayerRankList.Add(userAID, point);

                curPos += inBuf.Length();
                length -= inBuf.Length();
            }
		}

		/// <summary>
		/// Same walk as the player list, but the guild ID is a varint64. The same duplicate-key
		/// rule applies.
		/// </summary>
		public void OnReciveGuildChaosGuildRankList( int length, byte[] buffer )
		{
            int curPos = 0;
            while (length > 0)
            {
                DralaTec.CInputBuffer inBuf = new DralaTec.CInputBuffer(buffer, curPos);

                long guildID = inBuf.ReadVarint64();
                int point = inBuf.ReadVarint32();

                _guildChaosGuildRankList.Add(guildID, point);

                curPos += inBuf.Length();
                length -= inBuf.Length();
            }
		}

		/// <summary>
		/// On the _GChaos HUD, a rank slot counts only when its guild ID is positive and differs
		/// from curGuildID. On any other HUD, a positive guild ID is enough.
		/// </summary>
		public bool IsCurrentGChaosRank(MelbeTra.GUIManager.HUDType hudType, long curGuildID, int index)
		{
			long rankGuildID = GetGuildChaosGuildRank(index);
			if (hudType == MelbeTra.GUIManager.HUDType._GChaos)
			{
				if (rankGuildID > 0 && curGuildID != rankGuildID)
					return true;
			}
			else
			{
				if (rankGuildID > 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Only the first character of the flag is kept and placed before the name. For example,
		/// flag "AB" and name "Foo" send "AFoo". A null or empty flag sends nothing.
		/// </summary>
		public void RequestMakeGuild(string GuildName, string GuildFlag)
        {
			if (GuildFlag == null || GuildFlag.Length < 1) return;
			GuildFlag = GuildFlag.Substring(0, 1);
			GuildName = GuildFlag + GuildName;
			VariableStringPacket_Parameter packetData = new VariableStringPacket_Parameter();
			packetData.commandID = (long)CMD_ENUM.GC_MAKE_GUILD;
			CSGameConnector.Instance.SendCommandWithVariableUnicodeString(packetData, GuildName, VarOwnerType.DataVarValueList, 0);
		}

		
		/// <summary>
		/// 길드의 리스트 리스트 정보를 요청한다.
		/// </summary>
		public void RequestGuildInfoList()
		{
			// Drops the call while an earlier list request is still waiting for
			// OnReceiveCompleteGuildList.
			if (_requestGuildInfoList) return;
			_requestGuildInfoList = true;
			long MyAID = CSPlayer.Instance.GetAID();
			// The page sent is the current CurGuildPage. The setter stores the new page before
			// calling here, so the requested page is the new one.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_GUILDPAGE, CurGuildPage, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_REQ_GUILDLIST, VarOwnerType.CommandOwnerType, MyAID);
		}
		
		/// <summary>
		/// 나의 길드정보를 요청한다.
		/// </summary>
        public void RequestGuildMyGuildInfo()
        {
			// Sends only the command, with no variables, under the player's AID.
			long MyAID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_GET_MY_GUILD, VarOwnerType.CommandOwnerType, MyAID);
        }
		/// <summary>
		/// 길드의 상세정보를 요청한다.
		/// </summary>
		public void RequestGuildDetailInfo(long GuildID)
        {
			long MyAID = CSPlayer.Instance.GetAID();
			// The guild ID variable must be sent before the info command that reads it.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_GUILD_ID, GuildID, VarOwnerType.DataVarValueList, MyAID);
            CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_REQ_GUILDINFO, VarOwnerType.CommandOwnerType, MyAID);
        }

		/// <summary>
		/// The player name travels as a Unicode string with the invite command.
		/// </summary>
		public void RequestInviteUserToGuild(string PlayerName)
		{
			VariableStringPacket_Parameter packetData = new VariableStringPacket_Parameter();
			packetData.commandID = (long)CMD_ENUM.GC_INVITE_REQUEST;
			CSGameConnector.Instance.SendCommandWithVariableUnicodeString(packetData, PlayerName, VarOwnerType.DataVarValueList, 0);
		}

		public void AckAcceptGuildInvite(long InvitorAID)
        {
			long MyAID = CSPlayer.Instance.GetAID();
			// The inviter's AID is sent before the accept command.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_INVITE_MASTER_ID, InvitorAID, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_INVITE_ACCEPT, VarOwnerType.CommandOwnerType, MyAID);
		}

		public void AckDenyGuildInvite(long InvitorAID)
        {
			long MyAID = CSPlayer.Instance.GetAID();
			// Same variable as the accept path, followed by the deny command.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_INVITE_MASTER_ID, InvitorAID, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_INVITE_DENY, VarOwnerType.CommandOwnerType, MyAID);
		}

		public void ApplyGuild(long GuildID, string applyMessage)
        {
			if (global::CSUtils.IsDebug())
            {
				UnityEngine.Debug.Log("ApplyGuild " + GuildID);
            }

			VariableStringPacket_Parameter packetData = new VariableStringPacket_Parameter();
			packetData.commandID = (long)CMD_ENUM.GC_APPLY_REQUEST;
			// The guild ID goes in par1 and the message text in the string payload.
			packetData.par1 = GuildID;
			CSGameConnector.Instance.SendCommandWithVariableUnicodeString(packetData, applyMessage, VarOwnerType.DataVarValueList, 0);
		}

		/// <summary>
		/// The password is sent as an ASCII string, not a Unicode one.
		/// </summary>
		public void RequestDisbandGuild(string PassWord)
        {
			VariableStringPacket_Parameter packetData = new VariableStringPacket_Parameter();
			packetData.commandID = (long)CMD_ENUM.GC_GUILD_DISBAND;

            if (global::CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("RequestDisbandGuild");
            }
            CSGameConnector.Instance.SendCommandWithVariableASCIIString(packetData, PassWord, VarOwnerType.DataVarValueList, 0);
		}
		
		public void RequestUpdateGuildJoinType(long joinType)
		{
			// The join type is sent as a variable first, followed by the update command.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_JOIN_TYPE, joinType, VarOwnerType.DataVarValueList, 0);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_GLD_UPDATE_JOIN_TYPE, VarOwnerType.DataVarValueList, 0);

			if (global::CSUtils.IsDebug())
            {
				UnityEngine.Debug.Log("RequestUpdateGuildJoinType = " + joinType);
			}
		}

		public void RequestDelegateGuildMaster(long MemberAID, string PassWord)
        {
			VariableStringPacket_Parameter packetData = new VariableStringPacket_Parameter();
			packetData.commandID = (long)CMD_ENUM.GC_GUILD_DELEGATE;
			// The target member goes in par1 and the password in the ASCII payload.
			packetData.par1 = MemberAID;

            if (global::CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("RequestDelegateGuildMaster");
            }
            CSGameConnector.Instance.SendCommandWithVariableASCIIString(packetData, PassWord, VarOwnerType.DataVarValueList, 0);
		}

        public void RequestBannedGuildMember(long MemberAID, string PassWord)
        {
            VariableStringPacket_Parameter packetData = new VariableStringPacket_Parameter();
            packetData.commandID = (long)CMD_ENUM.GC_GUILD_BANISHMT;
            // Same packet shape as delegation, but with the banish command.
            packetData.par1 = MemberAID;

            if (global::CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("RequestBannedGuildMember");
            }
            CSGameConnector.Instance.SendCommandWithVariableASCIIString(packetData, PassWord, VarOwnerType.DataVarValueList, 0);
        }

		public void RequestUpdateGuildNotice(string Notice)
        {
			// Null or empty notices are not sent.
			if (Notice == null || Notice.Length < 1) return;
			VariableStringPacket_Parameter packetData = new VariableStringPacket_Parameter();
			packetData.commandID = (long)CMD_ENUM.GC_GUILD_NOTICEUPDATE;
			CSGameConnector.Instance.SendCommandWithVariableUnicodeString(packetData, Notice, VarOwnerType.DataVarValueList, 0);
		}
        
        public void RequestUpdateGuildIntro(string StrIntro)
        {
			// Null or empty intros are not sent.
			if (StrIntro == null || StrIntro.Length < 1) return;
			VariableStringPacket_Parameter packetData = new VariableStringPacket_Parameter();
			packetData.commandID = (long)CMD_ENUM.GC_UPDATE_GUILD_INTRO;
			CSGameConnector.Instance.SendCommandWithVariableUnicodeString(packetData, StrIntro, VarOwnerType.DataVarValueList, 0);
		}
		
        public void RequestUpdateMyIntroOfGuild(string Notice)
        {
			// Null or empty member intros are not sent.
			if (Notice == null || Notice.Length < 1) return;
			VariableStringPacket_Parameter packetData = new VariableStringPacket_Parameter();
			packetData.commandID = (long)CMD_ENUM.GC_UPDATE_MEMBER_INTRO;
			CSGameConnector.Instance.SendCommandWithVariableUnicodeString(packetData, Notice, VarOwnerType.DataVarValueList, 0);
		}

        public void RequestUpdateGuildMemberDuty(long MemberAID, long reqDuty)
        {
			long MyAID = CSPlayer.Instance.GetAID();
			// The target AID and the requested duty are both sent before the command.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_TARGET_AID, MemberAID, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_REQ_GUILD_DUTYID, reqDuty, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_UPDATE_MEMBER_DUTY, VarOwnerType.CommandOwnerType, MyAID);
		}

        public void RequestUpdateGuildFlag(long flagID)
        {
			long MyAID = CSPlayer.Instance.GetAID();
			// The flag ID variable precedes the command that applies it.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_TARGET_FLAG_ID, flagID, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_UPDATE_GUILD_FLAG, VarOwnerType.CommandOwnerType, MyAID);
		}

		public void RequestUpdateGuildFlagName(string flagName)
		{
			long MyAID = CSPlayer.Instance.GetAID();
			VariableStringPacket_Parameter packetData = new VariableStringPacket_Parameter();
			packetData.commandID = (long)CMD_ENUM.GC_UPDATE_GUILD_FLAGNAME;
			// This overload takes the owner as an int, so the AID is cast down.
			CSGameConnector.Instance.SendCommandWithVariableUnicodeString(packetData, flagName, VarOwnerType.DataVarValueList, (int)MyAID);
		}
		
		public void RequestAttendance()
        {
			long MyAID = CSPlayer.Instance.GetAID();
			// Sends only the attendance command. IsGuildAttendable is the local check on whether a
			// day has passed.
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_REQ_GUILDATTENDANCE, VarOwnerType.CommandOwnerType, MyAID);
		}

		public void RequestDonateSilver(long Silver)
        {
			long MyAID = CSPlayer.Instance.GetAID();
			// The amount is sent as a variable before the donate command.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_DONAT_SILVER, Silver, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_UPDATE_GUILD_SILVER, VarOwnerType.CommandOwnerType, MyAID);
		}

		public void AckDenyGuildJoin(long ApplicantID)
        {
			if (global::CSUtils.IsDebug())
            {
				UnityEngine.Debug.Log("AckDenyGuildJoin");
			}

			long MyAID = CSPlayer.Instance.GetAID();
			// The applicant's AID is the target for the deny command.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_TARGET_AID, ApplicantID, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_DENY_JOIN, VarOwnerType.CommandOwnerType, MyAID);
		}

		public void AckyGuilWithdrawal(long MemberID)
        {
			if (global::CSUtils.IsDebug())
            {
				UnityEngine.Debug.Log("AckyGuilWithdrawal");
			}

			long MyAID = CSPlayer.Instance.GetAID();
			// The member's AID is the target for the withdrawal command.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_TARGET_AID, MemberID, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_WITHDRAWAL_GUILD, VarOwnerType.CommandOwnerType, MyAID);
		}
      
		public void ReqGuildLevelUp()
		{
			long MyAID = CSPlayer.Instance.GetAID();
			// Sends only the level-up command for the player's guild.
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_GUILD_LVUP, VarOwnerType.CommandOwnerType, MyAID);
		}

		public void ReqGuildBuilingLevelUp(long BuildingID)
		{
			long MyAID = CSPlayer.Instance.GetAID();
			// For example, building ID 5 sends 6 as the requested from-level.
			long TatgetLV = BuildingID + 1;	// 행정동의 경우 2레벨부터 시작함, 강제로 + 1 값 만큼 준다음 처리
			if (global::CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log(BuildingID + "   " + TatgetLV);
			}
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_FIN_GCBRID, BuildingID, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_REQ_FROM_GCB_LV, TatgetLV, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GC_G_BLD_LVUP, VarOwnerType.CommandOwnerType, MyAID);
		}

		public void ActUseGuildSkill(long BuildingID)
		{
			long MyAID = CSPlayer.Instance.GetAID();
			if (global::CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("ActUseGuildSkill");
			}
			// The building record ID is sent before the skill activation command.
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_FIN_GCBRID, BuildingID, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.CG_ACTIVE_BUILDING_SKILL, VarOwnerType.CommandOwnerType, MyAID);
		}
		public void RequestGWarRankList()
		{
			long MyAID = CSPlayer.Instance.GetAID();
			// Sends the ranking request. Its reply is handled outside this class's parsers.
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GAW_RANK, VarOwnerType.CommandOwnerType, MyAID);
		}

		/// <summary>
		///  Command = sendType 
		///			// global command
		///			GAW_ASV_A_ID = 0,
		///			
		///			//가입 요청
		///			GAW_CONTRY_JOIN = 1, // 1) 통해서  길드장 결정을 하고, 길드장이 요청.. Role - 0 : 실무자, 1: 부길마, 2: 길드장
		///			
		///			//참가 요청
		///			GAW_GWARATT_JOIN, //2) 최종 요청(문명전) 길드장이 요청한다. Role - 0 : 실무자, 1: 부길마, 2: 길드장
		///
		///			//강제가입요청
		///			GAW_BUTJOIN_REQUEST, // 3) Role - 0 : 실무자, 1: 부길마, 2: 길드장
		///			
		///			//강제가입요청 수락
		///			GAW_BUTJOIN_ACCEPT, // 4) Role 필요없음.
		///				
		///			//강제가입요청 거절 
		///			GAW_BUTJOIN_DENY, // 5) Role 필요없음.
		///
		///
		///	</summary>
		/// <param name="Command">command</param>
		/// <param name="MemberAID"></param>
		/// <param name="Role"></param>
		public void RequestGWarApply(long Command, long MemberAID, long Role)
        {
			// Sends the send type, member AID and role code as three variables, then GAW_APPLY.
			long MyAID = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_SEND_TYPE, Command, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_MEMBER_AID, MemberAID, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendVarOne((long)VarEnumPacket.VAR_LIST_ROLECODE, Role, VarOwnerType.DataVarValueList, MyAID);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)CMD_ENUM.GAW_APPLY, VarOwnerType.CommandOwnerType, MyAID);
		}
		/// <summary>
		/// 길드리스트 리스팅 및 정보만 가져오기
		/// </summary>
		/// <param name="length"></param>
		/// <param name="inputBuf"></param>
		public void OnReceiveGuildList(long curPage, long totalPage, int length, byte[] inputBuf)
		{
			// Each record is read field by field in a fixed order: varints of several widths, a
			// 2-character flag name, a Unicode guild name, then the extra war and set-count
			// fields. The read order must match the sender exactly. The guild is fetched or
			// created, its fields are written under their numeric or named keys, and its ID is
			// added to the current page list once. The page list is cleared first by
			// ResetGuildPage.
			ResetGuildPage(curPage, totalPage);
			int curPos = 0;
			while (length > 0)
			{
				DralaTec.CInputBuffer inBuf = new DralaTec.CInputBuffer(inputBuf, curPos);

				long GuildID = inBuf.ReadVarint64();
				long Flag = inBuf.ReadVarint64();
				long MasterAID = inBuf.ReadVarint32();
				long JointType = inBuf.ReadVarint16();
				long contryID = inBuf.ReadVarint16();
				long GuidType = inBuf.ReadVarint16();
				int GuildMemberCount = inBuf.ReadVarint16();
				string strFlagName = inBuf.ReadFixedLenString(2);
				string GuildName = inBuf.ReadUnicodeString();
				int GuildACCScore = inBuf.ReadVarint16();
				int ACCREQRank = inBuf.ReadVarint16();
				long GuildGWarScore = inBuf.ReadVarint64();

				// 0222 길드인원 수정으로 인해 추가 패킷
				long selectedCwarIndex = inBuf.ReadVarint64();
				long gwarResultType = inBuf.ReadVarint64();
				long gwarRank = inBuf.ReadVarint64();
				int PrevGAccreqRank = inBuf.ReadVarint32();
				int curScore = inBuf.ReadVarint32();
				int itemSetCount = inBuf.ReadVarint32();
				int skillSetCount = inBuf.ReadVarint32();
				int skinSetCount = inBuf.ReadVarint32();
				curPos += inBuf.Length();
				length -= inBuf.Length();
				bool isnew;
				Guild newguild = GetNewGuild(GuildID, out isnew);
				if (newguild != null)
				{
					newguild.Update(24102, GuildID, out isnew);
					newguild.Update(24107, Flag, out isnew);
					newguild.Update((long)GUILD.CONST_GUILD_MASTER, MasterAID, out isnew);
					newguild.Update(24103, JointType, out isnew);
					newguild.Update((long)GUILD.CONST_GLD_SELECTED_COUNTRYID, contryID, out isnew);
					newguild.Update(24110, GuidType, out isnew);
					newguild.Update(24114, GuildACCScore, out isnew);
					newguild.Update(24115, ACCREQRank, out isnew);
					newguild.Update(24117, GuildGWarScore, out isnew);
					newguild.Update(24119, selectedCwarIndex, out isnew);
					newguild.Update((long)GUILD.CONST_GLD_RESULT_TYPE, gwarResultType, out isnew);
					newguild.Update((long)GUILD.CONST_GLD_GWAR_RANK, gwarRank, out isnew);
					newguild.Update(24123, PrevGAccreqRank, out isnew);
					newguild.Update(24124, curScore, out isnew);
					newguild.Update(24125, itemSetCount, out isnew);
					newguild.Update(24126, skillSetCount, out isnew);
					newguild.Update(24130, skinSetCount, out isnew);
					newguild.GuildMemberCount = GuildMemberCount;
					newguild.FlagName = strFlagName;
					newguild.GuildName = GuildName;
					if( !_curGuildPageList.Contains(GuildID))
						_curGuildPageList.Add(GuildID);
				}
			}
		}

		/// <summary>
		/// 패킷을 다 받았을때.
		/// 패킷을 다받으면 윈도우 약속된 패킷이 요청된다.
		/// 그때 OPEN
		/// </summary>
		public void OnReceiveCompleteGuildList(long curPage, long totalPage)
		{
			if (global::CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("PCCOMMAND_GC_COMPLETE_GUILDLIST curPage = " + curPage + " totalPage = " + totalPage);
			}
			// Sets the page numbers again and clears the pending flag, so the next
			// RequestGuildInfoList can go out. It then opens the guild window on its publicize
			// tab.
			SetGuidPage(curPage, totalPage);
			_requestGuildInfoList = false;
			MelbeTra.GUIManager.Instance.Open_5540_WIN_Guild( "5540_TAB_Publicize" );
		}
		

		/// <summary>
		/// 인터페이스에 나타내야함.
		/// </summary>
		/// <param name="invitorAID"></param>
		public void OnInvitedGuild( long invitorAID )
		{
			if (global::CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("길드 초대 받음");
			}
			// Opens the accept window with the inviter's AID so the player can answer with
			// AckAcceptGuildInvite or AckDenyGuildInvite.
			MelbeTra.GUIManager.Instance.Open_5552_WIN_JoinAccept( invitorAID );

		}

		/// <summary>
		/// 공지씀
		/// </summary>
		/// <param name="GuildID"></param>
		/// <param name="inputBuf"></param>
		public void OnReceiveGLDNotice(long GuildID, int length, params byte[] inputBuf)
		{
			Guild g = FindGuild(GuildID);
			if (g != null)
			{
				// Decodes the first length bytes as UTF-16 little-endian, which is what
				// Encoding.Unicode means. Notices for guilds that are not stored are dropped.
				string Notice = System.Text.Encoding.Unicode.GetString(inputBuf, 0, length);
				g.GuildNotice = Notice;				
			}
		}

		/// <summary>
		/// 소개말
		/// </summary>
		/// <param name="GuildID"></param>
		/// <param name="inputBuf"></param>
		public void OnReceiveGLDIntro(long GuildID, int length, params byte[] inputBuf)
		{
			Guild g = FindGuild(GuildID);
			if (g != null)
			{
               // Same decoding as the notice. Intros for guilds that are not stored are dropped.
               g.GuildIntro = System.Text.Encoding.Unicode.GetString(inputBuf, 0, length);
			}
		}
		
		/// <summary>
		/// 멤버의 길드 소개
		/// </summary>
		/// <param name="MemberAID"></param>
		/// <param name="inputBuf"></param>
		public void OnReceiveGLDMemberIntro(long MemberAID, int length, params byte[] inputBuf)
		{
			long MyGuildID = GuildManager.Instance.GetMyGuildID();

			// Only applies when the player's own guild ID is above 100, and the member is looked
			// up in that guild. Otherwise the text is dropped.
			if (MyGuildID > 100)
			{
				GuildMember g = FindGuildMember(MyGuildID, MemberAID);
				if (g != null)
				{
					g.MemberIntro = System.Text.Encoding.Unicode.GetString(inputBuf, 0, length);
				}
                else if (global::CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("member is null !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
				}
			}
		}

        /// <summary>
        /// 길드 자유 소개어
        /// </summary>
        /// <param name="GuildID"></param>
        /// <param name="inputBuf"></param>
        public void OnReceiveGLDFlagName(long GuildID, int length, params byte[] inputBuf)
        {
            Guild g = FindGuild(GuildID);
            if (g != null)
            {
               // Same UTF-16 decoding. The flag name replaces the 2-character one set by
               // OnReceiveGuildList.
               g.FlagName = System.Text.Encoding.Unicode.GetString(inputBuf, 0, length);
            }
        }
	}

}
