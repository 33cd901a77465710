/*
 * Tracks open GUI windows in _GUIInventory, a map from GUI path to BitForm, with _guiKeyList
 * holding the same paths in an indexable order. The lookup methods turn a path into the form, its
 * GameObject or its single BitWindow, and return null or false when the path is null, unknown or
 * mapped to a null form. DeleteGUIObject is the main close path: it resets state tied to specific
 * windows, lets an SGWindowAction cancel the close, and then destroys the form now or after a
 * delay. The remaining helpers find controls inside a window and change their text, background,
 * enabled or visible state, and OnClicked_Enter handles the Enter key in text fields.
 */
using Zenmelix.Unity.Gui;
using UnityEngine;

namespace MelbeTra {

public partial class GUIManager {
	/// <summary>
	/// Hooks this manager's handlers to a control. BitButton and BitAniButton get only click,
	/// mouse-out and mouse-over handlers. Any other control gets the full set of raw mouse events
	/// instead, because click handling for buttons goes through ButtonClick.
	/// </summary>
	public void AddEventHanderOnControl(BitControl c) {
		if (c != null && c is BitButton) {
			BitButton button = (BitButton)c;
			button.ButtonClick += new ClickEventHandler(ButtonClicked);
			button.MouseOut += new MouseEventHandler(ControlMouseOut);
			button.MouseOver += new MouseEventHandler(ControlMouseOver);
		} else if (c != null && c is BitAniButton) {
			BitAniButton aniButton = (BitAniButton)c;
			aniButton.ButtonClick += new ClickEventHandler(ButtonClicked);
			aniButton.MouseOut += new MouseEventHandler(ControlMouseOut);
			aniButton.MouseOver += new MouseEventHandler(ControlMouseOver);
		} else {
			// This branch is also reached when c is null, since both type checks above fail on
			// null.
			c.MouseClick += new MouseEventHandler(ControlMouseClick);
			c.MouseClicked += new MouseEventHandler(ControlMouseClicked);
			c.MouseDoubleClicked += new MouseEventHandler(ControlMouseDoubleClicked);
			c.MouseOut += new MouseEventHandler(ControlMouseOut);
			c.MouseOver += new MouseEventHandler(ControlMouseOver);
			c.MouseReleased += new MouseEventHandler(ControlMouseReleased);
		}
	}

	/// <summary>
	/// Returns the form's GameObject only when the inventory holds a non-null form for the path. A
	/// null path is rejected before TryGetValue because Dictionary lookups throw on a null key.
	/// </summary>
	public GameObject FindGUIObject(string guiPath) {
		BitForm form;
		if (guiPath != null && _GUIInventory.TryGetValue(guiPath, out form) && form != null) {
			return form.gameObject;
		}
		return null;
	}

	public BitForm FindGUIForm(string guiPath) {
		BitForm form;
		if (guiPath != null && _GUIInventory.TryGetValue(guiPath, out form) && form != null) {
			return form;
		}
		return null;
	}

	/// <summary>
	/// Same lookup as FindGUIForm, then resolves the window through GetWindow(GameObject), so it
	/// returns the form's SingleWindow.
	/// </summary>
	public BitWindow FindGUIWindow(string guiPath) {
		BitForm form;
		if (guiPath != null && _GUIInventory.TryGetValue(guiPath, out form) && form != null) {
			return GetWindow(form.gameObject);
		}
		return null;
	}

	/// <summary>
	/// Returns true whenever the form exists, even if GetWindow yields a null window, so callers
	/// should still check window.
	/// </summary>
	public bool FindGUIWindow(string guiPath, out BitWindow window) {
		BitForm form;
		if (guiPath != null && _GUIInventory.TryGetValue(guiPath, out form) && form != null) {
			window = GetWindow(form.gameObject);
			return true;
		}
		window = null;
		return false;
	}

