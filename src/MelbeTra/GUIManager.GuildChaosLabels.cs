/*
 * Supplies per-control callbacks for the guild chaos screens and several related popups; each
 * returns either display text or an image path, and reports which through the resultType out
 * parameter. Every handler shares one signature: the control being drawn, two keys (keyVar,
 * keyValue) whose meaning differs per handler, and a row index. Some handlers also change the
 * control itself, setting its visibility, enabled state, text colour, background or toggle value
 * as a side effect of being asked for text. Values come from shared singletons such as
 * StringManager, GuildManager, CSPlayer and CSLocalMapViewController, so output reflects whatever
 * state those hold at draw time.
 */
using UnityEngine;
using System.Collections.Generic;

using System.Text;

using System;
using System.Text.RegularExpressions;
using System.Diagnostics;
using LanvoTra;
using LanvoTra.PlayerData;

using Debug=UnityEngine.Debug;


namespace MelbeTra
{
	public partial class GUIManager
	{
	    /// <summary>
	    /// Highlights the table cell that holds the player's own supporter command. keyVar is read
	    /// as an SGDirection and row is the caller's table row; the cell's column is taken from its
	    /// parent control's name.
	    /// </summary>
	    private string Onxxx_5173_BOX_SupportorBg(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
		    if(keyValue > 0) // 다른 방어 커맨드
		    {
		        // The column parsed from the parent's name is later compared with the supporter's
		        // stored column, so the parent must be named in the form
		        // BitTextureTable.GetColumnFromName understands.
		        long nCol = BitTextureTable.GetColumnFromName(c.Parent.name);
                // The player-data AID read here is the key used for both the command lookup and
                // the row/column lookup below.
                long nAID = CSPlayer.Instance.GetPlayerInfo(AID.NONE).GetPlayerData(0, _PLAYER.AID_N);
                SGDirection nDir = (SGDirection)keyVar;
                long nCMDID = CSBattleObjectMgr.Instance.m_Battledata.Get_Supportor(nDir).GetCMD(nAID);
                int nRow, nColumn = 0;
                // Both the command id above and this row/column come from the supporter object for
                // the same direction and AID, so they describe the same slot.
                CSBattleObjectMgr.Instance.m_Battledata.Get_Supportor(nDir).GetRowAndColumn(nDir, nAID, out nRow, out nColumn);
                // When the command does not belong to the player, the background is left exactly
                // as it was; only the keyValue <= 0 path and the mismatched-cell path clear it.
                if(CSBattleObjectMgr.Instance.IsMyCMD(nCMDID))
                {
                    if(nCol == nColumn && row == nRow)
                    {
                        // Copying the active background into normal makes the matching cell look
                        // pressed without a click; every other cell on this path gets no
                        // background.
                        c.Style.normal.background = c.Style.active.background;
                    }
                    else
                    {
                        c.Style.normal.background = null;
                    }
                }
		    }
		    else
		    {
                c.Style.normal.background = null;
		    }
		    // The returned value is the shared null-string constant, so the visible effect of this
		    // handler is the background change, not the returned image name.
		    resultType = ScriptNameType.ImageName;
			return GlobalVar.CONST_STR_NULL;
		}
        /// <summary>
        /// Formats keyValue, a millisecond count, as an HH:mm:ss clock string.
        /// </summary>
        private string Onxxx_5290_LBL_ProtectedTime(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            if (keyValue > 0)
            {
                // Adding milliseconds to the default DateTime (midnight of day one) turns the
                // count into a time of day; for example 3,723,000 ms becomes 01:02:03.
                DateTime time = new DateTime().AddMilliseconds(keyValue);
                // Only the time-of-day part is formatted, so a count of 24 hours or more loses the
                // whole days: 90,000,000 ms (25 hours) shows as 01:00:00.
                return String.Format("{0:HH:mm:ss}", time);
            }
            // A zero or negative count yields null rather than 00:00:00.
            return null;
        }

        private string Onxxx_5290_LBL_Protected(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            return StringManager.Instance.GetString_KR(3901009);
        }

