/*
 * Supplies the text and image paths that script-driven UI controls show on dungeon result,
 * battlefield and guild screens. Every handler takes the same arguments: the control, a key
 * variable, a key value and par1. It sets resultType to StringName or ImageName so the caller
 * knows whether the returned string is text or an image path. Some handlers also change the
 * control's visibility, enabled state or text colour. Values come from the singleton managers
 * (DungeonManager, GuildManager, CSPlayer, CSVDataParser, StringManager), and KeyValue usually
 * names the row being drawn: a troop, guild, member or guild skill. No state is kept between
 * calls, so each handler can run in any order and as often as the screen refreshes.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System;
using UnityEngine;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region PlayerAID.nsc
        // 병사


        private string Onxxx_5533_LBL_ReservistConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // The value is shown as text, not as an image path.
            resultType = ScriptNameType.StringName;

            // Reads one player value from data table 0 and prints it as plain digits, with no
            // thousands separators.
            return CSPlayer.Instance.GetPlayerData(0, (long)21024).ToString();
        }
        #endregion

        #region Main.nsc
        // 기본


        private string Onxxx_5528_LBL_Basic(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            //  < param name="c" >시스템이 보유하고 Virtual의 인터페이스를 상속받은 ScriptObject</param>
            //  < param name="KeyVar" >스크립트에서 정의한 서치키의 변수 계열</param>
            //  < param name="KeyValue" >스크립트에서 정의한 서치키의 변수 계열에 따른 값 </param>
            //  < param name="resultType" >출력할 값의 타입(디버깅을 위한 변수)</param>
            //  < param name="par1" >자기자신의 변수를 파라미터로 호출</param>
            //  < returns >문자열 타입으로 출력, 그외는 null로 처리</returns>

            resultType = ScriptNameType.StringName;

            //  던전 정복 실패 도전 시 획득가능한 은전
            long dungeonOID = DungeonManager.Instance.GetDefaultDungeonOID();
            // The silver amount is an integer column of the default dungeon's row in the Dungeon
            // table, so every result screen shows the value for that one dungeon.
            long silverCount = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_SILVER", dungeonOID);

            //  길드 조세 보너스
            if (DungeonManager.Instance.CheckBonusSilver()) silverCount *= GlobalVar.CONST_DUNBONUS_SILVER;

            // For example, a table value of 50 with a bonus factor of 3 would print 150; without
            // the bonus it prints 50 unchanged.
            return silverCount.ToString();
        }

        /// <summary>
        /// Formats a second count from KeyValue as minutes and seconds.
        /// </summary>
        private string Onxxx_5535_LBL_Time(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // Negative counts are clamped to zero first, so the label never shows a negative time.
            resultType = ScriptNameType.StringName;

            //  시간(초)을 헤아림.
            if (KeyValue < 0) KeyValue = 0;

            // new DateTime() is the zero date (year 1, midnight), so adding seconds to it gives a
            // time of day whose minute and second fields match the count.
            DateTime TempDateTime1, TempDateTime2 = new DateTime(); // 임시 객체

            // KeyValue 125 becomes 00:02:05 on that zero date.
            TempDateTime1 = TempDateTime2.AddSeconds(KeyValue);

            // Only the minute and second fields are printed, so 125 shows as "02 : 05". Whole
            // hours are dropped, so 3725 seconds also shows "02 : 05".
            return string.Format("{0:mm : ss}", TempDateTime1);
        }

        /// <summary>
        /// Prints "100" while the dungeon bonus check passes and "0" otherwise. It uses the same
        /// DungeonManager.CheckBonusSilver test as the silver label.
        /// </summary>
        private string Onxxx_5528_LBL_GuildScore(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // Default when no bonus is active.
            long eventOptionPopupCount = 0;
            if (DungeonManager.Instance.CheckBonusSilver())
            {
                eventOptionPopupCount = 100;
            }

            // Always a whole number, either "0" or "100".
            return eventOptionPopupCount.ToString();
        }

        /// <summary>
        /// The refill count label is a fixed "30" and does not read any data.
        /// </summary>
        private string Onxxx_5528_BTN_RefillCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return 30.ToString();
        }

        /// <summary>
        /// Shows a localized bonus text only while the bonus check passes.
        /// </summary>
        private string Onxxx_5528_LBL_GuildEffect(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            if (DungeonManager.Instance.CheckBonusSilver())
            {
                return StringManager.Instance.GetString_KR(3900864);
            }
            else
            {
                // Empty text leaves the label blank instead of hiding the control.
                return string.Empty;
            }
        }

        /// <summary>
        /// Each of the three reward slots has an icon handler, a grade background handler and a
        /// count handler. The first two slots read fixed Dungeon columns; the third is only used
        /// while global variable 20018 equals 1.
        /// </summary>
        private string Onxxx_5528_BOX_AddItem(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            // The shared helper hides the slot's parent box when no item is set.
            return _5528_BOX_AddItem_Sub(c, "DG_RETURN_ITEM_01");
        }

        /// <summary>
        /// Second reward slot; it works the same way as the first but reads a different Dungeon
        /// column.
        /// </summary>
        private string Onxxx_5528_BOX_AddItem2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            return _5528_BOX_AddItem_Sub(c, "DG_RETURN_ITEM_02");
        }

        /// <summary>
        /// Third reward slot. It uses different columns (the DGE_ prefix) and is gated on a global
        /// value.
        /// </summary>
        private string Onxxx_5528_BOX_AddItem3(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            // Global variable 20018 is read fresh on every call, so the slot follows changes to it
            // on the next refresh.
            long nSeasonState = GlobalInfo.Instance.GetVarValue(20018);
            // Only the value 1 enables the slot. Any other value, including 0, hides the whole
            // parent box.
            if (nSeasonState == 1)
            {
                return _5528_BOX_AddItem_Sub(c, "DGE_RETURN_ITEM_01");
            }
            else
            {
                // Hiding the parent removes the icon, background and count of this slot together.
                c.Parent.Visible = false;
                return null;
            }
        }

        /// <summary>
        /// Resolves a reward slot to an item icon path. FieldName selects the Dungeon column that
        /// holds the item ID for the default dungeon.
        /// </summary>
        private string _5528_BOX_AddItem_Sub(BitControl c, string FieldName)
        {
            long dungeonOID = DungeonManager.Instance.GetDefaultDungeonOID();
            long dropItem_In_Dungeon = CSVDataParser.Instance.GetCSVIntData("Dungeon", FieldName, dungeonOID);

            // An item ID of 0 or below means the slot has no reward.
            if (dropItem_In_Dungeon > 0)
            {
                // The item ID is then used as the row key into the Item table to fetch the icon
                // path.
                return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", dropItem_In_Dungeon);
            }
            else
            {
                // Hides the parent box so an empty slot leaves no frame behind. The null return
                // then means no image is loaded.
                c.Parent.Visible = false;

                return null;
            }
        }

        /// <summary>
        /// Grade background for reward slot one. It uses the same column as the icon handler, so
        /// the icon and background describe the same item.
        /// </summary>
        private string Onxxx_5528_BOX_AddItemEffect(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            return _5528_BOX_AddItemEffect_Sub(c, "DG_RETURN_ITEM_01");
        }

        private string Onxxx_5528_BOX_AddItemEffect2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            return _5528_BOX_AddItemEffect_Sub(c, "DG_RETURN_ITEM_02");
        }

        /// <summary>
        /// When the slot's gate is off, this returns an empty string and does not change
        /// visibility. The icon handler for the same slot already hides the parent box.
        /// </summary>
        private string Onxxx_5528_BOX_AddItemEffect3(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            long nSeasonState = GlobalInfo.Instance.GetVarValue(20018);
            if (nSeasonState == 1)
            {
                return _5528_BOX_AddItemEffect_Sub(c, "DGE_RETURN_ITEM_01");
            }

            return string.Empty;
        }

        /// <summary>
        /// Resolves a reward slot to the grade background image of its item. It does the same
        /// Dungeon lookup as _5528_BOX_AddItem_Sub.
        /// </summary>
        private string _5528_BOX_AddItemEffect_Sub(BitControl c, string FieldName)
        {
            long dungeonOID = DungeonManager.Instance.GetDefaultDungeonOID();
            long dropItem_In_Dungeon = CSVDataParser.Instance.GetCSVIntData("Dungeon", FieldName, dungeonOID);

            if (dropItem_In_Dungeon > 0)
            {
                // ItemSymbolicManager maps the item ID to the background path for that item's
                // grade.
                return ItemSymbolicManager.Instance.GetItemGradeBgPath(dropItem_In_Dungeon);
            }
            // Unlike the icon helper, this does not hide the parent when there is no item.
            return null;
        }

        /// <summary>
        /// Item count for reward slot one, read from the count column that pairs with
        /// DG_RETURN_ITEM_01.
        /// </summary>
        private string Onxxx_5528_LBL_AddItemVal(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            return _5528_LBL_AddItemVal_SUB(c, "DG_RETURN_ITEM_COUNT_01");
        }

        private string Onxxx_5528_LBL_AddItemVal2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            return _5528_LBL_AddItemVal_SUB(c, "DG_RETURN_ITEM_COUNT_02");
        }

        /// <summary>
        /// Count for the third slot. It shows the count only while global variable 20018 equals 1
        /// and returns empty text otherwise.
        /// </summary>
        private string Onxxx_5528_LBL_AddItemVal3(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            long nSeasonState = GlobalInfo.Instance.GetVarValue(20018);
            if (nSeasonState == 1)
            {
                return _5528_LBL_AddItemVal_SUB(c, "DGE_RETURN_ITEM_COUNT_01");
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns the reward count stored in the given Dungeon column for the default dungeon.
        /// </summary>
        private string _5528_LBL_AddItemVal_SUB(BitControl c, string FieldName)
        {
            long dungeonOID = DungeonManager.Instance.GetDefaultDungeonOID();
            long item_Count_In_Dung = CSVDataParser.Instance.GetCSVIntData("Dungeon", FieldName, dungeonOID);

            // A count of 0 or below yields an empty label rather than "0".
            if (item_Count_In_Dung > 0)
            {
                return item_Count_In_Dung.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Builds "&lt;localized label&gt; : &lt;count&gt;", using player value 21093 as the count.
        /// </summary>
        private string Onxxx_5528_LBL_Compensation(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            long dropCount = CSPlayer.Instance.GetPlayerData(0, (long)21093);
            // For example, a count of 7 prints the label followed by " : 7".
            return StringManager.Instance.GetString_KR(3900648) + " : " + dropCount.ToString();
        }

        /// <summary>
        /// Returns the fixed text "Event" for this box.
        /// </summary>
        private string Onxxx_5528_BOX_EvemtEffect(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            return "Event";
        }
        #endregion

        #region Main_Mail.nsc
        // 철수


        private string Onxxx_5535_LBL_Compensation(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // Uses the same localized label as the 5528 compensation text, but reads player value
            // 21169 as the count.
            long dropCount = CSPlayer.Instance.GetPlayerData(0, (long)21169);

            return StringManager.Instance.GetString_KR(3900648) + " : " + dropCount.ToString();
        }

        /// <summary>
        /// This screen's refill count is also a fixed "30".
        /// </summary>
        private string Onxxx_5535_BTN_RefillCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return 30.ToString();
        }
        #endregion

        #region Main_Win.nsc
        // 승리


        private string Onxxx_5528_LBL_StandardItem(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // Shows the DG_RETURN_JEWEL column of the default dungeon as a plain number.
            resultType = ScriptNameType.StringName;

            long dungeonOID = DungeonManager.Instance.GetDefaultDungeonOID();
            long original_soul = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_JEWEL", dungeonOID);

            return original_soul.ToString();
        }
        #endregion

        #region MainUnit.nsc
        // 전장


        private string Onxxx_5537_LBL_AttackPower(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // Passes the whole call to Onxxx_PlayerAID_LBL_AttackPower_Str, which sets resultType
            // and builds the text.
            return Onxxx_PlayerAID_LBL_AttackPower_Str(c, KeyVar, KeyVar, out resultType, par1);
        }

        /// <summary>
        /// The battlefield handlers below all look up a dungeon troop by KeyValue. Each one repeats
        /// that lookup on its own call.
        /// </summary>
        private string Onxxx_5538_PIC_Enemy(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            string enemyIconPath = string.Empty;

            // A null result means no troop has that key, and the handler returns its default
            // value.
            DunTroopsObject dungeonTroopsObj = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
            if (dungeonTroopsObj != null)
            {
                long tropPosId;
                // Data key 23655 gives the troop's row ID in the TroopsPosition table. The name,
                // level and portrait handlers all read it the same way.
                dungeonTroopsObj.GetData(23655, out tropPosId);

                // The position row names a commander, and that commander's ID is the row key into
                // the Commander2 table.
                long commanderId = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", tropPosId);

                enemyIconPath = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", commanderId);
            }

            // Empty when the troop is missing, so no portrait is drawn.
            return enemyIconPath;
        }

        /// <summary>
        /// Shows the troop's position name through the localized lookup, or empty text when the
        /// troop is missing.
        /// </summary>
        private string Onxxx_5538_LBL_Name(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string normal_str = string.Empty;

            DunTroopsObject dungeonTroopsObj = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
            if (dungeonTroopsObj != null)
            {
                long tropPosId;
                dungeonTroopsObj.GetData(23655, out tropPosId);

                normal_str = CSVDataParser.Instance.GetKoreanName("TroopsPosition", "TPOS_STRING", tropPosId);
            }

            return normal_str;
        }

        /// <summary>
        /// Shows "Lv. " followed by the TPOS_LV column of the troop's position row.
        /// </summary>
        private string Onxxx_5538_LBL_LevelConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string lvTxt = string.Empty;

            DunTroopsObject dungeonTroopsObj = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
            if (dungeonTroopsObj != null)
            {
                long tropPosId;
                dungeonTroopsObj.GetData(23655, out tropPosId);

                // For a level of 12 this prints "Lv. 12".
                lvTxt = "Lv. " + CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_LV", tropPosId).ToString();
            }

            return lvTxt;
        }

        /// <summary>
        /// Fills the control as a gauge from the troop's current value over a fixed maximum of 100.
        /// </summary>
        private string Onxxx_5538_GAU_Force(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            long curHP = 0;
            // The maximum is fixed and not read from data, so the value read below is treated as a
            // share of 100.
            long maxHP = 100;

            DunTroopsObject dungeonTroopsObj = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
            if (dungeonTroopsObj != null)
            {
                // Data key 23658 is read as the current value. If the troop is missing it stays 0,
                // and the gauge draws empty.
                dungeonTroopsObj.GetData(23658, out curHP);
            }

            // UpdateGaugeBar sets resultType. Both values are narrowed to int before the call.
            return UpdateGaugeBar(c as BitGauge, out resultType, (int)curHP, (int)maxHP);
        }

        /// <summary>
        /// Returns a country flag path, or null when KeyValue names no troop.
        /// </summary>
        private string Onxxx_5538_PIC_CityFlag(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            string flagPath = null;

            DunTroopsObject dungeonTroopsObj = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
            if (dungeonTroopsObj != null)
            {
                // The row key is fixed, so every existing troop gets the same flag. The troop
                // lookup only decides whether a flag is shown.
                long CountryFlagId = 4L;

                flagPath = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_FLAG_PATH", CountryFlagId);
            }

            return flagPath;
        }

        /// <summary>
        /// Shows a nation name. The troop lookup only decides whether any text appears.
        /// </summary>
        private string Onxxx_5538_LBL_CityFlag(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string countryNameStr = string.Empty;

            DunTroopsObject dungeonTroopsObj = DungeonManager.Instance.GetDunTroopsObject(KeyValue);
            if (dungeonTroopsObj != null)
            {
                // The nation comes from the dungeon the player is currently in
                // (CSPlayer.CurDunID), not from the troop's own data.
                long destDungeonOID = DungeonManager.Instance.GetDungeonOID(CSPlayer.Instance.CurDunID);

                // The nation ID is the DG_NAT_ID column of that dungeon's row, then used as the
                // key into the Nation table.
                long nation_ID = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_NAT_ID", destDungeonOID);

                // Logs the current dungeon ID only when CSUtils reports a debug build.
                if (CSUtils.IsDebug()) Debug.Log("CSPlayer.Instance.CurDunID = " + CSPlayer.Instance.CurDunID);
                countryNameStr = CSVDataParser.Instance.GetKoreanName("Nation", "NAT_STRING", nation_ID);
            }

            return countryNameStr;
        }
        #endregion

        #region MAIN_Establish.nsc
        // 길드


        private string Onxxx_5540_TAB_Store(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // The tab caption is a fixed localized string.
            resultType = ScriptNameType.StringName;

            //  공헌함

            return StringManager.Instance.GetString_KR(3901082);
        }

        /// <summary>
        /// Fills the guild experience gauge for the player's own guild. It shows an empty gauge (0
        /// of 1) unless every check below passes.
        /// </summary>
        private string Onxxx_5540_GAU_ExpGauge(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            long curExp = 0;
            // A maximum of 1 rather than 0 keeps the default ratio at zero rather than undefined.
            long maxExp = 1;

            long myGuildId = GuildManager.Instance.GetMyGuildID();
            long myPlayerId = CSPlayer.Instance.GetAID();
            // The duty ID is looked up for this player within their own guild.
            long grantDutyId = GuildManager.Instance.GetDutyID(myGuildId, myPlayerId);

            // The gauge fills only for a player who is in a guild and whose duty ID is above 1.
            // Everyone else sees it empty.
            if (myGuildId > 0 &&
                grantDutyId > 1)
            {
                Guild my_guild = GuildManager.Instance.FindGuild(myGuildId);
                if (my_guild != null)
                {
                    my_guild.GetData((long)GlobalDefine.enumSP.GLD_EXP, out curExp);

                    long exp_maxID;
                    my_guild.GetData((long)GlobalDefine.enumSP.GLD_EXP_MAXID, out exp_maxID);
                    // The maximum is not stored on the guild itself. The guild holds a GuildExp
                    // row ID, and this reads that row's GLDEXP_EXP column.
                    maxExp = CSVDataParser.Instance.GetCSVIntData("GuildExp", "GLDEXP_EXP", exp_maxID);


                    //현재 공헌도가 음수로 들어오는 경우 0으로 처리
                    if (curExp < 0)
                    {
                        // A negative value resets both numbers so the gauge reads 0 of 1.
                        curExp = 0;
                        maxExp = 1;
                    }

                    // Caps the value at the maximum, so 150 of 100 draws as a full 100 of 100.
                    if (curExp > maxExp)
                    {
                        curExp = maxExp;
                    }

                }
            }

            //비정상적인 type에서는 gauge 무시
            if (c is BitGauge)
            {
                // Only a BitGauge can draw the ratio. Any other control type gets null with
                // resultType set to StringName.
                return UpdateGaugeBar(c as BitGauge, out resultType, (int)curExp, (int)maxExp);
            }
            else
            {
                resultType = ScriptNameType.StringName;
                return null;
            }
        }

        /// <summary>
        /// Shows this box only on the row whose guild ID matches the player's own guild, marking it
        /// in a list of guilds.
        /// </summary>
        private string Onxxx_5540_BOX_PublicizeMine(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // When the player has no guild, the result depends on what GetMyGuildID returns for no
            // guild.
            if (KeyValue == GuildManager.Instance.GetMyGuildID())
            {
                c.Visible = true;
            }
            else
            {
                c.Visible = false;
            }

            // The box shows no text; its effect is only the visibility change.
            return string.Empty;
        }

        /// <summary>
        /// Shows the guild's country name in square brackets and sets the label's colour to that
        /// country's colour.
        /// </summary>
        private string Onxxx_5540_LBL_PublicizeNation(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string nation_Name_Path = null;

            Guild guild = GuildManager.Instance.FindGuild(KeyValue);
            if (guild != null)
            {
                long nationId;
                guild.GetData((long)GlobalDefine.enumSP.GLD_NATID, out nationId);

                // The guild stores a nation ID. GetCountryIDtoCountryFlagID converts it to the
                // Country row key used for both the name and the colour.
                long country_ID = GetCountryIDtoCountryFlagID(nationId);

                // For example, a country named Alpha would print "[Alpha]".
                nation_Name_Path = "[" + CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", country_ID) + "]";

                c.Style.normal.textColor = GetCountryIDByColor(country_ID);
            }

            // Null when the guild is not found. In that case the colour is left as it was.
            return nation_Name_Path;
        }

        /// <summary>
        /// Prints the guild list position as "current / total", for example "2 / 5".
        /// </summary>
        private string Onxxx_5540_LBL_PublicizeMark(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            return GuildManager.Instance.CurGuildPage.ToString() + " / " + GuildManager.Instance.ToTalGuildPage.ToString();
        }

        /// <summary>
        /// Shows the guild's GLD_EXP value as plain digits.
        /// </summary>
        private string Onxxx_5540_LBL_InfoGuildScoreConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string guildScore = "missing";

            Guild guild = GuildManager.Instance.FindGuild(KeyValue);
            if (guild != null)
            {
                long sp_ExpCount;
                guild.GetData((long)GlobalDefine.enumSP.GLD_EXP, out sp_ExpCount);

                guildScore = sp_ExpCount.ToString();
            }

            return guildScore;
        }

        /// <summary>
        /// Shows the guild's rank for a positive guild ID, and empty text otherwise.
        /// </summary>
        private string Onxxx_5540_LBL_InfoRankConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string rank = string.Empty;

            // A guild ID of 0 or below skips the rank lookup.
            if (KeyValue > 0)
            {
                rank = GuildManager.Instance.GetMyGuildRank(KeyValue).ToString();
            }

            return rank;
        }

        private string Onxxx_5540_LBL_InfoMemberConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string memberCount = "missing";

            Guild guild = GuildManager.Instance.FindGuild(KeyValue);
            if (guild != null)
            {
                memberCount = guild.GuildMemberCount.ToString();
            }

            return memberCount;
        }

        /// <summary>
        /// Shows the player's own MBR_EXP value within the guild named by KeyValue.
        /// </summary>
        private string Onxxx_5540_LBL_InfoAttendConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string attendCount = "missing";

            // The member is looked up by guild ID and the player's own ID, so every row shows this
            // player's value for that guild.
            GuildMember member = GuildManager.Instance.FindGuildMember(KeyValue, CSPlayer.Instance.GetAID());
            if (member != null)
            {
                long sq_AttendCount;
                // MBR_EXP is read with the GetData out-parameter form.
                member.GetData((long)GlobalDefine.enumSP.MBR_EXP, out sq_AttendCount);

                attendCount = sq_AttendCount.ToString();
            }

            return attendCount;
        }

        private string Onxxx_5540_LBL_InfoConditionConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            return "Unimplemented";
        }

        private string Onxxx_5540_LBL_InfoAnnounceConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string notice = "missing";

            Guild guild = GuildManager.Instance.FindGuild(KeyValue);
            if (guild != null)
            {
                notice = guild.GuildNotice;
            }

            return notice;
        }


        /// <summary>
        /// Like the score label above, but it reads the value with GetVarValue and formats it
        /// through GetString_Currency.
        /// </summary>
        private string Onxxx_5540_LBL_EstablishScoreGuildConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Guild guild = GuildManager.Instance.FindGuild(KeyValue);
            if (guild != null)
            {
                // GetVarValue returns the value directly instead of through an out parameter.
                long sp_ExpCount = guild.GetVarValue((long)GlobalDefine.enumSP.GLD_EXP);
                return CSUtils.Instance.GetString_Currency(sp_ExpCount);
            }

            return "missing";
        }

        /// <summary>
        /// Shows the player's own MBR_EXP in the guild named by KeyValue, formatted as currency.
        /// </summary>
        private string Onxxx_5540_LBL_EstablishScoreUserConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            GuildMember member = GuildManager.Instance.FindGuildMember(KeyValue, CSPlayer.Instance.GetAID());
            if (member != null)
            {
                long sq_AttendPoint = member.GetVarValue((long)GlobalDefine.enumSP.MBR_EXP);
                return CSUtils.Instance.GetString_Currency(sq_AttendPoint);
            }

            // Null when the player is not a member of that guild.
            return null;
        }

        /// <summary>
        /// KeyValue is a GuildSkill row ID. The icon path comes from its GLDSKL_ICON column.
        /// </summary>
        private string Onxxx_5540_PIC_EstablishIcon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            string icon = null;

            // A non-positive skill ID gives a null path, so no image is drawn.
            if (KeyValue > 0)
            {
                icon = CSVDataParser.Instance.GetCSVData("GuildSkill", "GLDSKL_ICON", KeyValue);
            }

            return icon;
        }

        /// <summary>
        /// Shows the skill's localized name from GLDSKL_NAME, or empty text for a non-positive ID.
        /// </summary>
        private string Onxxx_5540_LBL_EstablishUseName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string production = string.Empty;

            if (KeyValue > 0)
            {
                production = CSVDataParser.Instance.GetKoreanName("GuildSkill", "GLDSKL_NAME", KeyValue);
            }

            return production;
        }

        /// <summary>
        /// Shows whether the guild skill in KeyValue is active on the player. While active, it also
        /// shows the time left; when inactive, it shows a requirement text. The label colour
        /// changes only on some paths.
        /// </summary>
        private string Onxxx_5540_LBL_EstablishUseState(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            string production = string.Empty;

            if (KeyValue > 0)
            {
                // GLDSKL_PBUF is the ID of the buff the skill gives. GLDSKL_MAXLV is passed with
                // it to find the player's active copy of that buff.
                long pbuf_ID = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_PBUF", KeyValue);
                long maxLevel = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_MAXLV", KeyValue);

                string timerStr = string.Empty;
                // A non-null buff means the skill is currently in effect for the player.
                PlayerBuf targetBuf = CSPlayer.Instance.GetUseGuildPBuf(pbuf_ID, maxLevel);
                if (targetBuf != null)
                {
                    production = StringManager.Instance.GetString_KR(3900019);
                    long myGuildId = GuildManager.Instance.GetMyGuildID();
                    // The remaining time is shown only when the player's guild has a building for
                    // this skill.
                    GuildBuilding targetBuilding = GuildManager.Instance.FindGuildBuiling(myGuildId, KeyValue);
                    if (targetBuilding != null)
                    {
                        long cooltime;
                        targetBuf.GetData((long)GlobalDefine.enumSP.PBF_LASTTIME, out cooltime);

                        // PBF_LASTTIME is turned into a remaining span by CSPlayer. A null result
                        // skips the timer.
                        TimeSpan? LeftTimeLight = CSPlayer.Instance.GetLeftTime(cooltime);
                        if (LeftTimeLight != null)
                        {
                            // Only a positive span is shown. A span of zero or less leaves the
                            // plain in-use text and keeps the current colour.
                            if (LeftTimeLight.Value.CompareTo(TimeSpan.Zero) > 0)
                            {
                                // A TimeSpan prints as hh:mm:ss, with a leading day count only for
                                // a day or more, so the first three characters hold the hours.
                                string timeSpan = LeftTimeLight.ToString();
                                string heardCheck = timeSpan.Substring(0, 3);

                                // Zero hours are trimmed, so 00:12:34 becomes 12:34 while 01:12:34
                                // stays as it is.
                                if (heardCheck == "00:")
                                {
                                    timeSpan = timeSpan.Substring(3, timeSpan.Length - 3);
                                }

                                timerStr = timeSpan;
                                production += "(" + timerStr + ")";

                                // Bright red marks the running timer. Nothing resets the colour on
                                // the other paths, so the control keeps whatever colour it had
                                // before.
                                c.Style.normal.textColor = CSColors.BrightRedColor;
                            }
                        }
                    }
                }
                else
                {
                    // Inactive skill: a localized prefix, the skill's GLDSKL_REQ_PRES value, and a
                    // localized suffix are joined together.
                    production = StringManager.Instance.GetString_KR(3900398);

                    long day = CSVDataParser.Instance.GetCSVIntData("GuildSkill", "GLDSKL_REQ_PRES", KeyValue);
                    // For example, a value of 3 produces prefix + "3" + suffix with no spaces
                    // added.
                    production += day.ToString() + StringManager.Instance.GetString_KR(3900399);

                    // Dark red when CheckUseGuildSkill says the skill cannot be used, dark gray
                    // when it can.
                    if (CheckUseGuildSkill(KeyValue) == false)
                    {
                        c.Style.normal.textColor = CSColors.DarkRedColor;
                    }
                    else
                    {
                        c.Style.normal.textColor = CSColors.DarkGrayColor;
                    }
                }
            }

            return production;
        }

        /// <summary>
        /// Shows the building upgrade button only to players whose duty passes
        /// GuildManager.IsGuildVisMaster, and enables it only when the building in KeyValue can
        /// level up.
        /// </summary>
        private string Onxxx_5540_BTN_EstablishBasicDevelop(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string normal_str = string.Empty;

            long myPlayerId = CSPlayer.Instance.GetAID();
            // This overload takes only the player ID, unlike the guild-and-player form used by the
            // experience gauge.
            long grantDutyId = GuildManager.Instance.GetDutyID(myPlayerId);

            if (GuildManager.Instance.IsGuildVisMaster(grantDutyId))
            {
                c.Visible = true;

                //	빌딩 업그레이드
                normal_str = StringManager.Instance.GetString_KR(3900063);

                // The button stays visible but disabled when CheckGuildBuildingLevelUp fails.
                if (CheckGuildBuildingLevelUp(KeyValue))
                {
                    c.Enabled = true;
                }
                else
                {
                    c.Enabled = false;
                }
            }
            else
            {
                // Other players get a hidden button with empty text.
                c.Visible = false;
            }

            return normal_str;
        }

        private string Onxxx_5540_BTN_EstablishUse(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // 사용
            return StringManager.Instance.GetString_KR(3900400);
        }

        /// <summary>
        /// Shows this box only on the member row that belongs to the player, marking their own
        /// entry.
        /// </summary>
        private string Onxxx_5540_BOX_MemberListMine(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            if (KeyValue == CSPlayer.Instance.GetAID())
            {
                c.Visible = true;
            }
            else
            {
                c.Visible = false;
            }

            return string.Empty;
        }

        /// <summary>
        /// Shows the online marker unless the member's connection status is OFF_LINE.
        /// </summary>
        private string Onxxx_5540_BOX_MemberListOnline(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retStr = string.Empty;

            // When no player info exists for KeyValue, visibility is left as it was.
            PlayerInfoManager memberInfo = CSPlayer.Instance.GetPlayerInfo(KeyValue);

            if (memberInfo != null)
            {
                long IsConnected;
                memberInfo.GetPlayerNormalData((long)GlobalDefine.enumSP.CONN_STATUS, out IsConnected);
                // Every status other than OFF_LINE counts as online.
                if (IsConnected == (long)GlobalDefine.PlayerConnectionStatus.OFF_LINE)
                {
                    c.Visible = false;
                }
                else
                {
                    c.Visible = true;
                }
            }

            return retStr;
        }

        /// <summary>
        /// Shows a member's MBR_CONTRIBUTE in the player's own guild. KeyValue is the member's
        /// player ID.
        /// </summary>
        private string Onxxx_5540_LBL_MemberListContriConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string countStr = "missing";

            long myGuildId = GuildManager.Instance.GetMyGuildID();
            GuildMember member = GuildManager.Instance.FindGuildMember(myGuildId, KeyValue);
            if (member != null)
            {
                long curContribute;
                member.GetData((long)GlobalDefine.enumSP.MBR_CONTRIBUTE, out curContribute);
                countStr = curContribute.ToString();
            }

            return countStr;
        }

        /// <summary>
        /// Shows the member buff icon. It falls back to an empty heart image when the member, their
        /// nation or the buff is missing.
        /// </summary>
        private string Onxxx_5540_BOX_MemberBuff(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            string flagPath = "CompulsoryImg/UI/Heart_Null";

            PlayerInfoManager playerInfoManager = CSPlayer.Instance.GetPlayerInfo(KeyValue);

            if (playerInfoManager != null)
            {
                // The buff is looked up on the member's nation, not on the member's own data.
                Nation nation = playerInfoManager.GetMyNation();

                if (nation != null)
                {
                    long pBuf_ID = GlobalVar.CONST_GUILDMEMBER_BUFFID;
                    PlayerBuf personalBuf = nation.GetPlayerBuf(pBuf_ID);
                    if (personalBuf != null)
                    {
                        // The icon path comes from the PBuff table row for the fixed guild member
                        // buff ID.
                        flagPath = CSVDataParser.Instance.GetCSVData("PBuff", "PBUFF_ICON", pBuf_ID);
                    }
                }
            }

            return flagPath;
        }

        // 길드 버프

        private string Onxxx_5540_BOX_MemberBuffDeco(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // Decoration shown next to the member buff. It is visible only when the same nation
            // buff check as the buff icon passes.
            resultType = ScriptNameType.ImageName;

            // The control is hidden first, so every path that does not find the buff ends hidden
            // and with a null image.
            c.Visible = false;

            string imgName = null;

            PlayerInfoManager playerInfoManager = CSPlayer.Instance.GetPlayerInfo(KeyValue);

            if (playerInfoManager != null)
            {
                long pBuf_ID = GlobalVar.CONST_GUILDMEMBER_BUFFID;

                Nation nation = playerInfoManager.GetMyNation();

                if (nation != null)
                {
                    PlayerBuf personalBuf = nation.GetPlayerBuf(pBuf_ID);

                    if (personalBuf != null)
                    {
                        c.Visible = true;
                        // A fixed image is used whenever the buff exists; it does not depend on
                        // which buff it is.
                        imgName = "CompulsoryImg/UI/item_up_06";
                    }
                }
            }

            return imgName;
        }

        /// <summary>
        /// Shows the province name for the member's POS_PROVID, read from LOBBY data.
        /// </summary>
        private string Onxxx_5540_LBL_MemberLocalConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string locals = "missing";

            PlayerInfoManager playerInfoManager = CSPlayer.Instance.GetPlayerInfo(KeyValue);
            if (playerInfoManager != null)
            {
                // The province ID is the row key into the WorldProvince table.
                long provinceId = playerInfoManager.GetPlayerData((long)DefinedTable.LOBBY, (long)GlobalDefine.enumSP.POS_PROVID);
                locals = CSVDataParser.Instance.GetKoreanName("WorldProvince", "WP_NAME", provinceId);
            }

            return locals;
        }

        /// <summary>
        /// Shows the member's MOLD_FAME from LOBBY data, or "0" when no player info exists.
        /// </summary>
        private string Onxxx_5540_LBL_MemberFameConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            long fame = 0;

            PlayerInfoManager playerInfoManager = CSPlayer.Instance.GetPlayerInfo(KeyValue);
            if (playerInfoManager != null)
            {
                fame = playerInfoManager.GetPlayerData((long)DefinedTable.LOBBY, (long)GlobalDefine.enumSP.MOLD_FAME);
            }

            return fame.ToString();
        }

        /// <summary>
        /// Same contribution value as the member list label, but it prints "0" instead of
        /// placeholder text when the member is not found.
        /// </summary>
        private string Onxxx_5540_LBL_MemberContributeConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            long count = 0;

            long myGuildId = GuildManager.Instance.GetMyGuildID();
            GuildMember member = GuildManager.Instance.FindGuildMember(myGuildId, KeyValue);
            if (member != null)
            {
                member.GetData((long)GlobalDefine.enumSP.MBR_CONTRIBUTE, out count);
            }

            return count.ToString();
        }

        private string Onxxx_5540_LBL_MemberAggressionConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            return "missing";
        }

        /// <summary>
        /// Shows the member's MOLD_GOLD from LOBBY data as plain digits.
        /// </summary>
        private string Onxxx_5540_LBL_MemberAccumulateConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string gold = "missing";
            PlayerInfoManager playerInfoManager = CSPlayer.Instance.GetPlayerInfo(KeyValue);
            if (playerInfoManager != null)
            {
                gold = playerInfoManager.GetPlayerData((long)DefinedTable.LOBBY, (long)GlobalDefine.enumSP.MOLD_GOLD).ToString();
            }

            return gold;
        }

        /// <summary>
        /// Shows a member's last-connection text, chosen by their connection status.
        /// </summary>
        private string Onxxx_5540_LBL_MemberLastConnectConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string timeString = string.Empty;

            PlayerInfoManager playerInfoManager = CSPlayer.Instance.GetPlayerInfo(KeyValue);
            if (playerInfoManager != null)
            {
                long conn_State;
                playerInfoManager.GetPlayerNormalData((long)GlobalDefine.enumSP.CONN_STATUS, out conn_State);

                // OFF_LINE players get one fixed localized text.
                if (conn_State == (long)GlobalDefine.PlayerConnectionStatus.OFF_LINE)
                {
                    timeString = StringManager.Instance.GetString_KR(3900572);
                }
                else
                {
                    // Any other status reads INTERVALTIME_FORLOGOUT and lets CSUtils turn it into
                    // the displayed text.
                    long playerIntervalTime = playerInfoManager.GetPlayerData((long)DefinedTable.LOBBY, (long)GlobalDefine.enumSP.INTERVALTIME_FORLOGOUT);
                    timeString = CSUtils.GetConvertedGuildMeber_LastConnectedTime(playerIntervalTime);
                }
            }

            return timeString;
        }

        /// <summary>
        /// Shows the member's introduction text from the player's own guild.
        /// </summary>
        private string Onxxx_5540_LBL_MemberIntrodConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string intro = "missing";

            long myGuildId = GuildManager.Instance.GetMyGuildID();
            GuildMember member = GuildManager.Instance.FindGuildMember(myGuildId, KeyValue);
            if (member != null)
            {
                intro = member.MemberIntro;
            }

            return intro;
        }

        /// <summary>
        /// Shows a member's contribution rank in the player's own guild followed by a localized
        /// suffix, or "-" when there is no rank.
        /// </summary>
        private string Onxxx_5540_LBL_MemberContributieConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string rankerong = "-";

            long myGuildId = GuildManager.Instance.GetMyGuildID();
            long rankerContribute = GuildManager.Instance.GetContributieRank(myGuildId, KeyValue);
            // Ranks of 0 or below count as no rank.
            if (rankerContribute > 0)
            {
                // A rank of 3 prints "3" followed by the suffix.
                rankerong = rankerContribute.ToString() + StringManager.Instance.GetString_KR(3900670);
            }

            return rankerong;
        }

        /// <summary>
        /// Applicant version of the member province label; it uses the same LOBBY read and table
        /// lookup.
        /// </summary>
        private string Onxxx_5540_LBL_ApplicantLocalConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string locals = "missing";

            PlayerInfoManager playerInfoManager = CSPlayer.Instance.GetPlayerInfo(KeyValue);
            if (playerInfoManager != null)
            {
                // Province id is read from the applicant's LOBBY data.
                long provinceId = playerInfoManager.GetPlayerData((long)DefinedTable.LOBBY, (long)GlobalDefine.enumSP.POS_PROVID);
                locals = CSVDataParser.Instance.GetKoreanName("WorldProvince", "WP_NAME", provinceId);
            }

            return locals;
        }

        // 공헌함
        private string Onxxx_5540_LBL_StoreScore_01(BitControl c, long KeyVar, long guildID, out ScriptNameType resultType, int par1)
        {
            // The caption is the same localized string as the store tab.
            resultType = ScriptNameType.StringName;

            // 공헌함
            return StringManager.Instance.GetString_KR(3901082);
        }

        /// <summary>
        /// Shows the player's MBR_GRADE in the guild given by the guildID parameter, formatted as
        /// currency.
        /// </summary>
        private string Onxxx_5540_LBL_StoreScoreConts_01(BitControl c, long KeyVar, long guildID, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            long myPlayerId = CSPlayer.Instance.GetAID();

            // guildID fills the usual KeyValue slot, so the script's search key must be a guild
            // ID.
            GuildMember member = GuildManager.Instance.FindGuildMember(guildID, myPlayerId);
            if (member != null)
            {
                // GetVarValue reads MBR_GRADE directly; the result is formatted the same way as
                // the score labels above.
                long sq_AttendCount = member.GetVarValue((long)GlobalDefine.enumSP.MBR_GRADE);
                return CSUtils.Instance.GetString_Currency(sq_AttendCount);
            }

            // Null when the player is not a member of that guild.
            return null;
        }


        //필요튜너스
        private string Onxxx_5540_LBL_StoreScore_02(BitControl c, long KeyVar, long guildID, out ScriptNameType resultType, int par1)
        {
            // The caption is a fixed localized string.
            resultType = ScriptNameType.StringName;

            // 필요
            return StringManager.Instance.GetString_KR(500);
        }


        #endregion
    }
}
