/*
 * Holds the client's copy of player state: a flat variable store for player-wide values, a map of
 * nations keyed by id (the own nation is always key 1), the courtier list, the master account id
 * and a notice text. GetPlayerData is the central read path: it classifies a variable number by
 * range and routes it to GlobalInfo, the normal store, a nation, a commander, a formation, a troop
 * position, a building, a user command, the battle manager or a quest, returning
 * GlobalVar.ErrorValue when nothing answers. Most formation, quest and item helpers go through
 * GetMyNation, so nation 1 must have been added with AddNewNation before they are called. Reset
 * empties all of it, resetting each nation before the map is cleared.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace LanvoTra.PlayerData
{
	/// <summary>
	/// PlayerInfoManager는 모든 PlayerData를 관리한다.
	/// </summary>
	public class PlayerInfoManager
	{
		// Player data keys read by the GUI; the offense power where the ranking reads attack power (21208); the
		// daily counts read with GetPlayerData(0, key) are in the player range (21001-21220): the
		// lottery draws where the lottery button reads them (21214), the others free numbers; the auto join option
		// where the country war's reservation reads it (21217); the nation where the lord's country is kept (21069);
		// the defence power where the formation window and the lord's own Defense power label read it (21168).
		public enum PlayerInfoKey
		{
			CPI_NATION = 21069, CPI_OFFENSE_POWER = 21208, CPI_DEFENCE_POWER = 21168, CPI_QUEST_RETURN_COUNT = 21214, CPI_QUEST_COMPLETE_COUNT = 21182,
			/// <summary>
			/// Members without an explicit value continue from the one before, so these three are
			/// 21183, 21184 and 21185, inside the PlayerDR range.
			/// </summary>
			CPI_MANTOMANCOUNT_AFTER_SCHEDULE, CPI_COMPETE_RETURN_COUNT, CPI_CHAOBATTLE_ATTACK_COUNT,
			CPI_AUTO_JOIN_AT_GUILDWAR_OPTION = 21217
		}
		/// <summary>
		/// NormalData는 Player의 기본적인 속성값들을 갖는 집합이다.
		/// </summary>
		public InventoryBase m_NormalData = new InventoryBase();
		
		/// <summary>
		/// NationDataList는 자신과 다른유저의 세력에 대한 정보를 갖는것이다.
		/// </summary>
		public Dictionary<long, Nation> m_NationDataList = new Dictionary<long, Nation>();
		
		/// <summary>
		/// Update Varaible Data to Normal Data
		/// </summary>
		public void UpdateNormalData(long var, long value)
		{
			// The new-entry flag reported by the store is not needed here and is dropped.
			bool dummy;
			m_NormalData.Update (var, value, out dummy);
		}


		/// <summary>
		/// 신하정보 Field & Property 정의
		/// </summary>
		public class CourtierInfo
		{
			/// <summary>
			/// Account id of the courtier; AddCourtier, DeleteCourtier and GetGainedTax all match
			/// entries on this value.
			/// </summary>
			public long CourtierAID;
			public long GainedTax;
			
			public CourtierInfo()
			{
			}
		}
		
		/// <summary>
		/// Assigned once here and never replaced, so CourtierList never returns null; ResetCourtier
		/// only clears it.
		/// </summary>
		private List<CourtierInfo> _courtierList = new List<CourtierInfo>();
		// 공지사항 string
		private string _noticestr = null;
		
		public string NoticeStr
		{
			get
			{
				return _noticestr;					
			}
			set
			{
				_noticestr = value;
			}
		}

		/// <summary>
		/// Zero after Reset, which also sets the notice text back to null.
		/// </summary>
		private long _masterAID = 0;
		
		/// <summary>
		/// Master Player account ID = 임금님 account ID
		/// </summary>
		public long MasterAID
		{
			get
			{
				return _masterAID;
			}
			set
			{
				_masterAID = value;
			}
		}
		
		/// <summary>
		/// List of CourtierInfo
		/// </summary>
		public List<CourtierInfo> CourtierList
		{
			get
			{
				return _courtierList;
			}
		}
		
		public void ResetCourtier()
		{
			CourtierList.Clear();
		}
		
		//신하 지우기...원래 있는거 누군가 지워졌으면 호출됨
		public void DeleteCourtier(long Courtier)
		{
			// Linear search that removes only the first entry with this id; an id that is not in
			// the list leaves it unchanged.
			for( int i = 0, imax = CourtierList.Count; i < imax; i++ )
			{
				if  ( CourtierList[i].CourtierAID == Courtier)
				{
					if(CSUtils.IsDebug()) Debug.Log("신하 지워라. " + Courtier);
					CourtierList.RemoveAt(i);
					break;
				}							
			}
		}
		
		/// <summary>
		/// Acts as an upsert: an id already in the list only has its tax overwritten and keeps its
		/// position, so the list never holds the same id twice; a new id is appended at the end.
		/// </summary>
		public void AddCourtier(long Courtier, long gainedTax)
		{			
			for( int i = 0, imax = CourtierList.Count; i < imax; i++ )
			{
				if  ( CourtierList[i].CourtierAID == Courtier) // 이미 등록된 신하
				{		
					CourtierList[i].GainedTax = gainedTax;
					return;
				}
			}
			
			if(CSUtils.IsDebug()) Debug.Log("신하 추가.  " + Courtier);
			
			CourtierInfo newCourtier = new CourtierInfo();
			newCourtier.CourtierAID = Courtier;
			newCourtier.GainedTax = gainedTax;
			CourtierList.Add( newCourtier );			
		}

		// 신하정보 Field & Property 정의 :: END
		
		public void Reset()
		{
			// Clears courtiers, notice and normal data too, so a new login starts from empty
			// state.
			MasterAID = 0;
			ResetCourtier();
			NoticeStr = null;
			
			m_NormalData.Clear();
			
			//저장했던 NationList Clear
			IDictionaryEnumerator enumerator = m_NationDataList.GetEnumerator();
			// Each nation is reset before the map is emptied, so its own contents are cleared even
			// if something else still holds a reference to that Nation.
			while(enumerator.MoveNext())
			{
				((Nation)enumerator.Value).Reset();
			}
			m_NationDataList.Clear();
		}
		
		public long GetCountOfCourtier()
		{
			if(CourtierList != null)
				return CourtierList.Count;
			return 0;			
		}
		
		/// <summary>
		/// Returns a new list of ids in the order courtiers were added; changing it does not touch
		/// CourtierList.
		/// </summary>
		public List<long> GetMyCourtierList()
		{
			List<long> list = new List<long>();
			for(int i = 0, imax = CourtierList.Count; i < imax; i++ )
				list.Add(CourtierList[i].CourtierAID);
			return list;			
		}
		
		/// <summary>
		/// Returns 0 both for an unknown courtier and for one whose stored tax is 0.
		/// </summary>
		public long GetGainedTax(long Courtier)
		{
			for(int i = 0, imax = CourtierList.Count; i < imax; i++ )
				if  ( CourtierList[i].CourtierAID == Courtier)
					return CourtierList[i].GainedTax;
			
			return 0;
		}
		
		private long _aid = 0;
		public long PAID
		{
			get
			{
				return _aid;
			}
			set
			{
				_aid = value;
			}
		}
		
		/// <summary>
		/// Plain forward to GetPlayerData with the commander id as the key, so it also answers
		/// non-commander variables.
		/// </summary>
		public long GetPlayerCommanderData(long commanderID, long varName)
		{			
			return GetPlayerData(commanderID, varName);
		}
		
		public PlayerInfoManager()
		{
		}
		
		#region 범위체크 함수
		
		/// <summary>
		/// Names the variable-number bands checked in IsVarRange2; only some of them have a branch
		/// in GetPlayerData.
		/// </summary>
		public enum PlayerDataRange
		{			
			GlobalDR = 0,
			GlobalProviDR,
			GlobalProviAssetDR,			
			GlobalSilverMineDR,
			GlobalCastleDR,			
			GlobalFarmDR,
			GlobalIronDR,
			PlayerDR,
			NationDR,
			CommanderDR,
			TroopsPosDR,
			ItemDR,
			FormationDR,
			BuildingDR,
			UserCommandDR,
			BattleDR,
			BattleObjectDR,
			ClientOnlyVar,		// 서버에서는 존재하지 않는 Client에서 임의로 정한 VAR (100,000 부터 시작)
			UserQuestIng,
			UserQuestCom,
		}
		
		/// <summary>
		/// A variable also matches when its value minus InventoryBase._OLD_VAR_DIFF falls in the
		/// band, so numbers from the older numbering go to the same store.
		/// </summary>
		private bool IsVarRange( PlayerDataRange type, long varName )
		{
			if(IsVarRange2(type, varName))
				return true;
			
			return IsVarRange2(type, varName-InventoryBase._OLD_VAR_DIFF);
		}
		
		private bool IsVarRange2( PlayerDataRange type, long varName ) 
		{
			switch( type )
			{
			// Open upper end: any number from 100000 upward counts as client-only.
			case PlayerDataRange.ClientOnlyVar:
				if(varName >= 100000)
					return true;
				break;			
			// Global data is split into two bands, 20001-20020 and 20401-20435.
			case PlayerDataRange.GlobalDR:
				// 전역(Global) Inventory				
				if( varName >= 20001 && 
					varName <= 20020
					)
					return true;
				if( varName >= 20401 && 
					varName <= 20435
					)
					return true;
				
				break;
			case PlayerDataRange.GlobalProviDR:
				if( varName >= 20051 && 
					varName <= 20060
					)
					return true;
				break;
			case PlayerDataRange.GlobalProviAssetDR:
				if( varName >= 20101 && 
					varName <= 20106
					)
					return true;
				break;
			case PlayerDataRange.GlobalSilverMineDR:
				if( varName >= 20301 && 
					varName <= 20309
					)
					return true;
				break;
			case PlayerDataRange.GlobalCastleDR:
				if( varName >= 20351 && 
					varName <= 20357
					)
					return true;
				break;	
			case PlayerDataRange.PlayerDR:
				if( varName >= 21001 && 
					varName <= 21220
					)
					return true;
				break;
			// The upper bound is exclusive here, so only 22001 to 22005 count as nation data.
			case PlayerDataRange.NationDR:
				if( varName >= 22001 && 
					varName < 22006
					)
					return true;
				break;
			case PlayerDataRange.CommanderDR:
				if( varName >= 22101 && 
					varName <= 22188 
					)
					return true;
				break;
			case PlayerDataRange.TroopsPosDR:				
				if( varName >= 22201 && 
					varName <= 22206
					)
					return true;
				break;
			case PlayerDataRange.ItemDR:
				if( varName >= 22301 && 
					varName <= 22323
					)
					return true;
				break;
			case PlayerDataRange.FormationDR:
				if( varName >= 22401 && 
					varName <= 22419
					)
					return true;
				break;
			case PlayerDataRange.BuildingDR:
				if( varName >= 22501 && 
					varName <= 22504 
					)
					return true;
				break;
			case PlayerDataRange.UserCommandDR:
				if( varName >= 22601 && 
					varName <= 22609
					)
					return true;
				break;
				
			case PlayerDataRange.BattleDR:				
				if( varName >= 23001 && 
					varName <= 23019
					)
					return true;
				break;
			case PlayerDataRange.BattleObjectDR:						
				if( varName >= 23151 && 
					varName <= 23165 
					)
					return true;
				break;		
			case PlayerDataRange.UserQuestIng:
				if( varName >= 22801 && 
					varName <= 22811
					)
					return true;
				break;
				
			case PlayerDataRange.UserQuestCom:
				if( varName >= 22851 && 
					varName <= 22855
					)
					return true;
				break;
			default:
				break;
			}
			
			return false;
		}
		#endregion		
		
		/// <summary>
		/// Only DR_Commander_Exp_CumIncreased is answered, read from the first commander with this
		/// id found in any nation; every other client-only number, or a missing commander, gives
		/// GlobalVar.ErrorValue.
		/// </summary>
		public long GetClientOnlyVar(long keyvalue, long varName)
		{		
			if(varName == (int)VarName.DR_Commander_Exp_CumIncreased)
			{
				Commander commander = GetCommander(keyvalue);
				if(commander != null)
				{					
					long val;
					commander.GetData( (int)VarName.DR_Commander_Exp_CumIncreased, out val);
					return val;
				}
			}
			
			return GlobalVar.ErrorValue;
		}
		
		public long GetPlayerData(long keyvalue, long varName)
		{
			// The client-only check runs first because it matches every number from 100000 upward.
			if( IsVarRange(PlayerDataRange.ClientOnlyVar, varName) )
				return GetClientOnlyVar(keyvalue, varName);
			
			// The global and player branches return whatever their store yields, found or not; the
			// player branch gives GlobalVar.ErrorValue on a miss through GetPlayerNormalData.
			if( IsVarRange(PlayerDataRange.GlobalDR, varName) )
			{					
				long val;
				GlobalInfo.Instance.GetData( varName, out val );
				return val;
			}
			else if(IsVarRange(PlayerDataRange.PlayerDR, varName))
			{
				long dummy;
				return GetPlayerNormalData(varName, out dummy);
			}
			else if(IsVarRange(PlayerDataRange.NationDR, varName))
			{
				// A key of 0 means the own nation, so callers can read own-nation values without
				// knowing its id (always 1).
				if(keyvalue==0)
				{
					keyvalue = GetMyNationID();
				}
				
				Nation nation = GetNation(keyvalue);
				if(nation != null)
				{
					long val;
					if(nation.GetData( varName , out val))
						return val;
				}
			}
			else if(IsVarRange(PlayerDataRange.CommanderDR, varName))
			{			
				// Commander data is read through CSPlayer.Instance here, while GetClientOnlyVar
				// uses this class's own GetCommander.
				Commander commander = CSPlayer.Instance.GetCommander(keyvalue);
				if(commander != null)
				{
					long val;
					if(commander.GetData( varName , out val))
						return val;
				}			
			}
			
			// From here on the checks are separate ifs instead of else-ifs; a miss in an earlier
			// branch falls through to them and ends at GlobalVar.ErrorValue.
			if(IsVarRange(PlayerDataRange.FormationDR, varName))
			{			
				FormationPos formationPos = GetMyNation().GetFormationPosByUNIQ(keyvalue);
				if(formationPos != null)
				{
					long val;
					if(formationPos.GetData( varName , out val))
						return val;
				}			
			}
			
			if(IsVarRange(PlayerDataRange.TroopsPosDR, varName))
			{
				// The key is a troop position id; its owning nation comes from the TPOS_NAT column
				// of the TroopsPosition table for that row.
				long nation_id = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", keyvalue);
					
				Nation nation = GetNation(nation_id);
				if(nation != null)
				{		
					TroopsPos troopsPos = nation.GetTroopsPos(keyvalue);
					if(troopsPos != null)
					{
						long val;
						if(troopsPos.GetData( varName , out val))
							return val;
					}
				}
			}
			
			if( IsVarRange(PlayerDataRange.BuildingDR, varName) )
			{
				UserBuilding userBuilding = GetMyNation().GetUserBuilding(keyvalue);
				if(userBuilding != null)
				{
					long val;
					if(userBuilding.GetData( varName , out val))
						return val;
				}
			}
			
			if( IsVarRange(PlayerDataRange.UserCommandDR, varName) )
			{
				UserCommand userCommand = GetMyNation().GetUserCommand(keyvalue);
				if(userCommand != null)
				{		
					long val;
					if(userCommand.GetData( varName , out val))
						return val;
				}			
			}
			
			// Battle-wide values ignore the key and are returned even if the battle manager did
			// not set them.
			if( IsVarRange(PlayerDataRange.BattleDR, varName) )
			{					
				long val;
				CSBattleObjectMgr.Instance.GetVarValue( varName, out val);
				return val;
			}
			
			// Item and the other global bands have no branch here and end at ErrorValue; item
			// values are read through GetPlayerItemData.
			if( IsVarRange(PlayerDataRange.BattleObjectDR, varName) )
			{			
				CSBattleObject battleObject = CSBattleObjectMgr.Instance.GetBattleObject(keyvalue);
				if(battleObject != null)
				{
					long val;
					battleObject.GetVarValue( varName , out val);
					return val;
				}
			}					

			if( IsVarRange(PlayerDataRange.UserQuestCom, varName) )
			{
				QuestCom quest = GetMyNation().GetQuestCom(keyvalue);
				if(quest != null)
				{
					long val;
					if(quest.GetData( varName , out val))
						return val;
				}
			}
			
			if( IsVarRange(PlayerDataRange.UserQuestIng, varName) )
			{
				QuestIng quest = GetMyNation().GetQuestIng(keyvalue);
				if(quest != null)
				{
					long val;
					if(quest.GetData( varName , out val))
						return val;
				}
			}
			
			return GlobalVar.ErrorValue;
		}
		
		/// <summary>
		/// The out value holds whatever the store wrote even on a miss, while the return value is
		/// GlobalVar.ErrorValue then, so callers should check the return value.
		/// </summary>
		public long GetPlayerNormalData( long varName, out long val )
		{						
			if( m_NormalData.GetData( varName , out val))
				return val;

			return GlobalVar.ErrorValue;
		}
		
		/// <summary>
		/// Builds the sorted list of training ids this commander may take now. Every key of the
		/// Growth_Commander table is parsed as a number; ids of 100 and above are judged by
		/// IsSatisfiedGrowthSpecial, the rest by the commander's generation against GROW_CMD_REQ_LV
		/// and by the commander's MOS_TYPE.
		/// </summary>
		public List<long> GetGrowthSatisfiedList(long cmdid)
		{			
			List<long> result = new List<long>();
			
			long growthid;
			long curGen = GetPlayerData(cmdid, (long)VarName.DR_Commander_Gen);
			
			long cur_mos_id = GetPlayerData(cmdid, (long)VarName.DR_Commander_MOS_ID);
			
			CSVStream ht = CSVDataParser.Instance.GetCSVTable( "Growth_Commander" );
			CSVStream growth_cmd = CSVDataParser.Instance.GetCSVTable( "Mos" );
			
			// A key that cannot be parsed makes GetInt throw, which aborts the whole list.
			List<string> idList = ht.GetKeyList();
			for(int i=0, imax=idList.Count; i< imax;++i)
			{
				string id = idList[i];
				growthid = GetInt( id );				
				if(growthid >= 100) // 특수틀별훈련
				{
					if(IsSatisfiedGrowthSpecial(cmdid, growthid))
						result.Add( growthid );
				}
				else
				{
					long req_lv = ht.GetIntData( id, "GROW_CMD_REQ_LV" );
					
					bool isSatisfied = true;
					
					// Example: generation 3 and a required level of 5 exclude the id; generation 5
					// meets a required level of 5.
					if(curGen < req_lv)
						isSatisfied = false;
					else
					{
						long mos_type = growth_cmd.GetIntData( cur_mos_id.ToString(), "MOS_TYPE" );
						if(mos_type == 1 && growthid == 4) // 레인지전문이 대인훈련을 받으려 했을때
							isSatisfied = false;
						else if(mos_type == 2 && growthid == 2) // 대인전문이 레인지훈련을 받으려 했을때
							isSatisfied = false;
					}
					
					if(isSatisfied)
						result.Add(growthid);
				}				
			}
			
			growth_cmd = null;
			ht = null;
			idList = null;
			
			// Sorts ascending, so ordinary ids come before the special ones at 100 and up.
			result.Sort();
			
			return result;
		}
		
		/// <summary>
		/// Ids 100 to 105 map to skill slots: 100 checks the passive skill in slot 0, 101 to 105
		/// check the active skills in slots 4, 5, 1, 2 and 3 in that order; any other id, or an
		/// unknown commander, gives false.
		/// </summary>
		private bool IsSatisfiedGrowthSpecial(long cmdid, long growthID)
		{			
			Commander cmd = GetCommander(cmdid);
			if(cmd == null)
				return false;
			
			if(growthID >= 100 && growthID <= 105)
			{
				switch(growthID-100)
				{
				case 0 :						
					return IsSatisfiedGrowthSkillPart("Skill_Passive", (long)VarName.DR_Commander_Skill_ID_For_Pos0, cmdid, growthID);					
				case 1 :
					return IsSatisfiedGrowthSkillPart("Skill_Active", (long)VarName.DR_Commander_Skill_ID_For_Pos4, cmdid, growthID);					
				case 2 :
					return IsSatisfiedGrowthSkillPart("Skill_Active", (long)VarName.DR_Commander_Skill_ID_For_Pos5, cmdid, growthID);					
				case 3 :
					return IsSatisfiedGrowthSkillPart("Skill_Active", (long)VarName.DR_Commander_Skill_ID_For_Pos1, cmdid, growthID);					
				case 4 :
					return IsSatisfiedGrowthSkillPart("Skill_Active", (long)VarName.DR_Commander_Skill_ID_For_Pos2, cmdid, growthID);					
				case 5 :
					return IsSatisfiedGrowthSkillPart("Skill_Active", (long)VarName.DR_Commander_Skill_ID_For_Pos3, cmdid, growthID);
				default :
					break;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// True only when the slot holds a skill, that skill's level is below its table maximum and
		/// the commander's generation reaches the training's required level.
		/// </summary>
		private bool IsSatisfiedGrowthSkillPart(string tableName, long enumKey, long cmdID, long growthID)
		{
			// A skill id of 0 means the slot is empty, so there is nothing to train.
			long skillID = GetPlayerData(cmdID, enumKey);
			if(skillID == 0)
				return false;
			
			long stage = GetPlayerData(cmdID, (long)VarName.DR_Commander_Gen);
			
			long curLv;
			long maxLv;
			if(tableName == "Skill_Active")
			{
				// The level is the last decimal digit of the skill id: for 12343 the level is 3,
				// and with ASK_MAX_LV 5 the skill can still grow.
				curLv = skillID%10;
				maxLv = CSVDataParser.Instance.GetCSVIntData( tableName, "ASK_MAX_LV", skillID);
				if(curLv < maxLv)
				{
					long req_lv = CSVDataParser.Instance.GetCSVIntData( "Growth_Commander", "GROW_CMD_REQ_LV", growthID);
					if(req_lv <= stage)
						return true;
				}
			}
			else
			{
				curLv = skillID%10;
				maxLv = CSVDataParser.Instance.GetCSVIntData( tableName, "PSK_MAX_LV", skillID);
				if(curLv < maxLv)
				{
					long req_lv = CSVDataParser.Instance.GetCSVIntData( "Growth_Commander", "GROW_CMD_REQ_LV", growthID);
					if(req_lv <= stage)
						return true;
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// Parses a decimal string to long; any conversion failure is rethrown as
		/// InvalidOperationException.
		/// </summary>
		protected long GetInt(string str)
		{
			try
			{
				long retValue = Convert.ToInt64(str);	
				return retValue;
			}
			catch
			{					
				throw new System.InvalidOperationException("Logfile cannot be read-only"); 
			}				
		}
		
		/// <summary>
		/// The own nation is always stored under key 1; returns null until AddNewNation(1) has run,
		/// and callers that chain on the result would then throw NullReferenceException.
		/// </summary>
		public Nation GetMyNation()
		{
			const long myNationID = 1;
			return GetNation(myNationID);
		}
		
		public long GetMyNationID()
		{
			return 1;
		}
		
		public Nation GetNation(long nationID)
		{
			if(m_NationDataList.ContainsKey(nationID))
			{
				return m_NationDataList[nationID];
			}
			return null;
		}
		
		/// <summary>
		/// Resets the nation before removing it; returns false, with no change, for an unknown id.
		/// </summary>
		public bool DeleteNation(long nationID)
		{
			if(m_NationDataList.ContainsKey(nationID))
			{
				m_NationDataList[nationID].Reset();
				m_NationDataList.Remove(nationID);
				return true;
			}
			return false;
		}
		
		
		/// <summary>
		/// Safe against duplicates: an existing id returns the stored nation untouched instead of
		/// adding a second one.
		/// </summary>
		public Nation AddNewNation(long nationID)
		{
			// 이미 추가된 Nation 이라면 이 함수 호출하지 말것~
			if(m_NationDataList.ContainsKey(nationID))
				return GetNation(nationID);			
			
			Nation newNation = new Nation();
			newNation.NationID = nationID;
			m_NationDataList.Add(nationID, newNation);
			
			return newNation;
		}		
		/// <summary>
		/// False when the nation or troop position is missing, and when the clear type is anything
		/// other than 1.
		/// </summary>
		public bool IsClearTroopsPos(long nationID, long TroopsID)
		{
			TroopsPos troopsPos = GetTroopsPos(nationID, TroopsID);
			if(troopsPos != null)
			{
				if(troopsPos.GetVarValue((long)VarName.DR_TroopsPos_ClearType) == 1)
					return true;
			}
			return false;
		}
		
		public TroopsPos GetTroopsPos(long nationID, long troopsID)
		{
			Nation nation = GetNation(nationID);
			if(nation != null)
			{
				return nation.GetTroopsPos(troopsID);
			}
			return null;
		}
		
		
		/// <summary>
		/// Searches nations in dictionary order and returns the first one that has this commander.
		/// </summary>
		public Nation GetNationOfCommander(long commanderID)
		{			
			IDictionaryEnumerator enumerator = m_NationDataList.GetEnumerator();
			while(enumerator.MoveNext())
			{
				Nation nation = (Nation)enumerator.Value;
				Commander commander = nation.GetCommander(commanderID);
				if(commander != null)
				{
					return nation;
				}
			}
			
			return null;
		}
				
		/// <summary>
		/// Only the own nation is searched.
		/// </summary>
		public bool IsHavingQuestIng(long QuestID)
		{	
			if( GetMyNation().GetQuestIng(QuestID) != null )	
				return true;
			
			return false;
		}
		
		public bool IsHavingQuestCom(long QuestID)
		{	
			if( GetMyNation().GetQuestCom(QuestID) != null )	
				return true;
			
			return false;
		}
		
		/// <summary>
		/// True once the quest has been completed at least its QUEST_FIN_COUNT times (treated as at
		/// least 1). Otherwise purchasableCount becomes remaining/total, e.g. a count of 3 with 1
		/// completion gives "(2/3)".
		/// </summary>
		public bool Is_QuestCom_OnceItem(long QuestID, out string purchasableCount)
		{
			purchasableCount = string.Empty;
			
			// Math.Max makes the limit at least 1, so a table value of 0 still allows one
			// completion.
			long val = Math.Max(CSVDataParser.Instance.GetCSVIntData( "Quest", "QUEST_FIN_COUNT", QuestID ), 1);			
			long finCount = 0;
			
			QuestCom quest = GetMyNation().GetQuestCom(QuestID);
			if( quest != null)
			{
				finCount = quest.GetVarValue( (long)VarName.DR_UserQuestCom_Count );
				if(finCount >= val)
					return true;
			}
			
			if( val > 0)
			{
				// Since the limit is at least 1, the count text is filled on every false return.
				purchasableCount = "(" + (val-finCount).ToString() + "/" + val.ToString() + ")";
			}
			return false;
		}
				
		/// <summary>
		/// Searches only items held directly by each nation; Find_Item_All also looks at items held
		/// by commanders.
		/// </summary>
		public ItemComponent GetItem( long ItemEID )
		{			
			IDictionaryEnumerator enumerator = m_NationDataList.GetEnumerator();
			while(enumerator.MoveNext())
			{
				ItemComponent tempItem = ((Nation)enumerator.Value).GetItemByEID(ItemEID);
				if(tempItem != null)
					return tempItem;
			}
			return null;			
		}
		
		public ItemComponent Find_Item_All( long ItemEID )
		{			
			IDictionaryEnumerator enumerator = m_NationDataList.GetEnumerator();
			while(enumerator.MoveNext())
			{
				// For each nation the nation's own items are tried before its commanders' items.
				Nation tempNation = (Nation)enumerator.Value;
				ItemComponent tempItem = tempNation.GetItemByEID(ItemEID);
				if(tempItem == null)
					tempItem = tempNation.GetItemInCMDByEID(ItemEID);
				
				if(tempItem != null)
					return tempItem;
			}
			return null;			
		}
		
		/// <summary>
		/// Looks up by item id and index in the own nation only; returns null when not found.
		/// </summary>
		public ItemComponent GetItem( long ItemID, long ItemIndex )
		{
			ItemComponent item = GetMyNation().GetItem(ItemID, ItemIndex);
			if(item != null)
				return item;
			
			return null;			
		}				
		
		/// <summary>
		/// Returns the first match across all nations; which nation wins if two hold the same id
		/// depends on dictionary order.
		/// </summary>
		public Commander GetCommander(long commanderID)
		{		
			IDictionaryEnumerator enumerator = m_NationDataList.GetEnumerator();
			while(enumerator.MoveNext())
			{
				Commander commander = ((Nation)enumerator.Value).GetCommander(commanderID);
				if(commander != null)
				{
					return commander;
				}
			}
			return null;			
		}
		
		/// <summary>
		/// The GUI is told to drop the commander only after the nation actually removed it; a
		/// missing nation or commander returns false with no GUI call.
		/// </summary>
		public bool DeleteCommander(long NationID, long CommanderID)
		{
			Nation nation = GetNation(NationID);
			if(nation == null)
				return false;
			
			if(!nation.DeleteCommander(CommanderID))
				return false;
			
			if(CSUtils.IsDebug()) Debug.Log("세력 : " + NationID + " 에서 장수를 지웠음. " + CommanderID);
			
			MelbeTra.GUIManager.Instance.UpdateCommanderUI(NationID, CommanderID, CSPlayer.ListDataUpdateType.DELETE);
			return true;
		}		
		
		/// <summary>
		/// Returns the 9 main slot commander ids (slots 0-8) of the formation whose id is stored in
		/// the player variable numbered by formationType; an unknown formation gives an empty list.
		/// </summary>
		public List<long> GetFormationCMDs(FormationType formationType)
		{
			List<long> result = new List<long>();
			const int cmdAllNum = 9;
			
			long formationID = GetPlayerData(0, (int)formationType);
			FormationPos Fpos = GetMyNation().GetFormationPosByUNIQ(formationID);
			
			if(Fpos!=null)
			{				
				long cmdID = 0;
				for(int i = 0 ; i < cmdAllNum ; i++)
				{
					cmdID = Fpos.GetVarValue((long)CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
					// Negative slot values are reported as 0, so 0 means an empty slot in the
					// result.
					if(cmdID < 0)
						cmdID = 0;
					result.Add(cmdID);
				}				
			}
			
			return result;			
		}
		
		/// <summary>
		/// Same as GetFormationCMDs but for the 6 support slots, which are slot indexes 9 to 14.
		/// </summary>
		public List<long> GetFormationCMD_Support(FormationType formationType)
		{
			List<long> result = new List<long>();
			const int cmdAllNum = 6;
			
			long formationID = GetPlayerData(0, (int)formationType);
			FormationPos Fpos = GetMyNation().GetFormationPosByUNIQ(formationID);
			
			if(Fpos!=null)
			{				
				long cmdID = 0;
				for(int i = 0 ; i < cmdAllNum ; i++)
				{
					cmdID = Fpos.GetVarValue( (long)CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i+9) );
					if(cmdID < 0)
						cmdID = 0;
					result.Add(cmdID);
				}				
			}
			
			return result;			
		}
		
		/// <summary>
		/// Sums the FORC, MELE_ATK and TACT values of the commanders in the 9 main slots into
		/// force, Patk and Tatk; empty slots and unknown commanders add nothing. A negative id or
		/// an unknown formation returns false with all three outputs 0.
		/// </summary>
		public bool GetFormationCMDInfo(long FormationID, out long force, out long Patk, out long Tatk)
		{
			force = 0;
			Patk = 0;
			Tatk = 0;
			
			if(FormationID<0)
				return false;
			
			const int cmdAllNum = 9;						
			FormationPos Fpos = GetMyNation().GetFormationPosByUNIQ(FormationID);
			
			if(Fpos!=null)
			{				
				long cmdID = 0;
				for(int i = 0 ; i < cmdAllNum ; i++)
				{
					cmdID = Fpos.GetVarValue((long)CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
					if(cmdID > 0)
					{
						Commander cmd = GetCommander(cmdID);
						if(cmd != null)
						{
							long attack;
							long safe;
							long cmdTactics;
							
							cmd.GetData( (long)VarName.DR_Commander_FORC, out safe);
							cmd.GetData( (long)VarName.DR_Commander_MELE_ATK, out attack);
							cmd.GetData( (long)VarName.DR_Commander_TACT, out cmdTactics);
							
							force += safe;							
							Patk += attack;
							Tatk += cmdTactics;
						}
					}
				}
				return true;
			}
			return false;		
		}
		
		/// <summary>
		/// Same sums as GetFormationCMDInfo, but over all 15 slots (main and support) of the
		/// current default formation; returns false if the own nation or that formation is missing.
		/// </summary>
		public bool GetDefaultFormationCMDInfo(out long force, out long Patk, out long Tatk)
		{
			force = 0;
			Patk = 0;
			Tatk = 0;
			
			Nation tempNation = GetMyNation();
			if(tempNation == null)
			{
				if(CSUtils.IsDebug()) Debug.Log("GetMyNation is null ");
				return false;
			}
			
			const int cmdAllNum = 15;						
			long formationID = GetPlayerData(0, (int)VarName.DR_Player_CurrentTacticsDefault);
			FormationPos Fpos = tempNation.GetFormationPosByUNIQ(formationID);
			
			if(Fpos!=null)
			{				
				long cmdID = 0;
				for(int i = 0 ; i < cmdAllNum ; i++)
				{
					cmdID = Fpos.GetVarValue((long)CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));
					if(cmdID > 0)
					{
						Commander cmd = GetCommander(cmdID);
						if(cmd != null)
						{
							long attack;
							long safe;
							long cmdTactics;
							
							cmd.GetData( (long)VarName.DR_Commander_FORC, out safe);
							
							cmd.GetData( (long)VarName.DR_Commander_MELE_ATK, out attack);
							
							cmd.GetData( (long)VarName.DR_Commander_TACT, out cmdTactics);
							
							force += safe;							
							Patk += attack;
							Tatk += cmdTactics;
						}
					}
				}
			
				return true;
			}
			return false;
		}

		/// <summary>
		/// Item values need both the item id (keyvalue) and its index; any miss returns
		/// GlobalVar.NonSelectedValue, not ErrorValue.
		/// </summary>
		public long GetPlayerItemData(long keyvalue, long varName, long ItemIndex)
		{
			if(IsVarRange(PlayerDataRange.ItemDR, varName))
			{			
				ItemComponent item = GetItem(keyvalue, ItemIndex);
				if(item!=null)
				{
					long val;
					if(item.GetData( varName , out val))
						return val;
				}
			}
			
			return GlobalVar.NonSelectedValue;
		}
		
		/// <summary>
		/// True only when the commander is found in the nation stored under key 1.
		/// </summary>
		public bool IsMyNationCommander(long commanderID)
		{
			long nationID = GetNationIDByCommander(commanderID);
			
			if(nationID == -1)
				return false;
			
			if(nationID == GetMyNationID())
				return true;
			
			return false;
		}
		
		/// <summary>
		/// Returns the dictionary key of the first nation holding the commander, or
		/// GlobalVar.NonSelectedValue when none does.
		/// </summary>
		public long GetNationIDByCommander(long commanderID)
		{
			IDictionaryEnumerator enumerator = m_NationDataList.GetEnumerator();
			while(enumerator.MoveNext())
			{
				Commander commander = ((Nation)enumerator.Value).GetCommander(commanderID);
				if(commander != null)
				{
					return (long)enumerator.Key;
				}
			}
			return GlobalVar.NonSelectedValue;
		}
		
		/// <summary>
		/// True as soon as any of the 12 main positions marked in this ValidPosition row
		/// (VP_MAIN_POSn above 0) holds a commander in the current default formation; false if the
		/// formation is missing or no marked position is filled.
		/// </summary>
		public bool IsValidPositionOfScenario(long tpos_validpositon)
		{
			long formationID = GetPlayerData(0, (int)VarName.DR_Player_CurrentTacticsDefault);
			FormationPos Fpos = GetMyNation().GetFormationPosByUNIQ(formationID);
			
			if(Fpos!=null)
			{				
				long cmdID = 0;
				for(int i = 0 ; i < 12 ; i++)
				{
					long charID = CSVDataParser.Instance.GetCSVIntData( "ValidPosition", "VP_MAIN_POS" + (i+1), tpos_validpositon);          // VP_MAIN_POS index는 1부터 시작
					
					if(charID>0)
					{
						cmdID = Fpos.GetVarValue((long)CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i)); // charPos는 index가 0부터 시작
						if(cmdID>0)
							return true;
					}
				}
			}
			
			return false;
		}
		
		/// <summary>
		/// True when any commander in the first 12 slots of the default formation has a set skill
		/// of the GlobalVar.CONST_SKILLID_AGITBUFF family whose expiry is still later than the
		/// synced server time.
		/// </summary>
		public bool IsHaving_SkillBoox_TimeShrink_Agit()
		{
			long formationID = GetPlayerData(0, (int)VarName.DR_Player_CurrentTacticsDefault);
			FormationPos Fpos = GetMyNation().GetFormationPosByUNIQ(formationID);			
			if(Fpos!=null)
			{				
				int charPos = 0;
				for(int i = 1 ; i <= 12 ; i++)
				{
					long cmdID = Fpos.GetVarValue((long)CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(charPos));
					Commander cmd = GetCommander(cmdID);
					
					if(cmd!=null)
					{						
						long skillID;
						cmd.GetData( (long)VarName.DR_Commander_PartSkill_for_Set_ID, out skillID);
						
						if(skillID>0)
						{
							// Dividing by 10 drops the level digit, so every level of the same
							// skill matches; e.g. 5012 and 5013 both give 501.
							if(skillID/10 == GlobalVar.CONST_SKILLID_AGITBUFF)
							{								
								long skillTime;								
								cmd.GetData( (long)VarName.DR_Commander_PartSkill_for_Set_ExpD, out skillTime);
								DateTime expDay = CSUtils.GetConvertedDateTimeFromLong(skillTime);
								
								// An expiry equal to the current time counts as expired; only a
								// strictly positive remaining span returns true.
								if((expDay - CSPlayer.Instance.GetCurSyncTime()).CompareTo(TimeSpan.Zero) > 0)
								{									
									return true;
								}
							}
						}
					}
					
					charPos++;
				}
			}
			
			return false;
		}
	}
	
}