        // 길드 카오스
        private string Onxxx_5395_LBL_ChartTitle_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            // The 5395 labels from here to Column5 each return one fixed localized string; they
            // ignore every argument.
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1539);
        }

        private string Onxxx_5395_LBL_RowHead_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1548);
        }

        private string Onxxx_5395_LBL_ColumnHead_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1540);
        }

        private string Onxxx_5395_LBL_Column1_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1541);
        }

        private string Onxxx_5395_LBL_Column2_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1542);
        }

        private string Onxxx_5395_LBL_Column3_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1543);
        }

        private string Onxxx_5395_LBL_Column4_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1544);
        }

        private string Onxxx_5395_LBL_Column5_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(3941048);
        }
        /// <summary>
        /// Info1 to Info5 differ only in the index passed to GetReWardAtFlagWar, 1 to 5 in order,
        /// and each formats the returned amount as currency text.
        /// </summary>
        private string Onxxx_5395_LBL_Info1_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return CSUtils.Instance.GetString_Currency(GlobalVar.Instance.GetReWardAtFlagWar(1));
        }
        private string Onxxx_5395_LBL_Info2_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return CSUtils.Instance.GetString_Currency(GlobalVar.Instance.GetReWardAtFlagWar(2));
        }
        private string Onxxx_5395_LBL_Info3_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return CSUtils.Instance.GetString_Currency(GlobalVar.Instance.GetReWardAtFlagWar(3));
        }
        private string Onxxx_5395_LBL_Info4_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return CSUtils.Instance.GetString_Currency(GlobalVar.Instance.GetReWardAtFlagWar(4));
        }
        private string Onxxx_5395_LBL_Info5_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return CSUtils.Instance.GetString_Currency(GlobalVar.Instance.GetReWardAtFlagWar(5));
        }
        
        
        /// <summary>
        /// Chooses the window title from the tab in keyVar; _04 and any value not tested below fall
        /// through to the final else string.
        /// </summary>
        private string Onxxx_5602_LBL_Title(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            GUITAB tab = (GUITAB)keyVar;
            if (tab == GUITAB._01) // 길드 순위
            {
                return StringManager.Instance.GetString_KR(3901012);
            }
            else if (tab == GUITAB._02) // 개인 순위
            {
                return StringManager.Instance.GetString_KR(3901013);
            }
            else if (tab == GUITAB._03) // 관전 대상
            {
                return StringManager.Instance.GetString_KR(3901053);
            }
            else if (tab == GUITAB._05) // 주병 순위
            {
                return StringManager.Instance.GetString_KR(3941052);
            }
            else // 대장 길드 순위
            {
                return StringManager.Instance.GetString_KR(3901054);
            }
        }
        
        /// <summary>
        /// Builds the "my rank" prefix for the personal ranking tab, ending in " : " so a value can
        /// follow it.
        /// </summary>
        private string Onxxx_5602_LBL_MyRank(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Every return path starts with this prefix, so only the text after it varies.
            string defultString = StringManager.Instance.GetString_KR(3900557) + " : ";

           long aid = CSPlayer.Instance.GetAID();
		   // A point total of zero or less is treated as unranked and skips the table lookup
		   // entirely.
		   long point = GuildManager.Instance.GetGuildChaosPlayerPoint(aid);
		   
	        if(point > 0)
	        {
	           BitWindow window = GetWindow(c);
                if(window != null)
                {
                    // The rank is taken from the on-screen personal rank list, not from
                    // GuildManager, so it is only as current as that table's rows.
                    BitTextureTable table = window.GetControlByType<BitTextureTable>("5602_TXT_PRankList");
                    if(table != null)
                    {
                        int nRow, nCol = 0;
                        // The row where the player's AID is found is the rank position; nColumn is
                        // read but not used.
                        table.GetRowAndColumnByKeyValue(aid, out nRow, out nCol);
                        // Row indexes start at 0, so one is added and the result padded to three
                        // digits: row 4 shows as 005.
                        return defultString + String.Format("{0:000}", (nRow + 1)) + " " + StringManager.Instance.GetString_KR(3900598) + " : ";
                    }
                    else
                        return defultString + StringManager.Instance.GetString_KR(3900419) + " / " + StringManager.Instance.GetString_KR(3901011) + " : ";
                    
                }
                else
                    return defultString + StringManager.Instance.GetString_KR(3900419) + " / " + StringManager.Instance.GetString_KR(3901011) + " : ";
            }
	        else
	            return defultString + StringManager.Instance.GetString_KR(3900419) + " / " + StringManager.Instance.GetString_KR(3901011) + " : ";
        }
        
        /// <summary>
        /// Returns the player's own chaos points read from their guild member record, formatted as
        /// currency.
        /// </summary>
        private string Onxxx_5602_LBL_MyRankConts(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // 강화진 영혼력
            long point = 0;
            // Points stay 0 when the player's guild or their member entry cannot be found, so an
            // unguilded player sees 0 rather than a dash.
            long guildId = GuildManager.Instance.GetMyGuildID();
            Guild guild = GuildManager.Instance.FindGuild(guildId);
            if(guild != null)
            {
                long aid = CSPlayer.Instance.GetAID();
                GuildMember guildMember = guild.FindGuildMember(aid);
                if(guildMember != null)
                    guildMember.GetData(GUILD.CHAOS_POINT, out point);
            }
            
           return CSUtils.Instance.GetString_Currency(point);
		}

        private string Onxxx_5602_LBL_GRankHead_01(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1576);
        }

        private string Onxxx_5602_LBL_GRankHead_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1573);
        }
        private string Onxxx_5602_LBL_GRankHead_03(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1574);
        }
        private string Onxxx_5602_LBL_GRankHead_04(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1575);
        }
        /// <summary>
        /// keyValue is a guild id here; the row for the player's own guild is drawn green and every
        /// other row bright yellow.
        /// </summary>
        private string Onxxx_5602_LBL_GRankForceSoul(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            if(GuildManager.Instance.GetMyGuildID() == keyValue)
                c.Style.normal.textColor = CSColors.GreenColor;
            else
                c.Style.normal.textColor = CSColors.BrightYellowColor;
            
            resultType = ScriptNameType.StringName;
            // The point total is shown with plain ToString, without the currency formatting used
            // elsewhere in this screen.
            return GuildManager.Instance.GetGuildChaosGuildPoint(keyValue).ToString();
        }
        /// <summary>
        /// Picks a medal image for the guild in keyValue from its top rank.
        /// </summary>
        private string Onxxx_5602_BOX_InGRank_Mark(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            long Rank = GuildManager.Instance.GetGuildChaosGuildTopRank(keyValue);
      
            // Ranks outside 1 to 3 return null, which leaves the control with no image but still
            // visible.
            if (Rank >= 1 && Rank <= 3)
            {
                // The rank is shifted down by one before being matched against the
                // GUILD_CHAOS_RANK values; a shifted value that matches no case also falls through
                // to null.
                switch (Rank - 1)
                {
                    case (long)GUILD_CHAOS_RANK.FIRST: return "CompulsoryImg/Icon/Icon_64_GChaos_01";
                    case (long)GUILD_CHAOS_RANK.SECOND: return "CompulsoryImg/Icon/Icon_64_GChaos_02";
                    case (long)GUILD_CHAOS_RANK.THIRD: return "CompulsoryImg/Icon/Icon_64_GChaos_03";
                }
            }

            return null;
        }

        private string Onxxx_5602_LBL_PRankHead_01(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1581);
        }
        private string Onxxx_5602_LBL_PRankHead_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1580);
        }
        private string Onxxx_5602_LBL_PRankHead_03(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1579);
        }
        private string Onxxx_5602_LBL_PRankHead_04(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(1573);
        }
        /// <summary>
        /// keyValue is a player AID; the Process5510 call is made for its effect on the control
        /// before the point total is returned.
        /// </summary>
        private string Onxxx_5602_LBL_PRankForceSoul(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            Process5510_TXT_RankListByTab_03(c, keyValue);

            resultType = ScriptNameType.StringName;
            // Like the guild column, the player total is plain ToString with no currency
            // formatting.
            return GuildManager.Instance.GetGuildChaosPlayerPoint(keyValue).ToString();
        }
        
        private string Onxxx_5602_LBL_InWatchedLord_01(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // keyValue is the watched player's AID, resolved to a name.
            return CSUsersInfo.Instance.GetPlayerName(keyValue);
        }
        
        private string Onxxx_5602_LBL_InWatchedLord_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long point = GuildManager.Instance.GetGuildChaosPlayerPoint(keyValue);
            // Only the ErrorValue sentinel is replaced by a dash; zero and other values print as
            // numbers.
            if(point == GlobalVar.ErrorValue)
                return "-";
            else
                return point.ToString();
        }
        
        /// <summary>
        /// Summarises the win and loss record against a watched player as text.
        /// </summary>
        private string Onxxx_5602_LBL_InWatchedLord_03(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // keyValue is narrowed to int for the lookup, so the watched-lord list is keyed by int
            // AIDs.
            WatchedLordInfo info = CSPlayer.Instance.GetWatchedLordInfo((int)keyValue);
            if(info == null)
                return "-";
            
            int nWin = info.WinCount;
            int nLoss = info.LossCount;
            
            // No record at all and a 0/0 record both show a dash.
            if(nWin == 0 && nLoss == 0)
                return "-";
            
            string strWin = StringManager.Instance.GetString_KR(3900492);
            string strLost = StringManager.Instance.GetString_KR(3900493);
            
            string result = string.Empty;
            // Each count is followed by its localized suffix, and a space is added only when both
            // appear: 3 wins and 2 losses give "3" + win + " 2" + loss, while 3 wins and no losses
            // give just "3" + win.
            if(nWin > 0)
                result += nWin + strWin;
            if(nWin > 0 && nLoss > 0)
                result += " ";
            if(nLoss > 0)
                result += nLoss + strLost;
            
            return result;
        }
        
        private string Onxxx_5602_BTN_InWatchedLord_Atk(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            return StringManager.Instance.GetString_KR(3900529);
        }
        
        private string Onxxx_5602_BTN_InWatchedLord_See(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            return StringManager.Instance.GetString_KR(3900820);
        }
        
        private string Onxxx_5602_BTN_InWatchedLord_Remove(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // 관전 삭제
            return StringManager.Instance.GetString_KR(3941051);
        }
        
        /// <summary>
        /// Syncs the auto-attack toggle from the watched player's stored setting and returns its
        /// caption.
        /// </summary>
        private string Onxxx_5602_TGL_InWatchedLord_Option_4(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        { 
            resultType = ScriptNameType.StringName;
            
            // 자동 공격 지정
            BitToggle toggle = c as BitToggle;
            // A control that is not a BitToggle only receives the caption; its state is not
            // touched.
            if(toggle != null)
            {
                WatchedLordInfo info = CSPlayer.Instance.GetWatchedLordInfo((int)keyValue);
                if(info != null)
                    toggle.SetValueWithoutEvent(info.AutoAttack == 1);
                else
                    toggle.SetValueWithoutEvent(false);
                
                // The toggle is re-enabled on every refresh, whatever its previous state.
                toggle.Enabled = true;
            }
            
            return StringManager.Instance.GetString_KR(3941055);
        }
        
        private string Onxxx_5602_BTN_InWatchedLord_AutoAttack(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            return StringManager.Instance.GetString_KR(3941055);
        }
        
        private string Onxxx_5602_BTN_InWatchedLord_Cancel(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            return StringManager.Instance.GetString_KR(3941056);
        }
        
        private string Onxxx_5602_BTN_InPRank_01(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            // 공격 버튼
            long myGuildId = GuildManager.Instance.GetMyGuildID();
            // keyValue is a player AID whose guild is compared with the player's own.
            long guildId = GuildManager.Instance.GetGuildID(keyValue);
            // The button is hidden for members of the player's own guild and shown for everyone
            // else.
            if(myGuildId == guildId)
                c.Visible = false;
            else
                c.Visible = true;
            
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(3900820);
        }
        
        private string Onxxx_5602_BTN_InLogBtn(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            // 로그 버튼
            if(keyValue > 0 && keyValue != keyVar)
                c.Visible = true;
            else
                c.Visible = false;
            
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(3900820);
        }
        
        
        
        /// <summary>
        /// Builds the guild header as name, two spaces, then level, for example "Name  Lv7"; an
        /// unknown guild id shows a dash.
        /// </summary>
        private string Onxxx_5599_LBL_Title(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            
            Guild guild = GuildManager.Instance.FindGuild(keyValue);
            if(guild != null)
            {
                long guildLevel;
                // The level comes from the guild's GUILD_LEVELUP data field.
                guild.GetData(GUILD.GUILD_LEVELUP, out guildLevel);
                return guild.GuildName + "  Lv" + guildLevel.ToString();
            }
            return "-";
        }
        
        /// <summary>
        /// Shows the guild's popular points as currency; an unknown guild id shows 0.
        /// </summary>
        private string Onxxx_5599_LBL_GuildPopularPoint(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            
            long popularPoint = 0;
            Guild guild = GuildManager.Instance.FindGuild(keyValue);
            if(guild != null)
            {
                 guild.GetData(GUILD.POPULAR_POINT, out popularPoint);
            }
            
            return CSUtils.Instance.GetString_Currency(popularPoint);
        }
        
        /// <summary>
        /// Shows how many chaos buff commands the player has recorded against a fixed limit of 12.
        /// </summary>
        private string Onxxx_5599_LBL_GuildChaosCount(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            
            // The raw count is shown as used, not remaining, and is not clamped, so a count above
            // 12 would print as, say, 13/12.
            long count = CSPlayer.Instance.GetPlayerInfo(AID.NONE).GetPlayerData(0, _PLAYER.GUILD_CHAOS_BUFF_CMD_COUNT);
            if (GlobalConfig.Instance.IsPKServer == true)
            {
                return StringManager.Instance.GetString_KR(3900529) + ": " + count + "/" + 12L;
            }
            else
            {
                return StringManager.Instance.GetString_KR(3900529) + ": " + count + "/" + 12L;
            }          
        }
        
        /// <summary>
        /// Shows remaining agit buff uses out of 5.
        /// </summary>
        private string Onxxx_5599_LBL_GuildAgitCount(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long count = CSPlayer.Instance.GetPlayerInfo(AID.NONE).GetPlayerData(0, _PLAYER.GUILD_AGIT_BUFF_USE_COUNT);
            // Remaining is 5 minus the used count, floored at zero: 2 used shows 3/5 and 7 used
            // shows 0/5.
            long remain = 5 - count;
            remain = remain > 0 ? remain : 0;
            return StringManager.Instance.GetString_KR(3900529) + ": " + remain.ToString() + "/" + 5L.ToString();
        }
        
        /// <summary>
        /// Returns a warning only while the OpenKingdomRaidWar value is 0; any other value returns
        /// an empty string.
        /// </summary>
        private string Onxxx_5599_LBL_Warning(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
       
            string warningString = string.Empty;
            long toggle = GlobalInfo.Instance.GetVarValue(DefenceVarType.OpenKingdomRaidWar);
            if(toggle == 0)
                warningString = StringManager.Instance.GetString_KR(3901124);
            
            return warningString;
        }
        
        /// <summary>
        /// Disables the attack button when the chaos guild being viewed is the player's own guild.
        /// </summary>
        private string Onxxx_5601_BTN_Attack(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            
            long mGuildID = GuildManager.Instance.GetMyGuildID();
            // This handler only ever sets Enabled to false and never sets it back to true.
            if(mGuildID == CSLocalMapViewController.Instance.GetGuildChaosGuildID())
                c.Enabled = false;
            
            // 공격
            return StringManager.Instance.GetString_KR(3900529);
        }
        /// <summary>
        /// keyValue is a player AID; the simulation button is disabled only when it is the player's
        /// own AID.
        /// </summary>
        private string Onxxx_5601_BTN_AttackMock(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            
            long userAid = keyValue;
            if(userAid == CSPlayer.Instance.GetAID())
                c.Enabled = false;
            
            return StringManager.Instance.GetString_KR(3941029); // 공격시뮬
        }
        /// <summary>
        /// Hides the watch-register button when the player in keyValue is already watched or is the
        /// player.
        /// </summary>
        private string Onxxx_5601_BTN_WatchedLord_Register(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long userAid = keyValue;
            bool exist = false;
            List<WatchedLordInfo> list = CSPlayer.Instance.GetWatchedLordList();
            // A linear scan of the watched-lord list, comparing each TargetAID with keyValue
            // narrowed to int.
            for(int i = 0; i < list.Count; i++)
            {
                if(list[i].TargetAID == (int)userAid)
                {
                    exist = true;
                    break;
                }
            }
            
            // The button is only ever hidden here, never made visible again.
            if(exist == true || userAid == CSPlayer.Instance.GetAID())
                c.Visible = false;
            
            // 관전 등록
            return StringManager.Instance.GetString_KR(3941050); // 관전등록
        }
        /// <summary>
        /// Mirror of the register button: the remove button is hidden when the player in keyValue
        /// is not in the watched list, so for any watched target other than the player, exactly one
        /// of the two buttons stays visible.
        /// </summary>
        private string Onxxx_5601_BTN_WatchedLord_Remove(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long userAid = keyValue;

            bool exist = false;
            List<WatchedLordInfo> list = CSPlayer.Instance.GetWatchedLordList();
            for(int i = 0; i < list.Count; i++)
            {
                if(list[i].TargetAID == (int)userAid)
                {
                    exist = true;
                    break;
                }
            }
            
            if(exist == false)
                c.Visible = false;
            
            // 등록 해제 
            return StringManager.Instance.GetString_KR(3941051); // 등록 해제
        }
        
        /// <summary>
        /// Returns the notice text for the player in keyValue; a zero or negative AID returns null.
        /// </summary>
        private string Onxxx_5601_LBL_UserNotic(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            
            if(keyValue > 0)
            {
                return CSUsersInfo.Instance.GetUserPlayerNotice(keyValue);
            }
            return null;

        }

        /// <summary>
        /// Shows the chaos points of the player in keyValue as a member of the chaos guild
        /// currently viewed on the map, not the player's own guild.
        /// </summary>
        private string Onxxx_5601_LBL_UserDesc_03(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            long ForcePoint = 0L;

            // A non-positive AID, a missing guild or a missing member all leave the points at 0,
            // which still prints with the label.
            if(keyValue > 0)
            {
                 Guild guild = GuildManager.Instance.FindGuild(CSLocalMapViewController.Instance.GetGuildChaosGuildID());
                if(guild != null)
                {
                    GuildMember member = guild.FindGuildMember(keyValue);
                    if(member != null)
                    {
                        member.GetData(GUILD.CHAOS_POINT, out ForcePoint);
                    }
                }
            }

            return StringManager.Instance.GetString_KR(1862) + " : " + CSUtils.Instance.GetString_Currency(ForcePoint);
        }

        private string Onxxx_5601_LBL_UserDesc_04(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // The stolen popular points for the player in keyValue come straight from CSPlayer and
            // are shown as currency after a label.
            long masterPoint = CSPlayer.Instance.GetStealPopularPoint(keyValue);

            return StringManager.Instance.GetString_KR(3901031) + " : " + CSUtils.Instance.GetString_Currency(masterPoint);

        }
        /// <summary>
        /// Each tab caption is a fixed localized string; the arguments are ignored.
        /// </summary>
        private string Onxxx_5602_TAB_01(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
	        return StringManager.Instance.GetString_KR(1558);
	    }
        private string Onxxx_5602_TAB_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
	        return StringManager.Instance.GetString_KR(1559);
	    }
	    private string Onxxx_5602_TAB_04(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
	        return StringManager.Instance.GetString_KR(3901056);
	    }
	    private string Onxxx_5602_TAB_05(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
	        return StringManager.Instance.GetString_KR(3941054);
	    }

        /// <summary>
        /// Shows the popular points of the chaos guild viewed on the map, or 0 when that guild is
        /// unknown.
        /// </summary>
        private string Onxxx_5916_LBL_PopularPointConts(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            long popularPoint = 0;
            long guildId = CSLocalMapViewController.Instance.GetGuildChaosGuildID();
            Guild guild = GuildManager.Instance.FindGuild(guildId);
            if(guild != null)
                guild.GetData(GUILD.POPULAR_POINT, out popularPoint);
            
            return CSUtils.Instance.GetString_Currency(popularPoint);
        }
        
        /// <summary>
        /// Each Rank label resolves the guild id stored at one rank slot and shows its name, or a
        /// dash when no guild matches.
        /// </summary>
        private string Onxxx_5917_LBL_Rank_01(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // The enum value is cast to int and used as the slot index passed to
            // GetGuildChaosGuildRank.
            long guildId = GuildManager.Instance.GetGuildChaosGuildRank((int)GUILD_CHAOS_RANK.FIRST);
            Guild guild = GuildManager.Instance.FindGuild(guildId);
            if(guild != null)
                return guild.GuildName;
            
            return "-";
        }
        private string Onxxx_5917_LBL_Rank_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long guildId = GuildManager.Instance.GetGuildChaosGuildRank((int)GUILD_CHAOS_RANK.SECOND);
            Guild guild = GuildManager.Instance.FindGuild(guildId);
            if(guild != null)
                return guild.GuildName;
            
            return "-";
        }
        private string Onxxx_5917_LBL_Rank_03(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long guildId = GuildManager.Instance.GetGuildChaosGuildRank((int)GUILD_CHAOS_RANK.THIRD);
            Guild guild = GuildManager.Instance.FindGuild(guildId);
            if(guild != null)
                return guild.GuildName;
            
            return "-";
        }
        
        /// <summary>
        /// Same rank-to-icon mapping as the ranking marks, but for the chaos guild viewed on the
        /// map and using the buff icon set.
        /// </summary>
        private string Onxxx_5918_BOX_Buff(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            long Rank = GuildManager.Instance.GetGuildChaosGuildTopRank(CSLocalMapViewController.Instance.GetGuildChaosGuildID());
            
            if (Rank >= 1 && Rank <= 3)
            {
                switch (Rank - 1)
                {
                    case (long)GUILD_CHAOS_RANK.FIRST: return "CompulsoryImg/Icon/Icon_64_GChaos_Buff_01";
                    case (long)GUILD_CHAOS_RANK.SECOND: return "CompulsoryImg/Icon/Icon_64_GChaos_Buff_02";
                    case (long)GUILD_CHAOS_RANK.THIRD: return "CompulsoryImg/Icon/Icon_64_GChaos_Buff_03";
                }
            }
            // Unlike the ranking mark, a rank outside 1 to 3 also hides the control before
            // returning null.
            c.Visible = false;
            return null;
        }


        /// <summary>
        /// Builds a two-colour rich text description whose wording depends on keyValue.
        /// </summary>
        private string Onxxx_5603_LBL_Desc(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Capacity and maximum capacity are both 256, so if the combined localized text
            // exceeded 256 characters the StringBuilder would throw instead of growing.
            StringBuilder str = new StringBuilder(256, 256);
             
            // This opening colour tag is closed by the first "</color>" line in either branch, so
            // the first string is drawn in this colour.
            str.Append("<color=#faf01eff>");
            
            
            // keyValue 0 selects one set of strings and any other value, including negatives,
            // selects the other.
            if(keyValue == 0) // 영입
            {
                str.AppendLine(StringManager.Instance.GetString_KR(1636));
                str.AppendLine("</color>");
                str.AppendLine(StringManager.Instance.GetString_KR(3901039));
                // The third string of each branch is wrapped in a second colour, while the second
                // string between the tags keeps the default colour.
                str.AppendLine("<color=#377eeaff>");
                str.AppendLine(StringManager.Instance.GetString_KR(3901040));
                str.AppendLine("</color>");
            }
            else // 요청철회
            {
                str.AppendLine(StringManager.Instance.GetString_KR(3901034));
                str.AppendLine("</color>");
                str.AppendLine(StringManager.Instance.GetString_KR(3901035));
                str.AppendLine("<color=#377eeaff>");
                str.AppendLine(StringManager.Instance.GetString_KR(3901036));
                str.AppendLine("</color>");
            }
            // Regex.Unescape turns escape sequences such as \n stored in the localized strings
            // into real characters; a string containing an escape it does not recognise would make
            // it throw.
            return Regex.Unescape(str.ToString());
        }
        
        /// <summary>
        /// Button caption chosen the same way as the description: keyValue 0 gives one string,
        /// anything else another.
        /// </summary>
        private string Onxxx_5603_BTN_Act_01(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            
            if(keyValue == 0) // 영입
                return StringManager.Instance.GetString_KR(1636);
            
            return StringManager.Instance.GetString_KR(3901037);
        }
        
        /// <summary>
        /// Second button caption, again split on keyValue being 0.
        /// </summary>
        private string Onxxx_5603_BTN_Act_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
       
            if(keyValue == 0)
            {
                return StringManager.Instance.GetString_KR(3901041);
            }
            
            return StringManager.Instance.GetString_KR(3901038);
        }
        
        private string Onxxx_5603_BTN_Cancel(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            
            return StringManager.Instance.GetString_KR(3900753);
        }
        
        /// <summary>
        /// Prints keyValue followed by a localized suffix, so 5 becomes "5" plus that suffix.
        /// </summary>
        private string Onxxx_5604_LBL_Desc_01(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
        
            return (keyValue.ToString() + StringManager.Instance.GetString_KR(3900079));
        }
        
       private string Onxxx_5604_LBL_Desc_02(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Both keys are passed through unchanged; the package data builds the probability
            // text.
            return CSVDataItemPackage.Instance.GetString_arrProbability(keyVar, keyValue);
        }
       
       private string Onxxx_5604_LBL_Desc_03(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Both keys are passed through unchanged; the package data builds the commander text.
            return CSVDataItemPackage.Instance.GetString_Cmd(keyVar, keyValue);
        }
        
        /// <summary>
        /// Returns one title for items that IsPackage accepts and another for all other items.
        /// </summary>
        private string Onxxx_5604_LBL_Title(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // keyVar == item id
            if(CSVDataItemPackage.Instance.IsPackage(keyVar))
            {
                return StringManager.Instance.GetString_KR(3901060);
            }
            

            return StringManager.Instance.GetString_KR(3901066);
        }
        
        private string Onxxx_5604_BTN_End(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
           resultType = ScriptNameType.StringName;

            // 종료
            return StringManager.Instance.GetString_KR(3901007);
        }
        
        private string Onxxx_5604_BTN_Help(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
           resultType = ScriptNameType.StringName;

            // 도움말
            return StringManager.Instance.GetString_KR(1330);
        }
        
        private string Onxxx_5605_BTN_End(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
           resultType = ScriptNameType.StringName;

            // 종료
            return StringManager.Instance.GetString_KR(3901007);
        }
        
        
        /// <summary>
        /// Fixed caption; the arguments are ignored.
        /// </summary>
        private string Onxxx_5539_BTN_Cancel(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(3901076);
        }
		
		private string Onxxx_5606_LBL_Title(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return StringManager.Instance.GetString_KR(3901078);
        }

        private string Onxxx_5606_BTN_End(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
        {
           resultType = ScriptNameType.StringName;

            // 종료
            return StringManager.Instance.GetString_KR(3901007);
        }
		
		private string Onxxx_5606_LBL_Equip(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
			return StringManager.Instance.GetString_KR(3901080);
		}

        /// <summary>
        /// Builds a rich-text line for the commander whose id is in KeyValue: colour prefix, grade,
        /// suffix, name, then a smaller bracket with level and type.
        /// </summary>
        private string Onxxx_5606_LBL_EquipCmd(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // A non-positive id or an unknown commander returns null.
            if (KeyValue > 0)
            {
                Commander cmd = CSPlayer.Instance.GetCommander(KeyValue);
                if(cmd != null)
                {
                    StringBuilder szVal = new StringBuilder();
                    // Grade and name are looked up by the origin command id in the Commander2
                    // table, not by the commander's own id.
                    long cmdId = cmd.GetOriginCMDID();
                    long grade = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", cmdId);
                    long plus = cmd.GetVarValue(CommanderData.PLUS_POINT);
                    // The colour text is chosen from the plus points and the grade; the "</color>"
                    // closing the string is expected to pair with a colour tag this call opens.
                    szVal.Append(CSCMDBasicInfo.Instance.GetString_Color_ComplexCmd(plus, grade));
                    szVal.Append(grade);
                    szVal.Append(StringManager.Instance.GetString_KR(3900079));
                    szVal.Append(" ");
                    szVal.Append(CSVDataParser.Instance.GetKoreanName("Commander2", "CMD_STRING", cmdId));
                    szVal.Append(" <size=");
                    // The bracketed part is drawn three points smaller than the control's own
                    // font: a 20-point control gives <size=17>.
                    szVal.Append((c.Style.fontSize - 3));
                    szVal.Append(">");
                    szVal.Append("(Lv");
                    szVal.Append(cmd.GetVarValue(CommanderData.LEVEL));
                    szVal.Append(", ");
                    // The type shown in brackets is chosen from the plus points only.
                    szVal.Append(CSCMDBasicInfo.Instance.GetString_CmdType(plus));
                    szVal.Append(")</size></color>");
                    return szVal.ToString();
                }
            }
            return null;
        }
    }

}
