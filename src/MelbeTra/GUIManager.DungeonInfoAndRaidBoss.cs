/*
 * Builds, refreshes and removes dungeon, raid-boss and tooltip windows for GUIManager, and routes
 * battle hover and text-field events. The dungeon type from DungeonManager decides which info and
 * result windows are deleted. Table fillers clear a BitTextureTable with InitDataWithoutDelete,
 * add one AddData per slot and finish with ReMakeTable. Formation slots come from the TPOS_CORD_n
 * columns of the TroopsPosition CSV, then go through Commander2 and Mos to get an icon. Every
 * tooltip created through AddTooltipGUI or AddTooltipGUIForNGUI is recorded in _toolTipGUIList,
 * which the DeleteTooltipGUI overloads and DeleteAllToolTip read and trim.
 */
using Zenmelix.Unity.Gui;
using UnityEngine;
using System;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;

namespace MelbeTra
{
	// Token: 0x0200065B RID: 1627
	public partial class GUIManager
	{
		// Token: 0x0600406A RID: 16490 RVA: 0x00136C70 File Offset: 0x00135070
		public void DeleteDunUIInfomation()
		{
			// The deletion set depends only on the default dungeon type, so a window of another
			// type that is still open is not touched here.
			LanvoTra.DUNGEON_TYPE defaultDungeonType = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonType();
			switch (defaultDungeonType)
			{
			case LanvoTra.DUNGEON_TYPE.DUNGEON_TYPE_NORMAL:
				this.DeleteNormalDunInfoUI();
				break;
			case LanvoTra.DUNGEON_TYPE.DUNGEON_TYPE_GUILD_WAR:
				this.DeleteGWarInfoUI();
				break;
			case LanvoTra.DUNGEON_TYPE.DUNGEON_TYPE_PRIVATE:
				this.DeletePrivateInfoUI();
				break;
			case LanvoTra.DUNGEON_TYPE.DUNGEON_TYPE_AGIT_WAR:
				this.Delete_5905_WIN_AWarSelectInfo();
				break;
			case LanvoTra.DUNGEON_TYPE.DUNGEON_TYPE_JEWEL_BATTLE:
				this.DeleteJewelDunInfoUI();
				break;
			// Any unlisted type removes the normal, guild-war and private info windows, but not
			// the agit-war or jewel-battle ones.
			default:
				this.DeleteNormalDunInfoUI();
				this.DeleteGWarInfoUI();
				this.DeletePrivateInfoUI();
				break;
			}
		}

		// Token: 0x0600406B RID: 16491 RVA: 0x00136D08 File Offset: 0x00135108
		private void DeleteNormalDunResult()
		{
			this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5527_WIN_CombiResultInfo"), 0f);
			this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5528_WIN_CombiResult"), 0f);
		}

		// Token: 0x0600406C RID: 16492 RVA: 0x00136D4C File Offset: 0x0013514C
		private void DeleteGWarResult()
		{
			this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5581_WIN_GWarLeftResultInfo"), 0f);
			this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5582_WIN_GWarRightResultInfo"), 0f);
		}

		// Token: 0x0600406D RID: 16493 RVA: 0x00136D90 File Offset: 0x00135190
		private void DeletePrivateResult()
		{
			this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5535_WIN_PrivateResult"), 0f);
		}

		// Token: 0x0600406E RID: 16494 RVA: 0x00136DA8 File Offset: 0x001351A8
		public void DeleteDunResult()
		{
			// Unlike DeleteDunUIInfomation, agit war deletes nothing here, and jewel battle falls
			// into the final branch that deletes all three result kinds.
			LanvoTra.DUNGEON_TYPE defaultDungeonType = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonType();
			if (defaultDungeonType == LanvoTra.DUNGEON_TYPE.DUNGEON_TYPE_NORMAL)
			{
				this.DeleteNormalDunResult();
			}
			else if (defaultDungeonType == LanvoTra.DUNGEON_TYPE.DUNGEON_TYPE_GUILD_WAR)
			{
				this.DeleteGWarResult();
			}
			else if (defaultDungeonType != LanvoTra.DUNGEON_TYPE.DUNGEON_TYPE_PRIVATE)
			{
				if (defaultDungeonType != LanvoTra.DUNGEON_TYPE.DUNGEON_TYPE_AGIT_WAR)
				{
					this.DeleteNormalDunResult();
					this.DeleteGWarResult();
					this.DeletePrivateResult();
				}
			}
			else
			{
				this.DeletePrivateResult();
			}
		}

