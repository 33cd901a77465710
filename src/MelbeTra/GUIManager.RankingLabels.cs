/*
 * Builds the label text, image paths and visibility for many UI controls: guild dungeon rankings
 * and reward rows, the weekly rotation ranking, commander item transcend marks, battle speed
 * buttons, charge shop entries, guild resource counts, server and character info, and guild
 * total-war rankings. Every handler has the same signature of control, two keys, out resultType
 * and row, and sets resultType to say whether the returned string is display text or an image
 * path. Many ranking handlers first call Process5510_TXT_RankListByTab_02 or _03 with the row key,
 * then hand off to a shared PlayerAID or NoData formatter. Values come from singleton managers and
 * CSV tables. Some handlers also change the control's Visible, Enabled or position as a side
 * effect.
 */
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Picks the column heading from the tab currently selected in the window that owns c, not
        /// from KeyVar. Tab "5510_TAB_02" and tab "5510_TAB_03" each get their own string, and any
        /// other tab gives null.
        /// </summary>
        private string Onxxx_5510_LBL_RankListDuty(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            BitToggle cur = GuildDungeonViewController.Instance.GetCurToggle(GetWindow(c));
            if (cur.name == "5510_TAB_02")
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900804);
            }
            else if (cur.name == "5510_TAB_03")
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900803);
            }
            return null;
        }

        /// <summary>
        /// KeyVar picks the ranking tab (2 or 3) and KeyValue is the row's key. The matching tab
        /// preparation runs before the rank number is formatted by the shared NoData formatter. Any
        /// other KeyVar skips the preparation and only formats.
        /// </summary>
        private string Onxxx_5510_LBL_RankRank(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            // set contents
            if(KeyVar == 2)
            {
                Process5510_TXT_RankListByTab_02(c, KeyValue);
            }
            else if (KeyVar == 3)
            {
                Process5510_TXT_RankListByTab_03(c, KeyValue);
            }

            return Onxxx_NoData_RankValueRowPlusOne(c, KeyVar, KeyValue, out resultType, row);
        }

        /// <summary>
        /// Uses the same tab preparation as the rank column, then returns the player name for the
        /// AID in KeyValue from the shared PlayerAID formatter.
        /// </summary>
        private string Onxxx_5510_LBL_RankName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            // set contents
            if (KeyVar == 2)
            {
                Process5510_TXT_RankListByTab_02(c, KeyValue);
            }
            else if (KeyVar == 3)
            {
                Process5510_TXT_RankListByTab_03(c, KeyValue);
            }

            return Onxxx_PlayerAID_LBL_Name(c, KeyVar, KeyValue, out resultType, row);
        }

        /// <summary>
        /// Uses the same tab preparation, then returns the level for the AID in KeyValue.
        /// </summary>
        private string Onxxx_5510_LBL_RankLv(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            // set contents
            if (KeyVar == 2)
            {
                Process5510_TXT_RankListByTab_02(c, KeyValue);
            }
            else if (KeyVar == 3)
            {
                Process5510_TXT_RankListByTab_03(c, KeyValue);
            }

            return Onxxx_PlayerAID_LBL_LevelValue(c, KeyVar, KeyValue, out resultType, row);
        }

        /// <summary>
        /// Uses the same tab preparation, then returns the country name for the AID in KeyValue.
        /// </summary>
        private string Onxxx_5510_LBL_RankCountry(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            // set contents
            if (KeyVar == 2)
            {
                Process5510_TXT_RankListByTab_02(c, KeyValue);
            }
            else if (KeyVar == 3)
            {
                Process5510_TXT_RankListByTab_03(c, KeyValue);
            }

            return Onxxx_PlayerAID_LBL_CountryName(c, KeyVar, KeyValue, out resultType, row);
        }

        /// <summary>
        /// Shows different data on each tab: tab 2 shows the member's guild grade and tab 3 shows
        /// the guild name. For any other KeyVar no delegate assigns resultType, so it is set here
        /// before null is returned.
        /// </summary>
        private string Onxxx_5510_LBL_RankDuty(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            // set contents
            if (KeyVar == 2)
            {
                Process5510_TXT_RankListByTab_02(c, KeyValue);
                return Onxxx_PlayerAID_LBL_GuildGrade(c, KeyVar, KeyValue, out resultType, row);
            }
            else if (KeyVar == 3)
            {
                Process5510_TXT_RankListByTab_03(c, KeyValue);
                return Onxxx_PlayerAID_LBL_GuildName(c, KeyVar, KeyValue, out resultType, row);
            }

            resultType = ScriptNameType.StringName;
            return null;
        }

        /// <summary>
        /// Tab 2 delegates to the guild dungeon max-floor formatter. Tab 3 reads the entry from
        /// rank category 4, which is also the category MyRank and MyScore use for the current
        /// player.
        /// </summary>
        private string Onxxx_5510_LBL_RankFloor(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            // set contents
            if (KeyVar == 2)
            {
                Process5510_TXT_RankListByTab_02(c, KeyValue);
                return Onxxx_PlayerAID_LBL_GuildDungeonMaxFloor(c, KeyVar, KeyValue, out resultType, row);
            }
            else if (KeyVar == 3)
            {
                Process5510_TXT_RankListByTab_03(c, KeyValue);
                resultType = ScriptNameType.StringName;
                CSGDunRank rankData = CSRankManager.Instance.GetCSRank(4, KeyValue) as CSGDunRank;
                if (rankData != null)
                {
                    if (rankData.MaxFloor > 0)
                    {
                        // Floors are 1-based and map onto consecutive TroopsPosition ids that
                        // begin at CONST_GDUNGEON_TROOPS_START. MaxFloor 1 gives START itself and
                        // MaxFloor 5 gives START + 4.
                        var troopsPosID = GlobalVar.CONST_GDUNGEON_TROOPS_START + rankData.MaxFloor - 1;
                        return CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", troopsPosID);
                    }
                    // A ranked entry with MaxFloor 0 or below shows a dash. A missing entry falls
                    // through to null instead.
                    return "-";
                }
            }
            resultType = ScriptNameType.StringName;
            return null;
        }

        /// <summary>
        /// Tab 2 looks up the guild member by AID and formats the value that GetData writes for key
        /// 24169. A member who is not found gives null. Tab 3 formats Exp from the rank category 4
        /// entry, and a missing entry also gives null.
        /// </summary>
        private string Onxxx_5510_LBL_RankExp(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (KeyVar == 2)
            {
                Process5510_TXT_RankListByTab_02(c, KeyValue);
                var gm = LanvoTra.PlayerData.GuildManager.Instance.FindGuildMemberByAID(KeyValue);
                if (gm != null)
                {
                    long inputHuntAmount = 0;
                    gm.GetData(24169L, out inputHuntAmount);
                    return CSUtils.Instance.GetString_Currency(inputHuntAmount);
                }
            }
            else if (KeyVar == 3)
            {
                Process5510_TXT_RankListByTab_03(c, KeyValue);
                CSGDunRank rankData = CSRankManager.Instance.GetCSRank(4, KeyValue) as CSGDunRank;
                if (rankData != null)
                {
                    return CSUtils.Instance.GetString_Currency(rankData.Exp);
                }
            }
            return null;
        }

        /// <summary>
        /// Looks up the current player's own AID rather than a row key, so the label stays the same
        /// on every row.
        /// </summary>
        private string Onxxx_5510_LBL_MyRank(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var aid = CSPlayer.Instance.GetAID();
            var rank = CSRankManager.Instance.GetCSRank_Order(4, aid);
            // The order from GetCSRank_Order is treated as 0-based and shown plus one, so an order
            // of 5 displays as rank 6. A player not in the list (also order 0) or an order of 100
            // and above falls to the no-rank text.
            if(CSRankManager.Instance.GetCSRank(4, aid) != null && rank >= 0 && rank < 100)
            {
                // The prefix string and the 1-based number are joined by plain string
                // concatenation, so order 5 becomes the prefix followed by "6".
                return LanvoTra.StringManager.Instance.GetString_KR(3900812) + (rank + 1);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3900419);
        }

        /// <summary>
        /// These three handlers return fixed strings and ignore all keys. The RotationWeek string
        /// is also the fallback of Onxxx_6019_LBL_ShortRank.
        /// </summary>
        private string Onxxx_6003_TAB_RotationWeek(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3941059);
        }

        private string Onxxx_6003_TAB_Community(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3941076);
        }

        private string Onxxx_6003_BTN_C_Goto(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3941077);
        }

        /// <summary>
        /// Shows the current rotation period as "start ~ end". An empty string is returned when no
        /// content type is active (0 or below) or no settle time is known.
        /// </summary>
        private string Onxxx_6003_LBL_RotationWeekTime(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            long contentType = CSRotationManager.Instance.CurrentContentType;
            if (contentType <= 0)
            {
                return string.Empty;
            }

            long settleTime = CSRankManager.Instance.GetSettleTime((SettleContentType)contentType);
            if (settleTime <= 0)
            {
                return string.Empty;
            }

            System.DateTime dateTimeSettleTime = CSUtils.GetConvertedDateTimeFromLong(settleTime);
            long lastSettledTime = CSRankManager.Instance.GetLastSettledTime((SettleContentType)contentType);
            // When no previous settle time is recorded, the start is set to seven days before the
            // settle time. For example, a settle time of 3/14 12:00:00 gives a start of 3/7
            // 12:00:00.
            System.DateTime dateTimeLastSettleTime = (lastSettledTime > 0) ? CSUtils.GetConvertedDateTimeFromLong(lastSettledTime) : dateTimeSettleTime.AddDays(-7);

            // Month and day are not zero-padded, while the time uses HH:mm:ss, so the result looks
            // like "3/7 12:00:00 ~ 3/14 12:00:00".
            return dateTimeLastSettleTime.Month + "/" + dateTimeLastSettleTime.Day + " " + dateTimeLastSettleTime.ToString("HH:mm:ss")
                + " ~ " + dateTimeSettleTime.Month + "/" + dateTimeSettleTime.Day + " " + dateTimeSettleTime.ToString("HH:mm:ss");
        }

        /// <summary>
        /// Works as a pair with MyOrder1. This label shows the caption plus " : " when the player
        /// holds a positive order, or a no-order string otherwise. MyOrder1 supplies the number
        /// next to it.
        /// </summary>
        private string Onxxx_6003_LBL_MyOrder(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            long contentType = CSRotationManager.Instance.CurrentContentType;
            if (contentType <= 0)
            {
                return string.Empty;
            }

            if (CSRotationManager.Instance.MyCurrentOrder > 0)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3941061) + " : ";
            }
            else
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3941063);
            }
        }

        /// <summary>
        /// Gives the number half of the pair: order 3 becomes "3" followed by a suffix string. Zero
        /// or a negative order gives an empty string, so only MyOrder's no-order text shows.
        /// </summary>
        private string Onxxx_6003_LBL_MyOrder1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            long contentType = CSRotationManager.Instance.CurrentContentType;
            if (contentType <= 0)
            {
                return string.Empty;
            }

            long myOrder = CSRotationManager.Instance.MyCurrentOrder;
            if (myOrder > 0)
            {
                return myOrder.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3941062);
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The three 6019 row labels always use the tab 3 preparation, whatever KeyVar is. After
        /// that they reuse the rank and name formatters or the rotation score.
        /// </summary>
        private string Onxxx_6019_LBL_InRanking(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_NoData_RankValueRowPlusOne(c, KeyVar, KeyValue, out resultType, row);
        }

        private string Onxxx_6019_LBL_InName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return Onxxx_PlayerAID_LBL_Name(c, KeyVar, KeyValue, out resultType, row);
        }

        /// <summary>
        /// The score comes from CSRotationManager by the row's key, not from the rank category 4
        /// data the 5510 columns use.
        /// </summary>
        private string Onxxx_6019_LBL_InScore(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            Process5510_TXT_RankListByTab_03(c, KeyValue);
            return CSUtils.Instance.GetString_Currency(CSRotationManager.Instance.GetRankScore(KeyValue));
        }

        private string Onxxx_6003_BTN_ShortRanking(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3941082);
        }

        /// <summary>
        /// Only content types 1 to 7 are switched on. Other values skip the switch and return the
        /// RotationWeek string.
        /// </summary>
        private string Onxxx_6019_LBL_ShortRank(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long contentType = CSRotationManager.Instance.CurrentContentType;
            if (contentType >=1 && contentType <=7)
            {
                // Subtracting 1 makes the cases 0-based: content type 1 hits case 0 and type 4
                // hits case 3. Types 2, 3 and 6 have no case and also fall to the RotationWeek
                // string.
                switch (contentType - 1)
                {
                    case 0:
                        return LanvoTra.StringManager.Instance.GetString_KR(337);
                    case 3:
                        return LanvoTra.StringManager.Instance.GetString_KR(1375);
                    case 4:
                        return LanvoTra.StringManager.Instance.GetString_KR(6930012);
                    case 6:
                        return LanvoTra.StringManager.Instance.GetString_KR(1457);
                }
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3941059);
        }
        /// <summary>
        /// These three are fixed column headings that ignore all keys.
        /// </summary>
        private string Onxxx_6019_LBL_FameName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(342);
        }
        private string Onxxx_6019_LBL_FameRanking(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(341);
        }
        private string Onxxx_6019_LBL_FameScore(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(344);
        }

        private string Onxxx_6003_LBL_MyOrderDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3941060);
        }

        /// <summary>
        /// Always starts with the prefix string. Exp from the current player's rank category 4
        /// entry is added only when that entry exists, so an unranked player sees just the prefix.
        /// </summary>
        private string Onxxx_5510_LBL_MyScore(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string txt = LanvoTra.StringManager.Instance.GetString_KR(3900673);
            long aid = CSPlayer.Instance.GetAID();
            var rankdata = CSRankManager.Instance.GetCSRank(4, aid) as CSGDunRank;
            if (rankdata != null)
            {
                txt += CSUtils.Instance.GetString_Currency(rankdata.Exp);
            }

            return txt;
        }

        /// <summary>
        /// KeyValue is a TroopsPosition id. Its name is followed by a fixed string in parentheses.
        /// </summary>
        private string Onxxx_5392_LBL_Title(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string txt = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", KeyValue);
            txt += "(" + LanvoTra.StringManager.Instance.GetString_KR(3900655) + ")";

            return txt;
        }

        /// <summary>
        /// Each of the three reward slots reads its item id from its own TroopsPosition column
        /// (TPOS_DROPITEM_1, _2 or _3). Its grade, icon and name handlers then pass that id to the
        /// shared item formatters in place of KeyValue.
        /// </summary>
        private string Onxxx_5392_PIC_Item_01_Grade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            long inputItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_1", KeyValue);
            return Onxxx_ItemID_BOX_ItemGradeImg(c, KeyVar, inputItemID, out resultType, row);
        }

        private string Onxxx_5392_PIC_Item_01_Icon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            long inputItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_1", KeyValue);
            return Onxxx_ItemID_BOX_ItemIconImg(c, KeyVar, inputItemID, out resultType, row);
        }

        private string Onxxx_5392_LBL_Item_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            long inputItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_1", KeyValue);
            return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", inputItemID);
        }

        private string Onxxx_5392_PIC_Item_02_Grade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            long inputItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_2", KeyValue);
            return Onxxx_ItemID_BOX_ItemGradeImg(c, KeyVar, inputItemID, out resultType, row);
        }

        private string Onxxx_5392_PIC_Item_02_Icon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            long inputItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_2", KeyValue);
            return Onxxx_ItemID_BOX_ItemIconImg(c, KeyVar, inputItemID, out resultType, row);
        }

        private string Onxxx_5392_LBL_Item_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            long inputItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_2", KeyValue);
            return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", inputItemID);
        }

        private string Onxxx_5392_PIC_Item_03_Grade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            long inputItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_3", KeyValue);
            return Onxxx_ItemID_BOX_ItemGradeImg(c, KeyVar, inputItemID, out resultType, row);
        }

        private string Onxxx_5392_PIC_Item_03_Icon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            long inputItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_3", KeyValue);
            return Onxxx_ItemID_BOX_ItemIconImg(c, KeyVar, inputItemID, out resultType, row);
        }

        private string Onxxx_5392_LBL_Item_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            long inputItemID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_DROPITEM_3", KeyValue);
            return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", inputItemID);
        }

        /// <summary>
        /// Builds one multi-line string from the guild dungeon top-member list. The list is read in
        /// pairs: an AID, then a floor offset. When the list is null, null is returned.
        /// </summary>
        private string Onxxx_5393_LBL_Desc_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            List<long> topAIDs = LanvoTra.PlayerData.GuildManager.Instance.GetGuildDungeonTopMemberList();
            if(topAIDs != null)
            {
                // Starts with capacity 64 and grows as needed.
                System.Text.StringBuilder sb = new System.Text.StringBuilder(64);
                int maxCount = topAIDs.Count;
                int rank = 1;
                // The loop moves i twice per pass, once here and once at the inner ++i, while rank
                // moves once. For the list [A, 3, B, 5], the output is rank 1 with A's name and
                // the floor name for START+3, then "{N}", then rank 2 with B's name and the floor
                // name for START+5.
                for(int i=0; i<maxCount; ++i)
                {
                    sb.Append(rank); // rank
                    sb.Append(LanvoTra.StringManager.Instance.GetString_KR(3900670));
                    sb.Append(" : ");
                    sb.Append(CSUsersInfo.Instance.GetPlayerName(topAIDs[i]));
                    // floor
                    ++i;
                    // With an odd count, the last AID has no floor entry, so its line ends after
                    // the name.
                    if(i < maxCount)
                    {
                        sb.Append(" (");
                        // The floor offset here is added to CONST_GDUNGEON_TROOPS_START with no
                        // -1, unlike MaxFloor in the RankFloor column.
                        sb.Append(CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", topAIDs[i] + GlobalVar.CONST_GDUNGEON_TROOPS_START));
                        sb.Append(")");
                        // The "{N}" separator goes only between entries. Nothing follows the last
                        // pair.
                        if(i < maxCount - 1)
                        {
                            sb.Append("{N}");
                        }
                    }
                    ++rank;
                }

                return sb.ToString();
            }
            return null;
        }

        /// <summary>
        /// Finds the "5554_TXT_Gear" texture table in the control's window and reads the row and
        /// column from the parent control's name. It then fetches that cell's sort data. The cell's
        /// par3 is the second argument when fetching the item by KeyValue. Any missing link in this
        /// chain returns null.
        /// </summary>
        private string Onxxx_5554_PIC_Transcend(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            string imagename = null;
            BitWindow window = GetWindow(c);
            if (window != null)
            {
                BitTextureTable tb = window.GetControlByType<BitTextureTable>("5554_TXT_Gear");
                if (tb != null)
                {
                    int row1 = BitTextureTable.GetRowFromName(c.Parent.name);
                    int col = BitTextureTable.GetColumnFromName(c.Parent.name);
                    SortingData data;
                    if (tb.GetSortData(row1, col, out data) == true)
                    {
                        long inputCmdrGrade = data.par3;
                        LanvoTra.PlayerData.ItemComponent item = CSPlayer.Instance.GetPlayerInfo(0).GetItem(KeyValue, inputCmdrGrade);
                        if(item != null)
                        {
                            long transcend = item.GetVarValue(22313L);
                            // A var 22313 value of exactly 2 gets the revive image and any other
                            // positive value gets the upgrade image. Zero or a negative value
                            // leaves the image null.
                            if(transcend == 2)
                            {
                                imagename = "CompulsoryImg/UI/CMD_Revive";
                            }
                            else if(transcend > 0)
                            {
                                imagename = "CompulsoryImg/UI/Cmd_Up_10";
                            }
                        }
                    }
                }
            }
            return imagename;
        }

        /// <summary>
        /// Does the same image choice as the gear grid, but the item comes from the nation's
        /// commander picked by KeyVar instead of from table sort data.
        /// </summary>
        private string Onxxx_5554_PIC_DetailTranscend(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            string imagename = null;
            LanvoTra.PlayerData.Commander cmdr = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetCommander(KeyVar);
            if(cmdr != null)
            {
                LanvoTra.PlayerData.ItemComponent item = cmdr.GetItem(KeyValue);
                if(item != null)
                {
                    long transcend = item.GetVarValue(22313L);
                    if (transcend == 2)
                    {
                        imagename = "CompulsoryImg/UI/CMD_Revive";
                    }
                    else if(transcend > 0)
                    {
                        imagename = "CompulsoryImg/UI/Cmd_Up_10";
                    }
                }
            }
            return imagename;
        }

        /// <summary>
        /// Returns one of two strings, chosen by whether GlobalConfig reports a mobile build.
        /// </summary>
        private string Onxxx_5122_BTN_CoolGoToWar(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if(GlobalConfig.Instance.IsMobile())
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3900821);
            }
            return LanvoTra.StringManager.Instance.GetString_KR(3900186);
        }



        /// <summary>
        /// Returns a fixed literal that is not looked up through StringManager.
        /// </summary>
        private string Onxxx_5157_BTN_SelectSmart(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return "Smart Server";
        }

        /// <summary>
        /// Hidden during PVP. Otherwise it is visible only while the battle speed equals
        /// BattleSpeedx1. It returns no text, and only the visibility change matters.
        /// </summary>
        private string Onxxx_5479_BTN_Speed01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            if (CSBattleObjectMgr.Instance.IsPVP() == true)
            {
                c.Visible = false;
            }
            else
            {

                if (CSBattleObjectMgr.Instance.BattleAccParameter == CSBattleObjectMgr.BattleSpeedx1)
                {
                    c.Visible = true;
                }
                else
                {
                    c.Visible = false;
                }
            }
            resultType = ScriptNameType.StringName;
            return string.Empty;
        }

        /// <summary>
        /// During PVP it is shown but disabled. Otherwise it is visible only while the speed equals
        /// BattleSpeedx2.
        /// </summary>
        private string Onxxx_5479_BTN_Speed02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            if (CSBattleObjectMgr.Instance.IsPVP() == true)
            {
                c.Visible = true;
                c.Enabled = false;
            }
            else
            {
                if (CSBattleObjectMgr.Instance.BattleAccParameter == CSBattleObjectMgr.BattleSpeedx2)
                {
                    c.Visible = true;
                }
                else
                {
                    c.Visible = false;
                }
            }
            resultType = ScriptNameType.StringName;
            return string.Empty;
        }

        private string Onxxx_5479_BTN_Speed03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
			if (CSBattleObjectMgr.Instance.BattleAccParameter == CSBattleObjectMgr.BattleSpeedx3)
			{
                c.Visible = false;
			}
			else
			{
				c.Visible = false;
			}
			
			resultType = ScriptNameType.StringName;
			return string.Empty;
		}

        /// <summary>
        /// Event_01 is visible only when KeyVar is 1, and EventCaption_02 uses the reverse rule, so
        /// exactly one of the two shows for each row.
        /// </summary>
        private string Onxxx_5600_BOX_Event_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            if (KeyVar == 1)
            {
                c.Visible = true;
            }
            else
                c.Visible = false;
            return null;
        }

        private string Onxxx_5600_BOX_EventCaption_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            if (KeyVar == 1)
            {
                c.Visible = false;
            }
            else
                c.Visible = true;
            return null;
        }

        /// <summary>
        /// When KeyVar is 1 it is hidden. Otherwise it shows only when the row's first bonus is
        /// positive, the same test InBonus01 uses before it prints anything.
        /// </summary>
        private string Onxxx_5600_BOX_Event_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            if (KeyVar == 1)
            {
                c.Visible = false;
            }
            else
            {
                long bonus1 = GetBonus01_ByIndexOFChargeGold(KeyVar, KeyValue);
                if (bonus1 > 0)
                {
                    c.Visible = true;
                }
                else
                {
                    c.Visible = false;
                }
            }
            return null;
        }

        /// <summary>
        /// Always hides the control.
        /// </summary>
        private string Onxxx_5600_BOX_InBonus(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            c.Visible = false;
            return null;
        }

        /// <summary>
        /// The x position is set from the same two keys before the image path is returned, so the
        /// image and its placement come from one row.
        /// </summary>
        private string Onxxx_5600_BOX_InIcon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            // 이벤트면 x 좌표 변경 ..
            c.ForceSetXPosition(GetPositionOf5600_BOX_InIcon(KeyVar, KeyValue));
            return GetImgPath_5600_TXT_GoldBtnList(KeyVar, KeyValue);
        }

        /// <summary>
        /// A positive bonus is shown as "+" and the formatted amount. Zero or a negative bonus
        /// gives null.
        /// </summary>
        private string Onxxx_5600_LBL_InBonus01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long bonus1 = GetBonus01_ByIndexOFChargeGold(KeyVar, KeyValue);
            if (bonus1 > 0)
            {
                return "+" + CSUtils.Instance.GetString_Currency(bonus1);
            }
            return null;
        }

        /// <summary>
        /// Unlike the first bonus, this lookup takes only KeyValue. A positive result is used as an
        /// Item id and shown as "+" with the item name.
        /// </summary>
        private string Onxxx_5600_LBL_InBonus02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long bonus2 = GetBonus02_ByIndexOFChargeGold(KeyValue);
            if (bonus2 > 0)
            {
                return "+" + CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", bonus2);
            }
            return null;
        }

        private string Onxxx_5600_LBL_InCash(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long price = CSVDataParser.Instance.GetCSVIntData("Billing", "BILL_PRICE", KeyValue);
            if (price > 0)
            {
                // The literal "\\ " is one backslash then a space, placed before the formatted
                // price. A price of 0 or below gives null.
                return "\\ " + CSUtils.Instance.GetString_Currency(price);
            }
            return null;
        }

        private string Onxxx_5600_LBL_InTitle(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return CSVDataParser.Instance.GetKoreanName("Billing", "BILL_PRODUCT_NAME", KeyValue);
        }

        /// <summary>
        /// Each guild count handler formats the value that GetData writes for its key, 24125 here.
        /// When the guild is not found, the starting value of 0 is formatted instead.
        /// </summary>
        private string Onxxx_5700_LBL_IronCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long knowhow = 0;
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(KeyValue);
            if(guild != null)
            {
                guild.GetData(24125L, out knowhow);
            }
            return CSUtils.Instance.GetString_Currency(knowhow);
        }

        private string Onxxx_5700_LBL_SilverCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long reserveMoney = 0;
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(KeyValue);
            if (guild != null)
            {
                guild.GetData(24124L, out reserveMoney);
            }
            return CSUtils.Instance.GetString_Currency(reserveMoney);
        }

        private string Onxxx_5700_LBL_SpiritCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long fundsnow = 0;
            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(KeyValue);
            if (guild != null)
            {
                guild.GetData(24126L, out fundsnow);
            }
            return CSUtils.Instance.GetString_Currency(fundsnow);
        }

        /// <summary>
        /// Reads the stock of item 60052 from the player's nation items through data key 22310.
        /// When the player has no such item, 0 is shown.
        /// </summary>
        private string Onxxx_5700_LBL_TicketCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long stockCnt = 0;
            long guildTicket = 60052L;
            var myItem = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItemByID(guildTicket);
            if(myItem != null)
            {
                myItem.GetData(22310L, out stockCnt);
            }
            return CSUtils.Instance.GetString_Currency(stockCnt);
        }

        /// <summary>
        /// Returns the server name for KeyValue, or null when no server data is found.
        /// </summary>
        private string Onxxx_5158_LBL_ServerName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var serverData = LanvoTra.CSGlobalGameServerInfo.Instance.FindServerData(KeyValue);
            if(serverData != null)
            {
                return serverData.ServerName;
            }
            return null;
        }

        /// <summary>
        /// The level and name come from the character data for KeyValue, and null is returned when
        /// none is found.
        /// </summary>
        private string Onxxx_5158_LBL_Level(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var charData = LanvoTra.CSGlobalGameServerInfo.Instance.GetUserCharacterData(KeyValue);
            if(charData != null)
            {
                return charData.Level.ToString();
            }
            return null;
        }

        private string Onxxx_5158_LBL_UserName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var charData = LanvoTra.CSGlobalGameServerInfo.Instance.GetUserCharacterData(KeyValue);
            if (charData != null)
            {
                return charData.Name;
            }
            return null;
        }

        /// <summary>
        /// Shifts the keys: KeyValue becomes the first key and 1 the second, so the row's value
        /// looks up GetGuildTotalWarByRank(KeyValue, 1).
        /// </summary>
        private string Onxxx_5800_BOX_NumberBanner(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_5800_BOX_Banner(c, KeyValue, 1L, out resultType, row);
        }

        private string Onxxx_5800_LBL_NumberBanner(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            return Onxxx_5800_LBL_Banner(c, KeyValue, 1L, out resultType, row);
        }

        /// <summary>
        /// Shows the row value followed by a suffix string.
        /// </summary>
        private string Onxxx_5800_LBL_Number(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return KeyValue.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900828);
        }

        /// <summary>
        /// Unlike its sibling handlers, this one returns an empty string rather than null when
        /// there is no guild at that rank.
        /// </summary>
        private string Onxxx_5800_LBL_ServerName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var guildData = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(KeyVar, KeyValue);
            if(guildData != null)
            {
                return guildData.ServerName + " " + LanvoTra.StringManager.Instance.GetString_KR(3900829);
            }
            return string.Empty;
        }

        /// <summary>
        /// A missing guild is shown as a formatted 0 rather than blank.
        /// </summary>
        private string Onxxx_5800_LBL_Power(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var guildData = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(KeyVar, KeyValue);
            long value = 0;
            if(guildData != null)
            {
                value = guildData.AllPower;
            }
            return CSUtils.Instance.GetString_Currency(value);
        }

        /// <summary>
        /// Returns the flag image path from the Country table for the guild's country. The next
        /// handler returns that country's name.
        /// </summary>
        private string Onxxx_5800_PIC_Flag(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            var guildData = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(KeyVar, KeyValue);
            if(guildData != null)
            {
                return CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", guildData.CountryID);
            }
            return null;
        }

        private string Onxxx_5800_LBL_Flag(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var guildData = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(KeyVar, KeyValue);
            if (guildData != null)
            {
                return CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", guildData.CountryID);
            }
            return null;
        }

        /// <summary>
        /// The banner image comes from the GuildFlag table, keyed by the guild's GuildFlagImg.
        /// </summary>
        private string Onxxx_5800_BOX_Banner(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            var guildData = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(KeyVar, KeyValue);
            if (guildData != null)
            {
                return CSVDataParser.Instance.GetCSVData("GuildFlag", "GFG_IMG_PATH", guildData.GuildFlagImg);
            }
            return null;
        }

        private string Onxxx_5800_LBL_Banner(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var guildData = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(KeyVar, KeyValue);
            if(guildData != null)
            {
                return guildData.GuildFlagName;
            }
            return null;
        }

        private string Onxxx_5800_LBL_GuildName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var guildData = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(KeyVar, KeyValue);
            if (guildData != null)
            {
                return guildData.GuildlName;
            }
            return null;
        }

        private string Onxxx_5800_LBL_MasterName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var guildData = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(KeyVar, KeyValue);
            if (guildData != null)
            {
                return guildData.LeaderName;
            }
            return null;
        }
    }
}
