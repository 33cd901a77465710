/*
 * Supplies the display text or image name for controls in several UI windows: a guild raid boss
 * and ranking screen, a dungeon boss attack panel, item and skill book screens, and a few title
 * labels. Every handler has the same shape. It takes the control, two keys and a row index,
 * assigns resultType so the caller knows whether the returned string is display text (StringName)
 * or an image name (ImageName), and returns that string, or null or empty when there is nothing to
 * show. Data comes from shared singletons: raid and ranking state, the player, items, dungeon
 * objects, CSV tables and the string table. Some handlers also change the control itself as a side
 * effect, setting its text colour or disabling it. The ranking handlers for window 5518 branch on
 * KeyVar as a list mode from 1 to 4, and several of them hand the call on to common helpers that
 * fill resultType themselves.
 */
namespace MelbeTra
{
    using LanvoTra;
    using LanvoTra.PlayerData;
    using System;
    using System.Text;
    using UnityEngine;

    public partial class GUIManager
    {
        /// <summary>
        /// Shows who called the guild raid for the raid identified by KeyValue: a fixed label from
        /// the string table followed by the caller's player name. The result is null when no raid
        /// info exists for that key.
        /// </summary>
        private string Onxxx_5518_LBL_BossInfoDesc_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            CSRaidInfo.MyGuildRaidInfo guildRaidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if (guildRaidInfo != null)
            {
                string koreanStr = LanvoTra.StringManager.Instance.GetString_KR(3900895L);
                // An AID of zero or below means no caller is recorded, so the label ends in "-"
                // and no player name lookup is made.
                if (guildRaidInfo.CallerAID > 0)
                {
                    return (koreanStr + CSUsersInfo.Instance.GetPlayerName(guildRaidInfo.CallerAID));
                }
                return (koreanStr + "-");
            }
            return null;
        }

