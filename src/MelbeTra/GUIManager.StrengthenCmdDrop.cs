#if !UNITY_EDITOR && UNITY_ANDROID
#define BUILD_ON_MOBILE
#endif 
using UnityEngine;
using LanvoTra;

namespace MelbeTra
{	
	//Master(Manager Class)
	public partial class GUIManager
	{
		public void OnDropUpdate_5361_WIN_StrengthenCmd(BitControl control)
		{
			if(CSUtils.IsDebug())
				Debug.Log("OnDropUpdate_5361_WIN_StrengthenCmd");

			if(m_IsStartMasteryCmd)
				return;

			long cmdID = CSPlayer.Instance.SourceKeyValue;
			if(!IsAddMasteryCmd(cmdID))
				return;
				
			var commander = CSPlayer.Instance.GetCommander(cmdID);
			
			if(commander == null)
			{
				return;
			}

			BitWindow window = GetWindow(control);
			GUITAB selectedTab = StrengthenCmdViewController.Instance.GetTab_Current(window);
			if(selectedTab == GUITAB._01)
			{
				if(control.name == "5361_BOX_ResultCmd")
				{
					/* 레벨업 체크 */
					if ( !CSVDataParser.Instance.Check_ReqMix_Commander(commander.GetOriginCMDID()) )
						return;
					
					long curLv = commander.GetVarValue((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_LEVEL_CURRENT);
					long curExp = commander.GetVarValue((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_MASTERYCOUNT);
					
					if(curExp == 0)
					{
						if(curLv == 6)
						{
							MsgSystem.Instance.OnMsg("NSYS_REINFORCE_MAX");
							return;
						}
					}
					else
					{
						if(curLv == 10)
						{
							MsgSystem.Instance.OnMsg("NSYS_REINFORCE_MAX");
							return;
						}
					}
					/* 레벨업 체크 */
					
					
					
					
					if(commander.IsEvolution())
					{
						MsgSystem.Instance.OnMsg("NSYS_REINFORCE_MAX");
						return;
					}
					
					
					if(!Set_5361_CmdBoxKeyValue(control.name, cmdID))
						return;
						
					BitBox box = window.GetControlByType<BitBox>("5361_BOX_ResultCmdRevert");
					if(box != null)
					{
						box.Visible = true;
					}
					
					UpdateContentsGroup(window, control.Parent.name, (long)OBEYPROPERTY_TYPE.OPT_COMMANDER_ID, cmdID);
					Update_5361_GRP_ResultCmdInfo(window, cmdID);
				}
				else
				{
					/* 레벨업 요구조건 체크 */
					long tid = commander.GetOriginCMDID();
					if(tid == 564 || tid == 581)
					{
						MsgSystem.Instance.OnMsg("SYS_CMD_EnhanceMaterial_Impossible",tid);
						return;
					}

					long req1 = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_MIX_1", commander.GetOriginCMDID());
					if( req1 == 2)
					{
						MsgSystem.Instance.OnMsg("NSYS_ECCMD_DISABLE");
						return;
					}

					long reqPlv = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_PLV", commander.GetOriginCMDID());
					if(reqPlv > 0 ) 
					{
						MsgSystem.Instance.OnMsg("NSYS_CMDREINFORCE_DISABLE");
						return;
					}
					/* 레벨업 요구조건 체크 */
					
					
					if(!Set_5361_CmdBoxKeyValue(control.name, cmdID))
						return;
					
					UpdateContentsGroup(window, control.Parent.Parent.name, (long)OBEYPROPERTY_TYPE.OPT_COMMANDER_ID, cmdID);
					Update_5361_GRP_PlusOverGauge(window, cmdID);
					UpdateContentsGroup(window, "5361_GRP_NextCmdInfo", (long)OBEYPROPERTY_TYPE.OPT_COMMANDER_ID, m_SacrificeResultCmdID);
				}
	
				Update_5361_GRP_StrengthenCmdInfo(window);
			}
			else if(selectedTab == GUITAB._02)
			{
				if(control.name == "5361_BOX_TranscendCol")
				{
					if ( !CSVDataParser.Instance.Check_ReqMix_Commander(commander.GetOriginCMDID()) )
						return;
						
					long curGrade = 0;
					commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_LEVEL_CURRENT, out curGrade);

					long curTransceCount = 0;
                    commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_MASTERYCOUNT, out curTransceCount);

					if(curTransceCount > 0)
					{
						MsgSystem.Instance.OnMsg("NSYS_TRANSCEND_MAX");
						return;
					}

					if(commander.IsEvolution())
					{
						MsgSystem.Instance.OnMsg("NSYS_TRANSCEND_MAX");
						return;
					}
					
					if(curGrade < 6)
					{
						MsgSystem.Instance.OnMsg("NSYS_TRANSCEND_CONDITION");
						return;
					}
					
					m_TargetCmdID = cmdID;
					Update_5361_GRP_TranscendResult(window, cmdID);
					
					long cmdGrade = CSCMDBasicInfo.Instance.GetCMDGrade(cmdID);
					
					long key = cmdGrade  * 100;
					
					//전승 타입
					m_MaterialCmdType = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_CMD_TYPE", key);
					
					m_MaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEM_01",key);
					m_MaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEMCOUNT_01",key);
					
					m_MaterialItem2 = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEM_02",key);
					m_MaterialItem2Count = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEMCOUNT_02",key);
					
					m_MaterialItem3 = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEM_03",key);
					m_MaterialItem3Count = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEMCOUNT_03",key);
					
					m_MaterialItem4 = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEM_04",key);
					m_MaterialItem4Count = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEMCOUNT_04",key);
					
					UpdateContentsGroup(window, "5361_GRP_MaterialCmd", 0, m_TargetCmdID);
					Update_5361_GRP_Material(window, key);
					UpdateContentsGroup(window, "5361_GRP_TranscendCmd", 0, cmdID);
				}
				else if(control.name == "5361_BOX_MaterialCmdCol0")
				{
					if(m_TargetCmdID > 0)
					{	
						if(CSUtils.IsDebug())
							Debug.Log("Add Material Cmd");
						
						var targetCmd = CSPlayer.Instance.GetCommander(m_TargetCmdID);
						
						
						long targetTID = 0;
						targetCmd.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_MID, out targetTID);
	
						
						long dropTID = 0;
						commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_MID, out dropTID);
						
						if(targetTID != dropTID)
						{
							if(CSUtils.IsDebug())
								Debug.Log("different cmd");
							return;
						}
						
						if(m_TargetCmdID == cmdID)
						{
							if(CSUtils.IsDebug())
								Debug.Log("same instance");
							return;
						}

						if(!CSPlayer.Instance.IsAttachableCommander(cmdID))
							return;
						
						m_MaterialCmdID = cmdID;
						
						UpdateContentsGroup(window , "5361_GRP_MaterialCmd", 1, m_MaterialCmdID);

						if(CSUtils.IsDebug())
							Debug.Log("Add Material Cmd complete");
					}
				}
	
