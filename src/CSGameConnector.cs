/*
 * Keeps the client's connection to the game and chat servers on top of DralaTec.CSConnector2,
 * working in both directions. Incoming updates reach the overridden OnData, OnCatagorieData,
 * OnCommand and the string, binary and serialized handlers. OnCatagorieData removes two header
 * pairs from each list and routes the remaining pairs to the dungeon, guild, nation, battle, mail,
 * trade and world stores, then refreshes GUIManager. Outgoing requests use one of four shapes:
 * SendVarOne parameters followed by a single SendCommandOne, a VariableStringPacket_Parameter with
 * a string, a hand-packed binary buffer, or a COutputBuffer serial packet. m_disableAlert is set
 * by Disconnect and cleared by Init, and it decides whether a dropped connection is handled at
 * all.
 */
using System;
using System.Collections.Generic;
using LanvoTra;
using UnityEngine;
using LanvoTra.PlayerData;
using MelbeTra;

/// <summary>
/// The overridden callbacks feed server data into the client managers. Most public Request and Send
/// methods write their PV_PARAMETER values first and send the command last, passing the local AID
/// as the owner.
/// </summary>
public class CSGameConnector : DralaTec.CSConnector2
{
	//static은 Client의 경우만 필요하며 GameServer에선 사용하지 않는다.
	public static CSGameConnector Instance
	{
		get
		{
			// The first access creates the connector and later accesses return that same object.
			// Init is not called here, so m_disableAlert stays at its default of false until Init
			// or Disconnect sets it.
			if(instance == null)
			{
				instance = new CSGameConnector();
			}
			return instance;
		}
	}


	//--------------------------------------
	//싱글톤 패턴
	private static CSGameConnector instance;

	/// <summary>
	/// When this is true, OnDisconnected returns before any reconnect attempt or popup. Disconnect
	/// sets it, Init clears it, and the DisableAlert property lets other code set it directly.
	/// </summary>
	private bool m_disableAlert;

	//--------------------------------------
	public override void Init()				// 부모의 Init 를 Overriding 하였음.
	{
		base.Init();
		// Clearing the flag lets a fresh connection report unexpected drops again after an earlier
		// Disconnect had silenced them.
		m_disableAlert = false;	// 2014.06.24 게임 서버와 연결이 끊긴 후 로그인 서버로 접속시 팝업메시지가 출력되는 문제
	}

	//-------------------------- Public property
	public bool DisableAlert
	{
		get
		{
			return m_disableAlert;
		}
		set
		{
			m_disableAlert = value;
		}
	}

	//------------------- Protected Interface
	protected override string GetName()		// 부모의  GetName 를 Overriding 하였음.
	{
		return "CSGameConnector";		// Inspecor 에 잠깐 출력될 이름.
	}

	public override void Disconnect()
	{
		// The flag is raised before base.Disconnect. If the base class reports the closed socket
		// through OnDisconnected, a close the client asked for then shows no message and starts no
		// reconnect.
		m_disableAlert = true;
		base.Disconnect();
	}
	
	/// <summary>
	/// This override is invoked through the base connector when the link drops. The debug "before"
	/// log always prints, but the "after" log prints only when the drop is handled.
	/// </summary>
	public override void OnDisconnected()					// 부모의 OnDisconnected 를 Overriding 하였음.
	{
		
		if(CSUtils.IsDebug())
		{
			Debug.Log ("OnDisconnected before");			
		}
		// Client-initiated disconnects end here. Only drops that happen while the flag is false
		// reach the server-change branch or the closed-server message.
		if(m_disableAlert == true)
		{
			return ;
		}
		if(CSUtils.IsDebug())
		{
			Debug.Log ("OnDisconnected after");			
		}

		// ReqChangeServerState marks a server move in progress. A drop during the move leads to a
		// connection to the target server instead of a failure message.
		if (GlobalConfig.Instance.ReqChangeServerState)		//서버이동중에 연결끊어졌으면 Reconnect 시도를 한다.
		{
			// The target server id is read here and captured by the delayed lambda below. The
			// scene switch and InitAllData run before the lambda fires.
			long TargetServerID = CSPlayer.Instance.GetTargetServerID();
			if(CSUtils.IsDebug())
			{
				Debug.Log ("ChangeServer ConnectGameServer "+ TargetServerID   );						  
			}

			// The player moves to the temporary scene and the loaded resources are re-initialised
			// before the new connection is attempted.
			CSPlayer.Instance.IsTitleScene = SceneName.SCN_Temp;
			CSSceneManager.Instance.LoadScene(SceneName.SCN_Temp.ToString());
			ResourceMgr.Instance.InitAllData();

			// The connection attempt runs 0.5 seconds later through LeanTween, after the scene
			// load request. If ConnectGameServer returns false, the check-server message is shown;
			// otherwise nothing is shown.
			LeanTween.delayedCall(0.5f, ()=>{
				if (!CSSecuritySocketPolicy.ConnectGameServer(TargetServerID))				// 연결실패
				{
					MsgSystem.Instance.OnMsg("SYS_ConnectFail_CheckUpServer");
				}
			});
		}
		else
		{
			// Any other unexpected drop only shows the closed-server message, and no reconnect is
			// attempted.
			MsgSystem.Instance.OnMsg("SYS_Connect_CloseServer");
		}

	}

	protected override void OnData(long Var, long Value)	// 부모의 OnData 를 Overriding 하였음.
	{
		// Single variable updates skip the category routing and go straight to the local player's
		// variables in GlobalVar.
		GlobalVar.Instance.UpdateMyVarOne(Var, Value);
	}

