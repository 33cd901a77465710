/*
 * Drives the commander strengthening screens. It sums experience from four sacrifice slots,
 * projects mastery levels and stat gains from it, and sends the server requests for mastery
 * upgrade, transcend, revive, awake, evolution and skill book use. A mastery upgrade runs in timed
 * steps. CheckRequestMasteryCommanderUI may block it with a warning, then a group move effect and
 * reserved timer callbacks play before RequestMasteryCommander sends the IDs. Replies arrive
 * through the OnReceived and OnReceive handlers, which reset the matching m_ target ID field and
 * refresh the window. The skill book window (5402) is rebuilt per tab number, with the selected
 * commander and item held in the VarkeyValue of its info groups.
 */
using System;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using DralaTec;
using System.Net.Sockets;
using UnityEngine;
using LanvoTra;
using LitJson;

namespace MelbeTra
{
	public partial class GUIManager
	{
		/// <summary>
		/// Sums the experience each of the four sacrifice slots provides, via GetProvidExpOfCmd.
		/// This total feeds both the gauge math in GetPlusMasteryCmdValue and the level projection
		/// in GetExpPlusMasteryPoint.
		/// </summary>
		private long GetProvideTotalExp()
		{
			long nGuageValue = GetProvidExpOfCmd(m_SacrificeCmdID1);
			nGuageValue += GetProvidExpOfCmd(m_SacrificeCmdID2);
			nGuageValue += GetProvidExpOfCmd(m_SacrificeCmdID3);
			nGuageValue += GetProvidExpOfCmd(m_SacrificeCmdID4);

			return nGuageValue;
		}

		/// <summary>
		/// Returns the result commander's current mastery experience plus all sacrifice experience,
		/// cast to int. The out value is the requirement of the first step (index 0). Example:
		/// current 300 plus sacrifices 500 gives 800, compared against a first requirement of, say,
		/// 1000.
		/// </summary>
		private int GetPlusMasteryCmdValue(out int maxValue)
		{
			maxValue = (int)GetMasteryReqExpOfCmd(m_SacrificeResultCmdID, 0);
			
			long nTotalLeftPoint = GetCurMasteryExpOfCmd(m_SacrificeResultCmdID);
			nTotalLeftPoint += GetProvideTotalExp();

			return (int)nTotalLeftPoint;
		}

		/// <summary>
		/// Spends the pooled experience step by step against each level's requirement and returns
		/// what is left in the step where it stops. maxValue ends as that step's requirement.
		/// enchantLv is raised first, so the level checks test the next level rather than the
		/// current one. Example: pool 800, requirements 500 then 600, level cap not reached. Step 0
		/// leaves 300 and loads 600; in step 1, 300 - 600 is negative, so it returns 300 with
		/// maxValue 600.
		/// </summary>
		private int GetOverMasteryCmdValue(long enchantLv, out int maxValue)
		{
			enchantLv++;

			int remainValue = GetPlusMasteryCmdValue(out maxValue);
			
			for( int i = 0; Min_CWarWinRateBattleCount > i; ++i )
			{
				// A negative difference means the remaining pool cannot pay for this step.
				int nDecreaseValue	= remainValue - maxValue;
				
				// 잔여 포인트 < 요구 포인트(=플러스 강화)
				if ( 0 > nDecreaseValue )
				{
					// Past the player's max reinforce level, the gauge is shown full by returning
					// the requirement itself.
					if( enchantLv > CSPlayer.Instance.GetMaxReinforceLevel() )
					{
						remainValue = maxValue;
					}

					// Failing the very first step returns 0, even when the line above clamped the
					// value.
					if ( i == 0 )
					{
						return 0;
					}

					return remainValue;
				}

				// The pool covers this step but the level would exceed the cap, so the unspent
				// pool is returned without subtracting.
				if( enchantLv > CSPlayer.Instance.GetMaxReinforceLevel() )
				{
					return remainValue;
				}
				
				remainValue = nDecreaseValue;
				// Loads the requirement for the next step (i+1) before the level advances, so the
				// next pass compares against it.
				maxValue = (int)GetMasteryReqExpOfCmd(m_SacrificeResultCmdID, i+1);
				enchantLv++;
			}

			return remainValue;
		}

		/// <summary>
		/// Starting plays the box animation and reserves "EndEffectStrengthenCmd" 1.6 s later.
		/// Stopping halts the animation and only then sends the mastery request, so the request
		/// goes out at the end of the effect. Nothing happens if the window is not open.
		/// </summary>
		public void Update_5361_BOX_EffectAni(bool isStartAni)
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
			BitWindow window = FindGUIWindow(path);

			if ( null != window )
			{
				BitAniBox ani = window.GetControlByType<BitAniBox>("5361_BOX_EffectAni");
				if ( isStartAni )
				{
					ani.StartBoxAni();
					SGTimer.ReserveFunctions(1.6f, "EndEffectStrengthenCmd", null);
				}
				else
				{
					ani.StopBoxAni();				
					RequestMasteryCommander();
				}
			}
		}