		// Token: 0x0600406F RID: 16495 RVA: 0x00136E28 File Offset: 0x00135228
		public void Update_5537_TXT_CMD(BitTextureTable table, long userAID)
		{
			// If the player is not found, the table is left exactly as it was, with no reset and
			// no rebuild.
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(userAID);
			if (playerInfo != null)
			{
				// Slot index equals list position, so a zero or negative id leaves its slot empty
				// instead of shifting later commanders forward.
				List<long> formationCMDs = playerInfo.GetFormationCMDs(FormationType.OFFENSE);
				table.InitDataWithoutDelete();
				int i = 0;
				int count = formationCMDs.Count;
				while (i < count)
				{
					long num = formationCMDs[i];
					if (num > 0L)
					{
						table.AddData(i, null, num, LanvoTra.SortingDataType.SDT_Normal, true);
					}
					i++;
				}
				table.ReMakeTable();
			}
		}

		// Token: 0x06004070 RID: 16496 RVA: 0x00136EB4 File Offset: 0x001352B4
		public void Update_5537_TXT_CMD_Support(BitTextureTable table, long userAID)
		{
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(userAID);
			if (playerInfo != null)
			{
				// Same filling as Update_5537_TXT_CMD, but it reads the support list of the
				// offense formation.
				List<long> formationCMD_Support = playerInfo.GetFormationCMD_Support(FormationType.OFFENSE);
				table.InitDataWithoutDelete();
				int i = 0;
				int count = formationCMD_Support.Count;
				while (i < count)
				{
					long num = formationCMD_Support[i];
					if (num > 0L)
					{
						table.AddData(i, null, num, LanvoTra.SortingDataType.SDT_Normal, true);
					}
					i++;
				}
				table.ReMakeTable();
			}
		}

		// Token: 0x06004071 RID: 16497 RVA: 0x00136F40 File Offset: 0x00135340
		public void Update_5538_TST_MOS(BitTextureTable table)
		{
			BitWindow window = this.GetWindow(table);
			if(window == null)
			{
				return;
			}
			// The window's VarkeyValue names the troops object whose data key 23655 supplies the
			// TroopsPosition row id.
			long varkeyValue = window.VarkeyValue;
			LanvoTra.PlayerData.DunTroopsObject dunTroopsObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(varkeyValue);
			long num;
			dunTroopsObject.GetData(23655L, out num);
			table.InitDataWithoutDelete();
			// Always nine entries, from TPOS_CORD_1 to TPOS_CORD_9.
			List<long> tROOPOBJ_TPOSList = this.GetTROOPOBJ_TPOSList(num);
			int num2 = 0;
			// Slot mapping reverses each row of three: starting at 2 and counting down, a slot
			// divisible by 3 jumps to 4 + index. Traced for nine entries, list positions 0..8 land
			// in slots 2,1,0,5,4,3,8,7,6.
			int num3 = 2;
			int i = tROOPOBJ_TPOSList.Count;
			while (num2 < i)
			{
				long num4 = tROOPOBJ_TPOSList[num2];
				// A position that has a commander shows the icon of that commander's current MOS
				// template, looked up via Commander2 then Mos.
				if (num4 > 0L)
				{
					long csvinTData = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", num4);
					string mosIconNameByMOS_TEMPLATE = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", csvinTData);
					table.AddData(num3, mosIconNameByMOS_TEMPLATE, csvinTData, LanvoTra.SortingDataType.SDT_Normal, true);
				}
				else
				{
					// Empty positions still get an entry with no icon and value 0, so every slot
					// in the grid exists.
					table.AddData(num3, null, 0L, LanvoTra.SortingDataType.SDT_Normal, false);
				}
				// Example: at index 2 the slot is 0, and 0 % 3 == 0, so it becomes 4 + 2 = 6, then
				// drops to 5 for index 3.
				num3 = ((num3 % 3 == 0) ? (4 + num2) : num3);
				num2++;
				num3--;
			}
			table.ReMakeTable();
		}

		// Token: 0x06004072 RID: 16498 RVA: 0x00137028 File Offset: 0x00135428
		public void Update_5538_TST_SubMos(BitTextureTable table)
		{
			BitWindow window = this.GetWindow(table);
			if (window == null)
			{
				return;
			}
			long varkeyValue = window.VarkeyValue;
			LanvoTra.PlayerData.DunTroopsObject dunTroopsObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(varkeyValue);
			long num;
			dunTroopsObject.GetData(23655L, out num);
			// The support list has six entries, so the same row-reversal mapping gives slots
			// 2,1,0,5,4,3.
			List<long> supportNPCList = this.GetSupportNPCList(num);
			table.InitDataWithoutDelete();
			int num2 = 0;
			int num3 = 2;
			int i = supportNPCList.Count;
			while (num2 < i)
			{
				long num4 = supportNPCList[num2];
				if (num4 > 0L)
				{
					long csvinTData = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", num4);
					string mosIconNameByMOS_TEMPLATE = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", csvinTData);
					table.AddData(num3, mosIconNameByMOS_TEMPLATE, csvinTData, LanvoTra.SortingDataType.SDT_Normal, true);
				}
				else
				{
					table.AddData(num3, null, 0L, LanvoTra.SortingDataType.SDT_Normal, false);
				}
				num3 = ((num3 % 3 == 0) ? (4 + num2) : num3);
				num2++;
				num3--;
			}
			table.ReMakeTable();
		}

