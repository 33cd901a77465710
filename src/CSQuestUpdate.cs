/*
 * Drives quest availability for the local player. It scans the Quest CSV table, sends accept
 * requests for type-1 quests whose start conditions hold, and keeps type-2 quests as candidates.
 * After Init, a coroutine re-checks those candidates every frequency seconds while on the map and
 * moves the qualifying ones into a ready list. It then draws quest marks over buildings or troop
 * positions for them. Conditions are table-driven: a quest row's sort code picks a checker from
 * one of two dictionaries, and the row's type and value columns become that checker's two
 * arguments.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSQuestUpdate : MonoBehaviour
{
	/// <summary>
	/// Signature shared by every condition checker. The first argument comes from a quest's TYPE
	/// column and the second from its VALUE column.
	/// </summary>
	private delegate bool StartCondFns(long ReqType1,long ReqValue1);
	private delegate bool FinishCondFns(long QuestID);

	private static CSQuestUpdate _instance = null;
	/// <summary>
	/// Lazily resolves the singleton. It reuses any CSQuestUpdate already in the scene, otherwise
	/// it creates a new GameObject hosting one, so the getter never returns null.
	/// </summary>
	public static CSQuestUpdate Instance
	{
		get 
		{
			if (_instance == null) 
			{
				_instance = GameObject.FindObjectOfType(typeof(CSQuestUpdate)) as CSQuestUpdate;
				if (_instance == null) _instance = new GameObject("CSQuestUpdate").AddComponent<CSQuestUpdate>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Read on every loop pass, so a change at runtime takes effect after the current wait ends.
	/// </summary>
	public float frequency = 1.0f;  // 퀘스트 이벤트 체크 주기
	
	// 경우에 따른 퀘스트 리스트
	List<long> m_ReadyAcceptQuestList = new List<long>();
	/// <summary>
	/// Quests that already had an accept request sent. UpdateQuestList skips them so a rebuild does
	/// not request them again, and only InitQuestLists empties this list.
	/// </summary>
	List<long> m_RequestedAcceptQuestList = new List<long>();

	List<long> m_QuestList = new List<long>();      // 등록 가능한 퀘스트

	/// <summary>
	/// Keeps the ready list free of duplicates, so calling this every tick for the same quest adds
	/// it only once.
	/// </summary>
	void AddReadyAcceptQuest(long QuestID)
	{
		if(!m_ReadyAcceptQuestList.Contains(QuestID)) 
		{
			m_ReadyAcceptQuestList.Add(QuestID);
		}
	}

	void DeleteReadyAcceptQuest(long QuestID)
	{
		if (m_ReadyAcceptQuestList.Contains (QuestID)) 
		{
			m_ReadyAcceptQuestList.Remove (QuestID);
		}
	}

	public void ClearReadyAcceptQuest()
	{
		m_ReadyAcceptQuestList.Clear();
	}

	bool IsHavingAcceptQuest(long QuestID)
	{
		if (m_ReadyAcceptQuestList.Contains(QuestID))
		{
			return true;
		}
		return false;
	}
	
	// 시작 조건 함수 맵.
	Dictionary<long, StartCondFns> S_FNHandlers = new Dictionary<long, StartCondFns>();

	// 진행 조건 함수 맵.
	Dictionary<long, StartCondFns> F_FNHandlers = new Dictionary<long, StartCondFns>();

	/// <summary>
	/// The condition maps are filled before the quest list is built, so this first pass already
	/// requests the quests whose start conditions hold.
	/// </summary>
	public void Init()
	{
		// 퀘스트 목록 초기화
		InitQuestLists();

		// 퀘스트 조건 함수 초기화
		InitStartCondFns();

		// 완료 조건 함수 초기화
		InitFinishCondFns();

		// 퀘스트 목록 갱신
		UpdateQuestList();

		// 조건 갱신 코루틴 시작
		StartCoroutine( CheckQuest() );

		// Players below level 21 get the mission-state GUI update called with true.
		if (CSUsersInfo.Instance.GetPlayerLevel(0) < 21)
		{
            MelbeTra.GUIManager.Instance.Update_5133_GRP_MissionState(true);
		}
	}

	public void InitQuestLists()
	{
		m_ReadyAcceptQuestList.Clear();
		m_QuestList.Clear();
		m_RequestedAcceptQuestList.Clear();
	}

	// 진행과 완료가 가능한 시나리오 퀘스트 조건 검사
	IEnumerator CheckQuest()
	{
		// Runs for the component's lifetime. A pass does its work only on the map scene, with auto
		// battle off and no event scene playing, and the wait at the end happens either way.
		while(true)
		{
			if( CSPlayer.Instance.IsTitleScene == SceneName.SCN_Map )
			{
				if(!CSPlayer.Instance.IsAutoBatting() && CSPlayer.Instance.GetCurSpecialState() != LanvoTra.SPECIALSTATE.EVENT_SCENE )  				
				{
					// 시작가능 퀘스트 갱신
					CheckQuestStartCondi(CSPlayer.Instance.GetAID());

					// Completion checks and tutorial highlighting run only in the default or
					// tutorial state. In dungeon play only the dungeon HUD hints run, and quest
					// marks are refreshed in every case that reaches here.
					if( CSPlayer.Instance.GetCurSpecialState() == LanvoTra.SPECIALSTATE.DEFAULT || CSPlayer.Instance.GetCurSpecialState() == LanvoTra.SPECIALSTATE.TUTORIAL )
					{
						long playerLevel = CSUsersInfo.Instance.GetPlayerLevel(0);
						// Tutorial highlighting stops once the player is above level 35.
						if (playerLevel <= 35) 
                        {
							CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().CheckTutorialQuestGUIHighLight();
						}

						CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().CheckQuestCompleteCondi();
					}
					else if( CSPlayer.Instance.GetCurSpecialState() == LanvoTra.SPECIALSTATE.DUNGEON_PLAY) 
					{
						// Dungeon HUD hints apply only while quest 161 is in progress.
						if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(161)) 
						{
							// 던전 튜토리얼: 첫전투 -> 적 지역으로 맵이동 -> 적정보창에 버튼 강조표시  (전군에게도 출격명령을 내리세요.)
							CheckHUDInDungeon();
						}
					}					

					ShowQuestDialog();
				}
			}

			yield return new WaitForSeconds( frequency );
		}
	}

	void CheckHUDInDungeon()
	{
		// Only normal dungeons get hints. An open combat result window clears both highlights.
		// Otherwise, if a nearest enemy troop exists, the attack button is highlighted when the
		// enemy-info window is open, and the search button when it is not. With no nearby enemy,
		// nothing changes.
		LanvoTra.DUNGEON_TYPE dtype = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonType();
		if( dtype == LanvoTra.DUNGEON_TYPE.DT_NORMAL )
		{
			if(CSUtils.IsDebug())  Debug.Log("CheckHUDInDungeon ");
			string szGuiNearEnemy = UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5539_WIN_SearchNearEnemy");

			// "정밀탐색" 창
			string szGuiEnemyInfo = UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5538_WIN_DunEnemyInfo");

			string szGuiCombiResult = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5528_WIN_CombiResult");
			
			GameObject gao = MelbeTra.GUIManager.Instance.FindGUIObject(szGuiCombiResult);
			if( gao != null)		// 전투결과창 이면
			{
				MelbeTra.GUIManager.Instance.DeHighLightControl<BitButton>(szGuiNearEnemy, "5539_BTN_SerchNearEnemy");   // 5539_BTN_SerchNearEnemy
				MelbeTra.GUIManager.Instance.DeHighLightControl<BitButton>(szGuiEnemyInfo, "5538_BTN_Attack");   // 5538_BTN_Attack
				return;
			}
			LanvoTra.PlayerData.DunTroopsObject info = LanvoTra.PlayerData.DungeonManager.Instance.GetNearestDunTroopsObject( CSPlayer.Instance.GetAID(), 0);
			if( info != null )		// 근처적 존재 할 때 
			{
				GameObject gao1 = MelbeTra.GUIManager.Instance.FindGUIObject(szGuiEnemyInfo);
				if( gao1 != null )		// 정밀 탐색 창  존재 
				{
					MelbeTra.GUIManager.Instance.DeHighLightControl<BitButton>(szGuiNearEnemy, "5539_BTN_SerchNearEnemy");   // 5539_BTN_SerchNearEnemy 
					MelbeTra.GUIManager.Instance.HighLightControl<BitButton>(szGuiEnemyInfo, "5538_BTN_Attack",GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);   // 5538_BTN_Attack 
				}
				else
				{
					MelbeTra.GUIManager.Instance.HighLightControl<BitButton>(szGuiNearEnemy, "5539_BTN_SerchNearEnemy", GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);   // 5539_BTN_SerchNearEnemy
				}
			}
		}
		
	}

	// 퀘스트 마크 표시
	void ShowQuestDialog()
	{
		// Marks are drawn only after all resource data has downloaded and the GUI accepts sprite
		// arrows.
		if (!ResourceMgr.Instance.IsAllDataDownLoaded ())
			return;

		if(!MelbeTra.GUIManager.Instance.IsPossibleAttatchSpriteArrow())
			return;

		// 진행과 완료가 가능한 시나리오 퀘스트에 마크 표시
		for(int i=0, max=m_ReadyAcceptQuestList.Count; i<max; ++i)
		{
			// Each ready quest's client sort decides where its mark goes. Sort 1001 places it over
			// a building from BldBase in own-city view, and sort 1002 over a troop position in
			// scenario view. QUEST_CLIENT_TYPE is the row key into that table.
			long QuestID = m_ReadyAcceptQuestList[i];
			
			long questSort = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_CLIENT_SORT", QuestID);
			long questTable = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_CLIENT_TYPE", QuestID);

			if(CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
			{
				// 내정퀘 일경우
				if( questSort == 1001 )
				{
					long posX = CSVDataParser.Instance.GetCSVIntData("BldBase", "BLD_BASE_XPOS", questTable);
					long posY = CSVDataParser.Instance.GetCSVIntData("BldBase", "BLD_BASE_YPOS", questTable);
					
					// The main building uses offset (+46, -84) and other buildings use (-73,
					// -150). For example, a building at (500, 400) gets its mark at
					// GetXLength(427), GetYLength(250).
					if(questTable == GlobalVar.MainBuildingID)
					{
						MelbeTra.GUIManager.Instance.AddQuestDialog(QuestID, questTable
							                                                 , (long)MainScreenController.GetXLength( posX + 46f), (long)MainScreenController.GetYLength( posY - 84f), true);
					}
					else if (QuestID == 23 || QuestID == 162)		// 내정 튜토리얼에서 마을 전용 퀘스트 표시될 때 영지관을 지음 후 할 수 있는 퀘스트 -> 특정 타이밍에 우하단 영지표시
					{
						// Quests 23 and 162 get a mark only while quest 10301 is in progress.
						if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(10301))			// 특정 시나리오 보고 있고 내정이라면
						{
							MelbeTra.GUIManager.Instance.AddQuestDialog(QuestID, questTable
							                                                     , (long)MainScreenController.GetXLength( posX - 73f), (long)MainScreenController.GetYLength( posY - 150f), true);
						}
					}
					else
					{
						MelbeTra.GUIManager.Instance.AddQuestDialog(QuestID, questTable
				                                                             , (long)MainScreenController.GetXLength( posX - 73f), (long)MainScreenController.GetYLength( posY - 150f), true);
					}					
				}
			}
			else if( CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Scenario && questSort == 1002  )
			{
				long tposX = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POS_X", questTable);
				long tposY = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_POS_Y", questTable);
				// Scenario marks are raised by the sprite margin before the (-25, -75) offset is
				// applied. They are shown only for troop positions whose nation matches player
				// data field 21044.
				tposY -= (int)GlobalVar.CONST_SECNARIO_SPRITE_MARGIN;
				long nat = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", questTable);				
				long myNat = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);
				if( nat == myNat )
				{
					MelbeTra.GUIManager.Instance.AddQuestDialog(QuestID, questTable                                                    
					                                                    , (long)MainScreenController.GetXLength( tposX - 25f), (long)MainScreenController.GetYLength( tposY - 75f), false);
				}			
			}
		}
	}
	
	// 퀘스트 조건 확인하여 가능한 퀘스트 갱신
	public void UpdateQuestList()
	{
		// Rebuilds the type-2 candidate list from scratch on each call. The ready list is left
		// untouched.
		m_QuestList.Clear();
		
		// 사용자의 군주레벨
		long myMasterLV = CSUsersInfo.Instance.GetPlayerLevel(CSPlayer.Instance.GetAID());
		
		LanvoTra.CSVStream csv_quest = CSVDataParser.Instance.GetCSVTable("Quest");
		List<string> keys = csv_quest.GetKeyList();
		for(int i=0, max=keys.Count; i<max; ++i)
		{
			string key = keys[i];
			
			// 퀘스트 ID
			long CLIENT_ID = LanvoTra.CSVStream.GetInt(key);
			
			//전체 퀘스트 중 자신의 군주레벨에 맞는 퀘스트만 체크
			long reqLevel = csv_quest.GetIntData(key, "QUEST_REQ_LV");
			// Level window example: with a lord level of 10, rows with QUEST_REQ_LV 0 through 25
			// are considered. Negative levels are skipped.
			if(reqLevel > myMasterLV + 15 || reqLevel < 0)		// 퀘스트 레벨 
				continue;			
			
			//이미 진행중인 퀘스트는 패스
			if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(CLIENT_ID))
				continue;
			
			//이미 완료중인 퀘스트는 패스
			if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestCom(CLIENT_ID))
				continue;

			// 노드 퀘스트 제외시킴
			if(CLIENT_ID == 184 || CLIENT_ID == 185)
				continue;

			if(m_RequestedAcceptQuestList.Contains(CLIENT_ID))
				continue;
			
			// 퀘스트 타입 : ALWAY, Event
			long QUEST_TYPE = csv_quest.GetIntData(key, "QUEST_TYPE");
			
			// Type 1 quests are requested from the server as soon as their start conditions hold,
			// and are remembered so later rebuilds skip them. Type 2 quests only become candidates
			// for CheckQuestStartCondi. Other types are ignored.
			if(QUEST_TYPE == 1)
			{
				// 퀘스트 조건 확인 함수
				if(IsQuestStartCondi(CLIENT_ID))
				{
					// 시나리오 퀘스트 수락
					CSGameConnector.Instance.ReqAcceptQuest(CLIENT_ID);
					m_RequestedAcceptQuestList.Add(CLIENT_ID);
				}
			}
			else if(QUEST_TYPE == 2)
			{
				m_QuestList.Add(CLIENT_ID);
			}
		}

		keys = null;
		csv_quest = null;
	}

	public bool IsQuestStartCondi(long QuestID)
	{
		long ReqType1 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_REQ_SORT1", QuestID); //QUEST_REQ_SORT1
		bool isCondi1 = false;
		// A sort of zero or less means there is no first condition, so it counts as met. A
		// positive sort with no registered checker counts as unmet. Both conditions must hold: for
		// example, sort1 1001 passing and sort2 0 gives true.
		if(ReqType1 > 0)
		{
			if(S_FNHandlers.ContainsKey(ReqType1))
			{
				long ReqTypeValue1 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_REQ_TYPE1", QuestID); //QUEST_REQ_TYPE1
				long ReqValue1 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_REQ_VALUE1", QuestID); //QUEST_REQ_VALUE1
				if(S_FNHandlers[ReqType1](ReqTypeValue1, ReqValue1) == true)
				{
					isCondi1 = true;
				}
				else
				{
					isCondi1 = false;
				}
			}
		}
		else
		{
			isCondi1 = true;
		}

		long ReqType2 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_REQ_SORT2", QuestID);
		bool isCondi2 = false;
		if(ReqType2 > 0)
		{
			if(S_FNHandlers.ContainsKey(ReqType2))
			{
				long ReqTypeValue2 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_REQ_TYPE2", QuestID); //QUEST_REQ_TYPE2
				long ReqValue2 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_REQ_VALUE2", QuestID); //QUEST_REQ_VALUE2
				if(S_FNHandlers[ReqType2](ReqTypeValue2, ReqValue2) == true)
				{
					isCondi2 = true;
				}
				else
				{
					isCondi2 = false;
				}
			}
		}
		else
		{
			isCondi2 = true;
		}
		
		if(isCondi1 && isCondi2)
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Checks every candidate from UpdateQuestList and adds the passing ones to the ready list.
	/// Nothing here removes a quest whose conditions stop holding later.
	/// </summary>
	public void CheckQuestStartCondi(long AID)
	{
		// 퀘스트별 조건 검사
		for(int i=0, max=m_QuestList.Count; i<max; ++i)
		{
			long QuestID = m_QuestList[i];
			if(IsQuestStartCondi(QuestID))
			{
				AddReadyAcceptQuest(QuestID);
			}
		}
	}

	/// <summary>
	/// Unlike the start check, the first completion condition is mandatory: a non-positive or
	/// unregistered QUEST_COM_SORT1 returns false. A non-positive QUEST_COM_SORT2 leaves the result
	/// at condition 1, but a positive one needs a registered, passing checker. For example, sort1
	/// 1005 with the item held and sort2 1002 with troop state not 1 returns false.
	/// </summary>
	public bool CheckQuestCompleteCondi(long AID, long QuestID)
	{
		long questSort1 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COM_SORT1", QuestID);
		bool isCondi1 = false;
		if(questSort1 > 0 && F_FNHandlers.ContainsKey(questSort1))
		{
			long ReqType1 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COM_TYPE1", QuestID);
			long ReqValue1 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COM_VALUE1", QuestID);
			if(F_FNHandlers[questSort1](ReqType1, ReqValue1))
			{
				isCondi1 = true;
			}
		}
		
		if(!isCondi1)
		{
			return false;
		}

		// 조건 2액션 체크
		long questSort2 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COM_SORT2", QuestID);
		if(questSort2 > 0)
		{
			if(F_FNHandlers.ContainsKey(questSort2))
			{
				long ReqType2 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COM_TYPE2", QuestID);
				long ReqValue2 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_COM_VALUE2", QuestID);
				if(F_FNHandlers[questSort2](ReqType2, ReqValue2))
				{
					return true;
				}
			}

			isCondi1 = false;
		}

		return isCondi1;
	}

	void InitStartCondFns()
	{
		// Dictionary.Add throws on a duplicate key, so Init can run only once per instance. Start
		// sorts map to checkers as follows: 1001 building level, 1002 troop state, 1003 quest
		// record.
		S_FNHandlers.Add(1001, CheckBuilding);
		S_FNHandlers.Add(1002, CheckTroop);
		S_FNHandlers.Add(1003, CheckQuestCom);
	}
	
	void InitFinishCondFns()
	{
		// Completion sorts reuse the building and troop checkers, and add 1005 for the item lookup
		// in place of 1003.
		F_FNHandlers.Add(1001, CheckBuilding);
		F_FNHandlers.Add(1002, CheckTroop);		
		F_FNHandlers.Add(1005, CheckItem);	
	}
	
	bool CheckBuilding(long ReqType1, long ReqValue1)
	{
		// Passes when the building identified by ReqType1 is at level ReqValue1 or higher; for
		// example, level 3 against 2 passes.
		long bldLevel = CSPlayer.Instance.GetBuildingLV(ReqType1);
		
		if(bldLevel >= ReqValue1)
		{
			return true;
		}
		
		return false;
	}

	bool CheckTroop(long ReqType1, long ReqValue1)  
	{
		// Looks up the position's nation in TroopsPosition, then passes only if the player's troop
		// at that position has variable 22204 equal to 1. ReqValue1 is not read.
		long NAT = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", ReqType1);
		LanvoTra.PlayerData.TroopsPos troop1 = CSPlayer.Instance.GetPlayerInfo(0).GetTroopsPos(NAT, ReqType1);
		if(troop1 != null)
		{
			long troopState = troop1.GetVarValue(22204);
			if(troopState == 1)
			{
				return true;
			}
		}
		return false;
	}

	bool CheckScenario(long ReqType1, long ReqValue1)  
	{
		// Passes when ReqType1 equals player data field 21044. ReqValue1 is not read.
		long NAT = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21044);
		if(ReqType1 == NAT)
		{
			return true;
		}
		return false;
	}

	bool CheckQuestCom(long ReqType1, long ReqValue1)
	{
		// Passes when GetQuestCom returns a non-null record for quest ReqType1.
		LanvoTra.PlayerData.QuestCom quest = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetQuestCom(ReqType1);
		if(quest != null)
		{
			return true;
		}
		return false;
	}

	bool CheckItem(long ReqType1, long ReqValue1)
	{
		// Passes when GetFirstItem finds an item for ReqType1. ReqValue1 is not compared.
		LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetFirstItem(ReqType1);
		if(item != null)
		{
			return true;
		}
		return false;
	}

	bool CheckEmigration(long ReqType1, long ReqValue1)
	{
		long myTown = 0;
		CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData(21008, out myTown);
		// Passes when ReqType1 equals the value read from normal data field 21008.
		if(ReqType1 == myTown)
		{
			return true;
		}

		return false;
	}

	bool CheckHistory(long ReqType1, long ReqValue1)
	{
		// Passes when player data field 21024 is at least ReqValue1. ReqType1 is not read.
		long myHistory = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21024);
		if(myHistory >= ReqValue1)
		{
			return true;
		}
		
		return false;
	}

	bool CheckMilitaryOrder(long ReqType1, long ReqValue1)
	{
		return false;
	}
}