	/// <summary>
	/// Like the overload above, but also hands back the form's GameObject. Both out values are set
	/// to null on failure.
	/// </summary>
	public bool FindGUIWindow(string guiPath, out BitWindow window, out GameObject guiObject) {
		BitForm form;
		if (guiPath != null && _GUIInventory.TryGetValue(guiPath, out form) && form != null) {
			guiObject = form.gameObject;
			window = GetWindow(guiObject);
			return true;
		}
		guiObject = null;
		window = null;
		return false;
	}

	/// <summary>
	/// A window counts as opened only while its path maps to a non-null form in the inventory.
	/// </summary>
	public bool IsOpened(string guiPath) {
		return FindGUIObject(guiPath) != null;
	}

	/// <summary>
	/// Disables every tracked window's input through SingleWindow.Enabled. Forms stay alive and in
	/// the inventory.
	/// </summary>
	public void DisableAllUI() {
		for (int i = _guiKeyList.Count - 1; i >= 0; i--) {
			BitForm form;
			if (_GUIInventory.TryGetValue(_guiKeyList[i], out form) && form != null && form.SingleWindow != null) {
				form.SingleWindow.Enabled = false;
			}
		}
	}

	/// <summary>
	/// Tears down the whole GUI: destroys each form's GameObject, empties both collections, drops
	/// the cached chat form and window references, and destroys the GUI root.
	/// </summary>
	public void AllClearGUIInventory() {
		// Objects are destroyed before the collections are cleared, because clearing first would
		// lose the references needed to reach them.
		for (int i = _guiKeyList.Count - 1; i >= 0; i--) {
			BitForm form;
			if (_GUIInventory.TryGetValue(_guiKeyList[i], out form) && form != null) {
				Object.Destroy(form.gameObject);
			}
		}
		_guiKeyList.Clear();
		_GUIInventory.Clear();
		_form_ChatOutput = null;
		_form_ChatInput = null;
		_window_ChatInput = null;
		_window_ChatOutput = null;
		Object.Destroy(_guiRoot);
		_guiRoot = null;
		// Marks the message dialog as closed, because its window was destroyed along with the
		// rest.
		MsgSystem.Instance.IsMSGDialogOpend = false;
	}

	public void DroawGUIInventory() {
	}

	/// <summary>
	/// Does not delete anything now. It queues a CMDID_DELETEGUI command carrying the GUI name in
	/// strPar1, and the player's command queue runs it after itime.
	/// </summary>
	public void DeleteGUIObjectWithDelay(string GUIName, float itime) {
		CMDPARAM param = new CMDPARAM();
		param.CMDID = CMDQUEUE.CMDID_TYPE.CMDID_DELETEGUI;
		param.strPar1 = GUIName;
		CSPlayer.Instance.m_CMDQueue.AddCommand(itime, param);
	}

	/// <summary>
	/// Returns the key selected in the troop window's general table, or GlobalVar.NonSelectedValue
	/// when the troop window is not open.
	/// </summary>
	public long GetSelectedCommanderInCommanderListT() {
		string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
		BitWindow window = FindGUIWindow(guiPath);
		if (window != null) {
			return window.GetSelectedKeyValueInTable("5554_TXT_General");
		}
		return GlobalVar.NonSelectedValue;
	}