		// Token: 0x06004073 RID: 16499 RVA: 0x00137110 File Offset: 0x00135510
		private List<long> GetTROOPOBJ_TPOSList(long FIN_TROOPOBJ_TPOSID)
		{
			List<long> list = new List<long>();
			int num = 0;
			int num2 = 1;
			while (num < 9)
			{
				// The column name is built by string concatenation, so num2 runs 1..9 while num
				// counts the iterations.
				long num3 = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_CORD_" + num2, FIN_TROOPOBJ_TPOSID);
				if (num3 < 0L)
				{
					num3 = 0L;
				}
				list.Add(num3);
				num++;
				num2++;
			}
			return list;
		}

		// Token: 0x06004074 RID: 16500 RVA: 0x00137178 File Offset: 0x00135578
		private List<long> GetSupportNPCList(long fin_troopobj_tposid)
		{
			List<long> list = new List<long>();
			int num = 0;
			int num2 = 10;
			while (num < 6)
			{
				long csvinTData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_CORD_" + num2, fin_troopobj_tposid);
				list.Add(Math.Max(csvinTData, 0L));
				num++;
				num2++;
			}
			return list;
		}

		// Token: 0x06004075 RID: 16501 RVA: 0x001371D8 File Offset: 0x001355D8
		private bool IsSupportNPC(long fin_btl_id)
		{
			int num = 0;
			int num2 = 10;
			while (num < 6)
			{
				long csvinTData = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_CORD_" + num2, fin_btl_id);
				if (csvinTData > 0L)
				{
					return true;
				}
				num++;
				num2++;
			}
			return false;
		}

		// Token: 0x06004076 RID: 16502 RVA: 0x00137220 File Offset: 0x00135620
		public void Update_5292_TST_MOS(BitTextureTable table)
		{
			BitWindow window = this.GetWindow(table);
			if (window != null)
			{
				table.InitDataWithoutDelete();
				List<long> tROOPOBJ_TPOSList = this.GetTROOPOBJ_TPOSList(window.VarkeyValue);
				int num = 0;
				int num2 = 2;
				int i = tROOPOBJ_TPOSList.Count;
				while (num < i)
				{
					long num3 = tROOPOBJ_TPOSList[num];
					// The CSV lookups run for every position, but their results are used only when
					// the commander id is positive.
					long csvinTData = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", num3);
					string mosIconNameByMOS_TEMPLATE = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", csvinTData);
					// Empty positions add nothing here, yet the slot index still advances, so the
					// reversed row layout is kept with gaps.
					if (num3 > 0L)
					{
						table.AddData(num2, mosIconNameByMOS_TEMPLATE, csvinTData, LanvoTra.SortingDataType.SDT_Normal, true);
					}
					num2 = ((num2 % 3 == 0) ? (4 + num) : num2);
					num++;
					num2--;
				}
				table.ReMakeTable();
			}
		}

		// Token: 0x06004077 RID: 16503 RVA: 0x001372D8 File Offset: 0x001356D8
		public void Update_5292_TST_SubMos(BitTextureTable table)
		{
			BitWindow window = this.GetWindow(table);
			if (window != null)
			{
				table.InitDataWithoutDelete();
				// Support variant of Update_5292_TST_MOS, with six positions mapped to slots
				// 2,1,0,5,4,3.
				List<long> supportNPCList = this.GetSupportNPCList(window.VarkeyValue);
				int num = 0;
				int num2 = 2;
				int i = supportNPCList.Count;
				while (num < i)
				{
					long num3 = supportNPCList[num];
					long csvinTData = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", num3);
					string mosIconNameByMOS_TEMPLATE = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", csvinTData);
					if (num3 > 0L)
					{
						table.AddData(num2, mosIconNameByMOS_TEMPLATE, csvinTData, LanvoTra.SortingDataType.SDT_Normal, true);
					}
					num2 = ((num2 % 3 == 0) ? (4 + num) : num2);
					num++;
					num2--;
				}
				table.ReMakeTable();
			}
		}

