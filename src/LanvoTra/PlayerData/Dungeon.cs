/*
 * Holds one dungeon's client-side state: its teams keyed by team ID, the guild-war order and
 * battle state, and a fixed list of return-selection slots. GetNewDunTeam creates teams on demand,
 * and each new team points back to this dungeon as its owner. Most lookups scan every team for a
 * troops object by TO_ID. The dungeon ID and OID come from the inherited GetVarValue storage, and
 * the mode is read from the Dungeon CSV by OID. The nearest-object searches find the player
 * through DungeonManager and rank candidates with StructSort.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace LanvoTra.PlayerData
{
	public class Dungeon : InventoryBase
	{
		/*******************************************************/
		private GWarDun_Order                          _m_gwarDun_Order;
		/*******************************************************/
		private GWarDun_BattleState                    _m_gwardun_battlestate;
		public	GWarDun_BattleState 				M_GWarDun_BattleState{
			get{
				return _m_gwardun_battlestate;
			}
			set{
				_m_gwardun_battlestate=value;
			}
		}
		/*******************************************************/
		public	GWarDun_Order 				M_GWarDun_Order{
			get{
				return _m_gwarDun_Order;
			}
			set{
				_m_gwarDun_Order=value;
			}
		}
		/*******************************************************/
		private bool                                   _isAlreadySelect = false;
		public  bool                                   IsAlreadySelect { get{return _isAlreadySelect; }set{_isAlreadySelect = value;} }
		/*******************************************************/
		private Dictionary <long, DunTeam> m_teamH = new Dictionary <long, DunTeam>(); 
		/// <summary>
		/// True only when the first guild-war round has reached its after-battle state. Any other
		/// order, or any other state, gives false.
		/// </summary>
		public bool	IsWaitingSecondGWar()
		{
			if(M_GWarDun_Order==GWarDun_Order.GWarDun_Order_One)
			{
				if(M_GWarDun_BattleState==GWarDun_BattleState.DunState_After)
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Get-or-create. An existing team comes back with IsNew false. Otherwise a new team owned
		/// by this dungeon is stored under teamID and IsNew is true, so callers can run first-time
		/// setup exactly once.
		/// </summary>
		public DunTeam GetNewDunTeam(long teamID, out bool IsNew)
		{
			if(m_teamH.ContainsKey(teamID) == true)	
			{
				IsNew = false;
				return m_teamH[teamID];
			}
			else
			{
				DunTeam newDunTeam = new DunTeam();
				newDunTeam.OwnerDungeon = this;
				
				m_teamH.Add(teamID, newDunTeam);
				IsNew = true;
				return newDunTeam;
			}
			
		}
		
		/// <summary>
		/// Returns null when no team is stored under that type's numeric value.
		/// </summary>
		public DunTeam GetDunTeam(DungeonTeamType teamType)
		{
			long teamID = (long)teamType;
			if(m_teamH.ContainsKey(teamID) == true)	
			{
				return m_teamH[teamID];
			}
			
			return null;
		}
		
		public long GetDunID()
		{
			return GetVarValue((long)LanvoTra.DefineDataVar.eDataVarDuguandGType.DATAVAR_DUNGEON_DUG_ID);
		}
		
		public long GetDunOID()
		{
			return GetVarValue((long)LanvoTra.DefineDataVar.eDataVarDuguandGType.DATAVAR_DUNGEON_DUG_OID);
		}
		
		/// <summary>
		/// Mode comes from the Dungeon CSV's DG_MODE column, keyed by the dungeon OID rather than
		/// the dungeon ID.
		/// </summary>
		public DUNGEON_TYPE GetMode()
		{
			return (DUNGEON_TYPE)CSVDataParser.Instance.GetCSVIntData("Dungeon" ,"DG_MODE",GetDunOID());
		}
		
		/// <summary>
		/// Takes the player's current cell from DungeonManager's current dungeon. It then asks the
		/// team chosen by GetOtherDunTeamByTO_ID for its nearest object, skipping Except_TO_ID.
		/// Returns null when the player object or that team is missing.
		/// </summary>
		public DunTroopsObject GetNearestDunTroopsObject(long myAID, long Except_TO_ID )
		{
			DunTroopsObject playerObject= DungeonManager.Instance.GetPlayerDunTroopsObject();
			if(playerObject != null)
			{
				long myPosx = playerObject.m_MoveInfo.CurPosX;
				long myPosy = playerObject.m_MoveInfo.CurPosY;
				
				DunTeam enemyTeam = GetOtherDunTeamByTO_ID(myAID);
				if(enemyTeam != null)
					return enemyTeam.GetNearestDunTroopsObject(myPosx,myPosy, Except_TO_ID);
			}
			return null;
		}
		
		/// <summary>
		/// Every team adds its candidates into one shared StructSort through the ref parameter.
		/// After the loop, the first sorted entry is resolved back to an object by its key. The
		/// player object is looked up in this dungeon, not in DungeonManager's current one.
		/// </summary>
		public DunTroopsObject GetNearestDunGuildAgitTroopsObject(long myAID, long Except_TO_ID )
		{
			DunTroopsObject playerObject= GetDunTroopsObject(DungeonManager.Instance.PlayerTOID);
			DunTroopsObject target = null;
			
			if(playerObject != null)
			{
				long myPosx = playerObject.m_MoveInfo.CurPosX;
				long myPosy = playerObject.m_MoveInfo.CurPosY;
				
				StructSort sortStruct = new StructSort();
				
				IDictionaryEnumerator it = m_teamH.GetEnumerator();
				
				while(it.MoveNext() == true)
				{
					target = ((DunTeam)it.Value).GetNearestDunTroopsObject(myPosx,myPosy, Except_TO_ID, ref sortStruct);
				}
				
				sortStruct.Sort(true, true, true, false);
				
				LongSortingData longSortingData;
				
				// If no team added data, GetData fails and target keeps whatever the last team
				// returned.
				if(sortStruct.GetData(0, out longSortingData)==true )
				{
					target = GetDunTroopsObject(longSortingData.KeyValue);
				}
			}
			return target;
		}
		
		
		/// <summary>
		/// Same shared-sort scheme as GetNearestDunGuildAgitTroopsObject, but each team contributes
		/// candidates through GetNearestInJewelDun.
		/// </summary>
		public DunTroopsObject GetNearestJewelDunTroopsObject(long myAID, long Except_TO_ID )
		{
			DunTroopsObject playerObject= GetDunTroopsObject(DungeonManager.Instance.PlayerTOID);
			DunTroopsObject target = null;
			
			
			if(playerObject != null)
			{
				long myPosx = playerObject.m_MoveInfo.CurPosX;
				long myPosy = playerObject.m_MoveInfo.CurPosY;
				
				StructSort sortStruct = new StructSort();
				
				IDictionaryEnumerator it = m_teamH.GetEnumerator();
				
				while(it.MoveNext() == true)
				{
					target = ((DunTeam)it.Value).GetNearestInJewelDun(myPosx,myPosy, Except_TO_ID, ref sortStruct);
				}
				
				sortStruct.Sort(true, true, true, false);
				
				LongSortingData longSortingData;
				
				if(sortStruct.GetData(0, out longSortingData)==true )
				{
					target = GetDunTroopsObject(longSortingData.KeyValue);
				}
			}
			return target;
		}
		
		
		/// <summary>
		/// Returns the first team, in dictionary order, that does not hold
		/// DungeonManager.PlayerTOID. When the player is on one of two teams, this is the other
		/// one. Returns null when every team holds the player or there are no teams.
		/// </summary>
		public DunTeam GetOtherDunTeamByTO_ID(long TO_ID)
		{
			IDictionaryEnumerator it = m_teamH.GetEnumerator();
			while (it.MoveNext() == true)
			{
				DunTeam dt = (DunTeam)it.Value;
				
				if(dt.GetDunTroopObject(DungeonManager.Instance.PlayerTOID) == null)
				{
					return dt;
				}
			}
			return null;
		}
		
		
		/// <summary>
		/// Returns the first team holding TO_ID, or null when no team does.
		/// </summary>
		public DunTeam GetDunTeamByTO_ID(long TO_ID)
		{
			IDictionaryEnumerator it = m_teamH.GetEnumerator();
			while (it.MoveNext() == true)
			{
				DunTeam dt = (DunTeam)it.Value;
				
				if(dt.GetDunTroopObject(TO_ID) != null)
				{
					return dt;
				}
			}
			return null;
		}
		/// <summary>
		/// Searches each team in turn and returns the first match, or null.
		/// </summary>
		public DunTroopsObject GetDunTroopsObject(long TO_ID)
		{
			IDictionaryEnumerator it = m_teamH.GetEnumerator();
			while (it.MoveNext() == true)
			{
				DunTroopsObject dt = ((DunTeam)it.Value).GetDunTroopObject(TO_ID);
				
				if(dt != null)
				{
					return dt;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Flattens every team's objects into one new list. The list is empty when there are no
		/// teams.
		/// </summary>
		public List<DunTroopsObject> GetListDunTroopsObject()
		{
			List<DunTroopsObject> list = new List<DunTroopsObject>();
			
			foreach(DunTeam dunTeam in m_teamH.Values)
				list.AddRange(dunTeam.GetListDunTroopObject());
			
		
			return list;
		}
		/// <summary>
		/// Clears only the teams and the selection flag. The return slots, war order and battle
		/// state are kept.
		/// </summary>
		public void Reset()
		{
			IsAlreadySelect = false;
			m_teamH.Clear();
		}
		public void SetInitIsCreateObject()
		{
			IDictionaryEnumerator it = m_teamH.GetEnumerator();
			while (it.MoveNext() == true)
			{
				((DunTeam)it.Value).SetInitIsCreateObject();
			}
		}
		
		/****************************************************************************/
		///던전 끝나고 돌아갈 때 사용할 던전 팀 리스트 정보  시작
		//리턴 타입
		private	List<DunReturnInfo> m_dunReturnList = new List<DunReturnInfo>();
		/// <summary>
		/// The first call fills five blank slots. Later calls blank the existing slot objects in
		/// place instead of replacing them, so references already handed out by GetDunReturnInfo
		/// keep seeing current values.
		/// </summary>
		public void InitDunReturnType()
		{
			if(m_dunReturnList.Count <=0)
			{
				for(int i=0;i<5;i++)
				{
					DunReturnInfo returnInfo = new DunReturnInfo();
					returnInfo.type = Dun_ReturnType.Dun_Return_NONE;
					returnInfo.TO_ID = 0;
					returnInfo.Par1 =0;
					returnInfo.AID = 0;
					returnInfo.ItemCount = 0;
					
					m_dunReturnList.Add(returnInfo);
				}
			}
			else
			{
				int listCount = m_dunReturnList.Count;
				
				for(int i=0;i<listCount;i++)
				{
					m_dunReturnList[i].type = Dun_ReturnType.Dun_Return_NONE;
					m_dunReturnList[i].TO_ID = 0;
					m_dunReturnList[i].Par1 =0;
					m_dunReturnList[i].AID = 0;
					m_dunReturnList[i].ItemCount = 0;
				}
			}
		}
		/// <summary>
		/// Returns null for any index outside the slot list.
		/// </summary>
		public	DunReturnInfo GetDunReturnInfo(int index)
		{
			if(index >=0 && index <m_dunReturnList.Count)
			{
				return m_dunReturnList[index];
			}
			
			return null;
		}
		
		/// <summary>
		/// Writes a slot only for an in-range index; out-of-range calls do nothing beyond the debug
		/// log.
		/// </summary>
		public void UpdateDunReturnInfo(int index,Dun_ReturnType type,long TO_ID,long Par1, long ItemCount)
		{
			if(CSUtils.IsDebug()==true)
			{
				Debug.Log("UpdateDunReturnInfo "+ index +"  type: "+type+"  TO_ID: "+TO_ID+"  Par1: "+Par1+"  ItemCount: "+ItemCount);
			}
			if(index >=0 && index<m_dunReturnList.Count)
			{
				m_dunReturnList[index].type = type;
				m_dunReturnList[index].TO_ID = TO_ID;
				m_dunReturnList[index].Par1 = Par1;
				m_dunReturnList[index].ItemCount = ItemCount;
				
				// AID is not passed in. It is read from the troops object TO_ID in this dungeon
				// and stays 0 when that object is not found.
				long AID_temp =0;
				
				if(CSUtils.IsDebug()==true)
				{
					Debug.Log("UpdateDunReturnInfo "+ index +"   type: "+type +"  "+ Par1);
				}
		
				DunTroopsObject dunTObject  = GetDunTroopsObject(TO_ID);
				
				if(dunTObject != null)
				{
					dunTObject.GetData((int)DefineVarInt.TV_TO_CUR_PLAYER_AID, out AID_temp);
				}
				
				m_dunReturnList[index].AID = AID_temp;
				
				// Flags the current default dungeon, which need not be this instance, once the
				// local player's own choice is recorded.
				if(AID_temp == CSPlayer.Instance.GetAID())
				{
					DungeonManager.Instance.GetDefaultDungeon().IsAlreadySelect = true;
				}
			}
		}
		///던전 끝나고 돌아갈 때 사용할 던전 팀 리스트 정보  끝
		/****************************************************************************/
	}

	
}
