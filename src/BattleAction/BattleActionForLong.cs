/*
 * Implements the IBattleAction view steps for a long-range skill. Each handler reads the attacker,
 * skill and target IDs from the skill message, starts a BattleActionBase utility animation and
 * reports through time how long the caller should wait. The two move steps and a landed hit take
 * their duration from the utility's out value, while the attacked and reuse steps report zero.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BattleAction
{
	public class BattleActionForLong : BattleActionBase, IBattleAction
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
			// A success type of 0 means the skill missed: only the target's avoid animation plays,
			// over 0.5 × BattleAccParameter, and the caller waits a fixed 1.5 seconds.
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