		// Token: 0x06004078 RID: 16504 RVA: 0x00137384 File Offset: 0x00135784
		private List<long> GetDunCompenItemList(long dungeonID)
		{
			string text = string.Empty;
			long varValue = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(20018L);
			if (varValue == 0L)
			{
				text = "DG_DROPITEM_";
			}
			else if (varValue == 1L)
			{
				text = "DGE_DROPITEM_";
			}
			else
			{
				text = "DG_DROPITEM_";
			}
			List<long> list = new List<long>();
			int num = 0;
			int num2 = 1;
			while (num < 5)
			{
				long csvinTData = CSVDataParser.Instance.GetCSVIntData("Dungeon", text + num2, dungeonID);
				if (csvinTData > 0L && !list.Contains(csvinTData))
				{
					list.Add(csvinTData);
				}
				num++;
				num2++;
			}
			// With the DGE_ set, the return item is appended after the drop items without a
			// duplicate check.
			if (varValue == 1L)
			{
				long csvinTData2 = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DGE_RETURN_ITEM_01", dungeonID);
				if (csvinTData2 > 0L)
				{
					list.Add(csvinTData2);
				}
			}
			return list;
		}

		// Token: 0x06004079 RID: 16505 RVA: 0x00137470 File Offset: 0x00135870
		private string GetDunCompenNameByIndex(int index)
		{
			switch (index)
			{
			case 0:
				return CSVDataParser.Instance.GetKoreanName("Item", "ITEM_NAME", GlobalVar.CONST_REQGEM_ITEMID);
			case 1:
				return LanvoTra.StringManager.Instance.GetString_KR(3900185);
			case 2:
				return LanvoTra.StringManager.Instance.GetString_KR(3900186);
			case 3:
				return LanvoTra.StringManager.Instance.GetString_KR(3900054);
			default:
				return string.Empty;
			}
		}

		// Token: 0x0600407A RID: 16506 RVA: 0x001374EC File Offset: 0x001358EC
		private string GetDunCompenIconPathByIndex(int index)
		{
			switch (index)
			{
			case 0:
				return CSVDataParser.Instance.GetCSVData("Item", "ITEM_ICON", GlobalVar.CONST_REQGEM_ITEMID);
			case 1:
				return "CompulsoryImg/Icon/Icon_64_Food";
			case 2:
				return "CompulsoryImg/Icon/Icon_64_Order";
			case 3:
				return "CompulsoryImg/Icon/Icon_64_Silver";
			default:
				return "CompulsoryImg/UI/Heart_Null";
			}
		}

		// Token: 0x0600407B RID: 16507 RVA: 0x00137554 File Offset: 0x00135954
		private void Update_5341_TXT_AddComepnItem(BitTextureTable table, long dungeonID)
		{
			int num = 0;
			long csvinTData = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_DROP_FAME", dungeonID);
			long csvinTData2 = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_DROP_FOOD", dungeonID);
			long csvinTData3 = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_DROP_ORDER", dungeonID);
			long csvinTData4 = CSVDataParser.Instance.GetCSVIntData("Dungeon", "DG_DROP_SILVER", dungeonID);
			table.InitDataWithoutDelete();
			table.AddData(num, null, csvinTData, LanvoTra.SortingDataType.SDT_Normal, true);
			// Pre-increment advances num before each add, which keeps the slots consecutive after
			// the first one at 0.
			table.AddData(++num, null, csvinTData2, LanvoTra.SortingDataType.SDT_Normal, true);
			table.AddData(++num, null, csvinTData3, LanvoTra.SortingDataType.SDT_Normal, true);
			table.AddData(++num, null, csvinTData4, LanvoTra.SortingDataType.SDT_Normal, true);
			List<long> dunCompenItemList = this.GetDunCompenItemList(dungeonID);
			for (int i = 0; i < dunCompenItemList.Count; i++)
			{
				long itemID = dunCompenItemList[i];
				table.AddData(++num, null, itemID, LanvoTra.SortingDataType.SDT_Normal, true);
			}
			table.ReMakeTable();
		}

		// Token: 0x0600407C RID: 16508 RVA: 0x00137654 File Offset: 0x00135A54
		public void Open_5912_WIN_RaidBossInfo(long to_ID)
		{
			// The repeat-raid flag is cleared before the null check, so it is reset even when no
			// troops object is found.
			CSPlayer.Instance.IsRepeatRaid = false;
			LanvoTra.PlayerData.DunTroopsObject dunTroopsObject = LanvoTra.PlayerData.DungeonManager.Instance.GetDunTroopsObject(to_ID);
			if (dunTroopsObject == null)
			{
				return;
			}
			// The agit-war select window is removed only once a troops object exists.
			this.Delete_5905_WIN_AWarSelectInfo();
			long date = 0L;
			// The value stored under data key 23655 becomes the new window's key variable, and
			// to_ID becomes its key value.
			dunTroopsObject.GetData(23655L, out date);
			string guipath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5912_WIN_RaidBossInfo");
			BitWindow bitWindow = this.FindGUIWindow(guipath);
			// Creates the window when it is absent, otherwise refreshes the open one in place with
			// the same pair of values.
			if (bitWindow == null)
			{
				dunTroopsObject.GetData(23655L, out date);
				this.AddGUIObject(guipath, date, to_ID);
			}
			else
			{
				this.UpdateContents(bitWindow, date, to_ID);
			}
		}

