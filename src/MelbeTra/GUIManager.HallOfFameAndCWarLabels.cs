/*
 * Supplies the text or image name for labels, tabs, buttons and backgrounds on several GUIManager
 * screens: guild total war, free-war rankings, weekly and monthly ranking tables, a unit-stats
 * panel and a battle-result panel. Every handler has the same signature. It receives the control,
 * two keys and a row, sets the out resultType to say whether the returned string is an image name
 * or display text, and returns that string, often null when a looked-up record is missing.
 * Rank-row handlers first call Process5510_TXT_RankListByTab_03 with the control and KeyValue.
 * They then read a record from the free-war, weekly or monthly store, or hand off to the shared
 * PlayerAID and NoData formatters. Some handlers also change the control's style, enabled state or
 * visibility, and the two battle-result buttons both read player data key 22203.
 */
namespace MelbeTra
{
    using System;
    using System.Text;

    public partial class GUIManager
    {
        /// <summary>
        /// Sets resultType to ImageName before the lookup, so even the null return is tagged as an
        /// image. Finds the guild total war record by rank from KeyVar and KeyValue and returns the
        /// CMD_PORTRAIT_FR cell of the Commander2 table for the record's LeaderOriginCmdID. Returns
        /// null when no record matches.
        /// </summary>
        private string Onxxx_5800_PIC_Portrait(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            GuildTotalWar guildTotalWar = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(KeyVar, KeyValue);
            if (guildTotalWar != null)
            {
                return CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", guildTotalWar.LeaderOriginCmdID);
            }
            return null;
        }

        /// <summary>
        /// Returns null when no guild total war record matches the keys; otherwise asks the record
        /// for the entrant name at the index computed below.
        /// </summary>
        private string Onxxx_5800_LBL_EntrantName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            GuildTotalWar guildTotalWar = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(KeyVar, KeyValue);
            if (guildTotalWar != null)
            {
                // The entrant index comes from the parent control's name, not from the row
                // argument, so the label must sit under a parent whose name BitTextureTable can
                // turn into a row.
                int entrantRow = BitTextureTable.GetRowFromName(c.Parent.name);
                return guildTotalWar.GetEntrantName(entrantRow);
            }
            return null;
        }