        /// <summary>
        /// Follows the same pattern as the caller label, but appends the raid's spawn time, turned
        /// into text by CSUtils. It returns null when no raid info exists.
        /// </summary>
        private string Onxxx_5518_LBL_BossInfoDesc_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            CSRaidInfo.MyGuildRaidInfo guildRaidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if (guildRaidInfo != null)
            {
                string koreanStr = LanvoTra.StringManager.Instance.GetString_KR(3900896L);
                return (koreanStr + CSUtils.GetConvertedStrDateTimeFromLong(guildRaidInfo.spawnTime));
            }
            return null;
        }

        /// <summary>
        /// Mirrors the caller label but uses LastAID, so a raid with no recorded player shows the
        /// label followed by "-".
        /// </summary>
        private string Onxxx_5518_LBL_BossInfoDesc_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            CSRaidInfo.MyGuildRaidInfo guildRaidInfo = CSRaidInfo.Instance.GetGuildRaidInfo(KeyValue);
            if (guildRaidInfo != null)
            {
                string koreanStr = LanvoTra.StringManager.Instance.GetString_KR(3900897L);
                if (guildRaidInfo.LastAID > 0)
                {
                    return (koreanStr + CSUsersInfo.Instance.GetPlayerName(guildRaidInfo.LastAID));
                }
                return (koreanStr + "-");
            }
            return null;
        }

        /// <summary>
        /// Gives the first column header of the ranking list by mode: KeyVar 1 has its own header,
        /// and KeyVar 2, 3 and 4 share a second one. Any other mode gives null.
        /// </summary>
        private string Onxxx_5518_LBL_RankHeadName_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (KeyVar == 1L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900803L);
            }
            if ((KeyVar == 2L) || ((KeyVar == 3L) || (KeyVar == 4L)))
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900893L);
            }
            return null;
        }

        /// <summary>
        /// Gives the second column header. Mode 1 and mode 2 each have their own string. Modes 3
        /// and 4 reuse the string that mode 1 uses in the first header column.
        /// </summary>
        private string Onxxx_5518_LBL_RankHeadName_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (KeyVar == 1L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900615L);
            }
            if (KeyVar == 2L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900804L);
            }
            if ((KeyVar == 3L) || (KeyVar == 4L))
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900803L);
            }
            return null;
        }

        /// <summary>
        /// Only modes 1 and 2 have this header. Every other KeyVar, including 3 and 4, shows a
        /// literal "-" instead of null, so the slot is never blank.
        /// </summary>
        private string Onxxx_5518_LBL_RankHeadNum_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (KeyVar == 1L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900892L);
            }
            if (KeyVar == 2L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900894L);
            }
            return "-";
        }

        /// <summary>
        /// Mode 4 has its own header. Every other KeyVar value falls through to a single shared
        /// string, including 0 and values outside 1 to 4.
        /// </summary>
        private string Onxxx_5518_LBL_RankHeadNum_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (KeyVar == 4L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900935L);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3900933L);
        }

        /// <summary>
        /// Fills a row's rank cell by delegating on mode. Guild rows (1) and own-guild player rows
        /// (2) go to the Color helpers, and the callee assigns resultType through the out parameter
        /// that is passed along.
        /// </summary>
        private string Onxxx_5518_LBL_InRank(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if (KeyVar == 1L)
            {
                return this.Onxxx_GuildID_LBL_Color_RankValueRowPlusOne(c, KeyVar, keyValue, out resultType, row);
            }
            if (KeyVar == 2L)
            {
                return this.Onxxx_PlayerAID_LBL_Color_RankValueRowPlusOne(c, KeyVar, keyValue, out resultType, row);
            }
            if ((KeyVar == 3L) || (KeyVar == 4L))
            {
                // In modes 3 and 4 the colour comes from the 5500 ranking colour rule for
                // keyValue. It is set here, before calling the helper without Color in its name,
                // which then only produces the text.
                c.Style.normal.textColor = this.GetColorByUserIn5500RankingList(keyValue);
                return this.Onxxx_NoData_RankValueRowPlusOne(c, KeyVar, keyValue, out resultType, row);
            }
            // C# requires an out parameter to be assigned on every path. Unknown modes therefore
            // set StringName explicitly before returning null.
            resultType = ScriptNameType.StringName;
            return null;
        }

        /// <summary>
        /// Name cell: guild name in mode 1, player name in mode 2, and in modes 3 and 4 a player
        /// name coloured by the ranking colour rule.
        /// </summary>
        private string Onxxx_5518_LBL_InName_01(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if (KeyVar == 1L)
            {
                return this.Onxxx_GuildID_LBL_Color_GuildName(c, KeyVar, keyValue, out resultType, row);
            }
            if (KeyVar == 2L)
            {
                return this.Onxxx_PlayerAID_LBL_Color_Name(c, KeyVar, keyValue, out resultType, row);
            }
            if ((KeyVar == 3L) || (KeyVar == 4L))
            {
                c.Style.normal.textColor = this.GetColorByUserIn5500RankingList(keyValue);
                return this.Onxxx_PlayerAID_LBL_Name(c, KeyVar, keyValue, out resultType, row);
            }
            resultType = ScriptNameType.StringName;
            return null;
        }

        /// <summary>
        /// Level cell, routed on mode like the rank and name cells. Mode 1 asks for a guild level,
        /// modes 2 to 4 ask for a player level.
        /// </summary>
        private string Onxxx_5518_LBL_InLevel(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if (KeyVar == 1L)
            {
                return this.Onxxx_GuildID_LBL_Color_GuildLevelValue(c, KeyVar, keyValue, out resultType, row);
            }
            if (KeyVar == 2L)
            {
                return this.Onxxx_PlayerAID_LBL_Color_LevelValue(c, KeyVar, keyValue, out resultType, row);
            }
            if ((KeyVar == 3L) || (KeyVar == 4L))
            {
                c.Style.normal.textColor = this.GetColorByUserIn5500RankingList(keyValue);
                return this.Onxxx_PlayerAID_LBL_LevelValue(c, KeyVar, keyValue, out resultType, row);
            }
            resultType = ScriptNameType.StringName;
            return null;
        }

        /// <summary>
        /// The second name cell changes meaning by mode: guild leader name in mode 1, the player's
        /// guild grade in mode 2, and the player's guild name in modes 3 and 4.
        /// </summary>
        private string Onxxx_5518_LBL_InName_02(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if (KeyVar == 1L)
            {
                return this.Onxxx_GuildID_LBL_Color_GuildLeaderName(c, KeyVar, keyValue, out resultType, row);
            }
            if (KeyVar == 2L)
            {
                return this.Onxxx_PlayerAID_LBL_Color_GuildGrade(c, KeyVar, keyValue, out resultType, row);
            }
            if ((KeyVar == 3L) || (KeyVar == 4L))
            {
                c.Style.normal.textColor = this.GetColorByUserIn5500RankingList(keyValue);
                return this.Onxxx_PlayerAID_LBL_GuildName(c, KeyVar, keyValue, out resultType, row);
            }
            resultType = ScriptNameType.StringName;
            return null;
        }

        /// <summary>
        /// First number cell, defined only for modes 1 and 2. Every other mode returns null without
        /// touching the colour.
        /// </summary>
        private string Onxxx_5518_LBL_InNum_01(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (KeyVar == 1L)
            {
                // The row belonging to the viewer's own guild is shown in green and every other
                // guild in bright yellow. Mode 2 applies the same rule to the viewer's own AID.
                if (LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID() == keyValue)
                {
                    c.Style.normal.textColor = CSColors.GreenColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.BrightYellowColor;
                }
                CSRaidInfo.RaidGuildGlobalInfo getRaidGuildInfo = CSRaidInfo.Instance.GetGetRaidGuildInfo(keyValue);
                if (getRaidGuildInfo != null)
                {
                    // The guild's troop position id is turned into a name through the
                    // TroopsPosition table, and the current step is appended after a space. For
                    // example, step 3 gives "<position name> 3".
                    string koreanName = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", getRaidGuildInfo.TroopPosID);
                    koreanName = koreanName + " " + getRaidGuildInfo.curStep;
                    return koreanName;
                }
                return null;
            }
            if (KeyVar == 2L)
            {
                if (CSPlayer.Instance.GetAID() == keyValue)
                {
                    c.Style.normal.textColor = CSColors.GreenColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.BrightYellowColor;
                }
                // In mode 2 the cell is the member's attack count. When no entry exists for the
                // AID, execution falls through and returns null.
                CSRaidInfo.MyGuildRaidUserDealPoint dealPoint = CSRaidInfo.Instance.GetmyGuildRaidInfoByAID(keyValue);
                if (dealPoint != null)
                {
                    return dealPoint.attackCount.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Second number cell: a deal point figure taken from a different source for each mode,
        /// always formatted as currency.
        /// </summary>
        private string Onxxx_5518_LBL_InNum_02(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // The value starts at 0, so a missing raid entry, or a KeyVar outside 1 to 4, still
            // shows a formatted zero instead of null.
            long dealPoint = 0L;
            if (KeyVar == 1L)
            {
                if (LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID() == keyValue)
                {
                    c.Style.normal.textColor = CSColors.GreenColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.BrightYellowColor;
                }
                CSRaidInfo.RaidGuildGlobalInfo getRaidGuildInfo = CSRaidInfo.Instance.GetGetRaidGuildInfo(keyValue);
                if (getRaidGuildInfo != null)
                {
                    dealPoint = getRaidGuildInfo.dealPoint;
                }
            }
            else if (KeyVar == 2L)
            {
                if (CSPlayer.Instance.GetAID() == keyValue)
                {
                    c.Style.normal.textColor = CSColors.GreenColor;
                }
                else
                {
                    c.Style.normal.textColor = CSColors.BrightYellowColor;
                }
                CSRaidInfo.MyGuildRaidUserDealPoint myGuildRaidInfoByAID = CSRaidInfo.Instance.GetmyGuildRaidInfoByAID(keyValue);
                if (myGuildRaidInfoByAID != null)
                {
                    dealPoint = myGuildRaidInfoByAID.dealPoint;
                }
            }
            else if (KeyVar == 3L)
            {
                // Mode 3 reads the personal global raid record. Mode 4 asks CSRaidInfo for a first
                // point value directly and performs no null check here.
                c.Style.normal.textColor = this.GetColorByUserIn5500RankingList(keyValue);
                CSRaidInfo.RaidPersonalGlobalInfo raidPersonalInfo = CSRaidInfo.Instance.GetRaidPersonalInfo(keyValue);
                if (raidPersonalInfo != null)
                {
                    dealPoint = raidPersonalInfo.dealPoint;
                }
            }
            else if (KeyVar == 4L)
            {
                c.Style.normal.textColor = this.GetColorByUserIn5500RankingList(keyValue);
                dealPoint = CSRaidInfo.Instance.GetRaidFirstPoint(keyValue);
            }
            return CSUtils.Instance.GetString_Currency(dealPoint);
        }

        /// <summary>
        /// Label in front of the viewer's own summary value. Mode 2 joins two strings with a space,
        /// modes 3 and 4 end in ": ", and mode 1 or anything else returns null.
        /// </summary>
        private string Onxxx_5518_LBL_MyRaidRank(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (KeyVar == 2L)
            {
                return (LanvoTra.StringManager.Instance.GetString_KR(3900109L) + " " + LanvoTra.StringManager.Instance.GetString_KR(3900899L));
            }
            if (KeyVar == 3L)
            {
                return (LanvoTra.StringManager.Instance.GetString_KR(3900891L) + ": ");
            }
            if (KeyVar == 4L)
            {
                return (LanvoTra.StringManager.Instance.GetString_KR(3900937L) + ": ");
            }
            return null;
        }

        /// <summary>
        /// Value paired with the MyRaidRank label for the same mode: the guild's total deal count
        /// in mode 2, the viewer's list position in mode 3, and the viewer's first point value in
        /// mode 4.
        /// </summary>
        private string Onxxx_5518_LBL_MyRaidRankConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (KeyVar == 2L)
            {
                return CSUtils.Instance.GetString_Currency(CSRaidInfo.Instance.GetTotalMyGuildDealCount());
            }
            if (KeyVar == 3L)
            {
                // Mode 3 needs three things in turn: the viewer's personal record, the window that
                // owns the control, and the rank list table inside it. If any of them is missing,
                // a fallback string is shown instead of a number.
                long aID = CSPlayer.Instance.GetAID();
                CSRaidInfo.RaidPersonalGlobalInfo raidPersonalInfo = CSRaidInfo.Instance.GetRaidPersonalInfo(aID);
                if (raidPersonalInfo != null)
                {
                    BitWindow window = this.GetWindow(c);
                    if (window != null)
                    {
                        BitTextureTable controlByType = window.GetControlByType<BitTextureTable>("5518_TXT_RaidRankList");
                        if (controlByType != null)
                        {
                            int rankRow;
                            int column;
                            controlByType.GetRowAndColumnByKeyValue(aID, out rankRow, out column);
                            // The table row index is zero based, so one is added and the result is
                            // padded to three digits. Row 4 becomes "005", and row 120 becomes
                            // "121".
                            return string.Format("{0:000}", rankRow + 1);
                        }
                    }
                }
                return LanvoTra.StringManager.Instance.GetString_KR(3900419L);
            }
            if (KeyVar == 4L)
            {
                return CSUtils.Instance.GetString_Currency(CSRaidInfo.Instance.GetMyRaidFirstPoint());
            }
            return null;
        }

        /// <summary>
        /// Shows when the guild raid ranking settles, prefixed by a fixed label.
        /// </summary>
        private string Onxxx_5518_LBL_ResetTime(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long settleTime = CSRankManager.Instance.GetSettleTime(SettleContentType.GUILDRAID);
            // A positive settle time from the rank manager is formatted as month/day plus a
            // 24-hour clock. Month and day are not padded, so the output reads like "3/7
            // 09:05:00". Otherwise the text falls back to a global end time value appended as is.
            if (settleTime > 0L)
            {
                DateTime convertedDateTimeFromLong = CSUtils.GetConvertedDateTimeFromLong(settleTime);
                return (LanvoTra.StringManager.Instance.GetString_KR(3900898L) + convertedDateTimeFromLong.Month + "/" + convertedDateTimeFromLong.Day + " " + convertedDateTimeFromLong.ToString("HH:mm:ss"));
            }
            return (LanvoTra.StringManager.Instance.GetString_KR(3900898L) + LanvoTra.PlayerData.GlobalInfo.Instance.GetFIN_GLOVAR_GUILDRAID_ENDTIME());
        }

        /// <summary>
        /// Window title chosen by mode. Unlike the other 5518 handlers, this one also accepts 0.
        /// Each value from 0 to 4 maps to its own string.
        /// </summary>
        private string Onxxx_5518_LBL_Title(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // The range check runs before the cast to int. Casting a long outside the int range
            // would truncate it and could land on a valid case; for example, 4294967297 casts to
            // 1.
            if ((KeyVar < 0L) || (KeyVar > 4L))
            {
                return null;
            }
            switch (((int)KeyVar))
            {
                case 0:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900888L);

                case 1:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900889L);

                case 2:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900890L);

                case 3:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900891L);

                case 4:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900934L);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Description text for modes 1 to 4. The switch works on KeyVar minus 1, so mode 1 is case
        /// 0. Modes 1 and 2 return the same string.
        /// </summary>
        private string Onxxx_5518_LBL_RaidRankDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if ((KeyVar < 1L) || (KeyVar > 4L))
            {
                return null;
            }
            switch (((int)(KeyVar - 1L)))
            {
                case 0:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900901L);

                case 1:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900901L);

                case 2:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900902L);

                case 3:
                    // Mode 4 pads its text on the left with spaces until it is as long as the
                    // control's top margin value. A 10-character string with margin.top 12 gains
                    // two leading spaces, and a string already that long is left unchanged.
                    return LanvoTra.StringManager.Instance.GetString_KR(3900936L).PadLeft(c.Style.margin.top);
            }
            return null;
        }

        /// <summary>
        /// Boss label for a dungeon troop: KeyVar picks the position name in the TroopsPosition
        /// table, and KeyValue picks the live dungeon object whose value stored under key 0x5c6d is
        /// appended after a space.
        /// </summary>
        private string Onxxx_5912_LBL_Boss(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            LanvoTra.PlayerData.DunTroopsObject dunTroopsObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(KeyValue);
            if (dunTroopsObject != null)
            {
                long num;
                // This reads the same stored value that the Attack button uses to pick its cost
                // tier. Changing the key here without changing it there would make the label and
                // the cost disagree.
                dunTroopsObject.GetData(0x5c6dL, out num);
                return (CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", KeyVar) + " " + num);
            }
            return null;
        }

        /// <summary>
        /// Returns an image name, not text, which is why resultType is ImageName. The position
        /// row's TPOS_GENERAL_CMD column gives a commander id, and that commander's portrait file
        /// name is returned only when the id is positive.
        /// </summary>
        private string Onxxx_5912_BOX_Boss(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            long cSVIntData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", KeyVar);
            if (cSVIntData > 0L)
            {
                return CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", cSVIntData);
            }
            return null;
        }

        /// <summary>
        /// Builds the attack button caption: a fixed label, then a parenthesised, smaller-font cost
        /// part built with rich-text size tags.
        /// </summary>
        private string Onxxx_5912_BTN_Attack(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // The builder starts with room for 32 characters and cannot grow past 64. Appending
            // beyond that limit makes StringBuilder throw, so longer strings would need a larger
            // maximum.
            StringBuilder builder = new StringBuilder(0x20, 0x40);
            builder.Append(LanvoTra.StringManager.Instance.GetString_KR(3900855L));
            long num = 0L;
            LanvoTra.PlayerData.DunTroopsObject dunTroopsObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(KeyValue);
            if (dunTroopsObject != null)
            {
                long num2;
                dunTroopsObject.GetData(0x5c6dL, out num2);
                // The stored value is mapped to a tier: 25 or less gives 2, 26 to 50 gives 3, 51
                // to 100 gives 4, and above 100 gives 5. For example, 40 gives 3. With no dungeon
                // object the value stays 0.
                if (num2 <= 25L)
                {
                    num = 2L;
                }
                else if (num2 <= 50L)
                {
                    num = 3L;
                }
                else if (num2 <= 100L)
                {
                    num = 4L;
                }
                else
                {
                    num = 5L;
                }
            }
            builder.Append("(");
            // The tag uses the control's font size minus 2, so a 14-point button produces
            // "<size=12>". The opening tag must be matched by the "</size>" appended on the next
            // line.
            builder.Append("<size=").Append(c.Style.fontSize - 2).Append(">");
            builder.Append(LanvoTra.StringManager.Instance.GetString_KR(3900186L)).Append(num).Append("</size>");
            builder.Append(")");
            return builder.ToString();
        }

        /// <summary>
        /// Both repeat buttons, in windows 5912 and 5510, show the same string id. Changing one
        /// caption does not change the other.
        /// </summary>
        private string Onxxx_5912_BTN_RepeatAttack(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(1856L);
        }

        private string Onxxx_5510_BTN_RepeatBattle(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(1856L);
        }

        /// <summary>
        /// The title always comes from the fixed row 7 of the GaBldgList table, whatever keys are
        /// passed.
        /// </summary>
        private string Onxxx_5517_LBL_Title(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return CSVDataParser.Instance.GetKoreanName("GaBldgList", "GA_BLD_BASE_NAME", 7L);
        }

        /// <summary>
        /// This header only shows when the parent window's VarKeyName is 0. Any other value returns
        /// an empty string, not null.
        /// </summary>
        private string Onxxx_5517_LBL_GainlItemList(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (c.ParentWindow.VarKeyName != 0L)
            {
                return string.Empty;
            }
            return LanvoTra.StringManager.Instance.GetString_KR(0x57aL);
        }

        /// <summary>
        /// When VarKeyName is 0, the slot text appears only for items flagged as random gain and is
        /// empty otherwise. For any other VarKeyName, the same text is shown unconditionally.
        /// </summary>
        private string Onxxx_5517_LBL_ItemSlotDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            string str = string.Empty;
            if (c.ParentWindow.VarKeyName == 0L)
            {
                if (CSItemBasicInfo.Instance.IsRandomGainItem(KeyVar))
                {
                    str = LanvoTra.StringManager.Instance.GetString_KR(3901063L);
                }
                return str;
            }
            str = LanvoTra.StringManager.Instance.GetString_KR(3901063L);
            return str;
        }

        /// <summary>
        /// Always shows the fixed number 300, whatever keys are passed.
        /// </summary>
        private string Onxxx_5517_BTN_ChangeAbility(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return 300L.ToString();
        }

        /// <summary>
        /// The commander's passive skill id comes from Commander2, then its name from
        /// Skill_Passive. Only the text before the first space is kept, so "Alpha Beta" becomes
        /// "Alpha".
        /// </summary>
        private string Onxxx_5401_LBL_PassiveSkill(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TPSK_SP", keyValue);
            string koreanName = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", cSVIntData);
            int index = koreanName.IndexOf(' ');
            // A name with no space, or one that starts with a space, has an index of -1 or 0. In
            // that case it is returned whole.
            if (index > 0)
            {
                return koreanName.Substring(0, index);
            }
            return koreanName;
        }

        /// <summary>
        /// The four 5402 labels below use the same two-way choice: keyVar 1 picks one string, and
        /// any other keyVar, not only 2, picks the alternative.
        /// </summary>
        private string Onxxx_5402_LBL_Title(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (keyVar == 1L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900949L);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3900950L);
        }

        private string Onxxx_5402_LBL_CmdList(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (keyVar == 1L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900951L);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3900952L);
        }

        private string Onxxx_5402_LBL_ItemList(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (keyVar == 1L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900954L);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3900953L);
        }

        private string Onxxx_5402_LBL_OptionDesc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (keyVar == 1L)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900956L);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3900955L);
        }

        /// <summary>
        /// Produces no text. Its only effect is to disable the control each time it is evaluated.
        /// </summary>
        private string Onxxx_5402_LBL_InItemCountBG(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            c.Enabled = false;
            resultType = ScriptNameType.StringName;
            return null;
        }

        /// <summary>
        /// With keyVar 1, keyValue is an item instance id (EID); otherwise it is an item table id.
        /// Each case goes to the matching grade image helper, which assigns resultType.
        /// </summary>
        private string Onxxx_5402_BOX_ItemGrade(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if (keyVar == 1L)
            {
                return this.Onxxx_ItemEID_BOX_ItemGrade(c, keyVar, keyValue, out resultType, row);
            }
            return this.Onxxx_ItemID_BOX_ItemGradeImg(c, keyVar, keyValue, out resultType, row);
        }

        /// <summary>
        /// Chooses between the EID-based and the item-id-based icon helper in the same way as the
        /// grade box.
        /// </summary>
        private string Onxxx_5402_PIC_ItemIcon(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if (keyVar == 1L)
            {
                return this.Onxxx_ItemEID_BOX_ItemIconImg(c, keyVar, keyValue, out resultType, row);
            }
            return this.Onxxx_ItemID_BOX_ItemIconImg(c, keyVar, keyValue, out resultType, row);
        }

        /// <summary>
        /// Resolves the item table id the same way as ItemGrade and ItemRemain. With keyVar 1, the
        /// instance is found in the player's inventory by EID and its id is read from stored key
        /// 22303; otherwise keyValue is used directly.
        /// </summary>
        private string Onxxx_5402_LBL_ItemName(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long key = 0L;
            if (keyVar == 1L)
            {
                ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(keyValue);
                if (itemByEID != null)
                {
                    itemByEID.GetData(22303L, out key);
                }
            }
            else
            {
                key = keyValue;
            }
            // A key of zero or below means the EID lookup failed or no id was given. Null is then
            // returned without changing the text colour.
            if (key > 0L)
            {
                c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(key);
                return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", key);
            }
            return null;
        }

        /// <summary>
        /// Shows a count as "x" plus a number, or null when the count is 0.
        /// </summary>
        private string Onxxx_5402_LBL_ItemCount(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long num = 0L;
            if (keyVar == 1L)
            {
                // In the EID case the count is 1 if the player owns that instance. Quantities are
                // not read.
                if (CSPlayer.Instance.GetItemByEID(keyValue) != null)
                {
                    num = 1L;
                }
            }
            else
            {
                BitWindow window = this.GetWindow(c);
                if (window != null)
                {
                    // Otherwise the count is the CMD_SB_COUNT value of the commander whose id sits
                    // in the window's 5402_GRP_CmdInfo group. The lookup uses the commander's
                    // origin id, so a count of 3 shows "x3".
                    BitGroup controlByType = window.GetControlByType<BitGroup>("5402_GRP_CmdInfo");
                    if (controlByType.VarkeyValue > 0L)
                    {
                        Commander commander = CSPlayer.Instance.GetCommander(controlByType.VarkeyValue);
                        if (commander != null)
                        {
                            num = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_SB_COUNT", commander.GetOriginCMDID());
                        }
                    }
                }
            }
            if (num > 0L)
            {
                return ("x" + num);
            }
            return null;
        }

        /// <summary>
        /// Shows the grade name in brackets with a trailing space, for example "[Rare] ", coloured
        /// like the item name.
        /// </summary>
        private string Onxxx_5402_LBL_ItemGrade(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long key = 0L;
            if (keyVar == 1L)
            {
                ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(keyValue);
                if (itemByEID != null)
                {
                    itemByEID.GetData(22303L, out key);
                }
            }
            else
            {
                key = keyValue;
            }
            if (key > 0L)
            {
                long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", key);
                c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(key);
                return ("[" + ItemSymbolicManager.Instance.GetStrGradeName(cSVIntData) + "] ");
            }
            return null;
        }

        /// <summary>
        /// Shows the item's use time between a prefix and a suffix string.
        /// </summary>
        private string Onxxx_5402_LBL_ItemRemain(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long key = 0L;
            if (keyVar == 1L)
            {
                ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(keyValue);
                if (itemByEID != null)
                {
                    itemByEID.GetData(22303L, out key);
                }
            }
            else
            {
                key = keyValue;
            }
            if (key <= 0L)
            {
                return null;
            }
            // The exchange item identified by GlobalVar.CONST_ITEMID_SBEXCHANGE shows "-" and
            // skips the ITEM_USE_TIME lookup.
            if (key == GlobalVar.CONST_ITEMID_SBEXCHANGE)
            {
                return "-";
            }
            long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_USE_TIME", key);
            return (LanvoTra.StringManager.Instance.GetString_KR(3900915L) + cSVIntData + LanvoTra.StringManager.Instance.GetString_KR(3900069L));
        }

        /// <summary>
        /// Only keyVar 1 shows anything. The commander's stored key 22178 holds a time, which is
        /// shown only while it lies in the future.
        /// </summary>
        private string Onxxx_5402_LBL_RemainTime(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (keyVar == 1L)
            {
                LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(keyValue);
                if (commander != null)
                {
                    long num;
                    commander.GetData(22178L, out num);
                    DateTime convertedDateTimeFromLong = CSUtils.GetConvertedDateTimeFromLong(num);
                    // The current sync time is subtracted from the stored time. The text appears
                    // only if the result is greater than zero, so an expired or equal time gives
                    // null.
                    if ((convertedDateTimeFromLong - CSPlayer.Instance.GetCurSyncTime()).CompareTo(TimeSpan.Zero) > 0)
                    {
                        // The format gives output like "2024-05-01 , 13:45" followed by a suffix
                        // string. Minutes are included but not seconds.
                        return (string.Format("{0:yyyy-MM-dd , HH:mm}", convertedDateTimeFromLong) + " " + LanvoTra.StringManager.Instance.GetString_KR(3900553L));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Title for 14 modes. The switch works on keyVar minus 1, so keyVar 1 is case 0. The range
        /// check before the cast stops a large long from truncating into a valid case.
        /// </summary>
        private string Onxxx_5403_LBL_Title(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if ((keyVar < 1L) || (keyVar > 14L))
            {
                // Out-of-range values get the same string id that case 5 (keyVar 6) returns.
                return LanvoTra.StringManager.Instance.GetString_KR(3901016L);
            }
            switch (((int)(keyVar - 1L)))
            {
                case 0:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900938L);

                case 1:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900939L);

                case 2:
                    return LanvoTra.StringManager.Instance.GetString_KR(3900973L);

                case 3:
                    return LanvoTra.StringManager.Instance.GetString_KR(1223L);

                case 4:
                    return LanvoTra.StringManager.Instance.GetString_KR(0x110);

                case 5:
                    return LanvoTra.StringManager.Instance.GetString_KR(3901016L);

                case 6:
                    return LanvoTra.StringManager.Instance.GetString_KR(3901113L);

                case 7:
                    return LanvoTra.StringManager.Instance.GetString_KR(3901125L);

                case 8:
                    return LanvoTra.StringManager.Instance.GetString_KR(3901143L);

                case 9:
                    return LanvoTra.StringManager.Instance.GetString_KR(3901144L);

                case 10:
                    return LanvoTra.StringManager.Instance.GetString_KR(3901152L);

                case 11:
                    return LanvoTra.StringManager.Instance.GetString_KR(3901155L);

                case 12:
                    return LanvoTra.StringManager.Instance.GetString_KR(3901158L);

                case 13:
                    return LanvoTra.StringManager.Instance.GetString_KR(3901177L);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3901016L);
        }

        private string Onxxx_6017_LBL_Title(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Unlike the other titles, this one is a fixed Korean literal and is not looked up
            // through the string table.
            return "로테이션 보상";
        }

        private string Onxxx_6005_LBL_Title(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3901151L);
        }

        /// <summary>
        /// Returns an image name for a commander's type icon. Only a positive keyValue is looked
        /// up; anything else returns null.
        /// </summary>
        private string Onxxx_6006_BOX_CmdMos(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            string str = null;
            if (keyValue > 0L)
            {
                return this.GetOrgCmdIDKindofMosTypeIcon(keyValue);
            }
            return str;
        }

        private string Onxxx_6006_LBL_TYPE_TMOS(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // The CMD_TYPE_TMOS column value is cast to MosType. Only PHYSICAL, MAGICAL and HYBRID
            // have text, and any other value gives an empty string.
            switch (((MosType) ((int) CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE_TMOS", keyValue))))
            {
                case MosType.PHYSICAL:
                    return LanvoTra.StringManager.Instance.GetString_KR(3941025L);

                case MosType.MAGICAL:
                    return LanvoTra.StringManager.Instance.GetString_KR(3941026L);

                case MosType.HYBRID:
                    return LanvoTra.StringManager.Instance.GetString_KR(3941027L);
            }
            return string.Empty;
        }
    }
}
