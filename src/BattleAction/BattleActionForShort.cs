/*
 * Plays the view steps of a short-range (melee) skill. The attacked and direct-use steps both look
 * up the skill's ASK_DIRECTTYPE in the Skill_Active table and choose a melee attack or hit variant
 * from it, and both report a fixed 1.5 seconds. The two move steps only need the attacker ID, and
 * their duration comes from the melee move utilities. Reuse reports zero.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace BattleAction
{
	public class BattleActionForShort : BattleActionBase, IBattleAction
	{
		public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time)
		{
			long csvintData;
			long intPar = lmsg.GetIntPar("AttackerID");
			long intPar2 = lmsg.GetIntPar("SkillID");
			long intPar3 = lmsg.GetIntPar("TargetID");
			// The direct type is read before the success check, but only the success branch uses
			// it.
			csvintData = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", intPar2);
			// On failure (success type 0), the attacker still plays attack Type1 over 1.5 seconds,
			// without a target.
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0L)
			{
				time = 1.5f;
				base.GetUtils().BSMeleeAtk_Type1(intPar, time);
			}
			else
			{
				time = 1.5f;
				// Mapping of direct type to attack animation: 3 plays Type2 toward the target, 4
				// plays Type3 toward the target, and 2 or any other value plays Type1 with the
				// attacker alone.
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
			// On a miss the target dodges over 0.5 × BattleAccParameter. On a hit, direct types 3
			// and 4 both play melee hit Type2, and type 2 or any other value plays Type1, each
			// over 1.5 seconds.
			if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0L)
			{
				time = 1.5f;
				base.GetUtils().BSAvoid(intPar3, 0.5f * CSBattleObjectMgr.Instance.BattleAccParameter);
			}
			else
			{
				time = 1.5f;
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
			// The melee move needs no target or skill, and the utility reports how long the
			// approach takes.
			base.GetUtils().BSMeleeMove1st_Type1(lmsg.GetIntPar("AttackerID"), out num);
			time = num;
		}

		public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time)
		{
			float num;
			base.GetUtils().BSMeleeMove2nd_Type1(lmsg.GetIntPar("AttackerID"), out num);
			time = num;
		}
	}
}
