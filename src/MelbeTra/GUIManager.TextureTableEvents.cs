/*
 * Handles tooltip, hover, chat-link and unselect events raised by texture tables in the GUI.
 * MakeTooltip picks a branch from the table control's name. Each branch reads the hovered cell's
 * SortingData, resolves an item or commander key through CSPlayer, CSMailManager or CSVDataParser
 * lookups, and opens a tooltip window with AddTooltip at a fixed or screen-scaled offset. Tables
 * not matched by the first chain fall into a shared tail, which may rewrite a local key, opens a
 * default tooltip named by IntKeyVarName, and resizes it for some tables. The mouse-over and
 * mouse-out handlers keep LastFocusedRow/LastFocusedColumn in step with the hovered or first
 * selected cell before UpdateDetailOfTextureTableOnMouseOver refreshes the detail view.
 */
using System;
using System.Text; //StringBuilder
using System.IO; // for IO
using System.Runtime.InteropServices; // for IO
using UnityEngine;
using LanvoTra;

namespace MelbeTra
{
	public partial class GUIManager
	{
		#region -----------------------Tooltip
		/// <summary>
		/// Only BitTextureTable controls are handled; any other control type falls through the
		/// outer if and nothing is shown.
		/// </summary>
		public void MakeTooltip (BitControl ctl, int row, int column)
		{

			if (ctl is BitTextureTable) {
				BitTextureTable tControl = (BitTextureTable)ctl;
				SortingData item;
				// The bool result of this first read is not checked, so item and value are used
				// as-is by branches that do not read again; branches that need valid data call
				// GetSortData again and test its result.
				tControl.GetSortData (row, column, out item);
				long value = item.KeyValue;
				if (tControl.name == "5202_TXT_Gear") {
					var itemInfo = CSPlayer.Instance.GetPlayerInfo (0).GetItem (item.KeyValue, item.par3);
					if (itemInfo == null) {
						return;
					}
					long eid = 0;
					// The tooltip key is replaced by the item's field 22302 instead of the cell's
					// KeyValue, so the tooltip is looked up by that value.
					itemInfo.GetData (22302, out eid);
					value = eid;

					long X, Y;
					// The offset comes from the cell's child group and the table's vertical
					// scroll, so the tooltip follows the cell after the list has been scrolled.
					this.GUIExceptionPosition (tControl.GetChild (row, column), tControl.ScrollPosition.y, out X, out Y);
					BitWindow t = AddTooltip (tControl, tControl.IntKeyVarName, value, X, Y, true);
					if (t == null) {
						return;
					}
					// Runs only after a tooltip window was actually created, because it is given
					// that window t.
					OpenItemChangedTooltip (tControl, value, t);
				} else if (tControl.name == "5554_TXT_Gear")
				{	
					LanvoTra.PlayerData.ItemComponent itemInfo = null;
					// par5 selects where the item comes from: 0 looks in the player's own items by
					// KeyValue and par3, and 1 looks on the commander given by par4. Any other
					// value leaves itemInfo null, and no tooltip is shown.
					long order = item.par5;
					if(order ==0){
						itemInfo = CSPlayer.Instance.GetPlayerInfo (0).GetItem (item.KeyValue, item.par3);
					}else if(order == 1){
						long item_id = item.KeyValue;
						long battle_idx = item.par4;
						LanvoTra.PlayerData.Commander battle_data = CSPlayer.Instance.GetCommander(battle_idx);
						if(battle_data != null){
							itemInfo = battle_data.GetItem(item_id);
						}
					} 
					if(itemInfo != null)
					{
						long eid = 0;
						itemInfo.GetData(22302, out eid);
						if(eid > 0){
							// The offsets 66 and 210 are converted through MainScreenController so
							// the position scales with the current screen size.
							float positionX = MainScreenController.GetXLength(66);
							float positionY = MainScreenController.GetYLength(210);
							String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
							BitWindow t = AddTooltip(tControl, tooltipName, tControl.VarKeyName, eid, (long)positionX, (long)positionY, true);
							if(t ==null)
								return;
							
							//무장이 차고 있는 착용 유물은 변경팝업이 뜨도록 하자.
							if(order == 0){
								OpenItemChangedTooltip(tControl, eid, t);
							}
						}
					}
				}else if ( tControl.name == "5554_TXT_DetailItemList") // 인장.
				{
					// Same commander lookup as the order-1 gear case, with a fixed scaled offset
					// of 110,58; the returned window is not used further.
					long item_id = item.KeyValue;
					long battle_idx = item.par4;
					LanvoTra.PlayerData.Commander battle_data = CSPlayer.Instance.GetCommander(battle_idx);
					if(battle_data != null){
						LanvoTra.PlayerData.ItemComponent itemInfo = battle_data.GetItem(item_id);
						if(itemInfo != null){
							long eid = 0;
							itemInfo.GetData(22302, out eid);
							if(eid > 0){
								String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
								float positionX = MainScreenController.GetXLength(110);
								float positionY = MainScreenController.GetYLength(58);
								AddTooltip(tControl, tooltipName, tControl.VarKeyName, eid, (long)positionX, (long)positionY, true);
							}
						}
					}
				} else if ( tControl.name == "5554_TXT_DetailGemList") // 보조장구
				{
					long item_id = item.KeyValue;
					long battle_idx = item.par4;
					LanvoTra.PlayerData.Commander battle_data = CSPlayer.Instance.GetCommander(battle_idx);
					if(battle_data != null){
						LanvoTra.PlayerData.ItemComponent itemInfo = battle_data.GetItem(item_id);
						if(itemInfo != null){
							long eid = 0;
							itemInfo.GetData(22302, out eid);
							if(eid > 0){
								String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
								float positionX = MainScreenController.GetXLength(110);
								float positionY = MainScreenController.GetYLength(58);
								AddTooltip(tControl, tooltipName, tControl.VarKeyName, eid, (long)positionX, (long)positionY, true);
							}
						}
					}
				} else if (tControl.name == "5201_TXT_BildUp") {
					// Reads the cell again and hands the data to Update_5201_Tooltip only when the
					// read succeeds.
					SortingData littleTalentData;
					if (tControl.GetSortData (row, column, out littleTalentData)) {
						Update_5201_Tooltip (tControl, littleTalentData);
					}
				} else if (tControl.name == "5562_TXT_CityProperty" || tControl.name == "5562_TXT_BattleProperty") {
					SortingData SD;
					if (tControl.GetSortData (row, column, out SD)) {
						// Both the city and battle property tables share one updater, which also
						// receives the row and column.
						Update_5562_Tooltip (tControl, row, column, SD);
					}
				}
				else if (tControl.name == "5555_TXT_OfficePubSlot") {
					SortingData ss;
					if (tControl.GetSortData (row, column, out ss)) {
						long id = ss.KeyValue;
						if (id > 0) {
							// The main building level is compared with CMD_REQ_PLV from the
							// Commander2 table, looked up with value from the first read. For
							// example, level 5 against a requirement of 7 shows the 5363
							// requirement tooltip, while 7 against 7 shows the 5364 commander
							// tooltip.
							long Bui = CSPlayer.Instance.GetBuildingLV (GlobalVar.MainBuildingID);
							long reqLv = CSVDataParser.Instance.GetCSVIntData ("Commander2", "CMD_REQ_PLV", value);
							if (Bui >= reqLv) {
								AddTooltip (tControl, UIPathInfo.Instance.GetGUIPath ("CompulsoryGUI/TooltipUI/5364_TLT_IDCmdInfo"), tControl.VarKeyName, ss.KeyValue, 20, 10);
							} else {
								AddTooltip (tControl, "ToolTips/5363_TLT_PubReqLevel", tControl.VarKeyName, ss.KeyValue, 20, 10);
							}
							// The employ-cost display is updated whichever of the two tooltips was
							// opened.
							Update5555_LBL_EmplyCostConts (ss.KeyValue);
						}
					}
				}
				else if (tControl.name == "5554_TXT_DispositionSupport") {
					SortingData ss;
					if (tControl.GetSortData (row, column, out ss)) {
						// Treats the table as three columns wide. Row 1, column 2 gives index 5,
						// so only the first two rows (indices 0 to 5) get a tooltip, and the index
						// is passed as the key-name argument.
						long index =row*3+column;
						if(index<6){
							AddTooltip (tControl, UIPathInfo.Instance.GetGUIPath ("CompulsoryGUI/TooltipUI/5352_TLT_SupporterInfo"), index, ss.KeyValue, 20, 10);
						}
					}

				}
				else if(tControl.name == "5597_TXT_MakingSlotList") {
					SortingData sd;
					if (tControl.GetSortData(row, column, out sd) &&  sd.KeyValue > 0)
					{
						// Column 1 shows a fixed description text instead of an item tooltip.
						if (column == 1)
						{
							String koreanStrWrite = CSVDataParser.Instance.GetKoreanName("Description", "DESC_DETAIL", "5133_BOX_Iron");
							Open_5131_TLT_DescriptionTip(tControl, koreanStrWrite);
						}
						else
						{
							long itemEID = 0;
							long itemCount = 0;
							// Columns 0, 2 and 3 each map to a pair of Item CSV columns (item and
							// count). Any other column leaves itemEID at 0, and no tooltip opens.
							switch (column)
							{
							case 0:
								itemEID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ITEM_01", sd.KeyValue);
								itemCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_COUNT_01", sd.KeyValue);
								break;
							case 2:
								itemEID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_STONE", sd.KeyValue);
								itemCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_COUNT", sd.KeyValue);
								break;
							case 3:
								itemEID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADD", sd.KeyValue);
								itemCount = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_ADDCOUNT", sd.KeyValue);
								break;
							default:
								break;
							}
							if(itemEID >0){
								String tName =  "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
								BitWindow t = AddTooltip (tControl, tName, tControl.VarKeyName, itemEID, 20, 10);
								if (t != null) {
									// The tooltip's count label is overwritten with the required
									// count, formatted by GetString_Currency.
									BitLabel countLabel = t.GetControlByType<BitLabel> ("5370_LBL_ItemCount");
									if (countLabel != null) {
										countLabel.Text = CSUtils.Instance.GetString_Currency(itemCount);
									}
								}
							}
						}
					}
				}
				else if(tControl.name == "5516_TXT_PrivateItemList")
				{
					// Debug logging only; the tooltip depends solely on a positive KeyValue from a
					// successful read.
					if(CSUtils.IsDebug()){
						Debug.Log("툴팁 만들어라.");
					}
					SortingData sd;
					long eid =0;
					if (tControl.GetSortData(row, column, out sd))
					{
						eid = sd.KeyValue;
					}
					if(eid>0)
					{
						if(CSUtils.IsDebug()){
							Debug.Log("툴팁 만들어라."+ eid);
						}
						long tooltipEid = eid;
						if(tooltipEid > 0)
						{
							String tooltipName =  "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
							AddTooltip (tControl, tooltipName, tControl.VarKeyName, tooltipEid, 20, 10);
						}
					}
				}
				else if(tControl.name == "5362_TXT_MythGradeList")
				{
					if(CSUtils.IsDebug()){
						Debug.Log("툴팁 만들어라.");
					}
					SortingData sd;
					long eid =0;
					if (tControl.GetSortData(row, column, out sd))
					{
						eid = sd.KeyValue;			
					}

					if(eid>0)
					{
						if(CSUtils.IsDebug()){
							Debug.Log("툴팁 만들어라."+ eid);
						}
						long tooltipEid = eid;
						if(tooltipEid > 0)
						{
							String tooltipName =  "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
							AddTooltip (tControl, tooltipName, tControl.VarKeyName, tooltipEid, 20, 10);
						}
					}
				}
				// 5366_TXT_AllKind
				else if (tControl.name == "5366_TXT_AllKind") {
					// No tooltip is made while the transcend-gear window is open.
					string windowPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5930_WIN_TranscendGear");
					BitWindow fWindow = this.FindGUIWindow(windowPath);
					if (fWindow != null)
						return;					
					SortingData sd;					
					if (tControl.GetSortData (row, column, out sd))
					{
						String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
						if(sd.KeyValue > 0){
							// Passes 0 as the key-name argument instead of the table's VarKeyName.
							AddTooltip (tControl, tooltipName, 0, sd.KeyValue, 20, 10);
						}
					}
				}
				else if (tControl.name == "5261_TST_Resource") {
					// Uses VarName and value from the unchecked first read.
					OpneTLTMailReceiveResource(tControl, item.VarName, value);
				}
				else if (tControl.name == "5540_TXT_EstablishmentUse") {
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd))
					{
						Update_5331_TLT_GuildSkill(tControl, sd.KeyValue);
					}
				}
				else if (tControl.name == "5576_TXT_CmdList") {
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd))
					{
						// The three 5576 trade lists share one path: the cell's KeyValue goes to
						// OpenTradeGoodsInfo.
						OpenTradeGoodsInfo(tControl, sd.KeyValue);
					}
				}
				else if (tControl.name == "5576_TXT_ItemList") {
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd))
					{
						OpenTradeGoodsInfo(tControl, sd.KeyValue);
					}
				}
				else if (tControl.name == "5576_TXT_GoodsList") {
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd))
					{
						OpenTradeGoodsInfo(tControl, sd.KeyValue);
					}
				}
				else if (tControl.name == "5524_TXT_RoomList") {
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd))
					{
						// The tooltip is tied to the compensation picture inside the hovered
						// cell's group; TextureTableMouseOut later resets that picture's image.
						BitGroup Group = tControl.GetChild (row, column);
						if(Group != null)
						{
							BitDrawTexture mTexture = Group.GetControlByTypeOfContainer<BitDrawTexture> ("5524_PIC_InCompensationQ");										
							if(mTexture != null)
							{
								Open_5341_TLT_DunCompensationInfo(tControl , mTexture);
							}
						}
					}
				}
				else if (tControl.name == "5554_TXT_CmdBufList") {
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd) && sd.KeyValue > 0)
					{
						Open_5372_TLT_CmdBufInfo( tControl, sd.VarName, sd.KeyValue, sd.par3);
					}
				}
				else if (tControl.name == "5516_TXT_CmdBufList") {
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd) && sd.KeyValue > 0)
					{
						Open_5372_TLT_CmdBufInfo2( tControl, sd.VarName, sd.KeyValue, sd.par3);
					}
				}
				else if(tControl.name == "5362_TXT_HoldingGem"){
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd))
					{
						LanvoTra.PlayerData.ItemComponent itemInfo = null;
						// A positive par5 is read as a commander index, and the item is taken from
						// that commander. Otherwise the nation inventory is searched by KeyValue
						// and par3 (count). The tooltip is keyed by the found item's GetEID().
						if(sd.par5 >0){
							//선대의 아이템이라면?
							LanvoTra.PlayerData.Commander commanderInfo  = CSPlayer.Instance.GetCommander(sd.par5);
							if(commanderInfo != null){
								itemInfo = commanderInfo.GetItem(sd.KeyValue);
							}
						}else{		
							long itemCount = sd.par3;
							long itemEID = sd.KeyValue;
							itemInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(itemEID, itemCount);
						}
						
						if(itemInfo != null){
							String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
							AddTooltip (tControl, tooltipName, tControl.VarKeyName, itemInfo.GetEID(), 20, 10);
						}
					}
				}
				else if(tControl.name == "5705_TXT_GainItemList"){
					//seasonrewardtooltip
					SortingData sd;
					// Reward lists open a tooltip only for a positive KeyValue; the 5370 and 5371
					// tooltip names differ per list.
					if (tControl.GetSortData (row, column, out sd) && sd.KeyValue >0)
					{

						String tooltipName =  "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
						AddTooltip (tControl, tooltipName, tControl.VarKeyName, sd.KeyValue, 20, 10);
					}
				}
				else if(tControl.name == "5705_TXT_PieceItemList"){
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd) && sd.KeyValue >0)
					{
						String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
						AddTooltip (tControl, tooltipName, tControl.VarKeyName, sd.KeyValue, 20, 10);
					}
				}
				else if(tControl.name == "5517_TXT_GainItemList")
				{
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd) && sd.KeyValue >0)
					{
						
						String tooltipName =  "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
						AddTooltip (tControl, tooltipName, tControl.VarKeyName, sd.KeyValue, 20, 10);
					}
				}
				else if(tControl.name == "5517_TXT_PieceItemList"){
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd) && sd.KeyValue >0)
					{
						String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
						AddTooltip (tControl, tooltipName, tControl.VarKeyName, sd.KeyValue, 20, 10);
					}
				}
				else if(tControl.name == "5606_TXT_CMD"){
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd) && sd.KeyValue >0)
					{
						String tooltipName =  "CompulsoryGUI/TooltipUI/5374_TLT_EIDCmdInfo";
						// Commander and item lists in 5606 pass the cell's VarName as the key name
						// instead of the table's VarKeyName.
						AddTooltip (tControl, tooltipName, sd.VarName, sd.KeyValue, 20, 10);
					}
				}
				else if(tControl.name == "5606_TXT_CMD_Support"){
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd) && sd.KeyValue >0)
					{
						String tooltipName =  "CompulsoryGUI/TooltipUI/5374_TLT_EIDCmdInfo";
						AddTooltip (tControl, tooltipName, sd.VarName, sd.KeyValue, 20, 10);
					}
				}
				else if(tControl.name == "5606_TXT_ItemList"){
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd) && sd.KeyValue >0)
					{
						String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
						AddTooltip (tControl, tooltipName, sd.VarName, sd.KeyValue, 20, 10);
					}
				}
				else if(tControl.name == "5606_TXT_JewelList"){
					SortingData sd;
					if (tControl.GetSortData (row, column, out sd) && sd.KeyValue >0)
					{
						String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
						AddTooltip (tControl, tooltipName, sd.VarName, sd.KeyValue, 20, 10);
					}
				}
				else
				{
					// For achievement lists, KeyValue is a quest row. A commander reward
					// (QUEST_RETURN_CMD) wins over an item reward. For example, a command value of
					// 0 with a positive QUEST_RETURN_ITEM shows the item tooltip with key name
					// 22303.
					if(	tControl.name == "5592_TXT_AchieveCmdList" 
					         ||  tControl.name == "5751_TXT_AchieveCmdList"
					         ||  tControl.name == "5592_TXT_AchieveItemList"
					         ||  tControl.name == "5751_TXT_AchieveItemList"
					         ) {
						SortingData sd;
						if (tControl.GetSortData (row, column, out sd) && sd.KeyValue >0)
						{
							long tThema_ID = sd.KeyValue;
							
							long cmdEID = CSVDataParser.Instance.GetCSVIntData("Quest","QUEST_RETURN_CMD", tThema_ID);		
							if(cmdEID > 0)
							{
								String tooltipName =  "CompulsoryGUI/TooltipUI/5364_TLT_IDCmdInfo";
								AddTooltip (tControl, tooltipName, 22103, cmdEID, 20, 10);
							}
							else
							{
								long itemeEID = CSVDataParser.Instance.GetCSVIntData("Quest","QUEST_RETURN_ITEM", tThema_ID);		
								if(itemeEID > 0)
								{
									String tooltipName =  "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
									AddTooltip (tControl, tooltipName, 22303, itemeEID, 20, 10);
								}
							}
						}
						// Returning here keeps these lists out of the shared default-tooltip tail
						// below, even when no reward was found.
						return;
					}
					// 5367_TXT_Gear
					if (tControl.name == "5367_TXT_Gear")
					{
						// For this gear table, the tooltip is skipped while the window's
						// type-filter dropdown is open.
						BitWindow GearWindow = GetWindow(tControl);
						if (GearWindow != null) {
							BitDropDownList SortingDDL = GearWindow.GetControlByType<BitDropDownList> ("5367_DDL_TypeFilter_02");
							if(SortingDDL.DropDown){
								return;
							}
						}
					}
					else if(tControl.name == "5261_TST_ItemGoods"){
						
						// The owning window's VarkeyValue selects the mail, and the column is the
						// attachment order. A positive field 22302 opens the EID tooltip;
						// otherwise a positive field 22303 opens the ID tooltip. Both paths
						// return. If neither is positive, control continues to the default
						// tooltip.
						BitWindow selectedWindow = this.GetWindow(tControl);
						long selectedMailKeyValue = selectedWindow.VarkeyValue;
						CSMailManager.MailBasic_INFO mailBasicInfo = CSMailManager.Instance.GetMailBasicInfo(selectedMailKeyValue);
						LanvoTra.PlayerData.ItemComponent mailItem = mailBasicInfo.GetItemByOrder(column);	
						long tEID = 0;
						mailItem.GetData(22302, out tEID);
						if(tEID<=0){
							long itemeEID = 0;
							mailItem.GetData(22303, out  itemeEID);
							if(itemeEID > 0)
							{
								String tooltipName =  "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
								AddTooltip (tControl, tooltipName, tControl.VarKeyName, itemeEID, 20, 10);
								return;
							}
						}
						else{
							String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
							AddTooltip (tControl, tooltipName, tControl.VarKeyName, tEID, 20, 10);
							return;
						}
					}
					else if(tControl.name == "5362_TXT_KindOfGem"){
						// Only rewrites value (to field 22302 when the item exists); the tooltip
						// itself is made by the shared tail. If the item is not found, value stays
						// the cell's KeyValue.
						SortingData sd;
						if (tControl.GetSortData (row, column, out sd))
						{
							long itemCount = sd.par3;
							long itemEID = sd.KeyValue;
							
							LanvoTra.PlayerData.ItemComponent itemInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(itemEID, itemCount);
							if(itemInfo != null){
								long eid = 0;
								itemInfo.GetData(22302, out eid);
								value = eid;
							}
						}
					}
					else if(tControl.name == "5362_TXT_MaterialItemList" || tControl.name == "5362_TXT_PieceItemList"){
						// Opens an EID tooltip here and also rewrites value. Execution then
						// continues to the shared tail, which calls AddTooltip again with
						// IntKeyVarName and the new value.
						SortingData ss;
						if (tControl.GetSortData (row, column, out ss))
						{
							
							long itemCount = ss.par3;
							long itemEID = ss.KeyValue;
							LanvoTra.PlayerData.ItemComponent itemInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(itemEID, itemCount);
							if(itemInfo != null){
								long eid = 0;
								itemInfo.GetData(22302, out eid);
								value = eid;
								String tooltipName =  "CompulsoryGUI/TooltipUI/5371_TLT_EIDItemInfo";
								AddTooltip (tControl, tooltipName, tControl.VarKeyName, itemInfo.GetEID(), 20, 10);
							}

						}
					}
					//5262_TST_Gear
					else if(tControl.name == "5262_TST_Gear"){
						// Gear and goods tables only swap value for the item's field 22302; the
						// shared tail opens the tooltip.
						LanvoTra.PlayerData.ItemComponent gearItem = CSPlayer.Instance.GetPlayerInfo(0).GetItem(item.KeyValue, item.par3);
						long eid = 0;
						gearItem.GetData(22302, out eid);
						value = eid;
					}
					else if(tControl.name == "5556_TST_ItemGoods"){
						LanvoTra.PlayerData.ItemComponent goodsItem = CSPlayer.Instance.GetPlayerInfo(0).GetItem(item.KeyValue, item.par3);
						long eid = 0;
						goodsItem.GetData(22302, out eid);
						value = eid;
					}
					// 선물창
					else if(tControl.name == "5261_TST_GeneralGoods"){
						
						BitWindow selectedWindow = this.GetWindow(tControl);
						long selectedMailKeyValue = selectedWindow.VarkeyValue;
						CSMailManager.MailBasic_INFO mailBasicInfo = CSMailManager.Instance.GetMailBasicInfo(selectedMailKeyValue);
						// In the gift mail view, the column picks the attached commander, and its
						// GetCMDID() becomes the key for the default tooltip.
						LanvoTra.PlayerData.Commander cmd = mailBasicInfo.GetCommanderByOrder(column);	
						value = cmd.GetCMDID();
					}
					else if(tControl.name == "5150_TXT_ServerTypeList"){
						String tooltipName =  "CompulsoryGUI/TooltipUI/6007_TLT_DescriptionTip";
						// Opens a description tooltip with key 0, then continues into the shared
						// tail like the other unmatched tables.
						AddTooltip (tControl, tooltipName, tControl.VarKeyName, 0, 20, 10);
					}
					
					// 툴팁이 생성됐는지 여부.
					BitWindow window_tooltip = null;
					// Returns only when the cell read succeeds with a key of 0 or less; a failed
					// read still goes on. On mobile the offsets are screen-scaled (the GetXLength
					// result is passed as X) and the final flag is true; on desktop a fixed 10,10
					// is used with false.
					if(tControl.name == "5554_TST_Disposition"){
						SortingData st;
						if (tControl.GetSortData (row, column, out st))
						{
							long eid = st.KeyValue;
							if(eid <= 0){
								return;
							}
						}
						if(GlobalConfig.Instance.IsMobile()){
							float mY = MainScreenController.GetXLength(20);
							float mX = MainScreenController.GetYLength(40);
							window_tooltip = AddTooltip (tControl, tControl.IntKeyVarName, value,(long)mY,(long)mX,true);
						}else{
							window_tooltip = AddTooltip (tControl, tControl.IntKeyVarName, value, 10, 10, false);
						}
					}else if( tControl.name == "5375_TXT_Gear" ){
						// 유물 사용 UI가 열려있다면  아무것도 안해.
						if( IsOpened( UIPathInfo.Instance.GetGUIPath( "GUI/CompulsoryGUI/UtilityUI/5604_WIN_ItemPacakage" ) ) ){
							return;
						} 
						window_tooltip = AddTooltip (tControl, tControl.IntKeyVarName, value, 10, 10, false);
					}else{
						// Default path for every table not matched above, keyed by IntKeyVarName
						// and the possibly rewritten value.
						window_tooltip = AddTooltip (tControl, tControl.IntKeyVarName, value, 10, 10, false);
					}
						
					// The resizing below needs a window, so a failed AddTooltip ends here.
					if(window_tooltip ==null){return;}

					//맥서스 툴팁
					if (tControl.name == "5292_TST_MOS" || tControl.name == "5292_TST_SubMos" || tControl.name == "5538_TST_MOS" || tControl.name == "5538_TST_SubMos" || tControl.name == "5912_TST_MOS") {
						// The explanation label is sized from the parsed MOS_DESC text: 64 is
						// added to the label width, and the window is sized to the text width plus
						// the label's x. If x + width + 64 reaches the screen width, x is clamped.
						// For example, screen 1280, x 1100, width 216 gives 1380, so x becomes
						// 1280 − 280 = 1000.
						BitLabel lbl = window_tooltip.GetControlByType<BitLabel> ("5353_LBL_MosExplain");
						if (lbl != null) {
							float tTextWidth=0;
							float temp1=0;
							String tText=CSVDataParser.Instance.GetKoreanName("Mos","MOS_DESC",value);
							LanvoTra.StringManager.Instance.GetParsingStrLength(tText ,lbl,out tTextWidth,out temp1);
							lbl.ForceSetSize(tTextWidth + 64,temp1);
							window_tooltip.ForceSetSize( tTextWidth +  lbl.Position.x , temp1  + lbl.Position.y);
							float tWinPos_x = window_tooltip.Position.x;
							if(window_tooltip.Position.x + window_tooltip.Position.width + 64 >=MainScreenController.CurScreen_Width)
							{
								tWinPos_x = MainScreenController.CurScreen_Width - (window_tooltip.Position.width +64);
							}
							window_tooltip.ForceSetPosition(tWinPos_x,window_tooltip.Position.y);
						}
					}
				}
			}	
		}
		#endregion
		#region -----------------------TextureTable
		/// <summary>
		/// Empty cells are ignored, so hovering over them neither moves the focus nor refreshes
		/// details.
		/// </summary>
		public void TextureTableMouseOver (BitTextureTable ttable, int row, int column)
		{
			// 비어있는 셀인경우 업데이트하지 않는다.
			if( ttable.IsEmpty(row, column) == false )
			{
				ttable.LastFocusedRow    = row;
				ttable.LastFocusedColumn = column;
				this.UpdateDetailOfTextureTableOnMouseOver (ttable, row, column, true);
			}
		}
		
		/// <summary>
		/// The RoomList picture image is restored to its normal style background. Focus then
		/// returns to the first selected cell with false passed to the detail update; with no
		/// selection, focus and details are left unchanged.
		/// </summary>
		public void TextureTableMouseOut    (BitTextureTable ttable, int row, int column)
		{
			SortingData item;
			if (ttable.name == "5524_TXT_RoomList" && ttable.GetSortData (row, column, out item))
			{
				BitGroup Group = ttable.GetChild (row, column);
				if(Group != null)
				{
					BitDrawTexture mTexture = Group.GetControlByTypeOfContainer<BitDrawTexture> ("5524_PIC_InCompensationQ");		
					if(mTexture != null)
					{
						mTexture.Image = mTexture.Style.normal.background;
					}
				}
			}
			int tRow;
			int tColumn;
			bool result = ttable.GetFirstSelectedItem (out tRow, out tColumn);
			if (result == true)
			{
				ttable.LastFocusedRow    = tRow;
				ttable.LastFocusedColumn = tColumn;
				this.UpdateDetailOfTextureTableOnMouseOver (ttable, tRow, tColumn, false);
			}
		}
		
		/// <summary>
		/// Only the gear and general tables create chat links; gear passes KeyValue and par3, and
		/// the general table passes a commander id.
		/// </summary>
		public void CheckChattingInputLink(BitTextureTable ttable, int row, int column){
			if (ttable.name == "5202_TXT_Gear") {
				SortingData item;
				if (ttable.GetSortData (row, column, out item))
				{
					LinkChat_Item(item.KeyValue, item.par3);
				}
			}
			else if(ttable.name == "5554_TXT_General")
			{			
				SortingData item;
				if (ttable.GetSortData (row, column, out item))
				{
					long commander_id = item.KeyValue;
					// Ids of 0 or less are not linked.
					if(commander_id >0){				
						LinkChat_Commander(commander_id);
					}
				}
			}
		}
		
		// 셀 클릭되었을때
		public void TextureTableShiftClicked(BitTextureTable ttable, int row, int column)
		{
		}
		
		/// <summary>
		/// Empty, like the shift-click handler, so double clicks on texture tables have no effect
		/// here.
		/// </summary>
		public void TextureTableMouseDoubleClicked  (BitTextureTable ttable, int row, int column)
		{
		}

		/// <summary>
		/// Unselecting a cell in the general table closes the ResetMos window through
		/// Delete_5589_WIN_ResetMos.
		/// </summary>
		public void TextureTableUnSelected  (BitTextureTable ttable, int row, int column)
		{
			if(ttable.name == "5554_TXT_General"){
				this.Delete_5589_WIN_ResetMos();
			}
		}
		#endregion
	}
}
