/*
 * Fills the text, image paths and styles of UI controls in trade, tooltip, commander, guild,
 * halidom, mercenary and buff panels. Each handler takes a control, a KeyVar and a KeyValue and
 * sets resultType to tell its caller whether the returned string is display text (StringName) or
 * an image path (ImageName). KeyValue is resolved through TradeManager, GuildManager, the player's
 * nation or directly as a table row, and the result is looked up in CSVDataParser tables. Many
 * handlers also change the control's text color, normal background, visibility or enabled state.
 * When a lookup fails, most handlers return an empty string or null, and some show a zero value.
 */
using System;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;
using System.Xml.Serialization;
using LitJson;


namespace MelbeTra
{
    public partial class GUIManager
    {
        #region 근위병의 훈장

        // 근위병의 훈장 - 특성효과
        private string Onxxx_5371_LBL_AbilityDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // The text comes from GetStringOfitemAbility with the EID_ALL selector. The control is
            // passed along with the item key so that helper can use it while building the
            // description.
            resultType = ScriptNameType.StringName;

            return CSItemBasicInfo.Instance.GetStringOfitemAbility(c, KeyValue, CSItemBasicInfo.ItemDescType.EID_ALL);
        }

        // 근위병의 훈장 - 강화효과
        private string Onxxx_5366_LBL_Str_ItemOptionName1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // This is the same lookup as the handler above, but with EID_PLUSFIRST. The Name2
            // handler below uses EID_PLUSSECOND, so the two labels differ only in the selector
            // passed.
            return CSItemBasicInfo.Instance.GetStringOfitemAbility(c, KeyValue, CSItemBasicInfo.ItemDescType.EID_PLUSFIRST);
        }

        // 근위병의 훈장 - 강화효과
        private string Onxxx_5366_LBL_Str_ItemOptionName2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            return CSItemBasicInfo.Instance.GetStringOfitemAbility(c, KeyValue, CSItemBasicInfo.ItemDescType.EID_PLUSSECOND);
        }

        #endregion

        #region 아이템 상점

        // 아이템
        private string Onxxx_5344_PIC_Item(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            // ImageName tells the caller to treat the returned string as an image path rather than
            // as text to display.
            resultType = ScriptNameType.ImageName;

            // The path starts empty, so a key that matches no trade item gives an empty path
            // instead of null.
            string itemPath = string.Empty;
            // KeyValue is a trade-item key, not a table row. The item's table ID is read from the
            // found component and then used as the row for the Item table's ITEM_ICON column.
            ItemComponent item = TradeManager.Instance.FindTradeItem(KeyValue);
            if (item != null)
            {
                long itemID = 0L;
                item.GetData(ItemVarType.I_ITEM_ID, out itemID);
                itemPath = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
            }

            return itemPath;
        }

        // 아이템 배경
        private string Onxxx_5344_BOX_ItemGrade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            // This follows the icon handler's steps, but the path comes from ItemSymbolicManager's
            // grade background for the same item ID.
            string itemPath = string.Empty;
            ItemComponent item = TradeManager.Instance.FindTradeItem(KeyValue);
            if (item != null)
            {
                long itemID = 0L;
                item.GetData(ItemVarType.I_ITEM_ID, out itemID);
                itemPath = ItemSymbolicManager.Instance.GetItemGradeBgPath(itemID);
            }

            return itemPath;
        }

        // 등급
        private string Onxxx_5344_LBL_Grade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The label is produced only when the item exists and its ITEM_STRTYPE text is
            // non-empty. In every other case null is returned and the text color is not touched.
            ItemComponent item = TradeManager.Instance.FindTradeItem(KeyValue);
            if (item != null)
            {
                // GetVarValue reads the same I_ITEM_ID that the neighbouring handlers get through
                // GetData.
                long itemID = item.GetVarValue(ItemVarType.I_ITEM_ID);

                string tempGradeStr = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", itemID);
                if (!string.IsNullOrEmpty(tempGradeStr))
                {
                    // This builds the text as type followed by the bracketed grade. For example,
                    // type text "Sword" and grade text "Rare" give "Sword[Rare]", with no space
                    // between them.
                    tempGradeStr = tempGradeStr + "[" + CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRGRADE", itemID) + "]";
                    c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(itemID);
                    return tempGradeStr;
                }
            }

            return null;
        }

        // 아이템 이름
        private string Onxxx_5344_LBL_ItemName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The name starts empty, so a missing trade item gives an empty string and leaves the
            // color unchanged.
            string itemName = string.Empty;
            ItemComponent item = TradeManager.Instance.FindTradeItem(KeyValue);
            if (item != null)
            {
                long itemID = 0L;
                item.GetData(ItemVarType.I_ITEM_ID, out itemID);
                long enchantCount = 0L;
                item.GetData(ItemVarType.I_ENCHANT_COUNT, out enchantCount);

                itemName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemID);
                // The enchant suffix is appended only for a count above zero. For example, name
                // "Shield" with count 3 becomes "Shield +3", while a count of 0 leaves just
                // "Shield".
                if (enchantCount > 0)
                {
                    itemName = itemName + " +" + enchantCount.ToString();
                }
                // The color is taken from the item ID whenever the item exists, whether or not a
                // suffix was added.
                c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(itemID);
            }

            return itemName;
        }

        // 요구 레벨
        private string Onxxx_5344_LBL_ReqLevel(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            ItemComponent item = TradeManager.Instance.FindTradeItem(KeyValue);
            if (item != null)
            {
                long itemID = item.GetVarValue(ItemVarType.I_ITEM_ID);
                // A requirement of 0 or less returns null, so no requirement text is produced. For
                // level 25, the result is string 3900119 followed by ":  25", with two spaces
                // after the colon.
                long reqLevel = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemID);
                if (reqLevel > 0)
                {
                    return StringManager.Instance.GetString_KR(3900119) + ":  " + reqLevel.ToString();
                }
            }

            return null;
        }

        // 강화 단계
        private string Onxxx_5344_LBL_EnchantCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // This handler returns an empty string rather than null when nothing applies: when the
            // item is missing, or when its type is not one for which IsView_MaxEnchant holds.
            ItemComponent item = TradeManager.Instance.FindTradeItem(KeyValue);
            if (item != null)
            {
                long itemID = item.GetVarValue(ItemVarType.I_ITEM_ID);
                ItemType type = CSItemBasicInfo.GetItemType(itemID);
                if (CSItemBasicInfo.Instance.IsView_MaxEnchant(type))
                {
                    // The maximum enchant level comes from the item component itself, not from its
                    // ID. A positive value such as 7 gives string 3900322 plus ": 7" in dark
                    // orange. A value of 0 or less gives string 3900470 in dark pink.
                    long enchantLevel = CSItemBasicInfo.Instance.GetMaxEnchantLevelOfItem(item);
                    if (enchantLevel > 0)
                    {
                        c.Style.normal.textColor = CSColors.DarkOrangeColor;
                        return StringManager.Instance.GetString_KR(3900322) + ": " + enchantLevel;
                    }
                    else
                    {
                        c.Style.normal.textColor = CSColors.DarkPinkColor;
                        return StringManager.Instance.GetString_KR(3900470);
                    }
                }
            }

            return string.Empty;
        }

        // 사용 중 문구
        private string Onxxx_5344_LBL_UseStateConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string usingState = string.Empty;
            // Here KeyValue is treated as an item key for Find_CmdIDbyItemEID_Me. Only a positive
            // commander ID leads to that commander's CMD_STRING text and color. Otherwise the
            // label stays empty.
            long curID = CSPlayer.Instance.Find_CmdIDbyItemEID_Me(KeyValue);
            if (curID > 0)
            {
                usingState = CSVDataParser.Instance.GetKoreanName("Commander", "CMD_STRING", curID);
                c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByID(curID);
            }

            return usingState;
        }

        // 아이템 효과
        private string Onxxx_5344_LBL_AbilityDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // This uses the same ability-description helper as the medal labels, with the
            // TRADE_ALL selector.
            return CSItemBasicInfo.Instance.GetStringOfitemAbility(c, KeyValue, CSItemBasicInfo.ItemDescType.TRADE_ALL);
        }

        // 아이템 개수
        private string Onxxx_5344_LBL_ItemCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            ItemComponent item = TradeManager.Instance.FindTradeItem(KeyValue);
            if (item != null)
            {
                long itemID = 0L;
                item.GetData(ItemVarType.I_ITEM_ID, out itemID);

                // Items for which IsOverlapItemCounts holds show their I_TOTAL_ITEM_COUNT,
                // formatted by GetString_Currency.
                if (CSItemBasicInfo.Instance.IsOverlapItemCounts(itemID))
                {
                    long totalCount = 0L;
                    item.GetData(ItemVarType.I_TOTAL_ITEM_COUNT, out totalCount);
                    return CSUtils.Instance.GetString_Currency(totalCount);
                }
                else
                {
                    // For other items, no count text is returned. Instead, the control's normal
                    // background is set to an image loaded directly from this path, and the method
                    // falls through to return null.
                    string strImg = "Img/CompulsoryImg/UI/Heart_Null";
                    c.Style.normal.background = ImgFactory.LoadImage(strImg);
                }
            }

            return null;
        }

        // 사용처
        private string Onxxx_5344_LBL_ItemMosType(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            ItemComponent item = TradeManager.Instance.FindTradeItem(KeyValue);
            if (item != null)
            {
                long itemID = 0L;
                item.GetData(ItemVarType.I_ITEM_ID, out itemID);
                // The use-type text is produced only when ITEM_SKILLBOOK is exactly 1. Any other
                // value, and a missing item, returns null.
                long isSkillBook = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", itemID);
                if (isSkillBook == 1L)// 스킬북
                {
                    // ITEM_USE_CMD_TYPE is converted to text by GetStrSkillbookMosType, and that
                    // text is returned unchanged.
                    long mosType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_USE_CMD_TYPE", itemID);
                    return ItemSymbolicManager.Instance.GetStrSkillbookMosType(mosType);
                }
            }

            return null;
        }
        #endregion

        #region 시작시 보유하는 Halidom UI
        // 등급
        private string Onxxx_5333_LBL_Grade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // In this region KeyValue is a Halidom table row, not a trade key. The same
            // HALIDOM_GRADE value picks both the text color and the grade name. A grade name G is
            // returned as "[G]".
            long index = CSVDataParser.Instance.GetCSVIntData("Halidom", "HALIDOM_GRADE", KeyValue);
            c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor(index);

            return "[" + ItemSymbolicManager.Instance.GetStrGradeName(index) + "]";
        }

        // 대상 티어에 갯수
        private string Onxxx_5333_LBL_HaliCountConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string tierValue = string.Empty;

            long value = 0L;
            // The count is read from player 0's nation. Both branches format value, so a halidom
            // the nation does not hold shows "0", because value keeps its initial 0.
            Halidom var = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetHalidom(KeyValue);
            if (var != null)
            {
                var.GetData(HalidomVarType.I_COUNT, out value);
                tierValue = value.ToString();
            }
            else
            {
                tierValue = value.ToString();
            }

            return tierValue;
        }

        // Halidom 이미지
        private string Onxxx_5333_PIC_Item(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            // The icon path is returned straight from the HALIDOM_ICON column for the given row,
            // with no existence check.
            return CSVDataParser.Instance.GetCSVData("Halidom", "HALIDOM_ICON", KeyValue);
        }

        // Halidom 명칭
        private string Onxxx_5333_LBL_HalidomName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The color is picked from the same grade value as the grade label, so the name and
            // the grade show in matching colors.
            long index = CSVDataParser.Instance.GetCSVIntData("Halidom", "HALIDOM_GRADE", KeyValue);
            c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor(index);

            return CSVDataParser.Instance.GetKoreanName("Halidom", "HALIDOM_NAME", KeyValue);
        }
        #endregion

        #region 지휘관 UI
        // 버프 세트 목록
        private string Onxxx_5364_LST_CmdBufList0(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // KeyValue is a CommanderSetInfo row. A key of 0 or less skips the lookup and yields
            // an empty name.
            string bufName = string.Empty;
            if (KeyValue > 0L)
            {
                bufName = CSVDataParser.Instance.GetKoreanName("CommanderSetInfo", "CSI_NAME", KeyValue);
            }

            return bufName;
        }

        // 전용 특수명령-1명칭
        private string Onxxx_5364_LBL_TroopsSkillName_1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string mosSkillName = string.Empty;
            if (KeyValue > 0L)
            {
                // The name comes from a chain of lookups. The commander row's CMD_CUR_TMOS gives a
                // Mos row, that row's MOS_TASK_BS gives an active-skill ID, and that ID gives the
                // ASK_NAME text.
                long cmdMos = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", KeyValue);
                long baseMosSkillID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_BS", cmdMos);
                mosSkillName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", baseMosSkillID);
            }

            return mosSkillName;
        }

        // 전용 특수명령-2명칭
        private string Onxxx_5364_LBL_TroopsSkillName_2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string mosSkillName = string.Empty;
            if (KeyValue > 0L)
            {
                long cmdMos = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", KeyValue);
                // Label _2 reads MOS_TASK_1 and label _3 reads MOS_TASK_2, so each label number is
                // one above the Mos task column it uses. The base skill is shown by label _1.
                long mosSkill1ID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_1", cmdMos);
                mosSkillName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", mosSkill1ID);
            }

            return mosSkillName;
        }

        // 전용 특수명령-3명칭
        private string Onxxx_5364_LBL_TroopsSkillName_3(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string mosSkillName = string.Empty;
            if (KeyValue > 0L)
            {
                long cmdMos = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", KeyValue);
                long mosSkill2ID = CSVDataParser.Instance.GetCSVIntData("Mos", "MOS_TASK_2", cmdMos);
                mosSkillName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", mosSkill2ID);
            }

            return mosSkillName;
        }
        #endregion

        #region 지휘관 강화

        /// <summary>
        /// This works like the other CSI_NAME buff-list handlers. It sets resultType after the
        /// lookup, which is allowed because an out parameter only has to be assigned before the
        /// method returns. The last parameter is not read.
        /// </summary>
        private string Onxxx_5374_LST_CmdBufList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
        {
            string bufName = string.Empty;
            if (keyValue > 0)
                bufName = CSVDataParser.Instance.GetKoreanName("CommanderSetInfo", "CSI_NAME", keyValue);

            resultType = ScriptNameType.StringName;
            return bufName;
        }

        #endregion

        #region 지휘관 훈련장

        // 국가 문장
        private string Onxxx_5345_PIC_CountryFlag(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            // KeyValue is a trade commander key. GetTradeCmdOriginalID maps it to the original
            // commander ID, which the flag helper and the Commander2 rows expect.
            long cmdOriginID = TradeManager.Instance.GetTradeCmdOriginalID(KeyValue);

            return GetCountryFlagPathFromOriginCmdID(cmdOriginID);
        }

        // 국가 명칭
        private string Onxxx_5345_LBL_CountryFlag(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            long cmdOriginID = TradeManager.Instance.GetTradeCmdOriginalID(KeyValue);

            // The country name is derived from the same origin commander ID as the flag image, so
            // the two stay consistent for one key.
            return GetCountryNameFromOriginCmdID(cmdOriginID);
        }

        // 등급명
        private string Onxxx_5345_LBL_DetailInGrade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The origin ID is resolved before the style check, because the returned CMD_GRADE
            // text needs it even when the control has no style.
            long cmdOriginID = TradeManager.Instance.GetTradeCmdOriginalID(KeyValue);
            if (c.Style != null)
            {
                // When FindTradeCmd finds no commander for KeyValue, the grade stays at 0.
                Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
                long cmdGrade = 0L;
                if (cmd != null) cmd.GetData(CmdlVarType.IL_GRADE, out cmdGrade);

                // The normal background is copied from another style state according to grade:
                // grade 1 uses active, grade 2 uses focused, and every other value, including 0,
                // uses hover.
                if (cmdGrade == 1)
                    c.Style.normal.background = c.Style.active.background;
                else if (cmdGrade == 2)
                    c.Style.normal.background = c.Style.focused.background;
                else //default(longindex 3, 4는 이 값이 없기 때문에 hover값을 통해 강제로 배경을 칠한다.
                    c.Style.normal.background = c.Style.hover.background;

                // The text color is taken from the origin ID, not from the grade read above.
                c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByOriginID(cmdOriginID);
            }

            return CSVDataParser.Instance.GetCSVData("Commander2", "CMD_GRADE", cmdOriginID);
        }

        // 지휘관 명칭
        private string Onxxx_5345_LBL_DetailCmdName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The origin ID is resolved outside the style check, because the returned name needs
            // it even when the control has no style.
            long cmdOriginID = TradeManager.Instance.GetTradeCmdOriginalID(KeyValue);
            if (c.Style != null)
            {
                Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
                long cmdGrade = 0L;
                if (cmd != null) cmd.GetData(CmdlVarType.IL_GRADE, out cmdGrade);

                // Grades 1 and 2 map to the two item grade colors marked below. Any other grade,
                // including the 0 left when no commander is found, uses orange.
                if (cmdGrade == 1)
                {
                    c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor(60); //uniqueItemType
                }
                else if (cmdGrade == 2)
                {
                    c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor(70); //legendItemType
                }
                else
                    c.Style.normal.textColor = CSColors.OrangeColor;
            }

            return GetCommanderName(cmdOriginID);
        }

        // 버프 목록
        private string Onxxx_5345_LST_CmdBufList0(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // This is the same CommanderSetInfo name lookup as the other buff lists. Keys of 0 or
            // less give an empty string.
            string bufName = string.Empty;
            if (KeyValue > 0L)
            {
                bufName = CSVDataParser.Instance.GetKoreanName("CommanderSetInfo", "CSI_NAME", KeyValue);
            }

            return bufName;
        }

        // 지휘관 초상화
        private string Onxxx_5345_PIC_DetailGeneral(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            // The portrait is taken from the CMD_PORTRAIT_FR column of the origin commander row,
            // so it is not read from the commander instance.
            long cmdOriginID = TradeManager.Instance.GetTradeCmdOriginalID(KeyValue);

            return CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", cmdOriginID);
        }

        // 병과 이미지
        private string Onxxx_5345_PIC_DetailInfantry(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            // This path and the other commander stat labels below keep the value at 0 when a
            // trade ID doesn't resolve to a commander.
            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long cmdMos = 0L;
            // Unlike the 5364 troop-skill labels, this reads the Mos ID from the live commander
            // instance rather than from the Commander2 table.
            if (cmd != null) cmd.GetData(CmdlVarType.IL_CUR_TMOS_ID, out cmdMos);

            return CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", cmdMos);
        }

        // 공격력
        private string Onxxx_5345_LBL_StrValue(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // The STR, INT and WIL labels share one pattern. Each reads the current stat from the
            // commander and formats it as a plain number, so a missing commander shows "0".
            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long curValuE = 0L;
            if (cmd != null) cmd.GetData(CmdlVarType.IL_CUR_STR, out curValuE);

            return curValuE.ToString();
        }

        // 지력
        private string Onxxx_5345_LBL_IntValue(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long curValuE = 0L;
            if (cmd != null) cmd.GetData(CmdlVarType.IL_CUR_INT, out curValuE);

            return curValuE.ToString();
        }

        // 의지력
        private string Onxxx_5345_LBL_WilValue(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long curValuE = 0L;
            if (cmd != null) cmd.GetData(CmdlVarType.IL_CUR_WIL, out curValuE);

            return curValuE.ToString();
        }

        // 지휘관 레벨
        private string Onxxx_5345_LBL_CmdLevel(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long cmdLevel = 0L;
            if (cmd != null) cmd.GetData(CmdlVarType.IL_CMD_LEVEL, out cmdLevel);

            // Level 12 gives "Lv. 12", and a missing commander shows "Lv. 0".
            return "Lv. " + cmdLevel.ToString();
        }

        // 숙련도
        private string Onxxx_5345_BOX_DetailMastery(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            // Unlike the stat labels, the mastery icon returns null when no commander is found,
            // instead of looking up a zero value.
            if (cmd != null)
            {
                return Get_CMDMSTR_ICON(cmd);
            }

            return null;
        }

        // 재능
        private string Onxxx_5345_BOX_DetailRevive(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            if (cmd != null)
            {
                long reviveValue = 0L;
                // The IL_REVIVE value is passed unchanged to GetReviveIcon, which chooses the icon
                // path.
                cmd.GetData(CmdlVarType.IL_REVIVE, out reviveValue);
                return GetReviveIcon(reviveValue);
            }

            return null;
        }

        // 특수 능력 강화 가능
        private string Onxxx_5345_BOX_DetailResol(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // This handler returns no text. Its only effect is visibility: the control is shown
            // when IsContains_GaResoutionMaterial holds for the commander's origin ID, and hidden
            // when it does not or when no commander is found.
            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            if (cmd != null)
            {
                c.Visible = CSVDataParser.Instance.IsContains_GaResoutionMaterial(cmd.GetOriginCMDID());
            }
            else
                c.Visible = false;

            return null;
        }

        // 숙련도 특수명령-상시 발동 스킬명
        private string Onxxx_5345_LBL_DurationSkillName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long skillID = 0L;
            // IL_MS_TASK_1 is looked up in the Skill_Passive table. The other skill-name labels
            // below use Skill_Active.
            if (cmd != null) cmd.GetData(CmdlVarType.IL_MS_TASK_1, out skillID);

            return CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", skillID);
        }

        // 지휘관 전용 특수명령-1 스킬명
        private string Onxxx_5345_LBL_OwnSkillName_1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long skillID = 0L;
            // The two own-skill labels read IL_STASK_BS and IL_CMD_SKILL_2 from the commander
            // instance.
            if (cmd != null) cmd.GetData(CmdlVarType.IL_STASK_BS, out skillID);

            return CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillID);
        }

        // 지휘관 전용 특수명령-2 스킬명
        private string Onxxx_5345_LBL_OwnSkillName_2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long skillID = 0L;
            if (cmd != null) cmd.GetData(CmdlVarType.IL_CMD_SKILL_2, out skillID);

            return CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillID);
        }

        // 지휘관 병종 특수명령-1 스킬명
        private string Onxxx_5345_LBL_TroopsSkillName_1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long skillID = 0L;
            // The three troop-skill labels read IL_CUR_TSK_1 to IL_CUR_TSK_3 from the live
            // commander. The 5364 labels instead derive their skills from the commander's Mos row
            // in the tables.
            if (cmd != null) cmd.GetData(CmdlVarType.IL_CUR_TSK_1, out skillID);

            return CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillID);
        }

        // 지휘관 병종 특수명령-2 스킬명
        private string Onxxx_5345_LBL_TroopsSkillName_2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long skillID = 0L;
            if (cmd != null) cmd.GetData(CmdlVarType.IL_CUR_TSK_2, out skillID);

            return CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillID);
        }

        // 지휘관 병종 특수명령-3 스킬명
        private string Onxxx_5345_LBL_TroopsSkillName_3(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            long skillID = 0L;
            if (cmd != null) cmd.GetData(CmdlVarType.IL_CUR_TSK_3, out skillID);

            return CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", skillID);
        }

        // 비전 스킬북
        private string Onxxx_5345_LBL_SkillBookName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            Commander cmd = TradeManager.Instance.FindTradeCmd(KeyValue);
            if (cmd != null)
            {
                long stbFinishTime = 0L;
                cmd.GetData(CmdlVarType.IL_STB_PASSIVE_TIME, out stbFinishTime);

                // The stored long is converted to a DateTime and compared with the player's
                // current sync time. The skill name is shown only while the end time is strictly
                // later. For example, an end of 10:30 against a sync of 10:00 gives +30 minutes,
                // so the name is shown. An end equal to the sync time gives zero, which falls
                // through.
                DateTime endTime = CSUtils.GetConvertedDateTimeFromLong(stbFinishTime);
                if ((endTime - CSPlayer.Instance.GetCurSyncTime()).CompareTo(System.TimeSpan.Zero) > 0)
                {
                    long stbPskSkillID = 0L;
                    cmd.GetData(CmdlVarType.IL_STB_PASSIVE, out stbPskSkillID);
                    return CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", stbPskSkillID);
                }
            }
            // This fallback string covers both an expired or unset passive and a key that matches
            // no trade commander.
            return StringManager.Instance.GetString_KR(3900065);
        }
        #endregion

        #region 그룹 UI
        // 직위 명
        private string Onxxx_5346_LBL_LocalConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string localName = string.Empty;
            // KeyValue is mapped to a duty ID through GuildManager. Only a positive ID is looked
            // up in the GuildMGrade name column, and anything else leaves the text empty.
            long dutyID = GuildManager.Instance.GetDutyID(KeyValue);
            if (dutyID > 0)
                localName = CSVDataParser.Instance.GetKoreanName("GuildMGrade", "GLDMG_NAME", dutyID);

            return localName;
        }

        // 직위 설명
        private string Onxxx_5346_LBL_LocalAddress(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            // This handler does not read KeyValue, so every key yields the same empty string.
            string localDescription = string.Empty;

            return localDescription;
        }
        #endregion

        #region 그룹 PVP 검색 / 방입장

        // 국가 문장
        private string Onxxx_5378_PIC_CityFlag(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            // The flag starts as null rather than an empty string, so a key that matches no guild
            // returns null.
            string flag = null;
            Guild tempGuild = GuildManager.Instance.FindGuild(KeyValue);
            if (tempGuild != null)
            {
                long cmdOriginID;
                // The guild leader's commander ID goes through GetCountryIDtoCountryFlagID, and
                // the resulting index selects the Country row whose COUNTRY_FLAG_PATH is returned.
                tempGuild.GetData(GuildVarType.L_LEADER_CMD_FOR_ID, out cmdOriginID);

                long flagIndex = GetCountryIDtoCountryFlagID(cmdOriginID);
                flag = CSVDataParser.Instance.GetCSVData("Country", "COUNTRY_FLAG_PATH", flagIndex);
            }

            return flag;
        }

        // 맹주
        private string Onxxx_5378_LBL_LeaderConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string tt = string.Empty;
            Guild tempGuild = GuildManager.Instance.FindGuild(KeyValue);
            if (tempGuild != null)
            {
                long masterID;
                tempGuild.GetData(GuildVarType.L_LEADER_CHARACTER_ID, out masterID);

                // The leader's player name is prefixed with ": ", giving text such as ": Name". A
                // missing guild leaves the label empty, with no prefix.
                tt = ": " + CSUsersInfo.Instance.GetPlayerName(masterID);
            }

            return tt;
        }

        // 그룹원 수
        private string Onxxx_5378_LBL_MemCountConts(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string memberCountStr = string.Empty;
            Guild tempGuild = GuildManager.Instance.FindGuild(KeyValue);
            if (tempGuild != null)
            {
                // The member count is read from the guild object and shown as ": 12" for twelve
                // members. A missing guild yields an empty string.
                long count = tempGuild.GuildMemberCount;
                memberCountStr = ": " + count.ToString();
            }

            return memberCountStr;
        }
        #endregion

        #region 용병 모집

        // 용병 등급
        private string Onxxx_5376_LBL_Grade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            long gradeValue = 0L;
            // GetDropItemID returns the grade text and, through its out parameter, the grade
            // value. That value sets the color and the text is wrapped in brackets, so a grade
            // text G becomes "[G]".
            string gradeStr = ItemSymbolicManager.Instance.GetDropItemID(KeyValue, out gradeValue);
            c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor(gradeValue);

            return "[" + gradeStr + "]";
        }

        // 설명
        private string Onxxx_5376_LBL_Explanation(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string abilityTier = ItemSymbolicManager.Instance.GetDropItemStrDesc(KeyValue);
            // The parts are joined as string 3900351, a space, the tier text, and then string
            // 3900352 with no separating space.
            string str = StringManager.Instance.GetString_KR(3900351) + " " + abilityTier + StringManager.Instance.GetString_KR(3900352);

            return str;
        }
        #endregion

        #region 갑작스러운 임무
        // 귀환 타입
        private string Onxxx_5377_LBL_MissionReturnType(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string value = string.Empty;
            // Only positive keys are converted by GetStrReturnType. Zero or negative keys give an
            // empty string.
            if (KeyValue > 0L)
            {
                value = GetStrReturnType(KeyValue);
            }

            return value;
        }
        #endregion

        #region 장착 버프 목록

        // 버프 명칭
        private string Onxxx_5372_LBL_BufName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string bufName = string.Empty;
            // KeyValue is a CommanderSetInfo row. The name and the description labels read
            // CSI_NAME and CSI_DESC from the same row, and both skip keys of 0 or less.
            if (KeyValue > 0L)
            {
                bufName = CSVDataParser.Instance.GetKoreanName("CommanderSetInfo", "CSI_NAME", KeyValue);
            }

            return bufName;
        }

        // 버프 설명
        private string Onxxx_5372_LBL_BufDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string bufStr = string.Empty;
            if (KeyValue > 0L)
            {
                // The description uses the same positive-key guard as the name label above.
                bufStr = CSVDataParser.Instance.GetKoreanName("CommanderSetInfo", "CSI_DESC", KeyValue);
            }

            return bufStr;
        }
        // 장착 버프 여부 이미지
        private string Onxxx_5372_PIC_UseingBuf(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            string useStateImg = null;
            if (KeyValue > 0L)
            {
                // The state is checked against the commander currently selected in the commander
                // list, at the position given by KeyVar.
                long cmdFDID = GetSelectedCommanderInCommanderListT();

                //상황상 기부제에는 효과가 적용안되지만 장착은 되게 한다.
                bool IsEnableSetBuf = CSCMDSetBufInfo.Instance.IsBuffCmdInDisposition(KeyValue, KeyVar);
                // Both conditions must hold for an equipped state. IsBuffCmdInDisposition is
                // always evaluated, even when IsCMDInPos fails. Any other case falls to the
                // unavailable image, and a key of 0 or less returns null.
                if (CSPlayer.Instance.IsCMDInPos(cmdFDID, KeyVar) && IsEnableSetBuf)
                {
                    //장착 중
                    long bufCmdAE = CSVDataParser.Instance.GetCSVIntData("CommanderSetInfo", "CSI_CAE", KeyValue);
                    // The buff's CSI_CAE row in AE_Commander gives CAE_BUFF_TYPE. A positive type
                    // selects one of the two equipped images and 0 or less selects the other.
                    long bufEffect = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_BUFF_TYPE", bufCmdAE);
                    if (bufEffect > 0L)
                        useStateImg = "CompulsoryImg/UI/Heart_Broken";
                    else
                        useStateImg = "CompulsoryImg/UI/Heart_Good";
                }
                else
                {
                    //보유중이나 장착 불가능
                    useStateImg = "CompulsoryImg/UI/Heart_Null";
                }

            }

            return useStateImg;
        }

        // 버프상태 보유여부
        private string Onxxx_5372_LBL_BuffState(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string haveBuffState = null;
            if (KeyValue > 0L)
            {
                long cmdFDID = GetSelectedCommanderInCommanderListT();

                //보유중인 버프상태 체크
                bool IsEnableSetBuf = CSCMDSetBufInfo.Instance.IsBuffCmdInDisposition(KeyValue, KeyVar);
                // This uses the same two conditions as the usage image above, so the bracketed
                // string 3900368 appears exactly when that image shows one of its equipped states.
                // Otherwise the text is null.
                if (CSPlayer.Instance.IsCMDInPos(cmdFDID, KeyVar) && IsEnableSetBuf)
                {
                    haveBuffState = "(" + StringManager.Instance.GetString_KR(3900368) + ")";
                }
            }

            return haveBuffState;
        }

        // 지휘관
        private string Onxxx_5372_PIC_Cmd(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.ImageName;

            string outPut = null;
            if (KeyValue > 0)
            {
                // This asks whether the commander form ID is in the player 0 nation's commander
                // list. An unowned commander still shows its portrait, but the control is disabled
                // and its normal background is copied from the active state.
                bool bOwned = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().IsOrigindCmdFormIDInMyCmdList(KeyValue);
                if (bOwned == false)
                {
                    outPut = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", KeyValue);
                    c.Style.normal.background = c.Style.active.background;
                    c.Enabled = false;
                }
                else
                {
                    if (KeyVar > 0L)
                    {
                        //기부 중이라면 기부 중인 상태의 base 이미지 출력
                        BitTextureTable bitT = c.Parent.Parent as BitTextureTable;

                        // The row and column are parsed from the parent control's name, so the
                        // cell's name has to encode its position for the sort-data lookup.
                        int iRow = BitTextureTable.GetRowFromName(c.Parent.name);
                        int iCol = BitTextureTable.GetColumnFromName(c.Parent.name);

                        SortingData tableData;
                        if (bitT.GetSortData(iRow, iCol, out tableData))
                        {
                            Commander cmd = CSPlayer.Instance.GetCommander(tableData.par3);
                            if (cmd != null)
                            {
                                // If the table's commander has this form ID, the portrait comes
                                // from its origin ID. Otherwise it comes from KeyValue. When no
                                // sort data or commander is found, the output stays null, but the
                                // control is still enabled below.
                                if (KeyValue == cmd.GetCmdFormID()) //기부 중인 id와 같다면
                                    outPut = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", cmd.GetOriginCMDID());
                                else
                                    outPut = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", KeyValue);
                            }
                        }
                    }
                    else
                        outPut = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", KeyValue);

                    // Owned commanders use the hover background and are enabled, whichever
                    // portrait branch ran.
                    c.Style.normal.background = c.Style.hover.background;
                    c.Enabled = true;
                }
            }
            else
            {
                // A key of 0 or less returns null, and the control is left disabled with the
                // active background.
                c.Style.normal.background = c.Style.active.background;
                c.Enabled = false;
            }

            return outPut;
        }

        // 지휘관 명칭
        private string Onxxx_5372_LBL_CmdName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string commanderName = string.Empty;
            if (KeyValue > 0L)
            {
                // The name is shown for any positive key. Ownership only switches the color
                // between bright brown for owned and gray for not owned.
                bool bOwned = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().IsOrigindCmdFormIDInMyCmdList(KeyValue);
                commanderName = GetCommanderName(KeyValue);
                if (bOwned)
                {
                    c.Style.normal.textColor = CSColors.BrightBrownColor;
                }
                else
                    c.Style.normal.textColor = CSColors.GrayColor;
            }

            return commanderName;
        }

        // 동맹국을 통한 보유 지휘관 여부
        private string Onxxx_5372_LBL_RetentionState(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int par1)
        {
            resultType = ScriptNameType.StringName;

            string retentionState = string.Empty;
            if (KeyValue > 0L)
            {
                // String 3900367 is shown only for a commander missing from the nation's list.
                // Owned commanders and keys of 0 or less give an empty string.
                bool bOwned = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().IsOrigindCmdFormIDInMyCmdList(KeyValue);

                if (!bOwned)
                {
                    retentionState = StringManager.Instance.GetString_KR(3900367);
                }
            }

            return retentionState;
        }
        #endregion
    }
}