	/// <summary>
	/// Resolves the 20 GUI paths that DeleteGUIObject(BitWindow, float) compares GameObject names
	/// against. Each index here must match the branch that tests it there. Index 9 has no cleanup
	/// branch and is used only to skip de-highlighting.
	/// </summary>
	private void InitArrDeleteGuiObjectProcess() {
		UIPathInfo pathInfo = UIPathInfo.Instance;
		_arrDeleteGuiObjectProcess[0] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
		_arrDeleteGuiObjectProcess[1] = pathInfo.GetGUIPath("GUI/TradeUI/5577_WIN_TradeRegistration");
		_arrDeleteGuiObjectProcess[2] = pathInfo.GetGUIPath("GUI/TradeUI/5576_WIN_Trade");
		_arrDeleteGuiObjectProcess[3] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
		_arrDeleteGuiObjectProcess[4] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5589_WIN_ResetMos");
		_arrDeleteGuiObjectProcess[5] = pathInfo.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd");
		_arrDeleteGuiObjectProcess[6] = pathInfo.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
		_arrDeleteGuiObjectProcess[7] = pathInfo.GetGUIPath("GUI/UIGuildAgit/5510_WIN_GuildDungeon");
		_arrDeleteGuiObjectProcess[8] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps");
		_arrDeleteGuiObjectProcess[9] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/TutorialUI/5468_WIN_MousClick");
		_arrDeleteGuiObjectProcess[10] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5593_WIN_Recommend");
		_arrDeleteGuiObjectProcess[11] = pathInfo.GetGUIPath("GUI/UIGuildAgit/5700_WIN_GuildRouletteMain");
		_arrDeleteGuiObjectProcess[12] = pathInfo.GetGUIPath("GUI/StoreUI/5375_WIN_CashStore");
		_arrDeleteGuiObjectProcess[13] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5604_WIN_ItemPacakage");
		_arrDeleteGuiObjectProcess[14] = pathInfo.GetGUIPath("GUI/HUDGWar/5169_WIN_RegenTime");
		_arrDeleteGuiObjectProcess[15] = pathInfo.GetGUIPath("GUI/UIArea/5606_WIN_UserInfo");
		_arrDeleteGuiObjectProcess[16] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5607_WIN_StoreFeatured");
		_arrDeleteGuiObjectProcess[17] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5608_WIN_StoreEvent");
		_arrDeleteGuiObjectProcess[18] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5559_WIN_DispositionBuff");
		_arrDeleteGuiObjectProcess[19] = pathInfo.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5573_WIN_Formation");
	}

