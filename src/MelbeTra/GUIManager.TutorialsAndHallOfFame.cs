/*
 * Runs two UI areas of the partial GUIManager, plus a set of small request senders. One area is
 * the scripted tutorial steps inside battle. The other is the hall-of-fame window with its
 * free-war tables. Tutorial steps either spawn an animated cursor prefab or highlight a control
 * and add a shared label window, and they reach their follow-up only through
 * SGTimer.ReserveFunctions calls made by name. The hall-of-fame methods find or create one window
 * at a fixed GUI path, fill texture tables from CSFreeWar and GuildTotalWarManager data, and
 * redraw sections when server replies arrive. Several tutorial steps set or clear
 * CSBattleObjectMgr.ForceOffDetectMouseOnBattle, which is state they share.
 */
namespace MelbeTra
{
	using LanvoTra;
	using System;
	using System.Collections.Generic;
	using System.Text.RegularExpressions;
	using UnityEngine;

	public partial class GUIManager
	{
		/// <summary>
		/// Loads the cursor prefab from "Prefabs/" plus the resolved path and instantiates it. It
		/// then configures the prefab's GUIWindowMoveAni before registering the window, so ease
		/// type, end point and timing are already set when StartMove runs at the end.
		/// </summary>
		public void OpenMouseCursorMoveOnDisPos(long number)
		{
			// Outside the disposition tutorial the method returns before any resource load, so
			// nothing is created or registered.
			if (!this.IsDispositionTutorialUI)
			{
				return;
			}
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5467_WIN_Cursor");
			string prefabPath = "Prefabs/" + GUIPath;
			GameObject prefab = (GameObject) ResourceMgr.Instance.Load(prefabPath, typeof(GameObject));
			// A missing prefab ends the step with only a debug-build log, so no window is added
			// and no animation starts.
			if (prefab == null)
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("CriticalError loadprefab is null " + GUIPath);
				}
				return;
			}
			GameObject cursorObject = (GameObject) UnityEngine.Object.Instantiate(prefab);
			if (cursorObject == null)
			{
				return;
			}
			GUIWindowMoveAni moveAni = cursorObject.GetComponent(typeof(GUIWindowMoveAni)) as GUIWindowMoveAni;
			moveAni.strEaseType = "easeInSine";
			// The end point depends on the platform. Mobile targets (816, 205) and other platforms
			// target (602, 296), each passed through MainScreenController.GetXLength/GetYLength.
			if (GlobalConfig.Instance.IsMobile())
			{
				moveAni.EndPos.x = MainScreenController.GetXLength(816f);
				moveAni.EndPos.y = MainScreenController.GetYLength(205f);
			}
			else
			{
				moveAni.EndPos.x = MainScreenController.GetXLength(602f);
				moveAni.EndPos.y = MainScreenController.GetYLength(296f);
			}
			// The number is appended to the resolved path to name the window; for example, number
			// 3 gives the path followed by "3". This lets calls with different numbers register
			// under different names.
			moveAni.GUIPath = GUIPath + number;
			// These three timing values add up to 2.3 s for this cursor (1.3 + 0.5 + 0.5).
			moveAni.PlayTime = 1.3f;
			moveAni.DelayTime = 0.5f;
			moveAni.DestroyDelayTime = 0.5f;
			BitWindow window = this.AddGUIObject(moveAni.GUIPath, cursorObject, 0L, number);
			window.SetHidableControl<BitBox>("5467_BOX_Cursor_01", false);
			if (window != null)
			{
				// The start point defaults to (96, 287) and becomes (6, 222) on mobile. The window
				// is forced to that point before StartMove receives the same coordinates, so the
				// animation begins where the window already sits.
				float posX = MainScreenController.GetXLength(96f);
				float posY = MainScreenController.GetYLength(287f);
				if (GlobalConfig.Instance.IsMobile())
				{
					posX = MainScreenController.GetXLength(6f);
					posY = MainScreenController.GetYLength(222f);
				}
				window.ForceSetXPosition(posX);
				window.ForceSetYPosition(posY);
				moveAni.StartMove(true, posX, posY);
			}
		}

		/// <summary>
		/// Builds the same cursor as OpenMouseCursorMoveOnDisPos, but without the
		/// disposition-tutorial gate and without overriding the ease type. It uses shorter timing,
		/// a fixed end point of (680, 440), and a different hidden box. It also passes false rather
		/// than true as the first StartMove argument.
		/// </summary>
		public void OpenMouseCourseMove(long number)
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/5467_WIN_Cursor");
			string prefabPath = "Prefabs/" + GUIPath;
			GameObject prefab = (GameObject) ResourceMgr.Instance.Load(prefabPath, typeof(GameObject));
			if (prefab == null)
			{
				if (CSUtils.IsDebug())
				{
					Debug.Log("CriticalError loadprefab is null " + GUIPath);
				}
				return;
			}
			GameObject cursorObject = (GameObject) UnityEngine.Object.Instantiate(prefab);
			if (cursorObject == null)
			{
				return;
			}
			GUIWindowMoveAni moveAni = cursorObject.GetComponent(typeof(GUIWindowMoveAni)) as GUIWindowMoveAni;
			moveAni.EndPos.x = MainScreenController.GetXLength(680f);
			moveAni.EndPos.y = MainScreenController.GetYLength(440f);
			moveAni.GUIPath = GUIPath + number;
			moveAni.PlayTime = 0.8f;
			moveAni.DelayTime = 0.3f;
			moveAni.DestroyDelayTime = 0.5f;
			BitWindow window = this.AddGUIObject(moveAni.GUIPath, cursorObject, 0L, number);
			window.SetHidableControl<BitBox>("5467_BOX_Cursor_02", false);
			// The start point defaults to (740, 300) and becomes (820, 240) on mobile.
			float posX = MainScreenController.GetXLength(740f);
			float posY = MainScreenController.GetYLength(300f);
			if (GlobalConfig.Instance.IsMobile())
			{
				posX = MainScreenController.GetXLength(820f);
				posY = MainScreenController.GetYLength(240f);
			}
			if (window != null)
			{
				window.ForceSetXPosition(posX);
				window.ForceSetYPosition(posY);
			}
			moveAni.StartMove(false, posX, posY);
			// Only the first cursor chains onward. totalTime is 0.8 + 0.3 + 0.5 = 1.6 s, so
			// "OpenMouseCursorMove" fires with Number 2 at 1.6 s and "TurnOnMouseDetecting" fires
			// at 2.6 s. A call with number 2 schedules nothing, which ends the chain.
			if (number == 1L)
			{
				float totalTime = (moveAni.PlayTime + moveAni.DelayTime) + moveAni.DestroyDelayTime;
				SGTimer.ReserveFunctions(totalTime, "OpenMouseCursorMove", CSPlayer.Hash(new object[] { "Number", 2 }));
				SGTimer.ReserveFunctions(totalTime + 1f, "TurnOnMouseDetecting", null);
			}
		}

		/// <summary>
		/// Highlights skill button 1 on the enemy group window of the command at index 3 on the
		/// right side. Here the command ID is appended before GetGUIPath resolves the path. If that
		/// window is not open, nothing happens.
		/// </summary>
		public void OpenMouseClickTutorial()
		{
			long cmdID = CSBattleObjectMgr.Instance.GetCmdIDByIndex(SGDirection.RIGHT, 3L);
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy" + cmdID);
			BitWindow window = this.FindGUIWindow(GUIPath);
			if (window != null)
			{
				BitButton button = window.GetControlByType<BitButton>("693_BTN_Skill_1");
				this.HighLightControl(window, button, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);
			}
		}

		/// <summary>
		/// The first of four steps that share one pattern. Each highlights a control, adds the
		/// tutorial label window at x 226 with a per-step y, and sets the label text from the
		/// string table. It then reserves "DeleteTutorialsAndAttack" with a hash of the label path,
		/// the highlighted path and the control name, so that the timed handler knows what to
		/// remove and un-highlight.
		/// </summary>
		public void OpenASPETutorials()
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_BattleAspect");
			string ctlName = "780_BOX_AspectHighL";
			// The highlighted control is a box-named control looked up as BitButton, the generic
			// type passed to HighLightControl.
			this.HighLightControl<BitButton>(GUIPath, ctlName, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_NON);
			string labelPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/TutorialUI/5466_WIN_TutorialLable");
			BitWindow window = this.AddGUIObject(labelPath, 0L, 0L);
			if (window != null)
			{
				window.ForceSetXPosition(MainScreenController.GetXLength(226f));
				window.ForceSetYPosition(MainScreenController.GetYLength(150f));
				BitLabel label = window.GetControlByType<BitLabel>("5466_LBL_TutorialLable");
				if (label != null)
				{
					label.Text = StringManager.Instance.GetString_KR(3900579);
				}
				// RequestUseSkill is 1 in this step, as in the turn and current-bact steps; only
				// the entrust step passes 0.
				SGTimer.ReserveFunctions(this.TutorialDialogDeleteTime, "DeleteTutorialsAndAttack", CSPlayer.Hash(new object[] { "GUIName", labelPath, "DehighlightPath", GUIPath, "DehighlightCtlName", ctlName, "RequestUseSkill", 1 }));
			}
			// Mouse detection in battle is forced off whether or not the label window was created.
			// The entrust step and DeleteBattleTutorialUI2 set it back to false.
			CSBattleObjectMgr.Instance.ForceOffDetectMouseOnBattle = true;
		}

		public void OpenCurBactTutorials()
		{
			string ctlName = "InBattle_BOX_BactBg";
			// Unlike the enemy path in OpenMouseClickTutorial, LeftCommanderID is appended after
			// GetGUIPath resolves the base path.
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd") + CSBattleObjectMgr.Instance.LeftCommanderID;
			this.HighLightControl<BitButton>(GUIPath, ctlName, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_NON);
			string labelPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/TutorialUI/5466_WIN_TutorialLable");
			BitWindow window = this.AddGUIObject(labelPath, 0L, 0L);
			if (window != null)
			{
				window.ForceSetXPosition(MainScreenController.GetXLength(226f));
				window.ForceSetYPosition(MainScreenController.GetYLength(630f));
				BitLabel label = window.GetControlByType<BitLabel>("5466_LBL_TutorialLable");
				if (label != null)
				{
					label.Text = StringManager.Instance.GetString_KR(3900580);
				}
				SGTimer.ReserveFunctions(this.TutorialDialogDeleteTime, "DeleteTutorialsAndAttack", CSPlayer.Hash(new object[] { "GUIName", labelPath, "DehighlightPath", GUIPath, "DehighlightCtlName", ctlName, "RequestUseSkill", 1 }));
			}
			CSBattleObjectMgr.Instance.ForceOffDetectMouseOnBattle = true;
		}

		public void OpenTurnTutorials()
		{
			string ctlName = "5487_LBL_Number";
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5487_WIN_BattleNumber");
			// The target is a label, so the non-generic HighLightControl overload receives
			// typeof(BitLabel) explicitly.
			this.HighLightControl(GUIPath, ctlName, typeof(BitLabel), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_NON);
			string labelPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/TutorialUI/5466_WIN_TutorialLable");
			BitWindow window = this.AddGUIObject(labelPath, 0L, 0L);
			if (window != null)
			{
				window.ForceSetXPosition(MainScreenController.GetXLength(226f));
				window.ForceSetYPosition(MainScreenController.GetYLength(320f));
				BitLabel label = window.GetControlByType<BitLabel>("5466_LBL_TutorialLable");
				if (label != null)
				{
					label.Text = StringManager.Instance.GetString_KR(3900581);
				}
				SGTimer.ReserveFunctions(this.TutorialDialogDeleteTime, "DeleteTutorialsAndAttack", CSPlayer.Hash(new object[] { "GUIName", labelPath, "DehighlightPath", GUIPath, "DehighlightCtlName", ctlName, "RequestUseSkill", 1 }));
			}
			CSBattleObjectMgr.Instance.ForceOffDetectMouseOnBattle = true;
		}

		/// <summary>
		/// First clears ForceOffDetectMouseOnBattle, undoing the three previous steps. It then
		/// highlights with the LW quest ID, and the label's removal is reserved after a fixed 4 s
		/// rather than TutorialDialogDeleteTime, with RequestUseSkill 0.
		/// </summary>
		public void OpenEntrustTutorials()
		{
			CSBattleObjectMgr.Instance.ForceOffDetectMouseOnBattle = false;
			string ctlName = "WIN_BOX_Entrust";
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfo");
			long questID = GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW;
			this.HighLightControl(GUIPath, ctlName, typeof(BitBox), questID);
			string labelPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI_Kor/TutorialUI/5466_WIN_TutorialLable");
			BitWindow window = this.AddGUIObject(labelPath, 0L, 0L);
			if (window != null)
			{
				window.ForceSetXPosition(MainScreenController.GetXLength(226f));
				window.ForceSetYPosition(MainScreenController.GetYLength(630f));
				BitLabel label = window.GetControlByType<BitLabel>("5466_LBL_TutorialLable");
				if (label != null)
				{
					label.Text = StringManager.Instance.GetString_KR(3900582);
				}
				SGTimer.ReserveFunctions(4f, "DeleteTutorialsAndAttack", CSPlayer.Hash(new object[] { "GUIName", labelPath, "DehighlightPath", GUIPath, "DehighlightCtlName", ctlName, "RequestUseSkill", 0 }));
			}
		}

		/// <summary>
		/// The FindGUIWindow guard keeps a repeated call from adding a second banner and reserving
		/// a second removal timer.
		/// </summary>
		public void OpenBattleTutorialUI()
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/SCN_Global/5471_WIN_TutorialBattle");
			BitWindow window = this.FindGUIWindow(GUIPath);
			if (window == null)
			{
				this.AddGUIObject(GUIPath, 0L, 0L);
				// The banner removes itself after 6 s through the reserved EndDeleteBattleTutorialUI.
				SGTimer.ReserveFunctions(6f, "EndDeleteBattleTutorialUI", null);
			}
		}

		/// <summary>
		/// Removes the banner with zero delay. Then it reserves "CallTPhase_1" 0.6 s later, so the
		/// next phase starts after the banner is gone.
		/// </summary>
		public void DeleteBattleTutorialUI()
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/SCN_Global/5471_WIN_TutorialBattle");
			this.DeleteGUIObject(GUIPath, 0f);
			float delay = 0.6f;
			SGTimer.ReserveFunctions(delay, "CallTPhase_1", null);
		}

		/// <summary>
		/// Uses the same guard as OpenBattleTutorialUI for the second banner, which is removed
		/// through "EndDeleteBattleTutorialUI2" after 6 s.
		/// </summary>
		public void OpenBattleTutorialUI2()
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/SCN_Global/5475_WIN_TutorialBattle2");
			BitWindow window = this.FindGUIWindow(GUIPath);
			if (window == null)
			{
				this.AddGUIObject(GUIPath, 0L, 0L);
				SGTimer.ReserveFunctions(6f, "EndDeleteBattleTutorialUI2", null);
			}
		}

		public void DeleteBattleTutorialUI2()
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/GUI_Kor/SCN_Global/5475_WIN_TutorialBattle2");
			// Removing this banner also sets ForceOffDetectMouseOnBattle to false.
			this.DeleteGUIObject(GUIPath, 0f);
			CSBattleObjectMgr.Instance.ForceOffDetectMouseOnBattle = false;
		}

		/// <summary>
		/// Gives each of the five named compensation boxes a fixed VarkeyValue by matching the
		/// child's name. Children with any other name keep their current value. Each child is cast
		/// to BitBox before its name is read.
		/// </summary>
		private void Update_5800_GRP_Compensation(BitWindow window)
		{
			BitGroup group = window.GetControlByType<BitGroup>("5800_GRP_Compensation");
			if (group != null)
			{
				foreach (Transform child in group.transform)
				{
					BitBox box = (BitBox) child.GetComponent(typeof(BitBox));
					switch (box.name)
					{
						case "5800_BOX_Compensation_00":
							box.VarkeyValue = 60029L;
							break;
						case "5800_BOX_Compensation_01":
							box.VarkeyValue = 52394L;
							break;
						case "5800_BOX_Compensation_02":
							box.VarkeyValue = 52395L;
							break;
						case "5800_BOX_Compensation_03":
							box.VarkeyValue = 52396L;
							break;
						case "5800_BOX_Compensation_04":
							box.VarkeyValue = 52397L;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Repeats the mapping for the second compensation group. Boxes 01 to 04 get the same
		/// values as in the first group; only box 00 differs.
		/// </summary>
		private void Update_5800_GRP_Compensation2(BitWindow window)
		{
			BitGroup group = window.GetControlByType<BitGroup>("5800_GRP_Compensation2");
			if (group != null)
			{
				foreach (Transform child in group.transform)
				{
					BitBox box = (BitBox) child.GetComponent(typeof(BitBox));
					switch (box.name)
					{
						case "5800_BOX_Compensation2_00":
							box.VarkeyValue = 60201L;
							break;
						case "5800_BOX_Compensation2_01":
							box.VarkeyValue = 52394L;
							break;
						case "5800_BOX_Compensation2_02":
							box.VarkeyValue = 52395L;
							break;
						case "5800_BOX_Compensation2_03":
							box.VarkeyValue = 52396L;
							break;
						case "5800_BOX_Compensation2_04":
							box.VarkeyValue = 52397L;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Fills the static parts of the hall-of-fame window and runs only when
		/// Open_5800_WIN_HallofFame has just created it. The compensation keys are set here once,
		/// and the later free-war updates do not touch them.
		/// </summary>
		private void Init_5800_WIN_HallofFame(BitWindow window)
		{
			BitLabel label = window.GetControlByType<BitLabel>("5800_LBL_Title");
			this.UpdateContentsControl(label, null, 0L, 0L);
			this.UpdateContentsGroup(window, "5800_GRP_TAB", 0L, 0L);
			this.UpdateContentsGroup(window, "5800_GRP_FreeWarRankTitle", 0L, 0L);
			this.UpdateContentsGroup(window, "5800_GRP_FreeWarAct", 0L, 0L);
			BitLabel label2 = window.GetControlByType<BitLabel>("5800_LBL_FreeWarNumTitle");
			this.UpdateContentsControl(label2, null, 0L, 0L);
			this.UpdateContentsGroup(window, "5800_GRP_RecordRankTitle", 0L, 0L);
			this.Update_5800_GRP_Compensation(window);
			this.Update_5800_GRP_Compensation2(window);
			label = window.GetControlByType<BitLabel>("5800_LBL_OptionDesc");
			this.UpdateContentsControl(label, null, 0L, 0L);
			BitButton button = window.GetControlByType<BitButton>("5800_BTN_Refresh");
			this.UpdateContentsControl(button, null, 0L, 0L);
			// On the Japan configuration, the compensation box's normal background is replaced by
			// its focused background, so both states draw the same image.
			if (GlobalConfig.Instance.IsJapan())
			{
				BitBox box = window.GetControlByType<BitBox>("5800_BOX_Compensation");
				if (box != null)
				{
					box.Style.normal.background = box.Style.focused.background;
				}
			}
		}

		/// <summary>
		/// Creates the window without the usual update and initializes it only on first creation.
		/// SelectHallofFame then runs on every call, including when the window was already open.
		/// </summary>
		public void Open_5800_WIN_HallofFame()
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame");
			BitWindow window = this.FindGUIWindow(GUIPath);
			if (window == null)
			{
				window = this.AddGUIObjectWithoutUpdate(GUIPath);
				this.Init_5800_WIN_HallofFame(window);
			}
			HallofFameViewController.Instance.SelectHallofFame(window);
		}

		public void Delete_5800_WIN_HallofFame()
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame");
			this.DeleteGUIObject(GUIPath, 0f);
		}

		/// <summary>
		/// The public overload resolves the window by path. The private overload returns quietly
		/// when the window or its description label is missing.
		/// </summary>
		public void Update_5800_GRP_FreeWarAct(long fin_pc_req_pvp)
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame");
			this.Update_5800_GRP_FreeWarAct(this.FindGUIWindow(GUIPath), fin_pc_req_pvp);
		}

		private void Update_5800_GRP_FreeWarAct(BitWindow window, long fin_pc_req_pvp)
		{
			if (window == null)
			{
				return;
			}
			BitLabel label = window.GetControlByType<BitLabel>("5800_LBL_FreeWarActDesc");
			if (label == null)
			{
				return;
			}
			// Only the value 1 shows the cancel button and hides start; every other value,
			// including 0, does the reverse. Both texts pass through Regex.Unescape, so escape
			// sequences stored in the string table become real characters.
			if (fin_pc_req_pvp == 1L)
			{
				window.SetHidableControl<BitButton>("5800_BTN_FreeWarStart", false);
				window.SetHidableControl<BitButton>("5800_BTN_FreeWarCancel", true);
				label.Text = Regex.Unescape(StringManager.Instance.GetString_KR(3900962));
			}
			else
			{
				window.SetHidableControl<BitButton>("5800_BTN_FreeWarStart", true);
				window.SetHidableControl<BitButton>("5800_BTN_FreeWarCancel", false);
				label.Text = Regex.Unescape(StringManager.Instance.GetString_KR(3900960));
			}
		}

		/// <summary>
		/// Redraws the free-war info only while the current tab is "5800_TAB_01".
		/// PlayAnimationHallofFame on the local map runs in every case, even when the window is
		/// closed.
		/// </summary>
		public void Update_5800_GRP_FreeWarInfo(long fin_glo_freewarstate)
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame");
			BitWindow window = this.FindGUIWindow(GUIPath);
			if (window != null)
			{
				BitToggle toggle = HallofFameViewController.Instance.GetCurToggle(window);
				if (toggle != null && toggle.name == "5800_TAB_01")
				{
					this.Update_5800_GRP_FreeWarInfo(window, fin_glo_freewarstate);
				}
			}
			CSLocalMapViewController.Instance.PlayAnimationHallofFame();
		}

		/// <summary>
		/// For state 1, it shows the action group and reads player normal data 21039 to choose
		/// between start and cancel; any other state hides the group. The score and progress groups
		/// are refreshed in both cases, keyed by the latest free-war number and the state.
		/// </summary>
		public void Update_5800_GRP_FreeWarInfo(BitWindow window, long fin_glo_freewarstate)
		{
			long latestNumber = CSFreeWar.Instance.GetLatestFreeWarBasicNumber();
			if (fin_glo_freewarstate == 1L)
			{
				window.SetHidableControl<BitGroup>("5800_GRP_FreeWarAct", true);
				long reqPvp;
				CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerNormalData(21039L, out reqPvp);
				this.Update_5800_GRP_FreeWarAct(window, reqPvp);
			}
			else
			{
				window.SetHidableControl<BitGroup>("5800_GRP_FreeWarAct", false);
			}
			this.UpdateContentsGroup(window, "5800_GRP_FreeWarScore", latestNumber, fin_glo_freewarstate);
			this.UpdateContentsGroup(window, "5800_GRP_ProgressInfo", latestNumber, fin_glo_freewarstate);
		}

		public void Update_5800_GRP_FreeWarRank(BitWindow window)
		{
			BitTextureTable table = window.GetControlByType<BitTextureTable>("5800_TXT_FreeWarRank");
			this.Update_5800_TXT_FreeWarRank(window, table);
		}

		public void Update_5800_GRP_FreeWarRecord(BitWindow window)
		{
			BitTextureTable table = window.GetControlByType<BitTextureTable>("5800_TXT_FreeWarNum");
			this.Update_5800_TXT_FreeWarNum(table);
		}

		public void Update_5800_GRP_ServerConsolidation(BitWindow window)
		{
			this.UpdateContentsGroup(window, "5800_GRP_NumberList", 0L, 0L);
		}

		/// <summary>
		/// Always builds exactly three rows. Up to three AIDs come from the given free-war number,
		/// and any row without an AID uses its own index as the key. For example, a list holding
		/// only A yields keys A, 1, 2, and an unknown number yields 0, 1, 2.
		/// </summary>
		private void Update_5800_TXT_FreeWarScore(BitTextureTable table, long number)
		{
			table.InitDataWithoutDelete();
			table.IntKeyVarName = number;
			int count = 3;
			List<long> list = null;
			CSFreeWar.FreeWarBasicInfo info = CSFreeWar.Instance.FindFreeWarBasicInfo(number);
			if (info != null)
			{
				list = info.GetFreeWarOneUserAIDList(count);
			}
			for (int i = 0; i < count; i++)
			{
				long aid = i;
				if (list != null && list.Count > i)
				{
					aid = list[i];
				}
				table.AddData(i, null, aid, SortingDataType.SDT_Normal, true);
			}
			table.ReMakeTable();
		}

		/// <summary>
		/// Lists up to 100 AIDs from the latest free war. When there is none, the table is left
		/// empty and IntKeyVarName is not set here. The my-information group is then keyed by
		/// whatever value the table already holds.
		/// </summary>
		private void Update_5800_TXT_FreeWarRank(BitWindow window, BitTextureTable table)
		{
			table.InitDataWithoutDelete();
			CSFreeWar.FreeWarBasicInfo info = CSFreeWar.Instance.GetLatestFreeWarBasic();
			if (info != null)
			{
				table.IntKeyVarName = info.number;
				List<long> list = info.GetFreeWarOneUserAIDList(100);
				for (int i = 0, count = list.Count; i < count; i++)
				{
					table.AddData(i, null, list[i], SortingDataType.SDT_Normal, true);
				}
			}
			table.ReMakeTable();
			this.UpdateContentsGroup(window, "5800_GRP_MyInfomation", table.IntKeyVarName, 0L);
		}

		/// <summary>
		/// Adds one row per free-war number. When rows exist, the first non-empty cell is selected.
		/// When the list is empty, the click handler is called directly with number 0, so the
		/// record tables are still rebuilt.
		/// </summary>
		private void Update_5800_TXT_FreeWarNum(BitTextureTable table)
		{
			table.InitDataWithoutDelete();
			List<long> list = CSFreeWar.Instance.GetFreeWarBasicList();
			int count = list.Count;
			for (int i = 0; i < count; i++)
			{
				table.AddData(i, null, list[i], SortingDataType.SDT_Normal, true);
			}
			table.ReMakeTable();
			if (count > 0)
			{
				int row, column;
				table.SelectFirstNotEmptyChild(out row, out column);
			}
			else
			{
				this.OnClicked_5800_TXT_FreeWarNum(this.GetWindow(table), 0L);
			}
		}

		/// <summary>
		/// Works like the rank table but caps the list at 200 AIDs and keys the table by the
		/// requested number rather than the latest one.
		/// </summary>
		private void Update_5800_TXT_RecordRank(BitTextureTable table, long number)
		{
			table.InitDataWithoutDelete();
			table.IntKeyVarName = number;
			CSFreeWar.FreeWarBasicInfo info = CSFreeWar.Instance.FindFreeWarBasicInfo(number);
			if (info != null)
			{
				List<long> list = info.GetFreeWarOneUserAIDList(200);
				for (int i = 0, count = list.Count; i < count; i++)
				{
					table.AddData(i, null, list[i], SortingDataType.SDT_Normal, true);
				}
			}
			table.ReMakeTable();
		}

		/// <summary>
		/// Shared by the record list and by OnReceiveFreeWarDetailInfo. It rebuilds the score
		/// table, the record-rank table and the time label for the same free-war number.
		/// </summary>
		private void OnClicked_5800_TXT_FreeWarNum(BitWindow window, long number)
		{
			BitTextureTable table = window.GetControlByType<BitTextureTable>("5800_TXT_RecordInfo");
			BitTextureTable table2 = window.GetControlByType<BitTextureTable>("5800_TXT_RecordRank");
			this.Update_5800_TXT_FreeWarScore(table, number);
			this.Update_5800_TXT_RecordRank(table2, number);
			BitLabel label = window.GetControlByType<BitLabel>("5800_LBL_FreeWarTime");
			this.UpdateContentsControl(label, null, number, 0L);
		}

		/// <summary>
		/// Fills the first, second and third rank groups with the round and the rank. It then
		/// passes rank 0 to SetGroupToggle, which reaches the final branch and shows all three
		/// covers with their details hidden.
		/// </summary>
		private void Update_5800_GRP_Content(BitWindow window, long round)
		{
			if (window == null)
			{
				return;
			}
			window.SetVisibleControl<BitGroup>("5800_GRP_Content", true);
			this.UpdateContentsGroup(window, "5800_GRP_1st", round, 1L);
			this.UpdateContentsGroup(window, "5800_GRP_2nd", round, 2L);
			this.UpdateContentsGroup(window, "5800_GRP_3rd", round, 3L);
			this.SetGroupToggle(window, 0L, true);
		}

		/// <summary>
		/// Ranks 1 to 3 switch only that rank's cover and detail pair. Opening a detail hides the
		/// template group of its entrant table. Any other rank switches all three pairs and leaves
		/// the tables alone.
		/// </summary>
		private void SetGroupToggle(BitWindow window, long groupRank, bool isViewCover)
		{
			if (window == null)
			{
				return;
			}
			if (groupRank == 1L)
			{
				window.SetVisibleControl<BitGroup>("5800_GRP_1stCover", isViewCover);
				window.SetVisibleControl<BitGroup>("5800_GRP_1stDetail", !isViewCover);
				if (!isViewCover)
				{
					BitTextureTable table = window.GetControlByType<BitTextureTable>("5800_TXT_1stEntrantList");
					table.SetChildTemplateGroupVisible(false);
				}
			}
			else if (groupRank == 2L)
			{
				window.SetVisibleControl<BitGroup>("5800_GRP_2ndCover", isViewCover);
				window.SetVisibleControl<BitGroup>("5800_GRP_2ndDetail", !isViewCover);
				if (!isViewCover)
				{
					BitTextureTable table2 = window.GetControlByType<BitTextureTable>("5800_TXT_2ndEntrantList");
					table2.SetChildTemplateGroupVisible(false);
				}
			}
			else if (groupRank == 3L)
			{
				window.SetVisibleControl<BitGroup>("5800_GRP_3rdCover", isViewCover);
				window.SetVisibleControl<BitGroup>("5800_GRP_3rdDetail", !isViewCover);
				if (!isViewCover)
				{
					BitTextureTable table3 = window.GetControlByType<BitTextureTable>("5800_TXT_3rdEntrantList");
					table3.SetChildTemplateGroupVisible(false);
				}
			}
			else
			{
				window.SetVisibleControl<BitGroup>("5800_GRP_1stCover", isViewCover);
				window.SetVisibleControl<BitGroup>("5800_GRP_2ndCover", isViewCover);
				window.SetVisibleControl<BitGroup>("5800_GRP_3rdCover", isViewCover);
				window.SetVisibleControl<BitGroup>("5800_GRP_1stDetail", !isViewCover);
				window.SetVisibleControl<BitGroup>("5800_GRP_2ndDetail", !isViewCover);
				window.SetVisibleControl<BitGroup>("5800_GRP_3rdDetail", !isViewCover);
			}
		}

		/// <summary>
		/// Row indexes start at 0 while keys start at 1. For example, three guild groups give
		/// indexes 0, 1, 2 with keys 1, 2, 3. The row whose key equals RowCount is then selected,
		/// which is key 3, the last group, when RowCount is 3.
		/// </summary>
		private void Update_5800_TXT_NumberList(BitTextureTable table)
		{
			if (table == null)
			{
				return;
			}
			table.InitDataWithoutDelete();
			int count = GuildTotalWarManager.Instance.GetGuildTotalWarGroupCount();
			int index = 0;
			int groupNumber = 1;
			while (index < count)
			{
				table.AddData(index, null, (long) groupNumber, SortingDataType.SDT_Normal, true);
				index++;
				groupNumber++;
			}
			table.ReMakeTable();
			this.SelectTexturetableByKeyValue(table, (long) table.RowCount);
		}

		/// <summary>
		/// The parent control supplies the war key through VarKeyName and the rank through
		/// VarkeyValue. The table gets one row per joined user, and every row carries the rank as
		/// its key rather than a user value.
		/// </summary>
		private void Update_5800_TXT_EntrantList(BitTextureTable table)
		{
			if (table == null)
			{
				return;
			}
			long varKeyName = table.Parent.VarKeyName;
			long rank = table.Parent.VarkeyValue;
			GuildTotalWar war = GuildTotalWarManager.Instance.GetGuildTotalWarByRank(varKeyName, rank);
			table.InitDataWithoutDelete();
			table.IntKeyVarName = varKeyName;
			for (int i = 0; i < war.JoinUserList.Count; i++)
			{
				table.AddData(i, null, rank, SortingDataType.SDT_Normal, true);
			}
			table.ReMakeTable();
		}

		/// <summary>
		/// Sends the basic-info request only when the window is not already open. The window itself
		/// is not opened here.
		/// </summary>
		public void OnClickedHallofFame()
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame");
			BitWindow window = this.FindGUIWindow(GUIPath);
			if (window == null)
			{
				this.RequestFreeWarBasicInfo();
			}
		}

		public void OnClickedShareServer()
		{
			CSPlayer.Instance.ReqChangeGameServer();
		}

		/// <summary>
		/// Follows the pattern of the request senders below. Parameters go out first as variables
		/// under the DataVarValueList owner, and the command follows under the CommandOwnerType
		/// owner, all tagged with the player's AID. Here joinState rides in slot 17 ahead of
		/// command 512.
		/// </summary>
		public void RequestJoinFreeWar(long joinState)
		{
			long aid = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendVarOne(17L, joinState, VarOwnerType.DataVarValueList, aid);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID) 512, VarOwnerType.CommandOwnerType, aid);
		}

		public void RequestFreeWarBasicInfo()
		{
			long aid = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendCommandOne((PacketCommandID) 515, VarOwnerType.CommandOwnerType, aid);
		}

		/// <summary>
		/// The requested free-war number travels in slot 17 ahead of command 516.
		/// </summary>
		private void RequestFreeWarDetailInfo(long freeWarNum)
		{
			long aid = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendVarOne(17L, freeWarNum, VarOwnerType.DataVarValueList, aid);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID) 516, VarOwnerType.CommandOwnerType, aid);
		}

		public void OnReceiveFreeWarDetailInfo(long number)
		{
			string GUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame");
			BitWindow window = this.FindGUIWindow(GUIPath);
			if (window == null)
			{
				return;
			}
			this.OnClicked_5800_TXT_FreeWarNum(window, number);
		}

		/// <summary>
		/// Sends zeros in slots 17 and 18, then whichever command the caller passed.
		/// </summary>
		public void SendRequestOperation(PacketCommandID Paket_Type)
		{
			long value2 = 0L;
			long value1 = 0L;
			long aid = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendVarOne(17L, value1, VarOwnerType.DataVarValueList, aid);
			CSGameConnector.Instance.SendVarOne(18L, value2, VarOwnerType.DataVarValueList, aid);
			CSGameConnector.Instance.SendCommandOne(Paket_Type, VarOwnerType.CommandOwnerType, aid);
		}

		/// <summary>
		/// FIN_Type sits in slot 18 between zeros in slots 17 and 19, followed by command 223.
		/// </summary>
		public void SendRequestProbabCtrl(long FIN_Type)
		{
			long value3 = 0L;
			long value1 = 0L;
			long aid = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendVarOne(17L, value1, VarOwnerType.DataVarValueList, aid);
			CSGameConnector.Instance.SendVarOne(18L, FIN_Type, VarOwnerType.DataVarValueList, aid);
			CSGameConnector.Instance.SendVarOne(19L, value3, VarOwnerType.DataVarValueList, aid);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID) 223, VarOwnerType.CommandOwnerType, aid);
		}

		public void SendRequestInitDay()
		{
			long value1 = 0L;
			long aid = CSPlayer.Instance.GetAID();
			CSGameConnector.Instance.SendVarOne(17L, value1, VarOwnerType.DataVarValueList, aid);
			CSGameConnector.Instance.SendCommandOne((PacketCommandID) 226, VarOwnerType.CommandOwnerType, aid);
		}

		/// <summary>
		/// Unlike the other senders, the parameters travel inside a VariableStringPacket_Parameter
		/// for command 227. FIN_Type goes in par2, the text is empty, and the AID is narrowed to
		/// int for this call.
		/// </summary>
		public void SendRequestValUser(long FIN_Type)
		{
			long par1 = 0L;
			long par3 = 0L;
			string text = string.Empty;
			long aid = CSPlayer.Instance.GetAID();
			VariableStringPacket_Parameter parameter = new VariableStringPacket_Parameter();
			parameter.commandID = 227L;
			parameter.par1 = par1;
			parameter.par2 = FIN_Type;
			parameter.par3 = par3;
			CSGameConnector.Instance.SendCommandWithVariableUnicodeString(parameter, text, VarOwnerType.DataVarValueList, (int) aid);
		}
	}
}
