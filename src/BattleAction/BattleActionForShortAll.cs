/*
 * Plays the view steps of a short-range skill that strikes all targets. The attacked and
 * direct-use steps read the skill's ASK_DIRECTTYPE from Skill_Active to choose between melee
 * attack and hit variants, and each reports a fixed 1.5 seconds. The moves toward and back from
 * the target need only the attacker ID and take their length from the melee move utilities. Reuse
 * adds nothing.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BattleAction
{
	public class BattleActionForShortAll : BattleActionBase, IBattleAction
	{
		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time)
		{
			long csvintData;
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("SkillID");
			long intPar3 = lmsg.GetIntPar("TargetID");
			csvintData = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", intPar2);
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0L)
			{
				time = 1.5f;
				// In this failure case, the attack animation's length is scaled by
				// BattleAccParameter, while the reported time stays 1.5 seconds. At a factor of 2,
				// the animation runs 3 seconds.
				base.GetUtils().BSMeleeAtk_Type1(intPar, time * CSBattleObjectMgr.Instance.BattleAccParameter);
			}
			else
			{
				time = 1.5f;
				// Direct type 3 plays attack Type2 and type 4 plays Type3, both aimed at the
				// target. Type 2 and every other value play Type1 without a target.
				if (csvintData == 3L)
				{
					base.GetUtils().BSMeleeAtk_Type2(intPar, intPar3, time);
				}
				else if (csvintData == 4L)
				{
					base.GetUtils().BSMeleeAtk_Type3(intPar, intPar3, time);
				}
				else if (csvintData == 2L)
				{
					base.GetUtils().BSMeleeAtk_Type1(intPar, time);
				}
				else
				{
					base.GetUtils().BSMeleeAtk_Type1(intPar, time);
				}
			}
		}

		public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time)
		{
			long csvintData;
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("SkillID");
			long intPar3 = lmsg.GetIntPar("TargetID");
			csvintData = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", intPar2);
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0L)
			{
				time = 1.5f;
				base.GetUtils().BSAvoid(intPar3, 0.5f * CSBattleObjectMgr.Instance.BattleAccParameter);
			}
			else
			{
				time = 1.5f;
				// Direct types 3 and 4 both map to melee hit Type2. Type 2 and any unlisted type
				// fall to Type1, all over 1.5 seconds.
				if (csvintData == 3L)
				{
					base.GetUtils().BSMeleeHit_Type2(intPar, intPar3, intPar2, time);
				}
				else if (csvintData == 4L)
				{
					base.GetUtils().BSMeleeHit_Type2(intPar, intPar3, intPar2, time);
				}
				else if (csvintData == 2L)
				{
					base.GetUtils().BSMeleeHit_Type1(intPar, intPar3, intPar2, time);
				}
				else
				{
					base.GetUtils().BSMeleeHit_Type1(intPar, intPar3, intPar2, time);
				}
			}
		}

		public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time)
		{
			time = 0f * CSBattleObjectMgr.Instance.BattleAccParameter;
		}

		public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time)
		{
			float num;
			base.GetUtils().BSMeleeMove1st_Type1(lmsg.GetIntPar("AttackerID"), out num);
			time = num;
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time)
		{
			float num;
			// The return move is keyed only by the attacker, and its duration comes back from the
			// utility.
			base.GetUtils().BSMeleeMove2nd_Type1(lmsg.GetIntPar("AttackerID"), out num);
			time = num;
		}
	}
}
