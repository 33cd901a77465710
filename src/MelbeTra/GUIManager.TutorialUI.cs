/*
 * Runs the tutorial's UI side when a tutorial quest step completes, and opens or closes the
 * tutorial overlay windows. UpdateQuestComUI first removes the highlight from the control that
 * triggered the step. It then uses the quest ID to pick one follow-up: it removes highlights from
 * specific controls, often highlights a window's End button under a temporary tutorial quest ID,
 * and sets m_IsQuestCom_* flags. IsDispositionTutorialUI and IsTutorialCmdMixUI open or delete
 * their overlay windows only when the value actually changes. The Open* overlay methods hide the
 * HUD and toggled UI and schedule a named end callback, and the matching Delete* methods restore
 * both.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Zenmelix.Unity.Gui;

namespace MelbeTra
{
	//========================================================================
	// Comment	: ���̵������ۼ����� � GUI ������ �ϰ������� ����� ����
	// Date 	: 2014-06-11
	//========================================================================
	public partial class GUIManager
	{
		// GUI ����Ʈ ���� ó��
		public void UpdateQuestComUI(long questID, string winName, string ctrlName)
		{
			#region _SWITCH
			// 'ctrlName' exclusive
			if (ctrlName == "5121_TGL_CoolStrengthen")
			{
				// Only this one control name is looked up as a BitToggle. Every other name is
				// looked up as a BitButton, so a control of another type named here is not found
				// by that lookup.
				DeHighLightControl<BitToggle>(winName, ctrlName, questID);
			}
			else
			{
				// This runs for every quest ID before any switch, so the triggering control is
				// un-highlighted even when no quest case below matches.
				DeHighLightControl<BitButton>(winName, ctrlName, questID);
			}

			// 161 ~ 169
			switch (questID)
			{
			case 161://161	���輳����	�帳������Ʈ 1. ����� ����Ʈ_���틀 �Ǽ�
				{
					string winPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5522_WIN_DungeonMode");
					// When the window is not open, FindGUIWindow yields null and this step does
					// nothing.
					BitWindow window = FindGUIWindow(winPath);
					if (window != null)
					{
						BitButton btnPrivateDun = window.GetControlByType<BitButton>("5522_BTN_PrivateDun");
						DeHighLightControl(btnPrivateDun);
					}
					break;
				}
			case 162://162	�ฮŬ�彺ħ��	�帳������Ʈ 2. ���������� ����_����Ŭ����ħ�� �ߵ�
				{
					string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
					BitWindow window = FindGUIWindow(winPath);
					if (window != null)
					{
						BitLabel labelOwnDisposition = window.GetControlByType<BitLabel>("5554_LBL_OwnDisposition");
						if (labelOwnDisposition != null)
						{
							// Unlike its neighbours, this case adds a highlight at the topmost GUI
							// depth instead of removing one.
							HighLightControl(window, labelOwnDisposition, GUIDepth.MostTop, questID, false);
						}
					}
					break;
				}
			case 165://165	�������彺ħ��	�帳������Ʈ 5. ������彺ħ��(ü���賻�̼���ħ��-�ܼ���������)
				{
					string winPath = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5522_WIN_DungeonMode");
					BitWindow window = FindGUIWindow(winPath);
					if (window != null)
					{
						BitButton btnNormalDun = window.GetControlByType<BitButton>("5522_BTN_NormalDun");
						DeHighLightControl(btnNormalDun);
					}
					break;
				}
			case 167://167	���������ջ���	�帳������Ʈ 7. ����
			// 167 and 169 share this body: it clears the highlight on every BitBox in the gear
			// window, not on one named control.
			case 169:
				{
					string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
					BitWindow window = FindGUIWindow(winPath);
					if (window != null)
					{
						List<BitControl> gearBoxes = window.GetControlByTypes<BitBox>();
						if (gearBoxes != null)
						{
							for (int i = 0; i < gearBoxes.Count; i++)
							{
								DeHighLightControl(gearBoxes[i]);
							}
						}
					}
					break;
				}
			case 168:
				{
					string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
					BitWindow window = FindGUIWindow(winPath);
					if (window != null)
					{
						List<BitControl> gearBoxes = window.GetControlByTypes<BitBox>();
						if (gearBoxes != null)
						{
							for (int i = 0; i < gearBoxes.Count; i++)
							{
								DeHighLightControl(gearBoxes[i]);
							}
						}

						// Quest 168 does the same clearing as 167. On non-mobile it also opens the
						// troops window on its General tab, but only if the gear window was found
						// and the troops window is not already open.
						if (!GlobalConfig.Instance.IsMobile())
						{
							string troopsPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
							BitWindow troopsWindow = FindGUIWindow(troopsPath);
							if (troopsWindow == null)
							{
								Add_5554_WIN_Troops("5554_TAB_General");
							}
						}
					}
					break;
				}
			}

			// 9 ~ 14
			switch (questID)
			{
			case 9://9	����н���	�Ʒ�������Ʋ�η���, �ֻ��ܸ޴� ��ȭ���� �ϰ�ǥ��(���ݰ���)
				{
					// On mobile, quest 9 works through the troops window. Otherwise it works
					// through the gear window.
					if (GlobalConfig.Instance.IsMobile())
					{
						// ���  ����Ʈ
						string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
						BitWindow window = FindGUIWindow(winPath);
						if (window != null)
						{
							BitTextureTable tblForGearItem = window.GetControlByType<BitTextureTable>("5554_TXT_Gear");
							if (tblForGearItem != null)
							{
								// The item box is found inside the table's child group at (0, 0),
								// so only that first cell is un-highlighted.
								BitGroup itemGroup = tblForGearItem.GetChild(0, 0);
								if (itemGroup != null)
								{
									BitBox makeItem = itemGroup.GetControlByTypeOfContainer<BitBox>("5554_PIC_Item");
									DeHighLightControl(makeItem);
								}
							}
						}

						// On this mobile path the flag is set even when the troops window was not
						// found. On the desktop path it is set only inside the gear-window check.
						m_IsQuestCom_9 = true;

						if (window != null)
						{
							BitButton endButton = window.GetControlByType<BitButton>("5554_BTN_End");
							// The mobile End button uses the LE temporary ID, while the desktop
							// path below uses LS.
							HighLightControl(window, endButton, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LE);
						}
					}
					else
					{
						// ��� ����Ʈ
						string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
						BitWindow window = FindGUIWindow(winPath);
						if (window != null)
						{
							if (CSUtils.IsDebug())
								Debug.Log(" ��� ���� ����Ʈ �Ϸ� ");

							// The troops window is looked up separately from the gear window. Its
							// weapon slot is un-highlighted with the quest ID only if that window
							// is also open.
							BitWindow winTroops = FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"));
							if (winTroops != null)
							{
								BitBox weaponEquipmentSlot = winTroops.GetControlByType<BitBox>("5554_BOX_Weapon");
								DeHighLightControl(weaponEquipmentSlot, questID);

								if (CSUtils.IsDebug())
									Debug.Log(" ��� ���� ����Ʈ �Ϸ� ");
							}

							BitTextureTable devTable = window.GetControlByType<BitTextureTable>("5202_TXT_Gear");
							// The ternary keeps a missing table from being dereferenced: devGroup
							// becomes null and the box step is skipped.
							BitGroup devGroup = (BitGroup)(devTable != null ? devTable.GetChild(0, 0) : null);
							if (devGroup != null)
							{
								BitBox devBox = devGroup.GetControlByTypeOfContainer<BitBox>("5202_PIC_Item");
								DeHighLightControl(devBox, questID);
							}

							m_IsQuestCom_9 = true;

							// This overload takes a path, control name and control type instead of
							// a found control.
							HighLightControl(winPath, "5202_BTN_End", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
						}
					}
					break;

				}
			case 12://12	���ϰ���	�Ʒ�������Ʋ�η���,  ������ȭ��ư
				{
					string winPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
					BitWindow window = FindGUIWindow(winPath);
					if (window != null)
					{
						// ���ȭ��ư �ϰ��ǥ��
						BitButton btnBuildup = window.GetControlByType<BitButton>("5366_BTN_BuildUp");
						// Quest 12 moves the highlight from the build-up button to the window's
						// End button, and sets its flag only when the strengthen window exists.
						DeHighLightControl(btnBuildup);

						HighLightControl(winPath, "5366_BTN_End", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);

						m_IsQuestCom_12 = true;
					}
					break;
				}
			case 14://14	�ڿ��������	�������ݰ���Ʈ	�亯�ܹ��� ��ư ����ǥ��
				{
					string winPath = UIPathInfo.Instance.GetGUIPath("GUI/NaturalResources/5220_WIN_NaturalResources");
					// Quest 14 does no window check here. It hands the path straight to the
					// path-based HighLightControl overload.
					HighLightControl(winPath, "5220_BTN_FarmOccupation", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);
					break;
				}

			}

			// 41 ~ 43
			switch (questID)
			{
			case 41://41	Ʃ�丮�����Ʒû���		���ݰ������� �Ϸ���  �Ʒýù�ư�ϰ���
				{
					string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
					BitWindow window = FindGUIWindow(winPath);
					if (window != null)
					{
						BitButton btnTraining = window.GetControlByType<BitButton>("5554_BTN_Training");
						DeHighLightControl(btnTraining);
					}
					break;
				}
			case 43://43	�ູ������������ ������ ĳ����â�����	ĳ�������ߴܰ迡 ���������� ĳ����â��������. ������������ �ູ������ǥ���� ��ų
				{
					string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
					BitWindow window = FindGUIWindow(winPath);
					if (window != null)
					{
						BitButton btn = window.GetControlByType<BitButton>("5554_BTN_FameTraining");
						DeHighLightControl(btn);
					}
					break;
				}
			}

			// 145 ~ 148
			switch (questID)
			{
			case 145://145	���轺ŰȰ�����	�ູ����â��ġǥ��.	�ູ�����۹��� 10�߰�����. 3���ܹ���10ȸ	// 1. �ູ�����۹��� 10
				{
					// The build-up window is closed first with a null argument, before the troops
					// window is inspected.
					Close_5201_WIN_BildUp(null);

					// init
					string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
					BitWindow window = FindGUIWindow(winPath);
					if (window != null)
					{
						// General �Ϲ� ����.
						BitTextureTable tblForGeneral = window.GetControlByType<BitTextureTable>("5554_TXT_General");
						// As with the gear table, only the general group at cell (0, 0) is used.
						BitGroup generalGroup = (BitGroup)(tblForGeneral != null ? tblForGeneral.GetChild(0, 0) : null);
						if (generalGroup != null)
						{
							BitButton buildupButton = generalGroup.GetControlByTypeOfContainer<BitButton>("5554_BTN_GeneralBuildUp");
							DeHighLightControl(buildupButton);
						}
						HighLightControl(winPath, "5554_BTN_End", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);
					}
					break;
				}
			case 148:
				{
					// Quest 148 only disables all HUD UI. Nothing is highlighted or
					// un-highlighted.
					DisableAllHUDUI();
					break;
				}
			}

			if (questID == 3)//3	���Ͻù�ȣ	����Ȱ�����հܼ����ݰ���Ʈ	��ҿֿܼ�Ż��(����), ������ȣ�ۿ��ڽ��������(���轺Ű) ��ܵ����ϰ�ǥ��
			{
				string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
				HighLightControl(winPath, "5554_BTN_End", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);
			}
			else if (questID == 4)//4	������ȣ	�������ݰ���Ʈ. ����4 ��ư�ϰ���
			{
				string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect");
				// Quest 4 un-highlights by a fixed window path and control name rather than by the
				// winName passed in.
				DeHighLightControl<BitButton>(winPath, "5561_BTN_Levy", questID);
			}
			else if (questID == 28)//28	��������ܿ����ȳ�	����������������������.����ܿ�к���(����)
			{
				string winPath = UIPathInfo.Instance.GetGUIPath("GUI/PubUI/5555_WIN_Pub");
				BitWindow window = FindGUIWindow(winPath);
				if (window != null)
				{
					BitTextureTable tblForPubSlot = window.GetControlByType<BitTextureTable>("5555_TXT_PubSlot");
					BitGroup pubSlotGroup = (BitGroup)(tblForPubSlot != null ? tblForPubSlot.GetChild(0, 0) : null);
					if (pubSlotGroup != null)
					{
						BitButton btnPromotion = pubSlotGroup.GetControlByTypeOfContainer<BitButton>("5555_BTN_Promotion");
						DeHighLightControl(btnPromotion);

						HighLightControl(winPath, "5555_BTN_End", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
					}
				}

				// The arrow buttons are cleared whether or not the pub window was found.
				CSSceneController.Instance.ClearArrowBtns();
			}
			else if (questID == 29)//29	����ϱ���Ÿ�����ϰ����ݰ���Ʈ	����ϱ���				����ư ���������� ǥ���Ѱ���.
			{
				string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
				BitWindow window = FindGUIWindow(winPath);
				if (window != null)
				{
					BitButton btnMix = window.GetControlByType<BitButton>("5554_BTN_Mix");
					DeHighLightControl(btnMix);

					// The flag is set only when the troops window exists, together with the
					// highlight of the End button.
					m_IsQuestCom_29 = true;

					HighLightControl(winPath, "5554_BTN_End", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);
				}
			}
			else if (questID == 17)//17	����ȭ������	����ݰ���Ʈ
			{
				string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
				BitWindow window = FindGUIWindow(winPath);
				if (window != null)
				{
					BitButton btn = window.GetControlByType<BitButton>("5133_BTN_World");
					DeHighLightControl(btn);
				}
			}
			else if (questID == 22)//22	ȣ��ܰ�������۹�(��ɰ���â���۹�)	"2-1	��ɰ���â����,	��ȭ�����۹� 5�߰�����"
			{
				string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
				BitWindow window = FindGUIWindow(winPath);
				if (window != null)
				{
					HighLightControl(winPath, "5554_BTN_End", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);

					// Setting the property to false deletes the mouse-drop tutorial window if it
					// was shown. If it was already false, nothing happens.
					IsDispositionTutorialUI = false;
				}
			}
			else if (questID == 10002)//10002	�����ڿ����������ȳ�	��ȯ�����۹����䶧�� �ϰ�ǥ��. ���̻���(�䱺��â ����ȯ��ư)
			{
				DeHighLightControl<BitButton>(winName, ctrlName, questID);
			}
			#endregion
		}

		/// <summary>
		/// The setter acts only on a change: true opens the mouse-drop window, false deletes it.
		/// The backing field is written after the call, so the delete method still sees the old
		/// true value.
		/// </summary>
		public bool IsDispositionTutorialUI
		{
			get
			{
				return _isDispositionTutorialUI;
			}
			set
			{
				if (_isDispositionTutorialUI != value)
				{
					if (value)
					{
						// The open path adds the window only if it is not already present.
						Open_5476_WIN_TutorialMouseDrop();
					}
					else
					{
						Delete_5476_WIN_TutorialMouseDrop();
					}

					_isDispositionTutorialUI = value;
				}
			}
		}

		/// <summary>
		/// ���̵����� ���콺Ŭ���� UI
		/// GUI/CompulsoryGUI_Kor/TutorialUI/5476_WIN_TutorialMouseDrop
		/// </summary>
		void Open_5476_WIN_TutorialMouseDrop()
		{
			string guiWinPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/TutorialUI/5476_WIN_TutorialMouseDrop");

			BitWindow window = FindGUIWindow(guiWinPath);
			if (window == null)
			{
				// The window is added at position 0, 0. The cursor-move callback is scheduled only
				// when the window is newly added, never when it already exists.
				AddGUIObject(guiWinPath, 0, 0);
				// SGTimer calls the function by name after 0.1 seconds, with an argument table
				// holding Number = 1 built by CSPlayer.Hash.
				SGTimer.ReserveFunctions(0.1f, "OpenMouseCursorMoveOnDisPos", CSPlayer.Hash(new object[] { "Number", 1 }));
			}
		}

		void Delete_5476_WIN_TutorialMouseDrop()
		{
			// Outside the property setter this guard stops a delete when the overlay is not marked
			// as shown. Called from the setter, it still sees true.
			if (_isDispositionTutorialUI)
			{
				string guiWinPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/TutorialUI/5476_WIN_TutorialMouseDrop");

				DeleteGUIObject(guiWinPath);
			}
		}

		/// <summary>
		/// ���̵����� ����UI
		/// </summary>
		public bool IsTutorialCmdMixUI
		{
			get
			{
				return _isTutorialCmdMixUI;
			}
			set
			{
				if (_isTutorialCmdMixUI != value)
				{
					if (value)
					{
						// A change to true opens the command-mix overlay. A change to false goes
						// through DeleteMouseLeftClickUI with 29 rather than
						// DeleteTutorialCmdMixUI.
						OpenTutorialCmdMixUI();
					}
					else
					{
						DeleteMouseLeftClickUI(29);
					}

					_isTutorialCmdMixUI = value;
				}
			}
		}
		public void OpenTutorialCmdMixUI()
		{
			// Opening does nothing if the window already exists, so a second call neither hides
			// the HUD again nor schedules a second end callback.
			string guiWinPath = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/SCN_Global/5472_WIN_TutorialCmdMix");

			BitWindow window = FindGUIWindow(guiWinPath);
			if (window == null)
			{
				// The HUD and toggled UI are hidden before the overlay is added. The Delete
				// counterpart restores them with InitHUDMenu and EnableToogleedUI.
				DisableAllHUDUI();
				DisableToogleedUI();

				// �ൿ��Ź
				AddGUIObject(guiWinPath, 0, 0);

				// ������ư
				SGTimer.ReserveFunctions(9f, "EndTutorialCmdMixUI", null);
			}
		}
		public void DeleteTutorialCmdMixUI()
		{
			// This delete acts only while the flag is true, and it does not clear the flag itself.
			// The item-option and mos-init deletes below run with no such guard.
			if (_isTutorialCmdMixUI)
			{
				string guiWinPath = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/SCN_Global/5472_WIN_TutorialCmdMix");

				DeleteGUIObject(guiWinPath);

				InitHUDMenu();
				EnableToogleedUI();

				// After the HUD is restored, the troops window's Mix button state is refreshed.
				Update5554_BTN_Mix(); // ���̵������� ������ư �ٽ�Ű��
			}
		}

		/// <summary>
		/// ���̵�������۹���ȣUI
		/// </summary>
		public void OpenTutorialItemOptionUI()
		{
			string guiWinPath = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/SCN_Global/5473_WIN_TutorialItemOption");

			BitWindow window = FindGUIWindow(guiWinPath);
			// Same pattern as the command-mix overlay: if absent, hide the HUD and toggled UI, add
			// the window, and schedule EndTutorialItemOptionUI 9 seconds later.
			if (window == null)
			{
				DisableAllHUDUI();
				DisableToogleedUI();

				// �ൿ��Ź
				AddGUIObject(guiWinPath, 0, 0);

				// ������ư
				SGTimer.ReserveFunctions(9f, "EndTutorialItemOptionUI", null);
			}
		}
		public void DeleteTutorialItemOptionUI()
		{
			// Deletion and HUD restore happen every time, even if the window was never opened.
			string guiWinPath = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/SCN_Global/5473_WIN_TutorialItemOption");

			DeleteGUIObject(guiWinPath);

			InitHUDMenu();
			EnableToogleedUI();
		}

		/// <summary>
		/// ���̵����� ������۹���ȣUI
		/// </summary>
		public void OpenTutorialCmdMosInitUI()
		{
			string guiWinPath = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/SCN_Global/5474_WIN_TutorialCmdMosInit");

			BitWindow window = FindGUIWindow(guiWinPath);
			// Same pattern again, with EndTutorialCmdMosInitUI as the 9-second callback.
			if (window == null)
			{
				DisableAllHUDUI();
				DisableToogleedUI();

				// �ൿ��Ź
				AddGUIObject(guiWinPath, 0, 0);

				// ������ư
				SGTimer.ReserveFunctions(9f, "EndTutorialCmdMosInitUI", null);
			}
		}
		public void DeleteTutorialCmdMosInitUI()
		{
			// As with the item-option delete, there is no open check before the HUD is restored.
			string guiWinPath = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/SCN_Global/5474_WIN_TutorialCmdMosInit");

			DeleteGUIObject(guiWinPath);

			InitHUDMenu();
			EnableToogleedUI();
		}

		#region Open_5147_WIN_TutorialTipUI
		/// <summary>
		/// Works as a toggle: a missing tip window is created, and an open one is deleted.
		/// </summary>
		void OpenTutorialTip()
		{
			string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/TutorialUI/5147_WIN_TutorialTipUI");

			BitWindow window = FindGUIWindow(winPath);
			if (window == null)
			{
				window = AddGUIObject(winPath, 0, 0);

				// After creation, the controller's current toggle for the new window is selected,
				// so the tip view opens on that menu.
				BitToggle curToggle = TutorialTipViewController.Instance.GetCurToggle(window);
				TutorialTipViewController.Instance.SelectTutorialTipViewMenu(curToggle);
			}
			else
			{
				DeleteGUIObject(window);
			}
		}
		void DeleteTutorialTip()
		{
			string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/TutorialUI/5147_WIN_TutorialTipUI");

			DeleteGUIObject(winPath);
		}
		#endregion


		#region CloseMyBuildingTooltip
		public void CloseMyBuildingTooltip(string spriteName, long BuildingID)
		{
			// The tooltip is deleted by path alone. Neither argument is used.
			string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TooltipUI/5382_TLT_BeginningBldInfo");
			DeleteGUIObject(winPath);
		}
		#endregion

		#region OpenMyBuildingTooltip
		public void OpenMyBuildingTooltip( PackedSprite ps, long BuildingID )
		{
			string winPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TooltipUI/5382_TLT_BeginningBldInfo");

			// An existing tooltip window is reused and only moved. A new one is added with 22502
			// and the building ID passed as given.
			BitWindow window = FindGUIWindow(winPath);
			if (window == null)
			{
				window = AddGUIObject(winPath, 22502, BuildingID);
			}

			// Base X and Y are read as integers from the BldBase CSV row for this building, then
			// converted to screen lengths below.
			float nXPos = CSVDataParser.Instance.GetCSVIntData("BldBase","BLD_BASE_XPOS", BuildingID);
			float nYPos = CSVDataParser.Instance.GetCSVIntData("BldBase", "BLD_BASE_YPOS", BuildingID);

			float height = 0f;
			// Only building 5 gets an extra vertical offset, equal to the screen length of -4.
			if (BuildingID == 5)
			{	// ��ŷ��ǹ���ǹ���˱׸��ڱ��ڵ��� �ƹ���ǹ��� �ö󰡵������Ѵ�
				height = MainScreenController.GetYLength(-4f);
			}

			nXPos = MainScreenController.GetXLength(nXPos);
			nYPos = MainScreenController.GetYLength(nYPos);

			// The window is centred horizontally on the building. For example, with a screen X of
			// 200 and a window width of 80, its left edge is 200 - 40 = 160.
			window.ForceSetXPosition(nXPos - window.Position.width / 2);
			// The window sits its own height plus the sprite's height above the building's screen
			// Y, shifted by the building-5 offset. For example, with a screen Y of 300, window
			// height 50 and sprite height 20, it is placed at 300 - 50 - 20 + 0 = 230.
			window.ForceSetYPosition(nYPos - window.Position.height - ps.height + height);
		}
		#endregion


		/// <summary>
		/// SwitchCheckHighlight�� True�Ǹ� ����Ʈ�������� ����Ʈ�� ȭ��ǥǥ���� ���δ�
		/// ����Ʈ�� ȭ��ǥǥ���� �ʿ��Ҷ� SwitchCheckHighlight�� True���� ��Ų�ϴ�.
		/// </summary>
		public bool SwitchCheckHighlight
		{
			get
			{
				return this._switchCheckHighlight;
			}
			// Unlike the two tutorial flags above, this setter has no side effects and assigns
			// even when the value is unchanged.
			set
			{
				this._switchCheckHighlight = value;
			}
		}
	}
}
