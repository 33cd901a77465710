/*
 * Works out the text or image path shown by GUI controls bound to item, commander and player keys,
 * and reports which kind it produced through resultType. Each handler takes the control, a key
 * variable, a key value and a row index. Handlers keyed by an entity or commander ID first look up
 * the live object on CSPlayer and read its variables. Handlers keyed by a template or origin ID
 * read CSV tables directly, with no ownership lookup. Many handlers also change the control's text
 * color, background or visibility as a side effect. Get_CMDMSTR_ICON, GetReviveIcon and
 * GetCommanderName hold logic that several handlers share.
 */
using System;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Ignores keyValue and shows the guild flag of the dungeon's right-side team. It does this
        /// by passing that team's guild ID, as the key value, to the guild-ID flag handler of this
        /// class.
        /// </summary>
        private string Onxxx_NoData_ImgDunRightGuildFlagImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            long dunGuildID = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTeamGuildID(LanvoTra.DungeonTeamType.RIGHT);
            // A guild ID of zero or below counts as no guild, and the method returns a null image.
            // ImageName still has to be set on that path because an out parameter must be assigned
            // before every return.
            if (dunGuildID > 0)
            {
                return Onxxx_GuildID_BOX_GuildFlagImg(c, keyVar, dunGuildID, out resultType, row);
            }

            resultType = ScriptNameType.ImageName;
            return null;
        }

        /// <summary>
        /// keyValue is the entity ID of an item the local player holds. The name comes from the
        /// Item table keyed by that item's template ID, not by the entity ID.
        /// </summary>
        private string Onxxx_ItemEID_LBL_ItemName(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            var item = CSPlayer.Instance.GetItemByEID(keyValue);
            if (item != null)
            {
                System.Int64 itemID;
                item.GetData((long)CDefinition.ItemVar1.ITEM_ID, out itemID);
                System.Int64 itemUpLv;
                item.GetData((long)CDefinition.ItemVar1.ITEM_UP_LEVEL, out itemUpLv);
                retValue = global::CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemID);
                // An upgrade level of zero adds nothing; a level of 3 turns "Name" into "Name +3".
                if (itemUpLv > 0)
                {
                    retValue += " +" + itemUpLv.ToString();
                }

                // Text color follows the item template, so it is only set when the item is found.
                // Otherwise the label keeps whatever color it had and shows an empty string.
                c.Style.normal.textColor = global::CSItemBasicInfo.Instance.GetItemColor(itemID);
            }

            return retValue;
        }

        /// <summary>
        /// Maps the held item to its template ID and returns that row's ITEM_ICON path. An entity
        /// ID with no matching item gives null.
        /// </summary>
        private string Onxxx_ItemEID_BOX_ItemIconImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            var item = CSPlayer.Instance.GetItemByEID(keyValue);
            if (item != null)
            {
                System.Int64 itemID = 0;
                item.GetData((long)CDefinition.ItemVar1.ITEM_ID, out itemID);
                return global::CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
            }

            return null;
        }

        private string Onxxx_ItemEID_BOX_ItemTranscend(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            var item = CSPlayer.Instance.GetItemByEID(keyValue);
            if (item != null)
            {
                System.Int64 itemTranscend;
                item.GetData((long)CDefinition.ItemVar1.ITEM_TRANSCEND, out itemTranscend);
                // The equality test against TRANSCEND_REVIVE runs before the positive test, so the
                // revive value gets its own icon even if it is positive. A value of zero or below
                // falls through to null.
                if (itemTranscend == (long)CDefinition.Transcend.TRANSCEND_REVIVE)
                {
                    return "CompulsoryImg/UI/CMD_Revive";
                }
                else if (itemTranscend > 0)
                {
                    return "CompulsoryImg/UI/Cmd_Up_10";
                }
            }
            return null;
        }

        /// <summary>
        /// Grade background path comes from ItemSymbolicManager, using the template ID read from
        /// the held item.
        /// </summary>
        private string Onxxx_ItemEID_BOX_ItemGrade(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            var item = CSPlayer.Instance.GetItemByEID(keyValue);
            if (item != null)
            {
                System.Int64 itemID = 0;
                item.GetData((long)CDefinition.ItemVar1.ITEM_ID, out itemID);
                return global::ItemSymbolicManager.Instance.GetItemGradeBgPath(itemID);
            }

            return null;
        }

        private string Onxxx_ItemEID_LBL_ItemCount(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var item = CSPlayer.Instance.GetItemByEID(keyValue);
            if (item != null)
            {
                var itemID = item.GetVarValue((long)CDefinition.ItemVar1.ITEM_ID);
                // Stackable items show their count, formatted by GetString_Currency. For other
                // items the text is null and the label's normal background is replaced with a
                // loaded image instead. That background stays on the control until some other code
                // assigns it again.
                if (CSItemBasicInfo.Instance.IsOverlapItemCounts(itemID))
                {
                    // The count is read with GetVarValue from the ItemVar2 set, while the template
                    // ID comes from ItemVar1.
                    var itemCount = item.GetVarValue((long)CDefinition.ItemVar2.ITEM_COUNT);
                    return CSUtils.Instance.GetString_Currency(itemCount);
                }
                else
                {
                    var path = "Img/CompulsoryImg/UI/Heart_Null";
                    c.Style.normal.background = global::ImgFactory.LoadImage(path);
                }
            }

            return null;
        }

        private string Onxxx_ItemEID_LBL_ItemMosType(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var item = CSPlayer.Instance.GetItemByEID(keyValue);
            if (item != null)
            {
                System.Int64 itemID = 0;
                item.GetData((long)CDefinition.ItemVar1.ITEM_ID, out itemID);

                var isSkillBook = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", itemID);
                // The skill-book flag must be exactly 1. Any other value, including the zero of
                // ordinary items, returns null and leaves the label empty.
                if (isSkillBook == 1)
                {
                    var useCmdType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_USE_CMD_TYPE", itemID);
                    // The use-command type column is turned into label text by
                    // ItemSymbolicManager.
                    return global::ItemSymbolicManager.Instance.GetStrSkillbookMosType(useCmdType);
                }
            }

            return null;
        }

        private string Onxxx_ItemEID_LBL_ItemUseTime(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var item = CSPlayer.Instance.GetItemByEID(keyValue);
            if (item != null)
            {
                System.Int64 itemID = 0;
                item.GetData((long)CDefinition.ItemVar1.ITEM_ID, out itemID);

                var isSkillBook = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", itemID);
                if (isSkillBook == 1)
                {
                    var useTime = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_USE_TIME", itemID);
                    // Text is two localized fragments from StringManager placed around the raw
                    // ITEM_USE_TIME number, which is concatenated unformatted.
                    return global::LanvoTra.StringManager.Instance.GetString_KR(3900915) + useTime + global::LanvoTra.StringManager.Instance.GetString_KR(3900069);
                }
            }

            return null;
        }

        /// <summary>
        /// Template-ID form of the item-name label. keyValue is already the Item table key, so no
        /// inventory lookup happens. A key of zero or below gives an empty string and leaves the
        /// color untouched.
        /// </summary>
        private string Onxxx_ItemID_LBL_ItemName(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                retValue = global::CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", keyValue);
                c.Style.normal.textColor = global::CSItemBasicInfo.Instance.GetItemColor(keyValue);
                // GM accounts see the template ID after the name; key 1001 gives "Name (1001)".
                if (CSPlayer.Instance.IsGM())
                {
                    retValue += " (" + keyValue + ")";
                }
            }

            return retValue;
        }

        private string Onxxx_ItemID_BOX_ItemIconImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            // In debug builds every call logs its key.
            if (CSUtils.IsDebug())
            {
                UnityEngine.Debug.Log("Onxxx_ItemID_BOX_ItemIconImg:" + keyValue);
            }

            resultType = ScriptNameType.ImageName;

            string retValue = null;
            if (keyValue > 0)
            {
                retValue = global::CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", keyValue);
            }

            return retValue;
        }

        /// <summary>
        /// Template-ID forms of the grade, type and use-time handlers below follow their entity-ID
        /// counterparts but use keyValue directly. A key of zero or below returns null.
        /// </summary>
        private string Onxxx_ItemID_BOX_ItemGradeImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            string retValue = null;
            if (keyValue > 0)
            {
                retValue = global::ItemSymbolicManager.Instance.GetItemGradeBgPath(keyValue);
            }

            return retValue;
        }

        private string Onxxx_ItemID_LBL_ItemMosType(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string retValue = null;
            if (keyValue > 0)
            {
                var isSkillBook = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", keyValue);
                // As in the entity-ID version, only a skill-book flag of exactly 1 produces text.
                if (isSkillBook == 1)
                {
                    var useCmdType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_USE_CMD_TYPE", keyValue);
                    retValue = global::ItemSymbolicManager.Instance.GetStrSkillbookMosType(useCmdType);
                }
            }

            return retValue;
        }

        private string Onxxx_ItemID_LBL_ItemUseTime(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string retValue = null;
            if (keyValue > 0)
            {
                var isSkillBook = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", keyValue);
                if (isSkillBook == 1)
                {
                    var useTime = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_USE_TIME", keyValue);
                    // Same two localized fragments around the raw use time as the entity-ID
                    // handler.
                    retValue = global::LanvoTra.StringManager.Instance.GetString_KR(3900915) + useTime + global::LanvoTra.StringManager.Instance.GetString_KR(3900069);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Here keyValue goes straight to CSBattleObjectMgr and to the Commander table, not through
        /// CSPlayer's owned commanders.
        /// </summary>
        private string Onxxx_CmdID_LBL_CmdName(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                // Outside PVP, a commander that is not the player's own gets its name from
                // GetConvertCMDName. In PVP, or for the player's own commander, the Commander
                // table's CMD_STRING key is looked up and resolved through StringManager's
                // STR_STRING_KR column.
                if (!global::CSBattleObjectMgr.Instance.IsPVP() && !global::CSBattleObjectMgr.Instance.IsMyCMD(keyValue))
                {
                    retValue = global::CSBattleObjectMgr.Instance.GetConvertCMDName(keyValue);
                }
                else
                {
                    var stringKey = global::CSVDataParser.Instance.GetCSVData("Commander", "CMD_STRING", keyValue);
                    // A missing string key leaves the empty string.
                    if (stringKey != null)
                    {
                        retValue = global::LanvoTra.StringManager.Instance.GetStringData(stringKey, "STR_STRING_KR");
                    }
                }
            }

            return retValue;

        }

        /// <summary>
        /// Uses the same name rule as the plain command-name label, plus grade coloring. The color
        /// is set only when the player owns the commander, but the name is resolved either way.
        /// </summary>
        private string Onxxx_CmdID_LBL_GradeCmdName(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    var originCmdID = cmd.GetOriginCMDID();
                    // The color is chosen by origin ID, read from the owned commander instance.
                    c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByOriginID(originCmdID);
                }

                if (!global::CSBattleObjectMgr.Instance.IsPVP() && !global::CSBattleObjectMgr.Instance.IsMyCMD(keyValue))
                {
                    retValue = global::CSBattleObjectMgr.Instance.GetConvertCMDName(keyValue);
                }
                else
                {
                    var stringKey = global::CSVDataParser.Instance.GetCSVData("Commander", "CMD_STRING", keyValue);
                    if (stringKey != null)
                    {
                        retValue = global::LanvoTra.StringManager.Instance.GetStringData(stringKey, "STR_STRING_KR");
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Only commanders the player owns produce text. A key not found on CSPlayer, or one of
        /// zero or below, gives an empty string.
        /// </summary>
        private string Onxxx_CmdID_LBL_UniqueCmdName(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    var originCmdID = cmd.GetOriginCMDID();
                    System.Int64 uniqueCharacter = 0;
                    cmd.GetData((long)CDefinition.CommanderVar.CMD_UNIQUE_CHR, out uniqueCharacter);

                    // Each unique-character kind borrows its color from another state of the same
                    // control's style: red uses focused, blue uses onNormal, and any other kind
                    // uses active. The control's style therefore has to carry those colors in
                    // those states.
                    if (uniqueCharacter == (long)CDefinition.UniqueCharacter.UNIQUE_RED)
                    {
                        c.Style.normal.textColor = c.Style.focused.textColor;
                    }
                    else if (uniqueCharacter == (long)CDefinition.UniqueCharacter.UNIQUE_BLUE)
                    {
                        c.Style.normal.textColor = c.Style.onNormal.textColor;
                    }
                    else
                    {
                        c.Style.normal.textColor = c.Style.active.textColor;
                    }

                    // The name is looked up by origin ID in Commander2, not in the Commander table
                    // the CmdName label uses.
                    retValue = GetCommanderName(originCmdID);
                }
            }
            return retValue;
        }

        /// <summary>
        /// Returns the Korean name for an origin ID from Commander2. GM accounts get the ID
        /// appended with no separator, so origin ID 512 with name "Name" gives "Name512".
        /// </summary>
        public string GetCommanderName(System.Int64 OriginCmdID)
        {
            string retValue = global::CSVDataParser.Instance.GetKoreanName("Commander2", "CMD_STRING", OriginCmdID);
            if (CSPlayer.Instance.IsGM())
            {
                retValue += OriginCmdID.ToString();
            }

            return retValue;
        }

        /// <summary>
        /// Differs from the UniqueCmdName label only in its fallback, described at the final color
        /// branch.
        /// </summary>
        private string Onxxx_CmdID_LBL_UniqueAndGradeCmdName(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    var originCmdID = cmd.GetOriginCMDID();
                    System.Int64 uniqueCharacter = 0;
                    cmd.GetData((long)CDefinition.CommanderVar.CMD_UNIQUE_CHR, out uniqueCharacter);

                    if (uniqueCharacter == (long)CDefinition.UniqueCharacter.UNIQUE_RED)
                    {
                        c.Style.normal.textColor = c.Style.focused.textColor;
                    }
                    else if (uniqueCharacter == (long)CDefinition.UniqueCharacter.UNIQUE_BLUE)
                    {
                        c.Style.normal.textColor = c.Style.onNormal.textColor;
                    }
                    else
                    {
                        // A commander that is neither red nor blue gets the grade color for its
                        // origin ID, not the style's active color.
                        c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByOriginID(originCmdID);
                    }

                    retValue = GetCommanderName(originCmdID);
                }
            }

            return retValue;
        }

        private string Onxxx_CmdID_LBL_GradeStr(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // The key goes straight into the Commander table with no range or ownership check. C#
            // concatenation treats a null grade as empty, so an unknown key gives only the suffix
            // string.
            string grade = global::CSVDataParser.Instance.GetCSVData("Commander", "CMD_GRADE", keyValue);
            string text = grade + global::LanvoTra.StringManager.Instance.GetString_KR(3900079);

            
            // The color is applied only when the control has a style object.
            if(c.Style != null)
                c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByID(keyValue);

            return text;
        }

        private string Onxxx_CmdID_LBL_UniqueCmdGrade(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    var originCmdID = cmd.GetOriginCMDID();
                    System.Int64 uniqueCharacter = 0;
                    cmd.GetData((long)CDefinition.CommanderVar.CMD_UNIQUE_CHR, out uniqueCharacter);

                    // Here the unique kind picks a background rather than a text color, and the
                    // mapping differs from the name labels: red uses active, blue uses focused,
                    // and any other kind uses hover.
                    if (uniqueCharacter == (long)CDefinition.UniqueCharacter.UNIQUE_RED)
                    {
                        c.Style.normal.background = c.Style.active.background;
                    }
                    else if (uniqueCharacter == (long)CDefinition.UniqueCharacter.UNIQUE_BLUE)
                    {
                        c.Style.normal.background = c.Style.focused.background;
                    }
                    else
                    {
                        c.Style.normal.background = c.Style.hover.background;
                    }

                    // The text is the CMD_GRADE value from Commander2 for the origin ID. It is
                    // colored by that origin's grade color, independently of the background picked
                    // above.
                    retValue = global::CSVDataParser.Instance.GetCSVData("Commander2", "CMD_GRADE", originCmdID);
                    c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByOriginID(originCmdID);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Resolves the owned commander to its origin ID, then reads the CMD_PORTRAIT_FR column of
        /// Commander2. An unowned commander or a key of zero or below gives null.
        /// </summary>
        private string Onxxx_CmdID_BOX_CmdImgFR(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            string retValue = null;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander (keyValue);
                if (cmd != null)
                {
                    var originCmdID = cmd.GetOriginCMDID();
                    retValue = global::CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", originCmdID);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Follows the same path as the FR portrait but reads CMD_PORTRAIT_MR. The supporter slot
        /// handler delegates here for unlocked slots.
        /// </summary>
        private string Onxxx_CmdID_BOX_CmdImgMR(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            string retValue = null;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    var originCmdID = cmd.GetOriginCMDID();
                    retValue = global::CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", originCmdID);
                }
            }

            return retValue;
        }

        private string Onxxx_CmdID_LBL_CmdCountryName(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return GetCountryNameFromCmdID(keyValue);
        }

        private string Onxxx_CmdID_PIC_CmdCountryFlagImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            return GetCountryFlagPathFromCmdID(keyValue);
        }

        /// <summary>
        /// Stat labels are a localized caption, " : ", then the raw stat value; a CMD_STR of 85
        /// gives "&lt;caption&gt; : 85".
        /// </summary>
        private string Onxxx_CmdID_LBL_CmdSTRValueStr(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    System.Int64 cmdSTR;
                    cmd.GetData((long)CDefinition.CommanderVar.CMD_STR, out cmdSTR);
                    retValue = global::LanvoTra.StringManager.Instance.GetString_KR(3900633) + " : " + cmdSTR.ToString();
                }
            }

            return retValue;
        }

        /// <summary>
        /// Same format as the STR label, using CMD_INT and its own caption key.
        /// </summary>
        private string Onxxx_CmdID_LBL_CmdINTValueStr(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    System.Int64 cmdINT;
                    cmd.GetData((long)CDefinition.CommanderVar.CMD_INT, out cmdINT);
                    retValue = global::LanvoTra.StringManager.Instance.GetString_KR(3900634) + " : " + cmdINT.ToString();
                }
            }

            return retValue;
        }

        /// <summary>
        /// Same format again, using CMD_WIL and its own caption key.
        /// </summary>
        private string Onxxx_CmdID_LBL_CmdWILValueStr(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    System.Int64 cmdWIL;
                    cmd.GetData((long)CDefinition.CommanderVar.CMD_WIL, out cmdWIL);

                    retValue = global::LanvoTra.StringManager.Instance.GetString_KR(3900635) + " : " + cmdWIL.ToString();
                }
            }

            return retValue;
        }

        private string Onxxx_CmdID_LBL_CmdMasteryName(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    System.Int64 masteryGrade;
                    cmd.GetData((long)CDefinition.CommanderVar.CENTAUR_INFO_CMD_MSTRY_GRD, out masteryGrade);
                    // The stored mastery grade is one less than the CMDMastery row key, so a
                    // stored 0 reads row 1 and a stored 4 reads row 5. Get_CMDMSTR_ICON applies
                    // the same offset.
                    ++masteryGrade;
                    retValue = global::CSVDataParser.Instance.GetKoreanName("CMDMastery", "CMDMSTR_NAME", masteryGrade);
                }
            }

            return retValue;
        }

        private string Onxxx_CmdID_BOX_CmdMasteryAndLockImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    var originCmdID = cmd.GetOriginCMDID();
                    // The lock check comes first, so a locked origin shows the lock image even
                    // when it has a mastery grade. Unlocked origins fall through to the mastery
                    // icon.
                    if (CSVDataParser.Instance.IsLock_Commander(originCmdID))
                    {
                        // 공게비가 파밍되지 않은 상태.
                        return "CompulsoryImg/UI/lock_img_01";
                    }

                    return Get_CMDMSTR_ICON(cmd);
                }
            }
            return null;
        }

        private string Onxxx_CmdID_BOX_CmdReviveAllImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    System.Int64 evolutionKind;
                    // The evolution kind alone decides the icon through GetReviveIcon. A missing
                    // commander or a key of zero or below gives Heart_Null rather than null.
                    cmd.GetData((long)CDefinition.CommanderVar.CMD_EVOLUTION_KIND, out evolutionKind);

                    return GetReviveIcon(evolutionKind);
                }
            }

            return "CompulsoryImg/UI/Heart_Null";
        }

        private string Onxxx_CmdID_BOX_CmdCmdBufType8(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            if (keyValue > 0)
            {
                // This looks the key up among battle objects, not among the player's commanders,
                // and searches that object for a buff of the CAE_DIV_SSAE division.
                var battleObject = global::CSBattleObjectMgr.Instance.GetBattleObject(keyValue);
                if ( battleObject != null)
                {
                    var buff = battleObject.Find_Buff_Div((long)CDefinition.AE_Commander.CAE_DIV_SSAE);
                    if (buff != null)
                    {
                        if (CSUtils.IsDebug())
                        {
                            UnityEngine.Debug.Log("buf 있음.");
                        }

                        // Visibility is set on both paths, so the control is shown only while such
                        // a buff is found and is hidden otherwise.
                        c.Visible = true;
                        // The icon row key is the division constant itself, not an ID taken from
                        // the buff.
                        return global::CSVDataParser.Instance.GetCSVData("AE_Commander", "CAE_ICON", (long)CDefinition.AE_Commander.CAE_DIV_SSAE);
                    }
                }
            }
            
            // The Heart_Null path is still returned for the hidden control, so the image slot
            // always gets a value.
            c.Visible = false;
            return "CompulsoryImg/UI/Heart_Null";
        }

        /// <summary>
        /// Gives the same result as the CmdMasteryImg handler: the shared mastery icon for an owned
        /// commander, otherwise Heart_Null.
        /// </summary>
        private string Onxxx_CmdID_BOX_CmdMasteryAllImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    return Get_CMDMSTR_ICON(cmd);
                }
            }

            return "CompulsoryImg/UI/Heart_Null";
        }

        /// <summary>
        /// Picks the mastery icon by evolution kind in three cases. Kinds up to EVOLUTION_EVO use
        /// the mastery grade. EVOLUTION_SIX_STAR gets a fixed card icon. Any other kind gets
        /// Heart_Null, as does a null commander.
        /// </summary>
        string Get_CMDMSTR_ICON(LanvoTra.PlayerData.Commander commander)
        {
            if (commander == null)
            {
                return "CompulsoryImg/UI/Heart_Null";
            }

            System.Int64 masteryGrade;
            commander.GetData((long)CDefinition.CommanderVar.CENTAUR_INFO_CMD_MSTRY_GRD, out masteryGrade);

            System.Int64 isXtLimit;
            commander.GetData((long)CDefinition.CommanderVar.CMD_XT_LIMIT, out isXtLimit);

            System.Int64 evolutionKind;
            commander.GetData((long)CDefinition.CommanderVar.CMD_EVOLUTION_KIND, out evolutionKind);

            // The comparison depends on the numeric order of the EVOLUTION_TYPE values, so every
            // kind at or below EVOLUTION_EVO takes the mastery path.
            if (evolutionKind <= (long)CDefinition.EVOLUTION_TYPE.EVOLUTION_EVO)
            {
                // After the +1 offset, a stored grade of 0 becomes 1 and fails the > 1 test, so
                // the commander gets Heart_Null. A stored 2 reads CMDMastery row 3.
                ++masteryGrade;
                if (masteryGrade > 1)
                {
                    // masteryGrade - 1 is the stored grade again. A stored 6 with CMD_XT_LIMIT
                    // equal to 1 gets a fixed icon, while a stored 6 with any other limit value
                    // reads row 7 from the table.
                    if (masteryGrade - 1 == 6 && isXtLimit == 1)
                    {
                        return "CompulsoryImg/UI/Cmd_Up_07_1";
                    }

                    return global::CSVDataParser.Instance.GetCSVData("CMDMastery", "CMDMSTR_ICON", masteryGrade);
                }
            }
            else if (evolutionKind == (long)CDefinition.EVOLUTION_TYPE.EVOLUTION_SIX_STAR)
            {
                return "CompulsoryImg/UI/CmdCard_GodStar_06";
            }

            return "CompulsoryImg/UI/Heart_Null";
        }

        /// <summary>
        /// Callers pass the commander's CMD_EVOLUTION_KIND here. TRANSCEND and EVO map to fixed
        /// icons, and every other kind maps to Heart_Null.
        /// </summary>
        string GetReviveIcon(System.Int64 revive)
        {
            if (revive == (long)CDefinition.EVOLUTION_TYPE.EVOLUTION_TRANSCEND)
            {
                return "CompulsoryImg/UI/CMD_Revive";
            }
            else if (revive == (long)CDefinition.EVOLUTION_TYPE.EVOLUTION_EVO)
            {
                return "CompulsoryImg/UI/CMD_Awake";
            }
            else
            {
                return "CompulsoryImg/UI/Heart_Null";
            }
        }

        /// <summary>
        /// Uses the same path as the mastery-all handler and differs only in the control it is
        /// bound to.
        /// </summary>
        private string Onxxx_CmdID_BOX_CmdMasteryImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    return Get_CMDMSTR_ICON(cmd);
                }
            }

            return "CompulsoryImg/UI/Heart_Null";
        }

        private string Onxxx_CmdID_BOX_CmdLockImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            // A key of zero or below, or a commander the player doesn't own, returns null. An
            // unlocked owned commander returns the Heart_Null path, so the caller receives
            // different values for these two cases.
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    var originCmdID = cmd.GetOriginCMDID();
                    if (CSVDataParser.Instance.IsLock_Commander(originCmdID))
                    {
                        // 공게비가 파밍되지 않은 상태.
                        return "CompulsoryImg/UI/lock_img_01";
                    }

                    return "CompulsoryImg/UI/Heart_Null";
                }
            }

            return null;
        }

        private string Onxxx_CmdID_LBL_CurMasteryExp(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // The three experience labels share one shape: a helper computes the number from the
            // commander key, and GetString_Currency formats it.
            var curExp = GetCurMasteryExpOfCmd(keyValue);
            return CSUtils.Instance.GetString_Currency(curExp);
        }

        private string Onxxx_CmdID_LBL_ReqMasteryExp(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var reqExp = GetMasteryReqExpOfCmd(keyValue, 0);
            return CSUtils.Instance.GetString_Currency(reqExp);
        }

        private string Onxxx_CmdID_LBL_ProvidExp(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var exp = GetProvidExpOfCmd(keyValue);
            return CSUtils.Instance.GetString_Currency(exp);
        }

        private string Onxxx_CmdID_BOX_SupportorImgMR(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            // The slot index is built from the row and the column of the parent control's name,
            // assuming three columns per row. Row 2, column 1 gives slot 7.
            var colIndex = global::BitTextureTable.GetColumnFromName(c.Parent.name);
            var slotNum = row * 3 + colIndex;
            // The slot limit is read as an account variable through GetPlayerInfo(0) and
            // GetPlayerData(0, ...).
            var currentMaxSlotCount = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)CDefinition.AccountVar.Max_Commander_Slot_Count);
            // The comparison is strict, so a maximum of 8 opens slot 7 but not slot 8.
            if (currentMaxSlotCount > slotNum)
            {
                return Onxxx_CmdID_BOX_CmdImgMR(c, keyVar, keyValue, out resultType, row);
            }
            else
            {
                // A locked slot shows the lock image whatever keyValue holds. The portrait handler
                // is not called on this path, so resultType has to be set here.
                resultType = ScriptNameType.ImageName;
                return "CompulsoryImg/UI/Slot_Lock";
            }
        }

        private string Onxxx_CmdID_BOX_CmdRevert(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // This handler only toggles visibility from IsPackingCommander and returns null text.
            if (CSPlayer.Instance.IsPackingCommander(keyValue))
            {
                c.Visible = true;
            }
            else
            {
                c.Visible = false;
            }

            return null;
        }

        private string Onxxx_CmdID_BOX_Resol(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var cmd = CSPlayer.Instance.GetCommander(keyValue);
            if (cmd != null)
            {

                // The control is visible only when the player owns the commander and its origin ID
                // is in the resolution-material set. An unknown key hides it.
                c.Visible = CSVDataParser.Instance.IsContains_GaResoutionMaterial(cmd.GetOriginCMDID());
            }
            else
            {
                c.Visible = false;
            }

            return null;
        }

        private string Onxxx_CmdID_LBL_SkillBook(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            var cmd = CSPlayer.Instance.GetCommander(keyValue);
            if (cmd != null)
            {
                System.Int64 psk_expire;
                cmd.GetData((long)CDefinition.CommanderVar.PSK_EXPIRE, out psk_expire);
                // PSK_EXPIRE is stored as a long and converted to a DateTime so it can be
                // subtracted from the synced current time.
                var wCurTime = CSUtils.GetConvertedDateTimeFromLong(psk_expire);
                var ts = wCurTime - CSPlayer.Instance.GetCurSyncTime();
                // 남은 시간이 0보다 크면 스킬북 배운 상태.
                if (ts.CompareTo(System.TimeSpan.Zero) > 0)
                {
                    System.Int64 pskid;
                    cmd.GetData((long)CDefinition.CommanderVar.CMD_PSKID, out pskid);
                    // The shown name is the passive skill named by CMD_PSKID, not by the
                    // commander.
                    return CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", pskid);
                }
            }

            // An expiry exactly equal to the sync time counts as expired, as does a missing
            // commander. Both show this default string.
            return global::LanvoTra.StringManager.Instance.GetString_KR(3900065);
        }

        private string Onxxx_CmdID_BOX_CmdMos(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            string retValue = null;
            if (keyValue > 0)
            {
                var cmd = CSPlayer.Instance.GetCommander(keyValue);
                if (cmd != null)
                {
                    // The CMD_LAST_DEF_MOS value is used directly as the Mos table key for the
                    // icon.
                    var mosType = cmd.GetVarValue((long)CDefinition.CommanderVar.CMD_LAST_DEF_MOS);
                    retValue = global::CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", mosType);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Origin-ID handlers index Commander2 directly with no ownership lookup, so they also work
        /// for commanders the player doesn't own.
        /// </summary>
        private string Onxxx_OriginCmdID_LBL_GradeCmdName(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            var retValue = string.Empty;
            if (keyValue > 0)
            {
                retValue = global::CSVDataParser.Instance.GetKoreanName("Commander2", "CMD_STRING", keyValue);
                c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByOriginID(keyValue);
            }
            return retValue;
        }

        private string Onxxx_OriginCmdID_LBL_Grade(global::BitControl c, System.Int64 KeyVar, System.Int64 KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string retText = string.Empty;

            if (KeyValue > 0)
            {
                // The grade is read as an int and drives both the text and the color. The color
                // comes from GetCMDColor by grade value, not by origin ID.
                var grade = global::CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", KeyValue);
                retText = grade.ToString();

                c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColor(grade);
            }

            return retText;
        }

        private string Onxxx_OriginCmdID_LBL_GradeStr(global::BitControl c, System.Int64 KeyVar, System.Int64 KeyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string retText = string.Empty;

            if (KeyValue > 0)
            {
                var grade = global::CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", KeyValue);
                // Same as the grade label plus the suffix string that the CmdID grade-string label
                // also uses.
                retText = grade.ToString() + global::LanvoTra.StringManager.Instance.GetString_KR(3900079);

                c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColor(grade);
            }

            return retText;
        }

        private string Onxxx_OriginCmdID_BOX_CmdImgFR(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            string retValue = null;
            if (keyValue > 0)
            {
                retValue = global::CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", keyValue);
            }

            return retValue;
        }

        private string Onxxx_OriginCmdID_BOX_CmdImgMR(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            string retValue = null;
            if (keyValue > 0)
            {
                retValue = global::CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", keyValue);
            }

            return retValue;
        }

        /// <summary>
        /// Maps a nation value to a fixed commander ID. Values in the inclusive numeric range from
        /// NATION_GERMAN to NATION_USA reach the switch, where only three cases set an ID. Any
        /// other value inside that range returns 0, and every value outside it returns 570.
        /// </summary>
        public System.Int64 GetRepresentCMDIDOfNation(System.Int64 nationID)
        {
            System.Int64 retValue = 0;
            if (nationID >= (long)CDefinition.NationList.NATION_GERMAN && nationID <= (long)CDefinition.NationList.NATION_USA)
            {
                switch (nationID)
                {
                    case (long)CDefinition.NationList.NATION_GERMAN:
                        retValue = 506;
                        break;
                    case (long)CDefinition.NationList.NATION_UK:
                        retValue = 505;
                        break;
                    case (long)CDefinition.NationList.NATION_USA:
                        retValue = 507;
                        break;
                }
            }
            else
            {
                retValue = 570;
            }
            return retValue;
        }

        private string Onxxx_OriginCmdID_LBL_CmdCountryName(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            return GetCountryNameFromOriginCmdID(keyValue);
        }

        private string Onxxx_OriginCmdID_PIC_CmdCountryFlagImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;
            return GetCountryFlagPathFromOriginCmdID(keyValue);
        }

        private string Onxxx_OriginCmdID_BOX_CmdLockImg(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.ImageName;

            if (keyValue > 0)
            {
                // Uses the same lock rule as the owned-commander lock image, but keyed directly by
                // origin ID.
                if (CSVDataParser.Instance.IsLock_Commander(keyValue))
                {
                    // 공게비가 파밍되지 않은 상태.
                    return "CompulsoryImg/UI/lock_img_01";
                }

                return "CompulsoryImg/UI/Heart_Null";
            }

            return null;
        }

        private string Onxxx_OriginCmdID_BOX_Resol(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;
            // Sets visibility from the resolution-material set with no key check, and returns null
            // text.
            c.Visible = CSVDataParser.Instance.IsContains_GaResoutionMaterial(keyValue);
            return null;
        }

        private string Onxxx_OriginCmdID_LBL_SkillBook(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // There is no commander instance behind an origin ID, so this label returns the
            // default string on every call.
            return global::LanvoTra.StringManager.Instance.GetString_KR(3900065);
        }

        private string Onxxx_PlayerAID_LBL_Level(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            string retValue = string.Empty;
            if (keyValue > 0)
            {
                var levelOfAID = CSUsersInfo.Instance.GetPlayerLevel(keyValue);
                // A level of zero or below leaves the label empty; level 42 shows "Lv42".
                if (levelOfAID > 0)
                {
                    retValue = "Lv" + levelOfAID.ToString();
                }
            }

            return retValue;
        }

        private string Onxxx_PlayerAID_LBL_LevelValue(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            resultType = ScriptNameType.StringName;

            // A dash is the placeholder whenever the key or the level is not positive.
            string retValue = "-";
            if (keyValue > 0)
            {
                var levelOfAID = CSUsersInfo.Instance.GetPlayerLevel(keyValue);
                if (levelOfAID > 0)
                {
                    retValue = levelOfAID.ToString();
                }
            }

            return retValue;
        }

        private string Onxxx_PlayerAID_LBL_Color_LevelValue(global::BitControl c, System.Int64 keyVar, System.Int64 keyValue, out ScriptNameType resultType, int row)
        {
            // The color is applied before delegating. The player's own AID shows green and any
            // other AID shows bright yellow. resultType is assigned by the delegated handler.
            if ( CSPlayer.Instance.GetAID() == keyValue)
            {
                c.Style.normal.textColor = CSColors.GreenColor;
            }
            else
            {
                c.Style.normal.textColor = CSColors.BrightYellowColor;
            }

            return Onxxx_PlayerAID_LBL_LevelValue(c, keyVar, keyValue, out resultType, row);
        }
    }
}