        /// <summary>
        /// Free-war rank columns 01 to 08 share one pattern. Each calls
        /// Process5510_TXT_RankListByTab_03 first, then either delegates to a shared formatter
        /// (rank, name, level, country, guild) or reads the user's free-war record. The delegating
        /// variants leave resultType to the formatter they call.
        /// </summary>
        private string Onxxx_5800_LBL_InFreeWarRank_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            // The rank text comes from Onxxx_NoData_RankValueRowPlusOne, which receives this
            // handler's row argument unchanged.
            return Onxxx_NoData_RankValueRowPlusOne(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_5800_LBL_InFreeWarRank_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_Name(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_5800_LBL_InFreeWarRank_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_LevelValue(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_5800_LBL_InFreeWarRank_04(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            // Free-war user records are keyed by both KeyVar and KeyValue; a missing record yields
            // null rather than a zero count.
            CSFreeWar.FreeWarOneUserInfo userInfo = CSFreeWar.Instance.GetFreeWarOneUserInfo(KeyVar, KeyValue);
            if (userInfo != null)
            {
                return userInfo.wincount.ToString();
            }
            return null;
        }

        private string Onxxx_5800_LBL_InFreeWarRank_05(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            CSFreeWar.FreeWarOneUserInfo userInfo = CSFreeWar.Instance.GetFreeWarOneUserInfo(KeyVar, KeyValue);
            if (userInfo != null)
            {
                return userInfo.losecount.ToString();
            }
            return null;
        }

        private string Onxxx_5800_LBL_InFreeWarRank_06(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            CSFreeWar.FreeWarOneUserInfo userInfo = CSFreeWar.Instance.GetFreeWarOneUserInfo(KeyVar, KeyValue);
            if (userInfo != null)
            {
                // Points go through GetString_Currency, so they are formatted differently from the
                // win and loss counts, which use plain ToString.
                return CSUtils.Instance.GetString_Currency(userInfo.gainpoint);
            }
            return null;
        }

        private string Onxxx_5800_LBL_InFreeWarRank_07(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_CountryName(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_5800_LBL_InFreeWarRank_08(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_GuildName(c, KeyVar, KeyValue, out resultType, row);
        }

        /// <summary>
        /// Weekly rank columns mirror the free-war columns, but the numeric ones read the weekly
        /// record found by KeyValue alone; KeyVar reaches only the delegated formatters.
        /// </summary>
        private string Onxxx_5564_LBL_WeekRank_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_NoData_RankValueRowPlusOne(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_5564_LBL_WeekRank_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_Name(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_5564_LBL_WeekRank_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_LevelValue(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_5564_LBL_WeekRank_04(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            CSCWarUserInfo userInfo = CSCWarManager.Instance.FindCWarUserInfo_Week(KeyValue);
            if (userInfo != null)
            {
                long winCount;
                // GetData fills winCount from key 20603. Columns 05 and 06 read keys 20604 and
                // 20605 the same way, and the rate column combines 20603 and 20604.
                userInfo.GetData(20603L, out winCount);
                return winCount.ToString();
            }
            return null;
        }

        private string Onxxx_5564_LBL_WeekRank_05(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            CSCWarUserInfo userInfo = CSCWarManager.Instance.FindCWarUserInfo_Week(KeyValue);
            if (userInfo != null)
            {
                long loseCount;
                userInfo.GetData(20604L, out loseCount);
                return loseCount.ToString();
            }
            return null;
        }

        private string Onxxx_5564_LBL_WeekRank_06(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            CSCWarUserInfo userInfo = CSCWarManager.Instance.FindCWarUserInfo_Week(KeyValue);
            if (userInfo != null)
            {
                long value;
                userInfo.GetData(20605L, out value);
                return value.ToString();
            }
            return null;
        }

        /// <summary>
        /// Win rate is wins / (wins + losses) * 100 in float, formatted with "#.#" plus a percent
        /// sign. For 2 wins and 1 loss, 2/3*100 = 66.67 shows as "66.7%". For 3 wins and 1 loss it
        /// shows "75%", because "#.#" drops a zero fraction.
        /// </summary>
        private string Onxxx_5564_LBL_WeekRank_07(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            CSCWarUserInfo userInfo = CSCWarManager.Instance.FindCWarUserInfo_Week(KeyValue);
            if (userInfo != null)
            {
                long winCount = 0L;
                userInfo.GetData(20603L, out winCount);
                long loseCount = 0L;
                userInfo.GetData(20604L, out loseCount);
                // Zero wins returns a bare "0" with no percent sign. The same check keeps the
                // division from running on a zero total when both counts are zero.
                if (winCount == 0L)
                {
                    return 0.ToString();
                }
                return ((float)winCount / (float)(winCount + loseCount) * 100f).ToString("#.#") + "%";
            }
            return null;
        }

        private string Onxxx_5564_LBL_WeekRank_08(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_GuildName(c, KeyVar, KeyValue, out resultType, row);
        }

        /// <summary>
        /// Paints the control's text orange only when its name contains keyName; a null control or
        /// null name does nothing. The previous color is never restored here. Because the match is
        /// a substring test, any control whose name contains the key is painted.
        /// </summary>
        private void HighlightCWarMonthKeyColumn(BitControl c, string keyName)
        {
            if (c == null)
            {
                return;
            }
            if (c.name == null || !c.name.Contains(keyName))
            {
                return;
            }
            c.Style.normal.textColor = CSColors.OrangeColor;
        }

        /// <summary>
        /// Monthly columns follow the weekly layout but read FindCWarUserInfo_Month. Columns 04, 06
        /// and 07 also pass their control to HighlightCWarMonthKeyColumn, each with a different
        /// key, before the lookup.
        /// </summary>
        private string Onxxx_5564_LBL_MonthRank_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_NoData_RankValueRowPlusOne(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_5564_LBL_MonthRank_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_Name(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_5564_LBL_MonthRank_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_LevelValue(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_5564_LBL_MonthRank_04(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            // The highlight is applied before the record lookup, so the color changes even when
            // the method then returns null.
            HighlightCWarMonthKeyColumn(c, "MonthWinRank_04");
            CSCWarUserInfo userInfo = CSCWarManager.Instance.FindCWarUserInfo_Month(KeyValue);
            if (userInfo != null)
            {
                long winCount;
                userInfo.GetData(20603L, out winCount);
                return winCount.ToString();
            }
            return null;
        }

        private string Onxxx_5564_LBL_MonthRank_05(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Column 05 makes no highlight call, so its text color is not touched by this handler.
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            CSCWarUserInfo userInfo = CSCWarManager.Instance.FindCWarUserInfo_Month(KeyValue);
            if (userInfo != null)
            {
                long loseCount;
                userInfo.GetData(20604L, out loseCount);
                return loseCount.ToString();
            }
            return null;
        }

        private string Onxxx_5564_LBL_MonthRank_06(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            HighlightCWarMonthKeyColumn(c, "MonthRank_06");
            CSCWarUserInfo userInfo = CSCWarManager.Instance.FindCWarUserInfo_Month(KeyValue);
            if (userInfo != null)
            {
                long value;
                userInfo.GetData(20605L, out value);
                return value.ToString();
            }
            return null;
        }

        private string Onxxx_5564_LBL_MonthRank_07(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            HighlightCWarMonthKeyColumn(c, "MonthRateRank_07");
            CSCWarUserInfo userInfo = CSCWarManager.Instance.FindCWarUserInfo_Month(KeyValue);
            if (userInfo != null)
            {
                long winCount = 0L;
                userInfo.GetData(20603L, out winCount);
                long loseCount = 0L;
                userInfo.GetData(20604L, out loseCount);
                if (winCount == 0L)
                {
                    return 0.ToString();
                }
                return ((float)winCount / (float)(winCount + loseCount) * 100f).ToString("#.#") + "%";
            }
            return null;
        }

        private string Onxxx_5564_LBL_MonthRank_08(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_GuildName(c, KeyVar, KeyValue, out resultType, row);
        }

        /// <summary>
        /// The three monthly tab captions are fixed string-table lookups and ignore all arguments.
        /// </summary>
        private string Onxxx_5564_TAB_MonthRank(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3941074);
        }

        private string Onxxx_5564_TAB_MonthWinRank(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3941078);
        }

        private string Onxxx_5564_TAB_MonthRateRank(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3941080);
        }

        /// <summary>
        /// Picks the normal background from the parent's column: column 0 copies onNormal, 1 copies
        /// onHover and 2 copies onActive. Any other column leaves the background as it was. The
        /// return value is GlobalVar.CONST_STR_NULL with resultType ImageName, so the visible
        /// effect comes from the style change.
        /// </summary>
        private string Onxxx_5800_BOX_InInfoBg(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            long column = BitTextureTable.GetColumnFromName(c.Parent.name);
            switch (column)
            {
                case 0L:
                    c.Style.normal.background = c.Style.onNormal.background;
                    break;
                case 1L:
                    c.Style.normal.background = c.Style.onHover.background;
                    break;
                case 2L:
                    c.Style.normal.background = c.Style.onActive.background;
                    break;
            }
            return GlobalVar.CONST_STR_NULL;
        }

        /// <summary>
        /// Unlike free-war column 06, this never returns null: a missing record leaves score at 0,
        /// which is still formatted.
        /// </summary>
        private string Onxxx_5800_LBL_InInfoScore(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long score = 0L;
            CSFreeWar.FreeWarOneUserInfo userInfo = CSFreeWar.Instance.GetFreeWarOneUserInfo(KeyVar, KeyValue);
            if (userInfo != null)
            {
                score = userInfo.gainpoint;
            }
            return CSUtils.Instance.GetString_Currency(score);
        }

        /// <summary>
        /// Applies the same column-to-background mapping as Onxxx_5800_BOX_InInfoBg. It then shows
        /// the rank as column + 1 with string 3900670 appended, so column 2 gives "3" followed by
        /// that suffix.
        /// </summary>
        private string Onxxx_5800_LBL_InInfoScoreRank(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long column = BitTextureTable.GetColumnFromName(c.Parent.name);
            switch (column)
            {
                case 0L:
                    c.Style.normal.background = c.Style.onNormal.background;
                    break;
                case 1L:
                    c.Style.normal.background = c.Style.onHover.background;
                    break;
                case 2L:
                    c.Style.normal.background = c.Style.onActive.background;
                    break;
            }
            long rank = column + 1L;
            return rank.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900670);
        }

        /// <summary>
        /// Looks up the current player's record by KeyVar and the player's AID, in place of
        /// KeyValue.
        /// </summary>
        private string Onxxx_5800_LBL_MyRank(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            string caption = LanvoTra.StringManager.Instance.GetString_KR(3900963) + " ";
            int order = 0;
            CSFreeWar.FreeWarOneUserInfo userInfo = CSFreeWar.Instance.GetFreeWarOneUserInfo(KeyVar, CSPlayer.Instance.GetAID());
            if (userInfo != null)
            {
                order = userInfo.order;
            }
            // Order 0, which also covers a missing record, and orders above 100 show string
            // 3900419 in place of a number. Orders 1 to 100 are zero-padded to three digits: 7
            // becomes "007" and 100 stays "100".
            if (order == 0 || order > 100)
            {
                return caption + LanvoTra.StringManager.Instance.GetString_KR(3900419);
            }
            return caption + string.Format("{0:000}", order);
        }

        /// <summary>
        /// Uses the same current-player lookup as Onxxx_5800_LBL_MyRank; with no record the caption
        /// is followed by a formatted 0.
        /// </summary>
        private string Onxxx_5800_LBL_MyScore(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            string caption = LanvoTra.StringManager.Instance.GetString_KR(3900673);
            int score = 0;
            CSFreeWar.FreeWarOneUserInfo userInfo = CSFreeWar.Instance.GetFreeWarOneUserInfo(KeyVar, CSPlayer.Instance.GetAID());
            if (userInfo != null)
            {
                score = userInfo.gainpoint;
            }
            return caption + CSUtils.Instance.GetString_Currency(score);
        }

        /// <summary>
        /// Titles and captions on the free-war screen are fixed string-table lookups that do not
        /// depend on the keys.
        /// </summary>
        private string Onxxx_5800_LBL_FreeWarNumTitle(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(1510);
        }

        private string Onxxx_5800_LBL_FreeWarRankTitle_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(341);
        }

        private string Onxxx_5800_LBL_FreeWarRankTitle_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(342);
        }

        private string Onxxx_5800_LBL_FreeWarRankTitle_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(343);
        }

        private string Onxxx_5800_LBL_FreeWarRankTitle_04(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900492);
        }

        private string Onxxx_5800_LBL_FreeWarRankTitle_05(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900493);
        }

        private string Onxxx_5800_LBL_FreeWarRankTitle_06(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(344);
        }

        private string Onxxx_5800_LBL_FreeWarRankTitle_07(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Column 07's title is a literal rather than a StringManager lookup, so it does not
            // follow changes to the string table.
            return "승률(%)";
        }

        private string Onxxx_5800_LBL_FreeWarRankTitle_08(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(346);
        }

        private string Onxxx_5800_LBL_InFreeWarNum(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Here KeyValue is the basic-info id. No record returns null; otherwise the start time
            // is converted by GetConvertedStrDateTimeFromLong.
            CSFreeWar.FreeWarBasicInfo basicInfo = CSFreeWar.Instance.FindFreeWarBasicInfo(KeyValue);
            if (basicInfo == null)
            {
                return null;
            }
            return CSUtils.GetConvertedStrDateTimeFromLong(basicInfo.startTime);
        }

        private string Onxxx_5800_LBL_ProgressDesc_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // KeyValue 1 selects string 3900959; every other value, including 0, selects 3900961.
            if (KeyValue == 1L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900959);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3900961);
        }

