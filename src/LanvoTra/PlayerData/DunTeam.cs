/*
 * Keeps the client-side roster of troop objects placed in a dungeon, grouped by team, and drives
 * their movement, animation and targeting. DunTeam owns a dictionary from troop object ID to
 * DunTroopsObject and creates each entry through GetNewDunTroopObject, which links the object back
 * to its team. Server updates reach each object through UpdateDataPair, which turns battle-state,
 * death, damage and shield changes into sprite animations and GUI calls. Position reads such as
 * GetCurPos advance the object's interpolated client position first, so the nearest-target
 * searches also move every object they inspect. DunReturnInfo is a separate plain data holder.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using MelbeTra;

namespace LanvoTra.PlayerData
{
	/// <summary>
	/// Team container for dungeon troop objects. Its own team ID comes from the InventoryBase data
	/// under key 23602, and its member objects live in m_troopObjectDic.
	/// </summary>
	public class DunTeam : InventoryBase
	{
		/// <summary>
		/// Set and read only through OwnerDungeon. Nothing in this class uses it internally.
		/// </summary>
		Dungeon			_ownerDungeon		= null;
		/// <summary>
		/// Assigned from outside through ShieldTroopObject and returned unchanged by
		/// GetShieldTObject. It is not filled from the dictionary.
		/// </summary>
		DunTroopsObject	_shieldTroopObject	= null;
		
		/// <summary>
		/// Keyed by troop object ID. The loops in this class enumerate it directly, so any callee
		/// that adds or removes entries during those loops makes the enumerator throw
		/// InvalidOperationException.
		/// </summary>
		Dictionary<long, DunTroopsObject> m_troopObjectDic = new Dictionary<long, DunTroopsObject>();
		
		public Dungeon OwnerDungeon
		{
			get { return _ownerDungeon; }
			set { _ownerDungeon = value; }
		}
		
		public DunTroopsObject ShieldTroopObject
		{
			get { return _shieldTroopObject; }
			set { _shieldTroopObject = value; }
		}
		
		/// <summary>
		/// Exposes the live dictionary rather than a copy, so callers' changes bypass the sprite
		/// cleanup in DeleteDunTroopObject.
		/// </summary>
		public Dictionary<long, DunTroopsObject> M_troopObjectDic
		{
			get { return m_troopObjectDic; }
		}
		
		/// <summary>
		/// Get-or-create by ID. IsNew lets the caller run first-time setup only once. An existing
		/// entry is returned untouched, without running Init again and without resetting its owner.
		/// </summary>
		public DunTroopsObject GetNewDunTroopObject(long TOID, out bool IsNew)
		{
			if(m_troopObjectDic.ContainsKey(TOID) == true)
			{
				IsNew = false;
				return m_troopObjectDic[TOID];
			}
			
			// New objects get their client move info initialised and their OwnerDunTeam set before
			// insertion. GetMyTeamType relies on that owner link.
			DunTroopsObject newDT = new DunTroopsObject();
			newDT.Init();
			newDT.OwnerDunTeam = this;
			m_troopObjectDic.Add(TOID, newDT);			
			
			IsNew = true;
			return newDT;
		}
        
        // 첫번째 병력의 길드를 가져오기
        public long GetGuildIDOfFirstTroopObejct()
        {
            // "First" here means first in dictionary enumeration order, which Dictionary does not
            // define. Objects whose value under key 23654 is zero or negative are skipped.
            IDictionaryEnumerator enumerator = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DunTroopsObject doj = (DunTroopsObject)enumerator.Value;
                long Guild;
                doj.GetData(23654, out Guild);       // 플레이어의 AID

                // The positive value is passed to GuildManager.GetGuildID to resolve a guild ID.
                // When no object has a positive value, the loop ends and
                // GlobalVar.NonSelectedValue is returned instead.
                if (Guild > 0)
                    return GuildManager.Instance.GetGuildID(Guild);
            }

            return GlobalVar.NonSelectedValue;
        }

        // 현재 배치된 같은 길드원 수 출력	
        public int GetCountSameGuildUser()
		{
			// Counts only objects with a positive owner AID that GuildManager reports as members
			// of the local player's guild. Objects without an owner never add to the count.
			int count = 0;
            IDictionaryEnumerator enumerator = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DunTroopsObject doj = (DunTroopsObject)enumerator.Value;

                long aid = doj.GetAID();
                if (aid > 0)
                {
                    if (GuildManager.Instance.CheckIsMyGuidMember(aid) == true)
                    {
                        count++;
                    }
                }
            }
			return count;
		}		
	
		// 배치된 부대 중에 같은 길드원 있는지 체크
		public bool CheckSameGuildUser(long otherAID)
		{
            // When the local player has no guild (ID zero or below), the loop is skipped and the
            // answer is false without looking at any troop.
            long iMyGuildID = GuildManager.Instance.GetMyGuildID();

            if (iMyGuildID > 0)
            {
                IDictionaryEnumerator enumerator = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    DunTroopsObject doj = (DunTroopsObject)enumerator.Value;

                    long aid = doj.GetAID();
                    // Matches on owner AID, then compares that owner's guild with the local
                    // player's. Several objects with the same AID are each checked until one
                    // matches.
                    if (aid == otherAID)
                    {
                        long OtheruserGuildID = GuildManager.Instance.GetGuildID(aid);

                        if (OtheruserGuildID == iMyGuildID)
                        {
                            return true;
                        }
                    }
                }
            }

			return false;
		}
		
        /// <summary>
        /// Clears the creation flag on every object, so the next pass that inspects IsCreateObject
        /// treats all of them as not yet created.
        /// </summary>
        public void SetInitIsCreateObject()
        {
            IDictionaryEnumerator enumerator = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DunTroopsObject doj = (DunTroopsObject)enumerator.Value;
                doj._isCreateObject = false;
            }
        }
        /// <summary>
        /// Returns the closest valid target to the local player's troop, or null. srcX and srcY
        /// play no part in the result. Distances are measured between view positions from
        /// CSLocalMapViewController.
        /// </summary>
        public DunTroopsObject GetNearestDunTroopsObject(long srcX, long srcY, long Except_TO_ID)
        {
            // IsInRange is called on this object further down, so a missing player troop object
            // throws on the first candidate that reaches that check.
            DunTroopsObject playerDun = DungeonManager.Instance.GetPlayerDunTroopsObject();
            
            // A fresh sort buffer on each call. The overload below instead reuses the caller's
            // buffer.
            StructSort sortData = new StructSort();
                      
			IDictionaryEnumerator enumerator = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DunTroopsObject doj = (DunTroopsObject)enumerator.Value;
                long arrivalTime;
				doj.GetData( 23665, out arrivalTime);

                long battleState;
                doj.GetData(23660, out battleState);

                long HP;
                doj.GetData(23656, out HP);

                // Candidates are dropped in this order: dying, in the Other state, negative value
                // under key 23656 (the test IsShield uses), line collision between player and
                // target, past the screen's right limit, the excluded ID, and out of range.
                if (battleState == (int)DunTObjBattleState.DunTObjBattleState_Dying) 
                    continue;

                if (arrivalTime == (int)DunTObjState.DunTObjState_Other) 
                    continue;
                if (HP < 0)
                    continue;

                int xPos, yPos;
                // GetCurPos runs Update_Position, so this read also advances the candidate's
                // client movement and resets its StartTime.
                doj.GetCurPos(out xPos, out yPos);

                Vector3 vec = CSLocalMapViewController.Instance.GetTObjectPosition(DungeonManager.Instance.PlayerTOID);
                Vector3 targetVec = CSLocalMapViewController.Instance.GetTObjectPosition(doj.GetID());
                // vec is always the player's own position. It is fetched again on every pass
                // because the loop does not cache it.
                if (mCam.IsLineCollistionDetection(vec, targetVec) == true)
                    continue;

                // Range limit in view units: 150 by default and 100 in GAWAR dungeons. Boss raid
                // dungeons use the default.
                int range = 150;
                DUNGEON_TYPE dungeonType = DungeonManager.Instance.GetDefaultDungeonType();
                if(dungeonType == DUNGEON_TYPE.DUNGEON_TYPE_GAWAR)
                    range = 100;

                // In boss raids the right limit is the camera's max edge minus 40. For example,
                // with edge 1000, an object at x 960 or beyond is dropped. Other dungeon types use
                // DefaultXResolution instead.
                if (dungeonType == DUNGEON_TYPE.DUNGEON_TYPE_BOSS_RAID)
                {
                    int maxEgdeX = CSCameraManager.Instance.MCam.GetMaxEdgeX();
                    int bossRaidOffset = 40;
                    if (xPos >= maxEgdeX - bossRaidOffset)  // 영역체크
                        continue;

                    if (doj.GetID() == Except_TO_ID)        // 딜레이 걸린 녀석은 제외시킴
                        continue;
                }
                else
                {
                    if (xPos >= MainScreenController.DefaultXResolution)  // 영역체크
                        continue;


                    if (doj.GetID() == Except_TO_ID)        // 딜레이 걸린 녀석은 제외시킴
                        continue;
                }

                
                if(CSUtils.IsDebug())
                    Debug.Log("---- check range: " + range + "----------------");
                // IsInRange truncates the distance to int and compares inclusively. A distance of
                // 150.9 therefore still passes the 150 limit.
                if (playerDun.IsInRange(doj, range) == false)
                    continue;

                float x = vec.x - targetVec.x;
                float y = vec.y - targetVec.y;


                // Euclidean distance, truncated to int when stored. For example, a player at (0,0)
                // and a target at (30,40) give a key of 50.
                float d = (float)System.Math.Sqrt(x * x + y * y);

                sortData.AddData(doj.GetID(), (int)d, 0, 0, 0);
			}
            // Index 0 after this sort is taken as the winner. When every candidate was filtered
            // out, GetData(0) fails and the method returns null.
            sortData.Sort(true, true, true, false);

            LongSortingData sortdata;

            if (sortData.GetData(0, out sortdata) == false)
                return null;

            long dunTroopObjectIDID = sortdata.KeyValue;

            return GetDunTroopObject(dunTroopObjectIDID);
        }

        /// <summary>
        /// Same filters as the overload above, with one extra rule: if the player's own troop is in
        /// this team, only objects in the OurCenter state are considered. Results go into the
        /// caller's tempData, which this method does not clear, so entries already in it compete
        /// with the new ones.
        /// </summary>
        public DunTroopsObject GetNearestDunTroopsObject(long srcX, long srcY, long Except_TO_ID, ref StructSort tempData)
        {
            DunTroopsObject playerDun = DungeonManager.Instance.GetPlayerDunTroopsObject();

            // Tests whether this team contains the player's troop ID. The answer does not change
            // inside the loop, so it is computed once.
            bool isInMycenter = (GetDunTroopObject(DungeonManager.Instance.PlayerTOID) != null);

            IDictionaryEnumerator enumerator = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DunTroopsObject doj = (DunTroopsObject)enumerator.Value;
                long arrivalTime;
                doj.GetData(23665, out arrivalTime);

                long battleState;
                doj.GetData(23660, out battleState);

                long HP;
                doj.GetData(23656, out HP);

                // Any state other than OurCenter is rejected here. The later Other-state test then
                // only matters for teams that do not hold the player.
                if (isInMycenter)
                {
                    if ((int)arrivalTime != (int)DunTObjState.DunTObjState_OurCenter)
                        continue;
                }

                if (battleState == (int)DunTObjBattleState.DunTObjBattleState_Dying)
                    continue;

                if (arrivalTime == (int)DunTObjState.DunTObjState_Other)
                    continue;
                if (HP < 0)
                    continue;

                int xPos, yPos;
                doj.GetCurPos(out xPos, out yPos);

                Vector3 vec = CSLocalMapViewController.Instance.GetTObjectPosition(DungeonManager.Instance.PlayerTOID);
                Vector3 targetVec = CSLocalMapViewController.Instance.GetTObjectPosition(doj.GetID());
                if (mCam.IsLineCollistionDetection(vec, targetVec) == true)
                    continue;

                int range = 150;
                DUNGEON_TYPE dungeonType = DungeonManager.Instance.GetDefaultDungeonType();
                if (dungeonType == DUNGEON_TYPE.DUNGEON_TYPE_GAWAR)
                    range = 100;

                if (dungeonType == DUNGEON_TYPE.DUNGEON_TYPE_BOSS_RAID)
                {
                    int maxEgdeX = CSCameraManager.Instance.MCam.GetMaxEdgeX();
                    int bossRaidOffset = 40;
                    if (xPos >= maxEgdeX - bossRaidOffset)  // 영역체크
                        continue;

                    if (doj.GetID() == Except_TO_ID)        // 딜레이 걸린 녀석은 제외시킴
                        continue;
                }
                else
                {
                    if (xPos >= MainScreenController.DefaultXResolution)  // 영역체크
                        continue;


                    if (doj.GetID() == Except_TO_ID)        // 딜레이 걸린 녀석은 제외시킴
                        continue;
                }


                if (CSUtils.IsDebug())
                    Debug.Log("---- 222 check range: " + range + "----------------");
                
                if (playerDun.IsInRange(doj, range) == false)
                    continue;

                float x = vec.x - targetVec.x;
                float y = vec.y - targetVec.y;


                float d = (float)System.Math.Sqrt(x * x + y * y);

                // tempData is passed by ref, so the sorted contents stay visible to the caller
                // after return.
                tempData.AddData(doj.GetID(), (int)d, 0, 0, 0);
            }
            tempData.Sort(true, true, true, false);

            LongSortingData sortdata;

            if (tempData.GetData(0, out sortdata) == false)
                return null;

            long dunTroopObjectIDID = sortdata.KeyValue;

            return GetDunTroopObject(dunTroopObjectIDID);
        }

        /// <summary>
        /// Jewel-dungeon target search. It drops the player's own objects and applies only the
        /// dying, Other-state, negative-HP and line-collision filters. There is no range,
        /// screen-edge or excluded-ID check, so the nearest visible target at any distance wins.
        /// </summary>
        public DunTroopsObject GetNearestInJewelDun(long srcX, long srcY, long Except_TO_ID, ref StructSort tempData)
        {
            DunTroopsObject playerDun = DungeonManager.Instance.GetPlayerDunTroopsObject();

            bool isInMycenter = (GetDunTroopObject(DungeonManager.Instance.PlayerTOID) != null);

            IDictionaryEnumerator enumerator = (IDictionaryEnumerator)m_troopObjectDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DunTroopsObject doj = (DunTroopsObject)enumerator.Value;
                long arrivalTime;
                doj.GetData(23665, out arrivalTime);

                long battleState;
                doj.GetData(23660, out battleState);

                long HP;
                doj.GetData(23656, out HP);

                // Compares owner AID with the local player's AID so the search never returns one
                // of the player's own troops.
                if (doj.GetAID() == CSPlayer.Instance.GetAID())
                {
                    continue;//대상이 나일경우 제거
                }
                if (battleState == (int)DunTObjBattleState.DunTObjBattleState_Dying)
                    continue;

                if (arrivalTime == (int)DunTObjState.DunTObjState_Other)
                    continue;
                if (HP < 0)
                    continue;

                int xPos, yPos;
                doj.GetCurPos(out xPos, out yPos);

                Vector3 vec = CSLocalMapViewController.Instance.GetTObjectPosition(DungeonManager.Instance.PlayerTOID);
                Vector3 targetVec = CSLocalMapViewController.Instance.GetTObjectPosition(doj.GetID());
                if (mCam.IsLineCollistionDetection(vec, targetVec) == true)
                    continue;

                float x = vec.x - targetVec.x;
                float y = vec.y - targetVec.y;


                float d = (float)System.Math.Sqrt(x * x + y * y);

                tempData.AddData(doj.GetID(), (int)d, 0, 0, 0);
            }
            tempData.Sort(true, true, true, false);

            LongSortingData sortdata;

            if (tempData.GetData(0, out sortdata) == false)
                return null;

            long dunTroopObjectIDID = sortdata.KeyValue;

            return GetDunTroopObject(dunTroopObjectIDID);
        }


        /// <summary>
        /// Lookup without creation. Unknown IDs give null, and the nearest-target methods return
        /// that null when a sorted ID is no longer present.
        /// </summary>
        public DunTroopsObject GetDunTroopObject(long TOID)
		{
			if(m_troopObjectDic.ContainsKey(TOID) == true)
			{
				return m_troopObjectDic[TOID];
			}
			
			return null;
		}

		public List<DunTroopsObject> GetListDunTroopObject()
		{
			// Snapshot copy: adding to or removing from the returned list leaves the dictionary
			// unchanged.
			return new List<DunTroopsObject>(m_troopObjectDic.Values);
		}
		
		/// <summary>
		/// Removes the sprite registered under the object's SpriteKeyName before dropping the
		/// entry. Returns true whenever the key existed, even if its value was null.
		/// </summary>
		public bool DeleteDunTroopObject(long TOID)
		{
			if(m_troopObjectDic.ContainsKey(TOID) == true)
			{
				DunTroopsObject dunObj = m_troopObjectDic[TOID];
				if(dunObj != null)
				{
                    // The sprite is deleted with a 0f argument to DeleteSpriteObject.
                    CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(dunObj.SpriteKeyName, 0f);

					dunObj = null;
				}
				
				m_troopObjectDic.Remove(TOID);
				
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Empties the dictionary without calling DeleteSpriteObject, unlike DeleteDunTroopObject,
		/// so any sprites still registered for these objects are left to other code.
		/// </summary>
		public void Reset()
		{
			m_troopObjectDic.Clear();
		}
		
		/// <summary>
		/// Reads the team's own InventoryBase value, not a troop's. GetMyTeamType casts this number
		/// to DungeonTeamType.
		/// </summary>
		public long GetTeamID()
		{
			long _teamID;
			GetData( 23602, out _teamID);
			return _teamID;
		}

		// 현재 팀에 있는 모든 유닛들 다이나믹 오브젝트 만들어주기
		public void MakeDungeonTeamObject()
		{
			// Asks the map view to build a display object for each non-null troop. This uses the
			// same enumeration as the other loops, so MakeDungeonObject must not add or remove
			// entries here.
			IDictionaryEnumerator enumerator = (IDictionaryEnumerator)this.m_troopObjectDic.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DunTroopsObject dunTroopObject = (DunTroopsObject)enumerator.Value;
                if (dunTroopObject != null)
                {
                    CSLocalMapViewController.Instance.MakeDungeonObject(dunTroopObject);
                }
            }
		}
		
		/// <summary>
		/// Per-frame style pass: each object first advances its interpolated position, and then the
		/// view rechecks the transform for that ID. Without Update_Position, the view would read a
		/// stale position.
		/// </summary>
		public void UpdateTeamPositionInDun()
		{
			IDictionaryEnumerator enumerator = (IDictionaryEnumerator)this.m_troopObjectDic.GetEnumerator();
			while (enumerator.MoveNext())
			{
				DunTroopsObject dunTroopObject = (DunTroopsObject)enumerator.Value;
				if(dunTroopObject != null)
				{
					dunTroopObject.Update_Position();
					CSLocalMapViewController.Instance.CheckDunTObjectTransform(dunTroopObject.GetID());
				}
			}
		}

        public void UpdateDungeonTeamOjbect()
        {
            // Passes each non-null troop to the view's UpdateDungeonObject without advancing its
            // position first, unlike UpdateTeamPositionInDun.
            IDictionaryEnumerator enumerator = (IDictionaryEnumerator)this.m_troopObjectDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DunTroopsObject dunTroopObject = (DunTroopsObject)enumerator.Value;
                if (dunTroopObject != null)
                {
                    CSLocalMapViewController.Instance.UpdateDungeonObject(dunTroopObject);
                }
            }
        }
		
		/// <summary>
		/// Returns the externally assigned ShieldTroopObject. It is null until someone sets it.
		/// </summary>
		public DunTroopsObject GetShieldTObject()
		{
			return ShieldTroopObject;
		}
	}

	/// <summary>
	/// 사용자: LanvoTra.PlayerData.DunTroops
	/// 사용 데이터: 배치된 각 부대의 대한 정보
	/// </summary>
    public class DunTroopsObject : InventoryBase
	{
        /// <summary>
        /// Back-reference set by DunTeam.GetNewDunTroopObject. It is needed by GetMyTeamType and
        /// compared by reference in IsMyTeam.
        /// </summary>
        private DunTeam _ownerDunTeam = null;
		/// <summary>
		/// Last battle state seen from UpdateDataPair, starting at Normal. A first server update
		/// that also says Normal therefore counts as no change and skips the Normal branch.
		/// </summary>
		private DunTObjBattleState _preBatlleState = DunTObjBattleState.DunTObjBattleState_Normal;

		public string SpriteKeyName { get; set; }
		/// <summary>
		/// Server-side movement data: start time, speed and positions. Update_Position moves
		/// StartTime forward on each call.
		/// </summary>
		public MoveInfo m_MoveInfo = new MoveInfo();
        /// <summary>
        /// Client interpolated position that Update_Position advances and GetCurPos reports. Init
        /// on this is called from DunTroopsObject.Init.
        /// </summary>
        public MoveInfo_Client m_MoveInfo_Clinet = new MoveInfo_Client();
       
		public DunTeam OwnerDunTeam { get { return _ownerDunTeam; } set { _ownerDunTeam = value; } }

        /// <summary>
        /// Public field that mirrors IsCreateObject. It is cleared on every battle-state change and
        /// by DunTeam.SetInitIsCreateObject.
        /// </summary>
        public bool _isCreateObject = false;

        /// <summary>
        /// Cached result of CalculateMyPoint. GetMyPoint returns 0 until that has run.
        /// </summary>
        private long _myPoint;
        /// <summary>
        /// Only changed through SetMyOrder. Nothing in this class computes it.
        /// </summary>
        private long _myOrder;
		
		public DunTroopsObject ()
		{

        }

		public DungeonTeamType GetMyTeamType()
		{
			// Throws if OwnerDunTeam is null, which only holds for objects not created through
			// DunTeam.GetNewDunTroopObject.
			return (DungeonTeamType)OwnerDunTeam.GetTeamID();
		}

		/// <summary>
		/// Called once by DunTeam.GetNewDunTroopObject right after construction.
		/// </summary>
		public void Init()
		{
			m_MoveInfo_Clinet.Init();
		}

        /// <summary>
        /// Overwrites the client current and destination positions with the server values.
        /// Update_Position calls this for player-owned objects before interpolating, so their
        /// motion restarts from the server position each time.
        /// </summary>
        public void SyncPosition()
        {
            m_MoveInfo_Clinet.CurPosX = m_MoveInfo.CurPosX;
            m_MoveInfo_Clinet.CurPosY = m_MoveInfo.CurPosY;
            m_MoveInfo_Clinet.DesPosX = m_MoveInfo.DesPosX;
            m_MoveInfo_Clinet.DesPosY = m_MoveInfo.DesPosY;
        }

		public DunTObjBattleState PreBatlleState { get { return _preBatlleState; } }

        public bool IsCreateObject { get { return _isCreateObject; } set { _isCreateObject = value; } }
		
		/// <summary>
		/// Base storage is updated first, so GetData and GetVarValue calls inside the loop see the
		/// new values. Each pair is then handled by key in list order.
		/// </summary>
		public override void UpdateDataPair (List<VarDataPair> DataList)
		{
			base.UpdateDataPair (DataList);
			
			// Looked up once by SpriteKeyName. Branches that call ChangedSprite replace this
			// local, so later pairs in the same DataList act on the new sprite.
			CSCharacterObjectInfo dunSpriteObject = CSCharacterObjectInfoManager.Instance.FindObjectInfo(SpriteKeyName);
			
			for( int i = 0; i < DataList.Count; ++ i)
			{
				VarDataPair dataPair = DataList[i];
				
				long _varKey = dataPair.Var;
				long _varValue = dataPair.Value;

				if (_varKey == (int)DunTroopsVarKey.DunTObjBattleState)
				{
					// Acts only on real state changes. On every change, the creation flag is
					// cleared and any movement of the sprite is stopped before the per-state
					// handling.
					if (_preBatlleState != (DunTObjBattleState)_varValue)
					{
						_preBatlleState = (DunTObjBattleState)_varValue;

                        _isCreateObject = false;

						if (dunSpriteObject != null)
							dunSpriteObject.StopMove();
						
						switch (_preBatlleState)
						{
						// Death starts the war regen timer GUI only for the local player's own
						// troop. The death animation plays for every troop that has a sprite.
						case DunTObjBattleState.DunTObjBattleState_Death:
                            if(GetAID() == CSPlayer.Instance.GetAID())
                            {           
                                MelbeTra.GUIManager.Instance.Set_RegenTime_War(1);                                  
                            }
							if(dunSpriteObject != null)
								dunSpriteObject.PlayAnim("Dead_01");
							break;
						case DunTObjBattleState.DunTObjBattleState_Repair:
                            // Repair swaps the sprite through ChangedSprite and plays Work_01,
                            // except for sprites whose key contains "gawar_plunderer". A null
                            // SpriteKeyName also skips the swap.
                            if( SpriteKeyName != null && SpriteKeyName.Contains("gawar_plunderer") == false )
                            {
                                dunSpriteObject = CSLocalMapViewController.Instance.ChangedSprite(this);
                                if (dunSpriteObject != null)
                                {
                                    dunSpriteObject.PlayAnim("Work_01");
                                }
                            }
							break;

						// Normal is the inverse of Repair for plunderer sprites: only those are
						// swapped back. For the local player's troop, the regen window is then
						// removed.
						case DunTObjBattleState.DunTObjBattleState_Normal:
                            if (SpriteKeyName != null && SpriteKeyName.Contains("gawar_plunderer") == true)
                            {
                                dunSpriteObject = CSLocalMapViewController.Instance.ChangedSprite(this);
                            }
                            if (GetAID() == CSPlayer.Instance.GetAID()) 
                            {
                                if (CSUtils.IsDebug())
                                    Debug.Log("DunTObjBattleState_Normal from server");
                                MelbeTra.GUIManager.Instance.Delete_5169_WIN_RegenTime();
                            }
                            if (dunSpriteObject != null)
							{
								dunSpriteObject.PlayAnim("Stand_01");
                                // The warp effect is keyed by this object's ID plus "WarpEffect",
                                // so each troop has its own effect name.
                                CSParticleEffectMgr.Instance.AttatchEffectToTObject(dunSpriteObject.gameObject, "ShurikenMagic/Effects/whirlwindBase", GetID().ToString() + "WarpEffect", new Vector3(0, -(float)4, 0));
							}
                            // In jewel dungeons, the cloned "s6_1" object found under this sprite
                            // key gets a back-reference to this troop.
                            if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DUNGEON_TYPE_JEWEL)
                            {
                                GameObject obj = TSingleton<CS2DAssetManager>.Instance.GetClone("s6_1", SpriteKeyName);
                                if ((bool)obj)
                                {
                                    CSS6_1 s6 = obj.GetComponent<CSS6_1>();
                                    if (s6 != null)
                                        s6.SetDunTroopsObj(this);
                                }
                            }
							break;
							
						default :
							break;
						}
					}
				}
				else if (_varKey == (int)DunTroopsVarKey.DunTObjDead)
				{
					// Death handling here applies only to objects with no positive owner under key
					// 23654, and only when the new value is positive.
					long ownerAID = 0;
					GetData(23654, out ownerAID);
					
					if (!IsPlayer() && _varValue > 0)
					{
						if (dunSpriteObject != null)
						{
							// 3D models close the raid boss info window and fade out. Sprites
							// close the item info window for their ID unless their troop ID from
							// key 23655 is in the GWar range.
							if (dunSpriteObject.GetObjectType() == CSCharacterObjectInfo.ObjectType.MODEL3D)
							{
                                MelbeTra.GUIManager.Instance.Delete_5912_WIN_RaidBossInfo();
                                dunSpriteObject.FadeOut();
							}
							else
							{
                                long troopsID = 0;
                                GetData(23655, out troopsID);
                                if (CheckGWarTroops(troopsID) == false)
                                {
                                    long TID = GetID();
                                    MelbeTra.GUIManager.Instance.Delete_5163_WIN_SelectItemInfo(TID);
                                }
							}
                            // Both branches end on the same Dead_01 animation.
                            dunSpriteObject.PlayAnim("Dead_01");
						}
					}
				}
                else if (_varKey == (int)DunTroopsVarKey.DunTObjShieldDamage)
                {
                    // Reacts only when this object counts as a shield by IsShield's test. The
                    // stage sprite update applies to SPRITE objects, while the HP gauge refresh
                    // runs for any sprite type.
                    if (IsShield()) // 본진
                    {
                        if (dunSpriteObject != null)
                        {
                            if (dunSpriteObject.GetObjectType() == CSCharacterObjectInfo.ObjectType.SPRITE)
                            {
                                DunShieldSpriteAniPlay(dunSpriteObject as CSObjectSprite, "Damage_0");
                            }

                            MelbeTra.GUIManager.Instance.Update_5534_GAU_StrongholdHP();
                        }
                    }
                }
				else if (_varKey == (int)DunTroopsVarKey.DunTObjDamageEffect)
				{
					if (dunSpriteObject != null)
					{
                        // In jewel dungeons this skips only the current pair, and later pairs in
                        // DataList are still processed. The same applies to DunTObjDamageTroop.
                        if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DUNGEON_TYPE_JEWEL)
                        {
                            continue;
                        }

                        long troopsID = 0;
                        GetData(23655, out troopsID);
                        if (CheckGWarTroops(troopsID))
                        {
                            // GWar attackers face right when they stand in the left half of the
                            // current screen width and left otherwise. For example, with width
                            // 1280, x 600 faces right. They play the attack animation in its
                            // looping form.
                            if(TROOPS_ID.ATTACKER_BASE <= troopsID && troopsID <= TROOPS_ID.ATTACKER_CATAPUALT)
                            {
                                int Xpost, Ypost;
                                GetCurPos(out Xpost, out Ypost);
                                if (Xpost < MainScreenController.CurScreen_Width / 2)
                                {
                                    dunSpriteObject.SetDirect(SGDirection.RIGHT);
                                }
                                else
                                {
                                    dunSpriteObject.SetDirect(SGDirection.LEFT);
                                }
                                dunSpriteObject.PlayAnim("MeleeAtkInst_01");
                            }
                            else if(TROOPS_ID.ATTACKER_BASE <= troopsID && troopsID <= TROOPS_ID.DEFFENDER_RESIDENT)
                            {
                                // Reached only for GWar IDs outside the attacker range. These face
                                // the opposite way from attackers and play the attack animation
                                // once.
                                int Xpost, Ypost;
                                GetCurPos(out Xpost, out Ypost);
                                if (Xpost < MainScreenController.CurScreen_Width / 2)
                                {
                                    dunSpriteObject.SetDirect(SGDirection.LEFT);
                                }
                                else
                                {
                                    dunSpriteObject.SetDirect(SGDirection.RIGHT);
                                }
                                dunSpriteObject.PlayAnimOnce("MeleeAtkInst_01");
                            }
                        }
                        else
                        {
                            // Non-GWar troops without a positive owner turn right only in the left
                            // half of the screen. Otherwise their facing is left unchanged before
                            // the single attack animation.
                            if (!IsPlayer()) 
                            {
                                int Xpost, Ypost;
                                GetCurPos(out Xpost, out Ypost);
                                if (Xpost < MainScreenController.CurScreen_Width / 2) {
                                    dunSpriteObject.SetDirect(SGDirection.RIGHT);
                                }
                            }

                            dunSpriteObject.PlayAnimOnce("MeleeAtkInst_01");
                        }
					}
				}
                else if (_varKey == (int)DunTroopsVarKey.DunTObjDamageTroop)
                {
                    if (dunSpriteObject != null)
                    {
                        if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DUNGEON_TYPE_JEWEL)
                        {
                            continue;
                        }

                        long troopsID = 0;
                        GetData(23655, out troopsID);
                        // GWar troops are returned to Stand_01 rather than playing Damage_01. The
                        // burst effect below plays for both groups.
                        if (CheckGWarTroops(troopsID))
                        {
                            dunSpriteObject.PlayAnim("Stand_01");
                        }
                        else
                        {
                            dunSpriteObject.PlayAnimOnce("Damage_01");
                        }
                        
                        // The effect name uses this object's ID plus "DamageEffect", keeping one
                        // named effect per troop.
                        CSParticleEffectMgr.Instance.TempTroopsDamageEffect(dunSpriteObject.gameObject, "EnergyEffects/Prefab/Power_Burst", GetID().ToString() + "DamageEffect", new Vector3(0, -10, 0));
                    }
                }
			}
		}

        // 격전 병력인지 체크
        public static bool CheckGWarTroops(long troopsID)
        {
            // Inclusive range test over the whole GWar troop ID span, from ATTACKER_BASE to
            // DEFFENDER_RESIDENT.
            if (TROOPS_ID.ATTACKER_BASE <= troopsID && troopsID <= TROOPS_ID.DEFFENDER_RESIDENT)
            {
                return true;
            }
            return false;
        }

        public static bool CheckGWarTroopsSupply(long troopsID)
        {
            // Inclusive range from DEFFENDER_BASE to DEFFENDER_RESIDENT.
            if (TROOPS_ID.DEFFENDER_BASE <= troopsID && troopsID <= TROOPS_ID.DEFFENDER_RESIDENT)
            {
                return true;
            }
            return false;
        }

        // 격전 공격부대 보조공격인지 체크
        public static bool CheckGWarTroopsAttacker(long troopsID)
        {
            if (TROOPS_ID.ATTACKER_BASE <= troopsID && troopsID <= TROOPS_ID.ATTACKER_CATAPUALT)
            {
                return true;
            }

            return false;
        }

        // 병력ID가 이벤트 캐릭터 인지 체크
        public static bool IsEventTroops(long troopsID)
        {
            // Inclusive bounds, so both 29000 and 29100 count.
            if (29000 <= troopsID && troopsID <= 29100)
            {
                return true;
            }

            return false;
        }

        // 격전 공격부대 중 보좌관인지 체크
        public bool CheckTypeOfGWarTroopsAttacker(long troopsID)
        {
            // The CSV lookup runs before the range test, so it happens even for IDs outside the
            // attacker range. A TPOS_TYPE of 1 or less gives false.
            long type = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_TYPE", troopsID);
            if (TROOPS_ID.ATTACKER_BASE <= troopsID && troopsID <= TROOPS_ID.ATTACKER_CATAPUALT && type > 1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Plays a one-shot damage animation chosen by shield HP stage, then returns to the idle
        /// animation for that stage. A null sprite does nothing.
        /// </summary>
        public void DunShieldSpriteAniPlay(CSObjectSprite info, string AniName)
        {
            if (info != null)
            {
                // The stage is 1 to 4 from CheckShieldSpriteHP. The idle name uses the raw stage,
                // for example Normal_04, but the damage name clamps it to 3. Stage 4 with AniName
                // "Damage_0" therefore plays Damage_03.
                int hp = CheckShieldSpriteHP();

                string HpAni = "Normal_0" + hp.ToString();
                if (hp >= 4)
                    hp = 3;
                string reqAni = AniName + hp.ToString();

                // Does nothing while the requested damage animation is already current, so
                // repeated hits do not restart it.
                if (info.Sprite.GetCurAnim().name != reqAni)
                {
                    if (info.Sprite.defaultAnim != info.Sprite.GetAnim(HpAni).index)
                    {
                        info.Sprite.defaultAnim = info.Sprite.GetAnim(HpAni).index;
                    }
                    
                    // Setting the end action to Play_Default_Anim, after updating defaultAnim, is
                    // what brings the sprite back to its HP-stage idle. loopCycles 0 is set before
                    // playing.
                    info.Sprite.GetAnim(reqAni).onAnimEnd = UVAnimation.ANIM_END_ACTION.Play_Default_Anim;
                    info.Sprite.GetAnim(reqAni).loopCycles = 0;
                    info.Sprite.PlayAnim(reqAni);
                }


            }
        }

        public int CheckShieldSpriteHP()
        {
            int spriteNum = 0;

            // Always measures the left team's shield from DungeonManager, not this object. If no
            // shield is returned, the GetData call throws.
            DunTroopsObject shield = DungeonManager.Instance.GetLeftTeamShield();
            long nHP;
            shield.GetData(23658, out nHP);
            long dungeonOID = DungeonManager.Instance.GetDefaultDungeonOID();
            long maxShieldHp = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_SHIELD_HP", dungeonOID);

            // Thresholds are fractions of the dungeon's DG_SHIELD_HP. For example, with a maximum
            // of 1000, HP 550 fails the 700 test but passes the 400 test, giving stage 2. HP below
            // 100 gives stage 4.
            if (nHP >= maxShieldHp * 0.7)
            {
                spriteNum = 1;
            }
            else if (nHP >= maxShieldHp * 0.4)
            {
                spriteNum = 2;
            }
            else if (nHP >= maxShieldHp * 0.1)
            {
                spriteNum = 3;
            }
            else
            {
                spriteNum = 4;
            }

            return spriteNum;
        }

        /// <summary>
        /// Reads the object ID from its DunTObjectID variable. DunTeam uses the same ID as its
        /// dictionary key when it looks objects up.
        /// </summary>
        public long GetID()
        {
            return GetVarValue( (int)DunTroopsVarKey.DunTObjectID);
        }

		private float Calculation_Range(float posX, float posY, float target_posX, float target_posY)
		{
			float rangeX = target_posX - posX;
			float rangeY = target_posY - posY;
			
			return Mathf.Sqrt(rangeX * rangeX + rangeY * rangeY);
		}
		
		/// <summary>
		/// Compares view positions of both objects from the map view controller. A null target is
		/// never in range.
		/// </summary>
		public bool IsInRange(DunTroopsObject targetObject, int Range)
		{
			if (targetObject != null)
			{
				Vector3 vec1 = CSLocalMapViewController.Instance.GetTObjectPosition(GetID());
				Vector3 vec2 = CSLocalMapViewController.Instance.GetTObjectPosition(targetObject.GetID());
				
				float rangeX = Mathf.Abs((float)(vec1.x - vec2.x));
				float rangeY = Mathf.Abs((float)(vec1.y - vec2.y));
				float r = Mathf.Sqrt(rangeX * rangeX + rangeY * rangeY);
				
				if (CSUtils.IsDebug())
					Debug.Log("Distance Player : " + (int)r + " Range: " + Range);
				
				// The distance is truncated to int before an inclusive comparison, so up to just
				// under Range + 1 still passes.
				if ((int)r <= Range)
				{
					return true;
				}
			}
			
			return false;
		}
        
        public bool IsInRangeInScreenPos(long desx, long desy, int Range)
        {
            Vector3 vec1 = CSLocalMapViewController.Instance.GetTObjectPosition(GetID());
            // The target is a pixel coordinate. Its y is flipped against DefaultYResolution before
            // conversion to world space, then compared with this object's view position.
            Vector3 vec2 = CSCameraManager.Instance.GetWorldPosFromPixelPosNoRelative(desx, MainScreenController.DefaultYResolution - desy, 0);


            float rangeX = vec1.x -  vec2.x;
            float rangeY = vec1.y -  vec2.y;

            if (CSUtils.IsDebug())
                Debug.Log("1 IsInRange " + vec1.x + "," + vec1.y);
            if (CSUtils.IsDebug())
                Debug.Log("2 IsInRange " + vec2.x + "," + vec2.y);
            if (CSUtils.IsDebug())
                Debug.Log("3 IsInRange " + rangeX + "," + rangeY);
           
            
            float r = Mathf.Sqrt(rangeX * rangeX + rangeY * rangeY);
            if ((int)r <= Range)
            {
                return true;
            }

            return false;
        }

		public bool IsMyTeam(DunTroopsObject targetObject)
		{
			if (targetObject == null)
                return false;
			
			// Reference equality on owner teams, so two objects that both lack an owner also count
			// as the same team.
			if (OwnerDunTeam == targetObject.OwnerDunTeam)
				return true;
			
			return false;
		}
		
		public void Update_Position()
		{
            System.DateTime CurTime = CSPlayer.Instance.GetCurSyncTime();
			// An object within one unit of its destination on both axes does not move. Its
			// StartTime is still reset, so time spent idle is not counted toward the next move.
			if (IsDestinationArrived() == true)
				m_MoveInfo.StartTime = CurTime;//reset
			else
			{
                // Player-owned objects first copy the server positions, so interpolation for them
                // always starts from the latest server state.
                if (IsPlayer())
                {
                    SyncPosition();
                }

				float f_w = m_MoveInfo_Clinet.DesPosX - m_MoveInfo_Clinet.CurPosX;
				float f_h = m_MoveInfo_Clinet.DesPosY - m_MoveInfo_Clinet.CurPosY;
				
				float totalLength = (float)Math.Sqrt(f_w * f_w + f_h * f_h);

				float planetSpeed	= m_MoveInfo.Speed;
				
				// Elapsed time is measured from the last call, because StartTime is reset at the
				// end. Each call therefore moves only by the time since the previous one.
				TimeSpan timeSpan	= CurTime.Subtract(m_MoveInfo.StartTime);
				int spendTime		= (int)timeSpan.TotalMilliseconds;
				
				// Distance is speed times seconds. For example, speed 100 over 250 ms gives 25.
				float moveDistance = CalculateDistance_Move(planetSpeed, spendTime);
				
				// Snaps to the destination when the step would reach or pass it, so the object
				// never overshoots.
				if (moveDistance >= totalLength)
				{
					m_MoveInfo_Clinet.CurPosX = m_MoveInfo_Clinet.DesPosX;
					m_MoveInfo_Clinet.CurPosY = m_MoveInfo_Clinet.DesPosY;
				}
				else
				{
					// Splits the step along each axis in proportion to that axis's share of the
					// total. For example, a step of 25 on a (30,40) path of length 50 gives 15 and
					// 20. The original delta and the scaled value both go to SetCurPosX and
					// SetCurPosY.
					float new_f_w = CalculateDistance(totalLength, f_w, moveDistance);
					float new_f_h = CalculateDistance(totalLength, f_h, moveDistance);

					m_MoveInfo_Clinet.SetCurPosX(f_w, new_f_w);
					m_MoveInfo_Clinet.SetCurPosY(f_h, new_f_h);
				}
				m_MoveInfo.StartTime = CurTime;
			}
		}

		/// <summary>
		/// Reading the position advances movement first. Calling this twice in a row moves the
		/// object by the time between the calls.
		/// </summary>
		public void GetCurPos(out int xPos, out int yPos)
		{
			Update_Position();
			xPos = m_MoveInfo_Clinet.CurPosX;
			yPos = m_MoveInfo_Clinet.CurPosY;
		}
		
		/// <summary>
		/// A zero axis delta returns 0, which also avoids dividing when the total is zero. Jewel
		/// dungeons keep the sign of the result, while other dungeon types return its absolute
		/// value.
		/// </summary>
		private float CalculateDistance(float c, float disPos, float m)
		{
            if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DUNGEON_TYPE_JEWEL)
            {
                return disPos == (float)0.0 ? 0 : disPos / c * m;
            }

			return disPos == (float)0.0 ? 0 : (float)Math.Abs(disPos / c * m);
		}
		/// <summary>
		/// spendTime is in milliseconds and is converted to seconds before multiplying by speed.
		/// </summary>
		private float CalculateDistance_Move(float speed, int spendTime)
		{
			return speed * (((float)spendTime) * 0.001f);
		}
		
		/// <summary>
		/// "Arrived" means the current and destination positions differ by less than one unit on
		/// both X and Y.
		/// </summary>
		public bool IsDestinationArrived()
		{
            if (Math.Abs(m_MoveInfo_Clinet.CurPosX - m_MoveInfo_Clinet.DesPosX) < 1 && Math.Abs(m_MoveInfo_Clinet.CurPosY - m_MoveInfo_Clinet.DesPosY) < 1)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// A negative value under key 23656 marks a shield. The nearest-target searches drop the
		/// same objects through their HP &lt; 0 test.
		/// </summary>
		public bool IsShield()
		{
			long ShieldHP;
			GetData( 23656, out ShieldHP);
			if (ShieldHP < 0)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// True only when the owner value equals the local player's AID. IsPlayer accepts any
		/// positive owner.
		/// </summary>
		public bool IsMyPlayer()
		{
			long _ownerAID;
			GetData( 23654, out _ownerAID);
			if (_ownerAID ==  CSPlayer.Instance.GetAID())
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Any positive owner under key 23654 counts, whether or not it is the local player.
		/// </summary>
		public bool IsPlayer()
		{
			long _ownerAID;
			GetData( 23654, out _ownerAID);
			if (_ownerAID > 0)
			{
				return true;
			}
			
			return false;
		}

		public long GetMyPoint()
		{
			return _myPoint;
		}

		/// <summary>
		/// Score = level × 1000 − HP × 500 + OK count − fail count. For example, level 3, HP 2, 5
		/// OK and 1 fail give 3000 − 1000 + 5 − 1 = 2004. The result is cached for GetMyPoint.
		/// </summary>
		public long CalculateMyPoint()
		{
			long _OKCount;
			GetData(23661, out _OKCount);

			long _FailCount;
			GetData(23662, out _FailCount);

			long _TroopsLevel;
			GetData(23663, out _TroopsLevel);

			long _TroopsHP; 
			GetData(23664, out _TroopsHP);

			_myPoint = (_TroopsLevel * 1000) - (_TroopsHP * 500) + _OKCount - _FailCount;

			if (CSUtils.IsDebug())
				Debug.Log("승리 점수 " + _myPoint + " TOID " + GetID());

			return _myPoint;
		}

		public long GetMyOrder()
		{
			return _myOrder;
		}

		/// <summary>
		/// Stores the value returned by GetMyOrder, with no checks on range or duplicates.
		/// </summary>
		public void SetMyOrder(long order)
		{
			_myOrder = order;
		}

		/// <summary>
		/// Reads the OwnerAID variable. The searches and guild checks in DunTeam compare this value
		/// with the local player's AID or the guild manager's data.
		/// </summary>
		public long GetAID()
		{
			return GetVarValue( (int)DunTroopsVarKey.OwnerAID);
		}
	}

    /// <summary>
    /// Plain data holder with a return type and four long fields that start at 0. No logic here
    /// reads or writes them.
    /// </summary>
    public class DunReturnInfo
    {
        public Dun_ReturnType type;

        public long TO_ID = 0;

        public long Par1 = 0;
        public long AID = 0;

        public long ItemCount = 0;

    }
}
