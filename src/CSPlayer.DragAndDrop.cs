public partial class CSPlayer : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Starts a drag. If the source is a texture table, the drag is refused when the cell is empty
	/// or marked impossible, or while a message dialog is open. A non-table source skips all three
	/// checks. An accepted drag stores the source object, container, cell and key value in the
	/// Source* fields, which ProcessDrop, RequestMoveItem and UnEquipItem read later. It then sets
	/// the mouse state to Drag and builds the drag icon.
	/// </summary>
	public void StartDrag(UnityEngine.GameObject srcGo, BitControl srcContainer, int row, int column, long value, UnityEngine.Texture2D dragimage)
	{
		if (srcContainer is BitTextureTable)
		{
			BitTextureTable bitTextureTable = (BitTextureTable)srcContainer;
			if (bitTextureTable.IsEmpty(row, column) || bitTextureTable.IsImpossible(row, column))
			{
				return;
			}
			if (MsgSystem.Instance.IsMSGDialogOpend)
			{
				return;
			}
			// Marks the dragged cell as selected. ReleaseDragState later undoes this for the gear
			// table by deselecting every item.
			bitTextureTable.SelectChildWithoutRaiseEvent(row, column);
		}
		this.SourceGO = srcGo;
		this.SourceContainer = srcContainer;
		this.SourceRow = row;
		this.SourceColumn = column;
		this.SourceKeyValue = value;
		this.CurMouseState = CSPlayer.MouseState.Drag;
		this.MakeNormalDragIcon(srcGo, srcContainer, row, column, dragimage);
	}

	/// <summary>
	/// Handles a drop by branching on the destination control's name. It returns false only in
	/// these cases: the equip source cell cannot be read, or a disposition rule rejects the
	/// commander. Every other outcome returns true, including a missing source window, ignored
	/// targets and targets that send nothing. So the result does not tell whether a request was
	/// sent.
	/// </summary>
	public bool ProcessDrop(BitControl desCtrl, int row, int column)
	{
		// The source container's window is needed later. It supplies the selected general key
		// value and is passed to several drop handlers. If it is missing, the drop is accepted
		// silently.
		BitWindow window = MelbeTra.GUIManager.Instance.GetWindow(this.SourceContainer);
		if (window == null)
		{
			return true;
		}
		// Equip-slot highlighting is cleared before branching, so every later outcome leaves it
		// off.
		this.DeHighLightDesEquipUI();
		string name = ((UnityEngine.Object)desCtrl).name;
		if (this.IsEquipControlName(name))
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("Equip Item ");
			}
			long keyValue;
			long itemID;
			long itemIndex;
			// Equip drops assume the source is a texture table. The item's key, ID and index are
			// read from the source cell that StartDrag recorded.
			if (!MelbeTra.GUIManager.Instance.GetItemInTexturetable((BitTextureTable)this.SourceContainer, this.SourceRow, this.SourceColumn, out keyValue, out itemID, out itemIndex))
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("CriticalError  ");
				}
				return false;
			}
			this.EquipItem(itemID, itemIndex);
		}
		else if (name == "5202_TXT_Gear")
		{
			// Gear table in a filtered bag tab: a drag that starts inside the gear table only
			// posts a system chat message. A drag from anywhere else unequips into index 0.
			if (BagTabViewController.Instance.IsFilteredTab(MelbeTra.GUIManager.Instance.GetWindow(desCtrl)))
			{
				if (((UnityEngine.Object)this.SourceContainer).name == "5202_TXT_Gear")
				{
					CSChatManager.Instance.Update_Chat(ChatType.SYSTEM, ChatChannel.DEFAULT, LanvoTra.StringManager.Instance.GetString_KR(3941083), LanvoTra.AccountUserGrade.GRADE_NORMAL);
					return true;
				}
				this.UnEquipItem(0L);
				return true;
			}
			else
			{
				// In an unfiltered tab, the target cell index must be below the slot count held in
				// player data 21004. For example, with 20 slots a drop at index 20 is ignored. A
				// drag within the gear table becomes a swap request, and a drag from elsewhere
				// unequips into that index.
				long slotCount = this.GetPlayerInfo(0L).GetPlayerData(0L, 21004L);
				long wantedIndex = ((BitTextureTable)desCtrl).PointToIndex(row, column);
				if (wantedIndex >= slotCount)
				{
					return true;
				}
				if (((UnityEngine.Object)this.SourceContainer).name == "5202_TXT_Gear")
				{
					if (CSUtils.IsDebug())
					{
						UnityEngine.Debug.Log("아이템 옮기기 요청.");
					}
					this.RequestMoveItem(row, column);
					return true;
				}
				this.UnEquipItem(wantedIndex);
			}
		}
		else if (name == "5554_TST_Disposition")
		{
			// The commander ID comes from the dragged key value when the source is one of the two
			// disposition tables. It comes from the selected row of the general table when that is
			// the source. Any other source leaves it at 0, and RequestMoveDispositionCmd then does
			// nothing.
			long wantedIndex = ((BitTextureTable)desCtrl).PointToIndex(row, column);
			long commanderID = 0L;
			if (((UnityEngine.Object)this.SourceContainer).name == "5554_TST_Disposition" || ((UnityEngine.Object)this.SourceContainer).name == "5554_TXT_DispositionSupport")
			{
				commanderID = this.SourceKeyValue;
			}
			else if (((UnityEngine.Object)this.SourceContainer).name == "5554_TXT_General")
			{
				commanderID = window.GetSelectedKeyValueInTable("5554_TXT_General");
			}
			// No placement is requested while a mix is in progress or auto mixing is running.
			if (MelbeTra.GUIManager.Instance.GuiUtil.IsMixCMDState || MelbeTra.GUIManager.Instance.GuiUtil.IsAutoMixing)
			{
				return true;
			}
			// If the commander is not found, the quest and CheckDispositionCmdMos checks are
			// skipped and the request is still sent.
			LanvoTra.PlayerData.Commander commander = this.GetCommander(commanderID);
			if (commander != null)
			{
				long origin_commanderID = commander.GetOriginCMDID();
				// While quest 22 is in progress, only the commander whose origin ID is 90 may be
				// placed, and only at index 4. Such a placement also runs special-quest check
				// 10003.
				if (this.myPlayerInfoManager.IsHavingQuestIng(22L))
				{
					if (origin_commanderID != 90L)
					{
						return false;
					}
					if (wantedIndex != 4L)
					{
						return false;
					}
					this.CheckSpecialQuestComplete(10003L);
				}
				// Commander variable 22119 is passed, together with the target index, to
				// CheckDispositionCmdMos. A false result blocks the move and the method returns
				// false.
				long varValue = commander.GetVarValue(22119L);
				if (!MelbeTra.GUIManager.Instance.CheckDispositionCmdMos(commanderID, wantedIndex, varValue))
				{
					return false;
				}
			}
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("진법배치요청 " + commanderID + " wantedIndex = " + wantedIndex);
			}
			this.RequestMoveDispositionCmd(wantedIndex, commanderID, false);
		}
		else if (name == "5554_TXT_DispositionSupport")
		{
			// Support slots use the same commander lookup and mixing guard as the main table.
			// There are no quest or CheckDispositionCmdMos checks, and the request is flagged as a
			// supporter placement.
			long wantedIndex = ((BitTextureTable)desCtrl).PointToIndex(row, column);
			long commanderID = 0L;
			if (((UnityEngine.Object)this.SourceContainer).name == "5554_TST_Disposition" || ((UnityEngine.Object)this.SourceContainer).name == "5554_TXT_DispositionSupport")
			{
				commanderID = this.SourceKeyValue;
			}
			else if (((UnityEngine.Object)this.SourceContainer).name == "5554_TXT_General")
			{
				commanderID = window.GetSelectedKeyValueInTable("5554_TXT_General");
			}
			if (MelbeTra.GUIManager.Instance.GuiUtil.IsMixCMDState || MelbeTra.GUIManager.Instance.GuiUtil.IsAutoMixing)
			{
				return true;
			}
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("진법배치요청 " + commanderID + " wantedIndex = " + wantedIndex);
			}
			this.RequestMoveDispositionCmd(wantedIndex, commanderID, true);
		}
		else if (name == "5554_TXT_Traning")
		{
			// For the training target, the dragged key value is used directly as the commander ID.
			long commanderID = this.SourceKeyValue;
			MelbeTra.GUIManager.Instance.RequestTraining(commanderID);
		}
		else if (name == "5554_PIC_Card_CMD_1")
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("1 조합배치요청");
			}
			if (!MelbeTra.GUIManager.Instance.GuiUtil.IsAutoMixing)
			{
				// The mix card adds the general table's selected key value, not the dragged key.
				// Nothing is added during auto mixing.
				long key_value = window.GetSelectedKeyValueInTable("5554_TXT_General");
				MelbeTra.GUIManager.Instance.MIX_5554_PIC_Card_CMD_1_Add(key_value);
			}
		}
		else if (name == "5554_PIC_Card_CMD_2")
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("2 조합배치요청");
			}
			if (!MelbeTra.GUIManager.Instance.GuiUtil.IsAutoMixing)
			{
				// Same rule as the first mix card: the selected general's key value is added, and
				// nothing happens during auto mixing.
				long key_value2 = window.GetSelectedKeyValueInTable("5554_TXT_General");
				MelbeTra.GUIManager.Instance.MIX_5554_PIC_Card_CMD_2_Add(key_value2);
			}
		}
		else if (name == "5366_BOX_Item")
		{
			// The enhance store's current item may be null. In that case item ID 0 is passed to
			// the handler along with the null item.
			LanvoTra.PlayerData.ItemComponent itemIndexOnEnhanceStore = MelbeTra.GUIManager.Instance.GetItemIndexOnEnhanceStore();
			long itemID2 = 0L;
			if (itemIndexOnEnhanceStore != null)
			{
				itemID2 = itemIndexOnEnhanceStore.GetID();
			}
			MelbeTra.GUIManager.Instance.OnDropUpdate5366_GRP_StrengthenGearLayer(window, itemIndexOnEnhanceStore, itemID2);
		}
		else if (name == "5362_BOX_ReqGem")
		{
			// These four targets share one handler and pass it no arguments.
			MelbeTra.GUIManager.Instance.OnDropUpdate_5362_GRP_MaterialGem();
		}
		else if (name == "5362_BOX_ChangeResultItem")
		{
			MelbeTra.GUIManager.Instance.OnDropUpdate_5362_GRP_MaterialGem();
		}
		else if (name == "5362_BOX_MythSlot")
		{
			MelbeTra.GUIManager.Instance.OnDropUpdate_5362_GRP_MaterialGem();
		}
		else if (name == "5362_BOX_SlotItem")
		{
			MelbeTra.GUIManager.Instance.OnDropUpdate_5362_GRP_MaterialGem();
		}
		else if (name == "5361_BOX_ResultCmd")
		{
			// All the 5361 targets below call the same handler and pass it the destination
			// control, so it can tell the slots apart.
			MelbeTra.GUIManager.Instance.OnDropUpdate_5361_WIN_StrengthenCmd(desCtrl);
		}
		else if (name == "5361_BOX_TranscendCol")
		{
			MelbeTra.GUIManager.Instance.OnDropUpdate_5361_WIN_StrengthenCmd(desCtrl);
		}
		else if (name == "5361_BOX_RMaterialCmdCol0")
		{
			MelbeTra.GUIManager.Instance.OnDropUpdate_5361_WIN_StrengthenCmd(desCtrl);
		}
		else if (name == "5361_BOX_ReviveCol" || name == "5361_BOX_AwakeCol")
		{
			MelbeTra.GUIManager.Instance.OnDropUpdate_5361_WIN_StrengthenCmd(desCtrl);
		}
		else if (name == "5361_BOX_AMaterialCmdCol0")
		{
			MelbeTra.GUIManager.Instance.OnDropUpdate_5361_WIN_StrengthenCmd(desCtrl);
		}
		else if (name.Contains("5361_BOX_SlotData"))
		{
			// This is a substring match, so any control whose name contains this text lands here.
			MelbeTra.GUIManager.Instance.OnDropUpdate_5361_WIN_StrengthenCmd(desCtrl);
		}
		else if (name == "5577_BOX_GoodsData")
		{
			MelbeTra.GUIManager.Instance.OnDropUpdate5577_GRP_GoodsBox(true);
		}
		else if (name == "5596_BOX_SlotItem")
		{
			// The decompose and making handlers receive the dragged key value and the source
			// window.
			MelbeTra.GUIManager.Instance.OnDropUpdate_5596_GRP_DecomposeInfo(this.SourceKeyValue, window);
		}
		else if (name == "5597_BOX_SlotItemOver")
		{
			MelbeTra.GUIManager.Instance.OnDropUpdate_5597_GRP_MakingInfo(this.SourceKeyValue, window);
		}
		else if (name.Contains("5516_BOX_Material"))
		{
			// Material boxes are matched by substring, so several numbered boxes share each
			// branch. Each handler gets the destination control and the dragged key value.
			MelbeTra.GUIManager.Instance.OnDrop_5516_BOX_Material(desCtrl, this.SourceKeyValue, true);
		}
		else if (name.Contains("5802_BOX_Material"))
		{
			MelbeTra.GUIManager.Instance.OnDrop_5802_BOX_Material(desCtrl, this.SourceKeyValue, true);
		}
		else if (name.Contains("6010_BOX_Material"))
		{
			MelbeTra.GUIManager.Instance.OnDrop_6010_BOX_Material(desCtrl, this.SourceKeyValue, true);
		}
		else if (name == "5705_BOX_SlotItem")
		{
			// These slot handlers get 0 as the middle argument and the dragged key value as the
			// last.
			MelbeTra.GUIManager.Instance.OnDropUpdate_5705_GRP_ItemSlotInfo(desCtrl, 0L, this.SourceKeyValue);
		}
		else if (name == "5517_BOX_SlotItem")
		{
			MelbeTra.GUIManager.Instance.OnDropUpdate_5517_GRP_ItemSlotInfo(desCtrl, 0L, this.SourceKeyValue);
		}
		// A name that matches no branch falls through here and the drop is accepted with no
		// action.
		return true;
	}

	/// <summary>
	/// Turns a zero-based table index into a server position. Main slots add 1 (index 0 becomes 1)
	/// and support slots add 10 (index 0 becomes 10). It stops for a commander ID of 0 or less. It
	/// also stops, with a message, when the commander is part of a mix. Otherwise it may send up to
	/// two confirm requests: one to move the displaced occupant, and one to place the dragged
	/// commander.
	/// </summary>
	public void RequestMoveDispositionCmd(long wantedIndex, long CMDID, bool isSupproter)
	{
		long index = wantedIndex + 1L;
		if (isSupproter)
		{
			index = wantedIndex + 10L;
		}
		if (CMDID <= 0L)
		{
			return;
		}
		if (MelbeTra.GUIManager.Instance.GuiUtil.CheckSameMixCmdValue(CMDID))
		{
			MsgSystem.Instance.OnMsg("NSYS_NOFORMATION_CMD_SUBMIX", new object[0]);
			return;
		}
		long formationID = CSPlayer.Instance.CurSelectedFormationID;
		long curPosIndex = this.myPlayerInfoManager.GetMyNation().GetPosIndexOfCommander(formationID, CMDID);
		long countCMDOnFormation = this.myPlayerInfoManager.GetMyNation().GetCountCMDOnFormation(formationID);
		long dispositionMaxNumber = this.GetDispositionMaxNumber();
		// Records which commander sits at the target position. The value 0 means the slot is
		// empty.
		MelbeTra.GUIManager.Instance.PrevousMoveCmdID = MelbeTra.GUIManager.Instance.GetCMDIDOnPostion(index, formationID);
		// Rounds the formation ID down to a multiple of 10. For example, 1234 gives 1230, which is
		// passed as pos_uniqid with every confirm request.
		long pos_uniqid = formationID - formationID % 10L;
		// When the main formation is full, an unplaced commander (curPosIndex 0) may only replace
		// an occupant. Dropping it on an empty slot shows the max-disposition message and stops.
		if (!isSupproter && countCMDOnFormation >= dispositionMaxNumber)
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log(string.Concat(new object[]
				{
					"curCMDID. ",
					MelbeTra.GUIManager.Instance.PrevousMoveCmdID,
					" CMDID ",
					CMDID
				}));
			}
			if (curPosIndex == 0L)
			{
				if (MelbeTra.GUIManager.Instance.PrevousMoveCmdID == 0L)
				{
					MsgSystem.Instance.OnMsg("NSYS_COMMANDER_MAXDISPOSITION", new object[0]);
					return;
				}
			}
			else if (MelbeTra.GUIManager.Instance.PrevousMoveCmdID != 0L && MelbeTra.GUIManager.Instance.PrevousMoveCmdID != CMDID)
			{
				// If an already placed commander drops onto another commander's slot, the occupant
				// is first sent to the mover's old position. This turns the move into a swap.
				this.CheckRequestConfirmCMDPOS(curPosIndex, MelbeTra.GUIManager.Instance.PrevousMoveCmdID, pos_uniqid);
			}
		}
		else if (curPosIndex > 0L && MelbeTra.GUIManager.Instance.PrevousMoveCmdID != 0L && MelbeTra.GUIManager.Instance.PrevousMoveCmdID != CMDID)
		{
			// This is the same swap step when the formation is not full. It only happens if the
			// mover already has a position.
			this.CheckRequestConfirmCMDPOS(curPosIndex, MelbeTra.GUIManager.Instance.PrevousMoveCmdID, pos_uniqid);
		}
		// Places the dragged commander. Any swap request has already been issued before this line.
		this.CheckRequestConfirmCMDPOS(index, CMDID, pos_uniqid);
	}

	/// <summary>
	/// Sends a position confirm for one commander, or nothing if the commander is unknown.
	/// Sometimes it shows a message instead of sending: when the Commander2 CMD_BIND value for the
	/// origin ID is positive and the commander is not a packing commander. That message is keyed by
	/// the commander ID and carries index, commander ID and pos_uniqid as arguments.
	/// </summary>
	private void CheckRequestConfirmCMDPOS(long index, long cmdID, long pos_uniqid)
	{
		LanvoTra.PlayerData.Commander commander = this.GetCommander(cmdID);
		if (commander == null)
		{
			return;
		}
		long csvintData = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_BIND", commander.GetOriginCMDID());
		if (csvintData > 0L && !commander.IsPackingCommander())
		{
			MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_CMD_BIND", cmdID, 3, new object[]
			{
				index,
				cmdID,
				pos_uniqid
			});
		}
		else
		{
			CSGameConnector.Instance.RequestConfirmCMDPOS(index, cmdID, pos_uniqid);
		}
	}

	/// <summary>
	/// Unequips from the commander selected in the commander list. The item is found by the source
	/// container's name, so this only does something when the drag started from an equip control.
	/// With no commander, or no item in that control, nothing is sent. The item ID is read from
	/// item data 22303.
	/// </summary>
	public void UnEquipItem(long wantedIndex)
	{
		long selectedCommanderInCommanderListT = MelbeTra.GUIManager.Instance.GetSelectedCommanderInCommanderListT();
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("Commander ID " + selectedCommanderInCommanderListT.ToString());
		}
		long itemID = 0L;
		LanvoTra.PlayerData.Commander commander = this.myPlayerInfoManager.GetCommander(selectedCommanderInCommanderListT);
		if (commander != null)
		{
			LanvoTra.PlayerData.ItemComponent itemByEquipControlName = commander.GetItemByEquipControlName(((UnityEngine.Object)this.SourceContainer).name);
			if (itemByEquipControlName == null)
			{
				return;
			}
			itemByEquipControlName.GetData(22303L, out itemID);
			CSGameConnector.Instance.RequestUnEquipItem(itemID, selectedCommanderInCommanderListT, wantedIndex);
		}
	}

	/// <summary>
	/// Swaps two gear cells by sending four variables and then the switch command. The variables
	/// are: 17 = source key, 18 = source par3, 19 = destination key, 20 = destination cell index.
	/// The source uses par3 while the destination uses its computed cell index. A cell without sort
	/// data sends 0 for its values; for example, an empty destination sends key 0 and index 0.
	/// </summary>
	private void RequestMoveItem(int desRow, int desColumn)
	{
		long keyValue = 0L;
		long par = 0L;
		long keyValue2 = 0L;
		long par2 = 0L;
		BitTextureTable bitTextureTable = (BitTextureTable)this.SourceContainer;
		LanvoTra.SortingData sortingData;
		if (bitTextureTable.GetSortData(this.SourceRow, this.SourceColumn, out sortingData))
		{
			keyValue = sortingData.KeyValue;
			par = sortingData.par3;
		}
		if (bitTextureTable.GetSortData(desRow, desColumn, out sortingData))
		{
			keyValue2 = sortingData.KeyValue;
			par2 = bitTextureTable.PointToIndex(desRow, desColumn);
		}
		CSGameConnector.Instance.SendVarOne(17L, keyValue, LanvoTra.VarOwnerType.DataVarValueList, this.GetAID());
		CSGameConnector.Instance.SendVarOne(18L, par, LanvoTra.VarOwnerType.DataVarValueList, this.GetAID());
		CSGameConnector.Instance.SendVarOne(19L, keyValue2, LanvoTra.VarOwnerType.DataVarValueList, this.GetAID());
		CSGameConnector.Instance.SendVarOne(20L, par2, LanvoTra.VarOwnerType.DataVarValueList, this.GetAID());
		CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.REQ_PKT_SWITCH_ITEM_DISPOSITION, LanvoTra.VarOwnerType.CommandOwnerType, this.GetAID());
	}

	/// <summary>
	/// Returns true only when a consume-material request is pending, or when the
	/// stackable-consumable path finishes. Every other path returns false, including paths that
	/// send equip requests.
	/// </summary>
	public bool EquipItem(long itemID, long itemIndex)
	{
		if (itemID <= 0L)
		{
			return false;
		}
		if (CSSupportManager.Instance.IsRequestConsumeMaterial)
		{
			return true;
		}
		// Quest items and item types with a locked gem slot are refused before a commander is
		// looked up.
		LanvoTra.ItemType itemType = CSItemBasicInfo.GetItemType(itemID);
		if (itemType == LanvoTra.ItemType.QUEST)
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("퀘스트 아이템 사용 불가.");
			}
			return false;
		}
		if (CSItemBasicInfo.Instance.isLockGemSlot(itemType))
		{
			return false;
		}
		long selectedCommanderInCommanderListT = MelbeTra.GUIManager.Instance.GetSelectedCommanderInCommanderListT();
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("EquipItem Commander ID " + selectedCommanderInCommanderListT.ToString());
		}
		// Equippable items need a selected commander; without one, a message is shown. The
		// commander must also exist and must not be part of a mix.
		if (CSItemBasicInfo.Instance.IsEquipable(itemType))
		{
			if (selectedCommanderInCommanderListT <= 0L)
			{
				MsgSystem.Instance.OnMsg("NSYS_NOEQUIP_NOCMDWINDOW", new object[0]);
				return false;
			}
			LanvoTra.PlayerData.Commander commander = this.GetCommander(selectedCommanderInCommanderListT);
			if (commander == null)
			{
				return false;
			}
			if (MelbeTra.GUIManager.Instance.GuiUtil.CheckSameMixCmdValue(selectedCommanderInCommanderListT))
			{
				MsgSystem.Instance.OnMsg("MSYS_COMMANDER_CMD_SUBMIX", new object[0]);
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("조합중인 장수는 아이템 착용이 안돼!");
				}
				return false;
			}
			long csvintData = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER", itemID);
			long csvintData2 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER2", itemID);
			long csvintData3 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER3", itemID);
			long csvintData4 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER4", itemID);
			long csvintData5 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER5", itemID);
			long csvintData6 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_UNIQUE_USER6", itemID);
			// Up to six ITEM_UNIQUE_USER columns restrict the item to specific origin commanders.
			// If any column is positive and the commander's origin ID matches none of them, the
			// item is refused. The message uses the grade and ID from the first column.
			if (csvintData > 0L || csvintData2 > 0L || csvintData3 > 0L || csvintData4 > 0L || csvintData5 > 0L || csvintData6 > 0L)
			{
				long originCMDID = commander.GetOriginCMDID();
				if (originCMDID != csvintData && originCMDID != csvintData2 && originCMDID != csvintData3 && originCMDID != csvintData4 && originCMDID != csvintData5 && originCMDID != csvintData6)
				{
					long csvintData7 = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_GRADE", csvintData);
					MsgSystem.Instance.OnMsg("NSYS_ITEM_CMD_NA", new object[]
					{
						csvintData7,
						csvintData
					});
					return false;
				}
			}
			// The commander's player data 22105 must reach ITEM_REQ_UP_LV. For example, a value of
			// 30 against a requirement of 35 is refused.
			long playerData = this.myPlayerInfoManager.GetPlayerData(selectedCommanderInCommanderListT, 22105L);
			long csvintData8 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemID);
			if (playerData < csvintData8)
			{
				MsgSystem.Instance.OnMsg("NSYS_NOEQUIP_COMMANDERLV", new object[0]);
				return false;
			}
			// Below main building level 21, a WEAPON1 item is checked against the commander's type
			// unless that type is hybrid. A positive ITEM_EQP_PATK counts as physical, otherwise
			// magical. For example, a magical commander with a weapon whose PATK is 12 gets the
			// unsuitable message, keyed with item, commander and index.
			long buildingLV = this.GetBuildingLV(GlobalVar.MainBuildingID);
			if (buildingLV < 21L && itemType == LanvoTra.ItemType.WEAPON1)
			{
				long originCMDID2 = commander.GetOriginCMDID();
				MosType mosType = (MosType)CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_TYPE_TMOS", originCMDID2);
				if (mosType != MosType.HYBRID)
				{
					long csvintData9 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_EQP_PATK", itemID);
					MosType mosType2 = MosType.MAGICAL;
					if (csvintData9 > 0L)
					{
						mosType2 = MosType.PHYSICAL;
					}
					if (mosType != mosType2)
					{
						MsgSystem.Instance.OnMsgSetKeyvalue("NSYS_EQUIP_UNSUITABLE", 0L, 3, new object[]
						{
							itemID,
							selectedCommanderInCommanderListT,
							itemIndex
						});
						return false;
					}
				}
			}
		}
		else if (CSItemBasicInfo.Instance.IsConsumables(itemType))
		{
			// For consumables, the main building level must reach the item's ITEM_REQ_UP_LV.
			long buildingLV2 = this.GetBuildingLV(GlobalVar.MainBuildingID);
			long csvintData10 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REQ_UP_LV", itemID);
			if (buildingLV2 < csvintData10)
			{
				MsgSystem.Instance.OnMsg("NSYS_NO_REQLV_USEITEM", new object[0]);
				return false;
			}
			// Stackable consumables must exist in the nation inventory and must not be skill
			// books. They are requested with commander -1 only when the held count (data 22310)
			// reaches a non-zero ITEM_PIECE_COUNT and IsItemEquipEffect holds. For example,
			// holding 7 pieces when 10 are needed sends nothing but still returns true.
			if (CSItemBasicInfo.Instance.IsOverlapItemCounts(itemType))
			{
				LanvoTra.PlayerData.ItemComponent item = this.myPlayerInfoManager.GetMyNation().GetItem(itemID, itemIndex);
				if (item == null)
				{
					return false;
				}
				if (MelbeTra.GUIManager.Instance.CheckSkillBookItem(itemID))
				{
					return false;
				}
				long itemCount;
				item.GetData(22310L, out itemCount);
				long csvintData11 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_PIECE_COUNT", itemID);
				if (csvintData11 != 0L && itemCount >= csvintData11 && this.IsItemEquipEffect())
				{
					CSGameConnector.Instance.RequestEquipItem(itemID, -1L, itemIndex);
				}
				return true;
			}
		}
		if (itemType == LanvoTra.ItemType.SUPPORT)
		{
				// Some support items are handled here instead of by an equip request. The rename
				// and change-country items open their windows. Silver boxes open the gain and
				// waiting windows only when IsItemEquipEffect holds; otherwise they fall through
				// to the equip request below.
				if (itemID == GlobalVar.CONST_CHANGED_ITEMID)
				{
					MelbeTra.GUIManager.Instance.Add_5153_WIN_ChangedName(itemID, itemIndex);
					return false;
				}
				if (itemID == GlobalVar.CONST_CHANGECONTRY_ITEMID)
				{
					MelbeTra.GUIManager.Instance.Add_10001_WIN_ChangeCountry(itemID, itemIndex);
					return false;
				}
				if (CSItemBasicInfo.Instance.IsSilveBox(itemID) && this.IsItemEquipEffect())
				{
					MelbeTra.GUIManager.Instance.OpenGainItemBox(itemID, itemIndex);
					MelbeTra.GUIManager.Instance.Open_5579_WIN_WaitingGauge(itemID, itemIndex);
					return false;
				}
		}
		if (itemType == LanvoTra.ItemType.SUPPORT)
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log(string.Concat(new string[]
				{
					"EquipItem itemID: ",
					itemID.ToString(),
					" commanderID: ",
					selectedCommanderInCommanderListT.ToString(),
					" index: ",
					itemIndex.ToString()
				}));
			}
			// A single request is sent when ITEM_GET_CMD_AMOUNT is positive or group use is
			// unchecked. Otherwise, every matching item that GetSameItemList returns (it is called
			// with 10) gets its own request.
			long csvintData12 = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_GET_CMD_AMOUNT", itemID);
			bool isGroupItemUse = MelbeTra.GUIManager.Instance.IsCheckedGroupItemUse();
			if (csvintData12 > 0L || !isGroupItemUse)
			{
				CSGameConnector.Instance.RequestEquipItem(itemID, selectedCommanderInCommanderListT, itemIndex);
			}
			else
			{
				System.Collections.Generic.List<MelbeTra.ItemInInventory> list;
				MelbeTra.GUIManager.Instance.GetSameItemList(itemID, itemIndex, out list, 10, false);
				foreach (MelbeTra.ItemInInventory current in list)
				{
					CSGameConnector.Instance.RequestEquipItem(current.m_itemID, selectedCommanderInCommanderListT, current.m_itemIndex);
				}
			}
		}
		else
		{
			CSGameConnector.Instance.RequestEquipItem(itemID, selectedCommanderInCommanderListT, itemIndex);
		}
		// Every path that reaches the end runs special-quest check 13010 and returns false.
		this.CheckSpecialQuestComplete(13010L);
		return false;
	}

	public void Mouseclicked()
	{
	}

	/// <summary>
	/// Acts only when the container is null: it logs and cancels the current drag. A non-null
	/// container does nothing.
	/// </summary>
	public void ClickedOnContainerControlForDrag(UnityEngine.GameObject srcGo, BitControl srcContainer, int row, int column)
	{
		if (srcContainer == null)
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("ClickedOnContainerControlForDrag srcContainer is null " + row.ToString() + " " + column.ToString());
			}
			this.ReleaseDragState();
			return;
		}
	}

	/// <summary>
	/// Cancels a drag without clearing the equip highlight or deselecting the gear table. Outside
	/// the Drag state it does nothing. SourceKeyValue keeps its old value, so it only means
	/// something during a drag.
	/// </summary>
	public void ReleaseDragStateOnForced()
	{
		if (this.CurMouseState == CSPlayer.MouseState.Drag)
		{
			MelbeTra.GUIManager.Instance.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/WIN_DragIcon"), 0f);
			this.SourceGO = null;
			this.SourceContainer = null;
			this.SourceRow = 0;
			this.SourceColumn = 0;
			this.CurMouseState = CSPlayer.MouseState.Default;
		}
	}

	/// <summary>
	/// Ends a drag and also undoes its UI effects. It clears the equip highlight and deselects
	/// every gear-table item if the gear window is open. Then it removes the drag icon and resets
	/// the source fields and the mouse state.
	/// </summary>
	public void ReleaseDragState()
	{
		if (this.CurMouseState == CSPlayer.MouseState.Drag)
		{
			this.DeHighLightDesEquipUI();
			string guipath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
			BitWindow bitWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(guipath);
			if (bitWindow != null)
			{
				BitTextureTable controlByType = bitWindow.GetControlByType<BitTextureTable>("5202_TXT_Gear");
				if (controlByType != null)
				{
					controlByType.DeSelectItemAll();
				}
			}
			MelbeTra.GUIManager.Instance.DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/WIN_DragIcon"), 0f);
			this.SourceGO = null;
			this.SourceContainer = null;
			this.SourceRow = 0;
			this.SourceColumn = 0;
			this.CurMouseState = CSPlayer.MouseState.Default;
		}
	}

	/// <summary>
	/// Prevents a second delayed "RequestMove" from being reserved while one is pending.
	/// RequestMovea clears it.
	/// </summary>
	public bool IsReservedReqMove
	{
		get
		{
			return this._isReservedReqMove;
		}
		set
		{
			this._isReservedReqMove = value;
		}
	}

	/// <summary>
	/// Destination in default-resolution pixels, overwritten by each click. RequestMovea sends the
	/// latest value, so clicks made before it runs only change the target.
	/// </summary>
	public int Des_xPos
	{
		get
		{
			return this._des_xPos;
		}
		set
		{
			this._des_xPos = value;
		}
	}

	public int Des_yPos
	{
		get
		{
			return this._des_yPos;
		}
		set
		{
			this._des_yPos = value;
		}
	}

	/// <summary>
	/// Validates a move target, stores it and reserves the move request. Any running rob animation
	/// is stopped first. Bounds are the default resolution, doubled during nation war. Outside the
	/// running race, points within 15 pixels of an edge are refused. For example, with a width of
	/// 1280, x must be between 15 and 1265.
	/// </summary>
	public bool OnRequestMoveInDungeon(int desX, int desY, float spritePosX, float spritePosY)
	{
		if (CSUtils.IsDebug())
		{
			UnityEngine.Debug.Log("  OnRightClickedInDungeon ");
		}
		if (LanvoTra.PlayerData.GuildManager.Instance.IsStartRobAniGAgit())
		{
			if (CSUtils.IsDebug())
			{
				UnityEngine.Debug.Log("  이동요청해서 중간에 StopRobAniGAgit ");
			}
			LanvoTra.PlayerData.GuildManager.Instance.StopRobAniGAgit();
		}
		int maxX = MainScreenController.DefaultXResolution;
		int maxY = MainScreenController.DefaultYResolution;
		LanvoTra.DUNGEON_TYPE defaultDungeonType = LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonType();
		if (defaultDungeonType == LanvoTra.DUNGEON_TYPE.NATION_WAR)
		{
			maxX *= 2;
			maxY *= 2;
		}
		if (defaultDungeonType != LanvoTra.DUNGEON_TYPE.RUNNING_RACE)
		{
			int margin = 15;
			if (desX < margin || desX > maxX - margin)
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("  OnRightClickedInDungeon failed x " + desX + " " + maxX);
				}
				return false;
			}
			if (desY < margin || desY > maxY - margin)
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("  OnRightClickedInDungeon failed y ");
				}
				return false;
			}
		}
		this.Des_xPos = desX;
		this.Des_yPos = desY;
		if (!this.IsReservedReqMove)
		{
			// Only the first click reserves the request; later clicks just update Des_xPos and
			// Des_yPos.
			SGTimer.ReserveFunctions(0.15f, "RequestMove", null);
			this.IsReservedReqMove = true;
		}
		UnityEngine.GameObject gameObject = SpriteFactory.Instance.AllocSprite("NewSprite/Utils/Cursor_01");
		// The click cursor is placed 6 units below the sprite position and at z -1.
		gameObject.transform.localPosition = new UnityEngine.Vector3(spritePosX, spritePosY - 6f, -1f);
		PackedSprite packedSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(gameObject);
		packedSprite.PlayAnim("Move_01");
		return true;
	}

	/// <summary>
	/// The y coordinate is flipped from the default height. For example, a height of 720 and y 100
	/// gives 620. A click on the current destination returns before any request or animation. An
	/// unmovable click leaves the destination unchanged and plays Missing_01.
	/// </summary>
	public void OnRightClickedInDungeon(UnityEngine.Vector3 mousePosition, UnityEngine.Vector3 convertedMousePosition, bool IsMovable)
	{
		UnityEngine.GameObject gameObject = SpriteFactory.Instance.AllocSprite("NewSprite/Utils/Cursor_01");
		CSCameraManager.Instance.SetMouseGOPixelToWorldPos(gameObject, (int)mousePosition.x, (int)mousePosition.y, -1);
		PackedSprite packedSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(gameObject);
		int defaultYResolution = MainScreenController.DefaultYResolution;
		int clickedX = (int)convertedMousePosition.x;
		int clickedY = defaultYResolution - (int)convertedMousePosition.y;
		if (clickedX == this.Des_xPos && clickedY == this.Des_yPos)
		{
			return;
		}
		if (IsMovable)
		{
			this.Des_xPos = (int)convertedMousePosition.x;
			this.Des_yPos = defaultYResolution - (int)convertedMousePosition.y;
		}
		// Cancels any pending TryAttack and clears IsAlreadyTryAttack, so the move takes the place
		// of an attack attempt.
		if (!this.IsReservedReqMove && IsMovable)
		{
			CSLocalMapViewController.Instance.IsAlreadyTryAttack = false;
			SGTimer.CancelReserveFunctions("TryAttack");
			SGTimer.ReserveFunctions(0.15f, "RequestMove", null);
			this.IsReservedReqMove = true;
		}
		if (IsMovable)
		{
			packedSprite.PlayAnim("Move_01");
		}
		else
		{
			packedSprite.PlayAnim("Missing_01");
		}
	}

	/// <summary>
	/// Moves toward a world position. The y coordinate is flipped with the real screen height
	/// before mapping to the default resolution. This only happens when a move is requested and
	/// none is reserved. The cursor always plays Missing_01.
	/// </summary>
	public void OnRightClickedInDungeon2(UnityEngine.Vector3 mousePosition, UnityEngine.Vector3 targetPos, bool isReqeustMove)
	{
		if (isReqeustMove && !this.IsReservedReqMove)
		{
			UnityEngine.Vector3 screenPos = CSCameraManager.Instance.ConvertWorldToScreen(targetPos);
			float des_xPos;
			float des_yPos;
			MainScreenController.Instance.GetDefaultResolutionPoint(screenPos.x, (float)UnityEngine.Screen.height - screenPos.y, out des_xPos, out des_yPos);
			this.Des_xPos = (int)des_xPos;
			this.Des_yPos = (int)des_yPos;
			CSLocalMapViewController.Instance.IsAlreadyTryAttack = false;
			SGTimer.CancelReserveFunctions("TryAttack");
			SGTimer.ReserveFunctions(0.15f, "RequestMove", null);
			this.IsReservedReqMove = true;
		}
		UnityEngine.GameObject gameObject = SpriteFactory.Instance.AllocSprite("NewSprite/Utils/Cursor_01");
		CSCameraManager.Instance.SetMouseGOPixelToWorldPos(gameObject, (int)mousePosition.x, (int)mousePosition.y, -1);
		PackedSprite packedSprite = CSCharacterObjectInfoManager.Instance.GetPackedSprite(gameObject);
		packedSprite.PlayAnim("Missing_01");
	}

	/// <summary>
	/// Sends the reserved move, then clears the flag so a new one can be reserved. In the running
	/// race, the destination is converted back to a world position with y flipped again. Elsewhere
	/// the pixel values are sent as they are. Values are truncated to long and sent as variables 17
	/// and 18, ahead of the move command.
	/// </summary>
	public void RequestMovea()
	{
		if (this.IsReservedReqMove)
		{
			this.IsReservedReqMove = false;
			if (LanvoTra.PlayerData.GuildManager.Instance.IsStartRobAniGAgit())
			{
				if (CSUtils.IsDebug())
				{
					UnityEngine.Debug.Log("  이동요청해서 중간에 StopRobAniGAgit ");
				}
				LanvoTra.PlayerData.GuildManager.Instance.StopRobAniGAgit();
			}
			long aID = this.GetAID();
			UnityEngine.Vector3 vector;
			if (LanvoTra.PlayerData.DungeonManager.Instance.GetDefaultDungeonType() == LanvoTra.DUNGEON_TYPE.RUNNING_RACE)
			{
				vector = CSCameraManager.Instance.GetWorldPosFromPixelPos(this.Des_xPos, MainScreenController.DefaultYResolution - this.Des_yPos, 0);
			}
			else
			{
				vector = new UnityEngine.Vector3((float)this.Des_xPos, (float)this.Des_yPos, 0f);
			}
			CSGameConnector.Instance.SendVarOne(17L, (long)vector.x, LanvoTra.VarOwnerType.DataVarValueList, aID);
			CSGameConnector.Instance.SendVarOne(18L, (long)vector.y, LanvoTra.VarOwnerType.DataVarValueList, aID);
			CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.REQ_SERVER_PKT_CHARACTER_MOVE, LanvoTra.VarOwnerType.CommandOwnerType, aID);
		}
	}

	public SceneName IsTitleScene
	{
		get
		{
			return this._isTitleScene;
		}
		set
		{
			this._isTitleScene = value;
		}
	}

	public bool IsCreatedCharacter
	{
		get
		{
			return this._isCreatedCharacter;
		}
		set
		{
			this._isCreatedCharacter = value;
		}
	}

	/// <summary>
	/// True only when m_MobileBindID is non-null and longer than 1. A length of 0 or 1 counts as
	/// not bound.
	/// </summary>
	public bool IsBindingIDInMobile()
	{
		return this.m_MobileBindID != null && this.m_MobileBindID.Length > 1;
	}
}
