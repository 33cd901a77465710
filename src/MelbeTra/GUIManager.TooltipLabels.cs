/*
 * Supplies the text and image paths for tooltip and panel controls: dungeon return rewards,
 * building upgrade info, quest rewards and completion state, support-slot descriptions,
 * recommendation tooltips, guild agit descriptions, page arrows and item decomposition results.
 * Most methods share one signature: they take a control, a KeyVar/KeyValue pair and a row, set
 * resultType to say whether the returned string is an image path (ImageName) or display text
 * (StringName), and return null or empty when there is nothing to show. Values come from
 * CSVDataParser table lookups, StringManager string IDs and player state from CSPlayer or
 * GetPlayerInfo. Some resolvers also change the control itself (Visible, Enabled, text color or
 * size), so the result depends on more than the returned string. GetDunReturnItemInfo and
 * MakeString_withMyName are helpers that only these resolvers call.
 */
using LanvoTra;
using System.Collections.Generic;
using UnityEngine;

namespace MelbeTra
{
	public partial class GUIManager
	{
		/// <summary>
		/// Reads DG_RETURN_SILVER from the Dungeon row keyed by KeyValue and shows it as
		/// "&lt;label&gt; : &lt;formatted currency&gt;". Unlike Onxxx_5341_LBL_BasicGem, it prints
		/// a zero amount instead of skipping it.
		/// </summary>
		private string Onxxx_5341_LBL_BasicSilver(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_SILVER", KeyValue);
			return StringManager.Instance.GetString_KR(3900054L) + " : " + CSUtils.Instance.GetString_Currency(cSVIntData);
		}

		/// <summary>
		/// Builds one line out of all of a dungeon's return rewards in a fixed order: gem, silver,
		/// return item 01, return item 02, then the DGE item 01 entry when global variable 20018 is
		/// 1. A part is added only when its amount or item info is present. For example, gem 10 and
		/// silver 500 on desktop give "&lt;gem item name&gt; : 10 / &lt;silver label&gt; : 500".
		/// </summary>
		private string Onxxx_5341_LBL_BasicGem(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			string text = string.Empty;
			string text2 = " / ";
			// The separator depends on the platform: " / " keeps the parts on one line on desktop,
			// and "\n\n" puts each part in its own paragraph on mobile.
			if (GlobalConfig.Instance.IsMobile())
			{
				text2 = "\n\n";
			}
			resultType = ScriptNameType.StringName;
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_JEWEL", KeyValue);
			if (cSVIntData > 0L)
			{
				// The gem name is the ITEM_NAME of the fixed item id
				// GlobalVar.CONST_REQGEM_ITEMID, not a per-dungeon item.
				text = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", GlobalVar.CONST_REQGEM_ITEMID) + " : " + cSVIntData.ToString();
			}
			long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_SILVER", KeyValue);
			if (cSVIntData2 > 0L)
			{
				text = text + text2 + StringManager.Instance.GetString_KR(3900054L) + " : " + CSUtils.Instance.GetString_Currency(cSVIntData2);
			}
			string dunReturnItemInfo = this.GetDunReturnItemInfo(KeyValue, "DG_RETURN_ITEM_01", "DG_RETURN_ITEM_COUNT_01");
			// GetDunReturnItemInfo returns either string.Empty or "name: count", and the second
			// form has at least three characters, so Length > 1 separates the two cases.
			if (dunReturnItemInfo.Length > 1)
			{
				text = text + text2 + dunReturnItemInfo;
			}
			string dunReturnItemInfo2 = this.GetDunReturnItemInfo(KeyValue, "DG_RETURN_ITEM_02", "DG_RETURN_ITEM_COUNT_02");
			if (dunReturnItemInfo2.Length > 1)
			{
				text = text + text2 + dunReturnItemInfo2;
			}
			// This entry is added only when the value is exactly 1. Any other value, including 0
			// or 2, leaves it out.
			long varValue = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(20018L);
			if (varValue == 1L)
			{
				string dunReturnItemInfo3 = this.GetDunReturnItemInfo(KeyValue, "DGE_RETURN_ITEM_01", "DGE_RETURN_ITEM_COUNT_01");
				if (dunReturnItemInfo3.Length > 1)
				{
					text = text + text2 + dunReturnItemInfo3;
				}
			}
			return text;
		}

