/*
 * Keeps one shared manager that loads, registers, routes input to and removes GUI windows. Each
 * window's BitForm is stored in _GUIInventory under its path, and _guiKeyList records the same
 * paths in the order they were added. The input and resize loops walk that list from the end, so
 * the most recently added window is asked first. Init runs once: it builds the handler tables, the
 * toggled-window list and the HUD lists. Any later open goes through AddGUIObject or
 * AddGUIObjectWithFullPath and then InitGUIObject, which registers the window, restores a saved
 * position and fills its contents.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using Zenmelix.Unity.Gui;
using DLClientLib;

namespace MelbeTra
{
	public partial class GUIManager
	{
		#region LoginGUI
		/// <summary>
		/// Reuses the login-select window if it is already open, enabling its two buttons again;
		/// otherwise it builds a new one with no key. The server type then decides the label of the
		/// select button and whether the smart button is shown.
		/// </summary>
		public void Open_5157_WIN_LoginSelect()
		{
			string GUIName = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5157_WIN_LoginSelect");
			BitWindow bitWindow = FindGUIWindow(GUIName);
			
			if (bitWindow == null)
			{
				// Returns null if the prefab cannot be loaded or cloned; that case is caught by
				// the null check below.
				bitWindow = AddGUIObjectWithFullPath(GUIName, 0, 0);
			}
			else
			{
				// Only an existing window has its buttons turned back on; a newly built one keeps
				// the states from its prefab.
				bitWindow.SetEnableControl<BitButton>("5157_BTN_SelectDaum", true);
				bitWindow.SetEnableControl<BitButton>("5157_BTN_Register", true);
			}
			
			if (bitWindow == null)
			{
				// A missing window is only written to the debug string, and the switch below is
				// skipped.
				GlobalConfig.Instance.AddDebugString("null :" + GUIName + "\n");
			}

			if (bitWindow != null)
			{
				// The two test server types relabel the select button and show the smart button,
				// and SMART only relabels it. SMART_3YA_S, DAUM and DAUM_MOBILE hide the smart
				// button, and any other type leaves the window as it is.
				switch (GlobalConfig.Instance.GetServerType())
				{				
				case ServerType.DAUM_MOBILE_Test:
					BitButton button = bitWindow.GetControlByType<BitButton>("5157_BTN_SelectDaum");
					if (button != null)
						button.SetText("Mobile Test");
					
					bitWindow.SetVisibleControl<BitButton>("5157_BTN_SelectSmart", true);
					break;
				case ServerType.DAUM_TEST:
					BitButton button2 = bitWindow.GetControlByType<BitButton>("5157_BTN_SelectDaum");
					if (button2 != null)
						button2.SetText("Test Server");
					
					bitWindow.SetVisibleControl<BitButton>("5157_BTN_SelectSmart", true);
					break;
				case ServerType.SMART:
					BitButton button3 = bitWindow.GetControlByType<BitButton>("5157_BTN_SelectDaum");
					if (button3 != null)
						button3.SetText("No Working");
					break;
				case ServerType.SMART_3YA_S:
					bitWindow.SetVisibleControl<BitButton>("5157_BTN_SelectSmart", false);
					break;
				case ServerType.DAUM:
					GlobalConfig.Instance.AddDebugString("Daum Open_5157_WIN_LoginSelect\n");
					bitWindow.SetVisibleControl<BitButton>("5157_BTN_SelectSmart", false);
					break;
				case ServerType.DAUM_MOBILE:
					bitWindow.SetVisibleControl<BitButton>("5157_BTN_SelectSmart", false);
					break;
				default:
					break;
				}
			}
		}
		
		/// <summary>
		/// Deletes under the same platform-converted path used to open the window, so the key
		/// matches its registration.
		/// </summary>
		public void Delete_5157_WIN_LoginSelect()
		{
			string GUIName = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5157_WIN_LoginSelect");
			DeleteGUIObject(GUIName);
		}

		/// <summary>
		/// Does not look for an open window first. InitGUIObject removes and destroys any window
		/// registered under the same path, so a second call replaces the first.
		/// </summary>
		public void Open_5152_WIN_Login()
		{
			string GUIName = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/5152_WIN_Login");
			BitWindow bitWindow = Instance.AddGUIObjectWithFullPath(GUIName, 0, 0);

			// The saved ID and password are filled in only under the smart-UI test flag or in the
			// editor.
			if (bitWindow != null &&
			    (GlobalConfig.Instance.IsTestSmartUI || GlobalConfig.IsEditor()))
			{
				string ID = PlayerPrefsInfo.Instance.GetIdentification();
				string PW = PlayerPrefsInfo.Instance.GetPassword();

				// Both values must be non-null, and both fields must be found, or neither is
				// filled; an empty string is still copied in.
				if (ID != null && PW != null)
				{
					BitTextField MthTextFieldID = bitWindow.GetControlByType<BitTextField>("5152_TXF_IDIn");
					BitPasswordField MthTextFieldPW = bitWindow.GetControlByType<BitPasswordField>("5152_PWF_PWIn");

					if (MthTextFieldID != null && MthTextFieldPW != null)
					{
						MthTextFieldID.Text = ID;
						MthTextFieldPW.Text = PW;
					}
				}
			}
		}

		/// <summary>
		/// Uses the same converted path as OpenNoticeWindow, so it removes the window that method
		/// registered.
		/// </summary>
		public void DeleteNoticeWindow()
		{
			string GUIName = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/166_WIN_Notice");
			DeleteGUIObject(GUIName);
		}
		
		/// <summary>
		/// The message is written only when the window is created. If the notice is already open,
		/// the call leaves the open notice's header text unchanged.
		/// </summary>
		public void OpenNoticeWindow(string msg)
		{
			string GUIName = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/166_WIN_Notice");
			BitWindow bitWindow = FindGUIWindow(GUIName);
			if (bitWindow == null)
			{
				bitWindow = AddGUIObjectWithFullPath(GUIName, 0, 0);
				BitLabel label = bitWindow.GetControlByType<BitLabel>("166_LBL_Header");
				if (label != null)
				{
					label.SetText(msg);
				}
			}
		}
		
		/// <summary>
		/// Same as the one-argument overload, but it also sets the header label's normal-state
		/// background to the texture; the texture is applied only if the label is found.
		/// </summary>
		public void OpenNoticeWindow(string msg, Texture2D texture)
		{
			string GUIName = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/166_WIN_Notice");
			BitWindow bitWindow = FindGUIWindow(GUIName);
			if (bitWindow == null)
			{
				bitWindow = AddGUIObjectWithFullPath(GUIName, 0, 0);
				BitLabel label = bitWindow.GetControlByType<BitLabel>("166_LBL_Header");
				if (label != null)
				{
					label.SetText(msg);
					label.Style.normal.background = texture;
				}
			}
		}
		#endregion

		#region Get Set Method
		/// <summary>
		/// The setter logs each new value in debug builds; the getter has no side effects.
		/// </summary>
		public bool GlobalWindowClickFlag
		{
			get { return _globalWindowClickFlag; }
			set
			{
				_globalWindowClickFlag = value; 
				if(CSUtils.IsDebug())
					Debug.Log("GlobalWindowClickFlag is setted "+value);
			}
		}

		#endregion

		#region Delete
		/// <summary>
		/// Takes the window out of the dictionary and the key list together, so both stay in step.
		/// A name that is not registered is a no-op. Unity destroys the GameObject at the end of
		/// the frame, but the entries are gone at once.
		/// </summary>
		public void RemoveGUI(string name)
		{
			if (_GUIInventory.ContainsKey(name))
			{
				GameObject.Destroy(_GUIInventory[name].gameObject);
				_GUIInventory.Remove(name);
				_guiKeyList.Remove(name);
			}
		}

		public GUIUtils GuiUtil
		{
			get { return _guiUtil; }
		}
		#endregion
		#region LifeCycle

		/// <summary>
		/// Created on first access, so every caller shares one manager instance.
		/// </summary>
		public static GUIManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new GUIManager();
				}
				return instance;
			}
		}
		
		/// <summary>
		/// IsInit is set only after every step has run. A repeat call returns at once; if a step
		/// throws, the next call runs the whole sequence again.
		/// </summary>
		public void Init()
		{
			if (IsInit)
				return;
			
			InitButtonHandler();
			InitButtonHandlerSpecial();
			InitGetKeyValueHandler();
			InitUserCommandUI();
			
			InitToggledUI();
			InitAttachedMouseUIH();
			InitTempJewelItem();
			Init_RecommendCompenstionList();
			InitDialogUIPos();
			InitArrDeleteGuiObjectProcess();
			InitArrClosePvpQuestUIPaths();
			InitHightLightCtrlTypeList();
			
			Init_HUDPath();
			
			InitToolTipBoxSpecial ();			// 툴팁 박스 스페셜 :;보석 박스 리스트 들어감
			
			_guiUtil.InitGUIUtils();


			//Mobile 버전은 실제 모바일 플랫폼을 강제로 에디터 상에서 테스트 할 수 있게 지원한다.
			if (GlobalConfig.Instance.IsMobile())
			{
				// The smart HUD lists are filled only on mobile, which the config can also force
				// in the editor.
				SetSmartMainMenuHUDList();
				SetSmartCoolMenuHUDList();
			}

			IsInit = true;
		}

		// Registers every Onxxx_<control name> method as the value handler of that control; a name
		// ending in a number is also a grid's column, which grids look up as <grid name>$<column>.
		void InitGetKeyValueHandler()
		{
			// Only instance methods are scanned, both public and non-public, so static methods are
			// never registered.
			foreach (var m in typeof(GUIManager).GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
			{
				// 6 is the length of "Onxxx_": the method Onxxx_5577_PIC_Item registers under the
				// key 5577_PIC_Item.
				string name = m.Name.StartsWith("Onxxx_") ? m.Name.Substring(6) : null;
				// If a key is already present, it keeps its earlier handler; the first
				// registration wins.
				if (name == null || SpecialControlHandler.ContainsKey(name))
					continue;
				// With throwOnBindFailure set to false, a method whose signature does not fit
				// ProcessSpecialControlName gives null and is skipped instead of throwing.
				var handler = Delegate.CreateDelegate(typeof(ProcessSpecialControlName), this, m, false) as ProcessSpecialControlName;
				if (handler == null)
					continue;
				SpecialControlHandler.Add(name, handler);
				// In the replacement, "$$" is a literal dollar sign and "$1" is the trailing
				// digits. For example, 5525_LST_DungeonList0 becomes 5525_LST_DungeonList$0, while
				// a name with no trailing digits comes back unchanged and gets no second key.
				string column = System.Text.RegularExpressions.Regex.Replace(name, "([0-9]+)$", "$$$1");
				if (column != name && !SpecialControlHandler.ContainsKey(column))
					SpecialControlHandler.Add(column, handler);
			}
			// The enemy's battle window (693) shows its values with the handlers of the commander's (692),
			// as its buttons share 692's button handler.
			foreach (string name in new[] { "GAU_CmdForceVal", "LBL_BattleStatCasting", "LBL_BattleStatSkillBook" })
				if (!SpecialControlHandler.ContainsKey("693_" + name))
					SpecialControlHandler.Add("693_" + name, SpecialControlHandler["692_" + name]);
			// The private dungeons' list names its dungeons as the combi rooms' dungeon list does.
			if (!SpecialControlHandler.ContainsKey("5523_LST_DungeonList$0"))
				SpecialControlHandler.Add("5523_LST_DungeonList$0", SpecialControlHandler["5525_LST_DungeonList$0"]);
			// The private dungeon's speech line is the combi room's, whose handler takes the 5523 label's key apart.
			if (!SpecialControlHandler.ContainsKey("5523_LBL_CorpsSpeechConts"))
				SpecialControlHandler.Add("5523_LBL_CorpsSpeechConts", SpecialControlHandler["5525_LBL_CorpsSpeechConts"]);
			// The mine's and the forge's times left (5512_LBL_MiningTime, 5513_LBL_DecomposeTime and
			// 5513_LBL_MakeTime, in each slot's row, refreshed each second by Update_GldAgitTXTInRemainTime)
			// are a hideout slot's time left.
			foreach (string name in new[] { "5512_LBL_MiningTime", "5513_LBL_DecomposeTime", "5513_LBL_MakeTime" })
				if (!SpecialControlHandler.ContainsKey(name))
					SpecialControlHandler.Add(name, SpecialControlHandler["ABldInSlotState_LBL_RemainTime"]);
			// The goods chosen for registration in 5577 (key 22302 an item's EID, 22102 a commander's ID, set when
			// they are chosen) are named as an item EID's or a commander's name label names them.
			if (!SpecialControlHandler.ContainsKey("5577_LBL_OptionDesc"))
			{
				// The alias blocks above and below read their source keys with the indexer, so
				// those keys must already be registered or a KeyNotFoundException ends Init. Both
				// delegates are captured once here, so a later change to their entries does not
				// reach the lambda.
				ProcessSpecialControlName itemName = SpecialControlHandler["ItemEID_LBL_ItemName"], cmdName = SpecialControlHandler["CmdID_LBL_CmdName"];
				// keyVar 22102 goes to the commander-name handler, and every other key, 22302
				// included, goes to the item-name handler. The out resultType and the row are
				// passed straight through.
				SpecialControlHandler.Add("5577_LBL_OptionDesc", (BitControl c, long keyVar, long keyValue, out ScriptNameType resultType, int row) =>
					(keyVar == 22102L ? cmdName : itemName)(c, keyVar, keyValue, out resultType, row));
			}
			// 5577's grids of the lord's items (keyed by their EIDs) and commanders (by their IDs), and the material
			// lists of the hideout's decomposing and making (5596, 5597, keyed by the items' EIDs), show each as an
			// item EID's icon and a commander's portrait.
			foreach (string name in new[] { "5577_PIC_Item", "5596_PIC_MaterialItem", "5597_PIC_MaterialItem" })
				if (!SpecialControlHandler.ContainsKey(name))
					SpecialControlHandler.Add(name, SpecialControlHandler["ItemEID_BOX_ItemIconImg"]);
			// The commander grid in 5577 uses the commander portrait handler, just as its item
			// grid uses the item icon handler.
			if (!SpecialControlHandler.ContainsKey("5577_PIC_Cmd"))
				SpecialControlHandler.Add("5577_PIC_Cmd", SpecialControlHandler["CmdID_BOX_CmdImgMR"]);
		}
		#endregion

		#region LoacationSystem
		/// <summary>
		/// Reading a saved position also removes it, so it applies to one reopening only. A path
		/// with nothing saved gives (0, 0) and false.
		/// </summary>
		bool GetLastPoint(string GUIName, out float x, out float y)
		{
			if(_GUILastPosition.ContainsKey(GUIName))
			{
				Vector2 point = _GUILastPosition[GUIName];
				x = point.x;
				y = point.y;

				_GUILastPosition.Remove(GUIName);
				return true;
			}
			else
			{
				x = 0;
				y = 0;
				return false;
			}
		}

		/// <summary>
		/// Vector2 is a struct, so the changed copy must be written back into the dictionary. For
		/// example, a point (120, 45) overwrites whatever was stored for that path, or is added if
		/// nothing was.
		/// </summary>
		void UpdateLastPoint(string GUIName, Zenmelix.Unity.Gui.Point LPoint)
		{
			if(_GUILastPosition.ContainsKey(GUIName))
			{
				Vector2 point = _GUILastPosition[GUIName];
				point.x = LPoint.X;
				point.y = LPoint.Y;
				_GUILastPosition[GUIName] = point;
			}
			else
			{
				Vector2 newpoint;
				newpoint = new Vector2();
				newpoint.x = LPoint.X;
				newpoint.y = LPoint.Y;

				_GUILastPosition.Add(GUIName, newpoint);
			}
		}

		/// <summary>
		/// Visits windows from newest to oldest and passes the resize on to each window's
		/// SingleWindow. Null entries are skipped.
		/// </summary>
		public void OnResizeResolution()
		{
			for (int num = _guiKeyList.Count - 1; num >= 0; --num)
			{
				string Key = _guiKeyList[num];
				BitForm value;
				if (_GUIInventory.TryGetValue(Key, out value) == true)
				{
					if (value != null)
					{
						value.SingleWindow.OnResizeResolution();
					}
						
				}
			}
		}
		#endregion

		#region Mouse Event

		/// <summary>
		/// Flips y against the current screen height: with a height of 768, a y of 100 becomes 668.
		/// It returns the newest window that is active, enabled and visible and whose absolute
		/// rectangle holds the point. The one-line chat output is passed over, so a point over it
		/// can reach a window beneath.
		/// </summary>
		public GameObject GetRandomGUI(Vector3 position)
		{
			position.y = MainScreenController.CurScreen_Height - position.y;
			for (int num = _guiKeyList.Count - 1; num >= 0; --num)
			{
				string Key = _guiKeyList[num];
				BitForm value;
				if (_GUIInventory.TryGetValue(Key, out value) == true)
				{
					if (value != null && value.gameObject.activeInHierarchy && value.SingleWindow.Enabled && value.SingleWindow.Visible &&
						value.SingleWindow.AbsolutePosition.Contains(position) == true)
					{
						if (value.SingleWindow.name == "5103_WIN_ChatingOutputOneLine")
						{
							continue;
						}

						return value.gameObject;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Only a form whose name equals guiName is offered the release. The first one, newest
		/// first, that reports it handled the release is returned, or null if none does.
		/// </summary>
		public GameObject MouseReleased(ClickType clicktype, Vector3 pos, Event mouseevent, string guiName)
		{
			for (int num = _guiKeyList.Count - 1; num >= 0; --num)
			{
				string Key = _guiKeyList[num];
				BitForm value;
				if (_GUIInventory.TryGetValue(Key, out value) == true)
				{
					if (value != null && value.gameObject.activeInHierarchy && value.name == guiName && value.MouseReleased(clicktype, pos, mouseevent))
					{
						return value.gameObject;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Offers the release to every active form, newest first, until one handles it. Here only
		/// activeInHierarchy is checked, not Enabled or Visible.
		/// </summary>
		public GameObject MouseReleased(ClickType clicktype, Vector3 pos, Event mouseevent)
		{
			for (int num = _guiKeyList.Count - 1; num >= 0; --num)
			{
				string Key = _guiKeyList[num];
				BitForm value;
				if (_GUIInventory.TryGetValue(Key, out value) == true)
				{
					if (value != null && value.gameObject.activeInHierarchy && value.MouseReleased(clicktype, pos, mouseevent))
					{
						return value.gameObject;
					}
				}
			}
				
			return null;
		}

		/// <summary>
		/// Same matching as the named MouseReleased, but for clicks. Windows added through the
		/// GameObject overloads are named after their path, so passing that path targets them.
		/// </summary>
		public GameObject MouseClicked(ClickType clicktype, Vector3 pos, Event mouseevent, string uiName)
		{
			for (int num = _guiKeyList.Count - 1; num >= 0; --num)
			{
				string Key = _guiKeyList[num];
				BitForm value;
				if (_GUIInventory.TryGetValue(Key, out value) == true)
				{
					if (value != null && value.gameObject.activeInHierarchy && (value.name == uiName) && value.MouseClicked(clicktype, pos, mouseevent))
					{
						return value.gameObject;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Offers the click to every active form, newest first, and returns the first one that
		/// handles it.
		/// </summary>
		public GameObject MouseClicked(ClickType clicktype, Vector3 pos, Event mouseevent)
		{
			for (int num = _guiKeyList.Count - 1; num >= 0; --num)
			{
				string Key = _guiKeyList[num];
				BitForm value;
				if (_GUIInventory.TryGetValue(Key, out value) == true)
				{
					if (value != null && value.gameObject.activeInHierarchy && value.MouseClicked(clicktype, pos, mouseevent))
					{
						return value.gameObject;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Returns the control that takes the drag rather than its window, so the caller works on
		/// that control directly; null means no active form took it.
		/// </summary>
		public BitControl CheckTouchDrag(ClickType clicktype, Vector3 pos, Event mouseevent)
		{
			for (int num = _guiKeyList.Count - 1; num >= 0; --num)
			{
				string Key = _guiKeyList[num];
				BitForm value;
				if (_GUIInventory.TryGetValue(Key, out value) == true)
				{
					if (value != null && value.gameObject.activeInHierarchy)
					{
						BitControl bitControl = value.CheckTouchDrag(clicktype, pos, mouseevent);
						if (bitControl != null)
						{
							return bitControl;
						}
					}
				}
			}
			return null;
		}
		
		/// <summary>
		/// Drops every registered form to the bottom depth; a form already at the bottom is not
		/// written again.
		/// </summary>
		public void AllGUIFormDepthLow()
		{
			for (int num = _guiKeyList.Count - 1; num >= 0; --num)
			{
				string Key = _guiKeyList[num];
				BitForm value;
				if (_GUIInventory.TryGetValue(Key, out value) == true)
				{
					if (value != null && value.FormDepth != GUIDepth.Bottom)
					{
						value.FormDepth = GUIDepth.Bottom;
					}
				}
			}
		}
		#endregion
		
		#region Toggle UI System

		/// <summary>
		/// The list holds resolved GUI paths, which AddGUIObject compares with exact string
		/// equality. On mobile the gear window is also added, so it closes other toggled windows
		/// there too.
		/// </summary>
		void InitToggledUI()
		{
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5281_WIN_WorldCity") );      
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5286_WIN_WorldFarm") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5289_WIN_AreaMyCastel") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5290_WIN_AreaAlly") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops") );          
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/PubUI/5555_WIN_Pub") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/StoreUI/5367_WIN_Store") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/StoreUI/5375_WIN_CashStore") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/PVPUI/5292_WIN_GoToWarEnemyCorps") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5562_WIN_PublicOffice") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/MailUI/5557_WIN_MailBox") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/RankUI/5500_WIN_MyRanking") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5524_WIN_CombiWaitingRoom") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CWarUI/5564_WIN_CWar") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIMovement/5570_WIN_ScenarioBG") );
            _toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/PlayerBuffUI/5565_WIN_PlayerBuff") );

			_toggledUI.Add(UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5421_WIN_Halidom"));
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5325_WIN_Compete") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/TradeUI/5576_WIN_Trade") );

			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5523_WIN_PrivateDungeon") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5580_WIN_GuildWar") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5522_WIN_DungeonMode") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem") );

			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5297_WIN_ScenarioModeUI") );

			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5361_WIN_StrengthenCmd") );

			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5282_WIN_AutoBattleScenario") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5283_WIN_AutoBattle") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5284_WIN_AutoBattleSimulation") );	
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5592_WIN_AchieveCompenUI") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5751_WIN_AchieveCompenUI") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5593_WIN_Recommend") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5511_WIN_AgitCastle") );  						 
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5512_WIN_AgitMine") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5513_WIN_AgitWorkshop") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5597_WIN_AgitMaking") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5596_WIN_AgitDecompose") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5700_WIN_GuildRouletteMain") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5516_WIN_AgitResolution") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5802_WIN_MOSSpecial") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5801_WIN_LotteryMission") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5705_WIN_AgitRanch") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5517_WIN_Laundry") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5518_WIN_RaidRank") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5402_WIN_SkillBookCmd") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5405_WIN_ManToMan") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5599_WIN_GuildAreaInfo") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5601_WIN_GuildChaosUserInfo") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIGuildAgit/5515_WIN_AgitBoard") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/UIArea/5606_WIN_UserInfo") );
			_toggledUI.Add( UIPathInfo.Instance.GetGUIPath("GUI/Utils/6003_WIN_Guide") );


			if (GlobalConfig.Instance.IsMobile())
			{
				_toggledUI.Add(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear"));
			}
		}

		/// <summary>
		/// An exact match on the full path; a partial path never counts.
		/// </summary>
		public bool IsToggledUI(string GUIName)
		{
			if( _toggledUI.Contains(GUIName) == true)
			{
				return true;
			}

			return false;
		}
		
		/// <summary>
		/// The count is read once at the start of the loop. Each path is handed to DeleteGUIObject
		/// whether or not that window is open.
		/// </summary>
		public void DeleteToggledUI()
		{
			for( int i=0, count = _toggledUI.Count ; i<count ; i++ )
			{
				DeleteGUIObject(_toggledUI[i]);
			}
		}

		/// <summary>
		/// Keeps both mission windows open, so opening one mission window does not close the other.
		/// </summary>
		public void DeleteToggledUINoMission()
		{
			for( int i=0, count = _toggledUI.Count ; i<count ; i++ )
			{
				// Both mission paths are resolved again on each pass and compared as whole
				// strings.
				if (_toggledUI[i] == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft") || 
				    _toggledUI[i] == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight"))
					continue;

				DeleteGUIObject(_toggledUI[i]);
			}
		}

		/// <summary>
		/// Only windows that are open at the time are disabled; paths with no object are skipped.
		/// </summary>
		public void DisableToogleedUI()
		{
			for( int i=0, count = _toggledUI.Count ; i<count ; i++ )
			{
				string GUIName = _toggledUI[i];
				GameObject gameobject = FindGUIObject(GUIName);
				if(gameobject != null)
				{
					SetWindowEnable(gameobject, false);
				}
			}
		}

		/// <summary>
		/// Enables each open toggled window again. Three of them, the troops, the halidom and the
		/// compete windows, also have their contents refreshed, since they may be out of date while
		/// disabled.
		/// </summary>
		public void EnableToogleedUI()
		{
			for( int i=0, count = _toggledUI.Count ; i<count ; i++ )
			{
				string GUIName = _toggledUI[i];
				GameObject gameobject = FindGUIObject(GUIName);
				if(gameobject != null)
				{
					SetWindowEnable(gameobject, true);
					if(GUIName == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"))
					{
						UpdateCommanderList();
					}
					else if(GUIName == UIPathInfo.Instance.GetGUIPath("GUI/CollectUI/5421_WIN_Halidom"))
					{
						Update5421_WIN_Halidom();
					}
					else if(GUIName == UIPathInfo.Instance.GetGUIPath("GUI/PVPUI/5325_WIN_Compete"))
					{
						Update_5325_WIN_Compete();
					}
				}
			}
		}
		#endregion

		#region LoadUI

		/// <summary>
		/// The path must not be null or empty. An already open window has its contents updated with
		/// the given keys and is returned again; at this point isUpdate is not consulted.
		/// </summary>
		BitWindow AddGUIObject(string guiPath, long keyVar, long keyVarValue, bool isUpdate)
		{
			if (string.IsNullOrEmpty(guiPath))
			{
				return null;
			}

			BitForm gui = FindGUIForm(guiPath);
			if (gui != null)
			{
				BitWindow window = gui.SingleWindow;
				UpdateContents(window, keyVar, keyVarValue);
				return window;
			}

			// 토글 창은 먼저 같은 종류것을 삭제한다.
			if(IsToggledUI(guiPath))
			{
				// Opening a toggled window first closes the other toggled windows. Opening a
				// mission window closes all of them except the two mission windows.
				if (guiPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft") ||
				    guiPath == UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5520_WIN_MissionRight"))
				{
					//mission을 제외하고 지우기
					DeleteToggledUINoMission();
				}
				else
				{
					DeleteToggledUI();
				}
			}

			// A prefab that cannot be found returns null, logging its path in debug builds, and
			// nothing is registered.
			GameObject prefab = ResourceMgr.Instance.LoadGUI(guiPath);
			if (prefab != null)
			{
				return InitGUIObject(guiPath, prefab, keyVar, keyVarValue, isUpdate);
			}
			else
			{
				if(CSUtils.IsDebug())
					Debug.Log("GUIPrefab cannot find. Name : " + guiPath);
				return null;
			}
		}
		
		/// <summary>
		/// The public entry always updates contents; both keys default to 0.
		/// </summary>
		public BitWindow AddGUIObject(string guiPath, long KeyVar = 0, long KeyVarValue = 0)
		{
			return AddGUIObject(guiPath, KeyVar, KeyVarValue, true);
		}

		/// <summary>
		/// Registers the window without calling UpdateContents, with keys 0.
		/// </summary>
		public BitWindow AddGUIObjectWithoutUpdate(string guiPath)
		{
			return AddGUIObject(guiPath, 0, 0, false);
		}
		
		/// <summary>
		/// Renames the object to its path, so the name filters in MouseClicked and MouseReleased
		/// can match it. This overload does not check for an open window and does not close toggled
		/// windows.
		/// </summary>
		public BitWindow AddGUIObject(string guiPath, GameObject go, long var, long KeyValue)
		{
			if (go != null)
			{
				go.name = guiPath;
				return InitGUIObject(guiPath, go, var, KeyValue, true);
			}
			
			return null;
		}

		public BitWindow AddGUIObjectWithoutUpdate(string guiPath, GameObject go)
		{
			if (go != null)
			{
				go.name = guiPath;
				return InitGUIObject(guiPath, go, 0, 0, false);
			}
			
			return null;
		}
		
		/// <summary>
		/// Loads the asset without a bundle and works on an Instantiate clone, leaving the loaded
		/// asset itself untouched. A failure at either step logs in debug builds and returns null.
		/// </summary>
		public BitWindow AddGUIObjectWithFullPath(string guiPath, long keyVar = 0, long keyVarValue = 0)
		{
			GameObject obj = (GameObject)ResourceMgr.Instance.NoLoadBundle(guiPath, typeof(GameObject));
			
			if (obj == null)
			{
				if(CSUtils.IsDebug())
					Debug.Log("CriticalError loadprefab is null "+guiPath);
				return null;
			}

			GameObject retObj = GameObject.Instantiate(obj) as GameObject;

			if (retObj == null)
			{
				if(CSUtils.IsDebug())
					Debug.Log("CriticalError loadprefab2 is null "+guiPath);
				return null;
			}

			return AddGUIObject(guiPath, retObj, keyVar, keyVarValue);
		}
		
		
		
		/// <summary>
		/// RemoveGUI runs first, so an existing window under this path is destroyed and its key
		/// moves to the end of the list, the first place input looks. If the object has no BitForm
		/// or no window, null is returned after that removal and nothing is registered.
		/// </summary>
		BitWindow InitGUIObject(string guiPath, GameObject go, long keyVar, long keyVarValue, bool isUpdate)
		{
			RemoveGUI(guiPath);
			
			BitForm gui = (BitForm)go.GetComponent(typeof(BitForm));
			if (gui == null)
			{
				return null;
			}
			
			BitWindow window = gui.SingleWindow;
			if (window == null)
			{
				return null;
			}

			//Mobile 버전은 실제 모바일 플랫폼을 강제로 에디터 상에서 테스트 할 수 있게 지원한다.
			if (GlobalConfig.Instance.IsMobile())
			{
				// On mobile, a window that fills the screen either sets the display flag, for the
				// two mail windows, or hides the HUD menu, for every other such window.
				if (window.IsFullViewOnSmartPhone == true)
				{
					if (window.name == "5557_WIN_MailBox" ||
					    window.name == "5556_WIN_MailSend")
					{
						CSUtils.Instance.IsDisalbeDisPlay = true;
					}
					else
					{
						ActiveHUDMenu(false);
					}
				}

				window.Enabled = true;
			}

			window.PlayAudioOnCreate();
			window.IsStatic = false;
			window.Visible = true;
			// Records the prefab's location before any saved position moves the window below.
			window.StaticInitLocation = window.Location;
			if (_GUIInventory.ContainsKey(guiPath) == false)
			{
				// The root object is created with the first registered window, and every window
				// registered here is placed under it.
				if (_guiRoot == null)
				{
					_guiRoot = new GameObject();
					_guiRoot.name = "SGGUIRoot";
				}
				gui.gameObject.transform.parent = _guiRoot.transform;
				_GUIInventory.Add(guiPath, gui);
				_guiKeyList.Add(guiPath);
			}
			
			window.AddEventHandlerExceptButton(window);
			
			float x, y;
			// Because of the short-circuit, a window that cannot be dragged never reads its saved
			// position, and so leaves it stored.
			if(window.Draggable == true && GetLastPoint(guiPath, out x, out y) == true)
			{
				window.Set_Location(x, y);
			}
			
			long varName;
			long KeyValue;
			// As shown, the check always returns false, so the contents are updated whenever
			// isUpdate is true.
			if (GetUpdateContentsParameterUIOpen(guiPath, out varName, out KeyValue, keyVar) == true)
			{
				
			}
			else if (isUpdate == true)
			{
				UpdateContents(window, keyVar, keyVarValue);
			}
			
			return window;
		}
		#endregion

		#region Update GUI
		/// <summary>
		/// Any path that contains the drag-icon window's path turns off click detection on that
		/// window's DragIcon texture. The outputs are always 0 and the result is false.
		/// </summary>
		bool GetUpdateContentsParameterUIOpen(string GUIName, out long varName, out long KeyValue, long pkeyVar)
		{
			if (GUIName.Contains (UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/WIN_DragIcon")) == true) 
			{
				BitWindow win = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/WIN_DragIcon"));
				if (win != null)
				{
					BitDrawTexture drawTexture = win.GetControlByType<BitDrawTexture>("DragIcon");
					if (drawTexture != null)
					{
						drawTexture.IsClickDetecting = false;
					}
				}
			}

			varName = 0;
			KeyValue = 0;
			return false;
		}

		/// <summary>
		/// Selects the grid row that holds the key without raising the mouse-click handler. Nothing
		/// happens if the window or the grid is missing.
		/// </summary>
		public void SelectGridGroupByKeyValueWithoutMouseClickEvent(string prefabName, string controlName, long KeyValue)
		{
			BitWindow window = FindGUIWindow(prefabName);
			
			if (window != null)
			{
				BitGridGroup gridGroup = window.GetControlByType<BitGridGroup>(controlName);
				
				if (gridGroup != null)
				{
					int row = gridGroup.GetRowByKeyValue(KeyValue);
					gridGroup.ISelectRowWithoutMouseClickEvent(row);
				}
			}
		}

		/// <summary>
		/// The table must not be null. The cell is selected only when some row and column hold the
		/// key.
		/// </summary>
		public void SelectTexturetableByKeyValue(BitTextureTable table, long KeyValue)
		{
			int row, column;
			
			if (table.GetRowAndColumnByKeyValue(KeyValue, out row, out column))
			{
				table.SelectChild(row, column);
			}
		}
		
		/// <summary>
		/// A null window or a missing control makes the call do nothing.
		/// </summary>
		public void SelectTexturetableByKeyValue(BitWindow window, string controlName, long KeyValue)
		{
			if (window != null)
			{
				BitTextureTable table = window.GetControlByType<BitTextureTable>(controlName);
				
				if (table != null)
				{
					SelectTexturetableByKeyValue(table, KeyValue);
				}
			}
		}

		/// <summary>
		/// Like SelectTexturetableByKeyValue, but it calls SelectChildWithoutRaiseEvent, so no
		/// selection event is raised.
		/// </summary>
		public void SelectTexturetableByKeyValueWithoutRaiseEvent(BitWindow window, string controlName, long KeyValue)
		{
			if (window != null)
			{
				BitTextureTable table = window.GetControlByType<BitTextureTable>(controlName);
				int row, column;
				
				if (table != null && table.GetRowAndColumnByKeyValue(KeyValue, out row, out column))
				{
					table.SelectChildWithoutRaiseEvent(row, column);
				}
			}
		}

		/// <summary>
		/// Reads the sort data stored for that cell, with par3 returned as the item index. A null
		/// table or a cell with no data gives zeros and false.
		/// </summary>
		public bool GetItemInTexturetable(BitTextureTable texturetable, int row, int column, out long varName, out long KeyValue, out long ItemIndex)
		{
			if (texturetable != null)
			{
				SortingData data;

				if (texturetable.GetSortData(row, column, out data))
				{
					varName = data.VarName;
					KeyValue = data.KeyValue;
					ItemIndex = data.par3;
					return true;
				}
			}
			varName = 0;
			KeyValue = 0;
			ItemIndex = 0;
			return false;
		}
		#endregion
	}
}
