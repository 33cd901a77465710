/*
 * Handles right-clicks that pick or drop commanders in window 5361, across five tabs. Each tab
 * keeps a target ID field and a material ID field on this partial class. The first accepted click
 * in a tab fills the target after checks against commander values and CSV rows. For tabs _02 to
 * _05 it also loads item and count pairs from a table row keyed by grade times 100, and later
 * clicks fill the material slot. The RightClickUpdate_5361_GRP_* handlers and the Reset methods
 * zero those fields and redraw the groups, while the private helpers read mastery experience
 * values from the CMDMastery and CMDProvide tables.
 */
using UnityEngine;

using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra 
{
	public partial class GUIManager
	{
		//장수 버튼 클릭 // 우클릭
		public void RightClickUpdate_5361_TXT_KindOfCmd(BitWindow window, long cmdID)
		{
			// While m_IsStartMasteryCmd is set, every tab ignores right-clicks and no selection
			// field can change. Reset_5361_GRP_SacrificeCmd is where this file clears the flag.
			if( m_IsStartMasteryCmd == true )
				return;

			// A false result here ends the click before any tab is consulted, so no field or group
			// changes.
			if( IsAddMasteryCmd(cmdID) == false )
				return;

			Commander cmdInfo = CSPlayer.Instance.GetCommander(cmdID);
			// Returning on null keeps cmdInfo non-null for every branch below. Any tab other than
			// _01 to _05 falls through all branches and does nothing.
			if ( cmdInfo == null )
				return;

			GUITAB tab = StrengthenCmdViewController.Instance.GetTab_Current(window);
			if (tab == GUITAB._01) 
			{
				// A positive m_SacrificeResultCmdID means the target is already chosen, so this
				// click adds a sacrifice. Otherwise the click picks the target.
				if(m_SacrificeResultCmdID > 0)
				{
					//장수 강화시 재료 장수 추가
					long origin_cmd_id = cmdInfo.GetOriginCMDID ();
					
					// Only these two origin IDs are refused outright. The message receives the
					// origin ID as its argument.
					if( origin_cmd_id == 564 || origin_cmd_id == 581 )
					{
						// 강화재료특수장수는 강화재료로 사용할 수 없습니다.
						MsgSystem.Instance.OnMsg("SYS_CMD_EnhanceMaterial_Impossible", origin_cmd_id);
						return;
					}
					
					long cmd_req_mix = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_MIX_1", cmdInfo.GetOriginCMDID () );
					// The CMD_REQ_MIX_1 column of the commander's Commander2 row is read by origin
					// ID. Only the value 2 blocks the commander here.
					if( cmd_req_mix == 2 )
					{// 하우스 이벤트 장수는 이벤트에서만 사용가능 합니다.
						MsgSystem.Instance.OnMsg("NSYS_ECCMD_DISABLE");
						return;
					}
					long nCMD_REQ_PLV = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_PLV", cmdInfo.GetOriginCMDID () );
					
					// Any positive CMD_REQ_PLV blocks use as a sacrifice. Zero or a negative value
					// lets the commander through.
					if( nCMD_REQ_PLV > 0 )
					{// 강화처리소가 생성되지 않은 장수입니다.
						MsgSystem.Instance.OnMsg("NSYS_CMDREINFORCE_DISABLE");
						return;
					}
					
					
					// A commander failing this check is dropped silently, with no message and no
					// gauge or preview refresh.
					if( CSPlayer.Instance.IsAttachableCommander( cmdID )== true)
					{
						// Slots fill in order 1 to 4, each taking the first field that still holds
						// zero. A fifth attachable commander only gets the no-more message.
						if( m_SacrificeCmdID1 == 0)
						{
							m_SacrificeCmdID1 = cmdID;
							UpdateContentsGroup( window, "5361_GRP_CmdSlot1", (long)eCommanderInfo_01.CMD_INDX, cmdID );
						}
						else if( m_SacrificeCmdID2 == 0)
						{
							m_SacrificeCmdID2 = cmdID;
							UpdateContentsGroup( window, "5361_GRP_CmdSlot2", (long)eCommanderInfo_01.CMD_INDX, cmdID );
						}
						else if( m_SacrificeCmdID3 == 0)
						{
							m_SacrificeCmdID3 = cmdID;
							UpdateContentsGroup( window, "5361_GRP_CmdSlot3", (long)eCommanderInfo_01.CMD_INDX, cmdID );
						}
						else if( m_SacrificeCmdID4 == 0)
						{
							m_SacrificeCmdID4 = cmdID;
							UpdateContentsGroup( window, "5361_GRP_CmdSlot4", (long)eCommanderInfo_01.CMD_INDX, cmdID );
						}
						else
						{
							MsgSystem.Instance.OnMsg("TEXTBOX_NOMORE_SELLBLOCK" );
						}
						// These two calls sit after the slot chain, so they still run when all
						// four slots were already full.
						Update_5361_GRP_PlusOverGauge( window, cmdID );
						UpdateContentsGroup( window, "5361_GRP_NextCmdInfo", (long)eCommanderInfo_01.CMD_INDX, m_SacrificeResultCmdID );
					}
				}
				else
				{
					// 장수 강화 조건 체크
					if(CSVDataParser.Instance.Check_ReqMix_Commander( cmdInfo.GetOriginCMDID() ) == false)
						return;

					// 장수 강화 조건 체크
					long nCmdPromo = cmdInfo.GetVarValue( (long)eCommanderInfo_01.CMD_PROMO );
					// The promo cap depends on the awake number: 6 when CMD_AWAKE_NUM is 0,
					// otherwise 10. For example, promo 6 with awake 0 is refused, while promo 6
					// with awake 1 passes.
					long nAwakeNum = cmdInfo.GetVarValue( (long)eCommanderInfo_02.CMD_AWAKE_NUM );
					
					if(nAwakeNum == 0)
					{
						if( nCmdPromo == 6 )
						{
							MsgSystem.Instance.OnMsg("NSYS_REINFORCE_MAX");
							return;
						}
					}
					else
					{
						if( nCmdPromo == 10 )
						{
							MsgSystem.Instance.OnMsg("NSYS_REINFORCE_MAX");
							return;
						}
					}
					
					// 특전 장수는 강화 할수 없습니다.
					if(cmdInfo.IsEvolution())
					{
						// An IsEvolution commander gets the same max message as one at the promo
						// cap.
						MsgSystem.Instance.OnMsg("NSYS_REINFORCE_MAX");
						return;
					}

					// Storing the target first matters, because from now on clicks in this tab
					// take the sacrifice branch.
					m_SacrificeResultCmdID = cmdID;
					Update_5361_GRP_ResultCmdInfo( window, cmdID );
					
					BitBox cmdBox = window.GetControlByType<BitBox>("5361_BOX_ResultCmdRevert");
					// The revert box is shown only if the window holds that control; otherwise the
					// step is skipped.
					if( cmdBox != null) {
						cmdBox.Visible = true;
					}
					
					UpdateContentsGroup( window, "5361_GRP_ResultCmd", (long)eCommanderInfo_01.CMD_INDX, cmdID );
				}
				// Reached only when no check returned early, so a refused click leaves the info
				// panel as it was.
				Update_5361_GRP_StrengthenCmdInfo(window);
			}
			else if (tab == GUITAB._02) 
			{
				// A positive m_TargetCmdID means the target is set and this click supplies the
				// material.
				if(m_TargetCmdID > 0)
				{
					// 장수 초월 재료 장수 추가
					if( CSUtils.IsDebug() == true )
						Debug.Log( "Add Material Cmd" );
					
					Commander targetInfo = CSPlayer.Instance.GetCommander(m_TargetCmdID);
					
					long nTargetCMDTribe;
					// Target and material must share CMD_TRIBE. For example, target tribe 3 and
					// material tribe 4 returns with only a debug log and no user message.
					targetInfo.GetData((long)eCommanderInfo_01.CMD_TRIBE, out nTargetCMDTribe);
					
					long nCMD_Tribe;
					cmdInfo.GetData((long)eCommanderInfo_01.CMD_TRIBE, out nCMD_Tribe);
					
					if( nTargetCMDTribe != nCMD_Tribe )
					{
						if( CSUtils.IsDebug() == true )
							Debug.Log( "different cmd" );
						
						return;
					}					
					
					// The target can't be its own material. This test comes after the tribe test,
					// which the target would always pass.
					if( m_TargetCmdID == cmdID )
					{
						if( CSUtils.IsDebug() == true )
							Debug.Log( "same instance" );						     
						return;
					}
					
					// 장착 가능 장수 체크
					if( CSPlayer.Instance.IsAttachableCommander( cmdID ) == false )
						return;
					
					// There is a single material slot, so a later valid click replaces any earlier
					// m_MaterialCmdID.
					m_MaterialCmdID = cmdID; 
					UpdateContentsGroup( window, "5361_GRP_MaterialCmd", 1, m_MaterialCmdID );
										
					
					if( CSUtils.IsDebug() == true )
						Debug.Log( "Add Material Cmd complete" );
				} 
				else 
				{
					// 장수 초월 조건 체크
					if(CSVDataParser.Instance.Check_ReqMix_Commander( cmdInfo.GetOriginCMDID() ) == false)
						return;
					
					// 장수 초월 조건 체크
					long nAwakeCount;
					// CMD_PROMO is read into nAwakeCount, and that value is compared with 6 below.
					cmdInfo.GetData( (long)eCommanderInfo_01.CMD_PROMO, out nAwakeCount );
					
					// +10 체크
					long nAwakeNum;
					cmdInfo.GetData( (long)eCommanderInfo_02.CMD_AWAKE_NUM, out nAwakeNum );
					
					// The checks run in order: awake number, then evolution, then promo. A
					// commander failing several of them sees the max message first.
					if( nAwakeNum > 0 )
					{
						MsgSystem.Instance.OnMsg("NSYS_TRANSCEND_MAX");
						return;
					}
					
					// 변신재 장수 체크
					if(cmdInfo.IsEvolution())
					{						
						MsgSystem.Instance.OnMsg("NSYS_TRANSCEND_MAX");
						return;
					}	
					
					// For example, promo 5 gives NSYS_TRANSCEND_CONDITION. Promo 6 with awake
					// number 0 and no evolution is accepted.
					if( nAwakeCount < 6 )
					{
						MsgSystem.Instance.OnMsg("NSYS_TRANSCEND_CONDITION");
						return;
					}
					
					// The target is stored before the table values are loaded, so the material
					// branch is active even while the redraws below run.
					m_TargetCmdID = cmdID;
					Update_5361_GRP_TranscendResult( window, cmdID );
					
					// 외형 장수 필요 데이터 세팅
					long nCMDGrade = CSCMDBasicInfo.Instance.GetCMDGrade(cmdID);
					// The reference key is grade times 100. For example, grade 3 selects row 300,
					// and the revival, awake and evolution flows use the same scheme.
					long nReferenceKey = nCMDGrade * 100;
					
					// Among the four material types, only m_MaterialCmdType is loaded from a table
					// in this file. The Reset methods only zero the others.
					m_MaterialCmdType = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_CMD_TYPE", nReferenceKey);
					
					// 재료 아이템 세팅
					m_MaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEM_01", nReferenceKey);
					// Four item and count pairs come from the same row. Update_5361_GRP_Material
					// gets that row key and is the drawing step that follows.
					m_MaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEMCOUNT_01", nReferenceKey);
					m_MaterialItem2 = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEM_02", nReferenceKey);
					m_MaterialItem2Count = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEMCOUNT_02", nReferenceKey);
					m_MaterialItem3 = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEM_03", nReferenceKey);
					m_MaterialItem3Count = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEMCOUNT_03", nReferenceKey);
					m_MaterialItem4 = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEM_04", nReferenceKey);
					m_MaterialItem4Count = CSVDataParser.Instance.GetCSVIntData("CMDTranscend", "CMD_TSD_ITEMCOUNT_04", nReferenceKey);
					
					// The material group is drawn in mode 0 with the target's own ID. Clearing the
					// material in RightClickUpdate_5361_GRP_TranscendInfo restores exactly this
					// view.
					UpdateContentsGroup( window, "5361_GRP_MaterialCmd", 0, m_TargetCmdID );
					Update_5361_GRP_Material(window, nReferenceKey);					
					UpdateContentsGroup( window, "5361_GRP_TranscendCmd", 0, cmdID );
				}
				Update_5361_GRP_TranscendInfo(window);
			} 
			else if (tab == GUITAB._03) 
			{
				// On the revival tab, a material's CMD_TRIBE must equal the CMD_RV_CMD_TID value
				// of the target's grade row.
				if(m_RTargetCmdID > 0)
				{
					//장수 부활 철수 재료 장수 추가
					if( CSUtils.IsDebug() == true )
						Debug.Log( "Add Material Cmd" );
					
					long temp1 = CSCMDBasicInfo.Instance.GetCMDGrade(m_RTargetCmdID);
					long temp2 = temp1 * 100;					
					// For example, a target of grade 4 gives row 400. The material's tribe must
					// match that row's CMD_RV_CMD_TID, or the click returns with only a debug log.
					long temp3 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_CMD_TID", temp2);
					
					long cmdTID;
					cmdInfo.GetData((long)eCommanderInfo_01.CMD_TRIBE, out cmdTID);
					
					if( temp3 != cmdTID )
					{
						if( CSUtils.IsDebug() == true )
							Debug.Log( "different cmd" );
						
						return;
					}					
					
					// The target is refused as its own material, with only a debug log.
					if( m_RTargetCmdID == cmdID )
					{
						if( CSUtils.IsDebug() == true )
							Debug.Log( "same instance" );						     
						return;
					}
					
					// 장착 가능 장수 체크
					if( CSPlayer.Instance.IsAttachableCommander( cmdID ) == false )
						return;
					
					// A later valid click overwrites the single revival material slot.
					m_RMaterialCmdID = cmdID; 
					UpdateContentsGroup( window, "5361_GRP_RMaterialCmd", 1, m_RMaterialCmdID );

					
					if( CSUtils.IsDebug() == true )
						Debug.Log( "Add Material Cmd complete" );
				} 
				else 
				{
					// 장수 부활 조건 체크
					if(CSVDataParser.Instance.Check_ReqMix_Commander( cmdInfo.GetOriginCMDID() ) == false)
						return;
					
					// 장수 부활 조건 체크
					long nLevel;
					cmdInfo.GetData( (long)eCommanderInfo_01.CMD_PROMO, out nLevel );
					
					long nItem;
					cmdInfo.GetData( (long)eCommanderInfo_01.CMD_ITEM, out nItem );
					
					long nRevivalCount;
					// Revival requires promo of at least 10, CMD_ITEM exactly 2 and no earlier
					// revival. For example, promo 10, item 2 and revival 0 is accepted, while
					// revival 1 gets NSYS_REVIVAL_MAX.
					cmdInfo.GetData( (long)eCommanderInfo_02.CMD_REVIVAL_NUM, out nRevivalCount );
					
					if( nLevel < 10  || nItem != 2 )
					{						
						MsgSystem.Instance.OnMsg("NSYS_REVIVAL_CONDITION");
						return;
					}					
					// 부활 가능 횟수 체크.
					if( nRevivalCount > 0 )
					{						
						MsgSystem.Instance.OnMsg("NSYS_REVIVAL_MAX");
						return;
					}					
					// Once this is set, the next click in this tab takes the material branch
					// above.
					m_RTargetCmdID = cmdID;
					
					// 장수 부활 필요 재료 정보 가져 오기.
					long nCMDGrade = CSCMDBasicInfo.Instance.GetCMDGrade(cmdID);				
					long nReferenceKey = nCMDGrade * 100;
					
					m_RMaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEM_01", nReferenceKey);
					m_RMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEMCOUNT_01", nReferenceKey);
					m_RMaterialItem2 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEM_02", nReferenceKey);
					m_RMaterialItem2Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEMCOUNT_02", nReferenceKey);
					m_RMaterialItem3 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEM_03", nReferenceKey);
					m_RMaterialItem3Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEMCOUNT_03", nReferenceKey);
					m_RMaterialItem4 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEM_04", nReferenceKey);
					m_RMaterialItem4Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_ITEMCOUNT_04", nReferenceKey);

					// The material slot is drawn with this table value instead of a player
					// commander ID. RightClickUpdate_5361_GRP_ReviveInfo redraws the same value
					// when the material is removed.
					long key = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_CMD_TID", nReferenceKey);
								
					UpdateContentsGroup( window, "5361_GRP_RMaterialCmd", 0, key );
					Update_5361_GRP_RMaterial(window, nReferenceKey);	
					
					// The target group shows the player's commander, and the material group shows
					// the table value.
					UpdateContentsGroup( window, "5361_GRP_ReviveCmd", 0, m_RTargetCmdID );

				}
				Update_5361_GRP_ReviveInfo(window);
			}
			else if (tab == GUITAB._04) 
			{
				// The awake tab mirrors the revival flow but reads the CMD_AW_ columns of the
				// CMDRevival table.
				if(m_ATargetCmdID > 0)
				{
					//장수 변신재 철수 재료 장수 추가
					if( CSUtils.IsDebug() == true )
						Debug.Log( "Add Material Cmd" );
					
					long temp1 = CSCMDBasicInfo.Instance.GetCMDGrade(m_ATargetCmdID);
					long temp2 = temp1 * 100;					
					// The material's CMD_TRIBE must equal CMD_AW_CMD_TID from the row at the
					// target's grade times 100.
					long temp3 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_CMD_TID", temp2);
					
					long cmdTID;
					cmdInfo.GetData((long)eCommanderInfo_01.CMD_TRIBE, out cmdTID);
					
					if( temp3 != cmdTID )
					{
						if( CSUtils.IsDebug() == true )
							Debug.Log( "different cmd" );
						
						return;
					}					
					
					if( m_ATargetCmdID == cmdID )
					{
						if( CSUtils.IsDebug() == true )
							Debug.Log( "same instance" );						     
						return;
					}
					
					// 장착 가능 장수 체크
					if( CSPlayer.Instance.IsAttachableCommander( cmdID ) == false )
						return;
					
					// The single awake material slot is overwritten by each later valid click.
					m_AMaterialCmdID = cmdID; 
					UpdateContentsGroup( window, "5361_GRP_AMaterialCmd", 1, m_AMaterialCmdID );

					
					if( CSUtils.IsDebug() == true )
						Debug.Log( "Add Material Cmd complete" );
				} 
				else 
				{
					// 장수 변신 조건 체크
					if(CSVDataParser.Instance.Check_ReqMix_Commander( cmdInfo.GetOriginCMDID() ) == false)
						return;
					
					// 장수 변신 조건 체크
					long nLevel;
					cmdInfo.GetData( (long)eCommanderInfo_01.CMD_PROMO, out nLevel );
					
					long nItem;
					cmdInfo.GetData( (long)eCommanderInfo_01.CMD_ITEM, out nItem );
					
					long nAwakeCount;
					cmdInfo.GetData( (long)eCommanderInfo_02.CMD_REVIVAL_NUM, out nAwakeCount );
					
					// Awake requires promo of at least 10, CMD_ITEM exactly 2 and CMD_REVIVAL_NUM
					// exactly 1. For example, a revival count of 0 or 2 gets NSYS_AWAKE_CONDITION.
					if( nLevel < 10  || nItem != 2 || nAwakeCount != 1)
					{						
						MsgSystem.Instance.OnMsg("NSYS_AWAKE_CONDITION");
						return;
					}		
					
					if( nAwakeCount > 1 )
					{						
						MsgSystem.Instance.OnMsg("NSYS_AWAKE_MAX");
						return;
					}
					
					// The target is set before its material data is read. The next click in this
					// tab then fills the material.
					m_ATargetCmdID = cmdID;
					
					// 장수 변신 필요 재료 정보 가져 오기.
					long nCMDGrade = CSCMDBasicInfo.Instance.GetCMDGrade(cmdID);				
					long nReferenceKey = nCMDGrade * 100;
					
					m_AMaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEM_01", nReferenceKey);
					m_AMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEMCOUNT_01", nReferenceKey);
					m_AMaterialItem2 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEM_02", nReferenceKey);
					m_AMaterialItem2Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEMCOUNT_02", nReferenceKey);
					m_AMaterialItem3 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEM_03", nReferenceKey);
					m_AMaterialItem3Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEMCOUNT_03", nReferenceKey);
					m_AMaterialItem4 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEM_04", nReferenceKey);
					m_AMaterialItem4Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_ITEMCOUNT_04", nReferenceKey);
					
					// Like revival, the material slot starts out showing the table value
					// CMD_AW_CMD_TID for this grade row.
					long key = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_CMD_TID", nReferenceKey);
					
					UpdateContentsGroup( window, "5361_GRP_AMaterialCmd", 0, key );
					Update_5361_GRP_AMaterial(window, nReferenceKey);	
					
					UpdateContentsGroup( window, "5361_GRP_AwakeCmd", 0, m_ATargetCmdID );
					
				}
				Update_5361_GRP_AwakeInfo(window);
			}
			else if (tab == GUITAB._05) 
			{
				// On the evolution tab, the material must have the target's table ID. If the
				// material has no revival, it must also reach the strength level from the target's
				// grade row.
				if(m_EVTargetCmdID > 0)
				{
					//장수 진화 철수 재료 장수 추가
					if( CSUtils.IsDebug() == true )
						Debug.Log( "Add Material Cmd" );
					
					long temp1 = CSCMDBasicInfo.Instance.GetCMDGrade(m_EVTargetCmdID); // 타겟장수 등급
					long cmd_tid = CSCMDBasicInfo.Instance.GetCMDTID(m_EVTargetCmdID); // 타겟 장수 테이블 아이디

					long temp2 = temp1 * 100;					
					// For example, a target of grade 5 reads row 500. If that row requires 8 and
					// the material has promo 7 with revival count 0, the message carries 8.
					long tempReqStrengthLv = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_CMD_STRENGTH_LV", temp2);
					
					long cmdTID;
					cmdInfo.GetData((long)eCommanderInfo_01.CMD_TRIBE, out cmdTID); // 재료 장수 테이블 아이디
					
					long cmdStrengthLV;
					cmdInfo.GetData((long)eCommanderInfo_01.CMD_PROMO, out cmdStrengthLV); // 재료장수 강화 레벨

					long cmdAwakenum;
					cmdInfo.GetData((long)eCommanderInfo_02.CMD_REVIVAL_NUM, out cmdAwakenum); // 재료장수 변신 횟수
					
					// Unlike tabs _02 to _04, a mismatch here also shows the player a message
					// rather than only logging.
					if( cmd_tid != cmdTID )
					{
						if( CSUtils.IsDebug() == true )
							Debug.Log( "같은 장수를 재료로 사용 해야 합니다. 타겟 장수 아이디" + cmd_tid +", 재료 장수아이디:"+ cmdTID );						     
						MsgSystem.Instance.OnMsg("NSYS_EVOLUTION_NOTENOUGH_SAME_MATERIAL_CMD");
						return;
					}	

					// The level requirement applies only when the material's revival count is 0. A
					// material with any revival skips it.
					if( cmdAwakenum == 0){
						if( cmdStrengthLV < tempReqStrengthLv )
						{
							if( CSUtils.IsDebug() == true )
								Debug.Log( "different 장수 강화 레벨 cmd:"+ cmdStrengthLV + ", req_stringth_lv"+ tempReqStrengthLv);						     
							MsgSystem.Instance.OnMsg("NSYS_EVOLUTION_NOTENOUGH_STRENGTH_LV2", tempReqStrengthLv);
							return;
						}	
					}				

					// The self-check runs last, after the table ID and level tests.
					if( m_EVTargetCmdID == cmdID )
					{
						if( CSUtils.IsDebug() == true )
							Debug.Log( "same instance" + m_EVTargetCmdID);		
						return;
					}
					
					// 장착 가능 장수 체크
					if( CSPlayer.Instance.IsAttachableCommander( cmdID ) == false )
						return;
					
					// The single evolution material slot is overwritten by each later valid click.
					m_EVMaterialCmdID = cmdID; 
					UpdateContentsGroup( window, "5361_GRP_EVMaterialCmd", 1, m_EVMaterialCmdID );
					
					if( CSUtils.IsDebug() == true )
						Debug.Log( "Add Material Cmd complete" );
				} 
				else 
				{
					if( CSUtils.IsDebug() == true )
						Debug.Log( "타겟 장수 추가 시도 1 ");	

					// 장수 진화 조건 체크
					if(CSVDataParser.Instance.Check_ReqMix_Commander( cmdInfo.GetOriginCMDID() ) == false)
						return;
					
					// 장수 진화 조건 체크
					long cmdPromo;
					cmdInfo.GetData( (long)eCommanderInfo_01.CMD_PROMO, out cmdPromo );
					
					long nItem;
					cmdInfo.GetData( (long)eCommanderInfo_01.CMD_ITEM, out nItem );
					
					long cmdAwakenum;
					cmdInfo.GetData( (long)eCommanderInfo_02.CMD_REVIVAL_NUM, out cmdAwakenum );
					
					// Evolution requires promo of at least 10, CMD_ITEM exactly 2 and
					// CMD_REVIVAL_NUM exactly 2. Any other count gets NSYS_EVOLUTION_CONDITION.
					if( cmdPromo < 10  || nItem != 2 || cmdAwakenum != 2)
					{						
						MsgSystem.Instance.OnMsg("NSYS_EVOLUTION_CONDITION");
						return;
					}		
					
					if( cmdAwakenum > 2 )
					{						
						MsgSystem.Instance.OnMsg("NSYS_EVOLUTION_MAX");
						return;
					}
					
					// Setting the target switches later clicks in this tab to the material branch.
					m_EVTargetCmdID = cmdID;
					
					// 진화 장수 필요 재료 정보 가져 오기.
					long temp1 = CSCMDBasicInfo.Instance.GetCMDGrade(cmdID); // 장수 등급
					long cmd_tid =CSCMDBasicInfo.Instance.GetCMDTID(cmdID); // 장수 테이블 아이디
					long temp2 = temp1 * 100;					
					long cmdEvolutionType = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE_TMOS", cmd_tid);// 1이면 머리. 2이면몸통. 3이면 사지

					// Only item 1 depends on CMD_TYPE_TMOS. Any value other than 1 or 2, including
					// 0, falls to the _01_3 columns.
					if(cmdEvolutionType == 1){
						m_EVMaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_01_1", temp2);
						m_EVMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_01_1", temp2);
					}else if(cmdEvolutionType == 2){
						m_EVMaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_01_2", temp2);
						m_EVMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_01_2", temp2);
					}else{
						m_EVMaterialItem1 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_01_3", temp2);
						m_EVMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_01_3", temp2);
					}

					if( CSUtils.IsDebug() == true )
						Debug.Log( "진화 재료 1번 아이템 아이디:" + m_EVMaterialItem1 + ", 갯수:" + m_EVMaterialItem1Count + ", 타입:" + cmdEvolutionType);						

					// Items 2 to 4 use shared columns of the same row whatever the type.
					m_EVMaterialItem2 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_02", temp2);
					m_EVMaterialItem2Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_02", temp2);
					m_EVMaterialItem3 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_03", temp2);
					m_EVMaterialItem3Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_03", temp2);
					m_EVMaterialItem4 = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEM_04", temp2);
					m_EVMaterialItem4Count = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_ITEMCOUNT_04", temp2);
					
					// Both groups are drawn with the target's table ID. Reset_5361_GRP_EVMaterial
					// clears both of them together.
					UpdateContentsGroup( window, "5361_GRP_EVMaterialCmd", 0, cmd_tid );
					UpdateContentsGroup( window, "5361_GRP_SelectCmdCondition", 0, cmd_tid );
					
					Update_5361_GRP_EVMaterial(window, temp2);	
					
					UpdateContentsGroup( window, "5361_GRP_EvolutionCmd", 0, m_EVTargetCmdID );

					if( CSUtils.IsDebug() == true )
						Debug.Log( "타겟 장수 추가 완료:" + cmd_tid + ", "+m_EVTargetCmdID);						
				}
				// Like the other tabs, the info panel refreshes only when no check returned early.
				Update_5361_GRP_EvolutionInfo(window);
			}
		}
		
		/// <summary>
		/// Clicking the target box clears the target and all its material data. Clicking the
		/// material box clears only the material. Any other control just refreshes the info panel.
		/// </summary>
		public void RightClickUpdate_5361_GRP_TranscendInfo(BitControl control)
		{
			BitWindow window = GetWindow(control);	
			
			if( control.name == "5361_BOX_TranscendCol" )
			{
				// The clicked box's grandparent is the group that gets emptied.
				UpdateContentsGroup( window, control.Parent.Parent.name, (long)eCommanderInfo_01.CMD_INDX, 0 );
				
				// Zeroing the target makes the next click in this tab pick a new target.
				m_TargetCmdID = 0;
				
				// The reset also zeroes m_MaterialCmdID, so no material stays tied to the removed
				// target.
				Reset_5361_GRP_Material(window);
				Update_5361_GRP_TranscendResult(window, 0);
			}
			else if( control.name == "5361_BOX_MaterialCmdCol0" )
			{
				// The group is redrawn in mode 0 with the target ID, which is how target selection
				// left it.
				m_MaterialCmdID = 0;
				
				UpdateContentsGroup( window, "5361_GRP_MaterialCmd", 0, m_TargetCmdID );
			}
			
			Update_5361_GRP_TranscendInfo( window );
		}
		
		/// <summary>
		/// This follows the transcend deselect pattern, except there is no result group to clear.
		/// </summary>
		public void RightClickUpdate_5361_GRP_ReviveInfo(BitControl control)
		{
			BitWindow window = GetWindow(control);	
			
			if( control.name == "5361_BOX_ReviveCol" )
			{
				UpdateContentsGroup( window, control.Parent.Parent.name, (long)eCommanderInfo_01.CMD_INDX, 0 );
				
				m_RTargetCmdID = 0;
				
				Reset_5361_GRP_RMaterial(window);
			}
			else if( control.name == "5361_BOX_RMaterialCmdCol0" )
			{
				m_RMaterialCmdID = 0;
				
				// The grade-times-100 key is rebuilt from the current target, so the slot shows
				// the same CMD_RV_CMD_TID value as after target selection.
				long nCMDGrade = CSCMDBasicInfo.Instance.GetCMDGrade(m_RTargetCmdID);
				long nReferenceKey = nCMDGrade * 100;
				
				long key = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_RV_CMD_TID", nReferenceKey);
				
				UpdateContentsGroup( window, "5361_GRP_RMaterialCmd", 0, key );				
			}	
			
			Update_5361_GRP_ReviveInfo( window );
		}
		
		/// <summary>
		/// This is the awake deselect, using the same two-box scheme as revival.
		/// </summary>
		public void RightClickUpdate_5361_GRP_AwakeInfo(BitControl control)
		{
			BitWindow window = GetWindow(control);	
			
			if( control.name == "5361_BOX_AwakeCol" )
			{
				UpdateContentsGroup( window, control.Parent.Parent.name, (long)eCommanderInfo_01.CMD_INDX, 0 );
				
				m_ATargetCmdID = 0;
				
				Reset_5361_GRP_AMaterial(window);
			}
			else if( control.name == "5361_BOX_AMaterialCmdCol0" )
			{
				m_AMaterialCmdID = 0;
				
				// The CMD_AW_CMD_TID value is rebuilt from the target's grade row to restore the
				// empty material slot.
				long nCMDGrade = CSCMDBasicInfo.Instance.GetCMDGrade(m_ATargetCmdID);
				long nReferenceKey = nCMDGrade * 100;
				
				long key = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_AW_CMD_TID", nReferenceKey);
				
				UpdateContentsGroup( window, "5361_GRP_AMaterialCmd", 0, key );				
			}	
			
			Update_5361_GRP_AwakeInfo( window );
		}

		/// <summary>
		/// This is the evolution deselect. Clearing the target also clears the condition group
		/// through Reset_5361_GRP_EVMaterial.
		/// </summary>
		public void RightClickUpdate_5361_GRP_EvolutionInfo(BitControl control)
		{
			BitWindow window = GetWindow(control);	
			
			if( control.name == "5361_BOX_EvolutionCol" )
			{
				UpdateContentsGroup( window, control.Parent.Parent.name, (long)eCommanderInfo_01.CMD_INDX, 0 );
				
				m_EVTargetCmdID = 0;
				
				Reset_5361_GRP_EVMaterial(window);
			}
			else if( control.name == "5361_BOX_EVMaterialCmdCol0" )
			{
				m_EVMaterialCmdID = 0;
				
				long temp1 = CSCMDBasicInfo.Instance.GetCMDGrade(m_EVTargetCmdID);
				long temp2 = temp1 * 100;					
				long tempReqStrengthLv = CSVDataParser.Instance.GetCSVIntData("CMDRevival", "CMD_EV_CMD_STRENGTH_LV", temp2);

				// The slot is redrawn with the target's table ID, which matches what target
				// selection shows.
				long cmd_tid =CSCMDBasicInfo.Instance.GetCMDTID(m_EVTargetCmdID);	
				
				UpdateContentsGroup( window, "5361_GRP_EVMaterialCmd", 0, cmd_tid );		
			}	
			
			Update_5361_GRP_EvolutionInfo( window );
		}
		
		
		/// <summary>
		/// This handles deselection for the strengthen tab. The mastery flag blocks it just as it
		/// blocks adding commanders.
		/// </summary>
		public void RightClickUpdate_5361_GRP_StrengthenCmdInfo(BitControl control)
		{
			if( m_IsStartMasteryCmd == true )
			{
				// 강화 기원중에는 강화장수를 바꾸거나 해제할수 없습니다.
				return;
			}
			
			BitWindow window = GetWindow(control);
			
			//key value 셋팅
			Set_5361_CmdBoxKeyValue( control.name, 0 );
			
			// The clicked box's grandparent group is made visible first and then emptied.
			control.Parent.Parent.Visible = true;
			UpdateContentsGroup( window, control.Parent.Parent.name, (long)eCommanderInfo_01.CMD_INDX, 0 );
			
			// Clicking the result box hides the bonus and empties all four sacrifice slots. That
			// also clears m_IsStartMasteryCmd and the gauge.
			if( control.name == "5361_BOX_ResultCmd" )
			{
				window.SetHidableControl<BitBox>("5361_BOX_ResultBonus", false);
				
				Reset_5361_GRP_SacrificeCmd( window );
				
				UpdateContentsGroup( window, "5361_GRP_UpgradeGauge", (long)eCommanderInfo_01.CMD_INDX, 0 );
			}
			else
			{
				// Any other box, meaning a sacrifice slot, recalculates the gauge with 0 and
				// redraws the preview for the current target.
				Update_5361_GRP_PlusOverGauge( window, 0 );
				UpdateContentsGroup( window, "5361_GRP_NextCmdInfo", (long)eCommanderInfo_01.CMD_INDX, m_SacrificeResultCmdID );
			}
			
			Update_5361_GRP_StrengthenCmdInfo( window );
		}
		
		/// <summary>
		/// Zeroes the revival material ID, its type and the four item and count pairs, then redraws
		/// them. m_RTargetCmdID is left as is, so callers that drop the target zero it themselves.
		/// </summary>
		public void Reset_5361_GRP_RMaterial(BitWindow window) 
		{
			m_RMaterialCmdID = 0;
			
			// 외형 장수 필요 데이터 세팅
			m_RMaterialCmdType = 0;
			
			// 재료 아이템 세팅
			m_RMaterialItem1 = 0;
			m_RMaterialItem2 = 0;
			m_RMaterialItem3 = 0;			
			m_RMaterialItem4 = 0;
			
			m_RMaterialItem1Count = 0;
			m_RMaterialItem2Count = 0;
			m_RMaterialItem3Count = 0;
			m_RMaterialItem4Count = 0;
			
			UpdateContentsGroup( window, "5361_GRP_RMaterialCmd", 0, 0 );
			Update_5361_GRP_RMaterial(window, 0);
		}
		
		/// <summary>
		/// Does the same for the awake material fields and leaves m_ATargetCmdID alone.
		/// </summary>
		public void Reset_5361_GRP_AMaterial(BitWindow window) 
		{
			m_AMaterialCmdID = 0;
			
			// 외형 장수 필요 데이터 세팅
			m_AMaterialCmdType = 0;
			
			// 재료 아이템 세팅
			m_AMaterialItem1 = 0;
			m_AMaterialItem2 = 0;
			m_AMaterialItem3 = 0;			
			m_AMaterialItem4 = 0;
			
			m_AMaterialItem1Count = 0;
			m_AMaterialItem2Count = 0;
			m_AMaterialItem3Count = 0;
			m_AMaterialItem4Count = 0;
			
			UpdateContentsGroup( window, "5361_GRP_AMaterialCmd", 0, 0 );
			Update_5361_GRP_AMaterial(window, 0);
		}
		
		/// <summary>
		/// Does the same for the evolution fields and also empties the condition group drawn at
		/// target selection.
		/// </summary>
		public void Reset_5361_GRP_EVMaterial(BitWindow window) 
		{
			m_EVMaterialCmdID = 0;
			
			// 외형 장수 필요 데이터 세팅
			m_EVMaterialCmdType = 0;
			
			// 재료 아이템 세팅
			m_EVMaterialItem1 = 0;
			m_EVMaterialItem2 = 0;
			m_EVMaterialItem3 = 0;			
			m_EVMaterialItem4 = 0;
			
			m_EVMaterialItem1Count = 0;
			m_EVMaterialItem2Count = 0;
			m_EVMaterialItem3Count = 0;
			m_EVMaterialItem4Count = 0;
			
			UpdateContentsGroup( window, "5361_GRP_EVMaterialCmd", 0, 0 );
			UpdateContentsGroup( window, "5361_GRP_SelectCmdCondition", 0, 0 );
			Update_5361_GRP_EVMaterial(window, 0);
		}
		
		/// <summary>
		/// Used when the transcend target is dropped. The result group is redrawn separately by the
		/// caller.
		/// </summary>
		public void Reset_5361_GRP_Material(BitWindow window) 
		{
			m_MaterialCmdID = 0;
			
			// 외형 장수 필요 데이터 세팅
			m_MaterialCmdType = 0;
			
			// 재료 아이템 세팅
			m_MaterialItem1 = 0;
			m_MaterialItem2 = 0;
			m_MaterialItem3 = 0;			
			m_MaterialItem4 = 0;
			
			m_MaterialItem1Count = 0;
			m_MaterialItem2Count = 0;
			m_MaterialItem3Count = 0;
			m_MaterialItem4Count = 0;
			
			UpdateContentsGroup( window, "5361_GRP_MaterialCmd", 0, 0 );
			Update_5361_GRP_Material(window, 0);
		}
		
		/// <summary>
		/// Besides emptying all four slots, this clears m_IsStartMasteryCmd. That lets both
		/// strengthen right-click handlers accept input again.
		/// </summary>
		public void Reset_5361_GRP_SacrificeCmd(BitWindow window)
		{
			m_SacrificeCmdID1 = 0;
			m_SacrificeCmdID2 = 0;
			m_SacrificeCmdID3 = 0;
			m_SacrificeCmdID4 = 0;
			
			m_IsStartMasteryCmd = false;
			
			// The group is made visible before its contents are cleared.
			window.SetVisibleControl<BitGroup>( "5361_GRP_SacrificeCmd", true );
			
			UpdateContentsGroup( window, "5361_GRP_SacrificeCmd", (long)eCommanderInfo_01.CMD_INDX, 0 );
		}

		//강화될 장수 
		private long GetMasteryReqExpOfCmd(long cmdID, long plusValue)
		{
			// Returns 0 for a non-positive or unknown ID. Otherwise it reads column
			// CMDMSTR_REQ_<grade> at row promo + 1 + plusValue. For example, grade 3, promo 4 and
			// plusValue 0 reads row 5 of CMDMSTR_REQ_3.
			long value = 0;
			
			if( cmdID > 0 )
			{
				Commander cmdInfo = CSPlayer.Instance.GetCommander(cmdID);
				if( cmdInfo != null )
				{
					long originCmdID = cmdInfo.GetOriginCMDID();
					
					long cmdGrade = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", originCmdID );
					
					string key = "CMDMSTR_REQ_"+ cmdGrade.ToString();
					
					long cmdResult;
					cmdInfo.GetData((long)eCommanderInfo_01.CMD_PROMO, out cmdResult);              
					// Adding 1 selects the row for the next promo level rather than the current
					// one.
					cmdResult += 1;	   

					value = CSVDataParser.Instance.GetCSVIntData("CMDMastery", key, cmdResult + plusValue );
				}
			}
			
			return value;
		}

		//강화될 장수의 현재 기원치
		private long GetCurMasteryExpOfCmd(long cmdID)
		{
			long value = 0;
			
			if( cmdID > 0 )
			{
				Commander cmdInfo = CSPlayer.Instance.GetCommander(cmdID);
				if( cmdInfo != null )
				{
					// Returns the stored CMD_BSH value directly, or 0 when the ID is non-positive
					// or unknown.
					cmdInfo.GetData( (long)eCommanderInfo_01.CMD_BSH, out value);
				}
			}
			
			return value;
		}
		
		//기원치
		private long GetProvidExpOfCmd(long cmdID)
		{
			// Reads column CMDPRV_REQ_<grade> of CMDProvide at row promo + 1. For example, grade 2
			// with promo 3 reads row 4.
			long value = 0;
			
			if( cmdID > 0 )
			{
				Commander cmdInfo = CSPlayer.Instance.GetCommander(cmdID);
				if( cmdInfo != null )
				{
					long originCmdID = cmdInfo.GetOriginCMDID();
					long cmdGrade = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", originCmdID );					
					string key = "CMDPRV_REQ_"+ cmdGrade.ToString();
					
					long cmdResult;
					cmdInfo.GetData((long)eCommanderInfo_01.CMD_PROMO, out cmdResult);              
					cmdResult += 1;
					
					value = CSVDataParser.Instance.GetCSVIntData("CMDProvide", key, cmdResult );	                  

					// 변신재 장수는 추가 기원치
					long cmdEvolution;
					cmdInfo.GetData((long)eCommanderInfo_02.CMD_REVIVAL_NUM, out cmdEvolution);              
					// Any revival count above 0 adds row 11 of the same column, whatever the promo
					// level. For example, grade 2, promo 3 and revival 1 gives row 4 plus row 11.
					if( cmdEvolution > 0 )
					{
						long nKey = 11;
						value += CSVDataParser.Instance.GetCSVIntData("CMDProvide", key, nKey);	                  
					}	
				}
			}
			
			return value;
		}
		
		//다음 강화치
		private int GetCurMasteryCmdValue( out int maxValue )
		{
			// maxValue is the requirement for the current target's next level, with no look-ahead.
			maxValue = (int)GetMasteryReqExpOfCmd( m_SacrificeResultCmdID, 0 );
			
			long curValue = GetCurMasteryExpOfCmd( m_SacrificeResultCmdID );
			
			// The stored experience is reduced by m_SacrificeValue. For example, a stored 500 and
			// an m_SacrificeValue of 120 return 380.
			curValue -= m_SacrificeValue;
			
			return (int)curValue;
		}
	};
};
