/*
 * Drives the chat output and chat input windows and the quest tutorial highlights of the GUI
 * manager. Each chat window is opened once by path, its window and root form are cached in fields,
 * and it starts hidden. Later calls show, hide, move, restyle and resize the output window as the
 * background map state moves into or out of the own-city state, with desktop and mobile handled
 * differently. The saved position fields let the window return to where it was after leaving the
 * city. The open methods are expected to run before the others, because SetActive, ResetPos and
 * Resize read the cached output window directly. A per-quest switch picks which control to
 * highlight by checking open windows, map state, platform and owned items, and a fixed list of
 * item types feeds two of its cases.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;
using System;

using System.Linq;

namespace MelbeTra
{
    public partial class GUIManager
    {
        #region Chatting Window UI

        /// <summary>
        /// Set the window forms' depth on top.
        /// </summary>
        public void Set_FormDepth_MostTop_Chat()
        {
            // The implicit bool checks on these Unity objects require all three to exist; if any
            // one is missing, no depth changes at all, so the three chat layers are never raised
            // only in part.
            if (_form_ChatOutput && _form_ChatInput && _component_ChatOutline)
            {
                _form_ChatOutput.FormDepth = GUIDepth.MostTop;
                _form_ChatInput.FormDepth = GUIDepth.MostTop;
                _component_ChatOutline.Set_FormDepth_MostTop();
            }
        }

        /// <summary>
        /// Reuses the window already registered under this path. Only when none is found does it
        /// create one and set up its first tab and origin position. In both cases it caches the
        /// root form and hides it, so the output window always starts hidden until
        /// SetActive_5101_WIN_ChatingOutput shows it.
        /// </summary>
        public void Open_5101_WIN_ChatingOutput()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/ChattingUI/5101_WIN_ChatingOutput");
            _window_ChatOutput = FindGUIWindow(path);

            if (_window_ChatOutput == null)
            {
                // The current chat channel is passed as both long arguments of the new window.
                _window_ChatOutput = AddGUIObject(path, (long)CSPlayer.Instance.CurChatChannel, (long)CSPlayer.Instance.CurChatChannel);
                // Selecting the "5101_TAB_All" toggle right after creation makes the view start on
                // that tab, before any channel-specific change is applied.
                BitToggle firstToggle = _window_ChatOutput.GetControlByType<BitToggle>("5101_TAB_All");
                ChatoutViewController.Instance.SelectChatoutViewMenu(firstToggle);

                // The origin is taken only when the window is first created, so
                // ResetPos_5101_WIN_ChatingOutput always returns to this first position. The
                // working position starts equal to it.
                _pos_Origin_chatOut.x = _window_ChatOutput.Position.x;
                _pos_Origin_chatOut.y = _window_ChatOutput.Position.y;

                _pos_chatOut = _pos_Origin_chatOut;
            }

            // This runs for a found window as well as a new one, so calling Open again on an open
            // window hides it again.
            _form_ChatOutput = GetRootBitForm(_window_ChatOutput);
            _form_ChatOutput.gameObject.SetActive(false);
        }
        /// <summary>
        /// On desktop, showing the window also pulls it back into view. If x is outside 0–750 or y
        /// is outside 64–580, the position is reset. For example, a window at (800, 100) fails the
        /// x bound and is reset, while (300, 600) fails the y bound. The one-line output window
        /// then gets the opposite flag, so it appears whenever the full window is hidden.
        /// </summary>
        public void SetActive_5101_WIN_ChatingOutput(bool isActive)
        {
            if (_form_ChatOutput)
            {
                _form_ChatOutput.gameObject.SetActive(isActive);
            }
            // The bounds check runs only when showing on desktop; hiding the window, or any call
            // on mobile, never moves it.
            if(isActive == true && GlobalConfig.Instance.IsMobile() == false) // desk top version only
            {
                if(
                    _window_ChatOutput.Position.x < 0 
                    || _window_ChatOutput.Position.x > 750 
                    || _window_ChatOutput.Position.y <  64
                    || _window_ChatOutput.Position.y > 580 
                    )
                {
                    ResetPos_5101_WIN_ChatingOutput();
                }
            }

            // The negated flag means that hiding the full output (false) passes true, and showing
            // it passes false.
            Update_5103_WIN_ChatingOutputOneLine(!isActive);
        }
        /// <summary>
        /// Fills the output label with the chat text for the tab the view controller has selected.
        /// Before the output window is opened, this does nothing.
        /// </summary>
        public void Update_5101_LBL_ChatOut()
        {
            if (_window_ChatOutput != null)
            {
                BitLabel ChatOut = _window_ChatOutput.GetControlByType<BitLabel>("5101_LBL_ChatOut");
                ChatOut.Text = CSChatManager.Instance.GetChatString(ChatoutViewController.Instance.CurSecelctedTab);
            }
        }

        /// <summary>
        /// Sets the working position back to the origin. If the size toggle is on, y is raised by
        /// CONST_CHATTING_CHANGEDHEIGHT, the same shift that Resize applies to the enlarged window.
        /// For example, with an origin y of 400 and a constant of 100, the toggle on gives y 300,
        /// and off gives y 400.
        /// </summary>
        public void ResetPos_5101_WIN_ChatingOutput()
        {
            _pos_chatOut.x = _pos_Origin_chatOut.x;

            if(_window_ChatOutput.GetTglValue<BitToggle>("5101_TGL_ChSizeLevelBox"))
            {
                _pos_chatOut.y = _pos_Origin_chatOut.y - GlobalVar.CONST_CHATTING_CHANGEDHEIGHT;
            }
            else
            {
                _pos_chatOut.y = _pos_Origin_chatOut.y;
            }
            
            // The working position is updated as well as the window, so a later restore after
            // leaving the own city goes to this reset spot.
            _window_ChatOutput.ForceSetPosition(_pos_chatOut.x, _pos_chatOut.y);
        }

        /// <summary>
        /// Runs on a map state change: first the full output window is handled, then the one-line
        /// window is repositioned for the same pair of states.
        /// </summary>
        public void Update_Position_ChatOutAndOutline(BGMapState before, BGMapState state)
        {
            Update_5101_WIN_ChatingOutput(before, state);
            RePosition_5103_WIN_ChatingOutputOneLine(before, state);
        }

        /// <summary>
        /// Entering or staying in the own city on desktop, the window is shown or hidden by the
        /// AutoCall toggle. It is moved to a fixed scaled spot, stripped of its background, Clear
        /// button and line labels, and placed at middle depth. Outside the city, mobile hides both
        /// chat windows. Desktop restores those controls and the background, moves back to the
        /// saved position when coming from the city, and uses bottom depth. On mobile in the own
        /// city, nothing is changed.
        /// </summary>
        public void Update_5101_WIN_ChatingOutput(BGMapState before, BGMapState state)
        {
            if (_window_ChatOutput == null)
                return;

            if (state == BGMapState.BGMapS_MYCity)
            {
                if (GlobalConfig.Instance.IsMobile() == false) // desk top version only
                {
                    // The AutoCall toggle decides whether the output stays visible in the city.
                    // When it is off, the input window is hidden along with it.
                    if (_window_ChatOutput.GetTglValue<BitToggle>("5101_TGL_AutoCall"))
                    {
                        SetActive_5101_WIN_ChatingOutput(true);
                    }
                    else
                    {
                        SetActive_5101_WIN_ChatingOutput(false);
                        SetActive_5100_WIN_ChatingInput(false);
                    }

                    // The current spot is saved before the window is forced to the city position,
                    // so leaving the city can put it back where the player had it.
                    _pos_chatOut.x = _window_ChatOutput.Position.x;
                    _pos_chatOut.y = _window_ChatOutput.Position.y;

                    // Clearing the normal-state background is undone outside the city by copying
                    // the active-state background back in.
                    _window_ChatOutput.Style.normal.background = null;

                    // The target is 350 and 250 converted through MainScreenController, so the
                    // city position follows that controller's screen scaling rather than fixed
                    // pixels.
                    float pos_x = MainScreenController.GetXLength(350);
                    float pos_y = MainScreenController.GetYLength(250);
                    // The enlarged window is lifted by the same constant as in ResetPos, so its
                    // lower edge stays at the same place in both sizes.
                    if (_window_ChatOutput.GetTglValue<BitToggle>("5101_TGL_ChSizeLevelBox"))
                    {
                        pos_y -= GlobalVar.CONST_CHATTING_CHANGEDHEIGHT;
                    }

                    _window_ChatOutput.ForceSetPosition(pos_x, pos_y);

                    _window_ChatOutput.SetVisibleControl<BitButton>("5101_BTN_Clear", false);
                    _window_ChatOutput.SetVisibleControl<BitLabel>("5101_LBL_Line1", false);
                    _window_ChatOutput.SetVisibleControl<BitLabel>("5101_LBL_Line2", false);
                    
                    // Middle depth in the city and bottom depth elsewhere set how the output
                    // window stacks against other forms in each state.
                    _form_ChatOutput.FormDepth = GUIDepth.Middle;
                }
            }
            else 
            {
                // Outside the own city, mobile keeps neither chat window open.
                if (GlobalConfig.Instance.IsMobile() == true)
                {
                    SetActive_5101_WIN_ChatingOutput(false);
                    SetActive_5100_WIN_ChatingInput(false);
                }
                else
                {
                    _window_ChatOutput.SetVisibleControl<BitButton>("5101_BTN_Clear", true);
                    _window_ChatOutput.SetVisibleControl<BitLabel>("5101_LBL_Line1", true);
                    _window_ChatOutput.SetVisibleControl<BitLabel>("5101_LBL_Line2", true);

                    // Only a move out of the own city restores the saved spot; moves between other
                    // states leave the window where it is. SetActive may first reset an off-bounds
                    // window, but the ForceSetPosition that follows overrides that reset with the
                    // saved position.
                    if (before == BGMapState.BGMapS_MYCity)
                    {
                        SetActive_5101_WIN_ChatingOutput(true);
                        _window_ChatOutput.ForceSetPosition(_pos_chatOut.x, _pos_chatOut.y);
                    }

                    // Copies the active-state background into the normal state, which gives back
                    // the background removed while in the city.
                    _window_ChatOutput.Style.normal.background = _window_ChatOutput.Style.active.background;

                    _form_ChatOutput.FormDepth = GUIDepth.Bottom;
                }
            }
        }

        /// <summary>
        /// Grows (flag false: the size toggle turned on) or shrinks (flag true) the window by
        /// CONST_CHATTING_CHANGEDHEIGHT while keeping its bottom edge fixed. Growing, chg is
        /// positive, so y goes up by the height and the height grows by the same amount. The inner
        /// label and the second line move with it.
        /// </summary>
        public void Resize_5101_WIN_ChatingOutput(bool flag)
        {
            if (_window_ChatOutput != null)
            {
                BitLabel ChatOut2 = _window_ChatOutput.GetControlByType<BitLabel>("5101_LBL_Line2");
                BitLabel ChatOutPutControl = _window_ChatOutput.GetControlByType<BitLabel>("5101_LBL_ChatOut");

                // The sign of chg selects the direction. With flag true, chg is negative and every
                // step below runs in reverse. With a constant of 100 and flag false, a window at y
                // 300 and height 200 ends at y 200 and height 300.
                float chg = GlobalVar.CONST_CHATTING_CHANGEDHEIGHT;
                if (flag == true)
                    chg = chg * -1;

                // The saved position moves by the same amount, so a later restore after leaving
                // the city matches the window's new size.
                _pos_chatOut.y = _pos_chatOut.y - chg;

                _window_ChatOutput.ForceSetPosition(_window_ChatOutput.Position.x, _window_ChatOutput.Position.y - chg);

                _window_ChatOutput.ForceSetSize(_window_ChatOutput.Size.Width, _window_ChatOutput.Size.Height + chg);

                if (ChatOut2 != null)
                {
                    // The second line label is shifted by +chg, opposite to the window's shift, so
                    // it keeps its place relative to the fixed bottom edge.
                    ChatOut2.ForceSetYPosition(ChatOut2.Position.y + chg);
                }
                if (ChatOutPutControl != null)
                {
                    // The chat label keeps its width and gains chg in height. It is then scrolled
                    // to the bottom, so the newest text stays in view after the size change.
                    ChatOutPutControl.ForceSetSize(ChatOutPutControl.Position.width, ChatOutPutControl.Position.height + chg);
                    ChatOutPutControl.SetScrollBottom();
                }
            }
        }

        /// <summary>
        /// Follows the same find-or-create pattern as the output window. On creation, the input UI
        /// is updated for the current channel, and the output window's tab menu is switched to that
        /// channel. This step hands over _window_ChatOutput, so the output window is expected to be
        /// opened first.
        /// </summary>
        public void Open_5100_WIN_ChatingInput()
        {
            string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/ChattingUI/5100_WIN_ChatingInput");
            _window_ChatInput = FindGUIWindow(path);

            if (_window_ChatInput == null)
            {
                _window_ChatInput = AddGUIObject(path, (long)CSPlayer.Instance.CurChatChannel, (long)CSPlayer.Instance.CurChatChannel);

                Update_5100_WIN_ChatingInput(CSPlayer.Instance.CurChatChannel);

                ChatoutViewController.Instance.ChangeChatoutViewMenu(_window_ChatOutput, CSPlayer.Instance.CurChatChannel);
            }

            // As with the output window, the input form is cached and hidden on every call, new or
            // reused.
            _form_ChatInput = GetRootBitForm(_window_ChatInput);
            _form_ChatInput.gameObject.SetActive(false);
        }

        #endregion


        #region temporary codes for steam version


        /// <summary>
        /// Chooses and applies the tutorial highlight for a quest. Three early exits run first: the
        /// switch flag is off, quest 9 while the troops window is open, or any open message dialog.
        /// Most cases then stop if IsHavingMouseLeftUI is true; cases 167 and 168 instead stop
        /// while a material-consume request is pending. Each case checks which windows are open to
        /// decide whether to highlight the passed control, a control inside an open window, or to
        /// clear a highlight. Any quest ID not listed highlights the passed control as a button.
        /// </summary>
        public void CheckHighLightUIFromQuestData(long questID, string winName, string ctrlName)
        {
            if (SwitchCheckHighlight == false)
            {
                return;
            }

            // For quest 9, this early check is the only troops-window test, so case 9 below runs
            // only while that window is closed.
            if (questID == 9)
            {
                string pvpPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                BitWindow pvpWnd = FindGUIWindow(pvpPath);
                if (pvpWnd != null)
                {
                    return;
                }
            }

            // While a message dialog is open, no highlight is changed for any quest.
            if (MsgSystem.Instance.IsMSGDialogOpend == true)
            {

                return;
            }

            switch (questID)
            {
                // Highlights the passed button only while the troops window is closed. If it is
                // open, the call returns without changing anything. Cases 43, 22 and 166 below
                // repeat this logic exactly.
                case 41:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                        BitWindow pvpWnd = FindGUIWindow(path);
                        if (pvpWnd == null)
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                    }
                    break;
                // Same rule as case 41: passed button only while the troops window is closed.
                case 43:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                        BitWindow pvpWnd = FindGUIWindow(path);
                        if (pvpWnd == null)
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                    }
                    break;
                // Same rule as case 41: passed button only while the troops window is closed.
                case 22:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                        BitWindow pvpWnd = FindGUIWindow(path);
                        if (pvpWnd == null)
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                    }
                    break;
                // Same rule as case 41: passed button only while the troops window is closed.
                case 166:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                        BitWindow pvpWnd = FindGUIWindow(path);
                        if (pvpWnd == null)
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                    }
                    break;
                // Removes the highlight on the world map and shows it in every other map state.
                // Case 162 follows the same pattern keyed on the own city instead.
                case 44:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_World)
                        {
                            DeHighLightControl<BitButton>(winName, ctrlName, questID);
                        }
                        else
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                    }
                    break;
                // The troops window is already known to be closed here, from the check at the top.
                // If the arrow sprite can be attached now, the passed button is highlighted at
                // once. Otherwise, "ReserveBtnHighLight" is scheduled through SGTimer after 1.0
                // seconds, with the troops path, "5202_PIC_Item" and the quest ID as its
                // arguments.
                case 9:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        // This path is used only as the GUIName argument of the delayed call, not
                        // as a window check.
                        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");


                        if (IsPossibleAttatchSpriteArrow())
                        {
                            if (CSUtils.IsDebug())
                                Debug.Log("ReserveBtnHighLight " + questID);

                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                        else
                        {
                            if (CSUtils.IsDebug())
                                Debug.Log("ReserveBtnHighLight " + questID);

                            SGTimer.ReserveFunctions(
                                1.0f,
                                "ReserveBtnHighLight",
                                CSPlayer.Hash("GUIName", path, "BtnName", "5202_PIC_Item", "QuestID", questID));
                        }
                    }
                    break;
                // The two steps are independent and can both apply. The passed button is
                // highlighted while the troops object is absent. Separately, if the build-up
                // window is open, the Plus button in its first table cell (0, 0) is highlighted
                // under CONST_TUTORIAL_TEMPQUESTID_LW rather than the quest ID.
                case 145:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                        UnityEngine.GameObject pvpWnd = FindGUIObject(path);
                        if (pvpWnd == null)
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }

                        string mixing_path = UIPathInfo.Instance.GetGUIPath("GUI/CommanderUI/5201_WIN_BildUp");
                        BitWindow pvpMixWnd = FindGUIWindow(mixing_path);
                        if (pvpMixWnd != null)
                        {
                            BitTextureTable table = pvpMixWnd.GetControlByType<BitTextureTable>("5201_TXT_BildUp");
                            BitGroup child = (table != null) ? table.GetChild(0, 0) : null;
                            if (child != null)
                            {
                                BitButton btn = child.GetControlByTypeOfContainer<BitButton>("5201_BTN_Plus");
                                HighLightControl(pvpMixWnd, btn, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);
                            }
                        }
                    }
                    break;
                // Acts only outside the own city. On mobile, a control name found in
                // SmartBottomMenuHUDUIList is looked up in the bottom deco window instead of the
                // passed one. After highlighting, the whole HUD is disabled. The two
                // SetEnableControl calls come after DisableAllHUDUI, so they have the last word on
                // the target button and the "HighLightAniBox123" animated button.
                case 148:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_MYCity)
                        {
                            if (GlobalConfig.Instance.IsMobile() && SmartBottomMenuHUDUIList.Contains(ctrlName))
                            {
                                winName = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom");
                            }

                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                            DisableAllHUDUI();
                            SetEnableControl<BitButton>(FindGUIForm(winName), ctrlName, true);
                            SetEnableControl<BitAniButton>(FindGUIForm(winName), "HighLightAniBox123", true);
                        }
                    }
                    break;
                // With the troops window closed, the passed button is highlighted. With it open,
                // the Mix button is highlighted only when both mix commander IDs are above zero.
                // For example, left 5 and right 0 removes the Mix highlight under quest ID 29.
                case 29:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                        BitWindow pvpWnd = FindGUIWindow(path);
                        if (pvpWnd == null)
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                        else
                        {
                            if (GuiUtil.MixLeftCMDID > 0 && GuiUtil.MixRightCMDID > 0)
                            {
                                BitButton pvpBtn = pvpWnd.GetControlByType<BitButton>("5554_BTN_Mix");
                                HighLightControl(pvpWnd, pvpBtn, questID);
                            }
                            else
                            {
                                BitButton pvpBtn = pvpWnd.GetControlByType<BitButton>("5554_BTN_Mix");
                                DeHighLightControl(pvpBtn, 29);
                            }
                        }
                    }
                    break;
                // If the strengthening button window is open, its Item button is highlighted.
                // Otherwise, the passed control is highlighted as a toggle rather than a button,
                // but only while the gear strengthening object is absent.
                case 12:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        string path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5149_WIN_StrengtheningBtn");
                        BitWindow questWnd = FindGUIWindow(path);

                        if( questWnd != null )
                        {
                            BitButton iconBtn = questWnd.GetControlByType<BitButton>("5149_BTN_Item");
                            if (iconBtn != null)
                            {
                                HighLightControl(questWnd, iconBtn, questID);
                            }
                        }
                        else
                        {
                            string gear_path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
                            UnityEngine.GameObject gearWnd = FindGUIObject(gear_path);
                            if ( gearWnd == null )
                                HighLightControl(winName, ctrlName, typeof(BitToggle), questID);
                        }
                    }
                    break;
                // With the pub window open, the Promotion button in its first slot cell (0, 0) is
                // highlighted. Otherwise, the passed button is.
                case 28:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        string pub_path = UIPathInfo.Instance.GetGUIPath("GUI/PubUI/5555_WIN_Pub");
                        BitWindow questWnd2 = FindGUIWindow(pub_path);
                        if (questWnd2 != null)
                        {
                            BitTextureTable baseTable = questWnd2.GetControlByType<BitTextureTable>("5555_TXT_PubSlot");
                            BitGroup child1 = (baseTable != null) ? baseTable.GetChild(0, 0) : null;
                            if (child1 != null)
                            {
                                BitButton pubBtn = child1.GetControlByTypeOfContainer<BitButton>("5555_BTN_Promotion");
                                HighLightControl(questWnd2, pubBtn, questID);
                            }
                        }
                        else
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                    }
                    break;
                // The whole HUD is disabled first. If the collect window is open, its Levy button
                // is highlighted by path. Otherwise, the passed window is re-enabled after the HUD
                // disable, so that its button can still be used, and then highlighted.
                case 4:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        DisableAllHUDUI();

                        string collect_path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5561_WIN_Collect");
                        BitWindow collectWnd = FindGUIWindow(collect_path);
                        if (collectWnd != null)
                        {
                            HighLightControl(collect_path, "5561_BTN_Levy", typeof(BitButton), questID);
                        }
                        else
                        {
                            SetWindowEnable(winName, true);
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                    }
                    break;
                // On desktop outside the scenario map, only the top deco GoToWar button is
                // highlighted, under CONST_TUTORIAL_TEMPQUESTID_LN, and only while the troops
                // object is absent. In any other case the dungeon windows drive the choice: the
                // dungeon mode window's private button first, then the private dungeon window's
                // Start button, and otherwise the passed button.
                case 161:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        if (GlobalConfig.IsDeskTop() && CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_Scenario)
                        {
                            string war_path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                            UnityEngine.GameObject pvpWnd = FindGUIObject(war_path);
                            if (pvpWnd == null)
                            {
                                string hubTopPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                                HighLightControl(hubTopPath, "5133_BTN_GoToWar", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
                            }
                        }
                        else
                        {
                            string path = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5522_WIN_DungeonMode");
                            BitWindow pveWnd = FindGUIWindow(path);
                            if (pveWnd != null)
                            {
                                BitButton pveBtn = pveWnd.GetControlByType<BitButton>("5522_BTN_PrivateDun");
                                HighLightControl(pveWnd, pveBtn, questID);
                            }
                            else
                            {
                                string dungeonPath2 = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5523_WIN_PrivateDungeon");
                                BitWindow pveWnd2 = FindGUIWindow(dungeonPath2);
                                if (pveWnd2 != null)
                                {
                                    // Once the private dungeon window is open, the passed button
                                    // loses its highlight. Start is highlighted only when the
                                    // window's current tab toggle is named "5523_TAB_PrivateDun";
                                    // a null toggle or any other tab leaves nothing highlighted.
                                    DeHighLightControl<BitButton>(winName, ctrlName, questID);

                                    BitToggle tglCurWnd = PrivateDunViewController.Instance.GetCurToggle(pveWnd2);

                                    if (tglCurWnd != null && tglCurWnd.name == "5523_TAB_PrivateDun")
                                    {
                                        BitButton pveStart = pveWnd2.GetControlByType<BitButton>("5523_BTN_Start");
                                        HighLightControl(pveWnd2, pveStart, questID);
                                    }
                                }
                                else
                                {
                                    HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                                }
                            }
                        }
                    }
                    break;
                // Removes the highlight in the own city and shows it in every other map state.
                case 162:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity )
                        {
                            DeHighLightControl<BitButton>(winName, ctrlName, questID);
                        }
                        else
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                    }
                    break;
                // With the dungeon mode window open, its normal dungeon button is highlighted.
                // Otherwise, the passed button is.
                case 165:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        string path = UIPathInfo.Instance.GetGUIPath("GUI/UIDungeon/5522_WIN_DungeonMode");
                        BitWindow pveWnd = FindGUIWindow(path);
                        if (pveWnd != null)
                        {
                            BitButton pveBtn = pveWnd.GetControlByType<BitButton>("5522_BTN_NormalDun");
                            HighLightControl(pveWnd, pveBtn, questID);
                        }
                        else
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                        }
                    }
                    break;
                // This case has no mouse check; a pending material-consume request stops it
                // instead. The hint needs the player's nation to own at least one item of the
                // fixed type below. If the gear window is closed, the passed button is
                // highlighted. If it is open and the item count is at least 10, the item's cell in
                // the gear table is highlighted. On mobile, the hint moves to the Use button once
                // that cell is the first selected one.
                case 167:
                    {
                        if (CSSupportManager.Instance.IsRequestConsumeMaterial == true)
                            return;

                        // find it and highlight
                        LanvoTra.PlayerData.PlayerInfoManager player = CSPlayer.Instance.GetPlayerInfo(0);
                        if (player != null)
                        {
                            // The same fixed item type is read again in case 170 as the item whose
                            // count is checked there.
                            long item_type = 60019;
                            LanvoTra.PlayerData.ItemComponent texItem = player.GetMyNation().GetFirstItem(item_type);

                            if (texItem == null)
                                return;

                            string gear_path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
                            BitWindow baseQuestWnd = FindGUIWindow(gear_path);

                            if (baseQuestWnd != null)
                            {
                                long index;
                                texItem.GetData((int)CombineEquipBoxParts.INDEX, out index);

                                long compare;
                                texItem.GetData((int)CombineEquipBoxParts.COUNT, out compare);

                                // For example, a count of 9 leaves nothing highlighted while the
                                // gear window is open; a count of 10 or more goes on.
                                if (compare >= 10)
                                {
                                    BitTextureTable baseTable = baseQuestWnd.GetControlByType<BitTextureTable>("5202_TXT_Gear");

                                    if (baseTable != null)
                                    {

                                        int row, col;
                                        // IndexToPoint turns the item's stored slot index into the
                                        // row and column of the gear table. GetChild then returns
                                        // that cell's group, which holds the item box.
                                        baseTable.IndexToPoint((int)index, out row, out col);

                                        BitGroup child = baseTable.GetChild(row, col);
                                        if (child != null)
                                        {
                                            BitBox baseItem = child.GetControlByTypeOfContainer<BitBox>("5202_PIC_Item");

                                            if( GlobalConfig.Instance.IsMobile() )
                                            {
                                                int row_prev, col_prev;
                                                // On mobile, when the table's first selected cell is
                                                // the item's own cell, the highlight moves from the
                                                // item box to the Use button. Otherwise, it stays on
                                                // the box.
                                                baseTable.GetFirstSelectedItem(out row_prev, out col_prev);
                                                if (row_prev == row && col_prev == col)
                                                {
                                                    BitButton docBtn2 = baseQuestWnd.GetControlByType<BitButton>("5202_BTN_Use");

                                                    DeHighLightControl(baseItem);
                                                    HighLightControl(baseQuestWnd, docBtn2, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS); // this quest id is modified
                                                }
                                                else
                                                {
                                                    HighLightControl(baseQuestWnd, baseItem, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);  //this quest id is  modified
                                                }
                                            }
                                            else
                                            {
                                                // Desktop always highlights the item box, under
                                                // CONST_TUTORIAL_TEMPQUESTID_RS instead of the LS ID
                                                // used on mobile.
                                                HighLightControl(baseQuestWnd, baseItem, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RS);  //this quest id is  modified
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                            }
                        }
                    }
                    break;
                // Follows the same path as case 167 with a different fixed item type and no
                // minimum count. Any owned stack of that type gets its cell highlighted while the
                // gear window is open.
                case 168:
                    {
                        if (CSSupportManager.Instance.IsRequestConsumeMaterial == true)
                            return;

                        LanvoTra.PlayerData.PlayerInfoManager player = CSPlayer.Instance.GetPlayerInfo(0);
                        if (player != null)
                        {
                            long item_type = 52136;
                            LanvoTra.PlayerData.ItemComponent texItem = player.GetMyNation().GetFirstItem(item_type);

                            if (texItem == null)
                                return;

                            string gear_path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
                            BitWindow baseQuestWnd = FindGUIWindow(gear_path);

                            if (baseQuestWnd != null)
                            {
                                long index;
                                texItem.GetData((int)CombineEquipBoxParts.INDEX, out index);

                                BitTextureTable baseTable = baseQuestWnd.GetControlByType<BitTextureTable>("5202_TXT_Gear");
                                if (baseTable != null)
                                {
                                    int row, col;
                                    baseTable.IndexToPoint((int)index, out row, out col);

                                    BitGroup child = baseTable.GetChild(row, col);
                                    if (child != null)
                                    {
                                        BitBox baseItem = child.GetControlByTypeOfContainer<BitBox>("5202_PIC_Item");
                                        if (GlobalConfig.Instance.IsMobile())
                                        {
                                            int row_prev, col_prev;
                                            baseTable.GetFirstSelectedItem(out row_prev, out col_prev);
                                            if (row_prev == row && col_prev == col)
                                            {
                                                BitButton docBtn2 = baseQuestWnd.GetControlByType<BitButton>("5202_BTN_Use");

                                                DeHighLightControl(baseItem);
                                                HighLightControl(baseQuestWnd, docBtn2, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS); // this quest id is modified
                                            }
                                            else
                                            {
                                                HighLightControl(baseQuestWnd, baseItem, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS);  //this quest id is  modified
                                            }
                                        }
                                        else
                                        {
                                            HighLightControl(baseQuestWnd, baseItem, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RS);  //this quest id is  modified
                                        }
                                    }
                                }
                            }
                            else
                            {
                                HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                            }
                        }
                    }
                    break;
                // Desktop only. The jewel list is scanned in order, and items the nation does not
                // own are skipped. The first owned type decides the outcome: its gear table cell
                // is highlighted if the gear window is open, otherwise the passed button is. If no
                // listed type is owned, nothing happens.
                case 169:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        // mobile dont need
                        if (GlobalConfig.Instance.IsMobile() == true)
                            return;

                        LanvoTra.PlayerData.PlayerInfoManager player = CSPlayer.Instance.GetPlayerInfo(0);
                        if (player != null)
                        {
                            for (int jewelindex = 0, jewelcount = this.tempJewelItemIDs.Count; jewelindex < jewelcount; jewelindex++)
                            {
                                long tmp_item_type = this.tempJewelItemIDs[jewelindex];

                                LanvoTra.PlayerData.ItemComponent jewelItem = player.GetMyNation().GetFirstItem(tmp_item_type);

                                if (jewelItem == null)
                                    continue;

                                {
                                    string gear_path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
                                    BitWindow baseQuestWnd = FindGUIWindow(gear_path);

                                    if (baseQuestWnd != null)
                                    {
                                        long index;
                                        jewelItem.GetData((int)CombineEquipBoxParts.INDEX, out index);

                                        BitTextureTable baseTable = baseQuestWnd.GetControlByType<BitTextureTable>("5202_TXT_Gear");
                                        if (baseTable != null)
                                        {
                                            int row, col;
                                            baseTable.IndexToPoint((int)index, out row, out col);

                                            BitGroup child = baseTable.GetChild(row, col);
                                            if (child != null)
                                            {
                                                if (GlobalConfig.Instance.IsMobile() == false)
                                                {
                                                    BitBox baseItem = child.GetControlByTypeOfContainer<BitBox>("5202_PIC_Item");
                                                    HighLightControl(baseQuestWnd, baseItem, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RS);  //this quest id is  modified
                                                }
                                                    
                                            }
                                        }
                                    }
                                    else
                                    {
                                        HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                                    }
                                    // This break leaves the for loop, not the switch, so at most
                                    // one owned jewel type is ever handled per call.
                                    break;
                                }
                            }
                        }
                    }
                    break;
                // Starts only once the nation owns some listed jewel type. It then needs the fixed
                // item type from case 167, at least 20 of it, and a paid cash value of at least
                // 100000. For example, a count of 25 with paid cash of 50000 fails and highlights
                // nothing. When met, the Gem button is highlighted if the strengthening button
                // window is open; otherwise, the cool-strengthen toggle is, while the gem window
                // is closed.
                case 170:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        LanvoTra.PlayerData.PlayerInfoManager player = CSPlayer.Instance.GetPlayerInfo(0);
                        if (player != null)
                        {
                            for (int jewelindex = 0, jewelcount = this.tempJewelItemIDs.Count; jewelindex < jewelcount; jewelindex++)
                            {
                                long tmp_item_type = this.tempJewelItemIDs[jewelindex];

                                LanvoTra.PlayerData.ItemComponent jewelItem = player.GetMyNation().GetFirstItem(tmp_item_type);

                                if (jewelItem == null)
                                    continue;

                                long gem_enforce_cost_gold = 60019;
                                LanvoTra.PlayerData.ItemComponent texItem = player.GetMyNation().GetFirstItem(gem_enforce_cost_gold);

                                // Missing the fixed item ends the whole method here, not just this
                                // pass of the loop.
                                if (texItem == null)
                                    return;

                                long count;
                                texItem.GetData((int)CombineEquipBoxParts.COUNT, out count);

                                // Paid cash is read from the CASH property group, CASH_PAID entry,
                                // of player slot 0.
                                long paid_Cash = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData((int)EPLAYER_PROPERTY.CASH, (int)EPLAYER_PROPERTY.CASH_PAID);

                                if (count >= 20 && paid_Cash >= 100000)
                                {
                                    string gear_path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5149_WIN_StrengtheningBtn");
                                    BitWindow baseQuestWnd = FindGUIWindow(gear_path);

                                    if (baseQuestWnd != null)
                                    {
                                        BitButton qbtnCost = baseQuestWnd.GetControlByType<BitButton>("5149_BTN_Gem");
                                        if (qbtnCost != null)
                                        {
                                            HighLightControl(baseQuestWnd, qbtnCost, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);
                                        }
                                    }
                                    else
                                    {
                                        string gembox_path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5362_WIN_StrengthenGem");
                                        BitWindow baseGemboxWnd = FindGUIWindow(gembox_path);
                                        if (baseGemboxWnd == null)
                                        {
                                            string cooltime_path = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5121_WIN_CoolStrengthen");
                                            BitWindow cooltimeQuestWnd = FindGUIWindow(cooltime_path);

                                            if (cooltimeQuestWnd != null)
                                            {
                                                BitToggle qbtnCost = cooltimeQuestWnd.GetControlByType<BitToggle>("5121_TGL_CoolStrengthen");
                                                HighLightControl(cooltimeQuestWnd, qbtnCost, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);
                                            }
                                        }
                                    }

                                    // The loop ends after the first jewel that meets the
                                    // thresholds. When they fail, the loop goes on to the next
                                    // owned jewel, but the values checked do not depend on the
                                    // jewel, so each later pass gets the same result.
                                    break;
                                }
                            }
                        }
                    }
                    break;
                // The passed button is highlighted only while the CWar window object is absent,
                // and the control name is logged in debug builds.
                case 183:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        UnityEngine.GameObject cwarUIObj = FindGUIObject( UIPathInfo.Instance.GetGUIPath( "GUI/CWarUI/5564_WIN_CWar" ) );
                        if (cwarUIObj == null)
                        {
                            HighLightControl(winName, ctrlName, typeof(BitButton), questID);

                            if (CSUtils.IsDebug())
                                Debug.Log("HighLightControl " + ctrlName);
                        }
                    }
                    break;
                // Quest IDs without their own case just highlight the passed control as a button,
                // after the same mouse check.
                default:
                    {
                        if (IsHavingMouseLeftUI())
                            return;

                        HighLightControl(winName, ctrlName, typeof(BitButton), questID);
                    }
                    break;
            }
        }

        #endregion


        #region temporary codes for steam version

        /// <summary>
        /// Appends eighteen item type IDs in six groups of three. Their order is the order in which
        /// cases 169 and 170 search for an owned jewel. Nothing here clears the list first, so each
        /// call appends the IDs again; since both cases stop at the first owned type, repeated
        /// entries would not change which type they pick.
        /// </summary>
        void InitTempJewelItem()
        {
            tempJewelItemIDs.Add(65001);
            tempJewelItemIDs.Add(65002);
            tempJewelItemIDs.Add(65003);

            tempJewelItemIDs.Add(66001);
            tempJewelItemIDs.Add(66002);
            tempJewelItemIDs.Add(66003);

            tempJewelItemIDs.Add(67001);
            tempJewelItemIDs.Add(67002);
            tempJewelItemIDs.Add(67003);

            tempJewelItemIDs.Add(68001);
            tempJewelItemIDs.Add(68002);
            tempJewelItemIDs.Add(68003);

            tempJewelItemIDs.Add(69001);
            tempJewelItemIDs.Add(69002);
            tempJewelItemIDs.Add(69003);

            tempJewelItemIDs.Add(70001);
            tempJewelItemIDs.Add(70002);
            tempJewelItemIDs.Add(70003);
        }

        #endregion
    }
}