	/// <summary>
	/// Closes a window in these steps: per-window cleanup chosen by the root object's name,
	/// de-highlighting, the optional SGWindowAction veto, tooltip and audio handling, a mobile
	/// full-view special case, OnClose, saving the position of draggable windows, and finally
	/// removal. It returns false when there is no window or form, or when the action vetoes the
	/// close.
	/// </summary>
	public bool DeleteGUIObject(BitWindow window, float delay = 0f) {
		if (window == null) {
			return false;
		}
		// The window sits under the form's root object, so that parent's name is the GUI path used
		// in the comparisons below.
		GameObject guiObject = window.transform.parent.gameObject;
		if (guiObject == null) {
			return false;
		}
		string objectName = guiObject.name;
		// Closing the troop window stops auto mixing, resets the mix state and grade to 1, and
		// also closes the reset, disposition buff and formation windows that depend on it.
		if (objectName == _arrDeleteGuiObjectProcess[0]) {
			GuiUtil.ForceStopAutoMixing();
			GuiUtil.ResetMixCmdID();
			GuiUtil.LastAutoMixingGrade = 1L;
			IsDispositionTutorialUI = false;
			Delete_5589_WIN_ResetMos();
			Delete_5559_WIN_DispositionBuff();
			Delete_5573_WIN_Formation();
		} else if (objectName == _arrDeleteGuiObjectProcess[1]) {
			_isTradeRegistrationUI = false;
		} else if (objectName == _arrDeleteGuiObjectProcess[2]) {
			LanvoTra.PlayerData.TradeManager.Instance.IsTradeSendRequest = false;
		} else if (objectName == _arrDeleteGuiObjectProcess[3]) {
			IsEnableRightHUD = false;
		} else if (objectName == _arrDeleteGuiObjectProcess[4]) {
			IsEnableRightHUD = false;
		} else if (objectName == _arrDeleteGuiObjectProcess[5]) {
			Init_5361_GRP_TranscendInfoValue();
			Init_5361_WIN_StrengthenCmdValue();
			Init_5361_GRP_ReviveInfoValue();
			Init_5361_GRP_AwakeInfoValue();
			Init_5361_GRP_EvolutionInfoValue();
		} else if (objectName == _arrDeleteGuiObjectProcess[6]) {
			GuiUtil.IsRequestStrengthen = false;
			GuiUtil.IsAutoStrengthen = false;
			Delete_5930_WIN_TranscendGear();
		} else if (objectName == _arrDeleteGuiObjectProcess[7]) {
			CSRankManager.Instance.ResetGDungeonList();
		} else if (objectName == _arrDeleteGuiObjectProcess[8]) {
			Delete_5323_WIN_BattleHint();
		} else if (objectName == _arrDeleteGuiObjectProcess[10]) {
			Delete_5594_WIN_RecommendName();
		} else if (objectName == _arrDeleteGuiObjectProcess[11]) {
			Delete_5701_WIN_GuildRoulettePlane01();
			Delete_5702_WIN_GuildRoulettePlane02();
			Delete_5703_WIN_GuildRouletteArrow01();
			Delete_5704_WIN_GuildRouletteArrow02();
			if (!GlobalConfig.Instance.IsMobile()) {
				CSUtils.Instance.IsDisalbeDisPlay = false;
				SetActive_5101_WIN_ChatingOutput(true);
			}
		} else if (objectName == _arrDeleteGuiObjectProcess[12]) {
			DeleteGUIObject(_arrDeleteGuiObjectProcess[13], 0f);
		} else if (objectName == _arrDeleteGuiObjectProcess[13]) {
			DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5605_WIN_ItemPacakageLink"), 0f);
		} else if (objectName == _arrDeleteGuiObjectProcess[14]) {
			CSUtils.Instance.IsDisalbeDisPlay = false;
		} else if (objectName == _arrDeleteGuiObjectProcess[15]) {
			long accountID = window.VarkeyValue;
			if (accountID != CSPlayer.Instance.GetAID()) {
				LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo(accountID);
				if (playerInfo != null) {
					playerInfo.GetMyNation().Reset_ItemAndCmd();
				}
			}
		} else if (objectName == _arrDeleteGuiObjectProcess[16]) {
			CSUtils.Instance.IsDisalbeDisPlay = false;
			SetEnable_5375_WIN_CashStore(true);
		} else if (objectName == _arrDeleteGuiObjectProcess[17]) {
			CSUtils.Instance.IsDisalbeDisPlay = false;
		} else if (objectName == _arrDeleteGuiObjectProcess[18]) {
			IsEnableRightHUD = false;
		} else if (objectName == _arrDeleteGuiObjectProcess[19]) {
			IsEnableRightHUD = false;
			if (!GlobalConfig.Instance.IsMobile()) {
				BitWindow troopsWindow = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"));
				if (troopsWindow != null) {
					BitTextureTable formationTable = troopsWindow.GetControlByType<BitTextureTable>("5554_TXT_CurFormation");
					if (formationTable != null) {
						long formationID = GetSelectedFormationID(window);
						if (formationID != formationTable.GetSelectedKeyValueInTable(formationTable)) {
							formationTable.SelectChild(0, 0);
						}
					}
				}
			}
		}
		// The form is read from the root object, not from the window, because the BitForm
		// component sits on the window's parent.
		BitForm form = guiObject.GetComponent(typeof(BitForm)) as BitForm;
		if (window == null || form == null) {
			return false;
		}
		if (objectName != _arrDeleteGuiObjectProcess[9]) {
			DeHighLightControls(window);
		}
		// If the window has an SGWindowAction and its DeleteAction returns true, the close is
		// handed over to that action and nothing below runs, so the form stays in the inventory.
		SGWindowAction windowAction = window.GetComponent<SGWindowAction>();
		if (windowAction != null && windowAction.DeleteAction()) {
			return false;
		}
		window.DeleteChildTooltip();
		window.PlayAudioOnDestroy();
		// On mobile, full-view windows other than trade registration need extra handling. Mail and
		// chat input windows re-enable the display only when a player data value is zero or less.
		// Other full-view windows are hidden and the HUD menu is shown again.
		if (GlobalConfig.Instance.IsMobile() && window.IsFullViewOnSmartPhone && window.name != "5577_WIN_TradeRegistration") {
			if (window.name == "5557_WIN_MailBox" || window.name == "5556_WIN_MailSend" || window.name == "5100_WIN_ChatingInput") {
				long playerData = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21173L);
				if (playerData <= 0L) {
					CSUtils.Instance.IsDisalbeDisPlay = false;
				}
			} else {
				guiObject.SetActive(false);
				ActiveHUDMenu(true);
			}
		}
		form.OnClose();
		// Only draggable windows have their location saved under the path, so they can reopen
		// where they were left.
		if (window.Draggable) {
			UpdateLastPoint(objectName, window.Location);
		}
		// Marks the form as leaving the manager before it is destroyed, either through the delayed
		// DeleteGameObject or at once through RemoveGUI by form name.
		form.IsOutGUIManager = true;
		if (delay > 0f) {
			form.DeleteGameObject(delay);
		} else {
			RemoveGUI(form.name);
		}
		return true;
	}

