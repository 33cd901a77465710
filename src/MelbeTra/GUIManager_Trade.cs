/*
 * Builds and refreshes the trade window (5576) and the trade-registration window (5577). It fills
 * drop-down lists and texture tables from TradeManager, CSV data and the player's nation, and
 * handles an item or commander dropped into the registration goods box. A drop stores a key name
 * and key value on the goods boxes. Update5577_GRP_RegistrationLable later reads them back and
 * computes the fee and minimum price through GetTradeChargeAndMinPrice, with the period drop-down
 * choosing the fee multiplier. Slot counts kept in TradeManager are written by
 * ResultTradeRegistrationGroup and read by the slot label.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelbeTra
{
	public partial class GUIManager
	{
		/// <summary>
		/// Returns the item-type filter values for the trade window. The list starts with 500, then
		/// holds only 1 in COMBAT server mode. Otherwise the loop adds 10, 20, 30, 40 and 60
		/// (skipping 50), followed by 1 and 70, giving 500, 10, 20, 30, 40, 60, 1, 70.
		/// </summary>
		private List<long> GetTradeItemTypeList()
		{
			List<long> list = new List<long>();
			list.Add(500L);
			if (GlobalConfig.Instance.ServerMode == ServerMode.COMBAT)
			{
				list.Add(1L);
			}
			else
			{
				for (long num = 10L; num < 70L; num += 10L)
				{
					if (num != 50L)
					{
						list.Add(num);
					}
				}
				list.Add(1L);
				list.Add(70L);
			}
			return list;
		}
		/// <summary>
		/// Holds the same values as the non-combat trade list whatever the server mode, but in the
		/// order 500, 1, 70, 10, 20, 30, 40, 60.
		/// </summary>
		private List<long> GetStoreItemTypeList()
		{
			List<long> list = new List<long>();
			list.Add(500L);
			list.Add(1L);
			list.Add(70L);
			for (long num = 10L; num < 70L; num += 10L)
			{
				if (num != 50L)
				{
					list.Add(num);
				}
			}
			return list;
		}
		/// <summary>
		/// Rebuilds the item table from TradeManager's trade list. Rows are reset, each entry is
		/// added with its list index as row index, and ReMakeTable runs once after all rows are in.
		/// </summary>
		private void Update_5576_TXT_ItemList(long ItemType)
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow != null)
			{
				BitTextureTable controlByType = bitWindow.GetControlByType<BitTextureTable>("5576_TXT_ItemList");
				controlByType.InitDataWithoutDelete();
				List<long> tradeList = TradeManager.Instance.GetTradeList();
				for (int i = 0; i < tradeList.Count; i++)
				{
					long num = tradeList[i];
					controlByType.AddData(i, null, num, SortingDataType.SDT_Normal, true);
				}
				controlByType.ReMakeTable();
			}
		}
		/// <summary>
		/// Rebuilds the grade filter drop-down and keeps the user's earlier choice.
		/// </summary>
		private void Update_5576_DDL_ItemSearchGradeList()
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow == null)
			{
				return;
			}
			// The current selection is read before Clear, so the same value can be reselected in
			// the rebuilt list.
			long selectedDownListValue = bitWindow.GetSelectedDownListValue("5576_DDL_ItemSearchGradeList");
			BitDropDownList controlByType = bitWindow.GetControlByType<BitDropDownList>("5576_DDL_ItemSearchGradeList");
			if (controlByType != null)
			{
				controlByType.Clear();
				string string_KR = StringManager.Instance.GetString_KR(3900306u);
				// The default entry starts selected and is deselected only when a grade entry
				// matches the earlier selection.
				ListItem listItem = controlByType.AddItem(GlobalVar.CONST_DOWNLIST_DEFAULT, string_KR);
				listItem.Selected = true;
				long num = 0L;
				long num2 = 10L;
				// Seven grades are added, and the jumps below reorder them to 10, 20, 30, 40, 60,
				// 50, 70. After 40 the step to 50 becomes 60, from 60 the step to 70 becomes 50,
				// and from 50 the step to 60 becomes 70.
				for (; num < 7L; num += 1L)
				{
					string strGradeName = ItemSymbolicManager.Instance.GetStrGradeName(num2);
					ListItem listItem2 = controlByType.AddItem(num2, strGradeName);
					if (selectedDownListValue == num2)
					{
						listItem.Selected = false;
						listItem2.Selected = true;
					}
					num2 += 10L;
					if (num2 == 50L)
					{
						num2 = 60L;
					}
					else if (num2 == 70L)
					{
						num2 = 50L;
					}
					else if (num2 == 60L)
					{
						num2 = 70L;
					}
				}
			}
		}
		/// <summary>
		/// Returns the commander grade values 0 through 10, eleven entries in all.
		/// </summary>
		private List<long> GetTradeCmdGradeList()
		{
			List<long> list = new List<long>();
			for (int i = 0; i < 11; i++)
			{
				list.Add((long)i);
			}
			return list;
		}
		/// <summary>
		/// Fills the commander table from the same TradeManager trade list, in the same reset, add,
		/// rebuild order as the item table.
		/// </summary>
		private void Update_5576_TXT_CmdList(long CmdGrade)
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow != null)
			{
				BitTextureTable controlByType = bitWindow.GetControlByType<BitTextureTable>("5576_TXT_CmdList");
				controlByType.InitDataWithoutDelete();
				List<long> tradeList = TradeManager.Instance.GetTradeList();
				for (int i = 0; i < tradeList.Count; i++)
				{
					long num = tradeList[i];
					controlByType.AddData(i, null, num, SortingDataType.SDT_Normal, true);
				}
				controlByType.ReMakeTable();
			}
		}
		/// <summary>
		/// Rebuilds the commander search-type list with values 1 to 3, each with its own localized
		/// label, then refreshes the list that depends on it.
		/// </summary>
		private void Update_5576_DDL_CmdSearchTypeList()
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow == null)
			{
				return;
			}
			long selectedDownListValue = bitWindow.GetSelectedDownListValue("5576_DDL_CmdSearchTypeList");
			BitDropDownList controlByType = bitWindow.GetControlByType<BitDropDownList>("5576_DDL_CmdSearchTypeList");
			if (controlByType != null)
			{
				controlByType.Clear();
				string string_KR = StringManager.Instance.GetString_KR(3900306u);
				ListItem listItem = controlByType.AddItem(GlobalVar.CONST_DOWNLIST_DEFAULT, string_KR);
				listItem.Selected = true;
				for (long num = 1L; num < 4L; num += 1L)
				{
					string text = string.Empty;
					if (num == 1L)
					{
						text = StringManager.Instance.GetString_KR(3900546u);
					}
					else if (num == 2L)
					{
						text = StringManager.Instance.GetString_KR(3900547u);
					}
					else if (num == 3L)
					{
						text = StringManager.Instance.GetString_KR(3900548u);
					}
					ListItem listItem2 = controlByType.AddItem(num, text);
					if (selectedDownListValue == num)
					{
						listItem.Selected = false;
						listItem2.Selected = true;
					}
				}
			}
			// The dependent list is filtered by the chosen type. A selection of zero or below
			// refreshes it with the default value instead.
			if (selectedDownListValue > 0L)
			{
				this.Update_5576_DDL_CmdSearchMosList(selectedDownListValue);
				return;
			}
			this.Update_5576_DDL_CmdSearchMosList(GlobalVar.CONST_DOWNLIST_DEFAULT);
		}
		/// <summary>
		/// Rebuilds the country filter with values 1 to 4, labelled from the Country CSV table. It
		/// keeps the earlier selection the same way the other drop-downs do.
		/// </summary>
		private void Update_5576_DDL_CmdSearchCountryList()
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow == null)
			{
				return;
			}
			long selectedDownListValue = bitWindow.GetSelectedDownListValue("5576_DDL_CmdSearchCountryList");
			BitDropDownList controlByType = bitWindow.GetControlByType<BitDropDownList>("5576_DDL_CmdSearchCountryList");
			if (controlByType != null)
			{
				controlByType.Clear();
				string string_KR = StringManager.Instance.GetString_KR(3900306u);
				ListItem listItem = controlByType.AddItem(GlobalVar.CONST_DOWNLIST_DEFAULT, string_KR);
				listItem.Selected = true;
				for (long num = 1L; num < 5L; num += 1L)
				{
					string koreanName = CSVDataParser.Instance.GetKoreanName("Country", "COUNTRY_NAME", num);
					ListItem listItem2 = controlByType.AddItem(num, koreanName);
					if (selectedDownListValue == num)
					{
						listItem.Selected = false;
						listItem2.Selected = true;
					}
				}
			}
		}
		/// <summary>
		/// Rebuilds the list from the CSV entries for mosType. When the lookup yields null, only
		/// the default entry remains, still selected.
		/// </summary>
		private void Update_5576_DDL_CmdSearchMosList(long mosType)
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow == null)
			{
				return;
			}
			long selectedDownListValue = bitWindow.GetSelectedDownListValue("5576_DDL_CmdSearchMosList");
			BitDropDownList controlByType = bitWindow.GetControlByType<BitDropDownList>("5576_DDL_CmdSearchMosList");
			if (controlByType != null)
			{
				controlByType.Clear();
				string string_KR = StringManager.Instance.GetString_KR(3900306u);
				ListItem listItem = controlByType.AddItem(GlobalVar.CONST_DOWNLIST_DEFAULT, string_KR);
				listItem.Selected = true;
				List<long> dicMosTypeList = CSVDataParser.Instance.GetDicMosTypeList(mosType);
				if (dicMosTypeList != null)
				{
					for (int i = 0; i < dicMosTypeList.Count; i++)
					{
						long num = dicMosTypeList[i];
						string koreanName = CSVDataParser.Instance.GetKoreanName("Mos", "MOS_NAME", num);
						ListItem listItem2 = controlByType.AddItem(num, koreanName);
						if (selectedDownListValue == num)
						{
							listItem.Selected = false;
							listItem2.Selected = true;
						}
					}
				}
			}
		}
		/// <summary>
		/// Returns only 0 on a PK server, and 0 and 1 otherwise.
		/// </summary>
		private List<long> GetTradeGoodsRegistrationList()
		{
			List<long> list = new List<long>();
			int num = (!GlobalConfig.Instance.IsPKServer) ? 2 : 1;
			for (int i = 0; i < num; i++)
			{
				list.Add((long)i);
			}
			return list;
		}
		/// <summary>
		/// GoodsType is cast to TRADE_TYPE to pick TradeManager's list for that type. Rows follow
		/// the reset, add, rebuild order.
		/// </summary>
		private void Update_5576_TXT_GoodsList(long GoodsType)
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow != null)
			{
				BitTextureTable controlByType = bitWindow.GetControlByType<BitTextureTable>("5576_TXT_GoodsList");
				controlByType.InitDataWithoutDelete();
				List<long> tradeTypeList = TradeManager.Instance.GetTradeTypeList((TRADE_TYPE)((int)GoodsType));
				for (int i = 0; i < tradeTypeList.Count; i++)
				{
					long num = tradeTypeList[i];
					controlByType.AddData(i, null, num, SortingDataType.SDT_Normal, true);
				}
				controlByType.ReMakeTable();
			}
		}
		/// <summary>
		/// Refreshes the sell-commission label through UpdateContentsControl with zero key values.
		/// Nothing happens when the registration window is closed.
		/// </summary>
		public void Update_5577_LBL_CommissionSell()
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (!(bitWindow != null))
			{
				return;
			}
			BitLabel controlByType = bitWindow.GetControlByType<BitLabel>("5577_LBL_CommissionSell");
			this.UpdateContentsControl(controlByType, null, 0L, 0L);
		}
		/// <summary>
		/// Works as a toggle. If the registration window is already open, it is deleted and the
		/// method returns. Otherwise the window is created, its controls are filled, the goods box
		/// is cleared and the view for the current tab is selected.
		/// </summary>
		private void Open5577_WIN_TradeRegistration()
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow == null)
			{
				// _isTradeRegistrationUI is set only on the opening path; the closing path leaves
				// it unchanged.
				this._isTradeRegistrationUI = true;
				bitWindow = this.AddGUIObjectWithoutUpdate(gUIPath);
				BitLabel controlByType = bitWindow.GetControlByType<BitLabel>("5577_LBL_Title");
				BitLabel controlByType2 = bitWindow.GetControlByType<BitLabel>("5577_LBL_OptionDesc");
				BitButton controlByType3 = bitWindow.GetControlByType<BitButton>("5577_BTN_AddSlot");
				BitButton controlByType4 = bitWindow.GetControlByType<BitButton>("5577_BTN_Registration");
				this.UpdateContentsControl(controlByType, null, 0L, 0L);
				this.UpdateContentsControl(controlByType2, null, 0L, 0L);
				this.UpdateContentsControl(controlByType3, null, 0L, 0L);
				this.UpdateContentsControl(controlByType4, null, 0L, 0L);
				this.UpdateContentsGroup(bitWindow, "5577_GRP_RegistrationInput", 0L, 0L);
				this.UpdateContentsGroup(bitWindow, "5577_GRP_TAB", 0L, 0L);
				this.UpdateContentsGroup(bitWindow, "5577_GRP_SelectMaterialItem", 0L, 0L);
				BitLabel controlByType5 = bitWindow.GetControlByType<BitLabel>("5577_LBL_PriceDescConts");
				BitLabel controlByType6 = bitWindow.GetControlByType<BitLabel>("5577_LBL_CommissionSilver");
				// The "0)" placeholder matches the "<price>)" format that
				// Update5577_GRP_RegistrationLable writes later.
				controlByType5.Text = "0)";
				controlByType6.Text = "0";
				// On a PK server the commander tab is hidden.
				if (GlobalConfig.Instance.IsPKServer)
				{
					bitWindow.SetHidableControl<BitToggle>("5577_TAB_Cmd", false);
				}
				// Clears the goods box keys, so no previously dropped goods carry over into the
				// new window.
				this.Init5577_GRP_GoodsBox(bitWindow);
			}
			else
			{
				this.DeleteGUIObject(bitWindow, 0f);
				return;
			}
			// Runs only when the window was just created, because the close path returns above.
			BitToggle curToggle = TradeRegistrationViewController.Instance.GetCurToggle(bitWindow);
			TradeRegistrationViewController.Instance.SelectTradeViewMenu(curToggle);
		}
		/// <summary>
		/// Handles the server reply to a registration, and ignores any non-zero result. A count of
		/// zero or less leaves the stored TradeManager count unchanged, so one reply can update the
		/// item count, the commander count or both.
		/// </summary>
		public void ResultTradeRegistrationGroup(long commandResult, long ItemCount, long CmdCount)
		{
			if (commandResult != 0L)
			{
				return;
			}
			if (ItemCount > 0L)
			{
				TradeManager.Instance.MyGoodsItemCount = ItemCount;
			}
			if (CmdCount > 0L)
			{
				TradeManager.Instance.MyGoodsCmdCount = CmdCount;
			}
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow != null)
			{
				// The goods box is cleared before the group refresh. That refresh redraws the slot
				// label from the counts stored just above.
				this.Init5577_GRP_GoodsBox(bitWindow);
				BitToggle curToggle = TradeRegistrationViewController.Instance.GetCurToggle(bitWindow);
				this.UpdateTradeRegistrationGroup(curToggle.name);
			}
		}
		/// <summary>
		/// Shows "&lt;tab label&gt; &lt;suffix&gt; : used/max" for the active tab. The maximum is
		/// CONST_TRADESLOT_DEFAULT plus two per unit of player value 21167, so a default of D and a
		/// value of 3 gives D + 6.
		/// </summary>
		public void UpdateTradeRegistrationSlotLbl()
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow != null)
			{
				BitLabel controlByType = bitWindow.GetControlByType<BitLabel>("5577_LBL_SlotCount");
				long num = GlobalVar.CONST_TRADESLOT_DEFAULT + 2L * CSPlayer.Instance.GetPlayerData(0L, 21167L);
				BitToggle curToggle = TradeRegistrationViewController.Instance.GetCurToggle(bitWindow);
				string text = " " + StringManager.Instance.GetString_KR(3900562u);
				if (curToggle.name == "5577_TAB_Item")
				{
					long myGoodsItemCount = TradeManager.Instance.MyGoodsItemCount;
					controlByType.Text = string.Concat(new object[]
					{
						StringManager.Instance.GetString_KR(3900559u),
						text,
						" : ",
						myGoodsItemCount,
						"/",
						num.ToString()
					});
					return;
				}
				// Any tab other than the item and commander tabs leaves the label unchanged.
				if (curToggle.name == "5577_TAB_Cmd")
				{
					long myGoodsCmdCount = TradeManager.Instance.MyGoodsCmdCount;
					controlByType.Text = string.Concat(new object[]
					{
						StringManager.Instance.GetString_KR(3900560u),
						text,
						" : ",
						myGoodsCmdCount,
						"/",
						num.ToString()
					});
				}
			}
		}
		/// <summary>
		/// Returns the goods box of the registration window, or null when the window is not open.
		/// Callers check for null.
		/// </summary>
		private BitBox Get5577_BOX_Goods()
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow != null)
			{
				return bitWindow.GetControlByType<BitBox>("5577_BOX_Goods");
			}
			return null;
		}
		/// <summary>
		/// Returns true and posts a system message naming the commander when the time in the
		/// commander's data 22178 is still later than the current sync time. A missing commander or
		/// a time already passed returns false.
		/// </summary>
		public bool CheckTradeUseSkillbook(long cmdEID)
		{
			Commander commander = CSPlayer.Instance.GetCommander(cmdEID);
			if (commander != null)
			{
				long timeValue;
				commander.GetData(22178L, out timeValue);
				DateTime convertedDateTimeFromLong = CSUtils.GetConvertedDateTimeFromLong(timeValue);
				// A strictly positive difference is required, so a time equal to the sync time
				// does not block.
				if ((convertedDateTimeFromLong - CSPlayer.Instance.GetCurSyncTime()).CompareTo(TimeSpan.Zero) > 0)
				{
					MsgSystem.Instance.OnMsg("TRDSYS_REGISTRATION_SB_CMD", new object[]
					{
						commander.GetOriginCMDID()
					});
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Handles a drop onto the goods box. The dragged source's key value and container come
		/// from CSPlayer, and the container's name decides whether an item or a commander is shown.
		/// The price labels are recomputed at the end.
		/// </summary>
		public void OnDropUpdate5577_GRP_GoodsBox(bool isCheckSkillBook)
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow == null)
			{
				return;
			}
			long sourceKeyValue = CSPlayer.Instance.SourceKeyValue;
			// With isCheckSkillBook set, a commander still under its time limit aborts the drop
			// before any control changes.
			if (isCheckSkillBook && this.CheckTradeUseSkillbook(sourceKeyValue))
			{
				return;
			}
			BitTextureTable bitTextureTable = (BitTextureTable)CSPlayer.Instance.SourceContainer;
			BitBox controlByType = bitWindow.GetControlByType<BitBox>("5577_BOX_Goods");
			BitBox controlByType2 = bitWindow.GetControlByType<BitBox>("5577_BOX_GoodsData");
			BitBox controlByType3 = bitWindow.GetControlByType<BitBox>("5577_BOX_SoltItemGrade");
			BitLabel controlByType4 = bitWindow.GetControlByType<BitLabel>("5577_LBL_CmdGrade");
			if (bitTextureTable != null)
			{
				// Both boxes receive the same key value. The VarKeyName set below marks the kind,
				// 22102 for commanders and 22302 for items, and Get5577_BOX_GoodsType and
				// Update5577_GRP_RegistrationLable read it back.
				controlByType.VarkeyValue = sourceKeyValue;
				controlByType2.VarkeyValue = sourceKeyValue;
				// The empty-slot image path is kept when the source table has another name or the
				// item is not found.
				string path = "CompulsoryImg/UI/Heart_Null";
				if (bitTextureTable.name == "5577_TXT_CmdKind")
				{
					controlByType3.SetImage(ImgFactory.LoadImage("Img/CompulsoryImg/UI/Heart_Null"));
					controlByType4.Visible = true;
					controlByType.VarKeyName = 22102L;
					controlByType2.VarKeyName = 22102L;
					path = CSVDataParser.Instance.GetCSVData("Commander", "CMD_PORTRAIT_MR", sourceKeyValue);
					// The grade label shows the CSV grade followed by a localized suffix, coloured
					// by the commander's ID.
					controlByType4.Text = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", sourceKeyValue) + StringManager.Instance.GetString_KR(3900079u);
					controlByType4.Style.normal.textColor = CSCMDBasicInfo.Instance.GetCMDColorByID(sourceKeyValue);
				}
				else if (bitTextureTable.name == "5577_TXT_ItemKind")
				{
					controlByType.VarKeyName = 22302L;
					controlByType2.VarKeyName = 22302L;
					// If the item is not found, the grade label keeps its previous visibility and
					// the grade background stays as it was.
					ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(sourceKeyValue);
					if (itemByEID != null)
					{
						controlByType4.Visible = false;
						long itemID;
						itemByEID.GetData(22303L, out itemID);
						path = CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", itemID);
						controlByType3.SetImage(ImgFactory.LoadImage("Img/" + ItemSymbolicManager.Instance.GetItemGradeBgPath(itemID)));
					}
				}
				controlByType.SetImage(ImgFactory.LoadImage("Img/" + path));
				// The option description is refreshed with the box's key name and the dropped key
				// value.
				this.UpdateContentsControl(bitWindow.GetControlByType<BitLabel>("5577_LBL_OptionDesc"), null, controlByType.VarKeyName, sourceKeyValue);
			}
			// Runs even when no source container was set, so the price labels always follow the
			// box's current keys.
			this.Update5577_GRP_RegistrationLable();
		}
		/// <summary>
		/// Maps the goods box's key name to a goods kind: 0 for an item and 1 for a commander. It
		/// returns -1 when the box is empty, holds another key, or the window is closed.
		/// </summary>
		private long Get5577_BOX_GoodsType()
		{
			long result = -1L;
			BitBox bitBox = this.Get5577_BOX_Goods();
			if (bitBox != null)
			{
				if (bitBox.VarKeyName == 22302L)
				{
					result = 0L;
				}
				else if (bitBox.VarKeyName == 22102L)
				{
					result = 1L;
				}
			}
			return result;
		}
		/// <summary>
		/// Recomputes the minimum-price and commission labels from the goods box and the period
		/// drop-down. A missing window or box leaves the labels unchanged.
		/// </summary>
		private void Update5577_GRP_RegistrationLable()
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow == null)
			{
				return;
			}
			BitBox bitBox = this.Get5577_BOX_Goods();
			if (bitBox == null)
			{
				return;
			}
			BitLabel controlByType = bitWindow.GetControlByType<BitLabel>("5577_LBL_PriceDescConts");
			BitLabel controlByType2 = bitWindow.GetControlByType<BitLabel>("5577_LBL_CommissionSilver");
			// Both labels must be present before anything is computed.
			if (controlByType && controlByType2)
			{
				long num = 0L;
				TRADE_TYPE tradeType = TRADE_TYPE.ITEM;
				long num3;
				long num4;
				long reqSilver;
				long minPrice;
				// Any key name other than 22302, including the 0 left by Init5577_GRP_GoodsBox,
				// goes down the commander path.
				if (bitBox.VarKeyName == 22302L)
				{
					ItemComponent itemByEID = CSPlayer.Instance.GetItemByEID(bitBox.VarkeyValue);
					long itemID;
					itemByEID.GetData(22303L, out itemID);
					num3 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
					long inValue;
					itemByEID.GetData(22305L, out inValue);
					// For items, the accumulated silver comes from the strengthen value in item
					// data 22305 together with the item's CSV grade.
					num = CSItemBasicInfo.Instance.GetACCReqSilverOnStrengthenItem(inValue, (ItemComponent.ItemGradeGlobalInfo)num3);
				}
				else
				{
					Commander commander = CSPlayer.Instance.GetCommander(bitBox.VarkeyValue);
					if (commander != null)
					{
						// For commanders, the accumulated value is variable 22173, plus 10 when
						// variable 22184 is positive. A missing commander leaves it at 0, and the
						// grade still comes from CSV.
						num = commander.GetVarValue(22173L);
						long varValue = commander.GetVarValue(22184L);
						if (varValue > 0L)
						{
							num += 10L;
						}
					}
					num3 = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_GRADE", bitBox.VarkeyValue);
					tradeType = TRADE_TYPE.CMD;
				}
				// The selected period index picks the fee multiplier in GetTradeChargeAndMinPrice,
				// so it has to be 0 to 3.
				num4 = bitWindow.GetSelectedDownListValue("5577_DDL_PeriodList");
				bool isKR = true;
				// isKR is fixed to true, so the KR minimum prices are always used here.
				this.GetTradeChargeAndMinPrice(isKR, tradeType, num, num3, num4, out reqSilver, out minPrice);
				if (CSUtils.IsDebug())
				{
					Debug.Log(string.Concat(new object[]
					{
						"type = ",
						tradeType,
						"  grade = ",
						num3,
						"  endTimeType = ",
						num4,
						"  reqSilver = ",
						reqSilver,
						"  minPrice= ",
						minPrice
					}));
				}
				// The trailing ")" matches the "0)" placeholder set when the window opens.
				controlByType.Text = CSUtils.Instance.GetString_Currency(minPrice) + ")";
				controlByType2.Text = CSUtils.Instance.GetString_Currency(reqSilver);
			}
		}
		/// <summary>
		/// Rebuilds the period list. Value 0 is labelled 2 with the unit suffix and starts
		/// selected. The loop then adds values 1, 2 and 3, labelled 6, 10 and 14. The earlier
		/// selection is not kept, so each rebuild goes back to value 0.
		/// </summary>
		private void Update_5577_DDL_PeriodList()
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow != null)
			{
				BitDropDownList controlByType = bitWindow.GetControlByType<BitDropDownList>("5577_DDL_PeriodList");
				if (controlByType != null)
				{
					controlByType.Clear();
					string string_KR = StringManager.Instance.GetString_KR(3900511u);
					string string_KR2 = StringManager.Instance.GetString_KR(3900069u);
					ListItem listItem = controlByType.AddItem(0L, 2L + string_KR2);
					listItem.Selected = true;
					long num = 1L;
					// num holds the entry value and ends the loop; num2 only feeds the label and
					// grows by 4 per entry.
					for (long num2 = 6L; num < 4L; num2 += 4L)
					{
						string text = num2.ToString() + string_KR2;
						controlByType.AddItem(num, text);
						num += 1L;
					}
				}
			}
		}
		/// <summary>
		/// Resets the goods boxes to key name and value 0 and hides the commander grade label; a
		/// null window is ignored. Afterwards Get5577_BOX_GoodsType returns -1.
		/// </summary>
		private void Init5577_GRP_GoodsBox(BitWindow window)
		{
			if (window == null)
			{
				return;
			}
			BitBox controlByType = window.GetControlByType<BitBox>("5577_BOX_Goods");
			controlByType.VarkeyValue = 0L;
			controlByType.VarKeyName = 0L;
			controlByType.SetImage(null);
			BitBox controlByType2 = window.GetControlByType<BitBox>("5577_BOX_GoodsData");
			controlByType2.VarkeyValue = 0L;
			controlByType2.VarKeyName = 0L;
			BitBox controlByType3 = window.GetControlByType<BitBox>("5577_BOX_SoltItemGrade");
			controlByType3.VarkeyValue = 0L;
			controlByType3.VarKeyName = 0L;
			controlByType3.SetImage(ImgFactory.LoadImage("Img/CompulsoryImg/UI/Heart_Null"));
			BitLabel controlByType4 = window.GetControlByType<BitLabel>("5577_LBL_CmdGrade");
			controlByType4.Visible = false;
		}
		/// <summary>
		/// Refreshes the slot label, the goods group for the named tab and the period list, in that
		/// order. An unknown tab name still refreshes the slot label and the period list.
		/// </summary>
		public void UpdateTradeRegistrationGroup(string tglName)
		{
			string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
			BitWindow bitWindow = this.FindGUIWindow(gUIPath);
			if (bitWindow == null)
			{
				return;
			}
			this.UpdateTradeRegistrationSlotLbl();
			if (tglName == "5577_TAB_Item")
			{
				this.UpdateContentsGroup(bitWindow, "5577_GRP_ItemKind", 0L, 0L);
			}
			else if (tglName == "5577_TAB_Cmd")
			{
				this.UpdateContentsGroup(bitWindow, "5577_GRP_CmdKind", 0L, 0L);
			}
			// Rebuilding the period list puts the selection back on value 0.
			this.Update_5577_DDL_PeriodList();
		}
		/// <summary>
		/// Collects the EIDs of the nation's items that qualify. An item qualifies when its CSV
		/// ITEM_TRADE_AVAILABLE is 0 and its data 22313 is 0 or less, and in COMBAT mode it must
		/// also be a weapon.
		/// </summary>
		private List<long> GetTradeItemList()
		{
			StructSort structSort = new StructSort();
			Nation myNation = this.GetPlayerInfo().GetMyNation();
			if (myNation != null)
			{
				if (GlobalConfig.Instance.ServerMode == ServerMode.COMBAT)
				{
					int i = 0;
					int count = myNation.m_ItemComponentData.Count;
					while (i < count)
					{
						ItemComponent itemComponent = myNation.m_ItemComponentData[i];
						if (itemComponent != null)
						{
							long itemID;
							itemComponent.GetData(22303L, out itemID);
							long inValue;
							itemComponent.GetData(22313L, out inValue);
							long cSVIntData = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TRADE_AVAILABLE", itemID);
							if (cSVIntData == 0L && CSItemBasicInfo.GetItemType(itemID) == ItemType.WEAPON && inValue <= 0L)
							{
								long eID = itemComponent.GetEID();
								long cSVIntData2 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID);
								long cSVIntData3 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemID);
								// The item's EID is the key, with grade and required level passed
								// as sort values.
								structSort.AddData(eID, cSVIntData2, cSVIntData3, 0L, 0L);
							}
						}
						i++;
					}
				}
				else
				{
					int j = 0;
					int count2 = myNation.m_ItemComponentData.Count;
					while (j < count2)
					{
						ItemComponent itemComponent2 = myNation.m_ItemComponentData[j];
						if (itemComponent2 != null)
						{
							long itemID2;
							itemComponent2.GetData(22303L, out itemID2);
							long inValue2;
							itemComponent2.GetData(22313L, out inValue2);
							long cSVIntData4 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TRADE_AVAILABLE", itemID2);
							if (cSVIntData4 == 0L)
							{
								if (inValue2 <= 0L)
								{
									long eID2 = itemComponent2.GetEID();
									long cSVIntData5 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GRADE", itemID2);
									long cSVIntData6 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemID2);
									structSort.AddData(eID2, cSVIntData5, cSVIntData6, 0L, 0L);
								}
							}
						}
						j++;
					}
				}
			}
			// Sorts, copies the keys into a new list in sorted order, then resets the sorter. A
			// missing nation yields an empty list, not null.
			structSort.Sort(false, false, false, false);
			List<long> list = new List<long>();
			for (int k = 0; k < structSort.GetSize(); k++)
			{
				LongSortingData longSortingData;
				structSort.GetData(k, out longSortingData);
				list.Add(longSortingData.KeyValue);
			}
			structSort.Reset();
			return list;
		}
		/// <summary>
		/// Returns the nation's commander ID list, or null when the player has no nation. Callers
		/// check for null.
		/// </summary>
		private List<long> GetTradeCmdList()
		{
			List<long> result = null;
			Nation myNation = this.GetPlayerInfo().GetMyNation();
			if (myNation != null)
			{
				result = myNation.GetNoShadowCommanderIDList();
			}
			return result;
		}
		/// <summary>
		/// Sets the table's key name to 22302 before refilling. An empty or null item list leaves
		/// the table rebuilt with no rows.
		/// </summary>
		private void Update_5577_TXT_ItemKind(BitTextureTable table)
		{
			table.IntKeyVarName = 22302L;
			List<long> tradeItemList = this.GetTradeItemList();
			table.InitDataWithoutDelete();
			if (tradeItemList != null)
			{
				for (int i = 0; i < tradeItemList.Count; i++)
				{
					long num = tradeItemList[i];
					table.AddData(i, null, num, SortingDataType.SDT_Normal, true);
				}
			}
			table.ReMakeTable();
		}
		/// <summary>
		/// Lists only idle commanders. num2 counts the rows added, so indices stay contiguous; for
		/// example, IDs a, b, c with b busy put a at row 0 and c at row 1.
		/// </summary>
		private void Update_5577_TXT_CmdKind(BitTextureTable table)
		{
			table.IntKeyVarName = 22102L;
			List<long> tradeCmdList = this.GetTradeCmdList();
			table.InitDataWithoutDelete();
			if (tradeCmdList != null)
			{
				int num = 0;
				int num2 = 0;
				while (num < tradeCmdList.Count)
				{
					long num3 = tradeCmdList[num];
					if (CSPlayer.Instance.IsIdleCommander(num3))
					{
						table.AddData(num2, null, num3, SortingDataType.SDT_Normal, true);
						num2++;
					}
					num++;
				}
			}
			table.ReMakeTable();
		}
		/// <summary>
		/// Computes the registration fee and the minimum price. Items use a fixed table by grade,
		/// and commanders use grade-indexed arrays. A discount percentage from GlobalInfo 20426
		/// then lowers the minimum price, and endTimeType scales the fee.
		/// </summary>
		public void GetTradeChargeAndMinPrice(bool isKR, TRADE_TYPE type, long accReqSilver, long grade, long endTimeType, out long reqSilver, out long minPrice)
		{
			long num = 0L;
			LanvoTra.PlayerData.GlobalInfo.Instance.GetData(20426L, out num);
			if (type == TRADE_TYPE.ITEM)
			{
				// Grades 10 and 20 share a row, as do 40 and 60, and any other grade uses the
				// default row. With isKR, grades 40 and 60 drop from 50 to 10.
				switch (grade)
				{
				case 10L:
				case 20L:
					reqSilver = 1000L;
					minPrice = 5L;
					if (isKR)
					{
						minPrice = 10L;
					}
					break;
				case 30L:
					reqSilver = 3000L;
					minPrice = 5L;
					if (isKR)
					{
						minPrice = 10L;
					}
					break;
				case 40L:
				case 60L:
					reqSilver = 5000L;
					minPrice = 50L;
					if (isKR)
					{
						minPrice = 10L;
					}
					break;
				case 50L:
					reqSilver = 10000L;
					minPrice = 100L;
					if (isKR)
					{
						minPrice = 30L;
					}
					break;
				case 70L:
					reqSilver = 50000L;
					minPrice = 500L;
					if (isKR)
					{
						minPrice = 200L;
					}
					break;
				default:
					reqSilver = 10000L;
					minPrice = 100L;
					if (isKR)
					{
						minPrice = 100L;
					}
					break;
				}
				// Adds the square root of the accumulated silver, rounded to the nearest ten, to
				// the base price, then halves the sum without going below the base. Example: with
				// the KR base of 10 and 2500 silver, the root is 50, the sum 60 and the half 30.
				// With 3025, the root 55 has remainder 5 and rounds up to 60.
				int num2 = (int)Math.Sqrt((double)(float)accReqSilver);
				int num3 = num2 % 10;
				num2 -= num3;
				if (num3 >= 5)
				{
					num2 += 10;
				}
				long num4 = minPrice;
				minPrice += (long)num2;
				minPrice = (long)Mathf.Max((float)num4, (float)(minPrice / 2L));
			}
			else
			{
				// Commander grade is clamped to 1..9, so index 0 of the arrays below is never
				// read.
				if (grade < 1L)
				{
					grade = 1L;
				}
				if (grade > 9L)
				{
					grade = 9L;
				}
				int[] array = new int[]
				{
					0,
					1000,
					1000,
					1000,
					1000,
					3000,
					5000,
					10000,
					20000,
					30000
				};
				int[] array2 = new int[]
				{
					0,
					5,
					10,
					20,
					40,
					80,
					300,
					1000,
					2000,
					4000
				};
				int[] array3 = new int[]
				{
					0,
					10,
					10,
					10,
					10,
					15,
					50,
					150,
					350,
					1000
				};
				if (accReqSilver < 0L)
				{
					accReqSilver = 0L;
				}
				// Example: grade 6 gives a fee of 5000 and a non-KR price of 300. With KR and
				// accReqSilver 3, the price is 50 + 150 / 2 = 125 in integer arithmetic.
				reqSilver = (long)array[(int)grade];
				minPrice = (long)array2[(int)grade];
				if (isKR)
				{
					minPrice = (long)array3[(int)grade] + (long)array3[(int)grade] * accReqSilver / 2L;
				}
			}
			// With a discount of 20, a price of 30 drops to 24. The floor of 10 applies only when
			// a discount is set, so undiscounted prices below 10 stay as they are.
			if (num > 0L)
			{
				minPrice -= minPrice * num / 100L;
				if (minPrice < 10L)
				{
					minPrice = 10L;
				}
			}
			// endTimeType 0 to 3 multiplies the fee by 1, 2, 4 or 6; for example, a 3000 fee at
			// index 2 becomes 12000.
			long[] array4 = new long[]
			{
				1L,
				2L,
				4L,
				6L
			};
			reqSilver *= array4[(int)endTimeType];
		}
		/// <summary>
		/// Returns the gold for slot counts 0 to 3, doubling from 100 up to 800. Any other value
		/// returns 0.
		/// </summary>
		private long AddTradeSlotGold(long slotCount)
		{
			if (slotCount >= 0L && slotCount <= 3L)
			{
				switch ((int)slotCount)
				{
				case 0:
					return 100L;
				case 1:
					return 200L;
				case 2:
					return 400L;
				case 3:
					return 800L;
				}
			}
			return 0L;
		}
	}
}
