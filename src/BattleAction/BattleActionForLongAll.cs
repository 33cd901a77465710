/*
 * Handles the view steps of a long-range skill that hits all targets, through the IBattleAction
 * handlers. Each handler reads AttackerID, SkillID and TargetID from the message, asks the base
 * utilities to animate, and returns the step's duration via time. Ranged moves and hits report the
 * utility's own time, and the attacked and reuse steps report zero.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BattleAction
{
	public class BattleActionForLongAll : BattleActionBase, IBattleAction
	{
		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time)
		{
			time = 0f;
		}

		public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time)
		{
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("SkillID");
			long intPar3 = lmsg.GetIntPar("TargetID");
			// When the current skill's success type is 0, the target only dodges, over 0.5 ×
			// BattleAccParameter, while the reported wait stays a fixed 1.5 seconds.
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0L)
			{
				time = 1.5f;
				base.GetUtils().BSAvoid(intPar3, 0.5f * CSBattleObjectMgr.Instance.BattleAccParameter);
			}
			else
			{
				float num;
				base.GetUtils().BSRangeHit_Type1(intPar, intPar3, intPar2, out num);
				time = num;
			}
		}

		public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time)
		{
			time = 0f;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time)
		{
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("SkillID");
			long intPar3 = lmsg.GetIntPar("TargetID");
			float num;
			// The utility takes the arguments as attacker, target, skill, which differs from the
			// order they are read in.
			base.GetUtils().BSRangeMove1st_Type1(intPar, intPar3, intPar2, out num);
			time = num;
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time)
		{
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("SkillID");
			long intPar3 = lmsg.GetIntPar("TargetID");
			float num;
			base.GetUtils().BSRangeMove2nd_Type1(intPar, intPar3, intPar2, out num);
			time = num;
		}
	}
}
