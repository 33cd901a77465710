/*
 * A lazily created singleton that owns every known Dungeon by dungeon ID and answers queries for
 * the current one, chosen by CSPlayer.Instance.CurDunID. Most lookups forward to that dungeon's
 * teams. They return null, false, -1 or a sentinel value when the dungeon or the object is
 * missing. It stores the player's troops-object ID, which Dungeon's nearest-object searches read
 * back. It applies incoming server data: 12-byte move records and a varint drop list. Outgoing
 * requests serialize a few varint fields and send them through CSGameConnector.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra.PlayerData
{
	public class DungeonManager
	{
		static DungeonManager instance;
		
		/// <summary>
		/// Creates the single instance on first access. Every caller then shares its dungeon map,
		/// player TO_ID and flags.
		/// </summary>
		public static DungeonManager Instance
		{
	        get
			{
				if (instance == null)
					instance = new DungeonManager();

	            return instance;
	        }
	    }

		////////////////////////////////////
		private Dictionary <long, Dungeon> m_DungeonH = new Dictionary <long, Dungeon>(); 
		
		/// <summary>
		/// Returns 0 when the dungeon ID is not registered.
		/// </summary>
		public long GetDungeonOID(long dungeonID)
		{
			Dungeon dungeon = GetDungeon(dungeonID);
			if(dungeon != null)
			{
				return dungeon.GetDunOID();
			}
			return 0;
		}
		
		/// <summary>
		/// Unlike GetDungeonOID, this dereferences the default dungeon directly, so the current
		/// dungeon must already be registered.
		/// </summary>
		public long GetDefaultDungeonOID()
		{
			return GetDefaultDungeon().GetDunOID();
		}
		
		/// <summary>
		/// The default dungeon is whichever one is registered under the player's CurDunID. It is
		/// null when none is.
		/// </summary>
		public Dungeon GetDefaultDungeon()
		{
			return GetDungeon(CSPlayer.Instance.CurDunID);
		}
		
		/// <summary>
		/// Troops-object ID of the local player. GetPlayerDunTroopsObject, IsSameTeamObject,
		/// GetMyDungeonTeam and Dungeon's nearest searches all locate the player through it.
		/// </summary>
		private long _playerTOID;
		
		public long PlayerTOID
		{
			get{return _playerTOID;}
			set{_playerTOID = value;}
		}

		private long _curRaidBossToID;
		
		public long CurRaidBossToID
		{
			get{return _curRaidBossToID;}
			set{_curRaidBossToID = value;}
		}
		
		/// <summary>
		/// Falls back to GlobalVar.NonSelectedValue when the current dungeon or the requested team
		/// is missing.
		/// </summary>
		public long GetDunTeamGuildID(DungeonTeamType DunTeamType)
		{
			Dungeon dungeon = GetDefaultDungeon();
			if(dungeon != null)
			{
				DunTeam dunTeam = dungeon.GetDunTeam(DunTeamType);
				if(dunTeam != null)
					return dunTeam.GetVarValue((long)LanvoTra.DefineDataVar.eDataVarDuguandGType.DATAVAR_DUNGEON_DUG_TEAM_GUILD_ID);
			}
			return GlobalVar.NonSelectedValue;
		}
		
		/// <summary>
		/// DUNGEON_TYPE_MAX serves as the result when no current dungeon is registered.
		/// </summary>
		public DUNGEON_TYPE GetDefaultDungeonType()
		{
			Dungeon dungeon = GetDefaultDungeon();
			if(dungeon != null)
				return dungeon.GetMode();

			return DUNGEON_TYPE.DUNGEON_TYPE_MAX;
		}

		
		/// <summary>
		/// Reads DG_MODE for the given OID straight from the CSV, so it works without a registered
		/// Dungeon. Only the guild war and guild defence modes give true.
		/// </summary>
		public bool IsGuildDungeon(long dunOID)
		{
			DUNGEON_TYPE dunType = (DUNGEON_TYPE)CSVDataParser.Instance.GetCSVIntData("Dungeon" ,"DG_MODE",dunOID);
			switch(dunType)
			{
			case DUNGEON_TYPE.DUNGEON_GUILDWAR:
				return true;
			case DUNGEON_TYPE.DUNGEON_GUILDDEFENCE:
				return true;
			}
			
			return false;
		}
		
		public Dungeon GetDungeon(long dungeonID)
		{
			if(m_DungeonH.ContainsKey(dungeonID) == true)	
			{
				return m_DungeonH[dungeonID];
			}
			
			return null;
		}
		
		/// <summary>
		/// Get-or-create. A new dungeon gets its five blank return slots before it is stored, so
		/// GetDunReturnInfo works on it at once.
		/// </summary>
		public Dungeon GetNewDungeon(long dungeonID, out bool IsNew)
		{
			if(m_DungeonH.ContainsKey(dungeonID) == true)	
			{
				IsNew = false;
				return m_DungeonH[dungeonID];
			}
			else
			{
				Dungeon dungeon = new Dungeon();
				dungeon.InitDunReturnType();
				m_DungeonH.Add(dungeonID, dungeon);
				IsNew = true;
				return dungeon;
			}
			
		}
		public void Init()
		{
			Reset();
		}
		/// <summary>
		/// Each dungeon clears its own teams before the map is emptied, so Dungeon references still
		/// held by callers are left without teams.
		/// </summary>
		public void Reset()
		{
			if(CSUtils.IsDebug()==true)
			{
				Debug.Log("Reset Dungeon");
			}
			
			IDictionaryEnumerator it = m_DungeonH.GetEnumerator();
			
			
			while (it.MoveNext() == true)
			{
				Dungeon d = (Dungeon)it.Value;
	
				d.Reset();
			}
		
			m_DungeonH.Clear();
		}
		public void SetInitIsCreateObject()
		{
			IDictionaryEnumerator it = m_DungeonH.GetEnumerator();
			while (it.MoveNext() == true)
			{
				((Dungeon)it.Value).SetInitIsCreateObject();
			}
		}
		
		/// <summary>
		/// Removes the object from whichever team of the current dungeon holds it. Does nothing
		/// when the dungeon or the object is not found.
		/// </summary>
		public void DeleteTroopsObject(long TO_ID)
		{
			Dungeon dungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(dungeon != null)
			{
				DunTeam dunTeam = dungeon.GetDunTeamByTO_ID(TO_ID);
				if(dunTeam != null)
				{
					dunTeam.DeleteDunTroopObject(TO_ID);
				}
			}
		}
		
		/// <summary>
		/// Compares the team IDs of the teams holding the player and the target. Returns false when
		/// either team cannot be found.
		/// </summary>
		public bool IsSameTeamObject(long Target_TO_ID)
		{
			Dungeon dungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(dungeon != null)
			{
				DunTeam dunTeam_My = dungeon.GetDunTeamByTO_ID(DungeonManager.Instance.PlayerTOID);
				DunTeam dunTeam_Target = dungeon.GetDunTeamByTO_ID(Target_TO_ID);
				
				if(dunTeam_My != null && dunTeam_Target != null)
				{
					if(dunTeam_My.GetTeamID() == dunTeam_Target.GetTeamID())
						return true;
				}
			}
			return false;
		}
		
		public DunTeam GetMyDungeonTeam()
		{
			Dungeon dungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(dungeon != null)
			{
				DunTeam dunTeam = dungeon.GetDunTeamByTO_ID(DungeonManager.Instance.PlayerTOID);
				return dunTeam;
			}
			return null;
		}
		
		/// <summary>
		/// This wrapper and the next two forward to the current dungeon. When that dungeon is
		/// missing, they return null and log only when CSUtils.IsDebug() is true.
		/// </summary>
		public DunTroopsObject GetNearestDunTroopsObject(long MyAID, long Except_TO_ID)
		{
			
			Dungeon dungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(dungeon != null)
				return dungeon.GetNearestDunTroopsObject(MyAID, Except_TO_ID);
			
			if(CSUtils.IsDebug())
				Debug.Log("GetDefaultDungeon 없음 ");
			
			return null;
		}
		
		public DunTroopsObject GetNearestDunGuildAgitTroopsObject(long MyAID, long Except_TO_ID )
		{
			Dungeon dungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(dungeon != null)
				return dungeon.GetNearestDunGuildAgitTroopsObject(MyAID, Except_TO_ID);
			
			if(CSUtils.IsDebug())
				Debug.Log("GetDefaultDungeon 없음 ");
			
			return null;
		}
		
		public DunTroopsObject GetNearestJewelDunTroopsObject(long MyAID, long Except_TO_ID )
		{
			Dungeon dungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(dungeon != null)
				return dungeon.GetNearestJewelDunTroopsObject(MyAID, Except_TO_ID);
			
			if(CSUtils.IsDebug())
				Debug.Log("GetDefaultDungeon 없음 ");
			
			return null;
		}
		
        /// <summary>
        /// Searches only the current dungeon, so objects in other registered dungeons are not
        /// found.
        /// </summary>
        public DunTroopsObject GetDunTroopsObject(long TO_ID)
		{
			Dungeon dungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(dungeon != null)
				return dungeon.GetDunTroopsObject(TO_ID);
			
			return null;
		}
		
		public DunTroopsObject GetPlayerDunTroopsObject()
		{
			return GetDunTroopsObject(PlayerTOID);
		}
		
		/// <summary>
		/// Returns -1 when the object is missing; otherwise returns the TV_TO_CUR_PLAYER_AID value.
		/// </summary>
		public long GetUserAIDByDunTroopsObject(long TO_ID)
		{
			long AID = -1;
			DunTroopsObject dunTObject  = GetDunTroopsObject(TO_ID);
			if(dunTObject != null)
			{
				dunTObject.GetData((int)DefineVarInt.TV_TO_CUR_PLAYER_AID, out AID);
			}
			
			return AID;
		}
		
		/// <summary>
		/// An NPC object (IS_NPC equal to 1) counts as allied when it is on the player's team. For
		/// other objects, the owner's guild ID from PlayerInfoManager is compared with the player's
		/// own guild ID. A missing object or missing player info gives false.
		/// </summary>
		public bool IsSameGuildMemberByDunTroopsObject(long TO_ID)
		{
			DunTroopsObject dunTObject  = GetDunTroopsObject(TO_ID);
			
			if(dunTObject == null)
			{
				if(CSUtils.IsDebug())
					Debug.Log("  Open_5905_WIN_AWarSelectInfo dunTObject == null ");
				return false;
			}
			
			long IsNPC;
			dunTObject.GetData((int)DefineVarInt.TV_TO_CUR_PLAYER_IS_NPC,out IsNPC);
			
			if(IsNPC==1)
			{
				if(CSUtils.IsDebug())
					Debug.Log("  npc dunTObject ");
				bool IsSameTeam = Instance.IsSameTeamObject(TO_ID);
				
				return IsSameTeam;
			}
			else
			{
				PlayerInfoManager info =GetUserInfoByDunTroopsObject(TO_ID);
				if(info != null)
				{
					long guildID = info.GetPlayerData (0, (long)LanvoTra.DefineDataVar.eDataVarPlayerType.DATAVAR_GUILD_ID);
					long myGuildID = GuildManager.Instance.GetMyGuildID();
					
					if(guildID == myGuildID)
					{
						return true;
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Resolves the object's owner AID and then that player's info. Returns null if either step
		/// fails.
		/// </summary>
		public PlayerInfoManager GetUserInfoByDunTroopsObject(long TO_ID)
		{
			DunTroopsObject dunTObject  = GetDunTroopsObject(TO_ID);
			if(dunTObject != null)
			{
				long AID;
				dunTObject.GetData((int)DefineVarInt.TV_TO_CUR_PLAYER_AID,out AID);
				
				PlayerInfoManager info = CSPlayer.Instance.GetPlayerInfo(AID);
				
				if(info != null)
				{
					return info;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Accepts only a 12-byte payload: six consecutive Int16 values at offsets 0, 2, 4, 6, 8
		/// and 10. They are current X, current Y, destination X, destination Y, size and speed,
		/// read in BitConverter's platform byte order. The object is found by TO_ID in the current
		/// dungeon. Its movement restarts at the current sync time before the map view warps it.
		/// </summary>
		public void OnWarpTransformInfo(long dungeonID,long teamType, long TO_ID, int length, params byte[] inputBuf)
		{
			if(length != 12)
				return;
			
			DunTroopsObject dunTObject  = DungeonManager.Instance.GetDunTroopsObject(TO_ID);
			
			if(dunTObject == null)
				return;
		
			int index = 0;
			dunTObject.m_MoveInfo.CurPosX = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.CurPosY = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.DesPosX = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.DesPosY = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.Size = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.Speed = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			// The start time must be set before SyncPosition so the position is computed from the
			// new timing.
			dunTObject.m_MoveInfo.StartTime = CSPlayer.Instance.GetCurSyncTime();
			dunTObject.SyncPosition();
			
			CSLocalMapViewController.Instance.WarpTObjectTransform(dunTObject , TO_ID);
		}
		
		/// <summary>
		/// Uses the same 12-byte layout and update as OnWarpTransformInfo and logs bad input in
		/// debug mode. The view is warped only the first time the object's client move info is
		/// initialised; later arrivals just resync its position.
		/// </summary>
		public void OnArrivedTransformInfo(long dungeonID,long teamType, long TO_ID, int length, params byte[] inputBuf)
		{
			if(length != 12)
			{
				if(CSUtils.IsDebug()==true)
				{
					Debug.Log("CriticalError OnArrivedTransformInfo length: "+length);
				}
				return;
			}
			
			DunTroopsObject dunTObject  = GetDunTroopsObject(TO_ID);
			
			if(dunTObject == null)
			{
				if(CSUtils.IsDebug()==true)
				{
					Debug.Log("CriticalError OnArrivedTransformInfo tObject is NULL: "+TO_ID);
				}
				return;
			}
			int index = 0;
			dunTObject.m_MoveInfo.CurPosX = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.CurPosY = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.DesPosX = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.DesPosY = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.Size = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.Speed = BitConverter.ToInt16(inputBuf,index);
			index += sizeof(Int16);
			
			dunTObject.m_MoveInfo.StartTime = CSPlayer.Instance.GetCurSyncTime();
			dunTObject.SyncPosition();
			
			if(dunTObject.m_MoveInfo_Clinet.IsInit==false)
			{
				
				dunTObject.m_MoveInfo_Clinet.IsInit = true;
				
				CSLocalMapViewController.Instance.WarpTObjectTransform(dunTObject , TO_ID);
			}
		}

		/// <summary>
		/// Nation TID for the jewel dungeon. It is only stored and returned here.
		/// </summary>
		private long mJewelNationTID = 0;
		public long JewelNationTID
		{
			get{return mJewelNationTID;}
			set{mJewelNationTID = value;}
		}
		/*************************************************/
		public bool IsRewardAct { get; set; }

		public List<DropItemData >DropItemList = new List <DropItemData>();
		
		/// <summary>
		/// Payload layout: a reserved varint, a count varint, then count triples of type, tid and
		/// amount varints. The list is cleared first, so it holds only the latest packet, and a
		/// count of zero leaves it empty.
		/// </summary>
		public void ReceiveDropList(byte[] a_Buffer, int a_Length)
		{
			DralaTec.CInputBuffer inputBuffer = new DralaTec.CInputBuffer(a_Buffer, 0);
			long reserved = inputBuffer.ReadVarint64();
			long count = inputBuffer.ReadVarint64();
			
			if(DropItemList == null)
				DropItemList = new List<DropItemData>();
			
			DropItemList.Clear();
			
			for(int i = 0; i < count; i++)
			{
				DropItemData dropItem = new DropItemData();
				dropItem.type = inputBuffer.ReadVarint64();
				dropItem.tid = inputBuffer.ReadVarint64();
				dropItem.amount = inputBuffer.ReadVarint64();
				DropItemList.Add(dropItem);
			}
		}
		
		/// <summary>
		/// No null checks: the current dungeon and its left team must both exist. The same holds
		/// for the right team in GetRightTeamShield.
		/// </summary>
		public DunTroopsObject GetLeftTeamShield()
		{
			Dungeon dungeon = GetDefaultDungeon();			
			DunTeam dunTeam_Left = dungeon.GetDunTeam(DungeonTeamType.DUNGEON_TEAM_TYPE_LEFT);
			
			return dunTeam_Left.GetShieldTObject();
		}
		
		public DunTroopsObject GetRightTeamShield()
		{
			Dungeon dungeon = GetDefaultDungeon();			
			DunTeam dunTeam_Right = dungeon.GetDunTeam(DungeonTeamType.DUNGEON_TEAM_TYPE_RIGHT);
			
			return dunTeam_Right.GetShieldTObject();
		}
		
		/// <summary>
		/// True when the left team has more than two same-guild users. For example, 3 gives true
		/// and 2 gives false.
		/// </summary>
		public bool CheckBonusSilver()
		{
			Dungeon dungeon = GetDefaultDungeon();			
			DunTeam dunTeam_MyLeft = dungeon.GetDunTeam(DungeonTeamType.DUNGEON_TEAM_TYPE_LEFT);
			
			if(dunTeam_MyLeft.GetCountSameGuildUser() > 2)
				return true;
			
			return false;
		}
		
		/// <summary>
		/// A non-positive AID gives false at once. Otherwise the left team must exist whenever the
		/// current dungeon does.
		/// </summary>
		public bool CheckDunPlayerIsMyGuild(long OtherAID)
		{
			if(OtherAID > 0)
			{
				Dungeon dungeon = GetDefaultDungeon();
				
				if(dungeon != null)
				{
					DunTeam dunTeam_MyLeft = dungeon.GetDunTeam(DungeonTeamType.DUNGEON_TEAM_TYPE_LEFT);
					return dunTeam_MyLeft.CheckSameGuildUser(OtherAID);
				}
			}
			return false;
		}
		
		/// <summary>
		/// Recalculates and ranks the points of the left team's player objects. Returns their
		/// TO_IDs in sorted order and gives each object still found in the current dungeon a
		/// 1-based rank.
		/// </summary>
		public List<long> GetKeyListByRank()
		{
			Dungeon dungeon = GetDefaultDungeon();			
			DunTeam team = dungeon.GetDunTeam(DungeonTeamType.DUNGEON_TEAM_TYPE_LEFT);
			
			StructSort sortStruct = new StructSort();
			
			IDictionaryEnumerator it = team.M_troopObjectDic.GetEnumerator();
			
			while(it.MoveNext() == true)
			{
				DunTroopsObject dt = (DunTroopsObject)it.Value;
				if(dt.IsPlayer())
				{
					dt.CalculateMyPoint();
					
					sortStruct.AddData(dt.GetID(), dt.GetMyPoint(), 0, 0, 0);
				}
				
				
			}
			
			sortStruct.Sort(false, false, false, false);
			
			int MyOrder = 1;
			List<long> KeyList = new List<long>();
			
			for(int i = 0; i < sortStruct.GetSize(); i++)
			{
				LongSortingData longSortingData;
				sortStruct.GetData(i, out longSortingData);
				
				KeyList.Add(longSortingData.KeyValue);
				DunTroopsObject dt = GetDunTroopsObject(longSortingData.KeyValue);
				
				if(dt != null)
				{
					// MyOrder advances only for resolved objects, so ranks stay consecutive even
					// when a key no longer resolves.
					dt.SetMyOrder(MyOrder);
					MyOrder++;
				}
				
			}

			// The sorter is reset only after every key has been copied out.
			sortStruct.Reset();	
			return KeyList;
		}
		
		/// <summary>
		/// The keys are AIDs, not TO_IDs, ranked by each player's guild-member point. Players not
		/// found in the guild member list are left out.
		/// </summary>
		public List<long> GetKeyListByGWarRank(DungeonTeamType dunTeamType)
		{
			Dungeon dungeon = GetDefaultDungeon();			
			DunTeam team = dungeon.GetDunTeam(dunTeamType);
			
			StructSort sortStruct = new StructSort();
			
			IDictionaryEnumerator it = team.M_troopObjectDic.GetEnumerator();
			
			while(it.MoveNext() == true)
			{
				DunTroopsObject dt = (DunTroopsObject)it.Value;
				if(dt.IsPlayer())
				{
					long AID = dt.GetAID();
					GuildMember guildMember = GuildManager.Instance.FindGuildMemberByAID(AID);
					if(guildMember != null)
					{
						long myPoint =0;
						guildMember.GetData((int)DefineVarInt.TV_GUILD_MEMBER_MY_POINT, out myPoint);
						sortStruct.AddData(AID, myPoint, 0, 0, 0);
					}
					
				}
			}
			
			sortStruct.Sort(false, false, false, false);
			
			List<long> KeyList = new List<long>();
			for(int i = 0; i < sortStruct.GetSize(); i++)
			{
				LongSortingData longSortingData;
				sortStruct.GetData(i, out longSortingData);
				
				KeyList.Add(longSortingData.KeyValue);				
			}
			
			sortStruct.Reset();	
			return KeyList;
		}
		
		/// <summary>
		/// Acts only while the player is in the WAR special state inside a private dungeon. Winner
		/// value 1 stores the clear time, and on a new best record for this dungeon OID it plays a
		/// cheer effect and schedules UpdateResultPDunEffect after 2 seconds. Any other winner
		/// value shows the lose effect at half the default width and a third of the default height,
		/// then passes it to DeleteEffect with 2.0f.
		/// </summary>
		public void OnEndDunPVEBattle(long WinnerTeamType, long selectReturnDelayTime, long time)
		{
			if(CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.WAR)
			{
				DUNGEON_TYPE pdunID = DungeonManager.Instance.GetDefaultDungeonType();
				if( pdunID == DUNGEON_TYPE.DUNGEON_PRIVATE)
				{
					if(WinnerTeamType == 1)
					{
						MelbeTra.GUIManager.Instance.PDungeonClearTime = time;
						long dungeonOID = GetDefaultDungeonOID();
						
						if(CSRankManager.Instance.CheckNewRecordPDunBestRank(dungeonOID, time) == true)
						{
							CSParticleEffectMgr.Instance.AddEffect("Effect/CompulsoryEffect/Cheer/Cheer_Hit");
							SGTimer.ReserveFunctions(2.0f, "UpdateResultPDunEffect", null);
						}
					}
					else
					{
						string effectPath = UIPathInfo.Instance.GetGUIPath("CompulsoryEffect_Kor/BattleLose/BattleLose");
						CSCharacterObjectInfoManager.Instance.ShowEffect(effectPath,
						                                                 MainScreenController.DefaultXResolution/2, MainScreenController.DefaultYResolution/3, -5);
						//파괴
						BattleViewForDesign.Instance.DeleteEffect(effectPath,2.0f);
					}
				}
			}
		}
		
		/// <summary>
		/// Sends the solo-request command for the player's own AID.
		/// </summary>
		public void RequestPrivateDunAllInfoList()
		{
			long aid = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)(PacketCommandID.CMSG_SSAPPR_SOLO_REQUEST), VarOwnerType.CommandOwnerType, aid);
		}
		
		/// <summary>
		/// Sends the chosen dungeon ID as the player's current-dungeon variable, then the
		/// reservation command, both under the player's AID.
		/// </summary>
		public void RequestPrivateDunStart(long DungeonID)
		{
			long aid = CSPlayer.Instance.GetAID();
			
			CSGameConnector.Instance.SendVarOne((long)LanvoTra.DefineDataVar.eDataVarTroopType.DATAVAR_TROOP_ACCOUNT_CURR_DUNGEON_ID, DungeonID, VarOwnerType.DataVarValueList, aid);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID)(PacketCommandID.CMSG_SSAPPR_SOLO_RESERVATION), VarOwnerType.CommandOwnerType, aid);
		}
		
		/// <summary>
		/// Writes the nation TID and the second value as varints into a buffer sized PACKETSIZE_64.
		/// Only the written length is sent.
		/// </summary>
		public void RequestEnterJewelDun(long a_NationTID, long temp = 0)
		{
			if(CSUtils.IsDebug())
				Debug.Log("RequestEnterJewelDun: "+a_NationTID);
			
			byte[] sendBuffer = new byte[VarParser.PACKETSIZE_64];
			DralaTec.COutputBuffer outputBuffer = new DralaTec.COutputBuffer(sendBuffer);
			outputBuffer.WriteVariant64(a_NationTID);
			outputBuffer.WriteVariant64(temp);
			
			
			CSGameConnector.Instance.SendSerialPacket((PacketCommandID)(PacketCommandID.CMSG_JEWEL_ENTERDUN_REQUEST), outputBuffer.Length(), sendBuffer);
		}
		
		/// <summary>
		/// Sends the option as a single varint.
		/// </summary>
		public void RequestLeaveJewelDun(long a_Option)
		{
			byte[] sendBuffer = new byte[VarParser.PACKETSIZE_64];
			DralaTec.COutputBuffer outputBuffer = new DralaTec.COutputBuffer(sendBuffer);
			outputBuffer.WriteVariant64(a_Option);
			
			
			CSGameConnector.Instance.SendSerialPacket((PacketCommandID)(PacketCommandID.CMSG_JEWEL_LEAVEDUN_REQUEST), outputBuffer.Length(), sendBuffer);
		}
		
		/// <summary>
		/// Sends the nation GID as a single varint.
		/// </summary>
		public void RequestSummonRaid(long nationGID)
		{
			byte[] sendBuffer = new byte[VarParser.PACKETSIZE_64];
			DralaTec.COutputBuffer outputBuffer = new DralaTec.COutputBuffer(sendBuffer);
			outputBuffer.WriteVariant64(nationGID);
			
			CSGameConnector.Instance.SendSerialPacket((PacketCommandID)(PacketCommandID.CMSG_JEWEL_SUMMONRAID_REQUEST), outputBuffer.Length(), sendBuffer);
		}

		/// <summary>
		/// Nothing is written, so the packet goes out with whatever length the empty output buffer
		/// reports.
		/// </summary>
		public void RequestBuyJewelOrder()
		{
			byte[] sendBuffer = new byte[VarParser.PACKETSIZE_64];
			DralaTec.COutputBuffer outputBuffer = new DralaTec.COutputBuffer(sendBuffer);

			CSGameConnector.Instance.SendSerialPacket((PacketCommandID)(PacketCommandID.CMSG_JEWEL_CASH_PACKET_BUY_REQUEST), outputBuffer.Length(), sendBuffer);
		}
		
		/// <summary>
		/// A UI flag that is only stored here.
		/// </summary>
		public bool IsOpenReviveUI { get; set; }
		
		public void RequestRevive()
		{
			byte[] sendBuffer = new byte[VarParser.PACKETSIZE_64];
			DralaTec.COutputBuffer outputBuffer = new DralaTec.COutputBuffer(sendBuffer);
			CSGameConnector.Instance.SendSerialPacket((PacketCommandID)(PacketCommandID.CMSG_JEWEL_PARTY_REVIVE_REQUEST), outputBuffer.Length(), sendBuffer);
		}
		
		
		
		/// <summary>
		/// Once the current dungeon exists, both its left and right teams must exist, because
		/// neither is null-checked.
		/// </summary>
		public void UpdateDungeonAllObject()
		{
			Dungeon dungeon = Instance.GetDungeon(CSPlayer.Instance.CurDunID);
			if(dungeon != null)
			{
				DunTeam dunTeam_MyLeft = dungeon.GetDunTeam(DungeonTeamType.DUNGEON_TEAM_TYPE_LEFT);
				dunTeam_MyLeft.UpdateDungeonTeamOjbect();
				
				DunTeam dunTeam_OppRight = dungeon.GetDunTeam(DungeonTeamType.DUNGEON_TEAM_TYPE_RIGHT);
				dunTeam_OppRight.UpdateDungeonTeamOjbect();
			}
		}
		
		/// <summary>
		/// Requires the player's troops object to exist in the current dungeon.
		/// </summary>
		public bool IsPlayerInRangeInDungeonInScreenPosition(long desx, long desy, int range)
		{
			DunTroopsObject myTObject = DungeonManager.Instance.GetPlayerDunTroopsObject();
			
			if(myTObject.IsInRangeInScreenPos(desx, desy, range))
				return true;
			
			return false;
		}
		///////////////////////////////////////
	
		public List<long> GetListDunObjectByNationiGID(long a_NationGID)
		{
			// Collects the TO_IDs of current-dungeon objects whose nation TID maps to a_NationGID
			// through the Nation NAT_INDEX column. The result is empty when no current dungeon is
			// registered.
			List<long> nationList = new List<long>();
			List<DunTroopsObject> AllDunObjList = new List<DunTroopsObject> ();
			
			// Get all object in dungeon.
			Dungeon dungeon = GetDungeon(CSPlayer.Instance.CurDunID);
			if(dungeon != null)
			{
				AllDunObjList  = dungeon.GetListDunTroopsObject();
			}
			
			for(int j=0; j<AllDunObjList.Count; ++j)
			{
				long tempNationTID = AllDunObjList [j].GetVarValue((long)DefineVarInt.TV_TO_CUR_NATIONID);
				long nationGID = CSVDataParser.Instance.GetCSVIntData("Nation","NAT_INDEX",tempNationTID);
				
				if(nationGID == a_NationGID)
				{
					long tempTOID = AllDunObjList[j].GetVarValue((long)DefineVarInt.TV_TO_CUR_ID);
					nationList.Add(tempTOID);
				}
			}
			return nationList;
		}

		public long GetJewelRaidBossTposID(long a_NationGID)
		{
			// If no row matches, tposKey stays 0 and the TroopsPosition lookup runs with 0.
			long tpos = 0;
			long tposKey = 0;
			//Get Nation Type is 5 in TroopsPosition.
			List<long> nationKeys = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX", a_NationGID.ToString());
			// Picks the first Nation row, in the order the CSV parser returns them, whose
			// NAT_INDEX equals a_NationGID and whose NAT_TYPE is 5. That row's key is then matched
			// against TPOS_NAT in TroopsPosition.
			for(int i= 0; i< nationKeys.Count; ++i)
			{
				long tempGID = CSVDataParser.Instance.GetCSVIntData("Nation","NAT_INDEX", nationKeys[i]);
				long tempNationType = CSVDataParser.Instance.GetCSVIntData("Nation","NAT_TYPE",nationKeys[i]);
				
				if(tempNationType==5 && tempGID==a_NationGID)
				{
						tposKey = nationKeys[i];
						break;
				}
			}

			tpos = CSVDataParser.Instance.GetColumnSameKey("TroopsPosition","TPOS_NAT", tposKey);
			return tpos;
		}

		/// <summary>
		/// Re-resolves each TO_ID from GetListDunObjectByNationiGID and checks its nation row. The
		/// first object with type 5 and a matching group gives true; no match gives false.
		/// </summary>
		public bool IsSummonRaidByNationGID(long a_NationGID)
		{
			bool isSummonRaid = false;
			if(CSUtils.IsDebug())
				Debug.Log("IsSummonRaidByNationGID:"+ a_NationGID);

			List<long> DunObjList = GetListDunObjectByNationiGID(a_NationGID);
			for(int j=0; j< DunObjList.Count; ++j)
			{
				DunTroopsObject tempObj = GetDunTroopsObject(DunObjList[j]);

				long nationTID_temp = tempObj.GetVarValue((long)DefineVarInt.TV_TO_CUR_NATIONID);
				long nationGID_temp = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX" , nationTID_temp);
				long nationType_temp = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_TYPE" , nationTID_temp);

				if(CSUtils.IsDebug())
				{
					Debug.Log("DunTroopsObject:"+ DunObjList[j] +" nationTID:"+nationTID_temp + " nationGID:"+nationGID_temp+" nationType"+nationType_temp);
				}

				if(nationType_temp == 5 && nationGID_temp == a_NationGID)
				{
					isSummonRaid = true;
					break;
				}
			}
			return isSummonRaid;
		}
	}
}
