/*
 * Defines the delayed battle messages that SGTimer delivers and the dispatcher that turns each one
 * into view calls and further timed messages. A TMSG pairs an ID with a Hashtable of arguments
 * read through CSUtils, and SkillUSE_TMSG adds nothing but is the type the skill cases cast to.
 * OnMsg runs a skill as a chain: MoveFirst or MoveSecond starts the move and re-launches the same
 * message as USE or USE_SECOND after the move delay. USE then plays the attack, schedules
 * CheckDeadBattleObject at half its delay and schedules AttackAni_Complete at the full delay. Most
 * delays are multiplied by CSBattleObjectMgr.Instance.BattleAccParameter before they reach
 * SGTimer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra
{
	public class TMSG
	{
		public enum TMSG_ID
		{
			SKILLUSE_USE = 0,  
			SKILLUSE_USE_SECOND,
			SKILLUSE_ATTACKED,
			SKILLUSE_DEAD,
			SKILLUSE_OtherSpriteEnter,  
			SKILLUSE_MoveFirst,         
			SKILLUSE_MoveSecond,        
			SKILLUSE_AttackAni_Complete, 
			SKILLUSE_DeadDialog_Complete,
			SKILLUSE_RequestNextAttack,
			SKILLUSE_DirectUseSkill,
			RESERVED_FUNCTIONS,
			TMSGID_NONE,
		}
		/// <summary>
		/// Defaults to SKILLUSE_USE (value 0) until MsgID or SetParameter assigns it, so a bare new
		/// TMSG dispatches as a skill use.
		/// </summary>
		TMSG_ID _tmsgID;
		/// <summary>
		/// Held by reference: messages built from another message's GetArgs share one Hashtable, so
		/// a DeletePar on one is seen by all of them.
		/// </summary>
		Hashtable m_args = null;
	
		/// <summary>
		/// Write-only; the ID is read back through GetID. OnMsg rewrites it to re-dispatch the same
		/// message object under a new ID.
		/// </summary>
		public TMSG_ID MsgID
		{
			set{_tmsgID = value;}
		}
		public TMSG_ID GetID()
		{
			return _tmsgID;
		}
		public void SetParameter ( TMSG_ID pmsgID, Hashtable args )
		{
			MsgID = pmsgID;
			m_args = args;
		}
		
		/// <summary>
		/// Typed lookups delegate to CSUtils with this message's Hashtable, and CSUtils decides
		/// what a missing key returns.
		/// </summary>
		public long GetIntPar ( string key )
		{
			return CSUtils.Instance.GetIntPar(key, m_args);
		}
		
		public float GetFloatPar ( string key )
		{
			return CSUtils.Instance.GetFloatPar(key, m_args);
		}
		
		public string GetStringPar ( string key )
		{
			return CSUtils.Instance.GetStringPar(key, m_args);
		}
		
		public Hashtable GetArgs() { return m_args; }
		
		/// <summary>
		/// Requires SetParameter to have stored a non-null Hashtable; removing a key that is absent
		/// does nothing.
		/// </summary>
		public void DeletePar(string key)
		{
			m_args.Remove(key);
		}
	
	}

	/// <summary>
	/// The skill cases of OnMsg cast to this type, so skill messages must be created as
	/// SkillUSE_TMSG or the cast throws InvalidCastException.
	/// </summary>
	public class SkillUSE_TMSG : TMSG
	{
		
	};
	

	/// <summary>
	/// SGTimer SGTimerHandler.cs에 등록됨
	/// </summary>
	public class SGTimerHandler
	{
		
		/// <summary>
		/// Created lazily by Instance on first access; the handler keeps no other state between
		/// messages.
		/// </summary>
		private static SGTimerHandler instance;

		/// <summary>
		/// SGTimer에서 넘어온 패킷의 처리 과정을 진행한다.
		/// </summary>
		/// <param name="msg"></param>
		public void OnMsg(LanvoTra.TMSG msg)
		{
			// IDs without a case here, such as SKILLUSE_DeadDialog_Complete,
			// SKILLUSE_DirectUseSkill and TMSGID_NONE, are ignored, and SKILLUSE_DEAD has an empty
			// case.
			switch (msg.GetID())
			{

				case TMSG.TMSG_ID.SKILLUSE_USE:
					float attackDelay;
					SkillUSE_TMSG useMsg = (SkillUSE_TMSG)msg;

						// The view reports the attack animation length through attackDelay, which
						// times everything scheduled below.
						BattleViewForDesign.Instance.OnViewUseSkill(useMsg, out attackDelay);

						// Copies the skill's identifying arguments into the completion message
						// that fires once the attack animation ends.
						SkillUSE_TMSG AttackAniSKillUseMsg = new SkillUSE_TMSG();
						AttackAniSKillUseMsg.SetParameter(LanvoTra.TMSG.TMSG_ID.SKILLUSE_AttackAni_Complete,
							CSPlayer.Hash(
								"AttackerID", useMsg.GetIntPar("AttackerID"),
								"TargetID", useMsg.GetIntPar("TargetID"),
								"SkillID", useMsg.GetIntPar("SkillID"),
								"IsRequestNextSkill", useMsg.GetIntPar("IsRequestNextSkill"),
								"SuccessType", useMsg.GetIntPar("SuccessType"),
								"CURBATTLETURN", useMsg.GetIntPar("CURBATTLETURN"),
								"IsSecondSkill", useMsg.GetIntPar("IsSecondSkill")
							)
						);
                        // Example: attackDelay 1.2 with BattleAccParameter 1 gives
                        // CheckDeadBattleObject at 0.6 s and AttackAni_Complete at 1.2 s, while
                        // RESERVETIME carries the unscaled 0.6.
                        float reservedTime = attackDelay / 2;
						SGTimer.ReserveFunctions(CSBattleObjectMgr.Instance.BattleAccParameter * (reservedTime),
						 "CheckDeadBattleObject", CSPlayer.Hash(
							 "RESERVETIME", reservedTime,
							 "AttackerID", useMsg.GetIntPar("AttackerID"),
							 "TargetID", useMsg.GetIntPar("TargetID"),
							 "SkillID", useMsg.GetIntPar("SkillID"),
							 "IsSecondSkill", useMsg.GetIntPar("IsSecondSkill")
							 ));

						SGTimer.LaunchTimer(CSBattleObjectMgr.Instance.BattleAccParameter * attackDelay, AttackAniSKillUseMsg);
					break;

				// Same chain as SKILLUSE_USE but driven by OnViewReUseSkill; its
				// CheckDeadBattleObject arguments carry no IsSecondSkill key.
				case TMSG.TMSG_ID.SKILLUSE_USE_SECOND:
					float attackDelaySecond;
					SkillUSE_TMSG useMsgSecond = (SkillUSE_TMSG)msg;

						BattleViewForDesign.Instance.OnViewReUseSkill(useMsgSecond, out attackDelaySecond);

						SkillUSE_TMSG AttackAniSKillUseMsgSecond = new SkillUSE_TMSG();
						AttackAniSKillUseMsgSecond.SetParameter(LanvoTra.TMSG.TMSG_ID.SKILLUSE_AttackAni_Complete,
							CSPlayer.Hash(
								"AttackerID", useMsgSecond.GetIntPar("AttackerID"),
								"TargetID", useMsgSecond.GetIntPar("TargetID"),
								"SkillID", useMsgSecond.GetIntPar("SkillID"),
								"IsRequestNextSkill", useMsgSecond.GetIntPar("IsRequestNextSkill"),
								"SuccessType", useMsgSecond.GetIntPar("SuccessType"),
								"CURBATTLETURN", useMsgSecond.GetIntPar("CURBATTLETURN"),
								"IsSecondSkill", useMsgSecond.GetIntPar("IsSecondSkill")
							)
						);

                        float reservedTimeSecond = attackDelaySecond / 2;
						SGTimer.ReserveFunctions(CSBattleObjectMgr.Instance.BattleAccParameter * (reservedTimeSecond),
						 "CheckDeadBattleObject", CSPlayer.Hash(
							 "RESERVETIME", reservedTimeSecond,
							 "AttackerID", useMsgSecond.GetIntPar("AttackerID"),
							 "TargetID", useMsgSecond.GetIntPar("TargetID"),
							 "SkillID", useMsgSecond.GetIntPar("SkillID")
							 ));

						SGTimer.LaunchTimer(CSBattleObjectMgr.Instance.BattleAccParameter * attackDelaySecond, AttackAniSKillUseMsgSecond);

					break;

				// The reported delay is not used, so nothing is scheduled after the hit reaction.
				case TMSG.TMSG_ID.SKILLUSE_ATTACKED:
					float attackedDelay;
					SkillUSE_TMSG attackedMsg = (SkillUSE_TMSG)msg;
					BattleViewForDesign.Instance.OnViewAttacked(attackedMsg, out attackedDelay);
					
				
					break;

				case TMSG.TMSG_ID.SKILLUSE_DEAD:
					break;

				case TMSG.TMSG_ID.SKILLUSE_OtherSpriteEnter:
					SkillUSE_TMSG OtherSpriteEnterMsg = (SkillUSE_TMSG)msg;
					long OtherSpritePosition = OtherSpriteEnterMsg.GetIntPar("TargetID");
					long realTargetID = OtherSpriteEnterMsg.GetIntPar("RealTargetID");
					// enterType travels as a long in the arguments and is cast back to the enum
					// here.
					CSBattleObjectMgr.EnterBattleObjectType type = (CSBattleObjectMgr.EnterBattleObjectType)OtherSpriteEnterMsg.GetIntPar("enterType");

					// For UpDown entries the commander on the target's side is reset,
					// ShowDefenceEffect is reserved 0.6 s (scaled) later with IsLeft 1 for the
					// left commander and 0 otherwise, and the target icon moves to realTargetID.
					if (type == CSBattleObjectMgr.EnterBattleObjectType.UpDown)
					{
						if (CSBattleObjectMgr.Instance.IsLeftCommander(realTargetID) == true)
						{
							CSBattleObjectMgr.Instance.ResetSprite(CSBattleObjectMgr.Instance.LeftCommanderID);
							SGTimer.ReserveFunctions(CSBattleObjectMgr.Instance.BattleAccParameter * 0.6f, "ShowDefenceEffect", CSPlayer.Hash(
						"IsLeft", 1));
						}
						else
						{
							CSBattleObjectMgr.Instance.ResetSprite(CSBattleObjectMgr.Instance.RightCommanderID);
							SGTimer.ReserveFunctions(CSBattleObjectMgr.Instance.BattleAccParameter * 0.6f, "ShowDefenceEffect", CSPlayer.Hash(
						"IsLeft", 0));
						}
						CSBattleObjectMgr.Instance.DeleteAllBattleTargetIcon();
						CSBattleObjectMgr.Instance.SetBattleTargetIcon(realTargetID);
						
					}
					// Runs for every enter type, after any UpDown handling above.
					CSBattleObjectMgr.Instance.MakeOtherSprites(realTargetID, 0f, (CSBattleObjectMgr.EnterBattleObjectType)OtherSpriteEnterMsg.GetIntPar("enterType"));
					break;

				case TMSG.TMSG_ID.SKILLUSE_AttackAni_Complete:


					SkillUSE_TMSG AttackAniSKillUseMsgResult = (SkillUSE_TMSG)msg;

					float SkillUseDelay;
					BattleViewForDesign.Instance.OnSkillUseAniComplete(AttackAniSKillUseMsgResult, out SkillUseDelay);

					break;

				case TMSG.TMSG_ID.SKILLUSE_RequestNextAttack:
					SkillUSE_TMSG RequestNextAttackMsg = (SkillUSE_TMSG)msg;
					BattleViewForDesign.Instance.RequestNextAttack(RequestNextAttackMsg);
					break;

				// Reservations arrive from SGTimer.ReserveFunctions as plain TMSG, so this case
				// doesn't cast; FNName is removed so only the caller's own arguments reach
				// ReserveFunctions.Instance.OnMsg.
				case TMSG.TMSG_ID.RESERVED_FUNCTIONS:
					string fnname = msg.GetStringPar("FNName");
					msg.DeletePar("FNName");
					ReserveFunctions.Instance.OnMsg(fnname, msg.GetArgs());
					break;
				case TMSG.TMSG_ID.SKILLUSE_MoveFirst:
					SkillUSE_TMSG MoveFirstSkillUseMsg = (SkillUSE_TMSG)msg;
					

					float MoveDelay;

					BattleViewForDesign.Instance.OnViewStartMoveFirst(MoveFirstSkillUseMsg, out MoveDelay);
					// The same message object is re-launched as SKILLUSE_USE after the move, so
					// USE sees all of the move's arguments.
					MoveFirstSkillUseMsg.MsgID = TMSG.TMSG_ID.SKILLUSE_USE;
					SGTimer.LaunchTimer(CSBattleObjectMgr.Instance.BattleAccParameter * MoveDelay, MoveFirstSkillUseMsg);

					// The hit reaction gets the same scaled delay and the very same args Hashtable
					// as the attack.
					SkillUSE_TMSG Attackedsg = new SkillUSE_TMSG();
					Attackedsg.SetParameter(LanvoTra.TMSG.TMSG_ID.SKILLUSE_ATTACKED, MoveFirstSkillUseMsg.GetArgs());
					SGTimer.LaunchTimer(CSBattleObjectMgr.Instance.BattleAccParameter * MoveDelay, Attackedsg);

					if (MoveFirstSkillUseMsg.GetIntPar("enterType") == (long)CSBattleObjectMgr.EnterBattleObjectType.UpDown)
					{
						SkillUSE_TMSG otherEnterSpriteMsg = new SkillUSE_TMSG();
						otherEnterSpriteMsg.SetParameter(LanvoTra.TMSG.TMSG_ID.SKILLUSE_OtherSpriteEnter, MoveFirstSkillUseMsg.GetArgs());
						// Only the 0.8 offset is scaled here: MoveDelay 2 with BattleAccParameter
						// 1 gives 1.2 s, so other sprites enter before the attack; a negative
						// result is clamped to 0 by SetTimer.
						SGTimer.LaunchTimer(MoveDelay - 0.8f * CSBattleObjectMgr.Instance.BattleAccParameter, otherEnterSpriteMsg);


					}


					break;
				case TMSG.TMSG_ID.SKILLUSE_MoveSecond:
					SkillUSE_TMSG MoveSecondSkillUseMsg = (SkillUSE_TMSG)msg;
					float MoveSecondDelay;
					BattleViewForDesign.Instance.OnViewStartMoveSecond(MoveSecondSkillUseMsg, out MoveSecondDelay);
					// Mirrors SKILLUSE_MoveFirst but re-launches as SKILLUSE_USE_SECOND and
					// launches no separate SKILLUSE_ATTACKED message.
					MoveSecondSkillUseMsg.MsgID = TMSG.TMSG_ID.SKILLUSE_USE_SECOND;
					SGTimer.LaunchTimer(CSBattleObjectMgr.Instance.BattleAccParameter * MoveSecondDelay, MoveSecondSkillUseMsg);


					if (MoveSecondSkillUseMsg.GetIntPar("enterType") == (long)CSBattleObjectMgr.EnterBattleObjectType.UpDown)
					{
						SkillUSE_TMSG otherEnterSpriteMsg = new SkillUSE_TMSG();
						otherEnterSpriteMsg.SetParameter(LanvoTra.TMSG.TMSG_ID.SKILLUSE_OtherSpriteEnter, MoveSecondSkillUseMsg.GetArgs());
						// Offset 0.5 instead of 0.8: MoveSecondDelay 1 with BattleAccParameter 1
						// makes the other sprites enter at 0.5 s.
						SGTimer.LaunchTimer(MoveSecondDelay - 0.5f * CSBattleObjectMgr.Instance.BattleAccParameter, otherEnterSpriteMsg);
					}
					break;
			}

		}


		public static SGTimerHandler Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SGTimerHandler();
				}
				return instance;
			}
		}
	}
}