        /// <summary>
        /// Joins caption 752, the current player's formatted points (0 without a record) and suffix
        /// 3900399 into one string.
        /// </summary>
        private string Onxxx_5800_LBL_ProgressDesc_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            string caption = LanvoTra.StringManager.Instance.GetString_KR(752);
            int score = 0;
            CSFreeWar.FreeWarOneUserInfo userInfo = CSFreeWar.Instance.GetFreeWarOneUserInfo(KeyVar, CSPlayer.Instance.GetAID());
            if (userInfo != null)
            {
                score = userInfo.gainpoint;
            }
            return caption + CSUtils.Instance.GetString_Currency(score) + LanvoTra.StringManager.Instance.GetString_KR(3900399);
        }

        private string Onxxx_5800_LBL_ProgressDesc_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // The builder's capacity and maximum capacity are both 64. The whole composed text
            // (caption 753, two counts, two suffixes and spaces) must therefore fit in 64
            // characters, because StringBuilder throws ArgumentOutOfRangeException when an append
            // would exceed its maximum.
            StringBuilder builder = new StringBuilder(64, 64);
            builder.Append(LanvoTra.StringManager.Instance.GetString_KR(753));
            builder.Append(" ");
            // Counts default to 0, so a player with no record still sees the caption followed by 0
            // wins and 0 losses.
            int winCount = 0;
            int loseCount = 0;
            CSFreeWar.FreeWarOneUserInfo userInfo = CSFreeWar.Instance.GetFreeWarOneUserInfo(KeyVar, CSPlayer.Instance.GetAID());
            if (userInfo != null)
            {
                winCount = userInfo.wincount;
                loseCount = userInfo.losecount;
            }
            builder.Append(winCount);
            builder.Append(LanvoTra.StringManager.Instance.GetString_KR(3900126));
            builder.Append(" ");
            builder.Append(loseCount);
            builder.Append(LanvoTra.StringManager.Instance.GetString_KR(3900127));
            return builder.ToString();
        }

        /// <summary>
        /// Shows string 3900965 only when KeyValue is 0 and returns null for any other value;
        /// Onxxx_5800_LBL_ProgressDesc_05 does the same with 3900966.
        /// </summary>
        private string Onxxx_5800_LBL_ProgressDesc_04(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (KeyValue == 0L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900965);
            }
            return null;
        }

        private string Onxxx_5800_LBL_ProgressDesc_05(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (KeyValue == 0L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900966);
            }
            return null;
        }

        private string Onxxx_5800_BTN_Refresh(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(748);
        }

        private string Onxxx_5800_LBL_FreeWarTime(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Unlike Onxxx_5800_LBL_InFreeWarNum, this uses KeyVar as the basic-info id and
            // requires it to be positive; zero, negative or unmatched ids return null. The date is
            // built by the Year variant of the converter, prefixed by string 3900964 and " : ".
            if (KeyVar > 0L)
            {
                CSFreeWar.FreeWarBasicInfo basicInfo = CSFreeWar.Instance.FindFreeWarBasicInfo(KeyVar);
                if (basicInfo != null)
                {
                    return LanvoTra.StringManager.Instance.GetString_KR(3900964) + " : " + CSUtils.GetConvertedStrDateTimeFromLongYear(basicInfo.startTime);
                }
            }
            return null;
        }

        /// <summary>
        /// Both ViewNotice handlers return the same string 3900833 and ignore their arguments.
        /// </summary>
        private string Onxxx_5148_BTN_ViewNotice(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900833);
        }

        private string Onxxx_5157_BTN_ViewNotice(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900833);
        }

        /// <summary>
        /// Labels on the 5554 panel are fixed string-table lookups. Onxxx_5554_LBL_Int and
        /// Onxxx_5554_LBL_TrickLbl both use 3900634, so editing that entry changes both labels.
        /// </summary>
        private string Onxxx_5554_LBL_Int(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900634);
        }

        private string Onxxx_5554_LBL_Str(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900633);
        }

        private string Onxxx_5554_LBL_Wil(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900635);
        }

        private string Onxxx_5554_LBL_AbilityLbl(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900845);
        }

        private string Onxxx_5554_LBL_DispositionFront(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900861);
        }

        private string Onxxx_5554_LBL_DispositionMiddle(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900862);
        }

        private string Onxxx_5554_LBL_DispositionBack(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900863);
        }

        private string Onxxx_5554_LBL_CCounterattack(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900846);
        }

        private string Onxxx_5554_LBL_CFatal(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900847);
        }

        private string Onxxx_5554_LBL_Counterattack(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900848);
        }

        private string Onxxx_5554_LBL_Defense(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900850);
        }

        private string Onxxx_5554_LBL_Fatal(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900851);
        }

        private string Onxxx_5554_LBL_Hit(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900852);
        }

        private string Onxxx_5554_LBL_Recovery(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900853);
        }

        private string Onxxx_5554_LBL_Speed(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900093);
        }

        private string Onxxx_5554_LBL_AttackLbl(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900546);
        }

        private string Onxxx_5554_LBL_BasicAbilityLbl(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900854);
        }

        private string Onxxx_5554_LBL_TrickLbl(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900634);
        }

        private string Onxxx_5554_LBL_ATK(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900855);
        }

        private string Onxxx_5554_LBL_DOD(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900856);
        }

        private string Onxxx_5554_LBL_DEF(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900857);
        }

        private string Onxxx_5554_LBL_DEFPER(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900858);
        }

        private string Onxxx_5554_LBL_PASS(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900859);
        }

        private string Onxxx_5554_LBL_DMG(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3900849);
        }

        private string Onxxx_5554_BTN_AllDispositionCancel(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // IsMobile chooses between two string ids for each cancel button: 3901072 or 3901074
            // here, and 3901071 or 3901073 in Onxxx_5554_BTN_EquipCancelAll.
            if (GlobalConfig.Instance.IsMobile())
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3901072);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3901074);
        }

        private string Onxxx_5554_BTN_EquipCancelAll(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (GlobalConfig.Instance.IsMobile())
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3901071);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3901073);
        }

        private string Onxxx_5554_BTN_FomationChange(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3901079);
        }

        /// <summary>
        /// The control's VarkeyValue is the troops position id; its TPOS_NAT cell gives a nation id
        /// whose NAT_TYPE picks the branch. Types 1 and 5 keep the button and build its caption.
        /// Any other type resets the scenario boss state through GuiUtil, hides the button and
        /// returns null.
        /// </summary>
        private string Onxxx_5322_BTN_BattleAgain(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long troopsPositionId = c.VarkeyValue;
            long nationId = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", troopsPositionId);
            long nationType = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_TYPE", nationId);
            if (nationType == 1L || nationType == 5L)
            {
                // In this branch the button is disabled on every call, before either return, and
                // UpdatePVEResultBtn is reserved on SGTimer after a 6f delay with the position id
                // passed under TPOS_ID.
                c.Enabled = false;
                SGTimer.ReserveFunctions(6f, "UpdatePVEResultBtn", CSPlayer.Hash(new object[] { "TPOS_ID", troopsPositionId }));
                // KeyVar 6 or 7 shows only string 3900860, with no battle count.
                if (KeyVar == 7L || KeyVar == 6L)
                {
                    return LanvoTra.StringManager.Instance.GetString_KR(3900860);
                }
                string maxBattle = CSVDataParser.Instance.GetCSVData("TroopsPosition", "TPOS_MAX_BATTLE", troopsPositionId);
                // battleCount is player data key 22203 for this position, read from
                // GetPlayerInfo(0L). maxBattle is the raw TPOS_MAX_BATTLE text and is appended
                // without parsing.
                long battleCount = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(troopsPositionId, 22203L);
                // KeyVar 3, 4 or 5 shows one fewer battle. With 5 stored and maxBattle "10", the
                // label is string 3900860, a space, then "4/10"; other KeyVar values show "5/10".
                if (KeyVar == 3L || KeyVar == 4L || KeyVar == 5L)
                {
                    battleCount--;
                }
                return LanvoTra.StringManager.Instance.GetString_KR(3900860) + " " + battleCount.ToString() + "/" + maxBattle;
            }
            GuiUtil.ResetScenarioBoss();
            c.Visible = false;
            return null;
        }

        /// <summary>
        /// Reads the same key 22203 for the position in VarkeyValue and subtracts one. When the
        /// result is above 0 and GuiUtil.IsSetScenarioBoss is true, the caption is 3901008;
        /// otherwise it is 3901007. For example, a stored 1 gives 0 and always selects 3901007.
        /// </summary>
        private string Onxxx_5322_BTN_Close(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long troopsPositionId = c.VarkeyValue;
            long remaining = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(troopsPositionId, 22203L) - 1L;
            if (remaining > 0L && GuiUtil.IsSetScenarioBoss())
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3901008);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3901007);
        }
    }
}
