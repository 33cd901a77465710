/*
 * Supplies display callbacks for GUIManager. Each method takes a control, two keys and a row, sets
 * resultType, and returns the text or image path the control should show. Some of them also
 * recolour, resize, show, hide or enable the control or its parent. Values are read on every call
 * from singletons: CSV tables through CSVDataParser, localized strings through StringManager, and
 * player, stipend, guild and country-war data. Several handlers only forward to a shared one, so
 * related controls stay on one code path: the stipend boxes and buttons, the per-country guild and
 * hero rank lists, and the guild member columns.
 */
namespace MelbeTra
{
    public partial class GUIManager
    {
        #region Display
        /// <summary>
        /// Runs the shared stipend button logic only for its effect on the control's icon,
        /// visibility and enabled state. It discards the level text and returns empty, so the box
        /// carries no label.
        /// </summary>
        string Onxxx_5562_BOX_CityProperty(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            Onxxx_5562_BTN_BattleProperty(c, KeyVar, keyValue, out resultType, row);

            return string.Empty;
        }

        /// <summary>
        /// Same as the city box: takes the shared stipend logic's side effects but shows no text.
        /// </summary>
        string Onxxx_5562_BOX_BattleProperty(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            Onxxx_5562_BTN_BattleProperty(c, KeyVar, keyValue, out resultType, row);

            return string.Empty;
        }
        /// <summary>
        /// Unlike the box variants, the city button passes on the shared method's "level/max" text
        /// as its own label.
        /// </summary>
        string Onxxx_5562_BTN_CityProperty(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_5562_BTN_BattleProperty(c, KeyVar, keyValue, out resultType, row);
        }

        /// <summary>
        /// keyValue packs a StipendTech row whose last decimal digit is the current level. The tens
        /// part picks the icon row, and the level decides which row's max level is shown. The
        /// accumulated affair and battle counts go to IsUpgradableStipend, which decides the
        /// enabled state and whether the text appears. Returns empty when the window is missing or
        /// keyValue is not positive.
        /// </summary>
        string Onxxx_5562_BTN_BattleProperty(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            long tempStipend = keyValue;
            // These two accumulated counts are the same values the point labels further down
            // display, so the upgrade check and the labels agree.
            long life = CSStipendInfo.Instance.AccUsingAffairCount;
            long wealthy = CSStipendInfo.Instance.AccUsingBattleCount;
            resultType = ScriptNameType.StringName;

            string strUpgrade = string.Empty;

            // When the control has no window, nothing is styled or toggled and the method returns
            // empty text.
            BitWindow window = GetWindow(c);
            if (window != null)
            {
                // Zero or negative keys hide the whole parent. In that case Enabled is left as it
                // was.
                if (tempStipend > 0)
                {
                    c.Parent.Visible = true;

                    // The icon comes from the first row of the tens group. Example: keyValue 53
                    // gives 53 - 3 + 1 = 51, so every level of that tech shares row 51's icon.
                    string path = "Img/" + CSVDataParser.Instance.GetCSVData("StipendTech", "STPDT_ICON", tempStipend - (tempStipend % 10) + 1);
                    c.Style.normal.background = ImgFactory.LoadImage(path);
                    // The hover, active and disable images are loaded from the same base path with
                    // fixed suffixes, so every icon needs all four image files.
                    c.Style.hover.background = ImgFactory.LoadImage(path + "_Over");
                    c.Style.active.background = ImgFactory.LoadImage(path + "_Active");

                    c.SetNormalImage(c.Style.normal.background);
                    c.SetDisableImage(ImgFactory.LoadImage(path + "_Disable"));

                    // Example: keyValue 53 gives level 3. keyValue 50 gives level 0, meaning the
                    // tech is not learned yet.
                    long lv = tempStipend % 10;
                    long maxLV = 0;

                    // A learned level reads its own row's max level. Level 0 has no row of its own
                    // for this, so it reads the next row: 50 reads row 51.
                    if (lv > 0)
                    {
                        maxLV = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", tempStipend);
                    }
                    else
                    {
                        maxLV = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", tempStipend + 1);
                    }

                    bool isNextSkill;
                    // isNextSkill is an out value set by IsUpgradableStipend. It is only consulted
                    // when the tech is not upgradable.
                    if (IsUpgradableStipend(tempStipend, life, wealthy, out isNextSkill))
                    {
                        c.Parent.Enabled = true;
                        // When upgradable, the text appears even at level 0, for example "0/5".
                        strUpgrade = lv.ToString() + "/" + maxLV.ToString();
                    }
                    else
                    {
                        // When not upgradable, an unlearned tech shows no text. A learned one
                        // still shows for example "3/5".
                        if (lv != 0)
                        {
                            strUpgrade = lv.ToString() + "/" + maxLV.ToString();
                        }

                        // A non-upgradable tech stays clickable when isNextSkill is set. Otherwise
                        // the parent is disabled.
                        if (isNextSkill)
                        {
                            c.Parent.Enabled = true;
                        }
                        else
                        {
                            c.Parent.Enabled = false;
                        }
                    }
                }
                else
                {
                    c.Parent.Visible = false;
                }
            }

            return strUpgrade;
        }