	/// <summary>
	/// Runs only after DB data has downloaded and while the special state is NONE, TOWN or AGIT.
	/// Every update type sets the commander-list refresh flag, and ADD also refreshes the pub slot
	/// display.
	/// </summary>
	public void UpdateCommanderUI(long nationID, long commanderID, CSPlayer.ListDataUpdateType updatetype) {
		if (!CSPlayer.Instance.IsDBDataDownLoaded) {
			return;
		}
		if (GetCurSpecialState() == LanvoTra.SPECIALSTATE.NONE || CSPlayer.Instance.GetCurSpecialState() == LanvoTra.SPECIALSTATE.TOWN || GetCurSpecialState() == LanvoTra.SPECIALSTATE.AGIT) {
			if (updatetype == CSPlayer.ListDataUpdateType.ADD) {
				Update_TXT_PubSlot();
				GuiUtil.IsNeedUpdateCommanderList = true;
			} else if (updatetype == CSPlayer.ListDataUpdateType.DELETE) {
				GuiUtil.IsNeedUpdateCommanderList = true;
			} else if (updatetype == CSPlayer.ListDataUpdateType.CONTENTS) {
				GuiUtil.IsNeedUpdateCommanderList = true;
			}
		}
	}

	/// <summary>
	/// Pushes an item change into the gear slot, strengthen gem and purchase layer views. The
	/// all-kind list is refreshed only for new items, and the prefab UI "g46_9" gets an update
	/// message only while it is active.
	/// </summary>
	public void UpdateItemUI(long itemID, long itemIndex, bool isNew) {
		if (!CSPlayer.Instance.IsDBDataDownLoaded) {
			return;
		}
		Update_SlotIn5202_TXT_Gear(itemID, itemIndex);
		Update_5362_WIN_StrengthenGem(itemID, itemIndex, false);
		Update_5367_GRP_PurchaseLayer(itemID);
		if (isNew) {
			Update5366_TXT_AllKind();
		}
		if (TSingleton<UIPrefabManager>.Instance.IsUIActivate("g46_9")) {
			TSingleton<UIPrefabManager>.Instance.SendMsg("uimainroot", "g46_9", UIMessage.UI_UPDATE_IN_CHILDRENS, 0L, 0L, "g46_9");
		}
	}

	/// <summary>
	/// Closes every tracked window except the persistent chat and attack/defense state windows.
	/// </summary>
	public void DeleteAllGUIObject() {
		// The loop runs backward, so indices that are still to be visited stay valid if a deletion
		// removes the current key from _guiKeyList.
		for (int i = _guiKeyList.Count - 1; i >= 0; i--) {
			string guiKey = _guiKeyList[i];
			if (IsPersistentGUI(guiKey)) {
				continue;
			}
			DeleteGUIObject(guiKey, 0f);
		}
	}

