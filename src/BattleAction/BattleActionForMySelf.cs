/*
 * Plays the view steps of a skill the user casts on itself. The attacked and direct-use steps take
 * a fixed 1.5-second duration from temptime, and the direct-use step picks its animation from the
 * skill's ASK_DIRECTTYPE in the Skill_Active table. Reuse and both move steps add no wait, since
 * nothing travels.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BattleAction
{
	public class BattleActionForMySelf : BattleActionBase, IBattleAction
	{
		/// <summary>
		/// Fixed 1.5-second duration, reported to the caller and also passed as play time to the
		/// retreat and self-hit animations.
		/// </summary>
		private readonly float temptime = 1.5f;

		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time)
		{
			time = this.temptime;
		}

		public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time)
		{
			long csvintData;
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("SkillID");
			long intPar3 = lmsg.GetIntPar("TargetID");
			// The skill's ASK_DIRECTTYPE value chooses the animation: 1 retreats, 5 plays self hit
			// Type2, and any other value plays Type1. A failed skill (success type 0) takes the
			// avoid branch before this value is consulted.
			csvintData = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", intPar2);
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0L)
			{
				time = this.temptime;
				base.GetUtils().BSAvoid(intPar3, 0.5f * CSBattleObjectMgr.Instance.BattleAccParameter);
			}
			else if (csvintData == 1L)
			{
				time = this.temptime;
				base.GetUtils().BSRetreat(intPar, time);
			}
			else if (csvintData == 5L)
			{
				time = this.temptime;
				base.GetUtils().BSSelfHit_Type2(intPar, intPar3, intPar2, time);
			}
			else
			{
				time = this.temptime;
				base.GetUtils().BSSelfHit_Type1(intPar, intPar3, intPar2, time);
			}
		}

		public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time)
		{
			time = 0f * CSBattleObjectMgr.Instance.BattleAccParameter;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time)
		{
			time = 0f * CSBattleObjectMgr.Instance.BattleAccParameter;
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time)
		{
			time = 0f * CSBattleObjectMgr.Instance.BattleAccParameter;
		}
	}
}
