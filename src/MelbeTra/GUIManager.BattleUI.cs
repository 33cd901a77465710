/*
 * Builds and refreshes the battle-screen windows of GUIManager. It opens and closes the set of
 * battle windows, sizes the action-point bars, feeds gauges, and fills labels from battle-object
 * variables and CSV tables. OnMakeBattleAttackUI is the entry path: it calls OpenBattleStart to
 * show the left and right start windows, then either locks the entrust toggle or applies the
 * player's entrust option. The Onxxx_ handlers share one signature (control, key variable, key
 * value, out result type, extra int) and return a string whose meaning depends on resultType. Bar
 * widths throughout treat one action point as one eighth of the bar's parent width.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using LanvoTra;
using LanvoTra.PlayerData;


namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Refreshes the achievement-compensation window through UpdateContents, with both key
        /// values zero.
        /// </summary>
        public void Update_5751_WIN_AchieveCompenUI()
        {
            string winPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5751_WIN_AchieveCompenUI);
            UpdateContents(winPath, 0, 0);
        }

        /// <summary>
        /// Width of the bar for points left after paying for the selected skill. The cost comes
        /// from the Skill_Active ASK_USE_BACT column and stays 0 when the skill id is 0 or less.
        /// Example: parent width 160 gives a unit of 20, so 5 current points and cost 2 give a
        /// width of 60.
        /// </summary>
        private void GetWidthSizeOfCurBact(BitControl c, long fin_btl_cur_bact, long fin_btl_res_cur_bact, long fin_btl_skill, out float width)
        {
            long ask_use_bact = 0;

            if (fin_btl_skill > 0)
            {
                ask_use_bact = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", fin_btl_skill);
                // When the table gives no positive cost, the reserved amount fin_btl_res_cur_bact
                // is used as the cost instead.
                if (ask_use_bact <= 0)
                {
                    ask_use_bact = fin_btl_res_cur_bact;
                }
            }

            float one_unit = c.Parent.Position.width / 8f;
            // The difference can be negative, and the Max on the next line clamps the width to 0.
            // Example: 1 point with cost 3 gives -2 units, which becomes 0.
            float ask_width = fin_btl_cur_bact - ask_use_bact;
            width = Mathf.Max(one_unit * ask_width, 0);
        }

        /// <summary>
        /// Uses the same eighth-of-parent unit as GetWidthSizeOfCurBact but subtracts no cost, so a
        /// count of 0 or less gives zero width.
        /// </summary>
        private void GetWidthSizeOfActBact(BitControl c, long fin_btl_cur_bact, out float width)
        {
            float one_unit = c.Parent.Position.width / 8f;
            width = Mathf.Max(one_unit * fin_btl_cur_bact, 0);
        }

        /// <summary>
        /// Resizes a bar box and keeps its height. At zero width the left border is zeroed, so a
        /// collapsed box keeps no left border slice. Otherwise the left border is set equal to the
        /// right one.
        /// </summary>
        private void Update_InBattle_BOX_CmdBact(BitControl c, float width)
        {
            c.ForceSetSize(width, c.Position.height);

            if (width <= 0)
            {
                c.Style.border.left = 0;
            }
            else
            {
                c.Style.border.left = c.Style.border.right;
            }
        }

        /// <summary>
        /// Sizes the two boxes inside InBattle_GRP_CmdBact. ActBact shows all current points and
        /// CurBact shows the points left after ask_use_bact. Both children must exist under exactly
        /// these names. Example: group width 240 gives a unit of 30, so cur 5 and ask 2 give
        /// ActBact 150 and CurBact 90.
        /// </summary>
        public void Update_InBattle_GRP_CmdBact(BitWindow window, long fin_btl_cur_bact, long ask_use_bact)
        {
            BitGroup c_bar = window.GetControlByType<BitGroup>("InBattle_GRP_CmdBact");
            BitBox cur_bact_bar = (BitBox)c_bar.transform.Find("InBattle_BOX_CurBact").GetComponent(typeof(BitBox));
            BitBox act_bact_bar = (BitBox)c_bar.transform.Find("InBattle_BOX_ActBact").GetComponent(typeof(BitBox));

            // 기본 Group Bar 길이
            float base_width = c_bar.Position.width / 8f;
            float fin_btl_cur_bact_width = fin_btl_cur_bact * base_width;
            float ask_use_act_bact_width = (fin_btl_cur_bact - ask_use_bact) * base_width;

            // With no positive cost the remaining-points box is collapsed, so only the full-points
            // box shows.
            if (ask_use_bact <= 0)
            {
                ask_use_act_bact_width = 0;
            }

            Update_InBattle_BOX_CmdBact(act_bact_bar, fin_btl_cur_bact_width);
            Update_InBattle_BOX_CmdBact(cur_bact_bar, ask_use_act_bact_width);
        }

        /// <summary>
        /// Per-commander refresh of the action bars in that commander's own window. When isPrevious
        /// is true, the bars are rebuilt to show the state before the skill's cost was paid.
        /// Otherwise the group is refreshed through UpdateContentsGroup with the skill id and
        /// commander id as key values. Nothing happens when the window is not open.
        /// </summary>
        public void Update_InBattle_GRP_CmdBact(long btl_cmd_id, long skillID, bool isPrevious)
        {
            string strGUIName = null;
            // The window name is the side's GUI path with the commander id appended, so each
            // commander has its own window; the side is chosen by IsLeftCommander.
            if (CSBattleObjectMgr.Instance.IsLeftCommander(btl_cmd_id))
            {
                strGUIName = UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattleGroup_InBattleCmd) + btl_cmd_id;
            }
            else
            {
                strGUIName = UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattleGroup_InBattleEnemy) + btl_cmd_id;
            }


            BitWindow window = FindGUIWindow(strGUIName);

            if (window == null)
            {
                return;
            }

            if (isPrevious)
            {
                CSBattleObject cmdBO = CSBattleObjectMgr.Instance.GetBattleObject(btl_cmd_id);

                if (cmdBO != null)
                {
                    long fin_btl_cur_bact = 0;
                    cmdBO.GetVarValue(GlobalVar.GLOBALVAR_ID.BATTLE_CMD_CUR_BACT_VP, out fin_btl_cur_bact);

                    long ask_use_bact = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", skillID);

                    // The cost is added back to the current points. Example: 3 points remaining
                    // after a skill costing 2 passes 5 and 2, so the full bar shows 5 and the
                    // remainder bar shows 3.
                    Update_InBattle_GRP_CmdBact(window, fin_btl_cur_bact + ask_use_bact, ask_use_bact);
                }
            }
            else
            {

                UpdateContentsGroup(window, "InBattle_GRP_CmdBact", skillID, btl_cmd_id);
            }

        }

        /// <summary>
        /// Turn-list handler that returns the commander's display text. The CMD_STRING key from the
        /// Commander table is looked up in the STR_STRING_KR column; the result is null when the
        /// table has no key.
        /// </summary>
        private string Onxxx_690_LST_TBattleTurn1(BitControl c, long KeyVar, long btl_cmd_id, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            string cmdString = CSVDataParser.Instance.GetCSVData("Commander", "CMD_STRING", btl_cmd_id);

            if (cmdString != null)
            {
                return StringManager.Instance.GetStringData(cmdString, "STR_STRING_KR");
            }

            return null;
        }

        /// <summary>
        /// Returns the name of the skill the commander is using. It returns null when the battle
        /// object is missing or the skill id is 0.
        /// </summary>
        private string Onxxx_690_LST_TBattleTurn2(BitControl c, long KeyVar, long btl_cmd_id, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            CSBattleObject cmdBO = CSBattleObjectMgr.Instance.GetBattleObject(btl_cmd_id);

            if (cmdBO == null)
            {
                return null;
            }

            long btl_skill;

            cmdBO.GetVarValue(GlobalVar.GLOBALVAR_ID.BATTLE_CMD_BTL_SKILL, out btl_skill);

            if (btl_skill != 0)  //0 이면 일반공격
            {
                string sql_name = string.Empty;

                // The name table depends on the special state: the final battle reads Skill_Active
                // ASK_NAME, and any other state reads Skill_Personal ISK_NAME.
                if (GetCurSpecialState() == SPECIALSTATE.C_WAR_FINALBATTLE)
                {
                    sql_name = CSVDataParser.Instance.GetCSVData("Skill_Active", "ASK_NAME", btl_skill);
                }
                else
                {
                    sql_name = CSVDataParser.Instance.GetCSVData("Skill_Personal", "ISK_NAME", btl_skill);
                }

                string skill_string = StringManager.Instance.GetStringData(sql_name, "STR_STRING_KR");
                return skill_string;
            }

            return null;
        }

        /// <summary>
        /// A nonzero keyValue hands the control to SetForceGauge as a BitGauge; the as-cast gives
        /// null when the control is not a gauge. Zero leaves the gauge untouched. The result is
        /// always a null string.
        /// </summary>
        private string Onxxx_692_GAU_CmdForceVal(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1)
        {
            if (keyValue != 0) //0이 아니면 enemy키값임
            {
                CSBattleObjectMgr.Instance.SetForceGauge(c as BitGauge, keyValue);
            }

            resultType = ScriptNameType.StringName;

            return null;
        }

        /// <summary>
        /// Casting label. It takes the Korean Skill_Active ASK_NAME of the commander's current
        /// skill and drops its last space-separated word. The result is an empty string when the
        /// battle object or the name is missing.
        /// </summary>
        private string Onxxx_692_LBL_BattleStatCasting(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            string btl_skill_string = string.Empty ;
            CSBattleObject cmdBO = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);

            if (cmdBO != null)
            {
                long btl_skill;
                cmdBO.GetVarValue(GlobalVar.GLOBALVAR_ID.BATTLE_CMD_BTL_SKILL, out btl_skill);

                string sql_name = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", btl_skill);

                if (sql_name != null)
                {
                    // Each kept word is followed by a space, so the result ends with a trailing
                    // space. Example: "A B C" becomes "A B ". A name with no space is shown whole.
                    string[] str = sql_name.Split(' ');

                    if (str.Length > 1)
                    {
                        for (int i = 0; i < str.Length - 1; i++)
                        {
                            btl_skill_string += str[i] + " ";
                        }
                    }
                    else
                    {
                        btl_skill_string = sql_name;
                    }
                }
            }

            return btl_skill_string;
        }

        /// <summary>
        /// Skill-book label, filled only for a commander on normal attack. For CMD_TYPE 1 it shows
        /// the timed passive skill, and only while its tick time lies after the synced time. Other
        /// types show the fixed CMD_TPSK_SP_4 skill, or an empty string when that column has no
        /// positive id. The result is null when the battle object or commander is missing, when a
        /// skill is in use, or when a type-1 commander has no live book skill.
        /// </summary>
        private string Onxxx_692_LBL_BattleStatSkillBook(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            CSBattleObject cmdBO = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);

            if (cmdBO != null)
            {
                long btl_skill;
                cmdBO.GetVarValue(GlobalVar.GLOBALVAR_ID.BATTLE_CMD_BTL_SKILL, out btl_skill);

                if (btl_skill == 0)//0이면 일반공격
                {
                    Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                    if (cmd != null)
                    {
                        long SpecialTimeTick;
                        long bookSkill = 0;
                        // The type is read with the commander's origin id, not its current id.
                        long spType = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE", cmd.GetOriginCMDID());

                        if (spType == 1) // SP형 지휘관일 경우
                        {
                            cmd.GetData(GlobalVar.GLOBALVAR_ID.CMD_SP_TICKTIME, out SpecialTimeTick);
                            DateTime sptick = CSUtils.GetConvertedDateTimeFromLong(SpecialTimeTick);

                            // Remaining time is the stored tick converted to a DateTime minus the
                            // player's synced time; it is negative once expired.
                            TimeSpan sp_remain = sptick - CSPlayer.Instance.GetCurSyncTime();

                            if (sp_remain.CompareTo(TimeSpan.Zero) > 0) //유효기간이면
                            {
                                cmd.GetData(GlobalVar.GLOBALVAR_ID.CMD_REBEL_PSKID, out bookSkill);
                            }

                            if (bookSkill > 0)
                            {
                                string sql_name = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", bookSkill);
                                // Splitting on " L" with empty entries removed keeps the text
                                // before the first " L". Example: "Name L3" becomes "Name".
                                string[] strName = sql_name.Split(new string[] { " L" }, System.StringSplitOptions.RemoveEmptyEntries);
                                sql_name = strName[0];

                                // TimeSpan.Days truncates whole days, so 5 days 23 hours counts as
                                // 5 and the text turns red below six days. This applies only to
                                // the player's own commanders.
                                if (sp_remain.Days <= 5)
                                {
                                    if(CSPlayer.Instance.IsMyCommander(cmd.GetCMDID()))
                                        c.Style.normal.textColor = CSColors.RedColor;
                                }

                                return sql_name;
                            }
                        }
                        else // SP형 지휘관이 아닐 경우
                        {
                            bookSkill = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TPSK_SP_4", cmd.GetOriginCMDID());
                            string psk_name = string.Empty;
                            if (bookSkill > 0)
                            {
                                psk_name = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", bookSkill);
                                string[] strName = psk_name.Split(new string[] { " L" }, System.StringSplitOptions.RemoveEmptyEntries);
                                psk_name = strName[0];
                            }

                            return psk_name;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Second skill-book label for a commander on normal attack. Type 1 returns an empty
        /// string. Other types read the CMD_TPSK_SP_5 column and apply the same " L" trim. Null is
        /// returned under the same conditions as the first label.
        /// </summary>
        private string Onxxx_692_LBL_BattleStatSkillBook2(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            CSBattleObject cmdBO = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);

            if (cmdBO != null)
            {
                long btl_skill;
                cmdBO.GetVarValue(GlobalVar.GLOBALVAR_ID.BATTLE_CMD_BTL_SKILL, out btl_skill);

                if (btl_skill == 0)//0이면 일반공격
                {
                    Commander cmd = CSPlayer.Instance.GetCommander(keyValue);
                    if (cmd != null)
                    {
                        long bookSkill;
                        long spType = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE", cmd.GetOriginCMDID());

                        if (spType == 1)
                        {
                            return string.Empty;
                        }
                        else
                        {
                            bookSkill = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TPSK_SP_5", cmd.GetOriginCMDID());
                        }

                        string psk_name = string.Empty;

                        if (bookSkill > 0)
                        {
                            psk_name = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", bookSkill);
                            string[] strName = psk_name.Split(new string[] { " L" }, System.StringSplitOptions.RemoveEmptyEntries);
                            psk_name = strName[0];
                        }

                        return psk_name;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Image handler for the skill-book box; it always returns CONST_STR_NULL as the image
        /// name. With a live timed passive (tick in the future and a positive id) the control is
        /// disabled, otherwise it is hidden. When the commander is missing, the control is left as
        /// it was. Unlike the labels, this handler does not check CMD_TYPE.
        /// </summary>
        private string Onxxx_692_BOX_SkillBook(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;
            Commander cmd = CSPlayer.Instance.GetCommander(keyValue);

            if (cmd != null)
            {
                long SpecialTimeTick, bookSkill = 0;

                cmd.GetData(GlobalVar.GLOBALVAR_ID.CMD_SP_TICKTIME, out SpecialTimeTick);
                cmd.GetData(GlobalVar.GLOBALVAR_ID.CMD_REBEL_PSKID, out bookSkill);

                DateTime sptick = CSUtils.GetConvertedDateTimeFromLong(SpecialTimeTick);

                TimeSpan sp_remain = sptick - CSPlayer.Instance.GetCurSyncTime();

                if (sp_remain.CompareTo(TimeSpan.Zero) > 0 && bookSkill > 0) //유효기간이면
                {
                    c.Enabled = false;
                }
                else
                {
                    c.Visible = false;
                }
            }

            return GlobalVar.CONST_STR_NULL;
        }

        /// <summary>
        /// Finds the named gauge in the window and passes cur and max narrowed to int, so both must
        /// fit the int range. A null window yields a StringName result and null.
        /// </summary>
        private string UpdateGaugeBar(BitWindow window, string controlName, out ScriptNameType resultType, long cur, long max)
        {
            if (window == null)
            {
                resultType = ScriptNameType.StringName;
                return null;
            }

            BitGauge gauge = window.GetControlByType<BitGauge>(controlName);
            return UpdateGaugeBar(gauge, out resultType, (int)cur, (int)max);
        }

        /// <summary>
        /// Resolves the window by name first; a window that is not open ends in the null-window
        /// branch of the overload above.
        /// </summary>
        private string UpdateGaugeBar(string GUIName, string controlName, out ScriptNameType resultType, long cur, long max)
        {
            BitWindow window = FindGUIWindow(GUIName);
            return UpdateGaugeBar(window, controlName, out resultType, cur, max);
        }

        /// <summary>
        /// Sets the range to 0..max and animates the current value from 0 to cur over 0.3. A null
        /// gauge is skipped. The result is always StringName with a null string, so callers display
        /// no text.
        /// </summary>
        private string UpdateGaugeBar(BitGauge gauge, out ScriptNameType resultType, int cur, int max)
        {
            if (gauge != null)
            {
                gauge.Min_Value = 0;
                gauge.Max_Value = max;
                gauge.UpdateCurValueWithAni(0, .3f, cur);
            }
            resultType = ScriptNameType.StringName;
            return null;
        }

        /// <summary>
        /// Force gauge for a commander. A cmdid of 0 sets the range 0..0 with value 0. The kind
        /// value is passed as the current value and the bact value as the maximum.
        /// </summary>
        private string UpdateForceGaugeBar(string GUIName, string controlName, long cmdid, out ScriptNameType resultType)
        {
            if (cmdid == 0)  //cmdid가 0이면 게이지 안보이게
            {
                return UpdateGaugeBar(GUIName, controlName, out resultType, 0, 0);
            }

            long cur_force_kind = GetPlayerData(cmdid, (Int64)GlobalVar.GLOBALVAR_ID.BATTLE_CMD_CUR_KIND_VP);
            long cur_force_bact = GetPlayerData(cmdid, (Int64)GlobalVar.GLOBALVAR_ID.BATTLE_CMD_CUR_BACT_VP);

            // When the kind read returns ErrorValue, both values fall back to 1, so the gauge
            // shows 1 of 1.
            if (cur_force_kind == GlobalVar.ErrorValue)
            {
                cur_force_kind = 1; // 병종
                cur_force_bact = 1; // 병력
            }

            return UpdateGaugeBar(GUIName, controlName, out resultType, cur_force_kind, cur_force_bact);
        }
        /// <summary>
        /// Adds the left start window; the log line is written only in debug builds.
        /// </summary>
        private void OpenBattleLeftStart()
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("OpenBattleStart ");
            }

            string winPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5566_WIN_LeftCmdStart);
            this.AddGUIObject(winPath, 0, 0);
        }

        private void OpenBattleRightStart()
        {
            string winPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5567_WIN_RightCmdStart);
            this.AddGUIObject(winPath, 0, 0);
        }


        /// <summary>
        /// 전투 화면UI
        /// </summary>
        /// <param name="IsOpen"></param>
        public void SetBattleFieldUI(bool IsOpen)
        {
            // Opening adds the windows in a fixed order, and some of them are added only under the
            // conditions below. Closing deletes every one of them, including the conditional ones,
            // whether or not they were opened.
            if (IsOpen)
            {
                // Battle UI images are loaded before any battle window is added.
                CSBattleObjectMgr.Instance.LoadBattleUIImage();

                if (GlobalConfig.Instance.IsMobile())
                {
                    // 채팅 GUI 출력
                    AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5172_WIN_GWarChat), 0, 0);
                }
                

                // 배틀UI필드
                AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattleField), 0, 0);
                AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattleTurnInfo), 0, 0);
               
                // 배속관련
                AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5485_WIN_BattleCount), 0, 0);

                // 배치
                AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5487_WIN_BattleNumber), 0, 0);
                AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5488_WIN_Left_Disposition), 0, 0);
                AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5489_WIN_Right_Disposition), 0, 0);
				
                //행동순서
                BitWindow turnScrWnd = AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5479_WIN_ActSequnce), 0, 0);
                // When both speed buttons are found, the 2x button's pressed background is set to
                // the 1x button's normal background.
                if (turnScrWnd != null)
                {
                    BitButton btn1x = turnScrWnd.GetControlByType<BitButton>(UIPathInfo.UI_BUTTON.UI_5479_BTN_Speed01);
                    BitButton btn2x = turnScrWnd.GetControlByType<BitButton>(UIPathInfo.UI_BUTTON.UI_5479_BTN_Speed02);
                    if (btn1x != null && btn2x != null)
                    {
                        btn2x.Style.active.background = btn1x.Style.normal.background;
                    }
                }
                
                // 최고 지휘관의 NPC 출력
                int npc_off_level = 50;

                // Each side's support window opens only when that side's group master has a level
                // above 50, that is, 51 or more. A master id of 0 or less skips the level check.
                long GroupMaster = 0;
                CSBattleObjectMgr.Instance.GetVarValue(GlobalVar.GLOBALVAR_ID.BATTLE_LEFTGR_MASTER, out GroupMaster);

                if (GroupMaster > 0)
                {
                    long level = CSUsersInfo.Instance.GetPlayerLevel(GroupMaster);

                    if (level > npc_off_level) // 51(50) 초과면 NPC 출력
                    {
                        AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5173_WIN_LeftSupport), 0, 0);
                    }
                }

                long EnemyGroupMaster;
                CSBattleObjectMgr.Instance.GetVarValue(GlobalVar.GLOBALVAR_ID.BATTLE_RIGHTGR_MASTER, out EnemyGroupMaster);

                if (EnemyGroupMaster > 0)
                {
                    long levelB = CSUsersInfo.Instance.GetPlayerLevel(EnemyGroupMaster);
                    if (levelB > npc_off_level) // 51(50) 초과면 NPC 출력
                    {
                        AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5174_WIN_RightSupport), 0, 0);
                    }
                }
                else
                {
                    // When the right side has no group master, the support window depends on
                    // whether the battle NPC id passes IsSupportNPC.
                    long npc_group;
                    CSBattleObjectMgr.Instance.GetVarValue(GlobalVar.GLOBALVAR_ID.BATTLE_NPCID, out npc_group);
                    if (IsSupportNPC(npc_group))
                    {
                        AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5174_WIN_RightSupport), 0, 0);
                    }
                }


                // The aspect window exists only in the final-battle special state.
                if (GetCurSpecialState() == LanvoTra.SPECIALSTATE.C_WAR_FINALBATTLE)
                {
                    AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_BattleAspect), 0, 0);
                }

            }
            else
            {
                // The chat window is removed only on mobile, matching the condition under which it
                // was added.
                if (GlobalConfig.Instance.IsMobile())
                {
                    DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5172_WIN_GWarChat));
                }
				DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattleField));
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattleTurnInfo));
                
				DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5485_WIN_BattleCount));

                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5487_WIN_BattleNumber));
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5488_WIN_Left_Disposition));
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5489_WIN_Right_Disposition));
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5479_WIN_ActSequnce));

                // The aspect and both support windows are deleted unconditionally, even when the
                // opening branch skipped them.
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_BattleAspect));
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5173_WIN_LeftSupport));
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5174_WIN_RightSupport));
            }
        }

        /// <summary>
        /// Prepares the start of a battle. It forces 2x battle speed, stops the guild robbery
        /// animation if it is running, and removes any NPC dialog. Then it opens the left start
        /// window and the right start window, in that order.
        /// </summary>
        public void OpenBattleStart()
        {
            if (CSBattleObjectMgr.Instance.IsPVP())
            {
                SetForceBattleSpeedx2();
            }
            else
            {
                SetForceBattleSpeedx2();
            }

            if (GuildManager.Instance.IsStartRobAniGAgit())
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("  전투 요청해서 중간에 StopRobAniGAgit ");
                }

                GuildManager.Instance.StopRobAniGAgit();
            }

            DeleteNPCDialog();

            this.OpenBattleLeftStart();
            this.OpenBattleRightStart();
        }

        /// <summary>
        /// True only when the global season state is CONTINENT or BATTLE.
        /// </summary>
        private bool IsEntrust_Season()
        {
            long value;
            GlobalInfo.Instance.GetData(GlobalVar.GLOBALVAR_ID.SEASON_STATE, out value);
            if (value == (long)SEASON_STATE.CONTINENT    ||
                value == (long)SEASON_STATE.BATTLE)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decides whether auto-entrust is forced on. In PvP this happens only in a season dungeon,
        /// and then it follows the season state. For battles against CONST_OTHERNATIONID,
        /// season-type battles follow the season state, and uprising, explorer cave, subjugation,
        /// DEFENDANTTEMP, level victory and guild solo revenge return false. Every other battle
        /// type returns true. All remaining cases return false.
        /// </summary>
        private bool IsForceEntrust()
        {
            LanvoTra.BattleDetailType battle_detail_type = CSBattleObjectMgr.Instance.GetBattleDetailType();

            if (CSBattleObjectMgr.Instance.IsPVP())
            {
                if (DungeonManager.Instance.GetDefaultDungeonType() == DUNGEON_TYPE.DNT_SEASON)
                {
                    return IsEntrust_Season();
                }
            }
            else if (CSBattleObjectMgr.Instance.GetEnemyNationID() == GlobalVar.CONST_OTHERNATIONID)
            {
                if (battle_detail_type == BattleDetailType.SEASON)
                {
                    return IsEntrust_Season();
                }
                else if (battle_detail_type == BattleDetailType.UPRISING)
                {
                    return false;
                }
                else if (battle_detail_type == BattleDetailType.EXPLORER_CAVE
                   || battle_detail_type == BattleDetailType.SUBJUGATION
                   || battle_detail_type == BattleDetailType.DEFENDANTTEMP
                   || battle_detail_type == BattleDetailType.LEVEL_VICTORY)
                {
                    return false;
                }
                else if (battle_detail_type == BattleDetailType.GUILDACTSOLOMAC_NORMAL && CSBattleObjectMgr.Instance.IsManToManRevenge)
                {
                    //길마전 복수전 특별처리 필요함.... 별 셋을 받은 경험치만큼을 떼주는 부분이 있음.
                    return false;
                }
                else // PC방타임을 제외한 나머지 전투추가
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the static camera to depth-only clearing, clears the try-attack sending flag and
        /// opens the start windows. When entrust is forced and the toggle exists, the method
        /// returns early after playing the start background, so guild buffs are not updated on that
        /// path. Otherwise it applies the player's entrust option, plays the background and updates
        /// the guild buffs for both sides.
        /// </summary>
        public void OnMakeBattleAttackUI()
        {
            CSCameraManager.Instance.ChangeOptionStaticCameraClearFlag(CameraClearFlags.Depth, Color.blue);

            CSLocalMapViewController.Instance.IsSendingTryAttack = false;
            OpenBattleStart();

            if (IsForceEntrust())
            {
                string turnWndPath = UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattleTurnInfo);
                BitWindow turnWnd = FindGUIWindow(turnWndPath);

                if (turnWnd != null)
                {
                    BitToggle toggle = turnWnd.GetControlByType<BitToggle>(UIPathInfo.UI_TOGGLE.WIN_TBattleTurnInfo_WIN_TGL_Entrust);

                    if (toggle != null)
                    {
                        // The toggle is switched on without firing its change event, then locked
                        // and shown with its disabled image.
                        toggle.SetValueWithoutEvent(true);
                        toggle.Enabled = false;
                        toggle.Style.onNormal.background = toggle.GetDisableImage();
                        CSBattleObjectMgr.Instance.PlayBattleStartBG();
                        return;
                    }
                }
            }

            // The auto-soldier option is read from player info index 0 and passed to
            // UpdateEntrustUI.
            long auto_nation = (long)CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (int)GlobalVar.GLOBALVAR_ID.PLAYER_OPTION_BATTLE_AUTO_SOLDIER);
            CSBattleObjectMgr.Instance.UpdateEntrustUI(auto_nation);
            CSBattleObjectMgr.Instance.PlayBattleStartBG();

            UpdateGuildBuff(SGDirection.LEFT);
            UpdateGuildBuff(SGDirection.RIGHT);
        }

        /// <summary>
        /// Maps aspe to one of five strings: 299 or less, 300 to 499, exactly 500, 501 to 700, and
        /// above 700. Example: 500 picks the third string and 520 the fourth.
        /// </summary>
        private string GetStrCurASPE(long aspe)
        {
            if (aspe <= 299)
            {
                return StringManager.Instance.GetString_KR(3900623);
            }
            else if (aspe <= 499)
            {
                return StringManager.Instance.GetString_KR(3900624);
            }
            else if (aspe == 500)
            {
                return StringManager.Instance.GetString_KR(3900625);
            }
            else if (aspe <= 700)
            {
                return StringManager.Instance.GetString_KR(3900626);
            }
            else
            {
                return StringManager.Instance.GetString_KR(3900627);
            }
        }

        /// <summary>
        /// The label is written only when the main building level is 10 or less and the window and
        /// label are found. At higher levels the label keeps its old text.
        /// </summary>
        public void Update5485_LBL_Count(long aspe)
        {
            long mainBuildingLV = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
            if (mainBuildingLV <= 10)
            {
                string strGUIName = UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_5485_WIN_BattleCount);
                BitWindow bitWindow = FindGUIWindow(strGUIName);
                if (bitWindow != null)
                {
                    BitLabel ctl = bitWindow.GetControlByType<BitLabel>(UIPathInfo.UI_LABEL.UI_5485_LBL_Count);

                    if (ctl != null)
                    {
                        ctl.Text = GetStrCurASPE(aspe);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the left or right portrait window with key 0. Any direction other than LEFT is
        /// treated as the right side.
        /// </summary>
        public void DeleteUI_SpriteInfo(SGDirection direction, long cmdID)
        {
            if (direction == SGDirection.LEFT)
            {
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattlePortrait_Cmd), 0);
            }
            else
            {
                DeleteGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattlePortrait_Enemy), 0);
            }
        }

        /// <summary>
        /// Opens the side's portrait window, keyed by BATTLE_CMD_FOCUS_ON with the commander id as
        /// its value.
        /// </summary>
        public void OpenUI_SpriteInfo(SGDirection direction, long cmdID)
        {
            if (direction == SGDirection.LEFT)
            {
                this.AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattlePortrait_Cmd), (int)GlobalVar.GLOBALVAR_ID.BATTLE_CMD_FOCUS_ON, cmdID);
            }
            else
            {
                this.AddGUIObject(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattlePortrait_Enemy), (int)GlobalVar.GLOBALVAR_ID.BATTLE_CMD_FOCUS_ON, cmdID);
            }
        }

        /// <summary>
        /// Refreshes a commander's in-battle window, named by path plus id, with the skill id and
        /// commander id as key values. The side comes from direction, not from IsLeftCommander as
        /// in Update_InBattle_GRP_CmdBact.
        /// </summary>
        public void Update_UI_BattleIcon(SGDirection direction, long btl_cmd_id, long skillID)
        {
            if (direction == SGDirection.LEFT)
            {
                UpdateContents(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattleGroup_InBattleCmd) + btl_cmd_id, skillID, btl_cmd_id);
            }
            else
            {
                UpdateContents(UIPathInfo.Instance.GetGUIPath(UIPathInfo.UI_TYPE.UI_WIN_TBattleGroup_InBattleEnemy) + btl_cmd_id, skillID, btl_cmd_id);
            }
        }
    }
}