	/// <summary>
	/// Same as DeleteAllGUIObject, but also keeps the window whose key equals guiPath.
	/// </summary>
	public void DeleteExceptAllGUIObject(string guiPath) {
		for (int i = _guiKeyList.Count - 1; i >= 0; i--) {
			string guiKey = _guiKeyList[i];
			if (IsPersistentGUI(guiKey) || guiKey == guiPath) {
				continue;
			}
			DeleteGUIObject(guiKey, 0f);
		}
	}

	/// <summary>
	/// Paths are resolved on each call and compared against the five windows that survive the bulk
	/// delete methods.
	/// </summary>
	private bool IsPersistentGUI(string guiKey) {
		UIPathInfo pathInfo = UIPathInfo.Instance;
		return guiKey == pathInfo.GetGUIPath("GUI/CompulsoryGUI/ChattingUI/5101_WIN_ChatingOutput")
			|| guiKey == pathInfo.GetGUIPath("GUI/CompulsoryGUI/ChattingUI/5100_WIN_ChatingInput")
			|| guiKey == pathInfo.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5141_WIN_AttackState")
			|| guiKey == pathInfo.GetGUIPath("GUI/CompulsoryGUI/ChattingUI/5103_WIN_ChatingOutputOneLine")
			|| guiKey == pathInfo.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5144_WIN_DefenseState");
	}

