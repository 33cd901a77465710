/*
 * Drives the guild agit windows: the private item and crafting lists, the guild dungeon floor,
 * troop and ranking views, the two-plane roulette, and their teardown. In crafting, a click on an
 * item refreshes the item, slot and material groups and clears any stored material. A dropped
 * material then stores its item id and EID, and Update_5597_BTN_Making decides whether making is
 * allowed. The dungeon tables use troop ids of the form CONST_GDUNGEON_TROOPS_START + floor*10 +
 * i, and LastGDunFloor can override the default selection. The roulette is opened as five windows;
 * OnStartRoulette spins both planes, OnStopRoulette stops them at angles derived from the result,
 * and StrRouletteResult carries the result text until Delete_GuildAgitRoulette clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
	public partial class GUIManager
	{

		//==============================================================
		// 5516_TXT_PrivateItemList
		//==============================================================
		void Update_5516_TXT_PrivateItemList(BitWindow window, long CMDOID)
		{
			// Builds the private item table for commander CMDOID by fetching candidate item ids,
			// filtering them, sorting them and adding them in sorted order; a window without this
			// table is left unchanged.
			BitTextureTable table = window.GetControlByType<BitTextureTable>("5516_TXT_PrivateItemList");
			if (table == null)	return;
			
			table.IntKeyVarName = CMDOID;
			// Each table rebuild in this file runs in the same order: InitDataWithoutDelete, then
			// one AddData per row, then ReMakeTable. ReMakeTable runs even when no row was added,
			// which is why the else branch below still calls it.
			table.InitDataWithoutDelete();
			
			List<long> plist = CSVDataParser.Instance.GetPrivateItemList(CMDOID);
			if(plist != null && plist.Count > 0)
			{
				StructSort data_sort = new StructSort();

				for(int i = 0; i < plist.Count; i++)
				{
					long itemid = plist[i];
					long type		= CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemid);
					long lv			= CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemid);
					long skillbook	= CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_SKILLBOOK", itemid);
					long canview	= CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_VIEW", itemid);

					// An item is skipped only when it is not a skill book and its ITEM_MNF_VIEW is
					// zero or less, so skill books pass whatever their view flag is. For example,
					// skillbook 0 with canview 1 passes, while skillbook 0 with canview 0 is
					// skipped.
					if(skillbook == 0 && canview <= 0)
						continue;
					
					// Items of these six ITEM_TYPE values must also have ITEM_MNF_OPTION equal to
					// 1 or they are skipped; items of any other type skip this check.
					if (type == 10 || type == 20 || type == 30 || type == 40 || type == 50 || type == 60)
					{
						long option = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_OPTION", itemid);
						if(option != 1)
							continue;
					}
					
					// Each sort record carries the item id as its key, with ITEM_TYPE and
					// ITEM_REQ_UP_LV as the values to sort on and two zero fields.
					data_sort.AddData(itemid, type, lv, 0, 0);
				}

				data_sort.Sort(true, true);
				
				List<long> sortlist = new List<long>();
				int index = 0;
				int num = 1;
				// Copies the key values out in sorted index order, so position i of sortlist is
				// the i-th item after Sort.
				while(index < data_sort.GetSize())
				{
					LongSortingData sortdata;
					data_sort.GetData(index, out sortdata);
					sortlist.Add(sortdata.KeyValue);
					num++;
					index++;
				}
                
				if(sortlist != null)
				{
					int result_index = 0;
					int sortindex = 0;
					int maxcount = sortlist.Count;
					while(sortindex < maxcount)
					{
						long sortitemid = sortlist[sortindex];
					    
						// The row index follows sortindex one for one, so sorted position 0
						// becomes row 0, position 1 becomes row 1, and so on.
						table.AddData(result_index, null, sortitemid, SortingDataType.SDT_Normal, true);
						result_index++;
						sortindex++;
					}
				}
				
				table.ReMakeTable();
				
				sortlist = null;
			}
			else
				table.ReMakeTable();
		}
		
		//==============================================================
		// 5597_TXT_MaterialItemList
		//==============================================================
		void Update_5597_TXT_MaterialItemList(BitTextureTable table, long reqItemID)
		{
			// The material ids for reqItemID come from the player's nation; row i gets the i-th id
			// in list order. A null list leaves the table empty, but it is still remade.
			List<long> mlist = GetPlayerInfo().GetMyNation().GetList_MaterialItem(reqItemID);

			table.InitDataWithoutDelete();
			
			if(mlist != null)
			{
				for(int i = 0; i < mlist.Count; i++)
				{
					long itemid = mlist[i];
						
					table.AddData(i, null, itemid, SortingDataType.SDT_Normal, true);
				}
			}
			
			table.ReMakeTable();
		}
		
		//==============================================================
		// 5597_TXT_GainItemList
		//==============================================================
		public void OnClick_5597_TXT_GainItemList(long itemID)
		{
			// Handles a click on a craftable item: it clears the previous material choice,
			// refreshes the info, slot and material groups, then recomputes the Making button.
			// Nothing happens if the crafting window is not open.
			string window_name = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5597_WIN_AgitMaking");
				
			BitWindow window = FindGUIWindow(window_name);
			if(window == null)	return;
			
			// Zeroing VarkeyValue drops any material EID stored by
			// OnDropUpdate_5597_GRP_MakingInfo, because Update_5597_BTN_Making treats a positive
			// VarkeyValue as a chosen material.
			window.SetEnableControl<BitButton>("5597_BTN_SelectMaterial", false);
			window.VarkeyValue = 0;
			
			// Update_5597_BTN_Making reads the VarkeyValue of "5597_GRP_ItemInfo" as the item
			// being made, so these group updates run before it is called.
			UpdateContentsGroup(window, "5597_GRP_ItemInfo", window.VarKeyName, itemID);
			UpdateContentsGroup(window, "5597_GRP_MakingSlotList", window.VarKeyName, itemID);
			
			// ITEM_MNF_REQ_MATRL gives the required material item id. A value of zero or less
			// hides the slot description label below.
			long reqItemID = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_MATRL", itemID);
			UpdateContentsGroup(window, "5597_GRP_ItemSlotInfo", window.VarKeyName, reqItemID);
			UpdateContentsGroup(window, "5597_GRP_MaterialItemList", window.VarKeyName, reqItemID);
			
			if(reqItemID > 0)
				window.SetVisibleControl<BitLabel>("5597_LBL_ItemSlotDesc", true);
			else
				window.SetVisibleControl<BitLabel>("5597_LBL_ItemSlotDesc", false);
			
			// Clears the stored material id so that a material chosen for an earlier item does not
			// carry over; only an accepted drop sets it again.
			mMaterialItemID = 0;
			
			// A positive itemID passes the first check in Update_5597_BTN_Making even though
			// VarkeyValue was just zeroed, so the grade and IsMakeItme checks still decide the
			// button.
			Update_5597_BTN_Making(window, itemID);
		}
		
		//==============================================================
		// OnDropUpdate_5597_GRP_MakingInfo
		//==============================================================
		public void OnDropUpdate_5597_GRP_MakingInfo(long itemEID, BitWindow window)
		{
			// Handles an inventory item, given by EID, dropped on the crafting window. The drop is
			// accepted only when the item's id equals the VarkeyValue of the slot group; any other
			// drop changes nothing.
			if(window == null)	return;
			
			ItemComponent itemComponent = CSPlayer.Instance.GetItemByEID(itemEID);
			if (itemComponent == null)	return;
			
			long itemid = 0;
			itemComponent.GetData((int)ITEM_FIELD.ITEM_FD_ITEM_ID, out itemid);
			
			BitGroup group = window.GetControlByType<BitGroup>("5597_GRP_ItemSlot");
			
			// For example, if the slot group holds 5001, a dropped item with id 5001 is accepted
			// and one with id 5002 is ignored.
			if(itemid == group.VarkeyValue)
			{
				mMaterialItemID = itemid;
				// Storing the EID here gives the window a positive VarkeyValue, which is the
				// condition that the call below, passing itemID 0, relies on to reach the grade
				// check.
				window.VarkeyValue = itemEID;
				
				BitBox box = window.GetControlByType<BitBox>("5597_BOX_SlotItemOver");
				// Both overlay boxes in the slot are refreshed with the dropped item's EID.
				UpdateContentsControl(box, null, box.VarKeyName, itemEID);
				
				box = window.GetControlByType<BitBox>("5597_BOX_SlotItemTranscend");
				UpdateContentsControl(box, null, box.VarKeyName, itemEID);
				
				Update_5597_BTN_Making(window, 0);
			}
		}
		
		//==============================================================
		// Update_5597_BTN_Making
		//==============================================================
		void Update_5597_BTN_Making(BitWindow window, long itemID)
		{
			// Enables Making only when a material EID is stored or itemID is positive, and the
			// guild's general building grade is at least the item's required level, and IsMakeItme
			// accepts the item. Every other case disables the button.
			if(window == null)	return;
			
			BitButton makeBtn = window.GetControlByType<BitButton>("5597_BTN_Making");
			
			if(window.VarkeyValue > 0 || itemID > 0)
			{
				BitGroup infogroup = window.GetControlByType<BitGroup>("5597_GRP_ItemInfo");

				// The general agit building's index in the player's guild is used as the row key
				// into the GaCraft table to read its crafting grade.
				long gabld_idx	= LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild((int)gaBldgOwner.GA_BLD_OWNER_GENERAL, (int)agitBldgFiled.GAB_FD_GA_BLD_INDEX);
				long grade		= CSVDataParser.Instance.GetCSVIntData("GaCraft", "GA_MNF_ITEM_GRADE", gabld_idx);
				long reqlv		= CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_MNF_REQ_MINELV", infogroup.VarkeyValue);
				
				// For example, a grade of 3 against ITEM_MNF_REQ_MINELV 2 passes, and IsMakeItme
				// then decides; a grade of 1 against 2 disables the button.
				if(grade >= reqlv && IsMakeItme(infogroup.VarkeyValue) == true)
					makeBtn.Enabled = true;
				else
					makeBtn.Enabled = false;
			}
			else
				makeBtn.Enabled = false;
		}
		
		//==============================================================
		// DeleteAllGuildAgitBldUI
		//==============================================================
		public void DeleteAllGuildAgitBldUI()
		{
			// Removes the agit building UI first, then each listed agit sub-window by its resolved
			// GUI path.
			Delete_Win_GuildAgitBld();
			
			string window_path = ""; 
			
			window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5596_WIN_AgitDecompose");
			DeleteGUIObject(window_path);
			
			window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5597_WIN_AgitMaking");
			DeleteGUIObject(window_path);
			
			window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5515_WIN_AgitBoard");
			DeleteGUIObject(window_path);
			
			window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5518_WIN_RaidRank");
			DeleteGUIObject(window_path);	
			
			window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5705_WIN_AgitRanch");
			DeleteGUIObject(window_path);	
						
			window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5510_WIN_GuildDungeon");
			DeleteGUIObject(window_path);	
					
			window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5516_WIN_AgitResolution");
			DeleteGUIObject(window_path);	
			
			window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5517_WIN_Laundry");
			DeleteGUIObject(window_path);	
		}
		
		//==============================================================
		// 5510_WIN_GuildDungeon
		//==============================================================
		public void RequestGuildDungeonRankList()
		{
			long aid = CSPlayer.Instance.GetAID();
			// Sends a one-argument rank list command that carries the player's AID as the command
			// owner value.
			CSGameConnector.Instance.SendCommandOne(PacketCommandID.PKCMDID_GD_RANKLIST, VarOwnerType.CommandOwnerType, aid);
		}
		
		public void OnReceiveGuildDungeonRankList()
		{
			// Handles the rank list reply. If the dungeon window is open, the ranking tab
			// "5510_TAB_03" is selected through the view controller; if it is closed, the reply is
			// ignored.
			string window_name = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5510_WIN_GuildDungeon");
				
			BitWindow window = FindGUIWindow(window_name);
			if(window==null)
				return;
			
			BitToggle toggleByPreRank = window.GetControlByType<BitToggle>("5510_TAB_03"); //랭킹탭
			GuildDungeonViewController.Instance.SelectGuildDungeonViewMenu(toggleByPreRank);
		}
				
        public void Open_5510_WIN_GuildDungeon()
		{
			// Creates the window only when it is absent, without a general update, then selects
			// the controller's current toggle for it so a menu is filled. An already open window
			// is left as it is.
			string window_name = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5510_WIN_GuildDungeon");			
			BitWindow window = FindGUIWindow(window_name);
			
			if(window == null)
			{		
				window = AddGUIObjectWithoutUpdate(window_name);
				
				BitToggle currentToggle = GuildDungeonViewController.Instance.GetCurToggle(window);
				GuildDungeonViewController.Instance.SelectGuildDungeonViewMenu(currentToggle);
			}
		}
		
		public void Delete_5510_WIN_GuildDungeon()
		{
			string window_name = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5510_WIN_GuildDungeon");			
			DeleteGUIObject(window_name);
		}
		
		public void Update_5510_WIN_GuildDungeon()
		{
			long aid = CSPlayer.Instance.GetAID();
			
			// Reads the player's own guild member record and pushes its highest dungeon floor into
			// the dungeon window with key 0.
			GuildMember member = GuildManager.Instance.FindGuildMemberByAID(aid);
			
			long maxFloor = 0;
			member.GetData((int)GuildMemberField.GAM_FD_GAM_DIGDUN_MAXFLOOR, out maxFloor);
			
			UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5510_WIN_GuildDungeon"),0, maxFloor);
		}
		
		/// <summary>
		/// Holds a troop id rather than a plain floor, because callers subtract
		/// CONST_GDUNGEON_TROOPS_START from it. When it is positive, it overrides the default
		/// selection in the floor tables below.
		/// </summary>
		private long LastGDunFloor
        {
            get {
                return _lastGDunFloor;
            }
            set {
                _lastGDunFloor = value;
            }
        }
		
		// 진행중인 층
		void Update_5510_TXT_GDungeonList(BitTextureTable table, long maxFloor)
		{
			table.InitDataWithoutDelete();
			
			long index1 = 0;
			long index2 = 5;
			
            table.IntKeyVarName = 0;
			
			// Even cells get keys 0 to 4 and odd cells get keys 5 to 9, so the cells in order hold
			// 0,5,1,6,2,7,3,8,4,9. With two cells per row, as GetChild(i/2, i%2) in
			// Update_5510_BOX_InGDungeonSelect assumes, row r holds keys r and r+5.
			for(int i=0; i<10; i++)
			{
				if(i%2 == 0)
				{
					table.AddData(i, null, index1, SortingDataType.SDT_Normal, true);
					index1++;
				}
				else
				{
					table.AddData(i, null, index2, SortingDataType.SDT_Normal, true);
					index2++;
				}
			}
			
			table.ReMakeTable();
			
			// By default the selected key is the tens group of the highest floor reached; for
			// example, maxFloor 37 gives 3. When LastGDunFloor is START+45, the key becomes 4
			// instead. Either result is capped at MaxAgitDunFloor.
			long longFloor = maxFloor/10;
			if(LastGDunFloor > 0)
			{
			    longFloor = (LastGDunFloor - GlobalVar.CONST_GDUNGEON_TROOPS_START ) / 10;
			}
			
			if( longFloor > MaxAgitDunFloor )
				longFloor = MaxAgitDunFloor;
			
			SelectTexturetableByKeyValue(table, (long)longFloor);
		}
		
		// 선택된 층
		void Update_5510_BOX_InGDungeonSelect(BitTextureTable table, long floor)
		{
			for(int i=0; i<10; i++)
			{
				// Maps cell i to row i/2 and column i%2, which matches the two-cell rows of the
				// dungeon list, and passes the selected floor together with each box's own
				// VarkeyValue.
				BitGroup child = table.GetChild(i/2, i%2);
				if( child != null )
				{
					BitBox contract = child.GetControlByTypeOfContainer<BitBox>("5510_BOX_InGDungeonSelect");
					UpdateContentsControl( contract, null, floor, contract.VarkeyValue);
				}
			}
		}
		
		// 선택된 층
		void Update_5510_BOX_InGDunFloorSelect(BitTextureTable table, long floor)
		{
			for(int i=0; i<10; i++)
			{
				// Uses five cells per row (i/5, i%5), the same layout that
				// GetIndexOf5510_TXT_GDunFloorList reverses with row*5+col.
				BitGroup child = table.GetChild(i/5, i%5);
				if( child != null )
				{
					BitBox contract = child.GetControlByTypeOfContainer<BitBox>("5510_BOX_InGDunFloorSelect");
					UpdateContentsControl( contract, null, floor, contract.VarkeyValue);
				}
			}
		}
		
		// 트루프 포지션
		void Update_5510_TXT_GDunFloorList(BitWindow window, long floor)
		{
			// The ten troop ids for this floor group are START + floor*10 + i for i from 0 to 9;
			// for example, floor 2 gives START+20 through START+29.
			long troopsID = GlobalVar.CONST_GDUNGEON_TROOPS_START + floor*10;
			
			BitTextureTable table = window.GetControlByType<BitTextureTable>("5510_TXT_GDunFloorList");
			if( table != null )
			{
				table.IntKeyVarName = floor;
				table.InitDataWithoutDelete();
				
				for(int i=0; i<10; i++)
				{
					table.AddData(i, null, troopsID+i, SortingDataType.SDT_Normal, true);
				}
										
				table.ReMakeTable();
				
				// The selection is chosen in order. If VarkeyValue/10 equals floor,
				// START+VarkeyValue is selected (VarkeyValue 23 with floor 2 gives START+23).
				// Otherwise, if LastGDunFloor is START+19, then (19+1)/10 = 2 matches floor 2 and
				// START+20 is selected. In any other case the first troop, START+floor*10, stays
				// selected.
				long varkeyValue = window.VarkeyValue;
				if( floor ==  (long)(varkeyValue / 10))
				{
					troopsID = GlobalVar.CONST_GDUNGEON_TROOPS_START + varkeyValue;
				}
				else if( LastGDunFloor > 0 && floor == (long)((LastGDunFloor - GlobalVar.CONST_GDUNGEON_TROOPS_START + 1) / 10) )
				{
					troopsID = LastGDunFloor + 1;
				}
				
				SelectTexturetableByKeyValue(table, (long)troopsID);
			}
		}
		
		// 포지션 선택
		void Update_5510_TST_MOS(BitTextureTable table, long troopsID)
		{
			table.InitDataWithoutDelete();
			
			List<long> troopsPosList = GetTROOPOBJ_TPOSList(troopsID) ;
			
			// Slots are filled in reversed groups of three. The index starts at 2 and drops by one
			// each step, and when it reaches a multiple of 3 it jumps to 4+i first. A trace gives
			// slots 2,1,0, then 5,4,3, then 8,7,6.
			int		startIndex = 2;
			int		count = troopsPosList.Count;
			for(int i=0; i<count; ++i)
			{
				long tPosID = troopsPosList[i];
				
				long tMOSID = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", tPosID);
				string icon = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON",tMOSID);
				
				SortingDataType sType = GetSortingDataType(table, tPosID);
				
				// A position id of zero or less adds no row but still uses up its slot index, so
				// later positions keep their places.
				if(tPosID > 0)
					table.AddData(startIndex, icon, tMOSID, sType, true);
				
				if(startIndex % 3 == 0)
				{
					startIndex = 4 + i;
				}
				
				startIndex--;
			}
            
			table.ReMakeTable();
		}
		
		void Update_5510_GRP_GDunTroops(BitWindow window, long troopsID)
		{
            // VarkeyValue is compared as the highest floor offset open to the player, and
            // current_floor_num is this troop's offset from START.
            long current_floor = window.VarkeyValue;
            long current_floor_num = troopsID - GlobalVar.CONST_GDUNGEON_TROOPS_START;
            
            bool troop_enabled = false;
            // The troop is open only when its offset is below 100, no higher than the window's
            // value, and the dungeon building index exceeds offset/10. For example, offset 23 with
            // building index 3 is open (3 > 2), while building index 2 is not.
            if (current_floor_num < 100 && current_floor_num <= current_floor)
            {
                long gabld_idx	= LanvoTra.PlayerData.GuildManager.Instance.GetAgitBldgDataInMyGuild((int)gaBldgOwner.GA_BLD_OWNER_DUNGEON, (int)agitBldgFiled.GAB_FD_GA_BLD_INDEX);
                if (gabld_idx > current_floor_num/10)
                {
                    troop_enabled = true;
                }
            }

			// Exactly one of the troop and non-troop groups is shown, and only the shown group is
			// refreshed with this troop id.
			if( troop_enabled == true)
			{
				window.SetHidableControl<BitGroup>("5510_GRP_GDunNonTroops",false);
				window.SetHidableControl<BitGroup>("5510_GRP_GDunTroops",true);
			
				UpdateContentsGroup(window, "5510_GRP_GDunTroops", current_floor, troopsID);
			}
			else
			{
				window.SetHidableControl<BitGroup>("5510_GRP_GDunNonTroops",true);
				window.SetHidableControl<BitGroup>("5510_GRP_GDunTroops",false);
			
				UpdateContentsGroup(window, "5510_GRP_GDunNonTroops", current_floor, troopsID);
			}
			
			UpdateContentsGroup(window, "5510_GRP_CurInfo", 0, troopsID);
			
			long idx=0; 
			// Looks up the buff for this offset; the index returned through idx becomes the key
			// for the info group.
			long buffID = GuildManager.Instance.GetGuildDungeonBuffID(current_floor_num, out idx);
			UpdateContentsGroup(window, "5510_GRP_GDunInfo", idx, buffID);
			
			// The use count is read from player data keyed by troopsID, and the maximum is read
			// from the TroopsPosition table for the same id.
			long tPos_use		= CSPlayer.Instance.GetPlayerInfo().GetPlayerData(troopsID, (int)TROOPSPOSITION_FIELD.TPOS_FD_USE_CNT);
			long tPos_use_mx	= CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_MAX_BATTLE", troopsID);
			
			BitButton battleButton = window.GetControlByType<BitButton>("5510_BTN_Battle");
			// The battle button needs the troop to be open and its use count to be below
			// TPOS_MAX_BATTLE.
			if(troop_enabled == true && tPos_use < tPos_use_mx)
				battleButton.Enabled = true;
			else
				battleButton.Enabled = false;
		}
		
		public int GetIndexOf5510_TXT_GDunFloorList(string ctrlName)
		{
			// Turns a cell name into a flat index on a five-column grid; for example, row 1 and
			// column 3 give 1*5+3 = 8.
			int row = BitTextureTable.GetRowFromName(ctrlName);
			int col = BitTextureTable.GetColumnFromName(ctrlName);
			return row * 5 + col;
		}
		
		// 랭킹리스트 All
		void Update_5510_TXT_RankList(BitTextureTable table)
		{
			// Chooses the list by the current tab. TAB_02 gives guild members ordered by highest
			// dungeon floor, and TAB_03 gives the server rank list. Any other tab leaves the list
			// empty, so the table is remade with no rows.
			List<long> rankList = new List<long>();
			BitToggle currentToggle = GuildDungeonViewController.Instance.GetCurToggle(GetWindow(table));
			long itemSelectType = 0;

			if(currentToggle.name == "5510_TAB_02") //수령자현황
			{
				itemSelectType = (long)RankTabType.GD_GUILDMEMBER;//길드원
				rankList = GuildManager.Instance.GetMyGuildInMemberListAscendValue((int)GuildMemberField.GAM_FD_GAM_DIGDUN_MAXFLOOR );
			}
			else if(currentToggle.name == "5510_TAB_03") //랭킹
			{
				itemSelectType = (long)RankTabType.GD_GUILDDUNGEON;
				rankList = CSRankManager.Instance.GetCSRankList((int)RankIndex.RANK_ID_GDUNGEON_FLOOR);
			}
						
			// Records the tab type on the table before the rebuild, so the rows added below belong
			// to that tab.
			table.IntKeyVarName = itemSelectType;	
			table.InitDataWithoutDelete();
			
			if(rankList != null && rankList.Count > 0)
			{
				for( int i=0, icount=rankList.Count; i < icount; ++i)
					table.AddData(i,null, rankList[i], SortingDataType.SDT_Normal, true);
			}
			
			table.ReMakeTable();
		}
		
		void Process5510_TXT_RankListByTab_02 (BitControl control , long userAID)
		{
			// On the member tab, the player's own row is green and every other row is beige.
			if(CSPlayer.Instance.GetAID () == userAID)
			{
				control.Style.normal.textColor = CSColors.GreenColor;
			}
			else
				control.Style.normal.textColor = CSColors.BeigeColor;
		}
		
		void Process5510_TXT_RankListByTab_03 (BitControl control , long userAID)
		{
			// The player check comes first, so the player's own row stays green even though the
			// player is also a guild member; other members of the player's guild are blue and
			// everyone else is beige.
			if(CSPlayer.Instance.GetAID () == userAID)
			{
				control.Style.normal.textColor = CSColors.GreenColor;
			}
			else if( GuildManager.Instance.CheckIsMyGuidMember(userAID) )
			{
				control.Style.normal.textColor = CSColors.BlueColor;
			}
			else
			{
				control.Style.normal.textColor = CSColors.BeigeColor;
			}
		}

		//==============================================================
		// 5700_WIN_GuildRouletteMain
		// 5701_WIN_GuildRoulettePlane01
		// 5702_WIN_GuildRoulettePlane02
		// 5703_WIN_GuildRouletteArrow01
		// 5704_WIN_GuildRouletteArrow02
		//==============================================================
		public void Open_GuildAgitRoulette(long guildID)
		{
			// On non-mobile platforms the display flag is set and chat output is hidden before the
			// roulette opens; mobile skips this. Each of the five windows opens only if it is not
			// already present.
			if( false == GlobalConfig.Instance.IsMobile() )
			{
				CSUtils.Instance.IsDisalbeDisPlay = true;
				SetActive_5101_WIN_ChatingOutput(false);
			}
		    
			Open_5700_WIN_GuildRouletteMain(guildID);
			Open_5701_WIN_GuildRoulettePlane01();
			Open_5702_WIN_GuildRoulettePlane02();
			Open_5703_WIN_GuildRouletteArrow01();
			Open_5704_WIN_GuildRouletteArrow02();
        }

		public void Delete_GuildAgitRoulette()
		{
			// Removes the main window, returns the roulette building sprite to its "Stand"
			// animation when both the sprite object and that animation exist, then clears the
			// result text.
			Delete_5700_WIN_GuildRouletteMain();

            long id = (long)EBldType.BLD_ENT_ROULETTE;
            // The sprite key is built from the roulette building's GA_BLD_SPR_1 entry and its
            // building id.
            string spr_string = CSVDataParser.Instance.GetCSVData("GaBldgList", "GA_BLD_SPR_1", id);
            GameObject obj = CSCharacterObjectInfoManager.Instance.FindSpriteObject(CSLocalMapViewController.Instance.GetSpriteKeyName(spr_string, id));
            if (obj != null)
            {
				PackedSprite spriteAnimator = obj.GetComponent(typeof(PackedSprite)) as PackedSprite;
				if(spriteAnimator.GetAnim("Stand") != null)
					spriteAnimator.PlayAnim("Stand");
            }
			
			StrRouletteResult = null;
		}

		/// <summary>
		/// 아지트 애드온 러쉬타임때 뽑기용 UI 생성
		/// </summary>
		private void Open_5700_WIN_GuildRouletteMain(long guildID)
		{
			// Creates the main window with the roulette window number and guild id, then requests
			// an enabled Start button; a window that already exists is left untouched.
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5700_WIN_GuildRouletteMain");
			
			BitWindow window = FindGUIWindow(window_path);
				
			if(window == null)
			{
				AddGUIObject(window_path, (long)EWindowNumber15.WINDOW_NUMBER_GA_ADDON_ROULETTE, guildID);
				
				Update_5700_BTN_Start(true);
			}
		}
		
		/// <summary>
		/// 아지트 애드온 플레인1 생성
		/// </summary>
		private void Open_5701_WIN_GuildRoulettePlane01()
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5701_WIN_GuildRoulettePlane01");
			
			BitWindow window = FindGUIWindow(window_path);
				
			if(window == null)
			{
				window = AddGUIObject(window_path);
				
				// Hides the effect pictures 5701_PIC_Effect01 to 03 when the window is created, so
				// no slice is highlighted before a spin. Plane 2 does the same for 01 to 07. The
				// names are built with a fixed "0" prefix, so this scheme only reaches 09.
				int row = 0;
				int	startIndex = 1;
					
				for(row=0; row<3; ++row)
				{
					string name = "5701_PIC_Effect0" + startIndex.ToString();
					BitDrawTexture pic = window.GetControlByType<BitDrawTexture>(name);
					if( pic != null )
						pic.Visible = false;
						
					startIndex++;
				}
			}
		}
		
		/// <summary>
		/// 아지트 애드온 플레인2 생성
		/// </summary>
		private void Open_5702_WIN_GuildRoulettePlane02()
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5702_WIN_GuildRoulettePlane02");
			
			BitWindow window = FindGUIWindow(window_path);
				
			if(window == null)
			{
				window = AddGUIObject(window_path);
				
				int row = 0;
				int	startIndex = 1;
					
				for(row=0; row<7; ++row)
				{
					string name = "5702_PIC_Effect0" + startIndex.ToString();
					BitDrawTexture pic = window.GetControlByType<BitDrawTexture>(name);
					if( pic != null )
						pic.Visible = false;
						
					startIndex++;
				}
			}
		}
		
		/// <summary>
		/// 아지트 애드온 포인터1 생성
		/// </summary>
		private void Open_5703_WIN_GuildRouletteArrow01()
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5703_WIN_GuildRouletteArrow01");
			
			BitWindow window = FindGUIWindow(window_path);
				
			if(window == null)
			{
				AddGUIObject(window_path);
			}
		}
		
		/// <summary>
		/// 아지트 애드온 포인터2 생성
		/// </summary>
		private void Open_5704_WIN_GuildRouletteArrow02()
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5704_WIN_GuildRouletteArrow02");
			
			BitWindow window = FindGUIWindow(window_path);
				
			if(window == null)
			{
				AddGUIObject(window_path);
			}
		}
		
		/// <summary>
		/// 각도 조각 계산.
		/// </summary>
		public float GetDegreeByResourceType(long type)
		{
			// Splits the wheel into three 120° slices with a 12° margin, so target falls between
			// 12 and 108. Gold gives target-60, which is -48 to 48 and wraps negatives, so 30
			// becomes -30 and then 330. Yendan gives 72 to 168, and soul gives 192 to 288. Any
			// other type returns 0.
			float degree = 360 / 3;
			float margin = degree * 0.1f;
			
			float random_max = degree - margin;
			float target = UnityEngine.Random.Range(margin, random_max);
			
			float calculated_degree = 0.0f;
			
			switch((int)type)
			{
				// 금화
				case (int)ItemAgitAddonRoulette.ITEM_AGIT_ADDON_GOLD:
					calculated_degree = target - 60; // 반조각 뺀다.
					break;
				// 연단수
				case (int)ItemAgitAddonRoulette.ITEM_AGIT_ADDON_YEONDAN:
					calculated_degree = 60 + target; // 반조각 더한다.
					break;
				// 소울숙련도
				case (int)ItemAgitAddonRoulette.ITEM_AGIT_ADDON_SOUL:
					calculated_degree = 180 + target; // 반바퀴 돌린다.
					break;
				default:
					return 0.0f;
			}
			
			if( calculated_degree < 0 )
				calculated_degree += 360.0f;
			
			return calculated_degree;
		}
		
		/// <summary>
		/// 각도 조각 계산.
		/// </summary>
		public float GetDegreeOfProbabilityByResourceType(long index)
		{
			// Uses seven slices with target between 12 and 39. Index 6 gives -12 to 15, with
			// negatives wrapped by adding 360. Indexes 0 to 5 add 24, 76, 128, 180, 231 and 282;
			// for example, index 2 with target 20 gives 148. Any other index returns 0.
			float degree = 51.0f;
			float margin = 12.0f;
			
			float random_max = degree - margin;
			float target = UnityEngine.Random.Range(margin, random_max);
			
			float calculated_degree = 0.0f;
			
			switch((int)index)
			{
				case 6:
					calculated_degree = target - 24;
					break;
				case 0:
					calculated_degree = 24 + target;
					break;
				case 1:
					calculated_degree = 76 + target;
					break;
				case 2:
					calculated_degree = 128 + target;
					break;
				case 3:
					calculated_degree = 180 + target;
					break;
				case 4:
					calculated_degree = 231 + target;
					break;
				case 5:
					calculated_degree = 282 + target;
					break;
				default:
					return 0.0f;
			}

			if( calculated_degree < 0 )
				calculated_degree += 360.0f;
			
			return calculated_degree;
		}
		
		/// <summary>
		/// Roulette 시작할 때, 이벤트
		/// </summary>
		public void OnStartRoulette()
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("OnStartRoulette");
			}
				
			// Both plane windows are obtained through AddGUIObjectWithoutUpdate, and each roulette
			// picture starts rotating only if it carries an SGRotaionAction.
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5701_WIN_GuildRoulettePlane01");
			
			BitWindow window = AddGUIObjectWithoutUpdate(window_path);
			if( window != null )
			{
				BitDrawTexture control =  window.GetControlByType<BitDrawTexture>("5701_PIC_Roulette");
					
				SGRotaionAction action = control.GetComponent<SGRotaionAction>();
				if( action != null )
				{
					action.OnStartRotate();
				}
			}
				
			window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5702_WIN_GuildRoulettePlane02");
			 
			window = AddGUIObjectWithoutUpdate(window_path);
			if( window != null )
			{
				BitDrawTexture control =  window.GetControlByType<BitDrawTexture>("5702_PIC_Roulette");
					
				SGRotaionAction action = control.GetComponent<SGRotaionAction>();
				if( action != null )
				{
					action.OnStartRotate();
				}
			}
		}
		
		/// <summary>
		/// Holds the text that SetEffectByAgitResourceProbability copies into 5700_LBL_GainResult
		/// when an effect is shown; Delete_GuildAgitRoulette sets it back to null.
		/// </summary>
		public string StrRouletteResult
		{
			get
			{
				return _strRouletteResult;
			}
			set
			{
				_strRouletteResult = value;
			}
		}
		
		public void SetEffectByAgitResourceType(BitWindow window, long type, bool isVisible)
		{
			if( window == null )
				return;
			
			string control_name = null;
			
			// Maps each resource type to its plane 1 highlight. The mapping is not in numeric
			// order: gold uses Effect01, soul uses Effect02 and yendan uses Effect03.
			switch((int)type)
			{
				// 금화
				case (int)ItemAgitAddonRoulette.ITEM_AGIT_ADDON_GOLD:
					control_name = "5701_PIC_Effect01" ;
					break;
				// 연단
				case (int)ItemAgitAddonRoulette.ITEM_AGIT_ADDON_YEONDAN:
					control_name = "5701_PIC_Effect03" ;
					break;
				// 소울
				case (int)ItemAgitAddonRoulette.ITEM_AGIT_ADDON_SOUL:
					control_name = "5701_PIC_Effect02" ;
					break;
				default:
					break;
			}
			
			BitDrawTexture control = window.GetControlByType<BitDrawTexture>(control_name);
			if( control != null )
				control.Visible = isVisible;
		}
		
		public void SetEffectByAgitResourceProbability(BitWindow window, long index, bool isVisible)
		{
			if( window == null )
				return;
			
			string control_name = null;
			
			// For indexes 0 to 5 the effect number is 7 minus the index, so 0 gives Effect07 and 5
			// gives Effect02; index 6 gives Effect01.
			switch((int)index)
			{
				case 6:
					control_name = "5702_PIC_Effect01" ;
					break;
				case 0:
					control_name = "5702_PIC_Effect07";
					break;		
				case 1:
					control_name = "5702_PIC_Effect06";
					break;		
				case 2:
					control_name = "5702_PIC_Effect05" ;
					break;
				case 3:
					control_name = "5702_PIC_Effect04";
					break;
				case 4:
					control_name = "5702_PIC_Effect03";
					break;
				case 5:
					control_name = "5702_PIC_Effect02";
					break;
				default:
					break;
			}
			
			BitDrawTexture control = window.GetControlByType<BitDrawTexture>(control_name);
			if( control != null )
				control.Visible = isVisible;
		    
			// Only when an effect is being shown, the three roulette type values are read from
			// GlobalVar, passed to the user log message, and the result text is copied to the main
			// window label.
			if (isVisible)
			{
				long goldType;
				GlobalVar.Instance.PopMyVar((int)GlobalVarKey.GV_GAADDON_ROULETTE_GOLD_TYPE, out goldType);
				long yendanType;
				GlobalVar.Instance.PopMyVar((int)GlobalVarKey.GV_GAADDON_ROULETTE_YENDAN_TYPE, out yendanType);
				long soulType;
				GlobalVar.Instance.PopMyVar((int)GlobalVarKey.GV_GAADDON_ROULETTE_SOUL_TYPE, out soulType);

				MsgSystem.Instance.OnMsg(MsgListDefineString.USERLOG_GaRoulette_GetLog, new object[]{ goldType,  yendanType, soulType});

				string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5700_WIN_GuildRouletteMain");
				BitWindow winMain = FindGUIWindow(window_path);
				if (winMain != null)
				{
					BitLabel label = winMain.GetControlByType<BitLabel>("5700_LBL_GainResult");
					if (label != null)
						label.Text = StrRouletteResult;
				}
			}
		}
		
		public void Update_5700_BTN_Start(bool isEnable)
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5700_WIN_GuildRouletteMain");
			
			BitWindow window = FindGUIWindow(window_path);
				
			if(window != null)
			{
				if (isEnable)
				{
					// The Start button is enabled after a 1.4 second delay only when the nation
					// holds an item with this id; otherwise it gets !isEnable, which is false. The
					// End button is enabled whenever the window exists.
					long itemID = 60052;
					ItemComponent item = CSPlayer.Instance.GetPlayerInfo().GetMyNation().GetItemByID(itemID);
					if (item != null)
					{
						window.SetDelayEnableControl<BitButton>("5700_BTN_Start", isEnable, 1.4f);
					}
					else
					{
						window.SetEnableControl<BitButton>("5700_BTN_Start", !isEnable);
					}
				}
				else
				{
					window.SetEnableControl<BitButton>("5700_BTN_Start", isEnable);
				}
				
				window.SetEnableControl<BitButton>("5700_BTN_End", true);
			}
		}
		
		/// <summary>
		/// Roullette Main창의 정보 업데이트
		/// </summary>
        public void Update_GuildRouletteMain()
		{
			// Refreshes the resource and extra-button groups with the roulette window number and
			// the current guild id; nothing happens if the main window is closed.
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5700_WIN_GuildRouletteMain");
		 	BitWindow window = FindGUIWindow(window_path);
			if(window != null)
			{
                long guild_id = GuildManager.Instance.GetMyGuildID();
				// 보유 자원 그룹 업데이트
				UpdateContentsGroup(window, "5700_GRP_Resource", (long)EWindowNumber15.WINDOW_NUMBER_GA_ADDON_ROULETTE, guild_id);
				// 추가 버튼 그룹 업데이트
				UpdateContentsGroup(window, "5700_GRP_Etc", (long)EWindowNumber15.WINDOW_NUMBER_GA_ADDON_ROULETTE, guild_id);
			}
        }

		/// <summary>
		/// Plane 1 stops at the angle for resType and plane 2 at the angle for jackpot, and each
		/// window stores its value in VarkeyValue. If plane 1's roulette picture is missing, the
		/// method returns early and plane 2 is not stopped either.
		/// </summary>
		public void OnStopRoulette(long result, long resType, long jackpot)
		{
			// 아지트 룰렛 자원 타입 측정
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5701_WIN_GuildRoulettePlane01");
			
			BitWindow window =	FindGUIWindow(window_path);
				
			if(window != null)
			{
				BitDrawTexture control =  window.GetControlByType<BitDrawTexture>("5701_PIC_Roulette");

				if (control == null)
				{
					return;
				}
				
				SGRotaionAction action = control.GetComponent<SGRotaionAction>();
				if( action != null )
				{
					window.VarkeyValue = resType;
					float degree = GetDegreeByResourceType(resType);
					action.OnStopRotate(degree);
				}
			}
			
			window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5702_WIN_GuildRoulettePlane02");
			
			window = FindGUIWindow(window_path);
				
			if(window != null)
			{
				BitDrawTexture control =  window.GetControlByType<BitDrawTexture>("5702_PIC_Roulette");

				if (control == null)
				{
					return;
				}
				
				SGRotaionAction action = control.GetComponent<SGRotaionAction>();
				if( action != null )
				{
					window.VarkeyValue = jackpot;
					float degree = GetDegreeOfProbabilityByResourceType(jackpot);
					action.OnStopRotate(degree);
				}
			}
		}
		
		private void Delete_5700_WIN_GuildRouletteMain()
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5700_WIN_GuildRouletteMain");
			DeleteGUIObject(window_path);
		}
		
		private void Delete_5701_WIN_GuildRoulettePlane01()
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5701_WIN_GuildRoulettePlane01");
			DeleteGUIObject(window_path);
		}
		
		private void Delete_5702_WIN_GuildRoulettePlane02()
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5702_WIN_GuildRoulettePlane02");
			DeleteGUIObject(window_path);
		}
		
		private void Delete_5703_WIN_GuildRouletteArrow01()
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5703_WIN_GuildRouletteArrow01");
			DeleteGUIObject(window_path);
		}
		
		private void Delete_5704_WIN_GuildRouletteArrow02()
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5704_WIN_GuildRouletteArrow02");
			DeleteGUIObject(window_path);
		}

		//==============================================================
		// 5511_WIN_AgitCastle
		//==============================================================
		void Delete_5511_WIN_AgitCastle()
		{
			string window_path = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5511_WIN_AgitCastle");
			DeleteGUIObject(window_path);	
		}
		
		void Update_5511_TXT_StatusList(BitTextureTable table)
		{
			// Fills fifteen rows whose keys are their own indexes, 0 through 14.
			table.InitDataWithoutDelete();
			
			for(int i = 0; i < 15; i++)
				table.AddData(i, null, i, SortingDataType.SDT_Normal, true);
				
			table.ReMakeTable();
		}
	}
}