		/// <summary>
		/// Starts or ends the sacrifice group move effect. It returns quietly if the window, the
		/// group or its ActionStrengthenCmdMove component is missing. Starting also marks
		/// m_IsStartMasteryCmd. Ending resets the sacrifice group and refreshes the commander kind
		/// table.
		/// </summary>
		private void UpgradeCmdEffect( bool isStart )
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
			BitWindow window = FindGUIWindow(path);

			if (null == window)
			{
				return;
			}

			BitGroup grpSacrifice = window.GetControlByType<BitGroup>("5361_GRP_SacrificeCmd");
			if( null == grpSacrifice )
			{
				return;
			}

			ActionStrengthenCmdMove actionSacrifice = (ActionStrengthenCmdMove)grpSacrifice.GetComponent( typeof(ActionStrengthenCmdMove) );
			if( null == actionSacrifice )
			{
				return;
			}

			if( isStart )
			{
				// The move starts at the first filled slot, numbered 1 to 4, and stays at 1 when
				// all slots are empty. Example: slot 1 empty and slot 2 filled gives 2.
				long nMoveIndex = 1;
				
				if( m_SacrificeCmdID1 > 0 )
				{
					nMoveIndex = 1;
				}
				else if( m_SacrificeCmdID2 > 0 )
				{
					nMoveIndex = 2;
				}
				else if( m_SacrificeCmdID3 > 0 )
				{
					nMoveIndex = 3;
				}
				else if( m_SacrificeCmdID4 > 0 )
				{
					nMoveIndex = 4;
				}

				// The upgrade button stays disabled for the run of the effect, so it cannot be
				// pressed again mid-sequence.
				window.SetEnableControl<BitButton>("5361_BTN_UpgradeCmd", false);

				actionSacrifice.StartGroupMove(nMoveIndex);

				m_IsStartMasteryCmd = true;
			}
			else
			{
				actionSacrifice.EndGropuMove();
				Reset_5361_GRP_SacrificeCmd(window);

				BitTextureTable table5361TxtKindOfCmd = window.GetControlByType<BitTextureTable>("5361_TXT_KindOfCmd");
				this.Update_5361_TXT_KindOfCmd(table5361TxtKindOfCmd);
			}
		}

		/// <summary>
		/// Maps a 0-based index of 0 to 3 onto the four sacrifice slot fields. Any other index
		/// returns null.
		/// </summary>
		private Commander GetProvideCmd(long index)
		{
			if (0 <= index && 3 >= index)
			{
				switch ( (int)index )
				{
				case 0:
					return CSPlayer.Instance.GetCommander(m_SacrificeCmdID1);
				case 1:
					return CSPlayer.Instance.GetCommander(m_SacrificeCmdID2);
				case 2:
					return CSPlayer.Instance.GetCommander(m_SacrificeCmdID3);
				case 3:
					return CSPlayer.Instance.GetCommander(m_SacrificeCmdID4);
				default:
					break;
				}
			}

			return null;
		}

		/// <summary>
		/// True when any sacrifice commander present has var 22157 at 5 or more. Empty or
		/// out-of-range slots are skipped by the null check.
		/// </summary>
		private bool IsProvideCmdGrade()
		{
			for (int i = 0; 4 > i; ++i)
			{
				Commander cmd = GetProvideCmd(i);
				if (null != cmd)
				{
					long curGrade = cmd.GetVarValue(22157);	
					if ( 5 <= curGrade )
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// True when any sacrifice commander present has data 22173 at 1 or more.
		/// </summary>
		private bool IsProvideCmdReinforced()
		{
			for (int i = 0; 4 > i; ++i)
			{
				Commander cmd = GetProvideCmd(i);
				if (null != cmd)
				{
					long enchantLevel;
					cmd.GetData(22173, out enchantLevel);
					if ( 1 <= enchantLevel )
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Runs the two checks in order, so the grade warning wins when both apply. Either warning
		/// stops the request before any effect starts.
		/// </summary>
		public void CheckRequestMasteryCommanderUI()
		{
			if ( IsProvideCmdGrade() )
			{
				MsgSystem.Instance.OnMsg("NSYS_CMDREINFORCE_GRADE_WARNING");
				return;
			}

			if ( IsProvideCmdReinforced() )
			{
				MsgSystem.Instance.OnMsg("NSYS_CMDREINFORCE_REINFORCED_WARNING");
				return;
			}

			RequestMasteryCommanderUI();
		}

		/// <summary>
		/// Starts the move effect now and reserves "StartEffectStrengthenCmd" 1.4 s later.
		/// </summary>
		public void RequestMasteryCommanderUI()
		{
			UpgradeCmdEffect(true);
			SGTimer.ReserveFunctions(1.4f, "StartEffectStrengthenCmd", null);
		}

		/// <summary>
		/// Sends the target ID into var slot 17 and the material ID into slot 18, then command 555.
		/// The command call carries only the AID, so the var sends must come first.
		/// </summary>
		public void RequestTranscend()
		{
			long AID = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendVarOne( 17, m_TargetCmdID,			LanvoTra.VarOwnerType.DataVarValueList,AID);
			CSGameConnector.Instance.SendVarOne( 18, m_MaterialCmdID,		LanvoTra.VarOwnerType.DataVarValueList,AID);
			CSGameConnector.Instance.SendCommandOne((LanvoTra.PacketCommandID)555, LanvoTra.VarOwnerType.CommandOwnerType,AID);
		}

		/// <summary>
		/// Unlike the var-slot requests, this one writes the target and material IDs as two
		/// variant64 values into a 64-size buffer. It sends only the written length as packet 572.
		/// The order is target first, then material.
		/// </summary>
		public void RequestRevive()
		{
			byte[] arrSndBuffer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
			COutputBuffer ob = new COutputBuffer(arrSndBuffer);

			ob.WriteVariant64(m_RTargetCmdID);
			ob.WriteVariant64(m_RMaterialCmdID);

			CSGameConnector.Instance.SendSerialPacket((PacketCommandID)572, ob.Length(), arrSndBuffer);
		}

		/// <summary>
		/// Same layout as RequestRevive: target and then material as variant64, sent as packet 612.
		/// </summary>
		public void RequestAwake()
		{
			byte[] arrSndBuffer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
			COutputBuffer ob = new COutputBuffer(arrSndBuffer);

			ob.WriteVariant64(m_ATargetCmdID);
			ob.WriteVariant64(m_AMaterialCmdID);

			CSGameConnector.Instance.SendSerialPacket((PacketCommandID)612, ob.Length(), arrSndBuffer);
		}

		/// <summary>
		/// Same layout as RequestRevive: target and then material as variant64, sent as packet 619.
		/// </summary>
		public void RequestEvolution()
		{
			byte[] arrSndBuffer = new byte[LanvoTra.VarParser.PACKETSIZE_64];
			COutputBuffer ob = new COutputBuffer(arrSndBuffer);

			ob.WriteVariant64(m_EVTargetCmdID);
			ob.WriteVariant64(m_EVMaterialCmdID);
			
			CSGameConnector.Instance.SendSerialPacket((PacketCommandID)619, ob.Length(), arrSndBuffer);
		}

		/// <summary>
		/// Puts the result commander in slot 17 and the four sacrifice slots in 18 through 21, then
		/// sends command 406. Each slot field is sent as stored, empty ones included.
		/// </summary>
		private void RequestMasteryCommander()
		{
			long AID = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendVarOne( 17, m_SacrificeResultCmdID,	LanvoTra.VarOwnerType.DataVarValueList,AID);
			CSGameConnector.Instance.SendVarOne( 18, m_SacrificeCmdID1,			LanvoTra.VarOwnerType.DataVarValueList,AID);
			CSGameConnector.Instance.SendVarOne( 19, m_SacrificeCmdID2,			LanvoTra.VarOwnerType.DataVarValueList,AID);
			CSGameConnector.Instance.SendVarOne( 20, m_SacrificeCmdID3,			LanvoTra.VarOwnerType.DataVarValueList,AID);
			CSGameConnector.Instance.SendVarOne( 21, m_SacrificeCmdID4,			LanvoTra.VarOwnerType.DataVarValueList,AID);
			CSGameConnector.Instance.SendCommandOne((LanvoTra.PacketCommandID)406, LanvoTra.VarOwnerType.CommandOwnerType,AID);
		}

		/// <summary>
		/// Clears m_SacrificeValue and refreshes the current, next and result groups for the result
		/// commander. It then sets the bonus box, zeroes the gauge and experience label, and
		/// reserves "MasteryCmdUpdateGauge" 0.8 s later to refill the gauge.
		/// </summary>
		public void OnStrengthenCmdBonus()
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
			BitWindow window = FindGUIWindow(path);

			if( null == window )
			{
				return;
			}
			
			m_SacrificeValue = 0;
			
			this.UpdateContentsGroup(window, "5361_GRP_CurCmdInfo", 22102, m_SacrificeResultCmdID);
			this.UpdateContentsGroup(window, "5361_GRP_NextCmdInfo", 22102, m_SacrificeResultCmdID);
			this.UpdateContentsGroup(window, "5361_GRP_ResultCmd", 22102, m_SacrificeResultCmdID);
			window.SetHidableControl<BitBox>("5361_BOX_ResultBonus", true);
			
			this.Update_5361_GRP_PlusOverGauge( window, 0);
			
			BitLabel lblCurExp = window.GetControlByType<BitLabel>("5361_LBL_CurExp");
			this.UpdateContentsControl(lblCurExp, null, 0, 0);
			
			
			SGTimer.ReserveFunctions(0.8f, "MasteryCmdUpdateGauge", null);
		}

		/// <summary>
		/// Clears only the transcend target ID. The material is reset through its group, after
		/// which the transcend groups are redrawn empty. The window lookup result is passed on
		/// without a null check.
		/// </summary>
		public void OnReceivedTranscend( long cmdID, long transcend )
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
			BitWindow window = FindGUIWindow(path);

			m_TargetCmdID = 0;

			this.Reset_5361_GRP_Material(window);
			this.UpdateContentsGroup(window, "5361_GRP_TranscendCmd", 0, 0);
			this.Update_5361_GRP_TranscendResult(window, 0);
			this.Update_5361_GRP_TranscendInfo(window);
		}

		/// <summary>
		/// Clears the revive target and redraws the revive material and info groups empty.
		/// </summary>
		public void OnReceivedRevive( long cmdID, long revive )
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
			BitWindow window = FindGUIWindow(path);

			m_RTargetCmdID = 0;

			this.Reset_5361_GRP_RMaterial(window);
			this.UpdateContentsGroup(window, "5361_GRP_ReviveCmd", 0, 0);
			this.Update_5361_GRP_ReviveInfo(window);
		}

		/// <summary>
		/// Clears the awake target and redraws the awake material and info groups empty.
		/// </summary>
		public void OnReceivedAwake( long cmdID, long revive )
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
			BitWindow window = FindGUIWindow(path);

			m_ATargetCmdID = 0;

			this.Reset_5361_GRP_AMaterial(window);
			this.UpdateContentsGroup(window, "5361_GRP_AwakeCmd", 0, 0);
			this.Update_5361_GRP_AwakeInfo(window);
		}

		/// <summary>
		/// Clears the evolution target and redraws the evolution material and info groups empty.
		/// </summary>
		public void OnReceivedEvolution( long cmdID, long revive )
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
			BitWindow window = FindGUIWindow(path);

			m_EVTargetCmdID = 0;

			this.Reset_5361_GRP_EVMaterial(window);
			this.UpdateContentsGroup(window, "5361_GRP_EvolutionCmd", 0, 0);
			this.Update_5361_GRP_EvolutionInfo(window);
		}

		/// <summary>
		/// A positive bonus stores the bonus, refreshes the current gauge and reserves
		/// "StrengthenCmdBonus" 1.2 s later, leaving the move effect running. Otherwise the result
		/// is drawn at once and the effect is ended here.
		/// </summary>
		public void OnReceivedUpgradeCommander(long cmdID, long bonusExp)
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
			BitWindow window = FindGUIWindow(path);

			if( null == window )
			{
				return;
			}

			if( 0 < bonusExp )
			{
				m_SacrificeValue = bonusExp;

				this.UpdateContentsGroup(window, "5361_GRP_CurGauge", 22102, cmdID);
				SGTimer.ReserveFunctions(1.2f, "StrengthenCmdBonus", null);
			}
			else
			{
				this.UpdateContentsGroup(window, "5361_GRP_ResultCmd", 22102, cmdID);
				this.Update_5361_GRP_ResultCmdInfo(window, cmdID);
				this.Update_5361_GRP_PlusOverGauge(window, cmdID);

				BitLabel lblCurExp = window.GetControlByType<BitLabel>("5361_LBL_CurExp");
				this.UpdateContentsControl(lblCurExp, null, 0, 0);
				
				UpgradeCmdEffect(false);
			}
		}
		
		/// <summary>
		/// Ends the move effect and resets the sacrifice group, with no result refresh.
		/// </summary>
		public void OnReceivedStopMasteryEffect()
		{
			UpgradeCmdEffect(false);
		}

		/// <summary>
		/// Adds one level's stat increments by type. Type 1 favours str and wil, type 2 favours int
		/// and wil, and type 3 gives wil the full grade. Any other type changes nothing. Example:
		/// type 1 at grade 7 adds 7 str, max(2,1)=2 int and 7 wil. At grade 4 the int gain is
		/// max(-1,1)=1, so each reduced stat gains at least 1.
		/// </summary>
		private void UpdateMasteryCommanderBasicValue( long cmdMosType, long cmdGrade, ref long strValue, ref long intValue, ref long wilValue )
		{
			switch ( cmdMosType )
			{
			case 1:
				strValue = strValue + cmdGrade;
				intValue = intValue + Math.Max(cmdGrade - 5, 1);
				wilValue = wilValue + cmdGrade;
				break;
			case 2:
				strValue = strValue + Math.Max(cmdGrade - 5, 1);
				intValue = intValue + cmdGrade;
				wilValue = wilValue + cmdGrade;
				break;
			case 3:
				strValue = strValue + Math.Max(cmdGrade - 3, 1);
				intValue = intValue + Math.Max(cmdGrade - 3, 1);
				wilValue = wilValue + cmdGrade;
				break;
			}
		}

		/// <summary>
		/// Projects how many mastery levels the pooled experience would add. It returns 0 for a
		/// missing commander or a mastery of 10, and otherwise at least 1. The cap is 6, or 10 when
		/// data 22183 equals 1. Each level's cost comes from the CMDMastery table, keyed by
		/// "CMDMSTR_REQ_" plus the value read from 22157 and indexed by level.
		/// </summary>
		public long GetExpPlusMasteryPoint( long cmdID )
		{
			Commander cmd = CSPlayer.Instance.GetCommander(cmdID);

			if( null == cmd )
			{
				return 0;
			}
			
			long originCmdID;
			cmd.GetData(22157, out originCmdID);
			
			long curMastery;
			cmd.GetData(22173, out curMastery);
			
			long curExp;
			cmd.GetData(22174, out curExp);

			long extendedGrade;
			cmd.GetData(22183, out extendedGrade);

			if ( curMastery == 10 )
			{
				return 0;
			}
			
			long accumulateTotalExp = GetProvideTotalExp();
			accumulateTotalExp += curExp;
			
			long newMeteryLevel = curMastery;
			string key	= "CMDMSTR_REQ_" + originCmdID;
			long gradeLimit = 6;
			
			if( extendedGrade == 1 )
			{
				gradeLimit = 10;
			}
			
			// Example: mastery 2, current experience 100 and sacrifices 400 give 500. Level 3
			// costs 300, leaving 200, and level 4 costs 400, so the loop stops, and the result is
			// 3 - 2 = 1. When curMastery already meets the cap, the loop is skipped and the result
			// is still 1.
			for( long i = curMastery + 1; i <= gradeLimit; ++i )
			{
				long remainExp = CSVDataParser.Instance.GetCSVIntData("CMDMastery", key, i);
				if( remainExp <= accumulateTotalExp )
				{
					newMeteryLevel = i;
					accumulateTotalExp -= remainExp;
					curExp = accumulateTotalExp;
				}
				else
				{
					curExp = accumulateTotalExp;
					break;
				}
			}
			
			return Math.Max(newMeteryLevel - curMastery, 1);
		}
		
		/// <summary>
		/// Reads the base stats from data 22106, 22108 and 22107, then applies one per-level
		/// increment for each projected level. A missing commander leaves all three at 0. The
		/// per-level increments come from UpdateMasteryCommanderBasicValue with the commander's
		/// CMD_TYPE_TMOS type and grade.
		/// </summary>
		public void GetMasteryCommanderBasicValue( long cmdID, out long strValue, out long intValue, out long wilValue )
		{
			strValue = 0;
			intValue = 0;
			wilValue = 0;
			
			Commander cmd = CSPlayer.Instance.GetCommander(cmdID);
			if( null == cmd )
			{
				return;
			}

			cmd.GetData(22106, out strValue);
			cmd.GetData(22108, out intValue);
			cmd.GetData(22107, out wilValue);
			
			long oriCmdID = cmd.GetOriginCMDID();
			long cmdMOS = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE_TMOS", oriCmdID);
			long cmdGrade = cmd.GetVarValue(22157);

			long deepCount = GetExpPlusMasteryPoint(cmdID);
			
			for( int i = 0; i < deepCount; ++i )
			{
				UpdateMasteryCommanderBasicValue (cmdMOS, cmdGrade, ref strValue, ref intValue, ref wilValue);
			}
		}

		/// <summary>
		/// Adds the str share of UpdateMasteryCommanderBasicValue once per level in enchantLv. A
		/// zero or negative level adds nothing.
		/// </summary>
		private void GetPlusMStrValue( long enchantLv, long cmdMosType, long cmdGrade, ref long strValue )
		{
			for( int i = 0; i < enchantLv; ++i )
			{
				switch ( cmdMosType )
				{
				case 1:
					strValue = strValue + cmdGrade;
					break;
				case 2:
					strValue = strValue + Math.Max(cmdGrade - 5, 1);
					break;
				case 3:
					strValue = strValue + Math.Max(cmdGrade - 3, 1);
					break;
				}
			}
		}

		/// <summary>
		/// Adds the int share of the same per-level formula, enchantLv times.
		/// </summary>
		private void GetPlusMIntValue( long enchantLv, long cmdMosType, long cmdGrade, ref long intValue )
		{
			for( int i = 0; i < enchantLv; ++i )
			{
				switch ( cmdMosType )
				{
				case 1:
					intValue = intValue + Math.Max(cmdGrade - 5, 1);
					break;
				case 2:
					intValue = intValue + cmdGrade;
					break;
				case 3:
					intValue = intValue + Math.Max(cmdGrade - 3, 1);
					break;
				}
			}
		}

		/// <summary>
		/// Each of the three types adds the full grade to wil per level. Any other type adds
		/// nothing.
		/// </summary>
		private void GetPlusMWilValue( long enchantLv, long cmdMosType, long cmdGrade, ref long wilValue )
		{
			for( int i = 0; i < enchantLv; ++i )
			{
				switch ( cmdMosType )
				{
				case 1:
					wilValue = wilValue + cmdGrade;
					break;
				case 2:
					wilValue = wilValue + cmdGrade;
					break;
				case 3:
					wilValue = wilValue + cmdGrade;
					break;
				}
			}
		}
		
		/// <summary>
		/// Opens the strengthening buttons window and disables each button below its own main
		/// building level. The three checks are independent, so at level 30 Cmd and Book are
		/// disabled while Gem stays enabled.
		/// </summary>
		private void Open_5149_WIN_StrengtheningBtn()
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5149_WIN_StrengtheningBtn");
			BitWindow window = AddGUIObject(path);

			long Buildinglv = CSPlayer.Instance.GetBuildingLV( GlobalVar.MainBuildingID );
			if(Buildinglv < 11)
			{
				window.SetEnableControl<BitButton>("5149_BTN_Gem", false);
			}
			if(Buildinglv < 41)
			{
				window.SetEnableControl<BitButton>("5149_BTN_Cmd", false);
			}
			if(Buildinglv < 51)
			{
				window.SetEnableControl<BitButton>("5149_BTN_Book", false);
			}
		}
		
		private void Close_5149_WIN_StrengtheningBtn()
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5149_WIN_StrengtheningBtn");
			DeleteGUIObject(path);
		}
		
		/// <summary>
		/// Sets the toggle only when both the window and the toggle exist.
		/// </summary>
		private void Set_5121_TGL_CoolStrengthen(bool flag)
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5121_WIN_CoolStrengthen");
			BitWindow window = FindGUIWindow(path);
			
			if ( null == window )
			{
				return;
			}

			BitToggle toggle = window.GetControlByType<BitToggle>("5121_TGL_CoolStrengthen");
			if( null != toggle )
			{
				toggle.Value = flag;
			}
		}
		
		/// <summary>
		/// Acts only on mobile. On other platforms the call does nothing.
		/// </summary>
		private void Set_5126_TGL_CoolGroup(bool flag )
		{
			if( GlobalConfig.Instance.IsMobile() )
			{
				string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5126_WIN_CoolMenu");
				BitWindow window = FindGUIWindow(path);
				
				if ( null == window )
				{
					return;
				}
				
				BitToggle toggle = window.GetControlByType<BitToggle>("5126_TGL_CoolGroup");
				if( null != toggle )
				{
					toggle.Value = flag;
				}
			}
		}
		
		
		/// <summary>
		/// Sends only when both IDs are positive: the commander goes in slot 17 and the item in
		/// slot 18, followed by command 507. The log line runs only in debug.
		/// </summary>
		public void RequestSpecialItemTOCmd( long cmdEID, long itemEID )
		{
			if ( CSUtils.IsDebug() ) Debug.Log(cmdEID + "  " + itemEID);
			if( 0 < cmdEID && 0 < itemEID )
			{
				long AID = CSPlayer.Instance.GetAID();	
				
				CSGameConnector.Instance.SendVarOne( (int)17, cmdEID,										LanvoTra.VarOwnerType.DataVarValueList,AID);
				CSGameConnector.Instance.SendVarOne( (int)18, itemEID,									LanvoTra.VarOwnerType.DataVarValueList,AID);
				CSGameConnector.Instance.SendCommandOne( (LanvoTra.PacketCommandID)(int)507, LanvoTra.VarOwnerType.CommandOwnerType,AID);
			}
		}

		/// <summary>
		/// Puts the commander in slot 17 and sends command 510, skipping non-positive IDs.
		/// </summary>
		public void RequestDeleteSpecialItemTOCmd( long cmdEID )
		{
			if( 0 < cmdEID )
			{
				long AID = CSPlayer.Instance.GetAID();	
				
				CSGameConnector.Instance.SendVarOne( (int)17, cmdEID, LanvoTra.VarOwnerType.DataVarValueList, AID);
				CSGameConnector.Instance.SendCommandOne( (LanvoTra.PacketCommandID)(int)510, LanvoTra.VarOwnerType.CommandOwnerType,AID);
			}
		}

		/// <summary>
		/// Sends command 519 for the commander in slot 17. No check is made on the ID here;
		/// RequestWritingTOCmd makes it.
		/// </summary>
		public void OnRequestWritingTOCmd( long cmdID )
		{
			long AID = CSPlayer.Instance.GetAID();
			
			CSGameConnector.Instance.SendVarOne( (int)17, cmdID, LanvoTra.VarOwnerType.DataVarValueList, AID);			
			CSGameConnector.Instance.SendCommandOne( (LanvoTra.PacketCommandID)(int)519, LanvoTra.VarOwnerType.CommandOwnerType,AID);
		}

		/// <summary>
		/// Re-selects the updated commander in the current tab so its info and item list redraw.
		/// </summary>
		public void OnReceiveSpecialItemTOCmd( long cmdEID, long itemEID )
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5402_WIN_SkillBookCmd");
			BitWindow window = FindGUIWindow(path);

			if( null == window )
			{
				return;
			}
			
			long tabNumber = SkillBookCmdViewController.Instance.GetTabNumber(window);
			this.OnClicked_5402_TXT_CmdList(window, tabNumber, cmdEID);
		}

		/// <summary>
		/// Takes the selected commander from the info group's VarkeyValue and sends nothing when it
		/// is not positive.
		/// </summary>
		public void RequestWritingTOCmd( )
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5402_WIN_SkillBookCmd");
			BitWindow window = FindGUIWindow(path);

			if( null == window )
			{
				return;
			}

			BitGroup grpCmd = window.GetControlByType<BitGroup>("5402_GRP_CmdInfo");
			if( null == grpCmd )
			{
				return;
			}

			long cmdEID = grpCmd.VarkeyValue;
			if( 0 < cmdEID )
			{
				OnRequestWritingTOCmd( cmdEID );
			}
		}

		/// <summary>
		/// After the acknowledgement, rebuilds the commander list for the current tab and clears
		/// the selection by passing 0.
		/// </summary>
		public void OnReceiveAckWritingTOCmd( )
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5402_WIN_SkillBookCmd");
			BitWindow window = FindGUIWindow(path);

			if( null == window )
			{
				return;
			}
			
			long tabNumber = SkillBookCmdViewController.Instance.GetTabNumber(window);
			this.UpdateContentsGroup(window, "5402_GRP_CmdList", tabNumber, 0 );
			this.OnClicked_5402_TXT_CmdList(window, tabNumber, 0);
		}

		/// <summary>
		/// Sends the commander and item currently held by the two info groups. Both groups must
		/// exist.
		/// </summary>
		public void RequestSpecialItemTOCmdUI()
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5402_WIN_SkillBookCmd");
			BitWindow window = FindGUIWindow(path);

			if( null == window )
			{
				return;
			}

			BitGroup grpCmd		= window.GetControlByType<BitGroup>("5402_GRP_CmdInfo");
			BitGroup grpItemInfo= window.GetControlByType<BitGroup>("5402_GRP_ItemInfo");

			if( null != grpCmd && null != grpItemInfo )
			{
				this.RequestSpecialItemTOCmd(grpCmd.VarkeyValue, grpItemInfo.VarkeyValue);
			}
		}
		
		/// <summary>
		/// Shows one of four confirmation messages, or a refusal when the book's passive matches
		/// the commander's. Both passive numbers drop their last digit before comparing, and the
		/// pair 266 and 115 also counts as equal. Example: 2663 and 2661 both give 266.
		/// </summary>
		private void OnClicked_5402_BTN_UseSkillBook( BitControl ctrl )
		{
			BitWindow window	= GetWindow(ctrl);
			BitGroup grpCmd		= window.GetControlByType<BitGroup>("5402_GRP_CmdInfo");
			BitGroup grpItemInfo= window.GetControlByType<BitGroup>("5402_GRP_ItemInfo");

			if( null == grpCmd && null == grpItemInfo )
			{
				return;
			}

			Commander cmd = CSPlayer.Instance.GetCommander(grpCmd.VarkeyValue);
			ItemComponent item = CSPlayer.Instance.GetItemByEID(grpItemInfo.VarkeyValue);
			if( null == cmd || null == item )
			{
				return;
			}
			
			long itemOrigin;
			item.GetData(22303, out itemOrigin);
			long itemGroup = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GET_PS", itemOrigin);

			long curPassiveNum;
			cmd.GetData(22120, out curPassiveNum);

			long newPassiveNum = curPassiveNum/10;
			long gruopIndex = itemGroup/10;

			if ( newPassiveNum == gruopIndex || 
			     ( newPassiveNum == 266  && gruopIndex == 115 ) )
			{
				MsgSystem.Instance.OnMsg("SBSYS_SB_USE_EQUAL");
				return;
			}

			long timeLimit;			
			cmd.GetData(22178, out timeLimit);
			DateTime dtTimeLimit = CSUtils.GetConvertedDateTimeFromLong(timeLimit);
			// A positive comparison means the stored time limit is still after the current sync
			// time. In that case the message depends on whether the stored item group matches this
			// book.
			if( 0 < (dtTimeLimit - CSPlayer.Instance.GetCurSyncTime()).CompareTo( TimeSpan.Zero ) )
			{
				// 축관다이얼로그		
				long curVarItem;
				cmd.GetData(22176, out curVarItem);

				if(curVarItem == itemGroup)
				{
					MsgSystem.Instance.OnMsg("SBSYS_SB_USE_RE", curVarItem, itemGroup);
				}
				else
				{
					MsgSystem.Instance.OnMsg("SBSYS_SB_USE_IN", grpCmd.VarkeyValue, curVarItem, itemGroup);
				}					
			}
			else
			{
				MsgSystem.Instance.OnMsg("SBSYS_SB_USE", grpCmd.VarkeyValue, itemOrigin);
			}
		}

		/// <summary>
		/// Builds the commander's passive ID at its max level by replacing the last digit with
		/// PSK_MAX_LV. Example: 2663 with max 5 gives 2665. Commanders whose skill book is the
		/// exchange item get the exchange message with its count instead.
		/// </summary>
		private void OnClicked_5402_BTN_GainSkillBook( BitControl ctrl )
		{
			BitWindow window	= GetWindow(ctrl);
			BitGroup grpCmd		= window.GetControlByType<BitGroup>("5402_GRP_CmdInfo");
			
			if( null == grpCmd )
			{
				return;
			}
			long cmdEID	= grpCmd.VarkeyValue;
			
			Commander cmd = CSPlayer.Instance.GetCommander(cmdEID);
			if( null == cmd )
			{
				return;
			}
			
			long passiveID		= cmd.GetVarValue(22120);
			
			long maxPassiveLV	= CSVDataParser.Instance.GetCSVIntData("Skill_Passive","PSK_MAX_LV",passiveID);
			
			passiveID /= 10;
			passiveID *= 10;
			passiveID += maxPassiveLV;
			
			long cmdOriginID	= cmd.GetOriginCMDID();
			long SBItem		= CSVDataParser.Instance.GetCSVIntData("Commander2","CMD_SKILLBOOK",cmdOriginID);
			long SBExchangeCount 	= CSVDataParser.Instance.GetCSVIntData("Commander2","CMD_SB_COUNT",cmdOriginID);
			
			if(SBItem == GlobalVar.CONST_ITEMID_SBEXCHANGE)
			{
				MsgSystem.Instance.OnMsg("SBSYS_BEXCHANGE_EXPORT", cmdOriginID, SBItem, SBExchangeCount);
			}
			else
			{
				MsgSystem.Instance.OnMsg("SBSYS_SB_EXPORT", cmdOriginID, passiveID );
			}
		}

		/// <summary>
		/// Toggles the skill book window. If it is absent, the window is added and its tabs and
		/// menu are set up; if present, it is removed.
		/// </summary>
		private void Open_5402_WIN_SkillBookCmd()
		{
			string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5402_WIN_SkillBookCmd");
			BitWindow window = FindGUIWindow(path);

			if( null == window )
			{
				window = AddGUIObjectWithoutUpdate(path);

				this.UpdateContentsGroup(window, "5402_GRP_TAB", 0, 0 );
				SkillBookCmdViewController.Instance.SelectSkillBookCmdViewMenu(window);
			}
			else
			{
				this.DeleteGUIObject(window);
			}
		}

		/// <summary>
		/// Refreshes the title and description for the tab, rebuilds the commander list, then
		/// redraws the detail panels with no commander selected (0).
		/// </summary>
		public void Update_5402_GRP_SkillBookCmd( BitWindow window, long tabNumber )
		{
			if( null != window )
			{
				BitLabel lblTitle		= window.GetControlByType<BitLabel>("5402_LBL_Title");
				BitLabel lblOptionDesc	= window.GetControlByType<BitLabel>("5402_LBL_OptionDesc");

				this.UpdateContentsControl(lblTitle, null, tabNumber, 0);
				this.UpdateContentsControl(lblOptionDesc, null, tabNumber, 0);

				this.UpdateContentsGroup(window, "5402_GRP_CmdList", tabNumber, 0);
				this.OnClicked_5402_TXT_CmdList( window, tabNumber, 0 );
			}
		}

		/// <summary>
		/// Tab 1 lists commanders through a call with a null filter and 51. Other tabs filter on
		/// CMD_SKILLBOOK. Rows are keyed by their position in the list, and a null list leaves the
		/// table empty before ReMakeTable.
		/// </summary>
		private void Update_5402_TXT_CmdList( BitTextureTable table, long tabNumber )
		{
			List<long> listCmdID = null;

			if( 1 == tabNumber )
			{
				listCmdID = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommanderIDList( GUIUtils.CommanderSortingType.CST_GradeLevel, GUIUtils.CommanderFilterType.CST_All, null, 51 );
			}
			else
			{
				listCmdID = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetCommanderIDList( GUIUtils.CommanderSortingType.CST_GradeLevel, GUIUtils.CommanderFilterType.CST_All, "CMD_SKILLBOOK" );
			}

			table.InitDataWithoutDelete();
			table.IntKeyVarName = tabNumber;

			if( null != listCmdID )
			{
				for( int count = 0, maxCount = listCmdID.Count; count < maxCount; count++ )
				{
					table.AddData( count, null, listCmdID[count] );
				}
			}

			table.ReMakeTable();
		}

		/// <summary>
		/// Tab 1 lists skill book items matching the commander's CMD_TYPE_TMOS type, and stays
		/// empty when the commander is missing. Other tabs list skill book and exchange items. Rows
		/// are keyed by position.
		/// </summary>
		private void Update_5402_TXT_ItemList( BitTextureTable table, long tabNumber, long cmdEID )
		{
			List<long> listItemEDI = null;

			if( 1 == tabNumber )
			{				
				Commander cmd = CSPlayer.Instance.GetCommander( cmdEID );
				if( null != cmd )
				{
					long mosType = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE_TMOS", cmd.GetOriginCMDID() );
					listItemEDI = GetPlayerInfo().GetMyNation().GetSkillBookItemListByMosType( mosType );
				}				
			}
			else
			{
				listItemEDI = GetPlayerInfo().GetMyNation().GetSBookAndExchangeItemList();
			}

			table.InitDataWithoutDelete();
			table.IntKeyVarName = tabNumber;

			if( null != listItemEDI )
			{
				for( int count = 0, maxCount = listItemEDI.Count; count < maxCount; count++ )
				{
					table.AddData( count, null, listItemEDI[count] );
				}
			}

			table.ReMakeTable();
		}

		/// <summary>
		/// Redraws the commander info and the item list for the chosen commander. Tab 1 leaves the
		/// item info empty (0). Other tabs fill it with the commander's CMD_SKILLBOOK value, or 0
		/// when the commander is missing.
		/// </summary>
		private void OnClicked_5402_TXT_CmdList( BitWindow window, long tabNumber, long cmdEID )
		{
			this.Update_5402_GRP_CmdInfoAndRemainTime( window, tabNumber, cmdEID );

			this.UpdateContentsGroup(window, "5402_GRP_ItemList", tabNumber, cmdEID);

			if( 1 == tabNumber )
			{				
				this.Update_5402_GRP_ItemInfo(window, tabNumber, 0);
			}
			else
			{
				long itemEID = 0;
				Commander cmd = CSPlayer.Instance.GetCommander( cmdEID );
				if( null != cmd )
				{
					itemEID = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_SKILLBOOK", cmd.GetOriginCMDID() );
				}
				
				this.Update_5402_GRP_ItemInfo(window, tabNumber, itemEID);
			}
		}
	}
}