	public void DeleteQuestDialogPvpUI() {
		DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5321_WIN_PVP_Result"), 0f);
		DeleteGUIObject(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5322_WIN_PVE_Result"), 0f);
	}

	/// <summary>
	/// Resolves the path to its window and delegates. It returns false for a null path or a window
	/// that is not found.
	/// </summary>
	public bool DeleteGUIObject(string guiPath, float itime = 0f) {
		if (guiPath == null) {
			return false;
		}
		BitWindow window = FindGUIWindow(guiPath);
		if (window == null) {
			return false;
		}
		return DeleteGUIObject(window, itime);
	}

	/// <summary>
	/// Checks for a BitForm first and returns its single window. If there is none, it treats the
	/// object as a control and returns the control's parent window.
	/// </summary>
	public BitWindow GetWindow(GameObject go) {
		if (go != null) {
			BitForm form = go.GetComponent(typeof(BitForm)) as BitForm;
			if (form != null) {
				return form.SingleWindow;
			}
			BitControl control = go.GetComponent(typeof(BitControl)) as BitControl;
			if (control != null) {
				return control.ParentWindow;
			}
		}
		return null;
	}

	/// <summary>
	/// The root GameObject is the parent of the control's window, the same object that holds the
	/// BitForm.
	/// </summary>
	public GameObject GetRootGameObject(BitControl source) {
		BitWindow window = GetWindow(source);
		if (window == null) {
			return null;
		}
		return window.transform.parent.gameObject;
	}

	public GameObject GetGUIGameObject(BitWindow window) {
		if (window == null) {
			return null;
		}
		return window.transform.parent.gameObject;
	}

	/// <summary>
	/// Walks from the control to its parent window, then to that window's parent, and reads the
	/// BitForm there.
	/// </summary>
	public BitForm GetRootBitForm(BitControl source) {
		if (source == null) {
			return null;
		}
		GameObject rootObject = source.ParentWindow.transform.parent.gameObject;
		return rootObject.GetComponent(typeof(BitForm)) as BitForm;
	}

	public BitWindow GetWindow(BitControl source) {
		if (source == null) {
			return null;
		}
		return source.ParentWindow;
	}

	public BitWindow GetWindow(BitObject source) {
		return GetWindow(source != null ? source.gameObject : null);
	}

	public BitWindow GetWindow(string guiPath) {
		GameObject guiObject = FindGUIObject(guiPath);
		if (guiObject != null) {
			return GetWindow(guiObject);
		}
		return null;
	}

	public T GetControlByType<T>(GameObject go, string name) where T : BitControl {
		BitWindow window = GetWindow(go);
		if (window != null) {
			return window.GetControlByType<T>(name);
		}
		return null;
	}

	public T GetControlByType<T>(GameObject go) where T : BitControl {
		BitWindow window = GetWindow(go);
		if (window != null) {
			return window.GetControlByType<T>();
		}
		return null;
	}

	/// <summary>
	/// This and the three helpers below forward to the form's single window. A null form does
	/// nothing, and IsEnableControl returns false for it.
	/// </summary>
	public void SetEnableControl<T>(BitForm form, string name, bool flag) where T : BitControl {
		if (form != null) {
			form.SingleWindow.SetEnableControl<T>(name, flag);
		}
	}

	public void SetVisibleControl<T>(BitForm form, string ctrlName, bool flag) where T : BitControl {
		if (form != null) {
			form.SingleWindow.SetVisibleControl<T>(ctrlName, flag);
		}
	}

	public void SetHidableControl<T>(BitForm form, string ctrlName, bool flag) where T : BitControl {
		if (form != null) {
			form.SingleWindow.SetHidableControl<T>(ctrlName, flag);
		}
	}

	public bool IsEnableControl<T>(BitForm form, string name) where T : BitControl {
		if (form != null) {
			return form.SingleWindow.IsEnableControl<T>(name);
		}
		return false;
	}

	public void SetWindowEnable(GameObject go, bool flag) {
		if (go != null) {
			BitWindow window = GetWindow(go);
			if (window != null) {
				window.Enabled = flag;
			}
		}
	}

	/// <summary>
	/// The name is used as an inventory path, so a window that is not open is ignored.
	/// </summary>
	public void SetWindowEnable(string prefabName, bool flag) {
		GameObject guiObject = FindGUIObject(prefabName);
		SetWindowEnable(guiObject, flag);
	}

	public void SetWindowVisible(GameObject go, bool flag) {
		if (go != null) {
			BitWindow window = GetWindow(go);
			if (window != null) {
				window.Visible = flag;
			}
		}
	}

	public void SetLblText(BitWindow window, string lblName, string txt) {
		if (window != null) {
			BitLabel label = window.GetControlByType<BitLabel>(lblName);
			if (label != null) {
				label.Text = txt;
			}
		}
	}

	public void SetBtnText(BitWindow window, string btnName, string txt) {
		if (window != null) {
			BitButton button = window.GetControlByType<BitButton>(btnName);
			if (button != null) {
				button.Text = txt;
			}
		}
	}

	/// <summary>
	/// Sets the label text and colors it with the color that CSItemBasicInfo gives for the item.
	/// </summary>
	public void SetItemLblText(BitWindow window, string lblName, string txt, long ItemID) {
		if (window != null) {
			BitLabel label = window.GetControlByType<BitLabel>(lblName);
			if (label != null) {
				label.Text = txt;
				label.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemColor(ItemID);
			}
		}
	}

	public void SetBtnBGChange(BitWindow window, string btnName, Texture2D bg) {
		if (window != null) {
			BitButton button = window.GetControlByType<BitButton>(btnName);
			if (button != null) {
				button.Style.normal.background = bg;
			}
		}
	}

	/// <summary>
	/// Copies the hover background into the normal state, so the label shows its hover look while
	/// idle.
	/// </summary>
	public void SetLblBGChange(BitWindow window, string lblName) {
		if (window != null) {
			BitLabel label = window.GetControlByType<BitLabel>(lblName);
			if (label != null) {
				label.Style.normal.background = label.Style.hover.background;
			}
		}
	}

	public void SetBOXBGChange(BitWindow window, string picName, Texture2D bg) {
		if (window != null) {
			BitBox box = window.GetControlByType<BitBox>(picName);
			if (box != null) {
				box.SetImage(bg);
			}
		}
	}

	/// <summary>
	/// Sets the same texture for the normal, hover and active states, so the button looks the same
	/// however the mouse interacts with it.
	/// </summary>
	public void SetBtnAllBGChange(string prefabName, string btnName, Texture2D bg) {
		BitWindow window = FindGUIWindow(prefabName);
		if (window != null) {
			BitButton button = window.GetControlByType<BitButton>(btnName);
			if (button != null) {
				button.Style.normal.background = bg;
				button.Style.hover.background = bg;
				button.Style.active.background = bg;
			}
		}
	}

	/// <summary>
	/// The window is focused before the text field, so the field receives focus inside the active
	/// window.
	/// </summary>
	public void SetWindowInTextfieldFocus(string GUIName, string TfieldName) {
		BitWindow window = FindGUIWindow(GUIName);
		if (window != null) {
			window.SetFocus();
			BitTextField textField = window.GetControlByType<BitTextField>(TfieldName);
			if (textField != null) {
				textField.SetFocus();
			}
		}
	}

	/// <summary>
	/// Handles Enter in a text field by the field's name. Empty text only closes the chat input on
	/// non-mobile and does nothing else.
	/// </summary>
	public void OnClicked_Enter(BitControl field, string contentsText) {
		string fieldName = field.name;
		if (contentsText.Length <= 0) {
			if (!GlobalConfig.Instance.IsMobile() && fieldName == "5100_TXF_ChatIn") {
				SetActive_5100_WIN_ChatingInput(false);
			}
			return;
		}
		if (fieldName == "5100_TXF_ChatIn") {
			// Curly braces in chat text are replaced with spaces before the message is sent. On
			// mobile this handler sends nothing.
			contentsText = contentsText.Replace("{", " ");
			contentsText = contentsText.Replace("}", " ");
			if (!GlobalConfig.Instance.IsMobile()) {
				CSChatManager.Instance.RequestChat(contentsText);
				SetActive_5100_WIN_ChatingInput(false);
			}
		} else if (fieldName == "5152_TXF_IDIn" || fieldName == "5152_PWF_PWIn") {
			if (CSUtils.IsDebug()) {
				Debug.Log("로그인 요청 EnterKey ~~~ ");
			}
			RequestLoginUI(field.ParentWindow);
		} else if (fieldName == "5151_TXF_NameInput") {
			BitButton confirmButton = field.ParentWindow.GetControlByType<BitButton>("5151_BTN_Confirm");
			if (confirmButton != null) {
				Process_ButtonClickHandler(confirmButton);
			}
		} else if (fieldName == "5153_TXF_NameInput") {
			BitButton confirmButton = field.ParentWindow.GetControlByType<BitButton>("5153_BTN_Confirm");
			if (confirmButton != null) {
				Process_ButtonClickHandler(confirmButton);
			}
		} else if (fieldName == "5597_TXF_Search") {
			Update_5597_TXT_GainItemList(field.ParentWindow);
		} else if (fieldName == "5516_TXF_Search") {
			BitTextureTable targetTable = field.ParentWindow.GetControlByType<BitTextureTable>("5516_TXT_TargetCmdList");
			if (targetTable != null) {
				Update_5516_TXT_TargetCmdList(targetTable);
				int row, column;
				targetTable.SelectFirstNotEmptyChild(out row, out column);
			}
		} else if (fieldName == "5802_TXF_Search") {
			BitTextureTable targetTable = field.ParentWindow.GetControlByType<BitTextureTable>("5802_TXT_TargetCmdList");
			if (targetTable != null) {
				Update_5802_TXT_TargetCmdList(targetTable);
				int row, column;
				targetTable.SelectFirstNotEmptyChild(out row, out column);
			}
		}
	}
}
}
