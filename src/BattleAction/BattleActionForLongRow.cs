/*
 * Drives the view steps of a long-range skill that hits a row. Each handler reads the attacker,
 * skill and target IDs from the message, starts the matching ranged utility animation and hands
 * back its duration through time. The first and second moves and a landed hit use the utility's
 * reported time, and the attacked and reuse steps give zero.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BattleAction
{
	public class BattleActionForLongRow : BattleActionBase, IBattleAction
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
			// A missed skill, success type 0, makes the target dodge over 0.5 × BattleAccParameter
			// while the caller waits 1.5 seconds. Otherwise the ranged hit supplies the time.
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
			// 0 × BattleAccParameter is 0 for any finite factor, so reuse adds no delay.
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