		/// <summary>
		/// Returns "itemName: count" for one dungeon reward slot, where FieldName holds the item id
		/// and CountFieldName holds its count in the Dungeon row DunOID. It returns string.Empty
		/// unless both values are positive, so an item with count 0 and a count with no item both
		/// produce nothing.
		/// </summary>
		private string GetDunReturnItemInfo(long DunOID, string FieldName, string CountFieldName)
		{
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Dungeon", FieldName, DunOID);
			if (cSVIntData > 0L)
			{
				string koreanName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", cSVIntData);
				long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("Dungeon", CountFieldName, DunOID);
				if (cSVIntData2 > 0L)
				{
					return koreanName + ": " + cSVIntData2.ToString();
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Returns the icon of the dungeon's single DG_RETURN_ITEM. When there is no item (id 0 or
		/// below), it hides the control's parent instead of the control, so the whole reward slot
		/// disappears, and returns null. Of the three BasicAdd resolvers, only this one changes
		/// visibility.
		/// </summary>
		private string Onxxx_5341_BOX_BasicAddItem(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", KeyValue);
			string result;
			if (cSVIntData > 0L)
			{
				result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", cSVIntData);
			}
			else
			{
				c.Parent.Visible = false;
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Returns the grade background image path for the same DG_RETURN_ITEM used by the icon
		/// resolver above, or null when the dungeon has no such item.
		/// </summary>
		private string Onxxx_5341_BOX_BasicAddEffect(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", KeyValue);
			string result;
			if (cSVIntData > 0L)
			{
				result = ItemSymbolicManager.Instance.GetItemGradeBgPath(cSVIntData);
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Gives "itemName: count" for DG_RETURN_ITEM, using the same both-must-be-positive rule as
		/// GetDunReturnItemInfo but with the single-slot field names.
		/// </summary>
		private string Onxxx_5341_LBL_BasicAddItem(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM", KeyValue);
			string result;
			if (cSVIntData > 0L)
			{
				string koreanName = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", cSVIntData);
				long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_RETURN_ITEM_COUNT", KeyValue);
				if (cSVIntData2 > 0L)
				{
					result = koreanName + ": " + cSVIntData2.ToString();
					return result;
				}
			}
			result = string.Empty;
			return result;
		}

		/// <summary>
		/// The control's grandparent must be a BitTextureTable, or the cast throws
		/// InvalidCastException. The parent's name encodes the cell's row and column, and
		/// PointToIndex turns these into a flat index. Indices 0 to 3 are fixed compensation slots
		/// whose icons come from GetDunCompenIconPathByIndex. Every later cell is an ordinary item
		/// icon whose item id is KeyValue. For example, index 3 is the last compensation slot and
		/// index 4 is the first item.
		/// </summary>
		private string Onxxx_5341_BOX_InItem(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			BitTextureTable bitTextureTable = (BitTextureTable)c.Parent.Parent;
			int num;
			int col;
			BitTextureTable.GetRowColumnFromName(c.Parent.name, out num, out col);
			int num2 = bitTextureTable.PointToIndex(num, col);
			string result;
			if (num2 < 4)
			{
				resultType = ScriptNameType.ImageName;
				result = this.GetDunCompenIconPathByIndex(num2);
			}
			else
			{
				// In this branch the item-icon resolver sets resultType, so this method does not
				// assign it.
				result = this.Onxxx_ItemID_BOX_ItemIconImg(c, KeyVar, KeyValue, out resultType, row);
			}
			return result;
		}

		/// <summary>
		/// Uses the same table-index split as Onxxx_5341_BOX_InItem. The four fixed compensation
		/// cells get the fixed path "CompulsoryImg/UI/Heart_Null" instead of an item grade frame,
		/// and later cells use the generic grade resolver.
		/// </summary>
		private string Onxxx_5341_BOX_InItemGrade(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			BitTextureTable bitTextureTable = (BitTextureTable)c.Parent.Parent;
			int num;
			int col;
			BitTextureTable.GetRowColumnFromName(c.Parent.name, out num, out col);
			int num2 = bitTextureTable.PointToIndex(num, col);
			string result;
			if (num2 < 4)
			{
				resultType = ScriptNameType.ImageName;
				result = "CompulsoryImg/UI/Heart_Null";
			}
			else
			{
				result = this.Onxxx_ItemID_BOX_ItemGradeImg(c, KeyVar, KeyValue, out resultType, row);
			}
			return result;
		}

		/// <summary>
		/// Uses the same index split again for the name label. Indices 0 to 3 take their names from
		/// GetDunCompenNameByIndex, and later cells show the ITEM_NAME of KeyValue.
		/// </summary>
		private string Onxxx_5341_LBL_InItemName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			BitTextureTable bitTextureTable = (BitTextureTable)c.Parent.Parent;
			int num;
			int col;
			BitTextureTable.GetRowColumnFromName(c.Parent.name, out num, out col);
			int num2 = bitTextureTable.PointToIndex(num, col);
			string result;
			if (num2 < 4)
			{
				result = this.GetDunCompenNameByIndex(num2);
			}
			else
			{
				result = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", KeyValue);
			}
			return result;
		}

		/// <summary>
		/// The building type is chosen by comparing the BLD_BASE_INFO_FILENAME string of BldBase
		/// row KeyValue. A training ground shows "&lt;label&gt; &lt;FUN_VAL_REQLV_TRAININGBLD
		/// value&gt;", and a tavern shows "&lt;label&gt; &lt;BldTavernNewNextCmdGreadeLevel
		/// value&gt;". Any other building gets an empty label.
		/// </summary>
		private string Onxxx_5129_LBL_SpecialProperty_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string cSVData = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_FILENAME", KeyValue);
			string result;
			if (cSVData == "BldTrainingGround")
			{
				long num = this.FUN_VAL_REQLV_TRAININGBLD(KeyValue);
				result = StringManager.Instance.GetString_KR(3900665L) + " " + num.ToString();
			}
			else if (cSVData == "BldTavern")
			{
				long num2 = this.BldTavernNewNextCmdGreadeLevel(KeyValue);
				result = StringManager.Instance.GetString_KR(3900664L) + " " + num2.ToString();
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// Uses the same filename-based switch as _01, but the text is wrapped in angle brackets.
		/// For a training ground with value 3 the result is "&lt;label 3suffix&gt;", with a space
		/// before the number and a suffix string right after it. For a tavern it is
		/// "&lt;3suffix&gt;", with no leading label.
		/// </summary>
		private string Onxxx_5129_LBL_SpecialProperty_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string cSVData = CSVDataParser.Instance.GetCSVData("BldBase", "BLD_BASE_INFO_FILENAME", KeyValue);
			string result;
			if (cSVData == "BldTrainingGround")
			{
				long num = this.FUN_VAL_NEXT_DISPOSTION(KeyValue);
				string str = "<" + StringManager.Instance.GetString_KR(3900666L) + " ";
				result = str + num.ToString() + StringManager.Instance.GetString_KR(3900466L) + ">";
			}
			else if (cSVData == "BldTavern")
			{
				long num2 = this.BldTavernNewNextCmdGreade(KeyValue);
				result = "<" + num2.ToString() + StringManager.Instance.GetString_KR(3900331L) + ">";
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// Sets visibility as well as returning the text. Buildings with an id at or below
		/// GlobalVar.TrainingBuildingID, and the tavern, show the button only when their level is
		/// above 21: level 21 hides it and level 22 shows it. All other buildings always show it.
		/// The text "&lt;label&gt;+&lt;max level&gt;" in a rich-text color tag is built either way.
		/// </summary>
		private string Onxxx_5129_BTN_PromotionMax(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (KeyValue <= GlobalVar.TrainingBuildingID || KeyValue == GlobalVar.TavernBuildingID)
			{
				if (CSPlayer.Instance.GetBuildingLV(KeyValue) > 21L)
				{
					c.Visible = true;
				}
				else
				{
					c.Visible = false;
				}
			}
			else
			{
				c.Visible = true;
			}
			long upgradeBldOnceMaxLevel = this.GetUpgradeBldOnceMaxLevel(KeyValue, true);
			return StringManager.Instance.GetString_KR(3900063L) + "+<color=#aafaa0ff>" + upgradeBldOnceMaxLevel.ToString() + "</color>";
		}

		/// <summary>
		/// While CSUtils.BlockingState is set, shows the ResourceMgr download count in parentheses,
		/// for example "(3)". Otherwise it shows nothing.
		/// </summary>
		private string Onxxx_5105_LBL_LoadingState(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result;
			if (CSUtils.Instance.BlockingState)
			{
				result = "(" + ResourceMgr.Instance.GetDownLoadCount() + ")";
			}
			else
			{
				result = string.Empty;
			}
			return result;
		}

		/// <summary>
		/// Returns null when no player info is available. A quest the player has completed gets a
		/// check image, with the path chosen by GlobalConfig.IsJapan. Any other quest gets the
		/// fixed Heart_Null path.
		/// </summary>
		private string Onxxx_5592_BOX_Check(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo();
			string result;
			if (playerInfo != null)
			{
				if (playerInfo.IsHavingQuestCom(KeyValue))
				{
					if (GlobalConfig.Instance.IsJapan())
					{
						result = "CompulsoryImg/UI/check_on";
					}
					else
					{
						result = "CompulsoryImg/UI/check_on_2";
					}
				}
				else
				{
					result = "CompulsoryImg/UI/Heart_Null";
				}
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// KeyValue is a Quest row. A positive QUEST_RETURN_CMD selects that commander's
		/// CMD_PORTRAIT_MR portrait. Otherwise the ITEM_ICON of QUEST_RETURN_ITEM is used, and the
		/// item id read is passed to GetCSVData as is. KeyValue of 0 or below returns null before
		/// any lookup.
		/// </summary>
		private string Onxxx_5592_PIC_ItemIcon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result;
			if (KeyValue <= 0L)
			{
				result = null;
			}
			else
			{
				long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_CMD", KeyValue);
				if (cSVIntData > 0L)
				{
					result = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", cSVIntData);
				}
				else
				{
					long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_ITEM", KeyValue);
					result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", cSVIntData2);
				}
			}
			return result;
		}

		/// <summary>
		/// Resolves exactly as Onxxx_5592_PIC_ItemIcon does: a commander portrait when the quest
		/// returns a commander, otherwise the return item's icon, and null for KeyValue of 0 or
		/// below.
		/// </summary>
		private string Onxxx_5592_PIC_CmdIcon(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result;
			if (KeyValue <= 0L)
			{
				result = null;
			}
			else
			{
				long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_CMD", KeyValue);
				if (cSVIntData > 0L)
				{
					result = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", cSVIntData);
				}
				else
				{
					long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("Quest", "QUEST_RETURN_ITEM", KeyValue);
					result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", cSVIntData2);
				}
			}
			return result;
		}

		private string Onxxx_5592_LBL_QuestName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return CSVDataParser.Instance.GetKoreanName("Quest", "QUEST_NAME", KeyValue);
		}

		/// <summary>
		/// Starts by disabling the button, so every path except the "ready to complete" case leaves
		/// it disabled. The order of the checks matters. An already completed quest is checked
		/// first, so it shows ivory disabled text and is never re-enabled by the nation check. A
		/// quest that the nation reports as complete enables the button with ivory text. Everything
		/// else, including missing player info or a missing nation, falls through to pink disabled
		/// text.
		/// </summary>
		private string Onxxx_5592_BTN_Complete(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			c.Enabled = false;
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = GetPlayerInfo();
			string result;
			if (playerInfo != null)
			{
				if (playerInfo.IsHavingQuestCom(KeyValue))
				{
					c.Style.normal.textColor = CSColors.IvoryColor;
					result = StringManager.Instance.GetString_KR(3900675L);
					return result;
				}
				LanvoTra.PlayerData.Nation nation = playerInfo.GetMyNation();
				if (nation != null && nation.IsQuestCompleteByQuestIng(KeyValue))
				{
					c.Enabled = true;
					c.Style.normal.textColor = CSColors.IvoryColor;
					result = StringManager.Instance.GetString_KR(3900676L);
					return result;
				}
			}
			c.Style.normal.textColor = CSColors.PinkColor;
			result = StringManager.Instance.GetString_KR(3900677L);
			return result;
		}

		/// <summary>
		/// Onxxx_5337_LBL_Title and the LBL_First resolvers after it ignore their keys and return
		/// fixed strings, one per label.
		/// </summary>
		private string Onxxx_5337_LBL_Title(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return StringManager.Instance.GetString_KR(3900678L);
		}

		private string Onxxx_5337_LBL_FirstTitle(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return StringManager.Instance.GetString_KR(3900679L);
		}

		private string Onxxx_5337_LBL_FirstDesc1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return StringManager.Instance.GetString_KR(3900680L);
		}

		private string Onxxx_5337_LBL_FirstDesc2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return StringManager.Instance.GetString_KR(3900681L);
		}

		private string Onxxx_5337_LBL_FirstDesc3(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return StringManager.Instance.GetString_KR(3941047L);
		}

		private string Onxxx_5337_LBL_FirstDesc4(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return StringManager.Instance.GetString_KR(3941073L);
		}

		/// <summary>
		/// Always returns the same AI icon path, whatever the keys are.
		/// </summary>
		private string Onxxx_5171_BOX_RightBattleAI(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			return "CompulsoryImg/AE/AI_ICON";
		}

		/// <summary>
		/// The support title type is KeyVar offset by 10 after truncation to int. For example,
		/// KeyVar 2 asks for support type 12.
		/// </summary>
		private string Onxxx_5352_LBL_SupproterType(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			int supprotType = (int)KeyVar + 10;
			return CSCMDBasicInfo.Instance.GetStringNameOfSupprotTitle(supprotType);
		}

		/// <summary>
		/// Works in two modes. With a commander id (KeyValue &gt; 0), the text is the support buff
		/// description for type KeyVar + 10 and that commander, or null if CSPlayer returns no
		/// commander. Without one, slot KeyVar (0 to 5) is compared with player data 21179. If the
		/// stored value is greater than the slot number, only the slot's first string is shown.
		/// Otherwise a second string is joined with the literal "{N}" token. For example, a stored
		/// value of 3 gives a single string for KeyVar 2 and a two-part string for KeyVar 3. KeyVar
		/// outside 0 to 5 leaves the text null.
		/// </summary>
		private string Onxxx_5352_LBL_SupproterDesc(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			string text = null;
			resultType = ScriptNameType.StringName;
			if (KeyValue > 0L)
			{
				LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(KeyValue);
				if (commander != null)
				{
					int supprotType = (int)KeyVar + 10;
					text = CSBuffBasicManager.Instance.GetStringNameOfSupprotBuff(supprotType, commander);
				}
			}
			else
			{
				long varValue = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21179L);
				if (varValue > KeyVar)
				{
					if (KeyVar >= 0L && KeyVar <= 5L)
					{
						switch ((int)KeyVar)
						{
						case 0:
							text = StringManager.Instance.GetString_KR(3900718L);
							break;
						case 1:
							text = StringManager.Instance.GetString_KR(3900722L);
							break;
						case 2:
							text = StringManager.Instance.GetString_KR(3900725L);
							break;
						case 3:
							text = StringManager.Instance.GetString_KR(3901108L);
							break;
						case 4:
							text = StringManager.Instance.GetString_KR(3901122L);
							break;
						case 5:
							text = StringManager.Instance.GetString_KR(3941015L);
							break;
						}
					}
				}
				else if (KeyVar >= 0L && KeyVar <= 5L)
				{
					switch ((int)KeyVar)
					{
					case 0:
						text = StringManager.Instance.GetString_KR(3900718L);
						text = text + "{N}" + StringManager.Instance.GetString_KR(3900719L);
						break;
					case 1:
						text = StringManager.Instance.GetString_KR(3900722L);
						text = text + "{N}" + StringManager.Instance.GetString_KR(3900723L);
						break;
					case 2:
						text = StringManager.Instance.GetString_KR(3900725L);
						text = text + "{N}" + StringManager.Instance.GetString_KR(3900726L);
						break;
					case 3:
						text = StringManager.Instance.GetString_KR(3901108L);
						text = text + "{N}" + StringManager.Instance.GetString_KR(3901109L);
						break;
					case 4:
						text = StringManager.Instance.GetString_KR(3901122L);
						text = text + "{N}" + StringManager.Instance.GetString_KR(3901123L);
						break;
					case 5:
						text = StringManager.Instance.GetString_KR(3941015L);
						text = text + "{N}" + StringManager.Instance.GetString_KR(3941016L);
						break;
					}
				}
			}
			// After the text is chosen, the label and its window are resized to fit it. This cast
			// requires c to be a BitLabel, or it throws. The label becomes the measured width plus
			// 64 by the measured height. The window keeps its x, y and width, and its height
			// becomes the measured height plus the label's y offset. For example, a label at y 40
			// with 100 measured height makes the window 140 tall.
			BitWindow window = GetWindow(c);
			if (window != null)
			{
				BitLabel bitLabel = (BitLabel)c;
				float x;
				float num;
				StringManager.Instance.GetParsingStrLength(text, bitLabel, out x, out num);
				Rect position = new Rect(window.Position.x, window.Position.y, window.Position.width, num + bitLabel.Position.y);
				bitLabel.ForceSetSize(x + 64f, num);
				window.ForceSetPosition(position);
			}
			return text;
		}

		/// <summary>
		/// Ignores the caller's keys and asks the commander image resolver for fixed key value 453
		/// with KeyVar 22103. Onxxx_5593_PIC_Default_02 does the same with 450.
		/// </summary>
		private string Onxxx_5593_PIC_Default_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			long keyValue = 453L;
			return this.Onxxx_OriginCmdID_BOX_CmdImgFR(c, 22103L, keyValue, out resultType, row);
		}

		private string Onxxx_5593_PIC_Default_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			long keyValue = 450L;
			return this.Onxxx_OriginCmdID_BOX_CmdImgFR(c, 22103L, keyValue, out resultType, row);
		}

		/// <summary>
		/// This resolver and the next four InUser resolvers share one pattern. A positive KeyValue
		/// is passed as a player AID to the matching PlayerAID resolver, which sets resultType
		/// itself. Otherwise they return null text.
		/// </summary>
		private string Onxxx_5593_BOX_InUserCmd(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			string result;
			if (KeyValue > 0L)
			{
				result = this.Onxxx_PlayerAID_PIC_LeaderCmdImgMR(c, KeyVar, KeyValue, out resultType, row);
			}
			else
			{
				resultType = ScriptNameType.StringName;
				result = null;
			}
			return result;
		}

		private string Onxxx_5593_LBL_InUserLevel(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			string result;
			if (KeyValue > 0L)
			{
				result = this.Onxxx_PlayerAID_LBL_LevelValue(c, KeyVar, KeyValue, out resultType, row);
			}
			else
			{
				resultType = ScriptNameType.StringName;
				result = null;
			}
			return result;
		}

		private string Onxxx_5593_LBL_InUserName(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			string result;
			if (KeyValue > 0L)
			{
				result = this.Onxxx_PlayerAID_LBL_Name(c, KeyVar, KeyValue, out resultType, row);
			}
			else
			{
				resultType = ScriptNameType.StringName;
				result = null;
			}
			return result;
		}

		private string Onxxx_5593_LBL_InUserCountry(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			string result;
			if (KeyValue > 0L)
			{
				result = this.Onxxx_PlayerAID_LBL_CountryColorAndName(c, KeyVar, KeyValue, out resultType, row);
			}
			else
			{
				resultType = ScriptNameType.StringName;
				result = null;
			}
			return result;
		}

		private string Onxxx_5593_LBL_InUserGuild(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			string result;
			if (KeyValue > 0L)
			{
				result = this.Onxxx_PlayerAID_LBL_GuildName(c, KeyVar, KeyValue, out resultType, row);
			}
			else
			{
				resultType = ScriptNameType.StringName;
				result = null;
			}
			return result;
		}

		/// <summary>
		/// This is the complement of the InUser resolvers above: the default string appears only
		/// when no user is set (KeyValue 0 or below), and it returns null when one is.
		/// </summary>
		private string Onxxx_5593_LBL_InUserDefault(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result;
			if (KeyValue > 0L)
			{
				result = null;
			}
			else
			{
				result = StringManager.Instance.GetString_KR(3900728L);
			}
			return result;
		}

		/// <summary>
		/// The int count is concatenated with the string suffix, for example 4 becomes
		/// "4&lt;suffix&gt;".
		/// </summary>
		private string Onxxx_5593_LBL_RecommenderCount(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return CSPlayer.Instance.GetRecommenderListCount() + StringManager.Instance.GetString_KR(3900466L);
		}

		/// <summary>
		/// KeyValue is cast to ReCommendTooltipType, and each of the four known types gets its own
		/// title string. Introduction picks one of two strings depending on whether player data
		/// 21178 is above 0. Any other value returns null. The FirstTitle and FirstDesc resolvers
		/// below follow the same four-way branching.
		/// </summary>
		private string Onxxx_5355_LBL_Title(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			GUIManager.ReCommendTooltipType reCommendTooltipType = (GUIManager.ReCommendTooltipType)((int)KeyValue);
			string result;
			if (reCommendTooltipType != GUIManager.ReCommendTooltipType.RecommUser)
			{
				if (reCommendTooltipType != GUIManager.ReCommendTooltipType.CompenIntrod)
				{
					if (reCommendTooltipType != GUIManager.ReCommendTooltipType.CompensRecomm)
					{
						if (reCommendTooltipType != GUIManager.ReCommendTooltipType.Introduction)
						{
							result = null;
						}
						else
						{
							long varData_ = GetPlayerInfo().GetPlayerData(0L, 21178L);
							if (varData_ > 0L)
							{
								result = StringManager.Instance.GetString_KR(3900743L);
							}
							else
							{
								result = StringManager.Instance.GetString_KR(3900738L);
							}
						}
					}
					else
					{
						result = StringManager.Instance.GetString_KR(3900729L);
					}
				}
				else
				{
					result = StringManager.Instance.GetString_KR(3900733L);
				}
			}
			else
			{
				result = StringManager.Instance.GetString_KR(3900747L);
			}
			return result;
		}

		/// <summary>
		/// Passes the string to StringManager.MakeString with an argument list that holds the
		/// player's own AID twice, and the type it reports is discarded. CompenIntrod and
		/// CompensRecomm texts go through this before display.
		/// </summary>
		private string MakeString_withMyName(string str)
		{
			ScriptNameType typeResult = ScriptNameType.StringName;
			List<long> list = new List<long>();
			list.Add(CSPlayer.Instance.GetAID());
			list.Add(CSPlayer.Instance.GetAID());
			return StringManager.Instance.MakeString(str.ToString(), list, 0L, 0L, out typeResult);
		}

		/// <summary>
		/// For CompensRecomm and CompenIntrod, the string is run through MakeString_withMyName. For
		/// RecommUser and Introduction it is returned as read.
		/// </summary>
		private string Onxxx_5355_LBL_FirstTitle(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			GUIManager.ReCommendTooltipType reCommendTooltipType = (GUIManager.ReCommendTooltipType)((int)KeyValue);
			string result;
			if (reCommendTooltipType != GUIManager.ReCommendTooltipType.RecommUser)
			{
				if (reCommendTooltipType != GUIManager.ReCommendTooltipType.CompenIntrod)
				{
					if (reCommendTooltipType != GUIManager.ReCommendTooltipType.CompensRecomm)
					{
						if (reCommendTooltipType != GUIManager.ReCommendTooltipType.Introduction)
						{
							result = null;
						}
						else
						{
							long varData_ = GetPlayerInfo().GetPlayerData(0L, 21178L);
							if (varData_ > 0L)
							{
								result = StringManager.Instance.GetString_KR(3900744L);
							}
							else
							{
								result = StringManager.Instance.GetString_KR(3900739L);
							}
						}
					}
					else
					{
						result = this.MakeString_withMyName(StringManager.Instance.GetString_KR(3900730L));
					}
				}
				else
				{
					result = this.MakeString_withMyName(StringManager.Instance.GetString_KR(3900734L));
				}
			}
			else
			{
				result = StringManager.Instance.GetString_KR(3900748L);
			}
			return result;
		}

		/// <summary>
		/// Follows the same branching as Onxxx_5355_LBL_FirstTitle, with the next string id for
		/// each case and MakeString_withMyName applied to the same two types.
		/// </summary>
		private string Onxxx_5355_LBL_FirstDesc1(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			GUIManager.ReCommendTooltipType reCommendTooltipType = (GUIManager.ReCommendTooltipType)((int)KeyValue);
			string result;
			if (reCommendTooltipType != GUIManager.ReCommendTooltipType.RecommUser)
			{
				if (reCommendTooltipType != GUIManager.ReCommendTooltipType.CompenIntrod)
				{
					if (reCommendTooltipType != GUIManager.ReCommendTooltipType.CompensRecomm)
					{
						if (reCommendTooltipType != GUIManager.ReCommendTooltipType.Introduction)
						{
							result = null;
						}
						else
						{
							long varData_ = GetPlayerInfo().GetPlayerData(0L, 21178L);
							if (varData_ > 0L)
							{
								result = StringManager.Instance.GetString_KR(3900745L);
							}
							else
							{
								result = StringManager.Instance.GetString_KR(3900740L);
							}
						}
					}
					else
					{
						result = this.MakeString_withMyName(StringManager.Instance.GetString_KR(3900731L));
					}
				}
				else
				{
					result = this.MakeString_withMyName(StringManager.Instance.GetString_KR(3900735L));
				}
			}
			else
			{
				result = StringManager.Instance.GetString_KR(3900749L);
			}
			return result;
		}

		/// <summary>
		/// CompensRecomm and CompenIntrod are passed through MakeString_withMyName. RecommUser
		/// returns its string as read, without that step.
		/// </summary>
		private string Onxxx_5355_LBL_FirstDesc2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			GUIManager.ReCommendTooltipType reCommendTooltipType = (GUIManager.ReCommendTooltipType)((int)KeyValue);
			string result;
			if (reCommendTooltipType != GUIManager.ReCommendTooltipType.RecommUser)
			{
				if (reCommendTooltipType != GUIManager.ReCommendTooltipType.CompenIntrod)
				{
					if (reCommendTooltipType != GUIManager.ReCommendTooltipType.CompensRecomm)
					{
						if (reCommendTooltipType != GUIManager.ReCommendTooltipType.Introduction)
						{
							result = null;
						}
						else
						{
							long varData_ = GetPlayerInfo().GetPlayerData(0L, 21178L);
							if (varData_ > 0L)
							{
								result = StringManager.Instance.GetString_KR(3900746L);
							}
							else
							{
								result = StringManager.Instance.GetString_KR(3900741L);
							}
						}
					}
					else
					{
						result = this.MakeString_withMyName(StringManager.Instance.GetString_KR(3900732L));
					}
				}
				else
				{
					result = this.MakeString_withMyName(StringManager.Instance.GetString_KR(3900736L));
				}
			}
			else
			{
				result = StringManager.Instance.GetString_KR(3900736L);
			}
			return result;
		}

		/// <summary>
		/// This third description is absent (null) for CompensRecomm, and for Introduction once
		/// player data 21178 is above 0. RecommUser and CompenIntrod share one string.
		/// </summary>
		private string Onxxx_5355_LBL_FirstDesc3(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			GUIManager.ReCommendTooltipType reCommendTooltipType = (GUIManager.ReCommendTooltipType)((int)KeyValue);
			string result;
			if (reCommendTooltipType != GUIManager.ReCommendTooltipType.RecommUser)
			{
				if (reCommendTooltipType != GUIManager.ReCommendTooltipType.CompenIntrod)
				{
					if (reCommendTooltipType != GUIManager.ReCommendTooltipType.CompensRecomm)
					{
						if (reCommendTooltipType != GUIManager.ReCommendTooltipType.Introduction)
						{
							result = null;
						}
						else
						{
							long varData_ = GetPlayerInfo().GetPlayerData(0L, 21178L);
							if (varData_ > 0L)
							{
								result = null;
							}
							else
							{
								result = StringManager.Instance.GetString_KR(3900742L);
							}
						}
					}
					else
					{
						result = null;
					}
				}
				else
				{
					result = StringManager.Instance.GetString_KR(3900737L);
				}
			}
			else
			{
				result = StringManager.Instance.GetString_KR(3900737L);
			}
			return result;
		}

		/// <summary>
		/// KeyValue is cast to a GUILD_AGITBLDG value. Index 0 asks GetStr5384_TLT_GAgitBldInfo for
		/// the title, and Onxxx_5384_LBL_Desc_01 asks for index 1.
		/// </summary>
		private string Onxxx_5384_LBL_Title(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return this.GetStr5384_TLT_GAgitBldInfo((LanvoTra.GUILD_AGITBLDG)((int)KeyValue), 0);
		}

		private string Onxxx_5384_LBL_Desc_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return this.GetStr5384_TLT_GAgitBldInfo((LanvoTra.GUILD_AGITBLDG)((int)KeyValue), 1);
		}

		/// <summary>
		/// Onxxx_5384_LBL_Desc_02 through Desc_04 always return an empty label.
		/// </summary>
		private string Onxxx_5384_LBL_Desc_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return string.Empty;
		}

