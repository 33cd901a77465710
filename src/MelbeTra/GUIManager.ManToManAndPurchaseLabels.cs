/*
 * Supplies the text, image names, visibility and backgrounds for one window's controls. Every
 * handler shares one signature and sets the out resultType so the caller knows whether the
 * returned string is display text or an image name. The help descriptions build rich text (color
 * and size tags) in a StringBuilder, let the owning BitWindow resize itself from that builder,
 * then strip the last newline and unescape the result. The buff handlers read a battle object's
 * buff info. The purchase-alert handlers pick string IDs by shop type. The one-on-one handlers
 * turn keyValue into results, counts, times or an AID and toggle control visibility to match.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using BTLBuff;
using LanvoTra;
using System.Text;
using System.Text.RegularExpressions;


namespace MelbeTra
{
    public partial class GUIManager
    {
        #region Help

        /// <summary>
        /// Builds the help text for the help window type selected by keyVar. Each branch appends
        /// localized strings in a fixed order, with headers wrapped in an orange color tag and a
        /// size tag. A keyVar that matches no branch appends nothing before the shared tail, so
        /// only the tail's blank line reaches the resize and trim steps.
        /// </summary>
        private string Onxxx_5403_LBL_Desc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Initial capacity 512, maximum 1024. A StringBuilder throws
            // ArgumentOutOfRangeException once appends would exceed its maximum capacity, so any
            // branch's full text must stay within 1024 characters.
            StringBuilder strB = new StringBuilder(512, 1024);

            // Extra height passed to ResizingWindow. Branches that call for a different value
            // overwrite it with Max_CWarRankDisplayCount before the shared resize step.
            int addtionDSizeH = 20;

            if (keyVar == (int)Global_Key_Varnum.HelpWindowType_ArenaRankSystem)
            {
                // The header font size is taken from the control style's top margin. Color opens
                // before size and they close in reverse order, so the tags stay properly nested.
                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900949));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900920));

                strB.Append("\n<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900921));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900922));

                strB.Append("\n<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900950));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900923));

                strB.Append("\n<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900924));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900925));


                strB.Append("\n<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900926));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900927));

                strB.AppendLine(StringManager.Instance.GetString_KR(3900928));

                strB.AppendLine(StringManager.Instance.GetString_KR(3900929));

                // On Mobage the layout differs. The first string is left-padded to at least 15
                // characters (a 10-character string gets 5 leading spaces), the second is appended
                // without a newline, and the third string is not added.
                if (GlobalConfig.Instance.IsMobage == true)
                {
                    strB.AppendLine(StringManager.Instance.GetString_KR(3900930).PadLeft(15));

                    strB.Append(StringManager.Instance.GetString_KR(3900931));
                }
                else
                {
                    strB.AppendLine(StringManager.Instance.GetString_KR(3900930));

                    strB.AppendLine(StringManager.Instance.GetString_KR(3900931));

                    strB.AppendLine(StringManager.Instance.GetString_KR(3900932));
                }
           }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_CWarRankSystem)
            {
                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                // Regex.Unescape turns escape sequences stored in the localized text, such as a
                // literal backslash-n, into real newlines so the Split below finds the rows. Each
                // row must contain a '|', because IndexOf returns -1 without one and Substring(0,
                // -1) throws.
                string tragetString = Regex.Unescape(StringManager.Instance.GetString_KR(3900940));
                string[] line = tragetString.Split(new string[] { "\n" }, StringSplitOptions.None);
                for (int i = 0, imax = line.Length; i < imax; ++i)
                {
                    string tStrSpit = line[i];
                    string title = tStrSpit.Substring(0, tStrSpit.IndexOf('|'));
                    // Column layout: the title gets Min_CWarWinRateBattleCount leading spaces. The
                    // attack's pad width works out to 34 minus twice the title length minus the
                    // attack length, because Min_CWarWinRateBattleCount cancels out. With a
                    // 4-character title and a 5-character attack the width is 34−8−5=21, so 16
                    // spaces go before the attack. Mathf.Max keeps the width from going negative,
                    // and a width not above the attack's length adds no spaces.
                    int pad = Min_CWarWinRateBattleCount + title.Length;
                    string paddleTitle = title.PadLeft(pad);
                    strB.Append(paddleTitle);

                    string attack = tStrSpit.Substring(tStrSpit.IndexOf('|') + 1, tStrSpit.Length - (tStrSpit.IndexOf('|') + 1));

                    int paddleAttackMax = 34 - paddleTitle.Length - title.Length;

                    strB.AppendLine(attack.PadLeft(Mathf.Max(0, paddleAttackMax + (Min_CWarWinRateBattleCount - attack.Length))));
                }



                // Closes the color and size span opened before the loop, so every row shares one
                // header style.
                strB.AppendLine("</size></color>");

                strB.Append("<color=#5baac9ff>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900941));

                // PadLeft(6) adds leading spaces only when the string is shorter than 6
                // characters.
                strB.AppendLine(StringManager.Instance.GetString_KR(3900942).PadLeft(6));

                strB.Append(StringManager.Instance.GetString_KR(3900943));
                strB.Append("</color>");
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_HuntMonster)
            {
                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900975));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900976));

                strB.AppendLine();

                // The template contains an "xxx" placeholder that is replaced with "8" before it
                // is appended.
                string tStr = StringManager.Instance.GetString_KR(3900977);

                if (GlobalConfig.Instance.IsPKServer == true)
                {
                    strB.AppendLine(tStr.Replace("xxx", "8"));
                }
                else
                {
                    strB.AppendLine(tStr.Replace("xxx", "8"));
                }

                tStr = null;

                strB.AppendLine();

                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900978));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900979));

                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3900980));

                strB.AppendLine();
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_Arena)
            {
                // This branch and the tournament branches pass Max_CWarRankDisplayCount to
                // ResizingWindow instead of the default 20.
                addtionDSizeH = Max_CWarRankDisplayCount;

                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900990));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900991));
                strB.AppendLine(StringManager.Instance.GetString_KR(3900992));

                strB.AppendLine();

                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900993));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900994));

                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3900995));

                strB.AppendLine();

                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900926));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900996));

                strB.AppendLine();
                // On mobile, one more blank line is appended before the shared tail.
                if (GlobalConfig.Instance.IsMobile() == true)
                {
                    strB.AppendLine();
                }
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_Hyogo)
            {
                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3900997));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3900998));

                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3900999));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901000));

                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3941058));

                strB.AppendLine();
                strB.AppendLine();
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_ArenaRankSystem_PK)
            {
                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3901017));
                strB.AppendLine("</size></color>");

                strB.AppendLine(StringManager.Instance.GetString_KR(3901018));

                strB.AppendLine();

                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3901019));
                strB.AppendLine("</size></color>");

                strB.AppendLine(StringManager.Instance.GetString_KR(3901020));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901021));

                strB.AppendLine();

                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3901022));
                strB.AppendLine("</size></color>");


               
                strB.AppendLine(StringManager.Instance.GetString_KR(3901023));

                strB.AppendLine(StringManager.Instance.GetString_KR(3901024));

                strB.AppendLine(StringManager.Instance.GetString_KR(3901025));



                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3901026));
                strB.AppendLine("</size></color>");
                // A positive settle time is printed as month/day (no zero padding) followed by a
                // 24-hour HH:mm:ss time and a fixed Korean suffix. Zero or a negative value falls
                // back to a localized string.
                long tSettingTime = CSRankManager.Instance.GetSettleTime(SettleContentType.PK);

                if (tSettingTime > 0)
                {
                    DateTime tChannelTime = CSUtils.GetConvertedDateTimeFromLong(tSettingTime);

                    strB.AppendLine(" - " + tChannelTime.Month + "/" + tChannelTime.Day + " " + tChannelTime.ToString("HH:mm:ss") + " 초기화 및 보상 지급");
                }
                else
                {
                    strB.AppendLine(StringManager.Instance.GetString_KR(3901027));
                }

                strB.AppendLine();
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_DungeonOfCombat)
            {
                // This branch uses a fixed size of 14 rather than the style margin, and wraps its
                // whole text in one size span with no color tag.
                strB.Append("<size=14>");

                strB.AppendLine(StringManager.Instance.GetString_KR(3901118));

                strB.AppendLine();
                strB.AppendLine(StringManager.Instance.GetString_KR(3901119));

                strB.AppendLine();
                strB.AppendLine(StringManager.Instance.GetString_KR(3901120));

                strB.AppendLine();
                strB.AppendLine(StringManager.Instance.GetString_KR(3901121));
                strB.AppendLine(StringManager.Instance.GetString_KR(6600008));
                strB.AppendLine(StringManager.Instance.GetString_KR(6600009));
                strB.AppendLine(StringManager.Instance.GetString_KR(6600010));
                strB.AppendLine(StringManager.Instance.GetString_KR(6600011));
                strB.AppendLine();
                strB.AppendLine("</size>");
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_DuelTournament)
            {
                // Only the first three strings and the closing string sit inside size spans. The
                // middle paragraphs render at the control's own font size.
                strB.Append("<size=" + c.Style.margin.top + ">");

                strB.AppendLine(StringManager.Instance.GetString_KR(3901126));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901127));
                strB.AppendLine();
                strB.AppendLine(StringManager.Instance.GetString_KR(3901128));
                strB.Append("</size>");

                strB.AppendLine(StringManager.Instance.GetString_KR(3901129));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901130));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901131));
                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3901132));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901133));

                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3901134));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901135));

                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3901136));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901137));

                strB.AppendLine();

                strB.Append("<size=" + c.Style.margin.top + ">");
                strB.AppendLine(StringManager.Instance.GetString_KR(3901138));
                strB.AppendLine("</size>");
                strB.AppendLine();
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_DuelTournamentGroup)
            {
                // Same '|'-split row layout as the rank-system branch, but at a font size two
                // below the margin value and with 64 as the row width. Here the attack's pad width
                // is 64 minus twice the title length minus the attack length.
                strB.Append("<color=#ff9f1aff><size=" + (c.Style.margin.top - 2) + ">");
                string tragetString = Regex.Unescape(StringManager.Instance.GetString_KR(3901142));
                string[] line = tragetString.Split(new string[] { "\n" }, StringSplitOptions.None);
                for (int i = 0, imax = line.Length; i < imax; ++i)
                {
                    string tStrSpit = line[i];
                    string title = tStrSpit.Substring(0, tStrSpit.IndexOf('|'));
                    int pad = Min_CWarWinRateBattleCount + title.Length;
                    string paddleTitle = title.PadLeft(pad);
                    strB.Append(paddleTitle);

                    string attack = tStrSpit.Substring(tStrSpit.IndexOf('|') + 1, tStrSpit.Length - (tStrSpit.IndexOf('|') + 1));

                    int paddleAttackMax = 64 - paddleTitle.Length - title.Length;

                    strB.AppendLine(attack.PadLeft(Mathf.Max(0, paddleAttackMax + (Min_CWarWinRateBattleCount - attack.Length))));
                }
                strB.AppendLine("</size></color>");

            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_TournamentRankSystem)
            {
                addtionDSizeH = Max_CWarRankDisplayCount;
                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3901145));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3901146));

                strB.AppendLine();

                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3901147));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3901148));

                strB.AppendLine();

                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3901149));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3901150));
                if (GlobalConfig.Instance.IsMobile() == true)
                {
                    strB.AppendLine();
                }
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_TournamentRewardSystem)
            {
                addtionDSizeH = Max_CWarRankDisplayCount;
                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3901153));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3901154));
                strB.AppendLine();
                if (GlobalConfig.Instance.IsMobile() == true)
                {
                    strB.AppendLine();
                }
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_TournamentRewardTime)
            {
                addtionDSizeH = Max_CWarRankDisplayCount;
                strB.Append("<color=#ff9f1aff><size=" + c.Style.margin.top + ">");
                strB.Append(StringManager.Instance.GetString_KR(3901156));
                strB.AppendLine("</size></color>");
                strB.AppendLine(StringManager.Instance.GetString_KR(3901157));
                strB.AppendLine();
                if (GlobalConfig.Instance.IsMobile() == true)
                {
                    strB.AppendLine();
                }
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_Kernelin)
            {
                // Same structure as the duel tournament branch: size-wrapped intro and closing
                // lines around unsized body paragraphs.
                strB.Append("<size=" + c.Style.margin.top + ">");

                strB.AppendLine(StringManager.Instance.GetString_KR(3901159));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901160));
                strB.AppendLine();
                strB.AppendLine(StringManager.Instance.GetString_KR(3901161));
                strB.Append("</size>");

                strB.AppendLine(StringManager.Instance.GetString_KR(3901162));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901163));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901164));
                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3901165));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901166));

                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3901167));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901168));

                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3901169));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901170));

                strB.AppendLine();

                strB.Append("<size=" + c.Style.margin.top + ">");
                strB.AppendLine(StringManager.Instance.GetString_KR(3901171));
                strB.AppendLine("</size>");
                strB.AppendLine();
            }
            else if (keyVar == (int)Global_Key_Varnum.HelpWindowType_ForceTournament)
            {
                strB.Append("<size=" + c.Style.margin.top + ">");

                strB.AppendLine(StringManager.Instance.GetString_KR(3901178));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901179));
                strB.AppendLine();
                strB.AppendLine(StringManager.Instance.GetString_KR(3901180));
                strB.Append("</size>");

                strB.AppendLine(StringManager.Instance.GetString_KR(3901181));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901182));
                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3901183));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901184));

                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3901185));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901186));

                strB.AppendLine();

                strB.AppendLine(StringManager.Instance.GetString_KR(3901187));
                strB.AppendLine(StringManager.Instance.GetString_KR(3901188));

                strB.AppendLine();

                strB.Append("<size=" + c.Style.margin.top + ">");
                strB.AppendLine(StringManager.Instance.GetString_KR(3901189));
                strB.AppendLine("</size>");
                strB.AppendLine();
            }





            // Shared tail for every branch. A trailing blank line is always appended. The window
            // is resized from the builder before it is converted, and the text is then trimmed and
            // unescaped.
            strB.AppendLine();




            // If no window is found for the control, the resize is skipped but the text is still
            // returned.
            BitWindow tWindow = GetWindow(c);
            if (tWindow != null)
            {
                tWindow.ResizingWindow(c, strB, addtionDSizeH);
            }

            // The last newline is removed and escape sequences in the combined text are converted.
            // Regex.Unescape throws ArgumentException on an unrecognized backslash sequence, so
            // every appended string must contain only valid escapes.
            return Regex.Unescape(LanvoTra.StringManager.Instance.getStringFromRemoveLastNewline(strB));
        }

        /// <summary>
        /// Appends one indented reward line, or nothing when the ID or count is zero or negative. A
        /// missing item name falls back to "Item#" plus the ID. For example, ID 501 with count 1500
        /// and no name gives "  - Item#501 1,500" followed by the Korean counter suffix. N0 groups
        /// digits using the current culture.
        /// </summary>
        private void AppendRotationItemLine(StringBuilder strB, long itemId, long count)
        {
            if (itemId <= 0 || count <= 0)
            {
                return;
            }

            string itemName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemId);
            if (string.IsNullOrEmpty(itemName))
            {
                itemName = "Item#" + itemId;
            }

            strB.Append("  - ");
            strB.Append(itemName);
            strB.Append(" ");
            strB.Append(count.ToString("N0"));
            strB.AppendLine("개");
        }

        /// <summary>
        /// Lists the current rotation content's rewards, one block per entry: a bracketed rank
        /// label, an optional silver-money line, up to three item lines and a blank line. A null or
        /// empty list leaves only the shared tail. Resizing and the final trim work as in the help
        /// text above, but this builder has no maximum capacity.
        /// </summary>
        private string Onxxx_6017_LBL_Desc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            StringBuilder strB = new StringBuilder(512);
            int addtionDSizeH = 20;

            List<RotationRewardEntry> rewardList = CSRotationManager.Instance.GetCurrentContentRewards();
            if (rewardList != null && rewardList.Count > 0)
            {
                for (int i = 0; i < rewardList.Count; ++i)
                {
                    RotationRewardEntry entry = rewardList[i];
                    // A single rank prints as one number with the rank suffix. A range, such as
                    // RankMin 4 and RankMax 10, prints both ends joined by a tilde.
                    string rankLabel = (entry.RankMin == entry.RankMax)
                        ? (entry.RankMin.ToString() + "위")
                        : (entry.RankMin.ToString() + "위 ~ " + entry.RankMax.ToString() + "위");

                    strB.Append("<color=#ff9f1aff>[");
                    strB.Append(rankLabel);
                    strB.AppendLine("]</color>");

                    // The silver line appears only when the amount is positive, and it is
                    // formatted with N0 grouping like the item counts.
                    if (entry.SilverMoney > 0)
                    {
                        strB.Append("  <color=#5ea84fff>은전 ");
                        strB.Append(entry.SilverMoney.ToString("N0"));
                        strB.AppendLine("</color>");
                    }

                    AppendRotationItemLine(strB, entry.Item1Id, entry.Item1Count);
                    AppendRotationItemLine(strB, entry.Item2Id, entry.Item2Count);
                    AppendRotationItemLine(strB, entry.Item3Id, entry.Item3Count);
                    strB.AppendLine();
                }
            }

            strB.AppendLine();

            BitWindow tWindow = GetWindow(c);
            if (tWindow != null)
            {
                tWindow.ResizingWindow(c, strB, addtionDSizeH);
            }

            return Regex.Unescape(LanvoTra.StringManager.Instance.getStringFromRemoveLastNewline(strB));
        }

        #endregion

        #region ATTuto

        /// <summary>
        /// Returns an image name. The leader attack-level buff type reads its icon from the
        /// AE_Commander CSV row given by keyValue. Every other buff type is looked up by type
        /// alone. keyVar is cast to int before the comparison.
        /// </summary>
        private string Onxxx_5480_BOX_Buff(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            if ((int)keyVar == (int)BTLBuff.BBuffinfoType.ATTACK_LEVEL_UP_FOR_LEADER_TYPE)
            {
                return CSVDataParser.Instance.GetCSVData("AE_Commander", "CAE_ICON", keyValue);
            }
            else
            {
                return CSBuffBasicManager.Instance.GetIconOfBBuffinfoType((BTLBuff.BBuffinfoType)keyVar);
            }
        }

        /// <summary>
        /// Chooses the control's normal background from the buff's total on the battle object
        /// keyValue. A negative total uses the focused background, and zero or above uses the
        /// active one. _SPECIAL clears the background. If no battle object is found, the background
        /// is left as it was.
        /// </summary>
        private string Onxxx_5480_BOX_Buffbg(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            BTLBuff.BBuffinfoType tBuffinfoType = (BTLBuff.BBuffinfoType)keyVar;

            if (tBuffinfoType != BTLBuff.BBuffinfoType._SPECIAL)
            {
                CSBattleObject tBO = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
                if (tBO != null)
                {
                    BTLBuff.BBuffInfo tBBuffInfo = tBO.GetBBuffInfo(tBuffinfoType);
                    if (tBBuffInfo.GetTotlaValueByBuffType() < 0)
                    {
                        c.Style.normal.background = c.Style.focused.background;
                    }
                    else
                    {
                        c.Style.normal.background = c.Style.active.background;
                    }
                }
            }
            else
            {
                c.Style.normal.background = null;
            }

            // resultType is assigned only here, after the branches, so every path reaches it
            // before returning null text.
            resultType = ScriptNameType.StringName;
            return null;
        }

        /// <summary>
        /// Returns the formatted total for the buff type on battle object keyValue. It returns null
        /// for _SPECIAL or when the battle object is not found.
        /// </summary>
        private string Onxxx_5480_LBL_Desc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            BTLBuff.BBuffinfoType tBuffinfoType = (BTLBuff.BBuffinfoType)keyVar;

            if (tBuffinfoType != BTLBuff.BBuffinfoType._SPECIAL)
            {
                CSBattleObject tBO = CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
                if (tBO != null)
                {
                    BTLBuff.BBuffInfo tBBuffInfo = tBO.GetBBuffInfo(tBuffinfoType);

                    return tBBuffInfo.GetString_TotlaValueByBuffType();
                }
            }

            return null;
        }
        #endregion

        #region BuyAlert

        /// <summary>
        /// Builds the purchase confirmation: a question line, a blank line, the item name in its
        /// grade's color, then a follow-up phrase. The Contribute shop type uses a different pair
        /// of string IDs from all other shop types.
        /// </summary>
        private string Onxxx_5404_LBL_Desc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // keyVar is narrowed to int before the enum cast, matching how the other 5404 handlers
            // read the shop type.
            StoreItemsInven.ShopType tShopType = (StoreItemsInven.ShopType)(int)keyVar;
            int questionID = (tShopType == StoreItemsInven.ShopType.Contribute) ? 3901083 : 3900969;
            int questionID2 = (tShopType == StoreItemsInven.ShopType.Contribute) ? 3901084 : 3900970;

            // Maximum capacity 256, so the question, item name and tags together must fit in 256
            // characters or the append throws.
            StringBuilder tStrB = new StringBuilder(128, 256);

            long grade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", keyValue);

            tStrB.Append("<color=#faf01eff>");
            tStrB.Append(StringManager.Instance.GetString_KR(questionID));
            tStrB.AppendLine("</color>");

            tStrB.AppendLine();

            // GetIndexOfRichTextColor supplies the opening color tag for the item's grade. The
            // literal closing tag after the name ends that span.
            tStrB.Append(CSItemBasicInfo.Instance.GetIndexOfRichTextColor(grade));
            tStrB.Append(CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", keyValue));
            tStrB.Append("</color>");

            tStrB.Append("<color=#f0dcbeff> ");
            tStrB.Append(StringManager.Instance.GetString_KR(questionID2));
            tStrB.Append("</color>");

            return tStrB.ToString();
        }

        private string Onxxx_5404_LBL_Title(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            return StringManager.Instance.GetString_KR(22);
        }

        private string Onxxx_5404_BTN_Purchase(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            return StringManager.Instance.GetString_KR(20);
        }

        private string Onxxx_5404_BTN_Cancel(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            return StringManager.Instance.GetString_KR(19);
        }

        /// <summary>
        /// Fixed label. It does not depend on keyVar or keyValue.
        /// </summary>
        private string Onxxx_5404_BTN_Max(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            return "+10";
        }

        /// <summary>
        /// Like the other 5404 labels, Contribute selects its own string ID and every other shop
        /// type shares one.
        /// </summary>
        private string Onxxx_5404_LBL_InputDesc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            StoreItemsInven.ShopType tShopType = (StoreItemsInven.ShopType)(int)keyVar;
            int questionID = (tShopType == StoreItemsInven.ShopType.Contribute) ? 3901085 : 3900981;
            return StringManager.Instance.GetString_KR(questionID);
        }

        private string Onxxx_5404_LBL_Money(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            StoreItemsInven.ShopType tShopType = (StoreItemsInven.ShopType)(int)keyVar;
            int questionID = (tShopType == StoreItemsInven.ShopType.Contribute) ? 3901086 : 3900982;

            return StringManager.Instance.GetString_KR(questionID);
        }

        private string Onxxx_5404_LBL_OptionDesc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            StoreItemsInven.ShopType tShopType = (StoreItemsInven.ShopType)(int)keyVar;
            int questionID = (tShopType == StoreItemsInven.ShopType.Contribute) ? 3901087 : 3901088;

            return StringManager.Instance.GetString_KR(questionID);
        }
        #endregion

        #region HyogoKingdomWindow

        private string Onxxx_5405_LBL_Tilte(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            return StringManager.Instance.GetString_KR(3900973);
        }

        /// <summary>
        /// Shown only when the one-on-one result for keyValue is not WIN. For the same result, the
        /// reward button below is visible in exactly the opposite cases, so only one of the two
        /// shows.
        /// </summary>
        private string Onxxx_5405_BTN_InRevenge(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            CSUsersInfo.ManToManResult tResult = CSUsersInfo.Instance.GetResultFromManToMan(keyValue);

            if (tResult == CSUsersInfo.ManToManResult.WIN)
            {
                c.Visible = false;
            }
            else
            {
                c.Visible = true;
            }

            return StringManager.Instance.GetString_KR(3900396);
        }

        /// <summary>
        /// Visible only on WIN. Its text is a label line followed by a smaller parenthesized bonus
        /// note.
        /// </summary>
        private string Onxxx_5405_BTN_InReward(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            CSUsersInfo.ManToManResult tResult = CSUsersInfo.Instance.GetResultFromManToMan(keyValue);

            if (tResult == CSUsersInfo.ManToManResult.WIN)
            {
                c.Visible = true;
            }
            else
            {
                c.Visible = false;
            }

            // Maximum capacity 64, so the label, tags and note must fit in 64 characters. The
            // note's size is the control font size minus 4; a font size of 18 gives size 14.
            StringBuilder tStrB = new StringBuilder(64, 64);
            tStrB.AppendLine(StringManager.Instance.GetString_KR(3900971));
            tStrB.Append("<size=" + (c.Style.fontSize - 4) + ">(");
            tStrB.Append(StringManager.Instance.GetString_KR(3900132));
            tStrB.Append(" +30");
            tStrB.Append(")</size>");
            return tStrB.ToString();
        }

        /// <summary>
        /// keyValue below the minimum count shows this plain button. From the minimum upward, the
        /// "10"-prefixed variant below is shown instead. With a minimum of 5, a keyValue of 3 shows
        /// this one and a keyValue of 5 shows the other.
        /// </summary>
        private string Onxxx_5405_BTN_Compete(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (keyValue < CSPlayer.Instance.GetManToManMinCoount())
            {
                c.Visible = true;
            }
            else
            {
                c.Visible = false;
            }
            return StringManager.Instance.GetString_KR(3900974);
        }

        private string Onxxx_5405_BTN_CompeteGold(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (keyValue < CSPlayer.Instance.GetManToManMinCoount())
            {
                c.Visible = false;
            }
            else
            {
                c.Visible = true;
            }
            return "10 " + StringManager.Instance.GetString_KR(3900974);
        }

        private string Onxxx_5405_LBL_OptionDesc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            long cMTMinCount = CSPlayer.Instance.GetManToManMinCoount();
            // Remaining count, clamped at zero. With a minimum of 5, a keyValue of 2 prints "3/5"
            // and a keyValue of 7 prints "0/5".
            long tMyWinCount = Math.Max(0, cMTMinCount - keyValue);

            return StringManager.Instance.GetString_KR(3900972) + " : " + tMyWinCount + "/" + cMTMinCount;
        }

        private string Onxxx_5405_BTN_Halidom(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // Reads the BLD_MENU_3 name from the BldBase CSV for the main building ID.
            return CSVDataParser.Instance.GetKoreanName("BldBase", "BLD_MENU_3", GlobalVar.MainBuildingID);
        }

        private string Onxxx_5405_LBL_InUserName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            // Translates keyValue into an AID through CSUsersInfo and delegates to the shared
            // PlayerAID handler, which assigns resultType. The level and command-image handlers
            // below follow the same pattern.
            long tAID = CSUsersInfo.Instance.GetAIDFromManToMan(keyValue);
            return Onxxx_PlayerAID_LBL_Name(c, keyVar, tAID, out resultType, row);
        }

        private string Onxxx_5405_LBL_InUserLevel(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            long tAID = CSUsersInfo.Instance.GetAIDFromManToMan(keyValue);
            return Onxxx_PlayerAID_LBL_Level(c, keyVar, tAID, out resultType, row);
        }

        private string Onxxx_5405_PIC_InUserCmd(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            long tAID = CSUsersInfo.Instance.GetAIDFromManToMan(keyValue);
            return Onxxx_PlayerAID_PIC_LeaderCmdImgMR(c, keyVar, tAID, out resultType, row);
        }

        /// <summary>
        /// WIN uses the active background and Lose the focused one, matching the buff background's
        /// pairing of positive with active and negative with focused. Any other result clears the
        /// background. The returned image name is the shared null constant.
        /// </summary>
        private string Onxxx_5405_BOX_InUserResult(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            CSUsersInfo.ManToManResult tResult = CSUsersInfo.Instance.GetResultFromManToMan(keyValue);

            if (tResult == CSUsersInfo.ManToManResult.WIN)
            {
                c.Style.normal.background = c.Style.active.background;
            }
            else if (tResult == CSUsersInfo.ManToManResult.Lose)
            {
                c.Style.normal.background = c.Style.focused.background;
            }
            else
            {
                c.Style.normal.background = null;
            }

            return GlobalVar.CONST_STR_NULL;
        }

        private string Onxxx_5405_LBL_InLoseTroops(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // The lost-troops count is formatted by GetString_Currency and appended directly after
            // the localized label, with no separator.
            long cBattlePoint = CSUsersInfo.Instance.GetLoseTroopsFromManToMan(keyValue);

            return StringManager.Instance.GetString_KR(3900130) + CSUtils.Instance.GetString_Currency(cBattlePoint);
        }

        private string Onxxx_5405_LBL_InTime(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // The stored time value is converted to a month-day display string by CSUtils.
            long cTime = CSUsersInfo.Instance.GetTimeFromManToMan(keyValue);

            return CSUtils.GetConvertedStrMMDDDateTimeFromLong(cTime);
        }
        #endregion
    }
}
