/*
 * Picks the attack, hit, dodge and move animations for two melee troop ranges and tells the caller
 * how long each one takes. Each action reads AttackerID, SkillID and TargetID from the skill
 * message. It then looks up the skill's ASK_DIRECTTYPE in the Skill_Active CSV table. The shared
 * CSBattleObjectMgr.CurSkillSuccessType decides which animation on GetUtils() plays. The two
 * classes differ in one place: the miss branch of OnViewAttacked. The caller reads the duration
 * from the out parameter: a fixed 1.5 seconds for attack and hit, 0 for reuse, and whatever the
 * move helper reports for moves.
 */
using LanvoTra;

namespace BattleAction
{
    // 근거리(1단)
    public class BattleActionForColumn : BattleActionBase, IBattleAction
    {
        public BattleActionForColumn()
        {
        }

        /// <summary>
        /// Plays the attacker's swing. A success type of 0 always plays Type1, whatever the skill's
        /// direct type. Any other success type chooses the animation from the direct type.
        /// </summary>
        public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time)
        {
            long SkillOtherType, AttackerID;
            long SkillID, DefenderID;

            AttackerID = lmsg.GetIntPar("AttackerID");
            SkillID = lmsg.GetIntPar("SkillID");
            DefenderID = lmsg.GetIntPar("TargetID");

            // The direct type is read again on every call, so a change in the CSV data takes
            // effect on the next message without any caching.
            SkillOtherType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", SkillID);
            
            //여기서부터 진행
            if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0)
            {
                time = 1.5f;

                // Only this miss branch scales the animation length by BattleAccParameter. The out
                // value stays an unscaled 1.5, so with a factor of 0.5 the swing lasts 0.75 while
                // the caller still waits 1.5.
                GetUtils().BSMeleeAtk_Type1(AttackerID, time * CSBattleObjectMgr.Instance.BattleAccParameter);
            }
            else
            {
                time = 1.5f;
                // skMove plays Type2 and skTrans plays Type3. Both take the defender's ID, which
                // the Type1 calls below do not.
                if (SkillOtherType == (int)VAL_SkillOtherType.skMove)
                {
                    GetUtils().BSMeleeAtk_Type2(AttackerID, DefenderID, time);

                }
                else if (SkillOtherType == (int)VAL_SkillOtherType.skTrans)
                {
                    GetUtils().BSMeleeAtk_Type3(AttackerID, DefenderID, time);

                }
                else if (SkillOtherType == (int)VAL_SkillOtherType.skRangeAtk)
                {
                    // A range attack and any unlisted direct type both play the same Type1 swing
                    // with the attacker alone.
                    GetUtils().BSMeleeAtk_Type1(AttackerID, time);
                }
                else
                {
                    GetUtils().BSMeleeAtk_Type1(AttackerID, time);
                }

            }
        }

        /// <summary>
        /// Plays the defender's reaction to the skill. A success type of 0 makes the defender
        /// dodge. Otherwise the direct type picks which hit animation plays on the defender.
        /// </summary>
        public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time)
        {
            long SkillOtherType, AttackerID;
            long SkillID, DefenderID;

            AttackerID = lmsg.GetIntPar("AttackerID");
            SkillID = lmsg.GetIntPar("SkillID");
            DefenderID = lmsg.GetIntPar("TargetID");

            SkillOtherType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", SkillID);
            
            //여기서부터 진행
            if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0)
            {
                time = 1.5f;

                // The dodge always runs for 0.5 times BattleAccParameter, shorter than the 1.5
                // reported in time. For example, a factor of 1 gives a 0.5 second dodge inside a
                // 1.5 second wait.
                GetUtils().BSAvoid(DefenderID, (0.5f) * CSBattleObjectMgr.Instance.BattleAccParameter);
            }
            else
            {
                time = 1.5f;
                // skMove and skTrans share BSMeleeHit_Type2. Range attacks and all other types
                // share Type1. Unlike the attack calls, both hit calls also receive SkillID.
                if (SkillOtherType == (int)VAL_SkillOtherType.skMove)
                {
                    GetUtils().BSMeleeHit_Type2(AttackerID, DefenderID, SkillID, time);

                }
                else if (SkillOtherType == (int)VAL_SkillOtherType.skTrans)
                {
                    GetUtils().BSMeleeHit_Type2(AttackerID, DefenderID, SkillID, time);

                }
                else if (SkillOtherType == (int)VAL_SkillOtherType.skRangeAtk)
                {
                    GetUtils().BSMeleeHit_Type1(AttackerID, DefenderID, SkillID, time);
                }
                else
                {
                    GetUtils().BSMeleeHit_Type1(AttackerID, DefenderID, SkillID, time);
                }
            }
        }

        public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time)
        {
            // Multiplying zero by the speed factor still gives 0, so a reuse adds no wait of its
            // own.
            time = 0 * CSBattleObjectMgr.Instance.BattleAccParameter;
        }

        public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time)
        {
            float moveTime;
            // The move helper computes its own duration and passes it back. This method forwards
            // that value unchanged, with no fixed value and no scaling.
            GetUtils().BSMeleeMove1st_Type1(lmsg.GetIntPar("AttackerID"), out moveTime);
            time = moveTime;
        }

        public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time)
        {
            float moveTime;
            // The second-step move works the same way as the first, with the duration again coming
            // from the helper.
            GetUtils().BSMeleeMove2nd_Type1(lmsg.GetIntPar("AttackerID"), out moveTime);
            time = moveTime;
        }

    }

    // 근거리(1열)
    public class BattleActionForRow: BattleActionBase, IBattleAction
    {
        public BattleActionForRow()
        {
            
        }
        /// <summary>
        /// Same decision tree as the column version. The one difference is in the miss branch:
        /// there Type1 runs for an unscaled 1.5 instead of 1.5 times BattleAccParameter.
        /// </summary>
        public void OnViewAttacked(SkillUSE_TMSG lmsg, out float time)
        {
            long SkillOtherType, AttackerID;
            long SkillID, DefenderID;

            AttackerID = lmsg.GetIntPar("AttackerID");
            SkillID = lmsg.GetIntPar("SkillID");
            DefenderID = lmsg.GetIntPar("TargetID");

            SkillOtherType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", SkillID);
            
            //여기서부터 진행
            if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0)
            {
                time = 1.5f;

                // The time passed here is not multiplied by BattleAccParameter, so a miss swing
                // for this range keeps its length at any battle speed.
                GetUtils().BSMeleeAtk_Type1(AttackerID, time);
            }
            else
            {
                time = 1.5f;
                if (SkillOtherType == (int)VAL_SkillOtherType.skMove)
                {
                    GetUtils().BSMeleeAtk_Type2(AttackerID, DefenderID, time);

                }
                else if (SkillOtherType == (int)VAL_SkillOtherType.skTrans)
                {
                    GetUtils().BSMeleeAtk_Type3(AttackerID, DefenderID, time);

                }
                else if (SkillOtherType == (int)VAL_SkillOtherType.skRangeAtk)
                {
                    GetUtils().BSMeleeAtk_Type1(AttackerID, time);

                }
                else
                {
                    GetUtils().BSMeleeAtk_Type1(AttackerID, time);
                }

            }
        }

        /// <summary>
        /// Same as the column version: a dodge on success type 0, otherwise Type2 hits for skMove
        /// and skTrans and Type1 hits for everything else.
        /// </summary>
        public void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time)
        {
            long SkillOtherType, AttackerID;
            long SkillID, DefenderID;

            AttackerID = lmsg.GetIntPar("AttackerID");
            SkillID = lmsg.GetIntPar("SkillID");
            DefenderID = lmsg.GetIntPar("TargetID");

            SkillOtherType = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_DIRECTTYPE", SkillID);
            
            //여기서부터 진행
            if (CSBattleObjectMgr.Instance.CurSkillSuccessType == 0)
            {
                time = 1.5f;

                GetUtils().BSAvoid(DefenderID, (0.5f) * CSBattleObjectMgr.Instance.BattleAccParameter);
            }
            else
            {
                time = 1.5f;
                if (SkillOtherType == (int)VAL_SkillOtherType.skMove)
                {
                    GetUtils().BSMeleeHit_Type2(AttackerID, DefenderID, SkillID, time);

                }
                else if (SkillOtherType == (int)VAL_SkillOtherType.skTrans)
                {
                    GetUtils().BSMeleeHit_Type2(AttackerID, DefenderID,SkillID, time);

                }
                else if (SkillOtherType == (int)VAL_SkillOtherType.skRangeAtk)
                {
                    GetUtils().BSMeleeHit_Type1(AttackerID, DefenderID, SkillID, time);
                }
                else
                {
                    GetUtils().BSMeleeHit_Type1(AttackerID, DefenderID, SkillID, time);
                }
            }
        }

        public void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time)
        {
            time = 0 * CSBattleObjectMgr.Instance.BattleAccParameter;
        }

        public void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time)
        {
            float moveTime;
            GetUtils().BSMeleeMove1st_Type1(lmsg.GetIntPar("AttackerID"), out moveTime);
            time = moveTime; 
        }

        public void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time)
        {
            float moveTime;
            GetUtils().BSMeleeMove2nd_Type1(lmsg.GetIntPar("AttackerID"), out moveTime);
            time = moveTime;
        }

    }


}