		// Token: 0x0600407D RID: 16509 RVA: 0x00137700 File Offset: 0x00135B00
		public void Delete_5912_WIN_RaidBossInfo()
		{
			this.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgitWar/5912_WIN_RaidBossInfo"), 0f);
		}

		// Token: 0x0600407E RID: 16510 RVA: 0x00137718 File Offset: 0x00135B18
		private void Update_5912_TST_MOS(BitTextureTable table, long troopsID)
		{
			table.InitDataWithoutDelete();
			List<long> tROOPOBJ_TPOSList = this.GetTROOPOBJ_TPOSList(troopsID);
			int num = 0;
			int num2 = 2;
			int i = tROOPOBJ_TPOSList.Count;
			while (num < i)
			{
				long num3 = tROOPOBJ_TPOSList[num];
				long csvinTData = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_CUR_TMOS", num3);
				string mosIconNameByMOS_TEMPLATE = CSVDataParser.Instance.GetCSVData("Mos", "MOS_ICON", csvinTData);
				LanvoTra.SortingDataType sortingDataType = this.GetSortingDataType(table, num3);
				if (num3 > 0L)
				{
					table.AddData(num2, mosIconNameByMOS_TEMPLATE, csvinTData, sortingDataType, true);
				}
				num2 = ((num2 % 3 == 0) ? (4 + num) : num2);
				num++;
				num2--;
			}
			table.ReMakeTable();
		}

		// Token: 0x0600407F RID: 16511 RVA: 0x001377E0 File Offset: 0x00135BE0
		public void Update_5534_GAU_StrongholdHP()
		{
			// Refreshes the stronghold HP gauge only while its HUD window is open, and does
			// nothing otherwise.
			string guipath = UIPathInfo.Instance.GetGUIPath("GUI/HUDDungeon/5534_WIN_StrongholdHP");
			BitWindow bitWindow = this.FindGUIWindow(guipath);
			if (bitWindow != null)
			{
				BitGauge control = bitWindow.GetControlByType<BitGauge>("5534_GAU_StrongholdHP");
				this.UpdateContentsControl(control, null, 0L, 0L);
			}
		}

		// Token: 0x06004080 RID: 16512 RVA: 0x00137828 File Offset: 0x00135C28
		private void Request_Rechage_DunReturnCount(long dunType)
		{
			// Sends var 17 with the dungeon type for the local player's AID, then the
			// TGPKID_DUN_REWARD_CMDBOX command, in that order.
			long aid = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendVarOne(17L, dunType, VarOwnerType.DataVarValueList, aid);
			CSGameConnector.Instance.SendCommandOne(PacketCommandID.TGPKID_DUN_REWARD_CMDBOX, VarOwnerType.CommandOwnerType, aid);
		}

		// Token: 0x06004081 RID: 16513 RVA: 0x00137868 File Offset: 0x00135C68
		private bool isInitVisibleTooltip(string windowName)
		{
			switch (windowName)
			{
			case "5335_TLT_EventInfo":
				return false;
			case "5341_TLT_DunCompensationInfo":
				return false;
			case "6018_TLT_ResolutionReward":
				return false;
			case "5345_TLT_TradeCmdInfo":
				return false;
			case "5364_TLT_IDCmdInfo":
				return false;
			case "5374_TLT_EIDCmdInfo":
				return false;
			case "5374_TLT_IDCmdInfo":
				return false;
			case "5372_TLT_CmdBufInfo":
				return false;
			case "5401_TLT_EIDCmdResol":
				return false;
			case "5371_TLT_EIDItemInfo":
				return false;
			case "5370_TLT_IDItemInfo":
				return false;
			case "5344_TLT_TradeItemInfo":
				return false;
			}
			return true;
		}