        string Onxxx_5562_LBL_CharacteristicPointContents(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Shows player data field 21073 of player index 0 as a plain number, with no currency
            // formatting.
            return CSPlayer.Instance.GetPlayerData(0, 21073).ToString();
        }

        string Onxxx_5562_LBL_CityPropertyPoint(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Mobile and desktop use different string keys. The desktop key is shared with the
            // battle point label below.
            if (GlobalConfig.Instance.IsMobile())
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900831);
            }

            return LanvoTra.StringManager.Instance.GetString_KR(3900830);
        }

        string Onxxx_5562_LBL_CityPropertyPointContents(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Plain number of accumulated affair uses, the same count the stipend button compares
            // against.
            return CSStipendInfo.Instance.AccUsingAffairCount.ToString();
        }

        string Onxxx_5562_LBL_BattlePropertyPoint(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // The mobile string differs from the city label's, while the desktop key 3900830 is
            // the same for both.
            if (GlobalConfig.Instance.IsMobile())
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900832);
            }

            return LanvoTra.StringManager.Instance.GetString_KR(3900830);
        }

        string Onxxx_5562_LBL_BattlePropertyPointContents(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Plain number of accumulated battle uses, the counterpart of the affair count above.
            return CSStipendInfo.Instance.AccUsingBattleCount.ToString();
        }

        string Onxxx_5562_LBL_ReqPromotionFame(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Shows "-" when the Stipend row has no positive fame requirement. In that case the
            // text colour is left as it was.
            string strFame = "-";

            long needFame = CSVDataParser.Instance.GetCSVIntData("Stipend", "STIPEND_REQ_FAME", keyValue);
            if (needFame > 0)
            {
                // Fame is read from player 0's info, then compared with the requirement. Example:
                // needing 1000 with 1200 gives beige text, with 800 gives red text.
                long tempFame = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21022);
                strFame = LanvoTra.StringManager.Instance.GetString_KR(3900408) + CSUtils.Instance.GetString_Currency(needFame);
                if (tempFame >= needFame)
                {
                    c.Style.normal.textColor = CSColors.DarkBeigeColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.BrightRedColor;
                }
            }

            return strFame;
        }

        string Onxxx_5562_LBL_ReqPromotionJustice(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Unlike the fame and level labels, an absent justice requirement yields empty text
            // rather than "-".
            string strJustice = string.Empty;

            long needJustice = CSVDataParser.Instance.GetCSVIntData("Stipend", "STIPEND_REQ_JUSTICE", keyValue);
            if (needJustice > 0)
            {
                long tempJustice = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21035);

                if (tempJustice >= needJustice)
                {
                    c.Style.normal.textColor = CSColors.DarkBeigeColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.BrightRedColor;
                }

                // Appends to the empty string. The colour is already set from the comparison, so
                // the order of these two steps does not matter.
                strJustice += LanvoTra.StringManager.Instance.GetString_KR(3900714) + CSUtils.Instance.GetString_Currency(needJustice);
            }

            return strJustice;
        }

        string Onxxx_5562_LBL_ReqPromotionLevel(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string strLevel = "-";

            // Compares the required castle level with the current level of the building at
            // GlobalVar.MainBuildingID. Beige means met, red means unmet, and "-" means no
            // requirement.
            long needLv = CSVDataParser.Instance.GetCSVIntData("Stipend", "STIPEND_REQ_CASTLELV", keyValue);
            if (needLv > 0)
            {
                long tempLv = CSPlayer.Instance.GetBuildingLV(GlobalVar.MainBuildingID);
                strLevel = LanvoTra.StringManager.Instance.GetString_KR(3900409) + needLv.ToString();
                if (tempLv >= needLv)
                {
                    c.Style.normal.textColor = CSColors.DarkBeigeColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.BrightRedColor;
                }
            }

            return strLevel;
        }

        string Onxxx_5562_LBL_PublicOfficeEffect(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Mobile and desktop read different string keys for the same label.
            if (GlobalConfig.Instance.IsMobile())
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900814);
            }

            return LanvoTra.StringManager.Instance.GetString_KR(3900813);
        }

        string Onxxx_5330_LBL_NextSkillName(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Reads the following StipendTech row, that is the next level of the tech. Example:
            // keyValue 53 shows row 54's name.
            return CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_NAME", keyValue + 1);
        }

        string Onxxx_5330_LBL_NextillDesc(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Same keyValue + 1 row as the name label, so the name and description describe the
            // same next level.
            return CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_DESC", keyValue + 1);
        }

        string Onxxx_5330_LBL_MaxActDesc(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string strMaxText = string.Empty;
            // Both values come from the same row. One of two fixed strings is chosen by whether
            // the current level is still below the max.
            long tempCurLv = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_CURLV", keyValue);
            long tempMaxLv = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_MAXLV", keyValue);

            if (tempCurLv < tempMaxLv)
            {
                strMaxText = LanvoTra.StringManager.Instance.GetString_KR(3900406);
            }
            else
            {
                strMaxText = LanvoTra.StringManager.Instance.GetString_KR(3900407);
            }
            return strMaxText;
        }

        string Onxxx_5330_LBL_ReqSkill1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string strReq1 = string.Empty;

            long index = keyValue;
            // KeyVar 1 shifts the lookup to the next row, so the same label can show the
            // requirement of the following level.
            if (KeyVar == 1)
            {
                index++;
            }

            long stipendType = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_TYPE", index);

            string dataKey = string.Empty;
            long tempPoint = 0;
            // Type 1 checks the affair point column against the affair count. Every other type
            // uses the battle point column and battle count.
            if (stipendType == 1)
            {
                dataKey = "STPDT_BLD_POINT";
                tempPoint = CSStipendInfo.Instance.AccUsingAffairCount;
            }
            else
            {
                dataKey = "STPDT_BTL_POINT";
                tempPoint = CSStipendInfo.Instance.AccUsingBattleCount;
            }

            // Example: needPoint 30 with 25 accumulated shows red, and 30 or more shows bright
            // green. A non-positive need leaves the text empty and the colour unchanged.
            long needPoint = CSVDataParser.Instance.GetCSVIntData("StipendTech", dataKey, index);
            if (needPoint > 0)
            {
                strReq1 = LanvoTra.StringManager.Instance.GetString_KR(3900393) + " : " + needPoint;
                if (tempPoint >= needPoint)
                {
                    c.Style.normal.textColor = CSColors.BrightGreenColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.RedColor;
                }
            }

            return strReq1;
        }

        /// <summary>
        /// Shows the name of the prerequisite tech named in this row. The text is coloured by
        /// whether the player currently has a buff of the same type as that prerequisite's PBUF.
        /// </summary>
        string Onxxx_5330_LBL_ReqSkill2(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string strReq2 = string.Empty;

            // The same KeyVar 1 shift as the first requirement label keeps both requirement lines
            // on one row.
            long index = keyValue;
            if (KeyVar == 1)
            {
                index++;
            }

            long stipendType = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_TYPE", index);

            string dataKey = string.Empty;
            if (stipendType == 1)
            {
                dataKey = "STPDT_REQ_SPAWN";
            }
            else if (stipendType == 2)
            {
                dataKey = "STPDT_REQ_SPAWN";
            }

            long reqStipenIndex = CSVDataParser.Instance.GetCSVIntData("StipendTech", dataKey, index);
            if (reqStipenIndex > 0)
            {
                strReq2 = LanvoTra.StringManager.Instance.GetString_KR(3900394) + " : " + CSVDataParser.Instance.GetKoreanName("StipendTech", "STPDT_NAME", reqStipenIndex);

                long stipendPBUF = CSVDataParser.Instance.GetCSVIntData("StipendTech", "STPDT_PBUF", reqStipenIndex);
                // With no positive PBUF on the prerequisite, the name is shown but the colour is
                // left as it was.
                if (stipendPBUF > 0)
                {
                    if (CSPlayer.Instance.GetMyPlayerBufBySameTypes(stipendPBUF) != null)
                    {
                        c.Style.normal.textColor = CSColors.BrightGreenColor;
                    }
                    else
                    {
                        c.Style.normal.textColor = CSColors.RedColor;
                    }
                }
            }

            return strReq2;
        }
        #endregion

        #region Display Guild

        string Onxxx_5331_LBL_NextSkillName(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Next level of the guild skill, read from row keyValue + 1 like the stipend labels.
            return CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_NAME", keyValue + 1);
        }

        string Onxxx_5331_LBL_NextillDesc(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_DESC", keyValue + 1);
        }

        /// <summary>
        /// Compares guild data field 24103 with the next row's GLDSKL_LV_VALUE. Green means met,
        /// red means unmet. Without a guild the text stays empty and the colour is untouched.
        /// </summary>
        string Onxxx_5331_LBL_ReqSkill1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string str = string.Empty;
            long serverID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(serverID);
            if (guild != null)
            {
                // The parentheses only group the row index. The required value always belongs to
                // the next level, matching the name and description labels.
                long needCount = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_LV_VALUE", (keyValue + 1));
                long lv;
                guild.GetData(24103, out lv);
                str = LanvoTra.StringManager.Instance.GetString_KR(3900405) + needCount.ToString();
                if (lv >= needCount)
                {
                    c.Style.normal.textColor = CSColors.BrightGreenColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.RedColor;
                }
            }

            return str;
        }

        /// <summary>
        /// Same pattern as the first requirement, but against guild data field 24106, with the
        /// amount formatted as currency.
        /// </summary>
        string Onxxx_5331_LBL_ReqSkill2(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string str = string.Empty;
            long serverID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();

            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(serverID);
            if (guild != null)
            {
                long needCount = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_COST_VALUE", (keyValue + 1));
                long elpoint;
                guild.GetData(24106, out elpoint);

                str = LanvoTra.StringManager.Instance.GetString_KR(3900404) + CSUtils.Instance.GetString_Currency(needCount);
                if (elpoint >= needCount)
                {
                    c.Style.normal.textColor = CSColors.BrightGreenColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.RedColor;
                }
            }

            return str;
        }
        #endregion


        #region Display Tip

        /// <summary>
        /// Builds a tooltip for the player at keyValue and then sizes the tooltip around its text.
        /// Returns null when the control has no window or the player is not found, and the layout
        /// is then left alone.
        /// </summary>
        string Onxxx_5332_LBL_Tip(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            BitWindow b = GetWindow(c);
            if (b == null) return null;

            string msg = null;

            LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (playerInfo != null)
            {
                // Leadership is read with keyValue as the first argument, while the country field
                // uses 0 like the local player's lookup below.
                long leaderShip = playerInfo.GetPlayerData(keyValue, 21028);
                long sourceCid = playerInfo.GetPlayerData(0, 21069);
                // Countries are compared through their flag ids, not their raw ids. Two different
                // country ids with the same flag count as the same side.
                long sourceFlagId = GetCountryIDtoCountryFlagID(sourceCid);

                long mycid = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21069);
                long myflagId = GetCountryIDtoCountryFlagID(mycid);

                // Four fixed messages come from two tests: same or different flag, and leadership
                // below 1 or not.
                if (sourceFlagId == myflagId)
                {
                    if (leaderShip < 1)
                    {
                        msg = LanvoTra.StringManager.Instance.GetString_KR(3900874);
                    }
                    else
                    {
                        msg = LanvoTra.StringManager.Instance.GetString_KR(3900440);
                    }
                }
                else
                {
                    if (leaderShip < 1)
                    {
                        msg = LanvoTra.StringManager.Instance.GetString_KR(3900875);
                    }
                    else
                    {
                        msg = LanvoTra.StringManager.Instance.GetString_KR(3900441);
                    }
                }

                float width;
                float height;
                // Measures the parsed message as laid out in this label. The window takes that
                // exact size, and the label is 64 units wider.
                LanvoTra.StringManager.Instance.GetParsingStrLength(msg, c as BitLabel, out width, out height);

                b.ForceSetSize(width, height);

                c.ForceSetSize(width + 64f, height);
                // The label is placed at its style's left and top margins inside the resized
                // window.
                c.ForceSetXPosition(c.Style.margin.left);
                c.ForceSetYPosition(c.Style.margin.top);
            }

            return msg;
        }

        string Onxxx_6007_LBL_Tip(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Fixed tooltip text, independent of the control and keys.
            string msg = LanvoTra.StringManager.Instance.GetString_KR(3941028);

            return msg;
        }

        string Onxxx_5488_LBL_Disposition(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string strMsg = string.Empty;
            // Non-positive keys hide the label and return empty. Otherwise the AE_Commander name
            // for that row is shown.
            if (keyValue > 0)
            {
                c.Visible = true;
                string strTmp = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", keyValue);
                strMsg = strTmp;
            }
            else
            {
                c.Visible = false;
            }

            return strMsg;
        }

        string Onxxx_5489_LBL_Disposition(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string strMsg = string.Empty;
            // Identical to the 5488 handler, with the same table and the same show and hide rule.
            if (keyValue > 0)
            {
                c.Visible = true;
                string strTmp = CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", keyValue);
                strMsg = strTmp;
            }
            else
            {
                c.Visible = false;
            }

            return strMsg;
        }

        string Onxxx_5141_LBL_AttackState(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Builds "name action (state)" with inline colour tags: white for the first string,
            // red for the parenthesised one. A non-positive key returns empty.
            if (keyValue > 0)
            {
                // The builder's maximum capacity is 128, so a player name and strings whose
                // combined length passes 128 characters make Append throw.
                System.Text.StringBuilder strFormat = new System.Text.StringBuilder(128, 128);
                strFormat.Append(CSUsersInfo.Instance.GetPlayerName(keyValue));
                strFormat.Append(" ");
                strFormat.Append("<color=#ffffffff>");
                strFormat.Append(LanvoTra.StringManager.Instance.GetString_KR(3900402));
                strFormat.Append(" </color><color=#e20403ff>(");
                strFormat.Append(LanvoTra.StringManager.Instance.GetString_KR(3900403));
                strFormat.Append(")</color>");

                return strFormat.ToString();
            }

            return string.Empty;
        }

        string Onxxx_5144_LBL_DefenseState(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Same layout and 128-character limit as the attack label, with green instead of red
            // and a different string inside the parentheses.
            if (keyValue > 0)
            {
                System.Text.StringBuilder strFormat = new System.Text.StringBuilder(128, 128);
                strFormat.Append(CSUsersInfo.Instance.GetPlayerName(keyValue));
                strFormat.Append(" ");
                strFormat.Append("<color=#ffffffff>");
                strFormat.Append(LanvoTra.StringManager.Instance.GetString_KR(3900402));
                strFormat.Append(" </color><color=#06e100ff>(");
                strFormat.Append(LanvoTra.StringManager.Instance.GetString_KR(3900473));
                strFormat.Append(")</color>");

                return strFormat.ToString();
            }

            return string.Empty;
        }

        #endregion

        #region Display Raid

        string Onxxx_5564_LBL_YuiRankConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Each country label passes a fixed GlobalVar country constant to the same rank or
            // point getter.
            return GetCWarRank(GlobalVar.CONST_COUNTRY_YUI).ToString();
        }

        string Onxxx_5564_LBL_YuiScore(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return GetCWarPoint(GlobalVar.CONST_COUNTRY_YUI).ToString();
        }

        string Onxxx_5564_LBL_ChocRankConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return GetCWarRank(GlobalVar.CONST_COUNTRY_CHOC).ToString();
        }

        string Onxxx_5564_LBL_ChocScore(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return GetCWarPoint(GlobalVar.CONST_COUNTRY_CHOC).ToString();
        }

        string Onxxx_5564_LBL_ORankConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return GetCWarRank(GlobalVar.CONST_COUNTRY_O).ToString();
        }

        string Onxxx_5564_LBL_OScore(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return GetCWarPoint(GlobalVar.CONST_COUNTRY_O).ToString();
        }

        string Onxxx_5564_LBL_ProgressScoreConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // The player's own country-war score, followed by a fixed string with no space between
            // them.
            return GetMyCWarScore().ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900399);
        }

        string Onxxx_5564_LBL_ProgressOverallConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return GetMyOverall();
        }

        string Onxxx_5564_LBL_TroopsConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName; 
            // The current value is read from field 21024 of player 0, and the maximum from
            // CSPlayer.
            long townCallUp = GetPlayerData(0, 21024);
            long maxCallUp = CSPlayer.Instance.GetMaxCallUpCount();

            // An error value from the lookup shows "0/1" instead, replacing both numbers.
            if (townCallUp == GlobalVar.ErrorValue)
            {
                townCallUp = 0;
                maxCallUp = 1;
            }

            return townCallUp + "/" + maxCallUp;
        }

        string Onxxx_5564_LBL_HeroYuiCountryRank(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Rank followed by the same suffix string the guild rank label uses.
            return GetCWarRank(GlobalVar.CONST_COUNTRY_YUI).ToString() + " " + LanvoTra.StringManager.Instance.GetString_KR(3900670);
        }

        string Onxxx_5564_LBL_HeroChocCountryRank(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return GetCWarRank(GlobalVar.CONST_COUNTRY_CHOC).ToString() + " " + LanvoTra.StringManager.Instance.GetString_KR(3900670);
        }

        string Onxxx_5564_LBL_HeroOCountryRank(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return GetCWarRank(GlobalVar.CONST_COUNTRY_O).ToString() + " " + LanvoTra.StringManager.Instance.GetString_KR(3900670);
        }

        string Onxxx_5564_LST_GuildRankList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // The list key itself is shown as text.
            return keyValue.ToString();
        }

        string Onxxx_5564_LST_GuildYuiRankList1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Finds the guild by the list key and shows its country-war point sum in currency
            // format.
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
            return CSUtils.Instance.GetString_Currency(guild.GetGuildCwarPsum());
        }

        // A country's guilds (the Guild Rank tab's lists, keyed by the guild): its name, then its points as above.
        string Onxxx_5564_LST_GuildYuiRankList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(keyValue);
            return guild != null ? guild.GuildName : string.Empty;
        }

        /// <summary>
        /// Every country list reuses the Yui handler, which also sets resultType.
        /// </summary>
        string Onxxx_5564_LST_GuildChocRankList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_5564_LST_GuildYuiRankList0(c, KeyVar, keyValue, out resultType, row);
        }

        string Onxxx_5564_LST_GuildChocRankList1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_5564_LST_GuildYuiRankList1(c, KeyVar, keyValue, out resultType, row);
        }

        string Onxxx_5564_LST_GuildORankList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_5564_LST_GuildYuiRankList0(c, KeyVar, keyValue, out resultType, row);
        }

        string Onxxx_5564_LST_GuildORankList1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_5564_LST_GuildYuiRankList1(c, KeyVar, keyValue, out resultType, row);
        }

        // A country's heroes (the Hero Rank tab's lists, keyed by the lord): his name and points of the month.
        string Onxxx_5564_LST_HeroYuiRankList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long point = 0;
            // Points stay 0 when the lord has no country-war record, so the row still shows the
            // name.
            CSCWarUserInfo info = CSCWarManager.Instance.FindCWarUserInfo(keyValue);
            if (info != null)
            {
                info.GetData((ushort)LanvoTra.PlayerData.CWarUserVar.CWAR_INFO_TOTAL_MONTH_POINT, out point);
            }
            return CSUsersInfo.Instance.GetPlayerName(keyValue) + "  " + CSUtils.Instance.GetString_Currency(point);
        }

        string Onxxx_5564_LST_HeroChocRankList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_5564_LST_HeroYuiRankList0(c, KeyVar, keyValue, out resultType, row);
        }

        string Onxxx_5564_LST_HeroORankList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_5564_LST_HeroYuiRankList0(c, KeyVar, keyValue, out resultType, row);
        }

        string Onxxx_5564_BOX_MyGuildFlag(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            // Returns an image path, not text. Null is returned when the player has no guild or
            // the guild is not found.
            resultType = ScriptNameType.ImageName;

            string path = null;


            long serverID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
            if (serverID > 0)
            {
                LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(serverID);
                if (guild != null)
                {
                    long flag;
                    // Guild data field 24110 selects the GuildFlag table row whose image path is
                    // shown.
                    guild.GetData(24110, out flag);
                    path = CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", flag);
                }
            }

            return path;
        }

        string Onxxx_5564_LBL_MyGuildName(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string str = string.Empty;
            long serverID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();

            // Empty text without a guild. Otherwise the guild name is joined with a fixed string
            // by a space.
            if (serverID > 0)
            {
                LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(serverID);
                if (guild != null)
                {
                    string strCouncil = LanvoTra.StringManager.Instance.GetString_KR(3900109);
                    str = guild.GuildName + " " + strCouncil;
                }
            }

            return str;
        }

        string Onxxx_5564_LBL_MyGuildRankConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            string strRank = "-";

            long serverID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(serverID);

            // A missing guild counts as 0 points. A rank is only shown once the guild has positive
            // points, otherwise "-".
            long cwarPoint = guild != null ? guild.GetGuildCwarPsum() : 0;
            if (cwarPoint > 0)
            {
                strRank = guild.GetGuildCwarOrder().ToString() + " " + LanvoTra.StringManager.Instance.GetString_KR(3900670);
            }

            return strRank;
        }

        string Onxxx_5564_LBL_MyGuildSocreConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long cwarPoint = 0;

            // Looks the guild up from keyValue through GetGuildByAID, not from the player's own
            // guild id as its neighbours do. A missing guild shows 0.
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.GetGuildByAID(keyValue);
            if (guild != null)
            {
                cwarPoint = guild.GetGuildCwarPsum();
            }

            return CSUtils.Instance.GetString_Currency(cwarPoint);
        }

        string Onxxx_5564_LST_MyGuildList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string strOrder = "-";

            // Looks the member up in the player's own guild. A missing guild or a non-positive
            // rank shows "-".
            long serverID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(serverID);
            if (guild != null)
            {
                long order = guild.GetCwarMemberRank(keyValue);
                if (order > 0)
                {
                    strOrder = order.ToString();
                }
            }

            return strOrder;
        }

        // The member's name, then the wins and losses of his country war record that column 4's rate is computed from.
        string Onxxx_5564_LST_MyGuildList1(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_PlayerAID_LBL_Name(c, KeyVar, keyValue, out resultType, row);
        }

        string Onxxx_5564_LST_MyGuildList2(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_PlayerAID_LBL_CwarUserWinCount(c, KeyVar, keyValue, out resultType, row);
        }

        string Onxxx_5564_LST_MyGuildList3(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_PlayerAID_LBL_CwarUserLoseCount(c, KeyVar, keyValue, out resultType, row);
        }

        /// <summary>
        /// Win rate from fields 20603 and 20604. Example: 3 wins and 1 loss give 3 / 4 * 100 = 75,
        /// shown as "75%". 2 wins and 1 loss give 66.67, shown as "66.7%". No record shows "0%".
        /// </summary>
        string Onxxx_5564_LST_MyGuildList4(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            CSCWarUserInfo info = CSCWarManager.Instance.FindCWarUserInfo(keyValue);
            long successCount;
            long failCount = 0;
            float rate = 0f;
            if (info != null)
            {
                info.GetData(20603, out successCount);
                info.GetData(20604, out failCount);

                // total is a float, so the long divided by it gives a fractional result. The zero
                // test avoids dividing 0 by 0.
                float total = successCount + failCount;
                if (total == 0)
                {
                    rate = 0;
                }
                else
                {
                    rate = (successCount / total) * 100;
                }

            }

            // The "0.#" format keeps at most one decimal and drops a trailing zero.
            return rate.ToString("0.#") + "%";
        }
        #endregion

        #region Display In Buff
        /// <summary>
        /// Keys below CONST_MAX_COUNTRYSILVERBUFF are country silver buffs and always show type 1.
        /// Other keys read PBUFF_TYPE from the PBuff table.
        /// </summary>
        string Onxxx_5565_LBL_ListInBuffType(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long bufType = 0;
            if (keyValue < GlobalVar.CONST_MAX_COUNTRYSILVERBUFF)
            {
                bufType = 1;
            }
            else
            {
                bufType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", keyValue);
            }

            int strKey = GetPlayerBufTypeStr((BuffType)bufType);
            return LanvoTra.StringManager.Instance.GetString_KR(strKey);
        }

        string Onxxx_5565_LBL_ListInBuffName(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string str = string.Empty;

            // Country silver buffs below 20 show "Lv1", and the rest below the constant show
            // "Lv2". Example: 10 gives Lv1, 25 gives Lv2. Other keys use the PBuff name.
            if (keyValue < GlobalVar.CONST_MAX_COUNTRYSILVERBUFF)
            {
                str = LanvoTra.StringManager.Instance.GetString_KR(3900480) + " Lv2";
                if (keyValue < 20)
                {
                    str = LanvoTra.StringManager.Instance.GetString_KR(3900480) + " Lv1";
                }
            }
            else
            {
                str = CSVDataParser.Instance.GetKoreanName("PBuff", "PBUFF_NAME", keyValue);
            }

            return str;
        }

        string Onxxx_5565_LBL_ListInBuffDesc(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // For country silver buffs the key itself is shown as the percentage, for example "...
            // 15%".
            if (keyValue < GlobalVar.CONST_MAX_COUNTRYSILVERBUFF)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900479) + " " + keyValue.ToString() + "%";
            }
            else
            {
                string msg = CSVDataParser.Instance.GetKoreanName("PBuff", "PBUFF_DESC", keyValue);
                // The PBuff description's "{N}" placeholder is replaced by a space.
                return msg.Replace("{N}", " ");
            }
        }

        string Onxxx_5565_LBL_ListInBuffTime(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // The default text is kept for silver-buff keys, type 4 buffs, buffs the player lacks,
            // and a null time span.
            string str = LanvoTra.StringManager.Instance.GetString_KR(3900668);


            long tempBufType = CSVDataParser.Instance.GetCSVIntData("PBuff", "PBUFF_TYPE", keyValue);
            // The test is strictly greater, so a key equal to CONST_MAX_COUNTRYSILVERBUFF also
            // keeps the default text.
            if (keyValue > GlobalVar.CONST_MAX_COUNTRYSILVERBUFF && tempBufType != 4)
            {
                LanvoTra.PlayerData.PlayerBuf buff = CSPlayer.Instance.GetMyPlayerBuf(keyValue);
                if (buff != null)
                {

                    long time;
                    buff.GetData(21505, out time);

                    if (CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log("FIN_PBUF_LTIME " + time);
                    }
                    // Field 21505 of the buff goes to GetLeftTime, which returns a nullable span.
                    System.TimeSpan? a = CSPlayer.Instance.GetLeftTime(time);

                    if (CSUtils.IsDebug())
                    {
                        UnityEngine.Debug.Log(a.ToString());
                    }

                    if (a != null)
                    {
                        // Over 24 hours shows whole days, for example 30 hours shows 1. More than
                        // 100 days returns the default text unchanged.
                        if (a.Value.TotalHours > 24)
                        {
                            if(a.Value.Days > 100)
                            {
                                return str;
                            }

                            str = a.Value.Days.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900069);
                        }
                        else
                        {
                            // Under one hour shows minutes, for example 45. Otherwise the hour
                            // component is shown, for example 5 hours 30 minutes shows 5.
                            if (a.Value.TotalHours < 1)
                            {
                                str = a.Value.Minutes.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900512);
                            }
                            else
                            {
                                str = a.Value.Hours.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900511);
                            }
                        }
                    }
                }
            }
            return str;
        }
        #endregion

        #region Display Scroll Message
        string Onxxx_5324_LBL_Message(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Player name, then a literal inline tag, then a fixed string.
            return CSUsersInfo.Instance.GetPlayerName(keyValue) + "{C AF9B80FF}" + LanvoTra.StringManager.Instance.GetString_KR(3900434);
        }
        #endregion
        #region Display Gear
        /// <summary>
        /// Returns an image path for a gear cell's transcend marker. The cell is found by the row
        /// and column encoded in the parent's name within the "5202_TXT_Gear" table. Null means no
        /// marker.
        /// </summary>
        string Onxxx_5202_BOX_Transcend(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            string path = null;

            BitWindow win = GetWindow(c);
            if (win != null)
            {
                BitTextureTable textbl = win.GetControlByType<BitTextureTable>("5202_TXT_Gear");
                if (textbl != null)
                {
                    int row1 = BitTextureTable.GetRowFromName(c.Parent.name);
                    int column1 = BitTextureTable.GetColumnFromName(c.Parent.name);

                    LanvoTra.SortingData data;
                    if (textbl.GetSortData(row1, column1, out data) == true)
                    {
                        // The sort entry's KeyValue and par3 together identify the item in the
                        // player's nation.
                        long itemID = data.KeyValue;
                        long itemObjectID = data.par3;
                        LanvoTra.PlayerData.ItemComponent itemInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(itemID, itemObjectID);
                        if (itemInfo != null)
                        {
                            long transcend;
                            itemInfo.GetData(22313, out transcend);

                            // Item field 22313: value 2 picks one image and any other positive
                            // value picks the other. 0 or less leaves the path null.
                            if (transcend == 2)
                            {
                                path = "CompulsoryImg/UI/CMD_Revive";
                            }
                            else
                            {
                                if (transcend > 0)
                                {
                                    path = "CompulsoryImg/UI/Cmd_Up_10";
                                }
                            }
                        }
                    }
                }
            }
            return path;
        }

        string Onxxx_5202_LBL_Gear(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Player field 21004 is shown over the literal 220. The denominator never comes from
            // data.
            long itemCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, 21004);

            string str = "가방 [" + itemCount.ToString() + "/" + 220L.ToString() + "]";
            return str;
        }
        #endregion
    }
}