				Update_5361_GRP_TranscendInfo(window);
			}
			else if(selectedTab == GUITAB._03)
			{
				if(control.name == "5361_BOX_ReviveCol")
				{
					if ( !CSVDataParser.Instance.Check_ReqMix_Commander(commander.GetOriginCMDID()) )
						return;
					
					long curStep, isRevive, isRevival;
					commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_LEVEL_CURRENT, out curStep);
					commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_RVIVAL, out isRevive);
					commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_RVIVAL_COUNT, out isRevival);
		
					if(curStep < 10 || isRevive != 2)
					{
						MsgSystem.Instance.OnMsg("NSYS_REVIVAL_CONDITION");
						return;
					}

					if(isRevival > 0)
					{
						MsgSystem.Instance.OnMsg("NSYS_REVIVAL_MAX");
						return;
					}

					
					m_RTargetCmdID = cmdID;
					
					long cmdGrade = CSCMDBasicInfo.Instance.GetCMDGrade(cmdID);

					long key = cmdGrade * 100;
	
					
					m_RMaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEM_01",key);
					m_RMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEMCOUNT_01",key);
					
					m_RMaterialItem2 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEM_02",key);
					m_RMaterialItem2Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEMCOUNT_02",key);
					
					m_RMaterialItem3 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEM_03",key);
					m_RMaterialItem3Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEMCOUNT_03",key);
					
					m_RMaterialItem4 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEM_04",key);
					m_RMaterialItem4Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEMCOUNT_04",key);
					
					long cmdTID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_CMD_TID",key);
					
					UpdateContentsGroup(window, "5361_GRP_RMaterialCmd", 0, cmdTID);
					Update_5361_GRP_RMaterial(window, key);
					UpdateContentsGroup(window, "5361_GRP_ReviveCmd", 0, m_RTargetCmdID);
				}
				else if(control.name == "5361_BOX_RMaterialCmdCol0")
				{
					if(m_RTargetCmdID > 0)
					{	
						if(CSUtils.IsDebug())
							Debug.Log("Add Material Cmd");
						
						long cmdGrade = CSCMDBasicInfo.Instance.GetCMDGrade(m_RTargetCmdID);
						
						long key = cmdGrade * 100;
						
						
						long dropTID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_CMD_TID",key);
						
						long targetTID = 0;
						commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_MID, out targetTID);
						
						if(dropTID != targetTID)
						{
							if(CSUtils.IsDebug())
								Debug.Log("different cmd");
							return;
						}
						
						if(m_RTargetCmdID == cmdID)
						{
							if(CSUtils.IsDebug())
								Debug.Log("same instance");
							return;
						}

						if(!CSPlayer.Instance.IsAttachableCommander(cmdID))
							return;
						
						m_RMaterialCmdID = cmdID;
						
						UpdateContentsGroup(window , "5361_GRP_RMaterialCmd", 1, m_RMaterialCmdID);

						if(CSUtils.IsDebug())
							Debug.Log("Add Material Cmd complete");
					}
					
				}
				Update_5361_GRP_ReviveInfo(window);
			}
			else if(selectedTab == GUITAB._04)
			{
				if(CSUtils.IsDebug())
					Debug.Log("GUITAB._04");

				if(control.name == "5361_BOX_AwakeCol")
				{
					if ( !CSVDataParser.Instance.Check_ReqMix_Commander(commander.GetOriginCMDID()) )
						return;
						
					long curStep, isRevive, isAwake;
					commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_LEVEL_CURRENT, out curStep);
					commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_RVIVAL, out isRevive);
					commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_RVIVAL_COUNT, out isAwake);
		
					if(curStep < 10 || isRevive != 2 || isAwake != 1)
					{
						MsgSystem.Instance.OnMsg("NSYS_AWAKE_CONDITION");
						return;
					}

					if(isAwake > 1)
					{
						MsgSystem.Instance.OnMsg("NSYS_AWAKE_MAX");
						return;
					}
					
					m_ATargetCmdID = cmdID;
					
					long cmdGrade = CSCMDBasicInfo.Instance.GetCMDGrade(cmdID);

					long key = cmdGrade * 100;
	
					
					m_AMaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEM_01",key);
					m_AMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEMCOUNT_01",key);
					
					m_AMaterialItem2 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEM_02",key);
					m_AMaterialItem2Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEMCOUNT_02",key);
					
					m_AMaterialItem3 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEM_03",key);
					m_AMaterialItem3Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEMCOUNT_03",key);
					
					m_AMaterialItem4 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEM_04",key);
					m_AMaterialItem4Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEMCOUNT_04",key);
					
					long cmdTID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_CMD_TID",key);
					
					UpdateContentsGroup(window, "5361_GRP_AMaterialCmd", 0, cmdTID);
					Update_5361_GRP_AMaterial(window, key);
					UpdateContentsGroup(window, "5361_GRP_AwakeCmd", 0, m_ATargetCmdID);
				}
				else if(control.name == "5361_BOX_AMaterialCmdCol0")
				{
					if(m_ATargetCmdID > 0)
					{	
						if(CSUtils.IsDebug())
							Debug.Log("Add Material Cmd");
						
						long cmdGrade = CSCMDBasicInfo.Instance.GetCMDGrade(m_ATargetCmdID);
						
						long key = cmdGrade * 100;
						
						
						long dropTID = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_CMD_TID",key);
						
						long targetTID = 0;
						commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_MID, out targetTID);
						
						if(dropTID != targetTID)
						{
							if(CSUtils.IsDebug())
								Debug.Log("different cmd");
							return;
						}
						
						if(m_ATargetCmdID == cmdID)
						{
							if(CSUtils.IsDebug())
								Debug.Log("same instance");
							return;
						}

						if(!CSPlayer.Instance.IsAttachableCommander(cmdID))
							return;
						
						m_AMaterialCmdID = cmdID;
						
						UpdateContentsGroup(window , "5361_GRP_AMaterialCmd", 1, m_AMaterialCmdID);

						if(CSUtils.IsDebug())
							Debug.Log("Add Material Cmd complete");
					}
					
				}
				Update_5361_GRP_AwakeInfo(window);
			}
			else if(selectedTab == GUITAB._05)
			{
				if(CSUtils.IsDebug())
					Debug.Log("GUITAB._05: " + cmdID);
				
				if(control.name == "5361_BOX_EvolutionCol")
				{
					if ( !CSVDataParser.Instance.Check_ReqMix_Commander(commander.GetOriginCMDID()) )
						return;


					long curStep, isRevive, isEvol;
					commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_LEVEL_CURRENT, out curStep);
					commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_RVIVAL, out isRevive);
					commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_RVIVAL_COUNT, out isEvol);
		
					if(curStep < 10 || isRevive != 2 || isEvol != 2)
					{
						MsgSystem.Instance.OnMsg("NSYS_EVOLUTION_CONDITION");
						return;
					}

					if(isEvol > 2)
					{
						MsgSystem.Instance.OnMsg("NSYS_EVOLUTION_MAX");
						return;
					}

					
					m_EVTargetCmdID = cmdID;
					
					long cmdGrade = CSCMDBasicInfo.Instance.GetCMDGrade(cmdID);
					
					long cmdTID = CSCMDBasicInfo.Instance.GetCMDTID(cmdID);

					long key = cmdGrade * 100;

					long collectivePower = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE_TMOS", cmdTID);
					if( collectivePower == 1)
					{
						m_EVMaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_01_1",key);
						m_EVMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_01_1",key);
					}
					else if(collectivePower == 2)
					{
						m_EVMaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_01_2",key);
						m_EVMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_01_2",key);
					}
					else
					{
						m_EVMaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_01_3",key);
						m_EVMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_01_3",key);
					}
					if(CSUtils.IsDebug())
						Debug.Log("진화 재료 1번 아이템 아이디:" + m_EVMaterialItem1 + ", 갯수:" + m_EVMaterialItem1Count+", 타입:"+collectivePower);
					
					m_EVMaterialItem2 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_02",key);
					m_EVMaterialItem2Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_02",key);
					
					m_EVMaterialItem3 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_03",key);
					m_EVMaterialItem3Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_03",key);
					
					m_EVMaterialItem4 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_04",key);
					m_EVMaterialItem4Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_04",key);
					
					long cmdStrengthLv = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_CMD_STRENGTH_LV",key);
					
					UpdateContentsGroup(window, "5361_GRP_EVMaterialCmd", 0, cmdTID);
                    UpdateContentsGroup(window, "5361_GRP_SelectCmdCondition", 0, cmdTID );
                    Update_5361_GRP_EVMaterial(window, key);
					UpdateContentsGroup(window, "5361_GRP_EvolutionCmd", 0, m_EVTargetCmdID);
				}
				else if(control.name == "5361_BOX_EVMaterialCmdCol0")
				{
					if(m_EVTargetCmdID > 0)
					{	
						if(CSUtils.IsDebug())
							Debug.Log("Add Material Cmd");
						
						long cmdGrade = CSCMDBasicInfo.Instance.GetCMDGrade(m_EVTargetCmdID);
						long cmdTID = CSCMDBasicInfo.Instance.GetCMDTID(m_EVTargetCmdID);
						
						long key = cmdGrade * 100;
						
						long strengthLv = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_CMD_STRENGTH_LV",key);
						
						long targetTID = 0;
						commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_MID, out targetTID);
						
						long cmdLv = 0;
						commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_LEVEL_CURRENT, out cmdLv);
						
						
						long cmdIsEvo = 0;
						commander.GetData((long)OBEYPROPERTY_TYPE.OPT_COMMANDER_RVIVAL_COUNT, out cmdIsEvo);
						
						if(cmdTID != targetTID)
						{
							if(CSUtils.IsDebug())
								Debug.Log("같은 장수를 재료로 사용 해야 합니다. 타겟 장수 아이디"+cmdTID+", 재료 장수아이디:"+targetTID);
							MsgSystem.Instance.OnMsg("NSYS_EVOLUTION_NOTENOUGH_SAME_MATERIAL_CMD");
							return;
						}
						
						if(cmdIsEvo == 0 && cmdLv < strengthLv)
						{
							if(CSUtils.IsDebug())
								Debug.Log("different 장수 강화 레벨 cmd:"+cmdLv+", req_stringth_lv"+strengthLv);
							MsgSystem.Instance.OnMsg("NSYS_EVOLUTION_NOTENOUGH_STRENGTH_LV2", strengthLv);
							return;
						}

						
						if(m_EVTargetCmdID == cmdID)
						{
							if(CSUtils.IsDebug())
								Debug.Log("same instance");
							return;
						}

						if(!CSPlayer.Instance.IsAttachableCommander(cmdID))
							return;
						
						m_EVMaterialCmdID = cmdID;
						
						UpdateContentsGroup(window , "5361_GRP_EVMaterialCmd", 1, m_EVMaterialCmdID);

						if(CSUtils.IsDebug())
							Debug.Log("Add Material Cmd complete");
					}
					
				}
				Update_5361_GRP_EvolutionInfo(window);
			}
		}
		
	}
}