		// Token: 0x06004082 RID: 16514 RVA: 0x00137998 File Offset: 0x00135D98
		private BitWindow AddTooltipWithFullPath(BitControl source, string tooltipPrefabFullName, long KeyVar, long KeyVarValue, long xdifPos, long ydifPos, bool IsFixedPosition = false)
		{
			// An already-open tooltip with this path is destroyed first, so each call builds a
			// fresh window, and the null check after it always passes.
			BitWindow bitWindow = this.FindGUIWindow(tooltipPrefabFullName);
			if (bitWindow != null)
			{
				this.DeleteGUIObject(bitWindow, 0f);
				bitWindow = null;
			}
			if (bitWindow == null)
			{
				// Returns null when the reserve step yields no window, for example while tooltips
				// are disabled.
				bitWindow = this.ReserveAddTooltipGUI(source.ParentWindow, tooltipPrefabFullName, 0f, KeyVar, KeyVarValue);
				if (bitWindow == null)
				{
					return null;
				}
				GameObject rootGameObject = this.GetRootGameObject(bitWindow);
				if (this.isInitVisibleTooltip(bitWindow.name))
				{
					bitWindow.Visible = true;
				}
				// Reuses an existing CSToolTipController on the root object and adds one only if
				// it is missing.
				CSToolTipController csToolTipController = (CSToolTipController)rootGameObject.GetComponent(typeof(CSToolTipController));
				if (csToolTipController == null)
				{
					csToolTipController = (CSToolTipController)rootGameObject.AddComponent(typeof(CSToolTipController));
				}
				// Fixed tooltips take the offsets as a static position. Others store them as an
				// offset and then follow the mouse.
				if (IsFixedPosition)
				{
					csToolTipController.InitByStaticPosition(xdifPos, ydifPos);
				}
				else
				{
					csToolTipController.InitOffSet(xdifPos, ydifPos);
					csToolTipController.InitByMousePosition();
				}
				csToolTipController.IsFixedPosition = IsFixedPosition;
				BitForm component = (BitForm)rootGameObject.GetComponent(typeof(BitForm));
				// MostTop depth keeps the tooltip form above the other forms.
				component.FormDepth = GUIDepth.MostTop;
			}
			return bitWindow;
		}

		// Token: 0x06004083 RID: 16515 RVA: 0x00137A88 File Offset: 0x00135E88
		public BitWindow AddTooltip(BitControl source, string tooltipPrefabName, long KeyVar, long KeyVarValue, long xdifPos = 20, long ydifPos = 10, bool IsFixedPosition = false)
		{
			// Callers pass a path relative to GUI/, which UIPathInfo resolves before the full-path
			// variant runs. By default the tooltip sits 20 and 10 units from the cursor.
			tooltipPrefabName = UIPathInfo.Instance.GetGUIPath("GUI/" + tooltipPrefabName);
			return this.AddTooltipWithFullPath(source, tooltipPrefabName, KeyVar, KeyVarValue, xdifPos, ydifPos, IsFixedPosition);
		}

		// Token: 0x06004084 RID: 16516 RVA: 0x00137AB4 File Offset: 0x00135EB4
		private BitWindow AddTooltip(BitControl source, long KeyVar, long KeyVarValue, long xdifPos, long ydifPos, bool IsFixedPosition = false)
		{
			// No tooltip is shown while dragging or for a disabled control. The prefab comes from
			// the CSV entry keyed by the control's name, and no entry means no tooltip.
			if (CSPlayer.Instance.CurMouseState == CSPlayer.MouseState.Drag)
			{
				return null;
			}
			if (!source.Enabled)
			{
				return null;
			}
			string tooltipPrefabName = CSVDataParser.Instance.GetTooltipPrefabName(source.name);
			if (tooltipPrefabName != null)
			{
				return this.AddTooltip(source, tooltipPrefabName, KeyVar, KeyVarValue, xdifPos, ydifPos, IsFixedPosition);
			}
			return null;
		}

		// Token: 0x06004085 RID: 16517 RVA: 0x00137B24 File Offset: 0x00135F24
		public BitWindow ReserveAddTooltipGUI(BitWindow srcWindow, string GUIName, float itime, long KeyVar, long KeyVarValue)
		{
			// Thin pass-through to AddTooltipGUI with the same arguments.
			BitWindow result = this.AddTooltipGUI(srcWindow, GUIName, itime, KeyVar, KeyVarValue);
			return result;
		}

