/*
 * Plays the view steps of a support skill aimed at one team member. Most steps report the fixed
 * 1.5-second temptime, and a landed direct use plays a support hit over that same time. The first
 * move takes its length from the support-move utility, while reuse and the second move scale
 * temptime by BattleAccParameter.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BattleAction
{
	public class BattleActionForMyTeamMember : BattleActionBase, IBattleAction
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
				time = this.temptime;
				base.GetUtils().BSSuportHit_Type1(intPar, intPar3, intPar2, time);
			}
		}

		public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time)
		{
			// Scales the fixed duration by the battle speed factor: with BattleAccParameter at 2
			// the wait is 1.5 × 2 = 3 seconds.
			time = this.temptime * CSBattleObjectMgr.Instance.BattleAccParameter;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time)
		{
			float num;
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("TargetID");
			long intPar3 = lmsg.GetIntPar("SkillID");
			base.GetUtils().BSSuportMove1st_Type1(intPar, intPar2, intPar3, out num);
			time = num;
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time)
		{
			time = this.temptime * CSBattleObjectMgr.Instance.BattleAccParameter;
		}
	}
}
