/*
 * Supplies the text and image callbacks for controls in the GUI windows numbered 5202, 5568, 5554,
 * 5421, 5325, 6012, 5322, 5326 and 5576. Each method receives the control, two keys and a row. It
 * sets resultType to say whether the returned string is display text or an image path, and it may
 * also change the control's visibility, enabled state, text colour or background. Handlers inside
 * table cells parse their row and column from the parent control's name, then read SortingData
 * from the window's BitTextureTable to get extra keys. Values come from singletons: CSPlayer
 * player data, CSV tables read through CSVDataParser, the TradeManager's listings, and
 * StringManager strings looked up by numeric id. The 5576 handlers treat keyValue as a trade key,
 * and the listing's STATUS decides which of the buy, waiting, hold and free buttons show.
 */
using PlayerData = LanvoTra.PlayerData;
using System;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
    public partial class GUIManager
    {
		/// <summary>
		/// Item count label for window 5202. keyValue only decides, through IsOverlapItemCounts,
		/// whether the label is visible. The count itself comes from the nation inventory entry
		/// named by the KeyValue and par3 stored in the gear table's sort data for this cell.
		/// Returns null when the label is hidden or when the window, table, sort data or item
		/// lookup fails.
		/// </summary>
		private string Onxxx_5202_LBL_ItemCount(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			
			if(CSItemBasicInfo.Instance.IsOverlapItemCounts(keyValue))
            {
				c.Visible = true;
				BitWindow theWindow = GetWindow(c);
				if(theWindow != null)
                {
					BitTextureTable theTable = theWindow.GetControlByType<BitTextureTable>("5202_TXT_Gear");
					if (theTable != null)
                    {
						// The parent's name encodes the cell position, so this label must sit
						// directly inside a cell of the 5202_TXT_Gear table.
						int row_ = BitTextureTable.GetRowFromName(c.Parent.name);
						int col_ = BitTextureTable.GetColumnFromName(c.Parent.name);
						SortingData sortingData;
						if (theTable.GetSortData(row_, col_, out sortingData))
						{
							long KeyValue = sortingData.KeyValue;
							long par3 = sortingData.par3;
							// Player info 0 is queried here, so the inventory read is the local
							// nation's, not one chosen by keyValue.
							PlayerData.ItemComponent itemData = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation().GetItem(KeyValue,par3);
							if(itemData != null)
                            {
								long itemCount;
								// COUNT is read into a long and then formatted by
								// GetString_Currency, so large counts get currency-style grouping.
								itemData.GetData((int)PlayerData.ItemData.COUNT, out itemCount);
								return CSUtils.Instance.GetString_Currency(itemCount);
							}
						}
					}
                }
            }
            else
            {
				c.Visible = false;
            }
			return null;
		}

		/// <summary>
		/// Sort button caption. A positive keyValue is written as a number followed by string
		/// 3900596, so 3 gives "3" plus that string. Zero or a negative key falls back to string
		/// 3900210 alone.
		/// </summary>
		private string Onxxx_5202_BTN_Sort(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (keyValue > 0)
			{
				return keyValue + LanvoTra.StringManager.Instance.GetString_KR(3900596);
			}

			return LanvoTra.StringManager.Instance.GetString_KR(3900210);
		}
		
		/// <summary>
		/// Sets the control's background to the grade background of item keyValue and returns an
		/// empty string, so only the image shows. A key that is not positive leaves the previous
		/// background in place.
		/// </summary>
		private string Onxxx_5568_LBL_ItemDeco(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = string.Empty;
			if (keyValue > 0)
			{
				string sz_IconPath = ItemSymbolicManager.Instance.GetGainItemGradeBgPath(keyValue);
				c.Style.normal.background = ImgFactory.LoadImage(sz_IconPath);
			}
			return sz_;
		}

		/// <summary>
		/// Shows KeyVar as a formatted count only when it is above 1. A value of 1 or less returns
		/// null, so no count text appears.
		/// </summary>
		private string Onxxx_5568_LBL_ItemCount(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (KeyVar > 1)
			{
				return CSUtils.Instance.GetString_Currency(KeyVar);
			}

			return null;
		}

		/// <summary>
		/// Disposition label for commander keyValue. GetDisposInCMD fills a formation state ID and
		/// a count. The formation name from the Formation table is cut to its first word, and the
		/// remaining count is appended when count exceeds 1. Returns an empty string when the key
		/// or stateID is not positive.
		/// </summary>
		private string Onxxx_5554_LBL_GeneralDisPos(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = string.Empty;
			if(keyValue > 0)
			{
				long stateID, count;
				CSPlayer.Instance.GetDisposInCMD(keyValue, out stateID, out count);

				if(stateID > 0)
				{
					string temp = LanvoTra.StringManager.Instance.GetStringFromCSVTable("Formation", "FORM_NAME", stateID);

					// temp2[0] is the text before the first space, or the whole name when it
					// contains no space.
					var temp2 = temp.Split(' ');
					if(temp2 != null && temp2.Length > 0)
						sz_ = temp2[0];
					else
						sz_ = temp;

					// The appended number is count minus one. For example, a count of 3 gives the
					// first word, two spaces, string 3900439, a space, then 2.
					if (count > 1)
						sz_ += "  " + LanvoTra.StringManager.Instance.GetString_KR(3900439) + " " + (count - 1);
				}
			}

			return sz_;

		}

		/// <summary>
		/// Halidom set list entry: the set's name from the HalidomSet table, followed by
		/// "(gathered/max)". The gathered count comes from the local nation's GetHalidomSetCount,
		/// and the maximum comes from GlobalVar.CONST_MAX_BALLIDOMCOUNT. For example, 2 collected
		/// gives "Name(2/max)". A key that is not positive yields an empty string.
		/// </summary>
		private string Onxxx_5421_LST_HalidomList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			string sz_ = string.Empty;
			long maxGather = GlobalVar.CONST_MAX_BALLIDOMCOUNT;
			long gather = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetHalidomSetCount(keyValue);
			if (keyValue > 0)
			{
				sz_ = CSVDataParser.Instance.GetKoreanName("HalidomSet", "HALISET_NAME", keyValue);
				sz_ += "(" + gather.ToString() + "/" + maxGather.ToString() + ")";
			}
			return sz_;
		}

		/// <summary>
		/// Image path for the first return item of set keyValue. HALISET_RETURN_ITEM1 gives an item
		/// ID, and that item's ITEM_ICON is returned. The result is empty when either ID is not
		/// positive.
		/// </summary>
		private string Onxxx_5421_BOX_ReturnItem(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string sz_ = string.Empty;

			if(keyValue > 0)
			{
				long ReturnItem = CSVDataParser.Instance.GetCSVIntData("HalidomSet", "HALISET_RETURN_ITEM1", keyValue);
				if (ReturnItem > 0)
					sz_ = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", ReturnItem);
			}
			return sz_;
		}

		/// <summary>
		/// Shows only the set name from the same CSV column as the list entry, without the gathered
		/// count.
		/// </summary>
		private string Onxxx_5421_LBL_HalidomSetName(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = string.Empty;

			if(keyValue > 0)
			{
				sz_ = CSVDataParser.Instance.GetKoreanName("HalidomSet", "HALISET_NAME", keyValue);
			}


			return sz_;
		}

		/// <summary>
		/// Halidom slot image. par3 comes from this cell's sort data in the 5421_TXT_HalidomSet
		/// table. A positive par3 selects that halidom's icon. Otherwise the icon of keyValue gets
		/// "_Disable" appended to its path. If the window, table or sort data is missing, par3
		/// stays 0 and the disabled path is returned.
		/// </summary>
		private string Onxxx_5421_BOX_Halidom(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string sz_ = string.Empty;

			long par3 = 0;
			BitWindow window = GetWindow(c);
			if (window != null)
			{
				BitTextureTable table = window.GetControlByType<BitTextureTable>("5421_TXT_HalidomSet");
				if (table != null)
				{
					int row_ = BitTextureTable.GetRowFromName(c.Parent.name);
					int col_ = BitTextureTable.GetColumnFromName(c.Parent.name);
					SortingData sortingData;
					if (table.GetSortData(row_, col_, out sortingData))
					{
						par3 = sortingData.par3;
						
					}
				}
			}

			// par3 decides the enabled or disabled look, but the disabled path is still built from
			// keyValue.
			if (par3 > 0)
				sz_ = CSVDataParser.Instance.GetCSVData("Halidom", "HALIDOM_ICON", par3);
			else
				sz_ = CSVDataParser.Instance.GetCSVData("Halidom", "HALIDOM_ICON", keyValue) + "_Disable";

			return sz_;
		}

		/// <summary>
		/// Count label that uses the same sort-data lookup as the slot image. When par3 is
		/// positive, the count is read from the local nation's halidom keyValue, not par3.
		/// Otherwise the label shows "0". If par3 is positive but no halidom is found, the result
		/// stays an empty string.
		/// </summary>
		private string Onxxx_5421_LBL_HalidomCount(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = string.Empty;

			long par3 = 0;
			BitWindow window = GetWindow(c);
			if (window != null)
			{
				BitTextureTable table = window.GetControlByType<BitTextureTable>("5421_TXT_HalidomSet");
				if (table != null)
				{
					int row_ = BitTextureTable.GetRowFromName(c.Parent.name);
					int col_ = BitTextureTable.GetColumnFromName(c.Parent.name);
					SortingData sortingData;
					if (table.GetSortData(row_, col_, out sortingData))
					{
						par3 = sortingData.par3;

					}
				}
			}

			long count_ = 0;
			if(par3 > 0)
			{
				PlayerData.Halidom halidom = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetHalidom(keyValue);
				if(halidom != null)
				{
					halidom.GetData((int)PlayerData.HalidomData.COUNT, out count_);
					sz_ = count_.ToString();
				}
			}
			else
				sz_ = count_.ToString();


			return sz_;
		}

		/// <summary>
		/// Shows keyValue followed by string 3900494, except on the row whose keyValue equals the
		/// stored BESTPVP_TARGETAID, which stays blank.
		/// </summary>
		private string Onxxx_5325_LBL_WinsConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = string.Empty;

			long AID = CSPlayer.Instance.GetPlayerData(0, (int)PlayerPlayerData.BESTPVP_TARGETAID);

			if (AID != keyValue)
				sz_ = keyValue.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900494);

			return sz_;

		}

		/// <summary>
		/// Compensation amount from GlobalVar.GetCompeteReturn, given the attack power of player
		/// keyValue and keyValue itself. The row matching BESTPVP_TARGETAID is blank. The power
		/// comes from this class's own GetPlayerData taking the key and a uint field.
		/// </summary>
		private string Onxxx_5325_LBL_CompensationConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			long ownAID = CSPlayer.Instance.GetPlayerData(0, (int)PlayerPlayerData.BESTPVP_TARGETAID); ;

			string sz_ = string.Empty;
			if (ownAID != keyValue)
			{
				long AtkPower = GetPlayerData(keyValue, (uint)PlayerPlayerData.ATK_POWER);
				sz_ = GlobalVar.Instance.GetCompeteReturn(AtkPower, keyValue).ToString();
			}
			

			return sz_;

		}

		/// <summary>
		/// Shows the stored BESTPVP_TARGETAID followed by string 3900494, or nothing when that ID
		/// is not positive.
		/// </summary>
		private string Onxxx_5325_LBL_CurWinConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = string.Empty;

			long AID = CSPlayer.Instance.GetPlayerData(0, (int)PlayerPlayerData.BESTPVP_TARGETAID);

			if (AID > 0)
				sz_ = AID.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900494);


			return sz_;
		}

		/// <summary>
		/// Needs a positive BESTPVP_TARGETAID. The return is computed from the attack power of
		/// player keyValue, paired with targetAID rather than keyValue.
		/// </summary>
		private string Onxxx_5325_LBL_CurWinGainConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			long targetAID = CSPlayer.Instance.GetPlayerData(0, (int)PlayerPlayerData.BESTPVP_TARGETAID);
			string sz_ = string.Empty;

			if (targetAID > 0)
			{
				long AtkPower = GetPlayerData(keyValue, (uint)PlayerPlayerData.ATK_POWER);
				sz_ = GlobalVar.Instance.GetCompeteReturn(AtkPower, targetAID).ToString();
			}

			return sz_;

		}

		/// <summary>
		/// Challenge button. It starts disabled and is enabled only when all of these hold:
		/// keyValue is positive, the local player's info exists, that player's value at this cell's
		/// Compe_STTa index reads 0, and COMPE_COUNT is above 0. The caption is always the same
		/// string.
		/// </summary>
		private string Onxxx_5325_BTN_Challenge(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			string sz_ = LanvoTra.StringManager.Instance.GetString_KR(3900483);		//도전
			c.Enabled = false;

			if (keyValue > 0)
			{
                PlayerInfoManager owner = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());

				if (owner != null)
				{
					int row_ = BitTextureTable.GetRowFromName(c.Parent.name);
					int col_ = BitTextureTable.GetColumnFromName(c.Parent.name);

					// Compe_STTa comes from the selected competition list cell, and it is then
					// used as a player-data key.
					long Compe_STTa = GetSelectedCompeteListCompe_STTaID(c.ParentWindow, row_, col_);

					long win = owner.GetPlayerData(0, Compe_STTa);
					if (win == 0)
					{
						long CompeCount = owner.GetPlayerData(0, (uint)PlayerPlayerData.COMPE_COUNT);
						if (CompeCount > 0)
							c.Enabled = true; //정상 표기

					}
				}
			}

			return sz_;
		}

		/// <summary>
		/// The button is enabled exactly when BESTPVP_TARGETAID is positive.
		/// </summary>
		private string Onxxx_5325_BTN_Gain(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			string sz_ = LanvoTra.StringManager.Instance.GetString_KR(3900484);		//전리품

			long targetAID = CSPlayer.Instance.GetPlayerData(0, (int)PlayerPlayerData.BESTPVP_TARGETAID);

			if(targetAID > 0)
				c.Enabled = true;
			else
				c.Enabled = false;

			return sz_;
		}


		/// <summary>
		/// Opponent portrait. The default is the Compete_Die image. It is replaced by the
		/// CMD_PORTRAIT_FR of player keyValue's BESTSSS commander only when all of these hold: the
		/// cell's Compe_STTa is positive, the local player's value at that index is 0, and the
		/// commander ID is positive. Any nonzero value keeps the default image.
		/// </summary>
		private string Onxxx_5325_PIC_Cmd(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			string sz_ = "CompulsoryImg/UI/Compete_Die";
			if (keyValue > 0)
			{
				PlayerInfoManager owner = CSPlayer.Instance.GetPlayerInfo(keyValue);

				if (owner != null)
				{
					int row_ = BitTextureTable.GetRowFromName(c.Parent.name);
					int col_ = BitTextureTable.GetColumnFromName(c.Parent.name);

					long Compe_STTa = GetSelectedCompeteListCompe_STTaID(c.ParentWindow, row_, col_);

					if (Compe_STTa > 0)
					{
                        long win = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, Compe_STTa); 
						if (win == 0)
						{
							long MasterCMDID = owner.GetPlayerData(keyValue, (uint)PlayerPlayerData.BESTSSS);
							if (MasterCMDID > 0)
								sz_ = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", MasterCMDID);

						}

					}
				}
			}

			return sz_;
		}

		/// <summary>
		/// Result label read from the local player's value at the cell's Compe_STTa index. A value
		/// of 1 shows string 3900492 in bright orange, and 2 shows string 3900493 in bright red.
		/// Any other value returns empty text and leaves the text colour as it was.
		/// </summary>
		private string Onxxx_5325_LBL_StateWin(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = string.Empty;

			if (keyValue > 0)
			{
				PlayerInfoManager owner = CSPlayer.Instance.GetPlayerInfo(keyValue);

				if (owner != null)
				{
					int row_ = BitTextureTable.GetRowFromName(c.Parent.name);
					int col_ = BitTextureTable.GetColumnFromName(c.Parent.name);

					long Compe_STTa = GetSelectedCompeteListCompe_STTaID(c.ParentWindow, row_, col_);
					long win = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, Compe_STTa);
					if(win == 1)
                    {
						sz_ = LanvoTra.StringManager.Instance.GetString_KR(3900492);
						c.Style.normal.textColor = CSColors.BrightOrangeColor;
					}
					else if (win == 2)
					{
						sz_ = LanvoTra.StringManager.Instance.GetString_KR(3900493);
						c.Style.normal.textColor = CSColors.BrightRedColor;
					}

				}
			}

			return sz_;
		}

		/// <summary>
		/// Shows string 3900657, " : " and the COMMANDER_RANK of player keyValue when the rank is
		/// positive. Otherwise it shows "-".
		/// </summary>
		private string Onxxx_5325_LBL_Rank(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = "-";

			if (keyValue > 0)
			{
				PlayerInfoManager owner = CSPlayer.Instance.GetPlayerInfo(keyValue);

				if (owner != null)
				{
					long Rank_ = owner.GetPlayerData(0, (uint)PlayerPlayerData.COMMANDER_RANK);
					if(Rank_ > 0)
						sz_ = LanvoTra.StringManager.Instance.GetString_KR(3900657) + " : " + Rank_.ToString();
				}
			}


			return sz_;
		}

		/// <summary>
		/// Shows the COMMANDER_COMP_POINT of player keyValue with label string 3900659. A score of
		/// 0 is still shown as formatted zero. A missing player gives an empty string.
		/// </summary>
		private string Onxxx_5325_LBL_Score(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = string.Empty;

			if (keyValue > 0)
			{
				PlayerInfoManager owner = CSPlayer.Instance.GetPlayerInfo(keyValue);

				if (owner != null)
				{
					long Score = owner.GetPlayerData(0, (uint)PlayerPlayerData.COMMANDER_COMP_POINT); 
					sz_ = LanvoTra.StringManager.Instance.GetString_KR(3900659) + " : " + CSUtils.Instance.GetString_Currency(Score);
				}
			}


			return sz_;
		}

		/// <summary>
		/// Ignores keyValue and reads DEF_POWER from myPlayerInfoManager. It shows "-" only when
		/// that manager is null.
		/// </summary>
		private string Onxxx_6012_LBL_MyDefencePower(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = "-";

			PlayerInfoManager owner = CSPlayer.Instance.myPlayerInfoManager;

			if (owner != null)
			{
				long DefPower = owner.GetPlayerData(0, (uint)PlayerPlayerData.DEF_POWER);
				sz_ = LanvoTra.StringManager.Instance.GetString_KR(3901015) + ": " + CSUtils.Instance.GetString_Currency(DefPower);
			}

			return sz_;
		}

		/// <summary>
		/// Formats the DEF_POWER of player keyValue with label string 3901015, or returns "-" when
		/// the key is not positive or the player is not found.
		/// </summary>
		private string Onxxx_5325_LBL_AtkPower(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = "-";

			if (keyValue > 0)
			{
				PlayerInfoManager owner = CSPlayer.Instance.GetPlayerInfo(keyValue);

				if (owner != null)
				{
					long AtkPower = owner.GetPlayerData(0, (uint)PlayerPlayerData.DEF_POWER);
					sz_ = LanvoTra.StringManager.Instance.GetString_KR(3901015) + ": " + CSUtils.Instance.GetString_Currency(AtkPower);
				}
			}

			return sz_;
		}

		/// <summary>
		/// Shows "COMPE_COUNT/CONST_MAX_COMPETE_RETURNCOUNT" for the local AID's player, for
		/// example "3/max". It returns an empty string if that player is not found.
		/// </summary>
		private string Onxxx_5325_LBL_CurCountConts(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = string.Empty;

			PlayerInfoManager owner = CSPlayer.Instance.GetPlayerInfo(CSPlayer.Instance.GetAID());
			if (owner != null)
			{
				long COMPE_COUNT = owner.GetPlayerData(0, (int)PlayerPlayerData.COMPE_COUNT);
				sz_ = COMPE_COUNT.ToString() + "/" + GlobalVar.CONST_MAX_COMPETE_RETURNCOUNT.ToString();
			}

			return sz_;
		}


		/// <summary>
		/// Enemy general portrait. In auto PVP it uses the BESTSSS commander of the other player.
		/// Otherwise it uses TPOS_GENERAL_CMD of TroopsPosition row keyValue. If the other player
		/// is missing or has no commander, CmdID stays 0 and the portrait lookup is made with 0.
		/// </summary>
		private string Onxxx_5322_PIC_CorpsEnemyGeneral(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;

			long CmdID = 0;
			if (CSBattleObjectMgr.Instance.IsAutoPVP())
			{
				long otherAID = GetPVPOtherPlayerAID();
				PlayerInfoManager otherPlayer = CSPlayer.Instance.GetPlayerInfo(otherAID);
				if (otherPlayer != null)
				{
					long MasterCMDID = otherPlayer.GetPlayerData(0, (int)PlayerPlayerData.BESTSSS);
					if (MasterCMDID > 0)
						CmdID = MasterCMDID;
				}

			}
			else
				CmdID = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_GENERAL_CMD", keyValue);

			return global::CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_FR", CmdID);
		}

		private string Onxxx_5326_LBL_Desc(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = LanvoTra.StringManager.Instance.GetString_KR(3900661);	//30분 후 자동 시전
			// A positive VIP_FIRE switches the text to string 3900662.
			long AutoFire = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (int)PlayerPlayerData.VIP_FIRE);
			if (AutoFire > 0)
				return LanvoTra.StringManager.Instance.GetString_KR(3900662);

			return sz_;
		}


		/// <summary>
		/// Item type name for the list entry keyValue, resolved by ItemSymbolicManager.
		/// </summary>
		private string Onxxx_5576_LST_ItemTypeList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			return ItemSymbolicManager.Instance.GetStrItemType(keyValue);
		}

		private string Onxxx_5576_BOX_ItemGrade(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			// The trade key is mapped to the listed item's original item ID, and that ID picks the
			// grade background.
			long ItemID = PlayerData.TradeManager.Instance.GetTradeItemOriginalID(keyValue);

			return ItemSymbolicManager.Instance.GetItemGradeBgPath(ItemID);
		}

		private string Onxxx_5576_PIC_Item(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			long ItemID = PlayerData.TradeManager.Instance.GetTradeItemOriginalID(keyValue);

			return global::CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", ItemID);
		}

		/// <summary>
		/// Item name from the Item table, with " +N" appended when REINFORCE_ROOT is positive; for
		/// example 5 gives "Name +5". The text colour follows the item ID's colour.
		/// </summary>
		private string Onxxx_5576_LBL_ItemName(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			PlayerData.ItemComponent itemTrade = PlayerData.TradeManager.Instance.FindTradeItem(keyValue);
			long itemID = 0;
			itemTrade.GetData((int)PlayerData.ItemTradeData.ITEM_ID, out itemID);
			long adjustment = 0;
			itemTrade.GetData((int)PlayerData.ItemTradeData.REINFORCE_ROOT, out adjustment);
			string sz_ = CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", itemID);
			if(adjustment > 0)
				sz_ = sz_ + " +" + adjustment.ToString();

			c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(itemID);

			return sz_;
		}

		private string Onxxx_5576_LBL_ItemLevel(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long ItemID = PlayerData.TradeManager.Instance.GetTradeItemOriginalID(keyValue);

			return global::CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", ItemID).ToString();
		}

		private string Onxxx_5576_LBL_ItemType(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long ItemID = PlayerData.TradeManager.Instance.GetTradeItemOriginalID(keyValue);
			return global::CSVDataParser.Instance.GetKoreanName("Item", "ITEM_STRTYPE", ItemID);
		}

		/// <summary>
		/// Seller name for the listing. It is green when the listing's AID is the local player's,
		/// and bright brown otherwise.
		/// </summary>
		private string Onxxx_5576_LBL_ItemSeller(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);

			long AID = 0;
			trade.GetData((int)PlayerData.TradeData.AID, out AID);
			long myAID = CSPlayer.Instance.GetAID();

			if (myAID == AID)
				c.Style.normal.textColor = CSColors.GreenColor;
			else
				c.Style.normal.textColor = CSColors.BrightBrownColor;

			return CSUsersInfo.Instance.GetPlayerName(AID);
		}

		private string Onxxx_5576_BOX_ItemPrice(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);
			// The price is read with GetVarValue, while the commander price handler reads the same
			// field with GetData.
			long price = trade.GetVarValue((int)PlayerData.TradeData.COST_CURRENT72);

			return CSUtils.Instance.GetString_Currency(price);
		}

		/// <summary>
		/// Buy shows only for STATUS 1 and Waiting only for STATUS 0, so both are hidden for any
		/// other status. Hold and Free show only for a GM. Hold shows for any status except 4 and
		/// Free only for 4, so exactly one of the two is visible.
		/// </summary>
		private string Onxxx_5576_BTN_ItemBuy(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);

			long status = 0;
			trade.GetData((int)PlayerData.TradeData.STATUS, out status);

			if (status == 1)
				c.Visible = true;
			else
				c.Visible = false;

			return LanvoTra.StringManager.Instance.GetString_KR(3900550);
		}

		private string Onxxx_5576_BTN_ItemWaiting(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);

			long status = 0;
			trade.GetData((int)PlayerData.TradeData.STATUS, out status);

			if (status == 0)
				c.Visible = true;
			else
				c.Visible = false;

			return LanvoTra.StringManager.Instance.GetString_KR(3900413);
		}

		private string Onxxx_5576_BTN_ItemHold(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (CSPlayer.Instance.IsGM())
			{
				PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);

				long status = 0;
				trade.GetData((int)PlayerData.TradeData.STATUS, out status);

				if (status == 4)
					c.Visible = false;
				else
					c.Visible = true;
			}
			else
				c.Visible = false;

			return LanvoTra.StringManager.Instance.GetString_KR(3900201);
		}

		private string Onxxx_5576_BTN_ItemFree(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (CSPlayer.Instance.IsGM())
			{
				PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);

				long status = 0;
				trade.GetData((int)PlayerData.TradeData.STATUS, out status);

				if (status == 4)
					c.Visible = true;
				else
					c.Visible = false;
			}
			else
				c.Visible = false;


			return LanvoTra.StringManager.Instance.GetString_KR(3900561);
		}


		private string Onxxx_5576_LBL_ItemMark(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			// Page indicator built from this class's TradeCurpage and TradeTotalpage fields, for
			// example "2/5".
			return TradeCurpage.ToString() + "/" + TradeTotalpage.ToString();
		}

		/// <summary>
		/// Grade filter entry: keyValue followed by string 3900079. Key 0 is replaced by string
		/// 3900545.
		/// </summary>
		private string Onxxx_5576_LST_CmdGradeList0(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			string sz_ = keyValue.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3900079);
			if (keyValue == 0)
				sz_ = LanvoTra.StringManager.Instance.GetString_KR(3900545);

			return sz_;
		}

		private string Onxxx_5576_PIC_Cmd(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			// Trade key is mapped to the commander's original ID, whose CMD_PORTRAIT_MR image is
			// returned.
			long cmdID = PlayerData.TradeManager.Instance.GetTradeCmdOriginalID(keyValue);

			return CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", cmdID);
		}

		private string Onxxx_5576_BOX_CmdLock(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.ImageName;
			// The icon comes from Get_CMDMSTR_ICON applied to the commander object attached to the
			// listing.
			PlayerData.Commander commander = PlayerData.TradeManager.Instance.FindTradeCmd(keyValue);

			return Get_CMDMSTR_ICON(commander);
		}

		private string Onxxx_5576_LBL_CmdGrade(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			// Text colour and grade both come from the original commander ID. The grade number is
			// followed by string 3900079.
			long cmdID = PlayerData.TradeManager.Instance.GetTradeCmdOriginalID(keyValue);
			c.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByOriginID(cmdID);

			return CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", cmdID) + LanvoTra.StringManager.Instance.GetString_KR(3900079);
		}

		private string Onxxx_5576_LBL_CmdName(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			PlayerData.Commander commander = PlayerData.TradeManager.Instance.FindTradeCmd(keyValue);
			long StrID_ = commander.GetVarValue((int)PlayerData.CommanderData.STRREF_NAME);
			// MSTAR_STATE 1 and 2 borrow item grade colours 60 and 70. Any other value uses gold.
			long colorGrade = commander.GetVarValue((int)PlayerData.CommanderData.MSTAR_STATE);
			if (colorGrade == 1)	//네임드
				c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor(60);
			else if (colorGrade == 2)	//레전드
				c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor(70);
			else
				c.Style.normal.textColor = CSColors.GoldColor;

			return GetCommanderName(StrID_);
		}

		private string Onxxx_5576_LBL_CmdMos(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			PlayerData.Commander commander = PlayerData.TradeManager.Instance.FindTradeCmd(keyValue);

			long mosID = 0;
			// MOS_ID of the listed commander selects its name in the Mos table.
			commander.GetData((int)PlayerData.CommanderData.MOS_ID, out mosID);

			return CSVDataParser.Instance.GetKoreanName("Mos", "MOS_NAME", mosID);
		}

		private string Onxxx_5576_LBL_CmdCountry(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			long cmdID = PlayerData.TradeManager.Instance.GetTradeCmdOriginalID(keyValue);
			// The commander's CMD_NATION is converted to a country flag ID, which then sets both
			// the text colour and the country name.
			long NationID = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_NATION", cmdID);
			long CountryID = GetCountryIDtoCountryFlagID(NationID);
			c.Style.normal.textColor = GetCountryIDByColor(CountryID);

			return CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", CountryID);
		}

		private string Onxxx_5576_LBL_CmdLevel(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			PlayerData.Commander commander = PlayerData.TradeManager.Instance.FindTradeCmd(keyValue);

			long Level_ = 0;
			// Level is read from the listed commander object, not from the CSV table.
			commander.GetData((int)PlayerData.CommanderData.LEVEL, out Level_);

			return Level_.ToString();
		}

		/// <summary>
		/// Passive skill name with its last space-separated word dropped. Each kept word is
		/// followed by a space, so "A B C" becomes "A B ". A single-word name is kept whole, and a
		/// null name gives an empty string.
		/// </summary>
		private string Onxxx_5576_LBL_CmdSkill(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			string sz_ = string.Empty;
			PlayerData.Commander commander = PlayerData.TradeManager.Instance.FindTradeCmd(keyValue);

			long strIndex = 0;
			commander.GetData((int)PlayerData.CommanderData.SkillSet_init, out strIndex);

			string strBufb = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", strIndex);

			if (strBufb != null)
			{
				var aa = strBufb.Split(' ');

				if (aa.Length <= 1)
					sz_ = strBufb;
				else
				{
					for (int i = 0; i < aa.Length - 1; ++i)
						sz_ += aa[i] + " ";
				}
			}

			return sz_;
		}

		/// <summary>
		/// Same seller colouring as the item listing: green for the local player's own listing,
		/// bright brown otherwise.
		/// </summary>
		private string Onxxx_5576_LBL_CmdSeller(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);

			long AID = 0;
			trade.GetData((int)PlayerData.TradeData.AID, out AID);
			long myAID = CSPlayer.Instance.GetAID();

			if (myAID == AID)
				c.Style.normal.textColor = CSColors.GreenColor;
			else
				c.Style.normal.textColor = CSColors.BrightBrownColor;

			return CSUsersInfo.Instance.GetPlayerName(AID);
		}

		private string Onxxx_5576_BOX_CmdPrice(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);
			long price = 0;
			// Same COST_CURRENT72 field as the item price, read through GetData into price.
			trade.GetData((int)PlayerData.TradeData.COST_CURRENT72, out price);

			return CSUtils.Instance.GetString_Currency(price);
		}

		/// <summary>
		/// Commander button visibility follows the item buttons: Buy for STATUS 1, Waiting for 0,
		/// and for GMs only, Hold unless 4 and Free only at 4.
		/// </summary>
		private string Onxxx_5576_BTN_CmdBuy(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);

			long status = 0;
			trade.GetData((int)PlayerData.TradeData.STATUS, out status);

			if (status == 1)
				c.Visible = true;
			else
				c.Visible = false;

			return LanvoTra.StringManager.Instance.GetString_KR(3900550);
		}

		private string Onxxx_5576_BTN_CmdWaiting(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);

			long status = 0;
			trade.GetData((int)PlayerData.TradeData.STATUS, out status);

			if (status == 0)
				c.Visible = true;
			else
				c.Visible = false;

			return LanvoTra.StringManager.Instance.GetString_KR(3900413);
		}

		private string Onxxx_5576_BTN_CmdHold(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (CSPlayer.Instance.IsGM())
			{
				PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);

				long status = 0;
				trade.GetData((int)PlayerData.TradeData.STATUS, out status);

				if (status == 4)
					c.Visible = false;
				else
					c.Visible = true;
			}
			else
				c.Visible = false;


			return LanvoTra.StringManager.Instance.GetString_KR(3900201);
		}

		private string Onxxx_5576_BTN_CmdFree(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;
			if (CSPlayer.Instance.IsGM())
			{
				PlayerData.Trade trade = PlayerData.TradeManager.Instance.FindTrade(keyValue);

				long status = 0;
				trade.GetData((int)PlayerData.TradeData.STATUS, out status);

				if (status == 4)
					c.Visible = true;
				else
					c.Visible = false;
			}
			else
				c.Visible = false;


			return LanvoTra.StringManager.Instance.GetString_KR(3900561);
		}

		private string Onxxx_5576_LBL_CmdMark(BitControl c, long KeyVar, long keyValue, out ScriptNameType resultType, int row)
		{
			resultType = ScriptNameType.StringName;

			return TradeCurpage.ToString() + "/" + TradeTotalpage.ToString();
		}

	}
}