		// Token: 0x06004086 RID: 16518 RVA: 0x00137B54 File Offset: 0x00135F54
		public void AddTooltipGUIForNGUI(string GUIName, float itime, long KeyVar, long KeyVarValue, bool IsFixedPosition, float xdifPos, float ydifPos)
		{
			// When tooltips are disabled, the request is only logged in debug builds.
			if (this.m_tooltipEnabled)
			{
				// Does the same setup as AddTooltipWithFullPath, but with float offsets, no parent
				// window and no removal of an existing tooltip first.
				BitWindow bitWindow = this.AddGUIObject(GUIName, KeyVar, KeyVarValue);
				if (bitWindow != null)
				{
					// Tracked so DeleteTooltipGUI and DeleteAllToolTip can later remove it by
					// path.
					this._toolTipGUIList.Add(GUIName);
					GameObject rootGameObject = this.GetRootGameObject(bitWindow);
					if (this.isInitVisibleTooltip(bitWindow.name))
					{
						bitWindow.Visible = true;
					}
					CSToolTipController csToolTipController = (CSToolTipController)rootGameObject.GetComponent(typeof(CSToolTipController));
					if (csToolTipController == null)
					{
						csToolTipController = (CSToolTipController)rootGameObject.AddComponent(typeof(CSToolTipController));
					}
					if (IsFixedPosition)
					{
						csToolTipController.InitByStaticPosition(xdifPos, ydifPos);
					}
					else
					{
						csToolTipController.InitOffSet(xdifPos, ydifPos);
						csToolTipController.InitByMousePosition();
					}
					csToolTipController.IsFixedPosition = IsFixedPosition;
					BitForm component = (BitForm)rootGameObject.GetComponent(typeof(BitForm));
					component.FormDepth = GUIDepth.MostTop;
				}
			}
			else if (CSUtils.IsDebug())
			{
				Debug.Log("tooltip disable 상태에서 툴팁 열어 달라고 메세지 왔음. ");
			}
		}

		// Token: 0x06004087 RID: 16519 RVA: 0x00137C84 File Offset: 0x00136084
		public BitWindow AddTooltipGUI(BitWindow srcWindow, string GUIName, float itime, long KeyVar, long KeyVarValue)
		{
			if (GlobalConfig.Instance.IsMobile())
			{
				// On mobile, a disabled source window gets no tooltip.
				if (!srcWindow.Enabled)
				{
					return null;
				}
			}
			if (this.m_tooltipEnabled)
			{
				// ChildTooltip is set before creation, so it names the path even when AddGUIObject
				// returns null, while the tracking list gains the path only on success.
				srcWindow.ChildTooltip = GUIName;
				BitWindow bitWindow = this.AddGUIObject(GUIName, KeyVar, KeyVarValue);
				if (bitWindow != null)
				{
					this._toolTipGUIList.Add(GUIName);
				}
				return bitWindow;
			}
			if (CSUtils.IsDebug())
			{
				Debug.Log("tooltip disable 상태에서 툴팁 열어 달라고 메세지 왔음. ");
			}
			return null;
		}

		// Token: 0x06004088 RID: 16520 RVA: 0x00137D08 File Offset: 0x00136108
		public bool DeleteTooltipGUI(string tooltipGuiPath, float delay)
		{
			// Only paths recorded in _toolTipGUIList are deleted. Because List.Remove drops a
			// single occurrence, a path added twice stays tracked once.
			if (!string.IsNullOrEmpty(tooltipGuiPath) && this._toolTipGUIList.Contains(tooltipGuiPath))
			{
				this.DeleteGUIObject(tooltipGuiPath, delay);
				this._toolTipGUIList.Remove(tooltipGuiPath);
				return true;
			}
			return false;
		}

		// Token: 0x06004089 RID: 16521 RVA: 0x00137D58 File Offset: 0x00136158
		public void DeleteTooltipGUI(BitWindow window)
		{
			if (window == null)
			{
				return;
			}
			// The source's ChildTooltip link is cleared only when the tracked tooltip was actually
			// deleted.
			if (this.DeleteTooltipGUI(window.ChildTooltip, 0f))
			{
				window.ChildTooltip = null;
			}
		}

		// Token: 0x0600408A RID: 16522 RVA: 0x00137D9C File Offset: 0x0013619C
		public void DeleteAllToolTip()
		{
			// Deletes every tracked tooltip, walking from the end, then empties the list in one
			// step.
			for (int i = this._toolTipGUIList.Count - 1; i >= 0; i--)
			{
				this.DeleteGUIObject(this._toolTipGUIList[i], 0f);
			}
			this._toolTipGUIList.Clear();
		}

		// Token: 0x0600408B RID: 16523 RVA: 0x00137DE8 File Offset: 0x001361E8
		public void TextFieldValueChanged(BitControl sender, ValueChangedEventArgs e)
		{
			// The chat shortcut check runs for its field regardless of the chain below, which
			// handles at most one of the other four fields.
			if (sender.name == "5100_TXF_ChatIn")
			{
				this.CheckChatShortuctKey(e.Value.ToString());
			}
			if (sender.name == "5390_TXF_DraftPersonnelNumber")
			{
				this.Update5390_LBL_FoodConsumptionNumber((BitTextField)sender);
			}
			else if (sender.name == "5381_TXF_InputText")
			{
				this.Update_ReqExchangeFame((BitTextField)sender);
			}
			else if (sender.name == "5404_TXF_InputText")
			{
				this.Update_5404_TXF_InputText((BitTextField)sender);
			}
			else if (sender.name == "5553_TXF_SilverConts")
			{
				this.Update_5553_LBL_ContributeConts((BitTextField)sender);
			}
		}