		private string Onxxx_5384_LBL_Desc_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return string.Empty;
		}

		private string Onxxx_5384_LBL_Desc_04(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return string.Empty;
		}

		/// <summary>
		/// Onxxx_5385_LBL_Title and Desc_01 to Desc_03 map to indices 0 to 3 of
		/// GetStr5385_TLT_GAgitPropertyInfo for the GUILD_AGITBLDG value in KeyValue.
		/// </summary>
		private string Onxxx_5385_LBL_Title(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return this.GetStr5385_TLT_GAgitPropertyInfo((LanvoTra.GUILD_AGITBLDG)((int)KeyValue), 0);
		}

		private string Onxxx_5385_LBL_Desc_01(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return this.GetStr5385_TLT_GAgitPropertyInfo((LanvoTra.GUILD_AGITBLDG)((int)KeyValue), 1);
		}

		private string Onxxx_5385_LBL_Desc_02(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return this.GetStr5385_TLT_GAgitPropertyInfo((LanvoTra.GUILD_AGITBLDG)((int)KeyValue), 2);
		}

		private string Onxxx_5385_LBL_Desc_03(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return this.GetStr5385_TLT_GAgitPropertyInfo((LanvoTra.GUILD_AGITBLDG)((int)KeyValue), 3);
		}