	/// <summary>
	/// OnCatagorieData calls this after removing the two header pairs, and dungeonID is that
	/// packet's OwnerID. The second header's Var picks dungeon-level data or team data, and any
	/// other Var is ignored.
	/// </summary>
	protected void OnDungeonDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond, long dungeonID)
	{
		if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_DNGVARSTARTID)			//던젼 정보.
		{
			// CurDunID is updated only for dungeon-level data, not when team data arrives.
			CSPlayer.Instance.CurDunID = dungeonID;
			bool IsNew;
			// GetNewDungeon hands back a dungeon for the id and sets IsNew when it made one, which
			// the debug log below reports.
			Dungeon TargetDungeon = DungeonManager.Instance.GetNewDungeon(dungeonID, out IsNew);
			if(TargetDungeon != null)
			{
				TargetDungeon.UpdateDataPair(DataList);				
				if(IsNew == true)
				{
				        if(CSUtils.IsDebug())
				        {
					Debug.Log("새로운 던젼정보 와서 던젼 만들었음. "+ dungeonID);					
				        }
				}
			}
		}
		else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_DNGTEAMVARSTARTID)	//던젼팀 정보.
		{
			bool IsNew;
			Dungeon TargetDungeon = DungeonManager.Instance.GetNewDungeon(dungeonID, out IsNew);
			if(TargetDungeon != null)
			{
				bool IsNew2;
				// The team key is the second header's Value, and the remaining pairs are applied
				// to that team.
				DunTeam TargetDungeonTeam =  TargetDungeon.GetNewDunTeam(CatagorieSecond.Value, out IsNew2);
				TargetDungeonTeam.UpdateDataPair(DataList);
			}
		}
	}

	/// <summary>
	/// Troop object data for a dungeon. The first header's Value is cast to DungeonTeamType to
	/// select the team, and the second header's Value keys the troop object. The team must already
	/// exist, so if the team data has not arrived yet the object is not created and the packet is
	/// dropped with a debug log.
	/// </summary>
	protected void OnDungeonTroopsObjectDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond, long dungeonID)
	{
		if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_TROOPSOBJECTVARSTARTID)	//'부대의 Duntroopsobject에 대한 정보.
		{
			bool IsNew;
			Dungeon TargetDungeon = DungeonManager.Instance.GetNewDungeon(dungeonID, out IsNew);
			if(TargetDungeon != null)
			{
				// GetDunTeam, unlike GetNewDunTeam, is only a lookup, which is why a null team is
				// possible here.
				DunTeam dungeonTeam = TargetDungeon.GetDunTeam((DungeonTeamType)CatagorieFirst.Value);
				if(dungeonTeam != null)
				{
					bool IsNew2;
					DunTroopsObject TargetDungeonTroop = dungeonTeam.GetNewDunTroopObject(CatagorieSecond.Value, out IsNew2);
					// A missing troop object stops handling with a log in every build, not just in
					// debug builds.
					if(TargetDungeonTroop == null)
					{
						Debug.Log("dunTroopsObject sprite 못찾음. " + CatagorieSecond.Value);
						return;
					}
					TargetDungeonTroop.UpdateDataPair(DataList);
					// The owner and shield checks run only when the object is first created. They
					// come after UpdateDataPair so that INT_OWNERAID and IsShield read the values
					// just applied.
					if(IsNew2 == true)
					{
						long Duntroopkey;
						TargetDungeonTroop.GetData((long)PLAYERVAR_TYPE.INT_OWNERAID,out Duntroopkey);
						// When the owning account equals the local AID, this object's key becomes
						// DungeonManager.PlayerTOID, which marks the player's own troop in the
						// dungeon.
						if(Duntroopkey == CSPlayer.Instance.GetAID())									// Mine
						{
							DungeonManager.Instance.PlayerTOID = CatagorieSecond.Value;
						}
						if(TargetDungeonTroop.IsShield() == true)
						{
							// A team holds one ShieldTroopObject, so a later new shield object in
							// the same team replaces the earlier one.
							dungeonTeam.ShieldTroopObject = TargetDungeonTroop;
							if(CSUtils.IsDebug())
							{
								Debug.Log("쉴드와서 세팅 했음. ");
							}
						}
					}
				}
				else
				{
					if(CSUtils.IsDebug())
					{
						Debug.Log("팀정보가 없는데 던젼 오브젝트 정보가 먼저 왔네???.  던젼 팀 아이디 : "+ CatagorieFirst.Value + " 오브젝트 아이디 : " + CatagorieSecond.Value);		
					}
				}
			}
			else
			{
				if(CSUtils.IsDebug())
				{
					Debug.Log("던젼 못찾음 했음. "+ dungeonID);					
				}
			}
		}
	}

	/// <summary>
	/// Guild data is keyed by the first header's Value. The second header's Var picks member,
	/// building, agit building or guild-level data, and any other Var only touches the guild
	/// lookup. A newly created sub-object first gets the header pair through UpdateVar, then the
	/// remaining pairs through UpdateDataPair.
	/// </summary>
	protected void OnGuildDataArrived(List<VarDataPair> DataList, VarDataPair CatagorieFirst, VarDataPair CatagorieSecond)
	{
		bool isNew;
		long key = CatagorieFirst.Value;
		var guild = GuildManager.Instance.GetNewGuild(key, out isNew);

		if(guild != null)
		{
			// Only a guild created by this packet receives the first header pair; an existing
			// guild is not stamped again.
			if(isNew)
			{
				bool bDummy;
				guild.UpdateVar(CatagorieFirst.Var, CatagorieFirst.Value, out bDummy);
			}

			//             길드멤버 데이터업데이트
			if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_GLD_MEMBER_STARTID)
			{
				bool isNew2;
				var guildMember = guild.GetNewGuildMember(CatagorieSecond.Value, out isNew2);
				if(guildMember != null)
				{
					if(isNew2)
					{
						bool bDummy;
						guildMember.UpdateVar(CatagorieSecond.Var, CatagorieSecond.Value, out bDummy);
					}

					guildMember.UpdateDataPair(DataList);

					// A new member triggers a full guild refresh in the GUI. A change to a known
					// member goes to the member dialog along with the changed pairs. The applicant
					// check runs in both cases.
					if (isNew2)
					{
						MelbeTra.GUIManager.Instance.UpdateOnReceiveGuild();
					}
					else
					{
						// 길드멤버다이얼로그 리프레시
						GUIManager.Instance.OnGuildMemberDataUpdated(key, CatagorieSecond.Value, DataList);
					}

					MelbeTra.GUIManager.Instance.CheckIsGuildApplicant();
				}
			}
			//             길드건물 데이터업데이트.
			else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_GLD_AGIT_BLDG_STARTID)
			{
				bool isNew2;
				var guildBuilding = guild.GetNewBuilding(CatagorieSecond.Value, out isNew2);
				if(guildBuilding != null)
				{
					if(isNew2)
					{
						bool bDummy;
						guildBuilding.UpdateVar(CatagorieSecond.Var, CatagorieSecond.Value, out bDummy);
					}

					guildBuilding.UpdateDataPair(DataList);

					// Only updates to buildings that already existed notify the GUI; a building
					// created by this packet stays silent.
					if(!isNew2)
					{
						GUIManager.Instance.OnGuildBuildingDataUpdated(key, CatagorieSecond.Value, DataList);
					}
				}
			}
			//             길드건물 데이터업데이트.
			else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_GLD_AGIT_STARTID)
			{
				bool isNew2;
				var guildAgitBldg = guild.GetNewAgitBldg(CatagorieSecond.Value, out isNew2);
				if(guildAgitBldg != null)
				{
					if(isNew2)
					{
						bool bDummy;
						guildAgitBldg.UpdateVar(CatagorieSecond.Var, CatagorieSecond.Value, out bDummy);
					}

					guildAgitBldg.UpdateDataPair(DataList);

					// The same rule applies to agit buildings: the GUI hears only about changes to
					// entries it already knew.
					if(!isNew2)
					{
						GUIManager.Instance.OnGuildAgitBldDataUpdated(key, CatagorieSecond.Value, DataList);
					}
				}
			}
			//             길드자체 데이터업데이트.
			else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_GUILDVARSTARTID)
			{
				// Guild-level pairs go to the guild itself. The GUI is notified only if the guild
				// existed before this packet; for a new guild, the header was already applied
				// above.
				guild.UpdateDataPair(DataList);

				if (!isNew)
				{
					GUIManager.Instance.OnGuildDataUpdated(key, DataList);
				}
			}
		}
	}

	/// <summary>
	/// Each list starts with two header pairs. The first holds the category in Var and its key in
	/// Value, and the second holds the sub-category and its key. Example:
	/// [(INT_DUNGEONVARSTARTID,5),(INT_DNGVARSTARTID,0),(v,10)] is reduced to [(v,10)] and handed
	/// to OnDungeonDataArrived, which uses OwnerID, not 5, as the dungeon id.
	/// </summary>
	protected override void OnCatagorieData(ref List<VarDataPair> DataList, long OwnerID)	// 부모의 OnCatagorieData 를 Overriding 하였음.
	{
		// With fewer than three entries there is no data pair after the headers, so the list is
		// ignored and left unchanged.
		if (DataList.Count < 3)
		{
			return;
		}
		
		VarDataPair CatagorieFirst = DataList[0];
		VarDataPair CatagorieSecond = DataList[1];

		// RemoveAt(0) runs twice because the second header has shifted to index 0 after the first
		// removal. The list is passed by ref, so the caller's list loses its headers too, and
		// every handler below sees only data pairs.
		DataList.RemoveAt(0);
		DataList.RemoveAt(0);
		
		if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_DUNGEONVARSTARTID)			//도젼에 대한 정
		{
			OnDungeonDataArrived(DataList,CatagorieFirst,CatagorieSecond, OwnerID);
		}
		else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_DNTOID)		//'부대의 Duntroopsobject에 대한 정보.
		{
			OnDungeonTroopsObjectDataArrived(DataList,CatagorieFirst,CatagorieSecond, OwnerID);		
		}
		else if (CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_GUILDVARSTARTID)
		{
			OnGuildDataArrived(DataList, CatagorieFirst, CatagorieSecond);
		}
		else
		{		
			// An OwnerID of 0 counts as the local player, as does the local AID. Any other owner
			// is treated as another user, which limits the GUI updates below.
			bool bIsMyPlayerInfo = true;
			if( (OwnerID!=0) && (OwnerID!=CSPlayer.Instance.GetAID() ) )
			{
				bIsMyPlayerInfo = false;
			}

			if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_NATIONVARSTARTID)		//국가정보
			{
				// Nation data goes to the PlayerInfoManager for OwnerID, so other users' nations
				// are kept apart. The nation key is the first header's Value.
				PlayerInfoManager TargetPlayer = CSPlayer.Instance.GetPlayerInfo(OwnerID);
				Nation TargetNation = TargetPlayer.AddNewNation(CatagorieFirst.Value);
				if(TargetNation == null)
				{
					return ;
				}
				if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_CMDVARSTARTID)			//장수
				{
					bool IsNew;
					// For commanders, UpdateDataPair runs before the header Update. The commander
					// UI gets ADD only for the local player's new commanders while the map scene
					// is active. It gets CONTENTS for changes to the local player's known
					// commanders in any scene.
					Commander TargetCmd = TargetNation.AddNewCommander(CatagorieSecond.Value, out IsNew);
					TargetCmd.UpdateDataPair(DataList);
					if(IsNew)
					{
						bool bDummy;
						TargetCmd.Update(CatagorieSecond.Var, CatagorieSecond.Value, out bDummy);
						if(bIsMyPlayerInfo == true)
						{
							if(CSPlayer.Instance.IsTitleScene == SceneName.SCN_Map)
							{
								MelbeTra.GUIManager.Instance.UpdateCommanderUI(CatagorieFirst.Value,
								                                   CatagorieSecond.Value,
								                                   CSPlayer.ListDataUpdateType.ADD);							
							}
						}
						else
						{
							if(CSUtils.IsDebug())
							{
								Debug.Log("다른 유저 장수 추가 "+ CatagorieSecond.Value);	
							}
						}
					}
					else
					{
						if(bIsMyPlayerInfo == true)
						{
							MelbeTra.GUIManager.Instance.UpdateCommanderUI(CatagorieFirst.Value,
							                                                   CatagorieSecond.Value,
							                                                   CSPlayer.ListDataUpdateType.CONTENTS);							
						}
					}						
				}
				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_ITEMVARSTARTID)	//아이템
				{
					bool IsNew;
					long ItemIndex;
					// For a new item, ItemIndex is overwritten with the INT_ITEMINDEX pair from
					// the data list. If that pair is absent, GetValueFromDataList returns
					// GlobalVar.NonSelectedValue. For an existing item, the out value from
					// AddNewItem is kept.
					ItemComponent TargetItem = TargetNation.AddNewItem(CatagorieSecond.Value, DataList, out IsNew, out ItemIndex);
					if(IsNew == true)
					{
						ItemIndex = GetValueFromDataList((long)PLAYERVAR_TYPE.INT_ITEMINDEX, DataList);
					}
					TargetItem.UpdateDataPair(DataList);					
					if(bIsMyPlayerInfo == true)
					{
						MelbeTra.GUIManager.Instance.UpdateItemUI(CatagorieSecond.Value,
						                              ItemIndex,
						                              IsNew);						
					}
				}

				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_TROOPSVARSTARTID)		//부대에 대한 정보
				{
					bool IsNew;
					// Troop positions apply the data first, then apply the header through Update,
					// and only when the entry is new.
					TroopsPos TargetTroopPos = TargetNation.AddNewTroopsPos(CatagorieSecond.Value, DataList, out IsNew);
					TargetTroopPos.UpdateDataPair(DataList);
					if(IsNew == true)
					{
						bool updateResult;
						TargetTroopPos.Update(CatagorieSecond.Var, CatagorieSecond.Value, out updateResult);
					}
				}
				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_FORMATIONVARSTARTID)		//부대에 대한 정보
				{
					bool IsNew;
					FormationPos TargetFormationPos = TargetNation.AddNewFormationPos(CatagorieSecond.Value, DataList, out IsNew);
					TargetFormationPos.UpdateDataPair(DataList);
					
					// New formation positions get their header applied. Changes to existing ones
					// belonging to the local player report the formation key to the GUI.
					if(IsNew == true)
					{
						bool updateResult;
						TargetFormationPos.Update(CatagorieSecond.Var, CatagorieSecond.Value, out updateResult);
					}
					else
					{
						if(bIsMyPlayerInfo == true)
						{
							MelbeTra.GUIManager.Instance.OnReceive_Fin_Pos_UniqID(CatagorieSecond.Value); // 최대 진형력 때문에 있는 코드.
						}
					}
				}
				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_BUILDINGVARSTARTID)		//유저 건물 정보.
				{					
					bool IsNew;
					UserBuilding TargetUserBuilding = TargetNation.AddNewUserBuilding(CatagorieSecond.Value, DataList, out IsNew);
					TargetUserBuilding.UpdateDataPair(DataList);					
					if(IsNew == true)
					{													
						// A new building gets its header and the local player's building sprite
						// only while the map scene is active. Outside that scene only the data
						// pairs are stored.
						if(CSPlayer.Instance.IsTitleScene == SceneName.SCN_Map)
						{
							bool updateResult;
							TargetUserBuilding.Update(CatagorieSecond.Var, CatagorieSecond.Value, out updateResult);
							if(bIsMyPlayerInfo == true)
							{
								CSLocalMapViewController.Instance.MakeMyBuildingSprite();
							}
						}
					}
				}
				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_CMDPOSVARSTARTID)		//유저 신하 정보.
				{
					bool IsNew;
					UserCommand TargetUserCommand = TargetNation.AddNewUserCommand(CatagorieSecond.Value, DataList, out IsNew);
					if(TargetUserCommand != null)
					{
						bool updateResult;
						// For user commands, quests, halidoms and buffs, the header Update runs
						// before UpdateDataPair and runs on every packet. Commanders and positions
						// above do the reverse and apply the header only on creation.
						TargetUserCommand.Update(CatagorieSecond.Var, CatagorieSecond.Value, out updateResult);
						TargetUserCommand.UpdateDataPair(DataList);
					}
				}
				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_NATIONVARSTARTID)		//국가 정보.
				{					
					TargetNation.UpdateDataPair(DataList);		
				}
				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_QustingVARSTARTID)		//퀘스트.
				{
					bool IsNew;
					QuestIng TargetQuestIng = TargetNation.AddNewQuestIng(CatagorieSecond.Value, DataList, out IsNew);	
					if(TargetQuestIng != null)
					{
						bool updateResult;
						TargetQuestIng.Update(CatagorieSecond.Var, CatagorieSecond.Value, out updateResult);
						TargetQuestIng.UpdateDataPair(DataList);
					}
				}
				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_QuestComVARSTARTID)		//퀘스트.
				{
					bool IsNew;
					QuestCom TargetQuestCom = TargetNation.AddNewQuestCom(CatagorieSecond.Value, DataList, out IsNew);
					if(TargetQuestCom != null)
					{
						bool updateResult;
						TargetQuestCom.Update(CatagorieSecond.Var, CatagorieSecond.Value, out updateResult);
						TargetQuestCom.UpdateDataPair(DataList);
					}
				}
				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_PLAYERBUFFSTARTID)
				{	
					bool IsNew;
					// The buff id in the second header's Value also keys the PBUFF_TYPE lookup in
					// the PBuff CSV. The stipend branch requires OwnerID to equal the local AID
					// exactly, so an OwnerID of 0 does not qualify. The state-dependent branch
					// uses bIsMyPlayerInfo, which does accept 0.
					PlayerBuf CurBUFF = TargetNation.AddNewPlayerBuf(OwnerID,CatagorieSecond.Value, DataList, out IsNew);
					if(CurBUFF != null)
					{	
						bool updateResult;
						CurBUFF.Update(CatagorieSecond.Var, CatagorieSecond.Value, out updateResult);
						CurBUFF.UpdateDataPair(DataList);
						if((IsNew == true))
						{
							long PBRUFFType = CSVDataParser.Instance.GetCSVIntData("PBuff","PBUFF_TYPE",
																				   CatagorieSecond.Value);	
							//급여 자동 설정
							if (PBRUFFType == GlobalVar.CONST_CSVPBuff_PBUFF_TYPE_STIPEND)
							{
								if(CSPlayer.Instance.GetAID() == OwnerID)
								{
									CSStipendInfo.Instance.UpdateStipendByBuffID(CatagorieSecond.Value, false);
								}
							}
							else if (PBRUFFType == GlobalVar.CONST_CSVPBuff_PBUFF_TYPE_DEPENDS_ON_STATE)
							{
								if (bIsMyPlayerInfo == true)
								{ 
									MelbeTra.GUIManager.Instance.UpdateGWarBuff(OwnerID);
								}
							}
							// The buff UI is added for every new buff, other users' included,
							// unless the background map is in the guild chaos state.
							if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Guild_Chaos)
							{
								MelbeTra.GUIManager.Instance.AddPlayerBuffUI();
							}
						}
					}
				}
				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_HALVARSTARTID)
				{	
					bool IsNew;
					Halidom TargetHalidom = TargetNation.AddNewHalidom(CatagorieSecond.Value, out IsNew);
					if(TargetHalidom != null)
					{
						bool updateResult;
						TargetHalidom.Update(CatagorieSecond.Var, CatagorieSecond.Value, out updateResult);
						TargetHalidom.UpdateDataPair(DataList);
					}
				}
				else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_REPUTATIONSTARTID)
				{
					bool IsNew;
					// Reputation entries get no header Update, only the data pairs.
					CSReputation TargetReputation = TargetNation.AddReputation(CatagorieSecond.Value, out IsNew);
					TargetReputation.UpdateDataPair(DataList);
				}
			}
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_PLAYERVARSTARTID)
			{				
				PlayerInfoManager TargetPlayer = CSPlayer.Instance.GetPlayerInfo(OwnerID);
				// OwnerID is passed on so UpdateNormalData can tell whose data it is. The HUD is
				// redrawn only after IsDBDataDownLoaded is set, and only for the local player.
				CSPlayer.Instance.UpdateNormalData(TargetPlayer, DataList, OwnerID);				
				//데이타가 왔을때 실제 hud 업데이트를 해줌.
				if(CSPlayer.Instance.IsDBDataDownLoaded)
				{
					if(bIsMyPlayerInfo == true)
					{
						MelbeTra.GUIManager.Instance.UpdateHUD();				
					}
				}
				
			}
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_CMDVARSTARTID)
			{
				PlayerInfoManager pInfo = CSPlayer.Instance.GetPlayerInfo(OwnerID);
				// The first header's Value is the commander key. Items for a commander that isn't
				// found are dropped without a log.
				Commander TargetCmd  = pInfo.GetCommander(CatagorieFirst.Value);				
				if(TargetCmd != null)
				{
					if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_ITEMVARSTARTID)
					{
						bool IsNew;
						var temp = TargetCmd.AddNewItem(CatagorieSecond.Value, out IsNew);
						if(temp != null)
						temp.UpdateDataPair(DataList);					

						// A new item opens the goods detail view for its key. The equip sound also
						// plays when this commander is selected in the commander list, the data is
						// the local player's, and the initial download has finished.
						if(IsNew == true)
						{
							long key = CatagorieSecond.Value;
							MelbeTra.GUIManager.Instance.OnSelectDetailGoodsListViewMenu(key);
						}
						
						if(MelbeTra.GUIManager.Instance.GetSelectedCommanderInCommanderListT() == CatagorieFirst.Value)
						{
							if(bIsMyPlayerInfo)
							{
								if (IsNew && CSPlayer.Instance.IsDBDataDownLoaded)
								{
									// 장수 아이템 장착 사운드 재생
									CSSoundController.Instance.AddAudioSource(null,"CompulsorySound/UISound/item_equip", false);
								}
							}
						}
					}					
				}
			}
			//장수를 제외한 고유 정보 업데이트
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_GLOBALSTARTID)
			{
				// INT_GLOBALSTARTID and INT_GOVARSTARTID both write into GlobalInfo. Only this one
				// also refreshes the profile window, and only once the initial data download has
				// finished.
				GlobalInfo.Instance.UpdateDataPair(DataList);	
				
				if(CSPlayer.Instance.IsDBDataDownLoaded)
				{
					MelbeTra.GUIManager.Instance.UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5107_WIN_Profile"), 0, 0);
				}
			}
			
			//글로벌 정보 업데이트.
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_GOVARSTARTID)
			{
				GlobalInfo.Instance.UpdateDataPair(DataList);					
			}
						
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_BATTLEOBJECTSTARTID)	
			{
				// Battle objects are keyed by the first header's Value. A second header of
				// INT_BATTLEOBJBUFFSTARTID adds a buff keyed by its Value. A repeated
				// INT_BATTLEOBJECTSTARTID applies the pairs to the object itself.
				CSBattleObject TargetBattleObj = CSBattleObjectMgr.Instance.m_Battledata.AddNewBattleObject(CatagorieFirst.Value);			
				if(TargetBattleObj != null)
				{					
					if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_BATTLEOBJBUFFSTARTID)
					{
						CSBuff TargetBuff = TargetBattleObj.Add_Buff(CatagorieSecond.Value);
						TargetBuff.UpdateDataPair(DataList);
					}
					else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_BATTLEOBJECTSTARTID)
					{
						TargetBattleObj.UpdateDataPair(CatagorieFirst.Value, DataList);
					}
				}
			}			
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_BATTLELISTVARSTARTID)	
			{
				// The battle list category has no per-entry key, so the manager receives the data
				// pairs directly.
				CSBattleObjectMgr.Instance.UpdateDataPair(DataList);
			}
			
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_PROVINCEID)		//도시 정보
			{
				// Provinces and assets are added or fetched by the first header's Value, and the
				// second header is not consulted.
				WorldProvince tempProvince = CWorldMapDataMgr.Instance.AddNewWorldProvince(CatagorieFirst.Value);
				tempProvince.UpdateDataPair(DataList);
			}
			
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_ASSETSTARTID)	//도시의 에셋 정보.
			{
				WorldAsset tempAsset = CWorldMapDataMgr.Instance.AddNewWorldAsset(CatagorieFirst.Value);
				tempAsset.UpdateDataPair(DataList);					
			}
			
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_RESOURCEVARSTARTID)	//지역자원
			{
				PriResource TargetLocalResource =  CSCurLocalMapInfo.Instance.AddNewLocalResource(CatagorieFirst.Value);
				// Unlike the other categories, the local resource is cleared before the pairs are
				// applied, so each packet is applied from a cleared state.
				TargetLocalResource.Clear();
				TargetLocalResource.UpdateDataPair(DataList);		
			}
			
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_MAILSTARTID)
			{
				bool isNew;
				// Mail attachments need the mail to be known already. If it isn't, the data is
				// dropped, with a critical note in debug builds only.
				var mailBasic = CSMailManager.Instance.GetMailBasicInfo(CatagorieFirst.Value);
				if(mailBasic != null)
				{
					//장수 정보
					if(CatagorieSecond.Var ==(int)PLAYERVAR_TYPE.INT_CMDVARSTARTID)
					{
						Commander TargetCmd = mailBasic.AddNewCommander(CatagorieSecond.Value,out isNew);
						TargetCmd.UpdateDataPair(DataList);	
	
						if(isNew)
						{
							if(CSUtils.IsDebug() == true)
							{
								Debug.Log("새로운 우편 장수 추가 우편아이디 : "+ CatagorieFirst.Value + "  장수아이디:  " + CatagorieSecond.Value);
							}
														
							bool updateResult;
							TargetCmd.Update(CatagorieSecond.Var, CatagorieSecond.Value, out updateResult);																			
						}
					}
					// 우편 첨부파일 로딩 에러 수정
					else if(CatagorieSecond.Var == (int)PLAYERVAR_TYPE.INT_ITEMVARSTARTID)
					{
						long ItemIndex;
						// The attachment item uses the index from AddNewItem as is; unlike nation
						// items, it is not read from the list.
						var TargetItem = mailBasic.AddNewItem(CatagorieSecond.Value, DataList,out isNew, out ItemIndex);
						TargetItem.UpdateDataPair(DataList);
						
						if(isNew == false)
						{
							if(CSUtils.IsDebug() == true)
							{
								Debug.Log("첨부파일 아이템 정보 업데이트 되었음. "+ CatagorieSecond.Value +" index : " + ItemIndex);						
							}
						}
					}
					
				}
				else
				{
					if(CSUtils.IsDebug() == true)
					{
						Debug.Log("CriticalError 우편 첨부 데이터가 왔는데 없는 우편임. "+ CatagorieFirst.Value);
					}
				}
				
			}
			//동굴 서브 채널목록 리스트
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_DUNGEON_CHANNEL_VARSTARTID)
			{
				//던전 aid, 채널번호, 인원
				CSDungeonChannelMgr.Instance.UpdateDunUserList(DataList, CatagorieFirst.Value);
			}
			// 국가전 유저 정보 업데이트			
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_CWAR_USER_INFO_STARTID)		
			{
				// The second header's Value selects the ranking variant: Normal, Week or Month.
				// Each variant is stored through its own getter under the same key, the first
				// header's Value. Any other value is logged as an error.
				CWarUserInfoType userType = (CWarUserInfoType)(int)(CatagorieSecond.Value);
				
				if( (int)userType == (int)CWarUserInfoType.Normal)
				{
					bool isNew;
					CSCWarUserInfo CurUser = CSCWarManager.Instance.GetNewCWarUserInfo(CatagorieFirst.Value, out isNew);
					if(CurUser != null)
					{
						if(CSUtils.IsDebug())
						{							
							Debug.Log("국가전 유저 정보 왔음.  "+CatagorieFirst.Value + "  DataList.Count = "+ DataList.Count);
						}
						CurUser.UpdateDataPair(DataList);
					}
					CurUser.PrintData();
				}
				else if(userType == CWarUserInfoType.Week)
				{
					bool isNew;
					CSCWarUserInfo CurUser = CSCWarManager.Instance.GetNewCWarUserInfo_Week(CatagorieFirst.Value, out isNew);
					if(CurUser != null)
					{
						CurUser.UpdateDataPair(DataList);
					}
				}
				else if(userType == CWarUserInfoType.Month)
				{
					bool isNew;
					CSCWarUserInfo CurUser = CSCWarManager.Instance.GetNewCWarUserInfo_Month(CatagorieFirst.Value, out isNew);
					if(CurUser != null)
					{
						CurUser.UpdateDataPair(DataList);
					}
				}
				else
				{
					Debug.LogError("Wrong CWarUserInfoType:" + userType);
				}
			}
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_COUNTRYID)
			{
				bool isNew;
				CSCountry CurCountry = CSCountryManager.Instance.GetNewCountry(CatagorieFirst.Value, out isNew);
				if(CurCountry != null)
				{
					CurCountry.UpdateDataPair(DataList);
				}
			}
			else if(CatagorieFirst.Var == (int)PLAYERVAR_TYPE.INT_TRADEVARSTARTID)
			{
				long TradeID = CatagorieFirst.Value;
				long AttID = CatagorieSecond.Value;
				bool isNewTrade;
				// Trades are looked up by trade id and attachment id. A second header of
				// INT_TRADEVARSTARTID + 1 carries the trade's own data. INT_ITEMVARSTARTID or
				// INT_CMDVARSTARTID carry the attached item or commander, and each is applied only
				// when GetMyType matches, which guards the downcast.
				Trade TargetTrade = TradeManager.Instance.GetNewTrade(TradeID, AttID, out isNewTrade);
				if(TargetTrade != null)
				{
					if(CatagorieSecond.Var == (int)(PLAYERVAR_TYPE.INT_TRADEVARSTARTID + 1))
					{
						TargetTrade.UpdateDataPair(DataList);
					}
					else if(CatagorieSecond.Var == (int)(PLAYERVAR_TYPE.INT_ITEMVARSTARTID))
					{
						if(TargetTrade.GetMyType() == TRADE_TYPE.ITEM)
						{
							TradeItem CurItemTrade = (TradeItem)TargetTrade;							
							CurItemTrade.m_attatchedItem.UpdateDataPair(DataList);
						}
					}
					else if(CatagorieSecond.Var == (int)(PLAYERVAR_TYPE.INT_CMDVARSTARTID))
					{
						if(TargetTrade.GetMyType() == TRADE_TYPE.COMMANDER)
						{
							TradeCommander CurCommanderTrade = (TradeCommander)TargetTrade;
							CurCommanderTrade.m_attatchedCommander.UpdateDataPair(DataList);
							bool updateResult;
							// The attached commander gets its header applied on every packet,
							// after its data.
							CurCommanderTrade.m_attatchedCommander.Update(CatagorieSecond.Var, CatagorieSecond.Value, out updateResult);
						}
					}
				}
			}
			else
			{
				if(CSUtils.IsDebug())
				{
					// Categories not listed above are ignored, with only a debug log.
					Debug.Log(" Outof Catagorie "+CatagorieFirst.Var);
				}
			}
		}
	}
	
	protected override void OnCommand(PacketCommandID CommandID, VarOwnerType type, long OwnerID)	// 부모의 OnCommand 를 Overriding 하였음.
	{
		// Commands are not handled here; they are forwarded unchanged to CSPlayer, as are the
		// string, binary and serialized packets below.
		CSPlayer.Instance.OnCommand(CommandID,type,OwnerID);
	}
	
	protected override void OnVariableString(int varType,   // 가변스트링을 처리하는 함수
	                                                                    int length, 
	                                                                    VarOwnerType type, 
	                                                                    long OwnerID, 
	                                                                    params byte[] buf)
	{		
		CSPlayer.Instance.OnVariableString(varType,length,type,OwnerID,buf);
	}
	
	protected override void OnCommandWithVariableLengthString(
		CommandPacketWithVariableLenStringHeaderPart HeaderPartPacket,  // 스트링을 동반한 명령을 처리하는 함수이다.
		int strLength,
		params byte[] strContents)
	{
		CSPlayer.Instance.OnCommandWithVariableLengthString(HeaderPartPacket,strLength,strContents);
	}
	
	protected override void OnBinaryPacketArrived(
		BinaryPacketHeaderPart HeaderPartPacket, 
		int strLength,
		params byte[] strContents)							// 여기서 바이너리 패킷을 Overriding 하였음.
	{				
		//바이너리 패킷 처리		
		CSPlayer.Instance.OnBinaryPacketArrivedOnPlayer(HeaderPartPacket,strLength,strContents);
	}
	
	protected override void OnSerializedPacketArrived(
		int a_PacketCommanderID, 
		int dataLength,
		params byte[] DataBuf)		// 부모의 함수를Overriding.
	{		
		// 직렬화된 패킷을 디버깅하기 쉬움.
		CSPlayer.Instance.ProcessSerializedPacket(a_PacketCommanderID, dataLength, DataBuf);
	}
	
	//------------------------- Public   Commands

	//-------------------------- Public Commands
	public static long GetValueFromDataList(long Var, List<VarDataPair> DataList)
	{
		// A linear scan returns the Value of the first pair whose Var matches, and later
		// duplicates are ignored. An empty list, or no match, returns GlobalVar.NonSelectedValue.
		for(int i = 0 ; i < DataList.Count; i++)
		{
			VarDataPair TempVarDataPair = DataList[i];
			if(TempVarDataPair.Var == Var)
			{
				return TempVarDataPair.Value;
			}
		}
		return GlobalVar.NonSelectedValue;
	}
	
	
	#region // Auth
	// 플레이어 인증을 채팅서버로 요청한다.
	public void RequestLoginToChattingServer()
	{
		long myAID = CSPlayer.Instance.GetAID();
		long AuthCode = CSPlayer.Instance.AuthCode;
		// The chat server receives the AID as PARAMETER1 and AuthCode as PARAMETER2, then the auth
		// command. AuthCode is filled in by RequestLoginToGameServer, so that call has to come
		// first.
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, myAID, VarOwnerType.DataVarValueList, myAID);
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, AuthCode, VarOwnerType.DataVarValueList, myAID);
		SendCommandOne(PacketCommandID.PCOMMANDID_CH_REQUEST_AUTH,VarOwnerType.CommandOwnerType,0) ; // send command
	}
	
	#endregion
	
	#region // CHAT_SERVER
	
	
	// 새 체팅 채널을 생성한다.
	public void RequestMakeChannel(string name)
	{
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		
		// The chat channel commands set commandID as a bare number; the channel name travels as
		// the Unicode string.
		parameter.commandID = 19;
		SendCommandWithVariableUnicodeString(parameter, name, VarOwnerType.DataVarValueList, 0);
	}
	
	// 체팅 채널에 참가한다.
	public void RequestJoinChannel(string name)
	{
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();

		parameter.commandID = 20;
		// par1 carries the channel id that CSPlayer maps from the name, while the name itself is
		// still sent as the string.
		parameter.par1 = CSPlayer.Instance.GetChannelID(name);
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("Join channelID : "+ parameter.par1.ToString());
		}
		SendCommandWithVariableUnicodeString(parameter, name, VarOwnerType.DataVarValueList, 0);
	}
	
	// 체팅 채널에 떠난다.
	public void RequestLeaveChannel(string name)
	{
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		
		parameter.commandID = 21;
		parameter.par1 = CSPlayer.Instance.GetChannelID(name);
		
		SendCommandWithVariableUnicodeString(parameter, name, VarOwnerType.DataVarValueList, 0);		
	}
	
	// 체팅을 보냄.
	public void SendChatting(string message 	,
	                         long channelID 	, 
	                         bool IsGMNotice    )
	{
		// The whisper folder takes a separate path: the message goes through SendWhisper to
		// WhisperUserName. Nothing is sent if no whisper target is set.
		if(channelID == GlobalVar.CONST_CHATFOLDER_WHISPER ) //귓속말인지 체크.
		{
			if(CSChatManager.Instance.WhisperUserName != null)
			{
				Instance.SendWhisper(message,CSChatManager.Instance.WhisperUserName);				
			}
			return ;				
		}
		
		//채팅 받은 후 우리가 예약문자로 보여줄것들을 치환함.
		message = CSChatManager.Instance.GetExportedChatString(message);

		//BanString 대체
		if((CSPlayer.Instance.IsGM() == false ) && (GlobalConfig.Instance.IsMobage == false))
		{
			// The ban-word filter is skipped for GMs and when IsMobage is set. Whispers have their
			// own GM-only check in SendWhisper.
			message = CSBanString.Instance.GetFiltedContainingBanChat(message);
		}

		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();

		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CH_CHATMSG;
		
		if(IsGMNotice == true)
		{
			// par3 = 1 marks a GM notice and is kept in both the world and the non-world branches.
			parameter.par3 = 1;
		}

		// Ids in [CONST_CHATCHANNEL_WORLD, CONST_CHATCHANNEL_DUNGEON) are world channels. They
		// switch to the world chat command, with the id in par1.
		if( (channelID >= GlobalVar.CONST_CHATCHANNEL_WORLD) 
		   && (channelID < GlobalVar.CONST_CHATCHANNEL_DUNGEON) )
		{
			parameter.commandID = (int)PacketCommandID.PCOMMANDID_CH_CHATMSG_WORLD;
			parameter.par1 = channelID;
			Instance.SendCommandWithVariableUnicodeString(parameter, message, VarOwnerType.DataVarValueList, 0);						
		}
		else
		{
			// Ids from 1 up to CONST_CHATFOLDER_ALLY - 1 count as general chat and are sent with
			// the capital province id in place of the channel id. Other ids go out unchanged in
			// par1.
			if( (channelID > 0) && (channelID < GlobalVar.CONST_CHATFOLDER_ALLY) ) //일반 채팅
			{
				long capitalProID = 0;
				CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData((long)PLAYERVAR_TYPE.INT_CAPITAL_PROVINCE_ID, out capitalProID);

				parameter.par1 = capitalProID;
			}
			else
			{
				parameter.par1 = channelID;
			}
			
			// This check comes last, so for the kingdom folder it overrides par1 with the global
			// kingdom channel and sets par2 to -1.
			if(channelID == GlobalVar.CONST_CHATFOLDER_KINGDOM)
			{
				parameter.par1 = GlobalVar.CONST_CHATCHANNEL_KINGDOM_GLOBAL; //국가 채팅
				parameter.par2 = -1;
			}
			
			SendCommandWithVariableUnicodeString(parameter, message, VarOwnerType.DataVarValueList, 0);			
		}
	}
	
	#endregion
	
	#region // Game Server Interface
	
	
	public void SendSelectAID(int selectedAID)
	{
		long PubID = 0;
		// The public id and session id come from GlobalVar, where the login server's values are
		// stored. The chosen AID is added as PARAMETER3 before the select command.
		GlobalVar.Instance.GetMyVar((long)PLAYERVAR_TYPE.INT_PARAMETER1, out PubID);
		long SessionID;										// 로그인 서버에서 부여받은 Session ID
		GlobalVar.Instance.GetMyVar((long)PLAYERVAR_TYPE.INT_SESSIONID, out SessionID);
		
		// 이미 로그인 서버에서 Authentication을 받았다는 의미.
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, PubID, VarOwnerType.DataVarValueList, 0);
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, SessionID, VarOwnerType.DataVarValueList, 0);
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER3, selectedAID, VarOwnerType.DataVarValueList, 0);
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_SELECT_AID,VarOwnerType.CommandOwnerType,0) ; // send command
		
		if(CSUtils.IsDebug())
		{
			Debug.LogError ("Call SendSelectAID = " + selectedAID);
		}
	}
	
	public void RequestLoginToGameServer(long serverID)
	{
		long PubID = 0;
		GlobalVar.Instance.GetMyVar((long)PLAYERVAR_TYPE.INT_PARAMETER1, out PubID);
		long SessionID;										// 로그인 서버에서 부여받은 Session ID
		GlobalVar.Instance.GetMyVar((long)PLAYERVAR_TYPE.INT_SESSIONID, out SessionID);
		// The session id is also stored as AuthCode, which RequestLoginToChattingServer sends
		// later.
		CSPlayer.Instance.AuthCode = SessionID;
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("111 PCOMMANDID_CG_REQUEST_LOGIN "+ "pubID: "+ PubID);			
		}
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_LOGIN;			
		
		parameter.par1 = PubID;
		parameter.par2 = SessionID;
		parameter.par3 = serverID;
		// par4 carries the numeric value of Application.platform and par5 the ExeVer from
		// GlobalConfig. The Unicode string payload is the text from GetSmartPhoneInfo.
		parameter.par4 = (long)Application.platform; // platform에 따라 크리 데미지 적용 여부.
		parameter.par5 = GlobalConfig.Instance.ExeVer;
		var strData = CSUtils.Instance.GetSmartPhoneInfo();
		SendCommandWithVariableUnicodeString(parameter, strData, VarOwnerType.DataVarValueList, 0);	
	}
	
	public void NoticeEndESS()
	{
	}
	
	public void RequestNextPhase()
	{
	}
	
	public void RequestUserInfo(long userAID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, userAID, VarOwnerType.DataVarValueList, myAID);
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQ_LOOK_AROUND, VarOwnerType.CommandOwnerType, myAID) ; // send command
	}
	
	
	public void RequestEquipItem(long itemID, long commanderID, long ItemIndex)
	{
		// Equipping an item of the enchant-weapon type also sets IsRequestConsumeMaterial on
		// CSSupportManager before the request is sent.
		if(CSItemBasicInfo.GetItemType(itemID) == GlobalVar.ITEM_TYPE_ENCHANT_WEAPON)
		{
			CSSupportManager.Instance.IsRequestConsumeMaterial = true;
		}
		
		if(CSUtils.IsDebug())
		{
			Debug.LogError("장착 요청 "+ itemID + " "+ commanderID + " "+ ItemIndex);
		}
		
		long myAID = CSPlayer.Instance.GetAID();
		// The parameter order is commander, item, index, and RequestUnEquipItem uses the same
		// order.
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, commanderID, VarOwnerType.DataVarValueList, myAID);		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, itemID, VarOwnerType.DataVarValueList, myAID);	
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER3, ItemIndex, VarOwnerType.DataVarValueList, myAID);	
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_EQUIPITEM,VarOwnerType.CommandOwnerType,myAID) ; // send command
	}
	
	public void RequestUnEquipItem(long itemID, long commanderID, long wantedIndex = 0)
	{
		if(CSUtils.IsDebug())
		{
			Debug.Log("장비 해제 요청 "+ itemID + " "+ wantedIndex);
		}
		
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, commanderID, VarOwnerType.DataVarValueList, myAID);		// cmdID
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, itemID, VarOwnerType.DataVarValueList, myAID);	// itemID
		// With the default wantedIndex of 0, the server receives 0 as the target index.
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER3, wantedIndex, VarOwnerType.DataVarValueList, myAID);	// 이동할 index 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_UNEQUIPITEM,VarOwnerType.CommandOwnerType,myAID) ; // send command
	}
	
	public void RequestCallLS(string message)
	{
		// The overload with no list sends an empty list, so all four parameters become the filler
		// value.
		List<long> list = new List<long>();
		RequestCallLS(message, list);
	}
	
	public void RequestCallLS(string message, List<long> list)
	{
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_CALLDEBUGSET;			
		long dummy = -123123123;
		
		if(list == null)
		{
			// A null list is replaced with an empty one. A list passed in is extended in place by
			// the four appends below.
			list = new List<long>();
		}
		
		// Four filler entries guarantee that indexes 0 to 3 exist. Example: a list {7} becomes {7,
		// f, f, f, f}, giving par1 = 7 and par2 to par4 = f, where f is the filler. Entries past
		// the fourth are not sent.
		list.Add(dummy);
		list.Add(dummy);
		list.Add(dummy);
		list.Add(dummy);
		
		parameter.par1 = list[0];
		parameter.par2 = list[1];
		parameter.par3 = list[2];
		parameter.par4 = list[3];

		SendCommandWithVariableASCIIString(parameter, message,VarOwnerType.DataVarValueList, 0);		
	}
	
	public void RequestUseSkill(long AttackerID, long EnemyID, long SkillID)
	{		
		// IsSpriteActing is raised before sending. The packet carries the skill id and the target
		// battle object id.
		CSBattleObjectMgr.Instance.IsSpriteActing = true;
		
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, SkillID, VarOwnerType.DataVarValueList, myAID);	// skillID
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, EnemyID, VarOwnerType.DataVarValueList, myAID);	// enemyBattleOBJID
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_USESKILL,VarOwnerType.CommandOwnerType, myAID);
	}	


	public void RequestUseCamp(long cmdID, long formID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, cmdID, VarOwnerType.DataVarValueList, myAID);
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, formID, VarOwnerType.DataVarValueList, myAID);
	}
	
	public void SendToggleEntrust(bool flag)
	{
		long myAID = CSPlayer.Instance.GetAID();
		long par1 = 0;
		// The bool is sent as 1 for true and 0 for false. SendAutoCWarFreewarJoin converts its
		// bool the same way.
		if(flag == true)
		{
			par1 = 1;
		}
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, par1, VarOwnerType.DataVarValueList, myAID);
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQ_TOGGLE_DELEGATE,VarOwnerType.CommandOwnerType, myAID);
	}
	
	//2014.09.02 자동신청
	public void SendAutoCWarFreewarJoin(bool flag)
	{
		long myAID = CSPlayer.Instance.GetAID();
		long type = 0;
		
		if(flag == true)
		{
			type = 1;
		}
		
		// Serial requests write their values through COutputBuffer into a PACKETSIZE_64 array and
		// send outBuffer.Length() bytes of it.
		var mStream = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer outBuffer = new DralaTec.COutputBuffer(mStream);

		outBuffer.WriteVariant64(type);

		Instance.SendSerialPacket((LanvoTra.PacketCommandID)PacketCommandID.PCOMMANDID_CG_REQ_CWAR_FREEWAR_AUTO_JOIN, outBuffer.Length(), mStream);
	}
	
		
	//-@	2014.04.29 사운드 볼륨 세팅 패킷 전송
	public void SendSoundVolume(long bgmVolume, long effectVolume)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, bgmVolume, VarOwnerType.DataVarValueList, myAID);
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, effectVolume, VarOwnerType.DataVarValueList, myAID);
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_SET_PLAYER_AUDIO_LEVEL, VarOwnerType.CommandOwnerType, myAID);
	}

	public void SendTogglePVP()
	{
		long myAID = CSPlayer.Instance.GetAID();
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_USER_PVP_TOGGLE,VarOwnerType.CommandOwnerType, myAID);
	}
	
	public void RequestMakeCharacter(string name, bool useRandom)
	{
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		//cmd id
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_SEND_NICKNAME;			
		//param1 : useRandom
		if(useRandom == true)
		{
			// par1 carries the random-name choice as 1 or 0, and the name travels as the string.
			parameter.par1 = 1;
		}
		else
		{
			parameter.par1 = 0;			
		}
		
		SendCommandWithVariableUnicodeString(parameter, 
		                                     name, VarOwnerType.DataVarValueList, 0);
		
		// IsCreatedCharacter is set as soon as the request is sent, without waiting for the
		// server's reply.
		CSPlayer.Instance.IsCreatedCharacter = true;
	}
	
	//국가변경 요청
	public void ReqChangeCountry(long countryID)
	{	
		var mStream = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer outBuffer = new DralaTec.COutputBuffer(mStream);
		
		outBuffer.WriteVariant64(countryID);

		Instance.SendSerialPacket((LanvoTra.PacketCommandID)PacketCommandID.PCOMMANDID_CG_REQ_CHANGE_COUNTRY, outBuffer.Length(), mStream);
	}
	
	//# 혈통선택(나라선택)_1 [session/player/region/locationselect.cpp 하단] 
	public void RequestChangePlayScenario(long nationID)
	{		
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, nationID, VarOwnerType.DataVarValueList, myAID);	 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_SELECT_NATION, VarOwnerType.CommandOwnerType, myAID);
	}
	
	//# 부대편성_3 [session/player/tycoon/compose_pos_change.cpp 상단] 
	public void RequestConfirmCMDPOS(long index, long CMDID, long formationUNIQID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, index, VarOwnerType.DataVarValueList, myAID);	 
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, CMDID, VarOwnerType.DataVarValueList, myAID);	 
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER3, formationUNIQID, VarOwnerType.DataVarValueList, myAID);	 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_CONFIRM_REASIGN_POS, VarOwnerType.CommandOwnerType, myAID);
		
		//ToturialHighlight
		if(CSPlayer.Instance.GetPlayerInfo(0).IsHavingQuestIng(GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW))
		{
			//현재선택된 진형.
			long curFormationID = CSPlayer.Instance.CurSelectedFormationID;
			//새로 배치한 장수의 이전 position index
			//그 진형에 배치 되어 있는 장수 카운트
			long curCMDIndex = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetPosIndexOfCommander(curFormationID, CMDID);
			long curCMDCountOnFormation = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCountCMDOnFormation(curFormationID);
			
			//배치 하려한 position에 배치 된 장수와 배치된 장수의 카운팅으로 첫번째, 두번째 배치인지 판별.
			//옮기려한 position에 장수가 없고 curCMDIndex 가 0일 경우 -> 첫번째 배치.
			//옮기려한 position에 장수가 없고 curCMDIndex 가 0이 아닐 경우 -> 두번째 배치.
			//옮기려한 position에 장수가 이미 있을 경우 -> 첫번째 배치.
			long targetIndexCMD = MelbeTra.GUIManager.Instance.GetCMDIDOnPostion(index, curFormationID); // 목표 장수가 존재하지않는경우 0
			// A count of 2 commanders on the formation is taken as the first placement. The
			// highlight is scheduled only when the target slot was empty (0) and the commander's
			// previous position index was 0.
			if(curCMDCountOnFormation == 2)				// 첫배치
			{
				if(targetIndexCMD == 0 && curCMDIndex == 0)		// 메인배치 의무화.
				{
					string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");							
					GameObject winTroopsGUI = MelbeTra.GUIManager.Instance.FindGUIObject(path);
					
					if(winTroopsGUI != null)
					{
						MelbeTra.GUIManager.Instance.DeHighLightControl<BitLabel>(
							path, "5554_LBL_OwnDisposition");
						
						// The label's highlight is removed now, and the end button is highlighted
						// 0.1 seconds later through SGTimer, using the GUI path, button name and
						// quest id packed by CSPlayer.Hash.
						SGTimer.ReserveFunctions(0.1f, "ReserveBtnHighLight", CSPlayer.Hash("GUIName", path,
						                                                                    "BtnName", "5554_BTN_End",
						                                                                    "QuestID", GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW));
					}
				}
			}
		}
	}
	
	// 2013-08-08_진형 기술 사용
	public void RequestUseDispositionOffense(long formationUNIQID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, formationUNIQID, VarOwnerType.DataVarValueList, myAID);	 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_OFFENSE_DESIRE_SKILL, VarOwnerType.CommandOwnerType, myAID);
	}	

	public void RequestUseDispositionDefense(long formationUNIQID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, formationUNIQID, VarOwnerType.DataVarValueList, myAID);	 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_DEFENSE_DESIRE_SKILL, VarOwnerType.CommandOwnerType, myAID);
	}	
	
	//2점대에서는 프로비젼 정보만 주었음.
	//3점대에서는 자신의 나라에선 수도로 가기때문에
	//프로비젼에 대한 정보는 의미가 없어짐. 일단 자원 인원 이동은
	//수도이동 또는 광장이동 컬으로 사용 할 예정이므로
	//수도 이동 리퀘스트시 프로비젼 정보를 넣지 않아도 될 것으로 보임
	public void RequestMoveCity(long ProID)
	{
		if(CSUtils.IsDebug())
		{
			Debug.Log("ProID = " + ProID);
		}
		long myAID = CSPlayer.Instance.GetAID();
		// The province id is the only parameter of the capital teleport command.
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, ProID, VarOwnerType.DataVarValueList, myAID);	
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_CAPITALTELEPORT, VarOwnerType.CommandOwnerType, myAID);
	}
	
	public void RequestChangeNotice(string notice)
	{
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_UPDATENOTICE;			
		
		SendCommandWithVariableUnicodeString(parameter, 
		                                     notice, VarOwnerType.DataVarValueList, 0);		
	}
	
	//부대 편성 요청
	//#진형 배치/관리_3 [session/player/region/agent_arrange.cpp 상단]
	public void SendRequestOccupation( long assetType, long floor, long subindex, long proID, long useGold)
	{
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, assetType, VarOwnerType.DataVarValueList, myAID);	 
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, floor, VarOwnerType.DataVarValueList, myAID);	 
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER3, subindex, VarOwnerType.DataVarValueList, myAID);	 
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER4, proID, VarOwnerType.DataVarValueList, myAID);
		// useGold is sent as PV_OWNTER_GOLD after the four position parameters.
		SendVarOne((int)PACKETVARIABLE_ID.PV_OWNTER_GOLD, useGold, VarOwnerType.DataVarValueList, myAID);
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_AGENT_ARRANGE, VarOwnerType.CommandOwnerType, myAID);
	}
	
	public void RequestOccupation( long assetType, long floor, long subindex,long proID)
	{
		if(CSUtils.IsDebug())
		{
			Debug.Log("RequestOccupation "+ assetType +" "+ floor+ " "+ subindex);
		}
		
		// The local daily purchase chance is read first. When it is 0, a resource occupation is
		// refused locally with NSYS_ALREADY_OVER_CHANCE and nothing is sent.
		long chance = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(
			0,(long) PLAYERVAR_TYPE.DAILY_PURCHASE_SCHEDULE_CHANCE);
		
		if((int)assetType == GlobalVar.ASSET_TYPE_RESOURCE && chance == 0)
		{
			MsgSystem.Instance.OnMsg("NSYS_ALREADY_OVER_CHANCE");
			return;	
		}
		
		// The request always goes out with useGold 0; the gold amount can only be set by calling
		// SendRequestOccupation directly.
		SendRequestOccupation(assetType, floor, subindex, proID, 0);
		
		long capitalProID;

		CSPlayer.Instance.GetPlayerInfo(
			0).GetPlayerNormalData(
			(long)PLAYERVAR_TYPE.INT_CAPITAL_PROVINCE_ID,out capitalProID);
		
		//2014.05.26 퀘스트 자동완료 -- RequestOccupation 뒤로 뺌
		if((int)assetType == GlobalVar.ASSET_TYPE_RESOURCE && capitalProID == proID)
		{
			CSPlayer.Instance.CheckSpecialQuestComplete(
				GlobalVar.QuestDetailType.OccupyResourceinCapital);
		}
		
		if((int)assetType == GlobalVar.ASSET_TYPE_COURTYARD)
		{
			CSPlayer.Instance.CheckSpecialQuestComplete(
				GlobalVar.QuestDetailType.OccupyCourtyard);
		}
		
		if((int)assetType == GlobalVar.ASSET_TYPE_PRODUCTIONSITE)
		{
			CSPlayer.Instance.CheckSpecialQuestComplete(
				GlobalVar.QuestDetailType.OccupyPrdSite);
		}
		
		if((int)assetType == GlobalVar.ASSET_TYPE_FARM)
		{
			CSPlayer.Instance.CheckSpecialQuestComplete(
				GlobalVar.QuestDetailType.OccupyFarm);
		}
	}
	
	public void RequestRefreshResource(long ProID, long assetType, long Floor, long subindex)
	{
		
		long myAID = CSPlayer.Instance.GetAID();
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("RequestRefreshResource "+ assetType +" "+ Floor+ " "+ subindex);
		}
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, assetType, VarOwnerType.DataVarValueList, myAID);	 
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, Floor, VarOwnerType.DataVarValueList, myAID);	 
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER3, subindex, VarOwnerType.DataVarValueList, myAID);	 		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER4, ProID, VarOwnerType.DataVarValueList, myAID);	
		// The parameter order is asset type, floor and subindex, then the province id, the same
		// order as the occupation request.
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_SPEED_RECOVER_CREDIT, VarOwnerType.CommandOwnerType, myAID);
	}
	
	public void RequestGiveUpResource(long assetType, long Floor, long subindex)
	{
		long myAID = CSPlayer.Instance.GetAID();
		if(CSUtils.IsDebug())
		{
			Debug.Log("RequestGiveUpResource "+ assetType + " " + Floor + " " + subindex);
		}
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, assetType, VarOwnerType.DataVarValueList, myAID);	 
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, Floor, VarOwnerType.DataVarValueList, myAID);	 
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER3, subindex, VarOwnerType.DataVarValueList, myAID);	 		
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_AGENT_RELEASE, VarOwnerType.CommandOwnerType, myAID);
	}

	//궁정인 해방함.
	public void RequestReleaseCourtier(long CourtierAID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		if(CSUtils.IsDebug())
		{
			Debug.Log("RequestReleaseCourtier "+ CourtierAID);
		}
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, CourtierAID, VarOwnerType.DataVarValueList, myAID);
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_COURTIER_RELEASE, VarOwnerType.CommandOwnerType, myAID);
	}
	
	//메일을 로딩함.
	public void RequestLoadMail()
	{
		// While the mail list is on show, CheckRequestMailList is reserved through SGTimer with a
		// 36000-second delay before the list is requested.
		if (CSSupportManager.Instance.CheckOnShow(CSSupportManager.ShowType.MailList))
		{
			SGTimer.ReserveFunctions(36000f, "CheckRequestMailList", null);
		}
		
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, 0, VarOwnerType.DataVarValueList, myAID);	// 일단 0으로 모든 메일 정보 보냄.
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_MAIL_LIST, VarOwnerType.CommandOwnerType, myAID);
	}
	
	 //메일 세부 내용 요청
	 public void RequestDetailInfoOfMail(long MailEID)
	 {
		 long myAID = CSPlayer.Instance.GetAID();
		 SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, MailEID, VarOwnerType.DataVarValueList, myAID);	 
		 SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_MAIL_DETAIL_INFO, VarOwnerType.CommandOwnerType, myAID);		 
		 
		 if(CSUtils.IsDebug())
			{
			   Debug.Log("Reqeust " + MailEID + " RequestDetailInfoOfMail");
		 	}
	 }
	
	 /// 우편의 장수 또는 아이템 을 옮김.
	 public void SendRequestMoveAttatchedData(long MailEID, long type, long
	                                          DataEID, int column)
	 {
		 long myAID = CSPlayer.Instance.GetAID();
		 SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, MailEID, VarOwnerType.DataVarValueList, myAID);	 
		 SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, type, VarOwnerType.DataVarValueList, myAID);	 
		 SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER3, DataEID, VarOwnerType.DataVarValueList, myAID);
		 SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER4, column, VarOwnerType.DataVarValueList, myAID);	
		 SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_MAIL_MOVE_DATA_TO_COLUMN, VarOwnerType.CommandOwnerType, myAID);
	}
	 
	// 메일 쓰기
	 public void SendMail(int dataLength, byte[] Src)
	 {
		 LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		
		 parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_SEND_MAIL;					
		 // The caller's buffer is sent as a binary packet of dataLength bytes, with the local AID
		 // passed as an int owner.
		 SendBinaryPacket(parameter, 
		                  dataLength, 
		                  Src, 
		                  VarOwnerType.DataVarValueList, 
		                  (int)CSPlayer.Instance.GetAID());
	 }
	 
	//우편 삭제
	public void RequestDeleteMail(long EID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, EID, VarOwnerType.DataVarValueList, myAID);	 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_MAIL_DELETE, VarOwnerType.CommandOwnerType, myAID);
	}
	
	//2014_05_05 전체 삭제 추가
	// deleteType ; 1.삭제 2.보관
	public void RequestDeleteAllMaill(long deleteType)
	{
		long myAID = CSPlayer.Instance.GetAID();
		// deleteType is sent as PARAMETER1, with the meanings given in the comment above the
		// method.
		Instance.SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, deleteType, VarOwnerType.DataVarValueList, myAID);	 
		Instance.SendCommandOne((LanvoTra.PacketCommandID)PacketCommandID.PCOMMANDID_CG_REQUEST_MAIL_DELETE_ALL, LanvoTra.VarOwnerType.CommandOwnerType, myAID);
		}

	public void RequestOtherDataInfo(long AID, long ParameterID, int type)
	{
		// type is cast to ChatReqeustType. In the three request cases, the AID being looked up,
		// not the local AID, is passed as the owner of both the parameters and the command.
		switch((ChatReqeustType)type)
		{
		case ChatReqeustType.COMMANDER:{
				SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, AID, VarOwnerType.DataVarValueList, AID);
				SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, ParameterID, VarOwnerType.DataVarValueList, AID);

				SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_SHOW_OTHERS_COMMANDER_INFO, VarOwnerType.CommandOwnerType, AID) ; // send command
			}
			break;
		case ChatReqeustType.ITEM:{
				SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, AID, VarOwnerType.DataVarValueList, AID);
				SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, ParameterID, VarOwnerType.DataVarValueList, AID);
				
				SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_SHOW_OTHERS_WEAPON_INFO, VarOwnerType.CommandOwnerType, AID) ; // send command
			}
			break;
		case ChatReqeustType.USER:
			{
				SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, AID, VarOwnerType.DataVarValueList, AID);
				SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_SHOW_OTHERS_MAIN_COMMANDER_INFO, VarOwnerType.CommandOwnerType, AID) ; // send command												
			}
			break;
		// TERMSOFUSE sends nothing and only updates GUI view 5181 with ParameterID. Unknown types
		// do nothing apart from the debug log.
		case ChatReqeustType.TERMSOFUSE:
			MelbeTra.GUIManager.Instance.UpdateView_5181_GRP_Desc(ParameterID);
			break;
			default:
			break;
		}

		if(CSUtils.IsDebug())
		{
			Debug.Log("ParameterID " + ParameterID);
		}
		
	}
	
	public void RequestChangeLeaderCMD(long CMDID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, CMDID, VarOwnerType.DataVarValueList, myAID);	 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_CHANGE_LEADER, VarOwnerType.CommandOwnerType, myAID);
	}
	
	// 큐스트를 수락한다.
	public void ReqAcceptQuest(long QuestID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, QuestID, VarOwnerType.DataVarValueList, myAID);	 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_ACCEPT_QUEST, VarOwnerType.CommandOwnerType, myAID);	

		if(CSUtils.IsDebug())
		{
			Debug.Log("ReqAcceptQuest "+ QuestID);
		}
		// Highlight checking is turned off, and SGTimer re-runs SwitchCheckHighlight after 1.2
		// seconds. Complete and finish use the same pattern.
		MelbeTra.GUIManager.Instance.SwitchCheckHighlight = false;
		SGTimer.ReserveFunctions(1.2f, "SwitchCheckHighlight", null);
	}
	
	//업적 페이지 언락
	public void ReqAchievePageUnlock()
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		// This command has no parameters; only the local AID is passed as owner.
		SendCommandOne(PacketCommandID. PCOMMANDID_CG_REQUEST_READ_CHANGED_ACHIEVE_QUEST, VarOwnerType.CommandOwnerType, myAID);	
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("ReqAchievePageUnlock");
		}
	}
	
	// 큐스트를 완료한다.
	public void ReqCompleteQuest(long QuestID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, QuestID, VarOwnerType.DataVarValueList, myAID);	 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_COMPLETE_QUEST, VarOwnerType.CommandOwnerType, myAID);	
		MelbeTra.GUIManager.Instance.SwitchCheckHighlight = false;
		SGTimer.ReserveFunctions(1.2f, "SwitchCheckHighlight", null);
	}
	
	// 큐스트를 완료한다.
	public void ReqFinishQuest(long QuestID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, QuestID, VarOwnerType.DataVarValueList, myAID);	 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_FINISH_QUEST, VarOwnerType.CommandOwnerType, myAID);	
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("ReqFinishQuest "+ QuestID);
		}
		
		MelbeTra.GUIManager.Instance.SwitchCheckHighlight = false;
		SGTimer.ReserveFunctions(1.2f, "SwitchCheckHighlight", null);
	}
	
	// 큐스트테이블 Cell 을 지운다. 
	public void ReqDeleteQuestIng(long QuestID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, QuestID, VarOwnerType.DataVarValueList, myAID);	 
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_DELETE_QUEST, VarOwnerType.CommandOwnerType, myAID);	
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("ReqDeleteQuestIng "+ QuestID);
		}
	}
	
	//# 동굴에 갔을때
	public void RequestMakeChannel_Dun(string name, long DungeonID, long password)
	{		
		// Other players' main nation data is reset before asking to enter a dungeon, and again
		// before joining one, but not before leaving.
		CSPlayer.Instance.ResetOtherPlayerMainNationInfo();
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_MAIN_COMMANDER_DUNGEON;			
		
		// par1 and par2 carry the dungeon id and password, while the string payload is the channel
		// name.
		parameter.par1 = DungeonID;
		parameter.par2 = password;
		
		SendCommandWithVariableUnicodeString(parameter,
		                                     name
		                                     , VarOwnerType.DataVarValueList, 0);
	}
	
	/// 동굴 내의 체팅 채널에 참가한다. 서버에서 해당 물리채널로 가는게 아니고 가상의 체널로 가기 때문에 동굴만 호출 한다.
	public void RequestJoinChannel(long channelID, long password)
	{
		CSPlayer.Instance.ResetOtherPlayerMainNationInfo();		
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_JOIN_DUNGEON;			
		
		parameter.par1 = channelID;
		parameter.par2 = password;
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("Join channelID : "+ parameter.par1.ToString());
		}
		// The string payload is a single space; the channel id and password travel in par1 and
		// par2.
		SendCommandWithVariableUnicodeString(parameter, " " 
		                                     , VarOwnerType.DataVarValueList, 0);	
	}
	
	///동굴전용이므로 채널이름은 의미가 없다.(채팅서버에 채널이름에 대한 정보가 없음 모름)
	public void RequestLeaveChannel(long channelID)
	{
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_QUIT_DUNGEON;			
		parameter.par1 = channelID;
		SendCommandWithVariableUnicodeString(parameter, " " 
		                                     , VarOwnerType.DataVarValueList, 0);		
	}
	
	// 2013.10.14 일괄처리 함수 추가
	public void SendVar2AndCommand(PacketCommandID commandID, long par1, long par2)
	{
		// This is a general helper: PARAMETER1 and PARAMETER2 are written, then the given command,
		// all owned by the local AID.
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, par1, VarOwnerType.DataVarValueList, myAID);	
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, par2, VarOwnerType.DataVarValueList, myAID);	
		SendCommandOne(commandID, VarOwnerType.CommandOwnerType, myAID);
	}

	public void RequestEntChangeOption( long cmdID,long varID, long Option)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, cmdID, VarOwnerType.DataVarValueList, myAID);	
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, varID, VarOwnerType.DataVarValueList, myAID);	
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER3, Option, VarOwnerType.DataVarValueList, myAID);	
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_CHANGE_ENT_OPTION, VarOwnerType.CommandOwnerType, myAID);
	}
	
	public void RequestUnPackingCommander(long cmdID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, cmdID, VarOwnerType.DataVarValueList, myAID);	
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_UNPACKING_COMMANDER, VarOwnerType.CommandOwnerType, myAID);
	}
	
	public void RequestPackingCommander(long cmdID)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, cmdID, VarOwnerType.DataVarValueList, myAID);	
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_PACKING_COMMANDER, VarOwnerType.CommandOwnerType, myAID);
	}
	
	public void RequestUnPackingItem(long ItemID, long ItemIndex)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, ItemID, VarOwnerType.DataVarValueList, myAID);	
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, ItemIndex, VarOwnerType.DataVarValueList, myAID);	
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_UNPACKING_WEAPON, VarOwnerType.CommandOwnerType, myAID);
	}

	public void RequestPackingItem( long ItemID, long ItemIndex)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, ItemID, VarOwnerType.DataVarValueList, myAID);	
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, ItemIndex, VarOwnerType.DataVarValueList, myAID);	
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_PACKING_WEAPON, VarOwnerType.CommandOwnerType, myAID);
	}
	
	// 2014.07.09 귓속말 바이너리 패킷으로 변경
	public void SendWhisper(string message , string OtherName)
	{
		//채팅 받은 후 우리가 예약문자로 지정한것들을 치환함.
		message = CSChatManager.Instance.GetExportedChatString(message);
		
		// The length check runs after placeholder substitution and counts characters. A message
		// that is too long is dropped without any message to the user, with only a debug log.
		if(message.Length > GlobalVar.CONST_CHAT_WHISPER_MAX_STRING_NUM)
		{
			if(CSUtils.IsDebug())
			{
				Debug.Log("ChatMsg: is Too Long "+ message);
			}
			return ;
		}
		
		if(CSPlayer.Instance.IsGM() == false)
		{
			// Only the GM check gates the filter here; unlike SendChatting, IsMobage is not
			// consulted.
			message = CSBanString.Instance.GetFiltedContainingBanChat(message);
		}		
		
		int contentsLength = 0;
		// The message is encoded with a limit of 256 and the target name with
		// CONST_CHAT_USERNAME_SIZE. The returned lengths are the byte counts written below.
		byte[] succBuffer = LanvoTra.VarParser.GetByteOfString(message,
		                                                       256, out  contentsLength);
		
		int TargetNameLength = 0;
		byte[] TargetNameBuffer = LanvoTra.VarParser.GetByteOfString(OtherName,
		                                                       GlobalVar.CONST_CHAT_USERNAME_SIZE, out  TargetNameLength);
		
		// 메시지 버퍼에 기록.
		byte[] mailMessageBuffer = new byte[512];										// int(goodsBin) + int(message string length) + int(message string)
		// The buffer layout is name length, message length, name bytes, message bytes. Each
		// PushBack reports the next free offset in AfterIndex, which is copied to CurIndex, so
		// CurIndex ends as the total size sent.
		int CurIndex = 0;
		int AfterIndex = 0;
		
		LanvoTra.VarParser.PushBackLong(TargetNameLength,
		                                out AfterIndex,
		                                CurIndex,
		                                mailMessageBuffer);
		CurIndex = AfterIndex;
		
		LanvoTra.VarParser.PushBackLong(contentsLength,
		                                out AfterIndex,
		                                CurIndex,
		                                mailMessageBuffer);
		CurIndex = AfterIndex;

		LanvoTra.VarParser.PushBackBinary(TargetNameBuffer,
		                                TargetNameLength,
		                                out AfterIndex,
		                                CurIndex,
		                                mailMessageBuffer);
		CurIndex = AfterIndex;

		
		LanvoTra.VarParser.PushBackBinary(succBuffer,
		                                contentsLength,
		                                out AfterIndex,
		                                CurIndex,
		                                mailMessageBuffer);
		CurIndex = AfterIndex;
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("TargetNameLength: "+TargetNameLength);
		}
		if(CSUtils.IsDebug())
		{
			Debug.Log("ContentsLength : "+contentsLength);
		}
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		//메일 버퍼 전송.
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_CHAT_WHISPER_BINARY;
		// Only CurIndex bytes of the 512-byte buffer are sent.
		SendBinaryPacket(parameter, 
		                 CurIndex, 
		                 mailMessageBuffer, 
		                 VarOwnerType.DataVarValueList, 
		                 (int)CSPlayer.Instance.GetAID());			
	}
	
	// 컴피티션 리스트 요청
	public void RequestCompeteList()
	{
		long myAID = CSPlayer.Instance.GetAID();

		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_COMPETITION_LIST, 
		               VarOwnerType.CommandOwnerType, myAID);			
	}
	
	// 컴피티션 대상을 공격한다.
	public void AttackCompeteTarget(long TargetID, long SlotNum)
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, TargetID, VarOwnerType.DataVarValueList, myAID);	
		SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER2, SlotNum, VarOwnerType.DataVarValueList, myAID);	
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_COMPETITION_ATTACK, 
		               VarOwnerType.CommandOwnerType, myAID);	
	}
	
	
	public void RequestCompleteReturn()										// 컴피티션 월드 정복 결과를 요청한다.
	{
		long myAID = CSPlayer.Instance.GetAID();
		
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_COMPETITION_RESULT, 
		               VarOwnerType.CommandOwnerType, myAID);	
	}
	
	// 운영자가 채팅 금지 시킬때 대상 캐릭터이름 요청.
	public void RequestChatBan(string TargetName)
	{
		// The GM buffer layout is the encoded name's length followed by the name bytes. CurIndex
		// is the total written.
		int contentsLength = 0;
		byte[] ChatBanMailBuffer = LanvoTra.VarParser.GetByteOfString(TargetName,
		                                                      GlobalVar.CONST_CHAT_USERNAME_SIZE, out  contentsLength);		
		byte[] mailMessageBuffer = new byte[512];										// int(goodsBin) + int(message string length) + int(message string)
		int CurIndex = 0;
		int AfterIndex = 0;
		LanvoTra.VarParser.PushBackLong(contentsLength,
		                                out AfterIndex,
		                                CurIndex,
		                                mailMessageBuffer);
		CurIndex = AfterIndex;
		LanvoTra.VarParser.PushBackBinary(ChatBanMailBuffer,
		                                  contentsLength,
		                                  out AfterIndex,
		                                  CurIndex,
		                                  mailMessageBuffer);
		CurIndex = AfterIndex;
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("afterindex : "+ CurIndex);
		}
		
		Instance.SendMail(CurIndex, mailMessageBuffer);
		
		//메일 버퍼 전송.
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_GM_CHATUSER_ACTION_BINARY;
		SendBinaryPacket(parameter, 
		                 CurIndex, 
		                 mailMessageBuffer, 
		                 VarOwnerType.DataVarValueList, 
		                 (int)CSPlayer.Instance.GetAID());		
	}
	
	// 운영자가 채팅 금지 시킬때 대상 캐릭터이름 요청.
	public void RequestDeleteChatBan(long banAID)
	{
		long myAID = CSPlayer.Instance.GetAID();
				
		Instance.SendVarOne((int)PACKETVARIABLE_ID.PV_PARAMETER1, banAID, VarOwnerType.DataVarValueList, myAID);	
		Instance.SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_GM_CHATUSER_DELETE,
		               VarOwnerType.CommandOwnerType, myAID);
	}
	
	public void RequestGMUserAction(string TargetName, long Option)
	{	
		int contentsLength = 0;
		byte[] ChatBanMailBuffer = LanvoTra.VarParser.GetByteOfString(TargetName,
		                                                              GlobalVar.CONST_CHAT_USERNAME_SIZE, out  contentsLength);		
		byte[] mailMessageBuffer = new byte[512];										// int(goodsBin) + int(message string length) + int(message string)
		int CurIndex = 0;
		int AfterIndex = 0;
		LanvoTra.VarParser.PushBackLong(contentsLength,
		                                out AfterIndex,
		                                CurIndex,
		                                mailMessageBuffer);
		CurIndex = AfterIndex;
		LanvoTra.VarParser.PushBackBinary(ChatBanMailBuffer,
		                                  contentsLength,
		                                  out AfterIndex,
		                                  CurIndex,
		                                  mailMessageBuffer);
		CurIndex = AfterIndex;
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("afterindex : "+ CurIndex);
		}
		
		Instance.SendMail(CurIndex, mailMessageBuffer);
		
		//메일 버퍼 전송.
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		
		// par1 carries the GM action Option, and the buffer holds the encoded target name.
		parameter.par1 = Option;
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_GM_USER_ACTION_BINARY;
		SendBinaryPacket(parameter, 
		                 CurIndex, 
		                 mailMessageBuffer, 
		                 VarOwnerType.DataVarValueList, 
		                 (int)CSPlayer.Instance.GetAID());		
	}
	
	
	
	public void RequestRecommand(string name)
	{
		if(CSUtils.IsDebug())
		{
			Debug.Log("RequestRecommand : " + name);
		}
		
		LanvoTra.VariableStringPacket_Parameter parameter = new LanvoTra.VariableStringPacket_Parameter();
		
		parameter.commandID = (int)PacketCommandID.PCOMMANDID_CG_REQUEST_COMMEND;
		
		// The recommended user's name travels as the Unicode string, owned by the local AID cast
		// to int.
		Instance.SendCommandWithVariableUnicodeString(parameter,
		                                              name
		                                              , VarOwnerType.DataVarValueList, 
		                                              (int)CSPlayer.Instance.GetAID());
	}
	
	public void RequestRecommanderList()
	{
		SendCommandOne(PacketCommandID.PCOMMANDID_CG_REQUEST_COMMAND_LIST, 
		               VarOwnerType.CommandOwnerType,
		               (int)CSPlayer.Instance.GetAID());		
	}
	
	public void RequestLotteryInfo()
	{
		var mStream = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer outBuffer = new DralaTec.COutputBuffer(mStream);

		// No values are written, so the request is the command with outBuffer.Length() bytes of
		// payload.
		Instance.SendSerialPacket((LanvoTra.PacketCommandID)PacketCommandID.PCOMMANDID_CG_REQ_ALCHEMIST_BUYLIST, outBuffer.Length(), mStream);
	}
	
	public void SendDebugPacket(long type, long val, string text)
	{
		// The debug packet uses the MAX_PACKETSIZE buffer because its ASCII text varies in length.
		// It carries type, then val, then text.
		var mStream = new byte[LanvoTra.VarParser.MAX_PACKETSIZE];
		DralaTec.COutputBuffer outBuffer = new DralaTec.COutputBuffer(mStream);
		
		outBuffer.WriteVariant64(type);
		outBuffer.WriteVariant64(val);
		outBuffer.WriteASCIIString(text);
		
		Instance.SendSerialPacket((LanvoTra.PacketCommandID)PacketCommandID.PCOMMANDID_CG_REQ_DEBUGSET_CLIENT, outBuffer.Length(), mStream);
	}
	
	// 2014.05.21 관심영주 추가
	public void RequestAddWatchedLord(long targetAID)
	{
		var mStream = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer outBuffer = new DralaTec.COutputBuffer(mStream);
		
		outBuffer.WriteVariant64(targetAID);
		
		Instance.SendSerialPacket((LanvoTra.PacketCommandID)PacketCommandID.PCOMMANDID_CG_REQ_WATCH_LIST_ADD, outBuffer.Length(), mStream);
	}

	public void RequestRemoveWatchedLord(long targetAID)
	{
		var mStream = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer outBuffer = new DralaTec.COutputBuffer(mStream);
		
		outBuffer.WriteVariant64(targetAID);
		
		Instance.SendSerialPacket((LanvoTra.PacketCommandID)PacketCommandID.PCOMMANDID_CG_REQ_WATCH_LIST_REMOVE, outBuffer.Length(), mStream);
	}

	public void RequestWatchedLordAutoAttack(long targetAID, long autoAttack)
	{
		var mStream = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer outBuffer = new DralaTec.COutputBuffer(mStream);
		
		outBuffer.WriteVariant64(targetAID);
		// autoAttack is written after the target AID, and the server reads them in that order.
		outBuffer.WriteVariant64(autoAttack);
		
		Instance.SendSerialPacket((LanvoTra.PacketCommandID)PacketCommandID.PCOMMANDID_CG_REQ_WATCH_LIST_AUTOATTACK, outBuffer.Length(), mStream);
	}

	public void RequestWatchedLordAttack(long targetAID)
	{
		var mStream = new byte[LanvoTra.VarParser.PACKETSIZE_64];
		DralaTec.COutputBuffer outBuffer = new DralaTec.COutputBuffer(mStream);
		
		outBuffer.WriteVariant64(targetAID);
		
		Instance.SendSerialPacket((LanvoTra.PacketCommandID)PacketCommandID.PCOMMANDID_CG_REQ_WATCH_LIST_ATTACK, outBuffer.Length(), mStream);
	}
	
	// 2014.08.04 혼돈의장 자동 수호무장 설정
	public void RequestChaosAutoAttack()
	{
		// Passing length 0 and a null buffer sends the command on its own, with no COutputBuffer
		// involved.
		Instance.SendSerialPacket((LanvoTra.PacketCommandID)PacketCommandID.PCOMMANDID_CG_REQ_CAHOS_HERO_MERCENARY_AUTO, 0, null);
	}
	#endregion
}