		// Token: 0x0600408C RID: 16524 RVA: 0x00137EA4 File Offset: 0x001362A4
		public bool CheckWindowMouseOverOnBattle()
		{
			// When the cursor is over a battle command or enemy window, this dispatches the hover
			// and returns true.
			BitWindow curHoverWindowOnBattle = this.GetCurHoverWindowOnBattle();
			if (curHoverWindowOnBattle != null)
			{
				this.WindowMouseOver(curHoverWindowOnBattle);
				return true;
			}
			return false;
		}

		// Token: 0x0600408D RID: 16525 RVA: 0x00137ECC File Offset: 0x001362CC
		private BitWindow GetCurHoverWindowOnBattle()
		{
			Vector3 mousePosition = Input.mousePosition;
			// Input.mousePosition starts at the bottom-left while the GUI rectangles start at the
			// top-left, so y is flipped before the Contains test.
			mousePosition.y = (float)Screen.height - mousePosition.y;
			// Scans keys from the end of _guiKeyList and returns the first matching battle window
			// under the cursor. Keys without a live form are skipped.
			for (int i = this._guiKeyList.Count - 1; i >= 0; i--)
			{
				BitForm bitForm;
				if (this._GUIInventory.TryGetValue(this._guiKeyList[i], out bitForm) && bitForm != null)
				{
					if (bitForm.SingleWindow.AbsolutePosition.Contains(mousePosition))
					{
						if (bitForm.SingleWindow.name.Contains(UIPathInfo.Instance.GetGUIPath("WIN_TBattleGroup_InBattleCmd")))
						{
							return bitForm.SingleWindow;
						}
						if (bitForm.SingleWindow.name.Contains(UIPathInfo.Instance.GetGUIPath("WIN_TBattleGroup_InBattleEnemy")))
						{
							return bitForm.SingleWindow;
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Each call flips _isFirstCmdApInfo, so successive calls alternate between the two tooltip
		/// names.
		/// </summary>
		public string OverCmdApInfoOfWindosName()
		{
			if(this._isFirstCmdApInfo)
			{
				this._isFirstCmdApInfo = false;
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("OverCmdApInfoOfWindosName = TLT_TBattle_CmdApInfo");
				}
				
				return "TLT_TBattle_CmdApInfo";

			}
			else
			{
			this._isFirstCmdApInfo = true;
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("OverCmdApInfoOfWindosName = TLT_TBattle_CmdApInfo2");
				}
				
				return "TLT_TBattle_CmdApInfo2";
			}
		}
		
		/// <summary>
		/// Reads the flag without changing it and returns the name that the latest
		/// OverCmdApInfoOfWindosName call handed out. For example, if Over returned
		/// TLT_TBattle_CmdApInfo, the flag is now false and Out returns that same name.
		/// </summary>
		public string OutCmdApInfoOfWindosName()
		{
			if(this._isFirstCmdApInfo == false)
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("OutCmdApInfoOfWindosName = TLT_TBattle_CmdApInfo");
				}
				
				return "TLT_TBattle_CmdApInfo";

			}
			else
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("OutCmdApInfoOfWindosName = TLT_TBattle_CmdApInfo2");
				}
				
				return "TLT_TBattle_CmdApInfo2";
			}
		}

		// Token: 0x0600408E RID: 16526 RVA: 0x00137FB0 File Offset: 0x001363B0
		public void WindowMouseOver(BitWindow window)
		{
			// Matches the raw name substrings. GetCurHoverWindowOnBattle matched the paths
			// resolved through UIPathInfo.
			if (window.name.Contains("WIN_TBattleGroup_InBattleCmd"))
			{
				CSBattleObjectMgr.Instance.MouseOnLeftIcon(window);
			}
			else if (window.name.Contains("WIN_TBattleGroup_InBattleEnemy"))
			{
				CSBattleObjectMgr.Instance.MouseOnRightIcon(window);
			}
		}

		// Token: 0x0600408F RID: 16527 RVA: 0x00137FF0 File Offset: 0x001363F0
		private bool IsWindowMouseOn(string GUIName)
		{
			// Returns false when the window is not open.
			BitWindow bitWindow = this.FindGUIWindow(GUIName);
			return bitWindow != null && bitWindow.IsMouseOn;
		}

		// Token: 0x06004090 RID: 16528 RVA: 0x00138019 File Offset: 0x00136419
		public void WindowMouseOut(BitWindow window)
		{
			if (CSPlayer.Instance.IsTitleScene == SceneName.SCN_Title)
			{
				return;
			}
		}
	}
}