		private string Onxxx_5291_TXF_GAreaNumber(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return KeyValue.ToString();
		}

		/// <summary>
		/// Returns no text and only sets the Enabled state. The button is disabled at value 1 or
		/// below, so on value 1 it cannot go lower, and it is enabled from 2 up.
		/// </summary>
		private string Onxxx_5291_BTN_LeftArrow(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (KeyValue <= 1L)
			{
				c.Enabled = false;
			}
			else
			{
				c.Enabled = true;
			}
			return null;
		}

		/// <summary>
		/// KeyVar is the upper bound. The button is enabled only while KeyValue is below it, so 4
		/// of 5 is enabled and 5 of 5 is disabled.
		/// </summary>
		private string Onxxx_5291_BTN_RightArrow(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (KeyValue < KeyVar)
			{
				c.Enabled = true;
			}
			else
			{
				c.Enabled = false;
			}
			return null;
		}

		/// <summary>
		/// For item KeyValue, the ITEM_DCP_GAINITEM field gives a second item id, and that item's
		/// ITEM_ICON is returned. KeyValue of 0 or below returns null.
		/// </summary>
		private string Onxxx_5596_BOX_GainItem(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result;
			if (KeyValue > 0L)
			{
				long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM", KeyValue);
				result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", cSVIntData);
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Returns the grade background of the same ITEM_DCP_GAINITEM item used by the icon
		/// resolver above.
		/// </summary>
		private string Onxxx_5596_PIC_GainItem(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result;
			if (KeyValue > 0L)
			{
				long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM", KeyValue);
				result = ItemSymbolicManager.Instance.GetItemGradeBgPath(cSVIntData);
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Shows the ITEM_DCP_GAINCOUNT field of item KeyValue as plain digits.
		/// </summary>
		private string Onxxx_5596_LBL_GainItemNum(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result;
			if (KeyValue > 0L)
			{
				result = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINCOUNT", KeyValue).ToString();
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// The fixed exp icon path is returned whenever KeyValue is positive. It does not depend on
		/// the item's exp value.
		/// </summary>
		private string Onxxx_5596_PIC_GainExp(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result;
			if (KeyValue > 0L)
			{
				result = "CompulsoryImg/Icon/Icon_64_Exp";
			}
			else
			{
				result = null;
			}
			return result;
		}

		private string Onxxx_5596_LBL_GainExpNum(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result;
			if (KeyValue > 0L)
			{
				long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINEXP", KeyValue);
				// The table value is doubled before display, so an ITEM_DCP_GAINEXP of 150 is
				// shown as "300".
				cSVIntData *= 2L;
				result = cSVIntData.ToString();
			}
			else
			{
				result = null;
			}
			return result;
		}
	}
}
