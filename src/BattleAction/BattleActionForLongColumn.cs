/*
 * Drives the view steps of a long-range skill that hits a column. Each handler pulls the attacker,
 * skill and target IDs from the message, triggers a ranged utility animation from BattleActionBase
 * and returns the step's length through time. For the moves and a landed hit, that length comes
 * from the utility, and the attacked and reuse steps add no wait.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BattleAction
{
	public class BattleActionForLongColumn : BattleActionBase, IBattleAction
	{
		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time)
		{
			// Multiplying 0 by BattleAccParameter gives 0 for any finite factor, so this step
			// contributes no wait.
			time = 0f * CSBattleObjectMgr.Instance.BattleAccParameter;
		}

		public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time)
		{
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("SkillID");
			long intPar3 = lmsg.GetIntPar("TargetID");
			// Success type 0 plays the target's avoid animation at 0.5 × BattleAccParameter and
			// reports a fixed 1.5 seconds. Any other value plays the ranged hit and reports the
			// hit's own duration.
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
			time = 0f * CSBattleObjectMgr.Instance.BattleAccParameter;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time)
		{
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("SkillID");
			long intPar3 = lmsg.GetIntPar("TargetID");
			float num;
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
