/*
 * Supplies text or image paths for the controls of several item, gem and commander panels, one
 * callback per control, all sharing one signature. Each callback reports through resultType
 * whether its string is label text or an image path. Most callbacks read an item (by EID or by
 * Item-table row) or a commander from CSPlayer, look up columns of the CSV "Item" or "CMDMastery"
 * tables, and compare requirements with what the player holds. Many of them also write to the
 * control itself, such as its text colour, background, alpha, visibility or enabled state, so the
 * visible result depends on these side effects as well as on the returned string. The
 * commander-mastery callbacks only read the GUIManager fields m_SacrificeResultCmdID,
 * m_SacrificeCmdID1 to m_SacrificeCmdID4, m_TargetCmdID and m_MaterialCmdID.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

namespace MelbeTra
{
	public partial class GUIManager
	{
		/// <summary>
		/// keyValue is treated as an item EID (the EID_VALUE description type), and the ability
		/// text is built entirely by CSItemBasicInfo. KeyVar and row are ignored.
		/// </summary>
		private string Onxxx_5366_LBL_StrengthenProperty(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return CSItemBasicInfo.Instance.GetStringOfitemAbility(c, keyValue, CSItemBasicInfo.ItemDescType.EID_VALUE);
		}

		private string Onxxx_5366_LBL_StrengthenPrice(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string text = string.Empty;
			// The item is looked up only to decide whether to show the fixed caption, so a missing
			// EID gives an empty label.
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(keyValue);
			if (itemByEID != null)
			{
				text = StringManager.Instance.GetString_KR(3900209);
			}
			return text;
		}

		private string Onxxx_5366_LBL_StrengthenPriceNumber(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string text = string.Empty;
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(keyValue);
			if (itemByEID != null)
			{
				long num = 0L;
				// The value stored under 22303 is used throughout this file as the item's row key
				// in the Item table. The value under 22305 is passed on as the second argument of
				// the silver-cost lookup.
				itemByEID.GetData(22303L, out num);
				long num2 = 0L;
				itemByEID.GetData(22305L, out num2);
				long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", num);
				// The grade read from the table is cast to ItemGradeGlobalInfo, so the table value
				// has to match that enum's numbering.
				text = CSItemBasicInfo.Instance.GetStrengthItemSilverValue((ItemComponent.ItemGradeGlobalInfo)itemGrade, num2).ToString();
			}
			return text;
		}

		/// <summary>
		/// Text appears only for item types where IsView_MaxEnchant is true. Any other type, or a
		/// missing item, returns an empty string and leaves the colour as it was.
		/// </summary>
		private string Onxxx_5366_LBL_StrengthenEnchantCount(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(keyValue);
			if (itemByEID != null)
			{
				long varNewValue = itemByEID.GetVarValue(22303L);
				LanvoTra.ItemType itemType = CSItemBasicInfo.GetItemType(varNewValue);
				if (CSItemBasicInfo.Instance.IsView_MaxEnchant(itemType))
				{
					long num = CSItemBasicInfo.Instance.GetMaxEnchantLevelOfItem(itemByEID);
					// A positive maximum is shown as "caption: N" in dark orange; for example, 3
					// gives "<caption>: 3". Zero or a negative value switches to dark pink and a
					// different fixed message. The colour is written into the control's style, so
					// it stays until a later call sets it again.
					if (num > 0L)
					{
						c.Style.normal.textColor = CSColors.DarkOrangeColor;
						return StringManager.Instance.GetString_KR(3900322) + ": " + num;
					}
					c.Style.normal.textColor = CSColors.DarkPinkColor;
					return StringManager.Instance.GetString_KR(3900470);
				}
			}
			return string.Empty;
		}

		private string Onxxx_5930_BOX_MaterialGrade(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			// keyValue is an item EID looked up through the two-argument GetItemByEID overload.
			// KeyVar is the material slot number, and only positive slots reach the table lookup.
			if (keyValue > 0L)
			{
				ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(0L, keyValue);
				if (itemByEID != null)
				{
					long setID = itemByEID.GetID();
					if (KeyVar > 0L)
					{
						// The column name is built from a prefix that depends on revive mode plus
						// the slot number. For example, slot 2 outside revive mode reads
						// "ITEM_TSEND_MATITEM_2". The column holds the material's item ID, which
						// the shared grade helper then resolves with KeyVar 0.
						string text;
						if (!GUIManager.IsReviveMode)
						{
							text = "ITEM_TSEND_MATITEM_" + KeyVar;
						}
						else
						{
							text = "ITEM_REVIVE_MATITEM_" + KeyVar;
						}
						long varValue = CSVDataParser.Instance.GetCSVIntData("Item", text, setID);
						return Onxxx_ItemID_BOX_ItemGradeImg(c, 0L, varValue, out resultType, row);
					}
				}
			}
			// Null is returned for a non-positive key, a missing item, or slot 0 or lower.
			return null;
		}

		private string Onxxx_5930_BOX_MaterialIcon(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			if (keyValue > 0L)
			{
				ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(0L, keyValue);
				if (itemByEID != null)
				{
					long setID = itemByEID.GetID();
					if (KeyVar > 0L)
					{
						// The column is chosen exactly as in the material-grade callback, so the
						// icon and its grade frame describe the same material.
						string text;
						if (!GUIManager.IsReviveMode)
						{
							text = "ITEM_TSEND_MATITEM_" + KeyVar;
						}
						else
						{
							text = "ITEM_REVIVE_MATITEM_" + KeyVar;
						}
						long varValue = CSVDataParser.Instance.GetCSVIntData("Item", text, setID);
						return Onxxx_ItemID_BOX_ItemIconImg(c, 0L, varValue, out resultType, row);
					}
					// Slot 0 outside revive mode is a fixed iron icon path rather than a table
					// entry. In revive mode, slot 0 falls through to null.
					if (KeyVar == 0L && !GUIManager.IsReviveMode)
					{
						return "CompulsoryImg/Icon/Icon_64_Iron";
					}
				}
			}
			return null;
		}

		private string Onxxx_5930_LBL_MaterialCount(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string text = string.Empty;
			// The callback writes through BitLabel's style, so any other control type gets null
			// and no colour change.
			BitLabel bitLabel = c as BitLabel;
			if (bitLabel == null)
			{
				return null;
			}
			if (keyValue > 0L)
			{
				// The flag records whether the player holds enough of the requirement. It stays
				// false when the item is missing, which still recolours the label (to the active
				// colour) even though the text stays empty.
				bool flag = false;
				ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(0L, keyValue);
				if (itemByEID != null)
				{
					long setID = itemByEID.GetID();
					if (KeyVar > 0L)
					{
						string text2;
						if (!GUIManager.IsReviveMode)
						{
							text2 = "ITEM_TSEND_MATITEM_" + KeyVar;
						}
						else
						{
							text2 = "ITEM_REVIVE_MATITEM_" + KeyVar;
						}
						long varValue = CSVDataParser.Instance.GetCSVIntData("Item", text2, setID);
						string text3;
						if (!GUIManager.IsReviveMode)
						{
							text3 = "ITEM_TSEND_MATITEM_COUNT_" + KeyVar;
						}
						else
						{
							text3 = "ITEM_REVIVE_MATITEM_COUNT_" + KeyVar;
						}
						// The required amount comes from a matching "_COUNT_" column for the same
						// slot and mode. The owned amount is found with GetItemAmountTID on the
						// material's item ID.
						long num = CSVDataParser.Instance.GetCSVIntData("Item", text3, setID);
						long itemAmountTID = CSItemBasicInfo.Instance.GetItemAmountTID(varValue);
						// Equality counts as enough. For example, needing 5 and owning 5 sets the
						// flag, and the label shows 5 formatted by GetString_Currency.
						if (itemAmountTID >= num)
						{
							flag = true;
						}
						text = CSUtils.Instance.GetString_Currency(num);
					}
					else if (KeyVar == 0L)
					{
						if (GUIManager.IsReviveMode)
						{
							return null;
						}
						// Slot 0 compares the ITEM_TSEND_IRON requirement with the player value
						// read under 21026, using the same at-least rule.
						long num3 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TSEND_IRON", setID);
						long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21026L);
						if (playerData >= num3)
						{
							flag = true;
						}
						text = CSUtils.Instance.GetString_Currency(num3);
					}
				}
				// Here the hover colour marks an affordable requirement and the active colour
				// marks a shortfall. When keyValue is not positive, the label keeps its colour and
				// shows an empty string.
				if (flag)
				{
					bitLabel.Style.normal.textColor = bitLabel.Style.hover.textColor;
				}
				else
				{
					bitLabel.Style.normal.textColor = bitLabel.Style.active.textColor;
				}
			}
			return text;
		}

		private string Onxxx_5362_PIC_InItem(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			// keyValue is an Item-table row here, not an EID. Only a BitBox has its alpha changed.
			if (c is BitBox)
			{
				long setID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", keyValue);
				GUITAB current = StrengthenGemViewController.Instance.GetTab_Current(c.ParentWindow);
				BitBox bitBox = (BitBox)c;
				bool isAlpha;
				// IsAlpha is assigned on every call, so a value set for an earlier item does not
				// remain. It is true only on TAB_COMMON when ITEM_MYTH_GRADE is 1 or more; every
				// other tab clears it.
				if (current == GUITAB.TAB_COMMON)
				{
					isAlpha = (setID >= 1L);
				}
				else
				{
					isAlpha = false;
				}
				bitBox.IsAlpha = isAlpha;
			}
			// The icon path itself comes from the shared item-icon helper, which also sets
			// resultType.
			return Onxxx_ItemID_BOX_ItemIconImg(c, KeyVar, keyValue, out resultType, row);
		}

		private string Onxxx_5362_BOX_InItemGrade(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			// This uses the same alpha rule as the in-item icon, so the icon and its grade frame
			// fade together.
			if (c is BitBox)
			{
				long setID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", keyValue);
				GUITAB current = StrengthenGemViewController.Instance.GetTab_Current(c.ParentWindow);
				BitBox bitBox = (BitBox)c;
				bool isAlpha;
				if (current == GUITAB.TAB_COMMON)
				{
					isAlpha = (setID >= 1L);
				}
				else
				{
					isAlpha = false;
				}
				bitBox.IsAlpha = isAlpha;
			}
			return Onxxx_ItemID_BOX_ItemGradeImg(c, KeyVar, keyValue, out resultType, row);
		}

		private string Onxxx_5362_BOX_InItemNew(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			BitWindow window = this.GetWindow(c);
			if (window != null)
			{
				// The row and column of this cell are parsed from the parent control's name and
				// used to fetch the cell's SortingData from the gem-kind table.
				BitTextureTable controlByType = window.GetControlByType<BitTextureTable>("5362_TXT_KindOfGem");
				int num;
				int num2;
				BitTextureTable.GetRowColumnFromName(c.Parent.name, out num, out num2);
				SortingData sortingData;
				if (controlByType.GetSortData(num, num2, out sortingData))
				{
					// The cell is highlighted with the onNormal background only when par4 is
					// positive and equals KeyVar; otherwise the background is cleared. The
					// callback always returns null, so only this background change is visible.
					if (sortingData.par4 > 0L && sortingData.par4 == KeyVar)
					{
						c.Style.normal.background = c.Style.onNormal.background;
					}
					else
					{
						c.Style.normal.background = null;
					}
				}
			}
			return null;
		}

		private string Onxxx_5362_LBL_InHoldUseCmd(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			string result = string.Empty;
			BitWindow window = this.GetWindow(c);
			if (window != null)
			{
				BitTextureTable controlByType = window.GetControlByType<BitTextureTable>("5362_TXT_HoldingGem");
				if (controlByType != null)
				{
					int num;
					int num2;
					BitTextureTable.GetRowColumnFromName(c.Parent.name, out num, out num2);
					SortingData sortingData;
					// For a holding-gem cell whose par5 is positive, par4 is used as a commander
					// ID for both the name and its colour. Every other case leaves the text empty
					// and the colour as it was.
					if (controlByType.GetSortData(num, num2, out sortingData) && sortingData.par5 > 0L)
					{
						result = this.GetCommanderName(sortingData.par4);
						c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByOriginID(sortingData.par4);
					}
				}
			}
			// resultType is assigned just before the single return, which satisfies the
			// out-parameter rule on every path.
			resultType = ScriptNameType.StringName;
			return result;
		}

		private string Onxxx_5362_BOX_ReqPowder(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			if (keyValue > 0L)
			{
				// ITEM_CRV_MATRL of the row keyValue gives the material's item ID, and its
				// ITEM_ICON column is the image path.
				long setID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_MATRL", keyValue);
				return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", setID);
			}
			return null;
		}

		private string Onxxx_5362_LBL_ReqPowder(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (keyValue > 0L)
			{
				long setID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_MATRL", keyValue);
				// The same material ID is used to fetch the localised name from ITEM_NAME.
				return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", setID);
			}
			return null;
		}

		/// <summary>
		/// Builds "owned/required". For example, owning 3 of 5 gives "3/5" in the focused colour.
		/// With no owned material item, the owned count stays 0 and the colour is focused. A
		/// non-positive key gives "0/0" with the colour unchanged.
		/// </summary>
		private string Onxxx_5362_LBL_ReqPowderConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num = 0L;
			long num2 = 0L;
			if (keyValue > 0L)
			{
				long num3 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_MATRL", keyValue);
				num = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_COUNT", keyValue);
				ItemComponent firstItem = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetFirstItem(num3);
				if (firstItem != null)
				{
					// The owned count is the value under 22310 on the nation's first item with the
					// material ID.
					firstItem.GetData(22310L, out num2);
					if (num2 < num)
					{
						c.Style.normal.textColor = c.Style.focused.textColor;
					}
					else
					{
						c.Style.normal.textColor = c.Style.active.textColor;
					}
				}
				else
				{
					c.Style.normal.textColor = c.Style.focused.textColor;
				}
			}
			return num2.ToString() + '/' + num.ToString();
		}

		private string Onxxx_5362_LBL_ReqSilverConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (keyValue > 0L)
			{
				// The player value under 21021 is compared with ITEM_CRV_REQ_SILVER. Unlike the
				// material-count label, here focused marks a shortfall and active marks enough.
				// The text is always the undiscounted requirement.
				long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21021L);
				long num = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_REQ_SILVER", keyValue);
				if (playerData < num)
				{
					c.Style.normal.textColor = c.Style.focused.textColor;
				}
				else
				{
					c.Style.normal.textColor = c.Style.active.textColor;
				}
				return CSUtils.Instance.GetString_Currency(num);
			}
			return "0";
		}

		private string Onxxx_5362_LBL_ChangeGemAbility(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			// keyValue is read as an item EID.
			return CSItemBasicInfo.Instance.GetStringOfitemAbility(c, keyValue, CSItemBasicInfo.ItemDescType.EID_VALUE);
		}

		private string Onxxx_5362_LBL_MythDesc(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			// keyValue is read as an Item-table ID (ID_VALUE) instead of an EID.
			return CSItemBasicInfo.Instance.GetStringOfitemAbility(c, keyValue, CSItemBasicInfo.ItemDescType.ID_VALUE);
		}

		/// <summary>
		/// keyValue is an Item-table row. The returned path and resultType come from the shared
		/// item-icon helper.
		/// </summary>
		private string Onxxx_5362_PIC_MaterialItem(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (c is BitBox)
			{
				long num = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", keyValue);
			}
			return Onxxx_ItemID_BOX_ItemIconImg(c, KeyVar, keyValue, out resultType, row);
		}

		/// <summary>
		/// The returned path and resultType come from the shared grade-image helper.
		/// </summary>
		private string Onxxx_5362_BOX_MaterialItemGrade(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			if (c is BitBox)
			{
				long num = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", keyValue);
			}
			return Onxxx_ItemID_BOX_ItemGradeImg(c, KeyVar, keyValue, out resultType, row);
		}

		private string Onxxx_ItemID_BOX_SlotItemIconImg(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result = null;
			// keyValue is an EID. Its 22303 value is the Item row whose ITEM_ICON is returned, and
			// a missing item gives null.
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(keyValue);
			if (itemByEID != null)
			{
				long setID = 0L;
				itemByEID.GetData(22303L, out setID);
				result = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", setID);
			}
			return result;
		}

		private string Onxxx_ItemID_BOX_SlotItemGradeImg(BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string result = null;
			// The same row is turned into a grade background path by ItemSymbolicManager.
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(keyValue);
			if (itemByEID != null)
			{
				long num = 0L;
				itemByEID.GetData(22303L, out num);
				result = ItemSymbolicManager.Instance.GetItemGradeBgPath(num);
			}
			return result;
		}

		private string Onxxx_5362_BOX_GainItem(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(KeyValue);
			if (itemByEID != null)
			{
				long num = 0L;
				itemByEID.GetData(22303L, out num);
				// ITEM_DCP_GAINITEM of the item's row is the item ID whose grade background is
				// shown.
				long setID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM", num);
				return ItemSymbolicManager.Instance.GetItemGradeBgPath(setID);
			}
			return null;
		}

		private string Onxxx_5362_PIC_GainItem(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(KeyValue);
			if (itemByEID != null)
			{
				long num = 0L;
				itemByEID.GetData(22303L, out num);
				// The first gained item's icon, taken from the same ITEM_DCP_GAINITEM column.
				long setID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM", num);
				return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", setID);
			}
			return null;
		}

		private string Onxxx_5362_LBL_GainItemNum(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(KeyValue);
			if (itemByEID != null)
			{
				long num = 0L;
				itemByEID.GetData(22303L, out num);
				// The count is returned even when it is zero, giving "0"; only a missing item
				// yields null.
				long num2 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINCOUNT", num);
				return num2.ToString();
			}
			return null;
		}

		private string Onxxx_5362_BOX_GainItem2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(KeyValue);
			if (itemByEID != null)
			{
				long num = 0L;
				itemByEID.GetData(22303L, out num);
				// The second gained item's grade frame is shown whether or not ITEM_DCP_GAINCOUNT2
				// is positive.
				long setID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM2", num);
				return ItemSymbolicManager.Instance.GetItemGradeBgPath(setID);
			}
			return null;
		}

		private string Onxxx_5362_PIC_GainItem2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(KeyValue);
			if (itemByEID != null)
			{
				long num = 0L;
				itemByEID.GetData(22303L, out num);
				long num2 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINITEM2", num);
				long num3 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINCOUNT2", num);
				// A positive second count shows that item's icon. A zero count, or a missing item,
				// falls back to the lock image.
				if (num3 > 0L)
				{
					return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", num2);
				}
			}
			return "CompulsoryImg/UI/Box_Lock_01";
		}

		private string Onxxx_5362_LBL_GainItemNum2(BitControl c, long KeyVar, long KeyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(KeyValue);
			if (itemByEID != null)
			{
				long num = 0L;
				itemByEID.GetData(22303L, out num);
				long num2 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_DCP_GAINCOUNT2", num);
				// A zero second count gives null, matching the lock image shown by the picture
				// callback.
				if (num2 > 0L)
				{
					return num2.ToString();
				}
			}
			return null;
		}

		private string Onxxx_5520_BOX_MythReqItem_01(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			if (keyValue > 0L)
			{
				// This is the same material-icon lookup as the 5362 powder box.
				long setID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_MATRL", keyValue);
				return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", setID);
			}
			return null;
		}

		private string Onxxx_5520_LBL_MythReqItem_01(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long num;
			string arg;
			// CSItemBasicInfo returns both the required count (num) and the text appended after
			// the material name, so the colour check uses the same count that the text shows.
			CSItemBasicInfo.Instance.GetString_Cost_Jewel_Material(KeyVar, keyValue, out num, out arg);
			long setID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_MATRL", keyValue);
			string text = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", setID);
			text = text + " " + arg;
			ItemComponent firstItem = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetFirstItem(setID);
			if (firstItem != null)
			{
				long varValue = firstItem.GetVarValue(22310L);
				// As in the powder label, focused marks fewer than required or none held, and
				// active marks enough.
				if (varValue < num)
				{
					c.Style.normal.textColor = c.Style.focused.textColor;
				}
				else
				{
					c.Style.normal.textColor = c.Style.active.textColor;
				}
			}
			else
			{
				c.Style.normal.textColor = c.Style.focused.textColor;
			}
			return text;
		}

		/// <summary>
		/// Always returns an empty label.
		/// </summary>
		private string Onxxx_5520_LBL_MythScratch_01(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			return result;
		}

		private string Onxxx_5520_BOX_MythReqItem_02(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			// A fixed image path, independent of both keys.
			return "CompulsoryImg/Icon/Icon_64_Silver";
		}

		private string Onxxx_5520_LBL_MythReqItem_02(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			// Here KeyVar is the EID of the item being worked on, and keyValue is the
			// requirement's Item row.
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(KeyVar);
			if (itemByEID != null)
			{
				long varValue = itemByEID.GetVarValue(22303L);
				long num = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_REQ_SILVER", keyValue);
				long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21021L);
				string arg = null;
				// When IsEqual_Field_Jewel matches the item's row to keyValue, the cost is
				// discounted before it is formatted and compared. The colour therefore reflects
				// the discounted amount.
				if (CSItemBasicInfo.Instance.IsEqual_Field_Jewel(varValue, keyValue))
				{
					num = CSItemBasicInfo.Instance.GetCost_Jewel_Discount(num);
					arg = CSUtils.Instance.GetString_Currency(num);
				}
				else
				{
					arg = CSUtils.Instance.GetString_Currency(num);
				}
				if (playerData < num)
				{
					c.Style.normal.textColor = c.Style.focused.textColor;
				}
				else
				{
					c.Style.normal.textColor = c.Style.active.textColor;
				}
				return arg;
			}
			// A missing item gives "0" with the colour unchanged.
			return "0";
		}

		private string Onxxx_5520_LBL_MythScratch_02(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			// Always returns an empty label.
			return string.Empty;
		}

		private string Onxxx_5362_LBL_MythSlotProperty(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			return CSItemBasicInfo.Instance.GetStringOfitemAbility(c, keyValue, CSItemBasicInfo.ItemDescType.EID_VALUE);
		}

		private string Onxxx_5362_LBL_MythSlotDesc(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			// A filled slot (positive key) shows nothing; an empty slot shows a fixed message.
			if (keyValue > 0L)
			{
				return string.Empty;
			}
			return StringManager.Instance.GetString_KR(1186);
		}

		/// <summary>
		/// Enabled is set on every call and false is the default. The button is enabled only when
		/// the item and the nation's material item both exist and both the material count and the
		/// player value meet the requirements.
		/// </summary>
		private string Onxxx_5362_BTN_MythApply(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			bool flag = false;
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(KeyVar);
			if (itemByEID != null)
			{
				long num = itemByEID.GetVarValue(22303L);
				long setID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_MATRL", keyValue);
				ItemComponent firstItem = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetFirstItem(setID);
				if (firstItem != null)
				{
					long varValue = firstItem.GetVarValue(22310L);
					long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21021L);
					long num2 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_COUNT", keyValue);
					long num3 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_REQ_SILVER", keyValue);
					long setID2 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_CRV_UMATRL", keyValue);
					// When the item's row equals ITEM_CRV_UMATRL, both the silver and the count
					// requirements are discounted. For example, the material check then uses the
					// discounted count instead of ITEM_CRV_COUNT directly.
					if (num == setID2)
					{
						num3 = CSItemBasicInfo.Instance.GetCost_Jewel_Discount(num3);
						num2 = CSItemBasicInfo.Instance.GetCost_Jewel_Discount(num2);
					}
					// Both tests are at-least comparisons, so owning exactly the required amounts
					// enables the button.
					if (varValue >= num2 && playerData >= num3)
					{
						flag = true;
					}
				}
			}
			c.Enabled = flag;
			return StringManager.Instance.GetString_KR(3900306);
		}

		private string Onxxx_5362_BTN_Change(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(keyValue);
			if (itemByEID != null)
			{
				long num = 0L;
				itemByEID.GetData(22303L, out num);
				long num2 = 0L;
				itemByEID.GetData(22304L, out num2);
				long itemGrade = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", num);
				long num3 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MYTH_GRADE", num);
				// The cost is computed from the Item-table grade and ITEM_MYTH_GRADE, then joined
				// to the caption with four spaces. Without an item, only the caption is shown.
				return CSItemBasicInfo.Instance.GetChangeGemGold((ItemComponent.ItemGradeGlobalInfo)itemGrade, num3).ToString() + "    " + StringManager.Instance.GetString_KR(3900516);
			}
			return StringManager.Instance.GetString_KR(3900516);
		}

		private string Onxxx_5361_LBL_TotalSlotExp(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			// The total comes from GetProvideTotalExp and is formatted with currency grouping.
			long provideTotalExp = this.GetProvideTotalExp();
			return CSUtils.Instance.GetString_Currency(provideTotalExp);
		}

		private string Onxxx_5361_LBL_CurExp(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			int num = 0;
			// GetPlusMasteryCmdValue returns the current value and writes the maximum to num.
			int num2 = this.GetPlusMasteryCmdValue(out num);
			Commander commander = CSPlayer.Instance.GetCommander(this.m_SacrificeResultCmdID);
			if (commander != null)
			{
				long num3 = 0L;
				commander.GetData(22173L, out num3);
				long num4 = 0L;
				commander.GetData(22183L, out num4);
				// When the result commander's value under 22173 is 10 or more, the label shows
				// full, for example "100/100". Otherwise it shows the computed value, such as
				// "40/100".
				if (num3 >= 10L)
				{
					num2 = num;
				}
			}
			return CSUtils.Instance.GetString_Currency(num2) + "/" + CSUtils.Instance.GetString_Currency(num);
		}

		private string Onxxx_5361_LBL_CurLevel(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (keyValue > 0L)
			{
				// Shows the bracketed caption only when a commander is set.
				return "[" + StringManager.Instance.GetString_KR(3900636) + "]";
			}
			return string.Empty;
		}

		private string Onxxx_5361_LBL_InState(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			// The background is reset to onActive first, so a non-positive key or an unmatched ID
			// never keeps an earlier highlight.
			c.Style.normal.background = c.Style.onActive.background;
			if (keyValue > 0L)
			{
				long num = keyValue;
				// The checks run in order: result commander, then sacrifices 1 to 4, then target,
				// then material. An ID that appears in two fields takes the first match. Result
				// and target use the active background; sacrifices and material use the focused
				// background and share one caption.
				if (this.m_SacrificeResultCmdID == num)
				{
					c.Style.normal.background = c.Style.active.background;
					return StringManager.Instance.GetString_KR(3900642);
				}
				if (this.m_SacrificeCmdID1 == num || this.m_SacrificeCmdID2 == num || this.m_SacrificeCmdID3 == num || this.m_SacrificeCmdID4 == num)
				{
					c.Style.normal.background = c.Style.focused.background;
					return StringManager.Instance.GetString_KR(3900638);
				}
				if (this.m_TargetCmdID == num)
				{
					c.Style.normal.background = c.Style.active.background;
					return StringManager.Instance.GetString_KR(3901114);
				}
				if (this.m_MaterialCmdID == num)
				{
					c.Style.normal.background = c.Style.focused.background;
					return StringManager.Instance.GetString_KR(3900638);
				}
				c.Style.normal.background = c.Style.onActive.background;
				return string.Empty;
			}
			return null;
		}

		private string Onxxx_5361_LBL_ResultEmpty(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (keyValue > 0L)
			{
				// A filled slot hides the control. An empty one shows the bracketed caption.
				c.Visible = false;
				return string.Empty;
			}
			return "[" + StringManager.Instance.GetString_KR(3900639) + "]";
		}

		private string Onxxx_5361_LBL_SlotEmpty(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (keyValue > 0L)
			{
				// This follows the same hide-when-filled rule as the result placeholder, with a
				// different caption.
				c.Visible = false;
				return string.Empty;
			}
			return "[" + StringManager.Instance.GetString_KR(3900638) + "]";
		}

		private string Onxxx_5361_BOX_NextCmdEnchant(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			if (keyValue > 0L)
			{
				Commander commander = CSPlayer.Instance.GetCommander(keyValue);
				if (commander != null)
				{
					long num = 0L;
					commander.GetData(22173L, out num);
					// The next mastery row is the commander's 22173 value plus
					// GetExpPlusMasteryPoint, plus one. For example, 3 plus 2 reads CMDMastery row
					// 6. A missing commander falls back to a fixed image.
					num += this.GetExpPlusMasteryPoint(keyValue);
					return CSVDataParser.Instance.GetCSVData("CMDMastery", "CMDMSTR_ICON", num + 1L);
				}
			}
			return "CompulsoryImg/UI/Heart_Null";
		}

		private string Onxxx_5361_LBL_NextLevel(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (keyValue > 0L)
			{
				// Shows the bracketed caption only when a commander is set.
				return "[" + StringManager.Instance.GetString_KR(3900637) + "]";
			}
			return string.Empty;
		}

		private string Onxxx_5361_LBL_NextRating(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			if (keyValue > 0L)
			{
				Commander commander = CSPlayer.Instance.GetCommander(keyValue);
				if (commander != null)
				{
					long num = 0L;
					commander.GetData(22173L, out num);
					// The name uses the same next-row arithmetic as the icon, so the two stay in
					// step.
					num += this.GetExpPlusMasteryPoint(keyValue);
					result = CSVDataParser.Instance.GetKoreanName("CMDMastery", "CMDMSTR_NAME", num + 1L);
				}
			}
			return result;
		}

		private string Onxxx_5361_LBL_NextStr(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			if (keyValue > 0L)
			{
				long num;
				long num2;
				long num3;
				// GetMasteryCommanderBasicValue yields three values. This label shows the first,
				// and the two labels below show the second and third; each label makes its own
				// call.
				this.GetMasteryCommanderBasicValue(keyValue, out num, out num2, out num3);
				result = StringManager.Instance.GetString_KR(3900633) + " : " + num.ToString();
			}
			return result;
		}

		private string Onxxx_5361_LBL_NextInt(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			if (keyValue > 0L)
			{
				long num;
				long num2;
				long num3;
				this.GetMasteryCommanderBasicValue(keyValue, out num, out num2, out num3);
				// Shows the second of the three basic values.
				result = StringManager.Instance.GetString_KR(3900634) + " : " + num2.ToString();
			}
			return result;
		}

		private string Onxxx_5361_LBL_NextWil(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string result = string.Empty;
			if (keyValue > 0L)
			{
				long num;
				long num2;
				long num3;
				this.GetMasteryCommanderBasicValue(keyValue, out num, out num2, out num3);
				// Shows the third of the three basic values.
				result = StringManager.Instance.GetString_KR(3900635) + " : " + num3.ToString();
			}
			return result;
		}

		private string Onxxx_5361_GAU_CurGauge(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			int num = 0;
			int num2 = this.GetPlusMasteryCmdValue(out num);
			// The current value is capped at the maximum before the full-bar rule is applied. For
			// example, 130 of 100 draws as 100.
			if (num2 > num)
			{
				num2 = num;
			}
			Commander commander = CSPlayer.Instance.GetCommander(this.m_SacrificeResultCmdID);
			if (commander != null)
			{
				long num3 = 0L;
				commander.GetData(22173L, out num3);
				long num4 = 0L;
				commander.GetData(22183L, out num4);
				// This uses the same 22173 threshold as the experience label, so the bar fills
				// whenever that label shows full.
				if (num3 >= 10L)
				{
					num2 = num;
				}
			}
			// Only a BitGauge is updated, and UpdateGaugeBar sets resultType itself. Any other
			// control gets null as plain text.
			if (c is BitGauge)
			{
				return this.UpdateGaugeBar((BitGauge)c, out resultType, num2, num);
			}
			resultType = ScriptNameType.StringName;
			return null;
		}
	}
}
