/*
 * Supplies the display text, image names and control states for many GUI labels, buttons and
 * toggles. Each Onxxx_ method takes the control, two keys and a row or parameter value, sets
 * resultType to say whether the returned string is text or an image name, and returns that string.
 * The values come from string tables, CSV tables, player, guild and global-info singletons, and
 * several callbacks also change the control passed in (Enabled, Visible, style backgrounds, text
 * color, toggle value). Shared helpers link groups of callbacks: LotterySubLable with
 * GetMaxCountOfLottery, IsDunFinished and IsLeftFreeMantoMan feeding both labels and
 * CheckGuideMissions, and the 6009 labels reading the hosting window's VarKeyName and VarkeyValue.
 * The _curFormationType field decides which power the defense label shows, and the two Open_
 * methods add notice windows when they are not already present.
 */
using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using LanvoTra.PlayerData;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Ignores every key and returns one fixed string-table entry; the 5573 title and select
        /// button return the same entry.
        /// </summary>
        string Onxxx_5606_LBL_FomationTitle(BitControl c, long KeyVar, long KeyValue,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3901079);
        }

        /// <summary>
        /// KeyValue is cast to int and compared with FormationType.OFFENSE: offense gets a red
        /// rich-text color tag around string 641, and every other value, unknown ones included,
        /// falls to the blue tag around string 1860. These are the same entries the 5573 offense
        /// and defense buttons show.
        /// </summary>
        string Onxxx_5606_LBL_Fomation(BitControl c, long KeyVar, long KeyValue,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            switch ((int)KeyValue)
            {
            case (int)FormationType.OFFENSE:
                return "<color=#f05c5cff>" + LanvoTra.StringManager.Instance.GetString_KR(641) + "</color>";
            default:
                return "<color=#3296ffff>" + LanvoTra.StringManager.Instance.GetString_KR(1860) + "</color>";
            }
        }

        /// <summary>
        /// keyValue is used as the player key for both level and name; zero or negative yields null
        /// rather than an empty string. A level 12 player gives "Lv12  " followed by the name, with
        /// two spaces between.
        /// </summary>
        string Onxxx_5606_LBL_Name(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            if (keyValue > 0)
            {
                long nLv = CSUsersInfo.Instance.GetPlayerLevel(keyValue);
                return "Lv" + nLv + "  " + CSUsersInfo.Instance.GetPlayerName(keyValue);
            }
            return null;
        }

        string Onxxx_5606_LBL_Country(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            // The builder starts with the caption and " : ", and both return paths add to it, so
            // the caption appears whether or not player info is found.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(LanvoTra.StringManager.Instance.GetString_KR(3900110));
            sb.Append(" : ");

            string strCountry = LanvoTra.StringManager.Instance.GetString_KR(3900110) + " : ";

            PlayerInfoManager pim = CSPlayer.Instance.GetPlayerInfo(keyValue);
            if (pim != null)
            {
                // The nation value is read from player data slot 0 and mapped through
                // GetCountryIDtoCountryFlagID; that mapped ID drives both the color choice and the
                // Country table lookup.
                long nCons = pim.GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_NATION);
                long countryID = GetCountryIDtoCountryFlagID(nCons);

                // Three known country IDs each get their own color tag; any other ID gets a
                // default pale color and is still looked up by name.
                if (countryID == GlobalVar.CONST_COUNTRY_YUI)
                    sb.Append("<color=#b40000ff>");
                else if (countryID == GlobalVar.CONST_COUNTRY_CHOC)
                    sb.Append("<color=#00a000ff>");
                else if (countryID == GlobalVar.CONST_COUNTRY_O)
                    sb.Append("<color=#e1a500ff>");
                else
                    sb.Append("<color=#f0e6beff>");

                sb.Append(CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", countryID));
                sb.Append("</color>");

                return sb.ToString();
            }

            // With no player info the result is the caption, " : " and a dash, with no color tag.
            sb.Append("-");
            return sb.ToString();
        }

        /// <summary>
        /// The guild is found by keyValue through GetGuildByAID; a missing guild gives the caption
        /// followed by " : -".
        /// </summary>
        string Onxxx_5606_LBL_Guild(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            string strCountry = LanvoTra.StringManager.Instance.GetString_KR(3900432) + " : ";

            Guild guild = GuildManager.Instance.GetGuildByAID(keyValue);
            if (guild != null)
            {
                return strCountry + guild.GuildName;
            }
            return strCountry + "-";
        }

        /// <summary>
        /// The power shown depends on the _curFormationType field, not on the keys: offense reads
        /// CPI_OFFENSE_POWER with a red tag and caption, any other type reads CPI_DEFENCE_POWER
        /// with a blue tag and caption.
        /// </summary>
        string Onxxx_5606_LBL_Defense(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            long nPower = 0;

            if (keyValue > 0)
            {
                PlayerInfoManager pim = CSPlayer.Instance.GetPlayerInfo(keyValue);
                if (pim != null)
                {
                    if (_curFormationType == FormationType.OFFENSE)
                    {
                        sb.Append("<color=#f05c5cff>");
                        sb.Append(LanvoTra.StringManager.Instance.GetString_KR(3901014));
                        nPower = pim.GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_OFFENSE_POWER);
                    }
                    else
                    {
                        sb.Append("<color=#3296ffff>");
                        sb.Append(LanvoTra.StringManager.Instance.GetString_KR(3901015));
                        nPower = pim.GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_DEFENCE_POWER);
                    }
                }
            }

            // When keyValue is zero or negative, or no player info is found, nothing was appended
            // yet and nPower is still 0, so the result is " : ", the currency-formatted zero and
            // the closing tag.
            sb.Append(" : ");
            sb.Append(CSUtils.Instance.GetString_Currency(nPower));
            sb.Append("</color>");
            return sb.ToString();
        }

        /// <summary>
        /// KeyVar selects the player, while KeyValue is used twice: as the normal-data key and as
        /// the formation type that picks the color.
        /// </summary>
        string Onxxx_5606_LBL_FomationName(BitControl c, long KeyVar, long KeyValue,
            out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            PlayerInfoManager pim = CSPlayer.Instance.GetPlayerInfo(KeyVar);
            if (pim != null)
            {
                long playerDataType;
                // The normal-data value read here becomes the unique ID used to find the
                // FormationPos in the player's nation.
                pim.GetPlayerNormalData(KeyValue, out playerDataType);

                Nation nation = pim.GetMyNation();
                if (nation != null)
                {
                    FormationPos fp = nation.GetFormationPosByUNIQ(playerDataType);
                    if (fp != null)
                    {
                        long subID;
                        // The value read from the formation position under this key is the row ID
                        // for the Formation table's FORM_NAME column.
                        fp.GetData(22403L, out subID);

                        switch ((int)KeyValue)
                        {
                        case (int) FormationType.OFFENSE:
                            return "<color=#f05c5cff>" +
                                   LanvoTra.StringManager.Instance.GetStringFromCSVTable("Formation", "FORM_NAME", subID) +
                                   "</color>";
                        default:
                            return "<color=#3296ffff>" +
                                   LanvoTra.StringManager.Instance.GetStringFromCSVTable("Formation", "FORM_NAME", subID) +
                                   "</color>";
                        }
                    }
                }
            }

            // Reached when the player info, nation or formation position is missing, so the label
            // gets null.
            return null;
        }
        
        /// <summary>
        /// Returns one fixed string-table entry and ignores its keys.
        /// </summary>
        string Onxxx_HaoHao(BitControl c, long KeyVar, long KeyValue,
            out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3901078);
        }
        string Onxxx_5573_LBL_Title(BitControl c, long KeyVar, long fin_pos_id,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3901079);
        }
        /// <summary>
        /// The 5573 buttons ignore fin_pos_id and return fixed string-table entries.
        /// </summary>
        string Onxxx_5573_BTN_Offense(BitControl c, long KeyVar, long fin_pos_id,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(641);
        }
        string Onxxx_5573_BTN_Defense(BitControl c, long KeyVar, long fin_pos_id,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(1860);
        }
        string Onxxx_5573_BTN_Select(BitControl c, long KeyVar, long fin_pos_id,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3901079);
        }

        /// <summary>
        /// fin_pos_id is used directly as the row ID in the Formation table, for the name here and
        /// for FORM_DESC in the next method.
        /// </summary>
        string Onxxx_5573_LBL_InName(BitControl c, long KeyVar, long fin_pos_id,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetStringFromCSVTable("Formation", "FORM_NAME", fin_pos_id);
        }

        string Onxxx_5573_LBL_InDesc(BitControl c, long KeyVar, long fin_pos_id,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetStringFromCSVTable("Formation", "FORM_DESC", fin_pos_id);
        }

        /// <summary>
        /// Counts the commanders on formation fin_pos_id in the nation of player info 0, then adds
        /// a space and a fixed string-table entry, e.g. "3 " plus that entry.
        /// </summary>
        string Onxxx_5573_LBL_InPerson(BitControl c, long KeyVar, long fin_pos_id,
                                       out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetTotalCountCMDOnFormation(fin_pos_id) + " " +
                   LanvoTra.StringManager.Instance.GetString_KR(3900466);
        }

        /// <summary>
        /// The order of checks matters: a formation matching the offense ID shows the offense icon
        /// even if IsEnabledFormation would report it disabled; otherwise a disabled formation
        /// shows the lock box, and every other case shows the empty heart image.
        /// </summary>
        string Onxxx_5573_BOX_InIcon_01(BitControl c, long KeyVar, long fin_pos_id,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;
            if (CSPlayer.Instance.IsEqualPosUniqOffenseID(fin_pos_id))
                return "CompulsoryImg/Icon/Icon_64_Offense_01";

            if(!CSPlayer.Instance.IsEnabledFormation(fin_pos_id))
                return "CompulsoryImg/UI/Box_Lock_01";

            return "CompulsoryImg/UI/Heart_Null";
        }

        /// <summary>
        /// Unlike the offense icon there is no lock check here, so a non-defense formation always
        /// shows the empty heart image.
        /// </summary>
        string Onxxx_5573_BOX_InIcon_02(BitControl c, long KeyVar, long fin_pos_id,
            out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;
            if (CSPlayer.Instance.IsEqualPosUniqDefenseID(fin_pos_id))
                return "CompulsoryImg/Icon/Icon_64_Defense_01";

            return "CompulsoryImg/UI/Heart_Null";
        }

        string Onxxx_5299_BOX_Buff(BitControl c, long KeyVar, long serverDataType,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;
            // Copies the active-state background into the normal state, so the control shows its
            // active background while idle; the returned image name is the global null string
            // constant.
            c.Style.normal.background = c.Style.active.background;
            return GlobalVar.CONST_STR_NULL;
        }

        string Onxxx_5607_LBL_Title(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3901103);
        }

        /// <summary>
        /// Item name from the Item table's ITEM_NAME column; itemID zero or negative gives null.
        /// </summary>
        string Onxxx_5607_LBL_InName(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            if (itemID > 0)
            {
                return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemID);
            }
            return null;
        }

        /// <summary>
        /// Sets the button text to the store price and, for items tied to a quest, its enabled
        /// state.
        /// </summary>
        string Onxxx_5607_BTN_InPurchase(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            if (itemID > 0)
            {
                string strImpossible = string.Empty;
                // Items with no quest ID (zero or below) skip the enable check entirely, so the
                // button keeps whatever Enabled value it had.
                long questID = CSItemBasicInfo.Instance.Get_QuestID_OnceItem(itemID);
                if (questID > 0)
                {
                    // Is_QuestCom_OnceItem also fills strImpossible, which is appended to the
                    // price text; when it reports true the button is disabled.
                    if (GetPlayerInfo().Is_QuestCom_OnceItem(questID, out strImpossible) == true)
                        c.Enabled = false;
                    else
                        c.Enabled = true;
                }
                // The price is looked up with consume type IT_CON_BIT and 0 for the middle
                // argument; a price of 1500 gives the currency-formatted 1500 followed by
                // strImpossible, which stays empty when no quest was checked.
                long price = StoreItemsInven.Instance.GetItemStorePrice((long)Item_ConsumeType.IT_CON_BIT, 0, itemID);
                return CSUtils.Instance.GetString_Currency(price) + strImpossible;
            }

            return null;
        }

        /// <summary>
        /// Returns the Item table's ITEM_ICON value for KeyValue as an image name, without the
        /// "Img/" prefix that the 5751 button adds.
        /// </summary>
        string Onxxx_6003_BTN_Reward(BitControl c, long KeyVar, long KeyValue,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;
            long itemID = KeyValue;
            return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
        }

        string Onxxx_5608_LBL_Title(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LanvoTra.StringManager.Instance.GetString_KR(3901104);
        }

        /// <summary>
        /// keyValue is a Skill_GetActive row whose GASK_ASK column gives the active skill ID; the
        /// label shows just the first space-separated word of that skill's name.
        /// </summary>
        string Onxxx_6001_LST_SkillList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType,
                                         int row)
        {
            string strSkill = string.Empty;
            if (keyValue > 0)
            {
                long actSkillID = CSVDataParser.Instance.GetCSVIntData("Skill_GetActive", "GASK_ASK", keyValue);
                string kr = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", actSkillID);
                if (kr != null)
                {
                    // A name such as "Fire Strike 3" splits into three words and shows "Fire"; a
                    // name with no space is shown whole, and a null name or keyValue at or below
                    // zero leaves the empty string.
                    string[] str = kr.Split(' ');
                    if (str.Length <= 1)
                        strSkill = kr;
                    else
                        strSkill = str[0];
                }
            }

            resultType = ScriptNameType.StringName;
            return strSkill;
        }

        /// <summary>
        /// Looks up the Mos table's MOS_NAME for keyValue; zero or negative gives an empty string,
        /// not null.
        /// </summary>
        string Onxxx_6002_LST_MosList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            string mosName = string.Empty;
            if (keyValue > 0)
            {
                mosName = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_NAME", keyValue);
            }

            resultType = ScriptNameType.StringName;
            return mosName;
        }

        /// <summary>
        /// Scans the numbered LotteryInfo columns from 1 up to LOTTERY_RESULT_MAX and returns the
        /// max count in the same slot as the first type equal to a_type.
        /// </summary>
        long GetMaxCountOfLottery(long a_lotteryID, long a_type)
        {
            for (int i = 1; i <= (int) LanvoTra.PlayerData.Lottery.Setting.LOTTERY_RESULT_MAX; i++)
            {
                // Both columns are read on each pass before the comparison; if LOTTERY_TYPE_2 is
                // the first match, LOTTERY_MAXCOUNT_2 is returned.
                long resultType = CSVDataParser.Instance.GetCSVIntData("LotteryInfo", "LOTTERY_TYPE_" + i, a_lotteryID);
                long count = CSVDataParser.Instance.GetCSVIntData("LotteryInfo", "LOTTERY_MAXCOUNT_" + i,
                                                                  a_lotteryID);
                if (resultType == a_type)
                    return count;
            }

            // -1 means no slot of this lottery has the requested type.
            return -1;
        }

        /// <summary>
        /// Builds " current/max" with a leading space for one grade of the lottery
        /// ConLotteryIDOfQuest; current comes from LotteryInfoManager keyed by the grade's int
        /// value.
        /// </summary>
        string LotterySubLable(ItemComponent.ItemGradeGlobalInfo a_Grade)
        {
            long nCurrentValue = LanvoTra.PlayerData.LotteryInfoManager.Instance.GetValue(ConLotteryIDOfQuest, (int)a_Grade);
            long nMax = GetMaxCountOfLottery(ConLotteryIDOfQuest, (int)a_Grade);
            // With current 3 and max 10 this gives " 3/10"; a grade with no matching slot gives "
            // 3/-1".
            string strCount = " " + nCurrentValue + "/" + nMax;

            return strCount;
        }

        /// <summary>
        /// Each 5801 value label passes one grade to LotterySubLable; this one passes
        /// ItemGradeGI_Mix.
        /// </summary>
        string Onxxx_5801_LBL_MythValue(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LotterySubLable(ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Mix);
        }
        string Onxxx_5801_LBL_LegendValue(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LotterySubLable(ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Legend);
        }
        string Onxxx_5801_LBL_RareValue(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LotterySubLable(ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Rare);
        }
        string Onxxx_5801_LBL_NamedValue(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            return LotterySubLable(ItemComponent.ItemGradeGlobalInfo.ItemGradeGI_Named);
        }
        
        /// <summary>
        /// Shows the player's CPI_QUEST_RETURN_COUNT against a fixed 10, e.g. " 4/10", the same
        /// count at which the lottery button is disabled.
        /// </summary>
        string Onxxx_5801_LBL_TodayPickupCount(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            long nPickCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_QUEST_RETURN_COUNT);

            resultType = ScriptNameType.StringName;
            string strCount = " " + nPickCount + "/" + 10;
            return strCount;
        }

        /// <summary>
        /// The icon comes from the quest's QUEST_RETURN_ITEM when it is positive, with "Img/"
        /// prepended; otherwise GetIconPathReturnType maps QUEST_RETURN_TYPE1 to a path.
        /// </summary>
        string Onxxx_5751_BTN_ItemIcon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType,
                                       int row)
        {
            resultType = ScriptNameType.StringName;
            string path = null;

            long ItemID = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_ITEM", KeyValue);
            if (ItemID <= 0)
            {
                path = GetIconPathReturnType(CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_TYPE1", KeyValue));
            }
            else
            {
                path = "Img/" + CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", ItemID);
            }

            // The control must be a BitButton, or this cast throws InvalidCastException.
            BitButton button = (BitButton)c;
            button.SetImage(ImgFactory.LoadImage(path));
            // The button is disabled first, and only the branch where the nation reports
            // IsQuestCompleteByQuestIng turns it back on.
            c.Enabled = false;
            

            PlayerInfoManager pim = GetPlayerInfo();
            if (pim != null)
            {
                // When IsHavingQuestCom is true the text is ivory with string 3900675 and the
                // button stays disabled; this check runs before the nation check.
                if (pim.IsHavingQuestCom(KeyValue) == true)
                {
                    c.Style.normal.textColor = CSColors.IvoryColor;
                    return LanvoTra.StringManager.Instance.GetString_KR(3900675);
                }
                else
                {
                    Nation nation = pim.GetMyNation();
                    if (nation != null && nation.IsQuestCompleteByQuestIng(KeyValue) == true)
                    {
                        c.Enabled = true;
                        c.Style.normal.textColor = CSColors.IvoryColor;
                        return LanvoTra.StringManager.Instance.GetString_KR(3900676);
                    }
                }
            }

            // Reached when no player info exists or neither check passed: pink text with string
            // 3900677, button disabled.
            c.Style.normal.textColor = CSColors.PinkColor;
            return LanvoTra.StringManager.Instance.GetString_KR(3900677);
        }

        /// <summary>
        /// Text and enabled state both come from CPI_QUEST_RETURN_COUNT of player info 0.
        /// </summary>
        string Onxxx_5801_BTN_Lottery(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            long nPickCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_QUEST_RETURN_COUNT);

            resultType = ScriptNameType.StringName;

            string strQuestCount;
            // From 5 picks on the text is the number 30; below 5 it is string 3901140. A count of
            // 7 gives "30" and leaves the button's state alone.
            if (nPickCount >= 5)
            {
                strQuestCount = 30L.ToString();
            }
            else
            {
                strQuestCount = LanvoTra.StringManager.Instance.GetString_KR(3901140);
            }

            // At 10 or more the button is disabled; below 10 Enabled is not set, so an earlier
            // disable is not undone here.
            if (nPickCount >= 10)
            {
                c.Enabled = false;
            }
            return strQuestCount;
        }

        /// <summary>
        /// Appends the online member count in brackets, e.g. caption plus "(4)"; no guild or zero
        /// online members gives the caption alone.
        /// </summary>
        string Onxxx_5101_TAB_Guild(BitControl c, long KeyVar, long itemID,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            string strGuild = LanvoTra.StringManager.Instance.GetString_KR(3900109);

            long nGuildCount = 0;
            LanvoTra.PlayerData.Guild myGuild = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuild();
            if (myGuild != null)
            {
                nGuildCount = myGuild.GetOnlineMemberCount();
            }

            if (nGuildCount > 0)
            {
                strGuild = strGuild + "(" + nGuildCount + ")";
            }
            return strGuild;
        }

        string Onxxx_6003_LBL_MantomanState(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long manToManMin = CSPlayer.Instance.GetManToManMinCoount();
            long nMantomanCount2 = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_MANTOMANCOUNT_AFTER_SCHEDULE);
            // Shows remaining against the minimum, clamped at zero: minimum 5 and count 2 gives
            // "3/5", count 7 gives "0/5".
            return (System.Math.Max(0, manToManMin - nMantomanCount2)).ToString() + "/" + manToManMin.ToString();
        }


        /// <summary>
        /// Finished means CPI_QUEST_COMPLETE_COUNT has reached 5; this reads through
        /// CSPlayer.Instance.GetPlayerData rather than GetPlayerInfo(0), as the dungeon state label
        /// also does.
        /// </summary>
        bool IsDunFinished()
        {
            long nDungeonCount = CSPlayer.Instance.GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_QUEST_COMPLETE_COUNT);

            if (nDungeonCount >= 5)
                return true;

            return false;
        }



        string Onxxx_6003_LBL_DungeonState(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long nDungeonCount = CSPlayer.Instance.GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_QUEST_COMPLETE_COUNT);
            // Shows 5 minus the completed count, so 2 completed gives "3/5".
            return (5 - nDungeonCount).ToString() + "/5";
        }

        string Onxxx_6003_LBL_CompeteState(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            
            string strCountState = string.Empty;
            // Player info is looked up by the player's own AID; if it is missing the label is
            // empty.
            PlayerInfoManager pim = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
            if (pim != null)
            {
                strCountState = pim.GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_COMPETE_RETURN_COUNT).ToString()
                                + "/" + GlobalVar.CONST_MAX_COMPETE_RETURNCOUNT;
            }

            return strCountState;
        }

        string Onxxx_6003_LBL_ChaosState(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long nChaosFightCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_CHAOBATTLE_ATTACK_COUNT);
            // The result is count and "/12" whether or not IsPKServer is set, e.g. "4/12".
            if (GlobalConfig.Instance.IsPKServer)
            {
                return nChaosFightCount + "/" + 12L;
            }

            return nChaosFightCount + "/" + 12L;
        }
        

        string Onxxx_6003_LBL_Mantoman_Complete(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long nMantomanCount2 = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_MANTOMANCOUNT_AFTER_SCHEDULE);
            // Shown once the count reaches the man-to-man minimum, which is the opposite of
            // IsLeftFreeMantoMan; the label's text is always empty.
            c.Visible = nMantomanCount2 >= CSPlayer.Instance.GetManToManMinCoount() ? true : false;
            return string.Empty;
        }

        string Onxxx_6003_LBL_Dungeon_Complete(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Shown exactly when IsDunFinished reports 5 or more completions.
            if (IsDunFinished())
            {
                c.Visible = true;
            }
            else
            {
                c.Visible = false;
            }
            return string.Empty;
        }

        string Onxxx_6003_LBL_Compete_Complete(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            
            PlayerInfoManager pim = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
            if (pim != null)
            {
                long nCompeteReturnSlot = pim.GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_COMPETE_RETURN_COUNT);
                // Shown when no compete return count is left (zero or less); if player info is
                // missing, Visible is left as it was.
                if (nCompeteReturnSlot <= 0)
                {
                    c.Visible = true;
                }
                else
                {
                    c.Visible = false;
                }
            }
            return string.Empty;
        }

        string Onxxx_6003_LBL_Chaos_Complete(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long nChaosFightCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_CHAOBATTLE_ATTACK_COUNT);
            // Shown when the chaos attack count is zero or less.
            if (nChaosFightCount <= 0)
            {
                c.Visible = true;
            }
            else
            {
                c.Visible = false;
            }
            return string.Empty;
        }

        string Onxxx_5598_LBL_GuildArea(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long nAdditionalArea = 0;
            // Reads the guild buff additional area from GlobalInfo; a value of exactly 100 still
            // takes the first string, and 101 or more takes the second.
            LanvoTra.PlayerData.GlobalInfo.Instance.GetData((long)LanvoTra.PlayerData.GlobalInfo.CGcpIntKey.TGI_GUILD_BUFF_ADDITIONAL_AREA,out nAdditionalArea);
            
            if (nAdditionalArea <= 100)
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3941023);
            }
            else
            {
                return LanvoTra.StringManager.Instance.GetString_KR(3941024);
            }
        }

        /// <summary>
        /// True while the man-to-man count is below the minimum, e.g. 2 of 5 left open.
        /// </summary>
        public bool IsLeftFreeMantoMan()
        {
            long nMantomanCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_MANTOMANCOUNT_AFTER_SCHEDULE);
            if (nMantomanCount < CSPlayer.Instance.GetManToManMinCoount())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true as soon as any pending item is found, in this order: compete returns left,
        /// free man-to-man left, dungeon not finished, then chaos attacks for guild members with a
        /// duty.
        /// </summary>
        bool CheckGuideMissions()
        {
            PlayerInfoManager pim = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
            if (pim != null)
            {
                long nCompeteReturnSlot = pim.GetPlayerData(0, (long)PlayerInfoManager.PlayerInfoKey.CPI_COMPETE_RETURN_COUNT);
                if (nCompeteReturnSlot > 0)
                {
                    return true;
                }
            }

            if (IsLeftFreeMantoMan() == true)
            {
                return true;
            }

            if (IsDunFinished() == false)
            {
                return true;
            }

            // The ID from GetMyGuildID is passed to FindGuild; with no guild found the chaos check
            // is skipped and the result is false.
            long l_NationID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();

            LanvoTra.PlayerData.Guild guild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild(l_NationID);
            if (guild != null)
            {
                long guildChaosFight;
                guild.GetData((int)CBLogUtil.eCOLUMN_GUILD.cGUILD_CHAOBATTLE_ATTACK_COUNT, out guildChaosFight);
                long aid = CSPlayer.Instance.GetAID();
                long dutyID = LanvoTra.PlayerData.GuildManager.Instance.GetDutyID(aid);

                // A negative guild chaos count skips the player's chaos check; otherwise the
                // player needs a duty above GDT_NONE and a positive attack count.
                if (guildChaosFight < 0)
                {
                }
                else if (dutyID > (long)GuildUnitData.GuildDutyType.GDT_NONE)
                {
                    long nChaosFightCount =
                        CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0,
                            (long) PlayerInfoManager.PlayerInfoKey.CPI_CHAOBATTLE_ATTACK_COUNT);
                    // Example: compete 0, man-to-man done, 5 dungeons, guild count 0, a duty above
                    // none and 2 chaos attacks left gives true.
                    if (nChaosFightCount > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same first-word skill name logic as the 6001 skill list: "Fire Strike 3" shows "Fire".
        /// </summary>
        string Onxxx_6009_LBL_SkillName(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType,
                                        int row)
        {
            string strSkill = string.Empty;
            if (keyValue > 0)
            {
                long actSkillID = CSVDataParser.Instance.GetCSVIntData("Skill_GetActive", "GASK_ASK", keyValue);
                string kr = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", actSkillID);
                if (kr != null)
                {
                    string[] str = kr.Split(' ');
                    if (str.Length <= 1)
                        strSkill = kr;
                    else
                        strSkill = str[0];
                }
            }

            resultType = ScriptNameType.StringName;
            return strSkill;
        }

        /// <summary>
        /// Combines the window's commander (Commander table CMD_STRING for VarKeyName) and skill
        /// (Skill_Active ASK_NAME for VarkeyValue), each wrapped in a green tag and joined with
        /// fixed Korean text; with no window the title is empty.
        /// </summary>
        string Onxxx_6009_LBL_Title(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            string strTitle = string.Empty;

            BitWindow window = GetWindow(c);
            if (window != null)
            {
                long VarKeyName = window.VarKeyName;
                long VarKeyStrInt = window.VarkeyValue;
                string strKeyName = "<color=#63b553ff>" +
                                    CSVDataParser.Instance.GetKoreanName("Commander", "CMD_STRING", VarKeyName) +
                                    "</color>";
                string strVarKeyStrInt = "<color=#63b553ff>" +
                                         CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", VarKeyStrInt)
                                         + "</color>";
                strTitle = strKeyName + "의 " + strVarKeyStrInt + " 변경";
            }

            resultType = ScriptNameType.StringName;
            return strTitle;
        }

        string Onxxx_6009_LBL_RightSkillName(BitControl c, long KeyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            string strSkill = string.Empty;
            BitWindow window = GetWindow(c);
            if (window != null)
            {
                long VarKeyStr = window.VarkeyValue;
                // The last decimal digit of VarkeyValue is added, minus one, to keyValue:
                // VarkeyValue 10234 gives 4, so keyValue 5000 becomes 5003.
                long levelDis = VarKeyStr % 10;
                long targetSkillID = keyValue;

                targetSkillID += (levelDis - 1);

                string kr = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", targetSkillID);
                strSkill = kr;
            }

            resultType = ScriptNameType.StringName;
            return strSkill;
        }

        /// <summary>
        /// Uses the same last-digit offset as the right skill name, then asks GetSkillExpl for the
        /// commander named by VarKeyName, the active skill slot key and 0.
        /// </summary>
        string Onxxx_6009_LBL_SkillExp(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            string strSkill = string.Empty;
            BitWindow window = GetWindow(c);
            if (window != null)
            {
                long VarKeyName = window.VarKeyName;
                long VarKeyStrInt = window.VarkeyValue;
                long levelDis = VarKeyStrInt % 10;
                long skillID = keyValue;
                skillID += (levelDis - 1);
                LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(VarKeyName);
                if (commander != null)
                {
                    // Stays empty when the window or the commander is missing.
                    strSkill = GetSkillExpl(VarKeyName, commander, (long)CommanderUnitData.CommanderDataKey.CGCD_ACTIVE_SKILL_SLOT, 0, skillID);
                }
            }

            resultType = ScriptNameType.StringName;
            return strSkill;
        }

        /// <summary>
        /// Same window keys and skill offset as the explanation label, passed to GetSkillHead
        /// instead.
        /// </summary>
        string Onxxx_6009_LBL_SkillHead(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType,
                                        int row)
        {
            string strSkill = string.Empty;
            BitWindow window = GetWindow(c);
            if (window != null)
            {
                long VarKeyName = window.VarKeyName;
                long VarKeyStrInt = window.VarkeyValue;
                long levelDis = VarKeyStrInt % 10;
                long skillID = keyValue;
                skillID += (levelDis - 1);
                LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(VarKeyName);
                if (commander != null)
                {
                    strSkill = GetSkillHead(VarKeyName, commander, (long)CommanderUnitData.CommanderDataKey.CGCD_ACTIVE_SKILL_SLOT, 0, skillID);
                }
            }

            resultType = ScriptNameType.StringName;

            return strSkill;
        }

        string Onxxx_6009_BTN_Change(BitControl c, long KeyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            // 2000 is kept when the window or commander is missing; otherwise the commander's rank
            // decides the cost through GetReqGold_ChangeCMDSkill.
            int nReqGold = 2000;
            BitWindow window = GetWindow(c);
            if (window != null)
            {
                long VarKeyName = window.VarKeyName;
                LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(VarKeyName);
                if (commander != null)
                {
                    long rank;
                    commander.GetData((long)LanvoTra.PlayerData.CommanderUnitData.CommanderDataKey.CGCD_COMMANDER_RANK,
                                      out rank);
                    nReqGold = GetReqGold_ChangeCMDSkill((int)rank);
                }
            }

            // The text has a trailing space, e.g. "2000 ".
            string strGold = nReqGold + " ";
            resultType = ScriptNameType.StringName;

            if (CSUtils.IsDebug() == true)
                Debug.Log("Onxxx_6009_BTN_Change:" + strGold);

            return strGold;
        }

        string Onxxx_5510_BTN_AutoBattle(BitControl c, long KeyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            // The text comes from GetStr_5510_BTN_AutoBattle, which is public so the same label
            // can be produced outside this callback.
            string strSkill = GetStr_5510_BTN_AutoBattle();

            resultType = ScriptNameType.StringName;

            if (CSUtils.IsDebug() == true)
                Debug.Log("Onxxx_6009_BTN_Change:" + strSkill);

            return strSkill;
        }

        public string GetStr_5510_BTN_AutoBattle()
        {
            // Which of the two fixed Korean labels is returned depends only on whether
            // GUILD_HellGate is reserved.
            if (RENNOTIA.Reservation.Reservation.Instance.IsReserved(RENNOTIA.Reservation.ContentsEnum.GUILD_HellGate) == true)
            {
                return "반복취소";
            }
            else
            {
                return "반복토벌";
            }
        }

        string Onxxx_5564_TGL_AutoCWarFreeWarOption(BitControl c, long KeyVar, long keyValue,   out ScriptNameType resultType,
                                                    int row)
        {
            resultType = ScriptNameType.StringName;
            long option;
            // Reads the auto-join option for guild war from player info 0; any positive value
            // turns the toggle on, zero or negative turns it off.
            CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData(
                (long)PlayerInfoManager.PlayerInfoKey.CPI_AUTO_JOIN_AT_GUILDWAR_OPTION, out option);
            // The control must be a BitToggle, or this cast throws InvalidCastException.
            BitToggle toggle = (BitToggle) c;
            if (CSUtils.IsDebug() == true)
                Debug.Log("AutoOption : " + option);

            if (option > 0)
                toggle.SetValueWithoutEvent(true);
            else
                toggle.SetValueWithoutEvent(false);

            return string.Empty;
        }

        string Onxxx_6016_LBL_FormationName(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            if (keyValue > 0)
            {
                // keyValue is the MosSpecialAbility row; zero or negative gives null.
                return CSVDataParser.Instance.GetKoreanName("MosSpecialAbility", "Mos_SPAbility_NAME", keyValue);
            }

            return null;
        }

        string Onxxx_6016_LBL_FormationDesc(BitControl c, long keyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            string strDesc = string.Empty;
            if (keyValue > 0)
            {
                // The explanation is split at every "{N}" and the parts are rejoined with one
                // space after each.
                string dummy = CSVDataParser.Instance.GetKoreanName("MosSpecialAbility", "Mos_SPAbility_Explanation",
                                                                    keyValue);
                string separator = "{N}";

                List<string> parts = RemoveSubstringAndReturnList(dummy, separator);
                int i = 0;
                foreach (string part in parts)
                {
                    if (CSUtils.IsDebug() == true)
                        Debug.Log("part : " + part);
                    strDesc += part + " ";
                    i++;
                    // Stops after the last part, so the text after the last "{N}" is kept.
                    // Example: "A{N}B{N}C" splits into three parts and yields "A B C ". With no
                    // separator there is one part, and the loop still appends it before breaking
                    // because the check runs after the append.
                    if (i >= parts.Count)
                        break;
                }
            }

            return strDesc;
        }

        string Onxxx_5375_LBL_StoreSale(BitControl c, long KeyVar, long keyValue,   out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            long nSaleReset = 0;
            LanvoTra.PlayerData.GlobalInfo.Instance.GetData(20434, out nSaleReset);
            // A positive sale value shows the label with a matching image, and zero or negative
            // hides it.
            if (nSaleReset > 0)
            {
                c.Visible = true;
                string strPath = "Img/" + "CompulsoryImg/UI/Heart_Null";
                // 30, 20 and 10 each have their own image; any other positive value, such as 15,
                // uses the generic sale image, so the initial empty-heart path is always replaced.
                if (nSaleReset == 30)
                {
                    strPath = "Img/" + "CompulsoryImg/UI/30off";
                }
                else if (nSaleReset == 20)
                {
                    strPath = "Img/" + "CompulsoryImg/UI/20off";
                }
                else if (nSaleReset == 10)
                {
                    strPath = "Img/" + "CompulsoryImg/UI/10off";
                }
                else
                {
                    strPath = "Img/" + "CompulsoryImg/UI/onsale";
                }

                ((BitLabel)c).Style.normal.background = ImgFactory.LoadImage(strPath);
                return string.Empty;
            }

            c.Visible = false;
            return string.Empty;
        }

        /// <summary>
        /// StringSplitOptions.None keeps empty entries: "A{N}{N}B" gives "A", "" and "B", so the
        /// joined description has two spaces in the middle.
        /// </summary>
        private List<string> RemoveSubstringAndReturnList(string original, string separator)
        {
            // string[] 를 List<string>로 변환해 사용합니다.
            return new List<string>(original.Split(new string[] {separator}, StringSplitOptions.None));
        }

        string Onxxx_5521_BTN_TAKEALL(BitControl c, long KeyVar, long KeyValue,   out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;
            // TAKEALL_STR_ID selects the string-table entry for this button.
            return LanvoTra.StringManager.Instance.GetString_KR(TAKEALL_STR_ID);
        }

        /// <summary>
        /// A debug string is added on every call, but the window is added only when no window
        /// exists at the converted path.
        /// </summary>
        public void Open_165_WIN_VersionUpdateNotice()
        {
            GlobalConfig.Instance.AddDebugString("Open_165_WIN_VersionUpdateNotice:");
            string path = UIPathInfo.Instance.GetConvertPathByPlatfrom(@"StartView/Prefabs/165_WIN_VersionUpdateNotice");
            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                AddGUIObjectWithFullPath(path);

                // The downloaded bundle version is reset to 0 only when the window is newly added,
                // not when it is already open.
                PlayerPrefsInfo.Instance.SetDownloadedBundleVersion(0);
            }
        }

        /// <summary>
        /// Same find-or-add steps as the version notice, without the debug string or the bundle
        /// version reset.
        /// </summary>
        public void Open_163_WIN_DataDownloadNotice()
        {
            string path = UIPathInfo.Instance.GetConvertPathByPlatfrom(@"StartView/Prefabs/163_WIN_DataDownloadNotice");
            BitWindow window = FindGUIWindow(path);
            if (window == null)
            {
                AddGUIObjectWithFullPath(path);
            }
        }
    }
}
