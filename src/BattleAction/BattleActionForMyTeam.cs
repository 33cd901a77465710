/*
 * Plays the view steps of a support skill aimed at the caster's team. A successful direct use
 * plays a support hit over 0.9 seconds, and a failure plays the target's avoid. The first move
 * gets its duration from the support-move utility, and the second move needs only the attacker.
 * Reuse contributes no wait.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BattleAction
{
	public class BattleActionForMyTeam : BattleActionBase, IBattleAction
	{
		private readonly float temptime = 1.5f;

		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time)
		{
			time = this.temptime;
		}

		public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time)
		{
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("SkillID");
			long intPar3 = lmsg.GetIntPar("TargetID");
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0L)
			{
				time = this.temptime;
				base.GetUtils().BSAvoid(intPar3, 0.5f * CSBattleObjectMgr.Instance.BattleAccParameter);
			}
			else
			{
				// A landed support hit uses a shorter 0.9 seconds, given both to the caller and to
				// the animation as its play time.
				time = 0.9f;
				base.GetUtils().BSSuportHit_Type1(intPar, intPar3, intPar2, time);
			}
		}

		public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time)
		{
			time = 0f * CSBattleObjectMgr.Instance.BattleAccParameter;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time)
		{
			float num;
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("TargetID");
			// Here the target is read before the skill, matching the argument order the utility
			// takes.
			long intPar3 = lmsg.GetIntPar("SkillID");
			base.GetUtils().BSSuportMove1st_Type1(intPar, intPar2, intPar3, out num);
			if (CSUtils.IsDebug())
			{
				Debug.Log("OnViewStartMoveFirst myteam 자힐 " + num);
			}
			time = num;
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time)
		{
			float num;
			// Only the attacker ID is needed to return it, and the utility reports the duration.
			base.GetUtils().BSSuportMove2nd_Type1(lmsg.GetIntPar("AttackerID"), out num);
			time = num;
		}
	}
}
