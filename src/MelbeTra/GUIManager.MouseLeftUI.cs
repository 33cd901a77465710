/*
 * Drives the tutorial cursor hint, a single click-hint window placed beside a target control on
 * one of four sides, showing either a left-button or a right-button image. AddMouseClickUI looks
 * up the side for a quest ID in m_AttachedMouseUIH, which holds only what InitAttachedMouseUIH
 * adds. It adjusts that side on mobile and hands off to AddMouseLeftClickUI, which shows and
 * positions the window, records an entry in MouseLeftUIInventory and increments
 * MouseClickUI_OpenCounter. The Delete and Destroy methods remove the window, trim or clear the
 * inventory, and decrement that counter. CatchAcceptedQuest and CatchFinishQuestCom react to quest
 * events by highlighting or un-highlighting particular controls.
 */
using UnityEngine;
using System;
using System.Linq;

namespace MelbeTra
{
    public partial class GUIManager
    {
            /// <summary>
            /// Rebuilds the quest-ID-to-side table from scratch. The Clear first lets the method
            /// run again without error, because Dictionary.Add throws ArgumentException on a
            /// repeated key. Any ID added later must therefore differ from every existing entry,
            /// including the values of the GlobalVar tutorial constants.
            /// </summary>
            private void InitAttachedMouseUIH()
            {
                m_AttachedMouseUIH.Clear();
                // The L and R tutorial constants map to the same four sides. The R ones also make
                // AddMouseLeftClickUI show the right-button image instead of the left one.
                m_AttachedMouseUIH.Add(GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LE, CSSceneController.ArrowBtnPos.ABP_East);
                m_AttachedMouseUIH.Add(GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW, CSSceneController.ArrowBtnPos.ABP_West);
                m_AttachedMouseUIH.Add(GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LS, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RE, CSSceneController.ArrowBtnPos.ABP_East);
                m_AttachedMouseUIH.Add(GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RW, CSSceneController.ArrowBtnPos.ABP_West);
                m_AttachedMouseUIH.Add(GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RS, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RN, CSSceneController.ArrowBtnPos.ABP_North);
                // Plain numeric quest IDs map straight to a side. Insertion order has no effect on
                // lookups.
                m_AttachedMouseUIH.Add(1, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(2, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(3, CSSceneController.ArrowBtnPos.ABP_South);
                // On mobile, GetDirectionOfMouseClickUI never reaches this entry: ID 4 returns
                // East there instead of West.
                m_AttachedMouseUIH.Add(4, CSSceneController.ArrowBtnPos.ABP_West);
                m_AttachedMouseUIH.Add(6, CSSceneController.ArrowBtnPos.ABP_West);
                m_AttachedMouseUIH.Add(7, CSSceneController.ArrowBtnPos.ABP_West);
                m_AttachedMouseUIH.Add(8, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(9, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(11, CSSceneController.ArrowBtnPos.ABP_West);
                m_AttachedMouseUIH.Add(12, CSSceneController.ArrowBtnPos.ABP_West);
                m_AttachedMouseUIH.Add(14, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(17, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(22, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(23, CSSceneController.ArrowBtnPos.ABP_West);
                m_AttachedMouseUIH.Add(28, CSSceneController.ArrowBtnPos.ABP_West);        
                m_AttachedMouseUIH.Add(29, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(31, CSSceneController.ArrowBtnPos.ABP_West);
                m_AttachedMouseUIH.Add(32, CSSceneController.ArrowBtnPos.ABP_West);
                m_AttachedMouseUIH.Add(41, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(42, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(43, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(44, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(145, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(147, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(148, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(149, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(11060, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(10101,CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(10102,CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(10103, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(10104, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(10105, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(10106, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(10107, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(10108, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(161, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(162, CSSceneController.ArrowBtnPos.ABP_North);
                m_AttachedMouseUIH.Add(163, CSSceneController.ArrowBtnPos.ABP_East);
                m_AttachedMouseUIH.Add(164, CSSceneController.ArrowBtnPos.ABP_East);
                m_AttachedMouseUIH.Add(165, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(166, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(167, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(168, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(169, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(183, CSSceneController.ArrowBtnPos.ABP_South);
                m_AttachedMouseUIH.Add(10301,CSSceneController.ArrowBtnPos.ABP_North);
            }

            /// <summary>
            /// Resolves the side for a quest ID, returning ABP_Non when the ID has no entry.
            /// Example: 22 gives ABP_South and 5 gives ABP_Non. On mobile, 4 gives ABP_East.
            /// </summary>
            public CSSceneController.ArrowBtnPos GetDirectionOfMouseClickUI(long questID)
            {
                // This mobile special case is checked before the table, so it overrides the
                // table's West entry for ID 4.
                if (GlobalConfig.Instance.IsMobile() && questID == 4)
                {
                    return CSSceneController.ArrowBtnPos.ABP_East;
                }

                // ContainsKey guards the indexer, so an unmapped ID yields ABP_Non instead of
                // throwing KeyNotFoundException.
                if (m_AttachedMouseUIH.ContainsKey(questID))
                {
                    return m_AttachedMouseUIH[questID];
                }
                else
                {
                    return CSSceneController.ArrowBtnPos.ABP_Non;
                }
            }

            /// <summary>
            /// 添加到达时的鼠标点击动画
            /// </summary>
            /// <param name="control">触发ABI动画的控件 </param>
            /// <param name="questID">与任务相关的ID</param>
            public void AddMouseClickUI(BitControl control, long questID)
            {
                // IDs at or below the NON tutorial constant never produce a hint, and no table
                // lookup is made for them.
                if (questID <= GlobalVar.CONST_TUTORIAL_TEMPQUESTID_NON)
                {
                    return;
                }
                // The looked-up side can still be replaced by the mobile rules below before it is
                // checked against ABP_Non.
                CSSceneController.ArrowBtnPos direct = GetDirectionOfMouseClickUI(questID);
                //移动平台的修改
                if (GlobalConfig.Instance.IsMobile() == true)
                {
                    // On mobile, the main-menu button always gets an East hint, even when its
                    // quest ID is unmapped and the lookup returned ABP_Non.
                    if (control.name == "5133_BTN_MainMenu")
                    {
                        if (CSUtils.IsDebug())
                        {
                            Debug.Log("5133_BTN_MainMenu ");
                        }
                        direct = CSSceneController.ArrowBtnPos.ABP_East;
                    }
                    // A West hint on the right half of the screen is flipped to East, which places
                    // the window on the control's left side instead. Example: with a screen width
                    // of 1280, a West control at X 700 is past 640 and becomes East. At X 500 it
                    // stays West.
                    if (control.AbsoluteLocation.X > MainScreenController.CurScreen_Width / 2 && direct == CSSceneController.ArrowBtnPos.ABP_West)
                    {
                        direct = CSSceneController.ArrowBtnPos.ABP_East;
                    }
                }
                // The ABP_Non check comes after the mobile rules, so only the main-menu override
                // can rescue an unmapped ID.
                if (direct == CSSceneController.ArrowBtnPos.ABP_Non)
                {
                    return;
                }
                // Builds and positions the hint, adds an inventory entry and increments the open
                // counter.
                AddMouseLeftClickUI(control, direct, questID);
            }

            /// <summary>
            /// 清除在新场景中不再使用的UI库存
            /// </summary>
            /// <returns> true 清除任何库存 / false -> 库存为空</returns>
            public bool ClearMouseLeftUIOnInventory()
            {
                // Only empties the list. The hint window and MouseClickUI_OpenCounter are left as
                // they are. Returns false when there was nothing to clear.
                if (MouseLeftUIInventory.Count > 0)
                {
                    MouseLeftUIInventory.Clear();
                    return true;
                }
                return false;
            }

            /// <summary>
            /// 删除在新场景中不再使用的UI库存
            /// </summary>
            /// <returns>true 清除任何库存 / false -> 库存为空</returns>
            public bool DeleteMouseLeftUIByParentName(string ParentName)
            {
                // Stops at the first match. Returning right after RemoveAt means no later index is
                // skipped or shifted mid-loop.
                for (int i = 0; i < MouseLeftUIInventory.Count; i++)
                {
                    // The argument must contain the stored name, not the reverse. Example: a
                    // stored "5133_BTN_Castle" matches the argument "5133_BTN_Castle" or any
                    // longer string containing it. Stored names come from control.name in
                    // AddMouseLeftClickUI. string.Contains throws ArgumentNullException if a
                    // stored name is null.
                    if (ParentName.Contains(MouseLeftUIInventory[i].ParentName))
                    {
                        MouseLeftUIInventory.RemoveAt(i);
                        // Removing one entry also removes the shared hint window and decrements
                        // the counter, even when other entries remain in the list.
                        DestroyMouseLeftClickUI();
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// 删除现有的UI库存
            /// </summary>
            /// <param name="QuestID">存储在库存中的UI QuestID</param>
            /// <returns>true / false ->没有给定QuestID的UI</returns>
            public bool DeleteMouseLeftUIOnInventory(long QuestID)
            {
                // Removes only the first entry with this QuestID. Duplicates can exist because
                // AddMouseLeftUIOnInventory does not check for them.
                for (int i = 0; i < MouseLeftUIInventory.Count; i++)
                {
                    if (MouseLeftUIInventory[i].QuestID == QuestID)
                    {
                        MouseLeftUIInventory.RemoveAt(i);
                        DestroyMouseLeftClickUI();
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// Returns entries in insertion order, not by Priority. Returns null when the list is
            /// empty, so callers must check for null.
            /// </summary>
            public _MouseLeftUIInventoryInfo GetFirstMouseLeftUIOnInventory()
            {
                if (MouseLeftUIInventory.Count > 0)
                {
                    return MouseLeftUIInventory[0];
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// 在库存阶段添加UI
            /// </summary>
            /// <param name="Priority">UI显示优先级</param>
            public void AddMouseLeftUIOnInventory(long QuestID, MLeftInventoryType type, int Priority, string ParentName)
            {
                // Each call appends a new entry with no duplicate check, so the same QuestID or
                // ParentName can appear more than once.
                _MouseLeftUIInventoryInfo inventory = new _MouseLeftUIInventoryInfo();
                inventory.QuestID = QuestID;
                inventory.type = type;
                inventory.Priority = Priority;
                inventory.ParentName = ParentName;
                MouseLeftUIInventory.Add(inventory);
                if (CSUtils.IsDebug())
                {
                    Debug.Log("AddMouseLeftUIOnInventory " + ParentName);
                }
            }

            /// <summary>
            /// 检查UI是否存在于UI库存中
            /// </summary>
            /// <param name="QuestID"></param>
            /// <returns>true 找到给定ID / false:没有给定ID的UI</returns>
            private bool IsHavingMouseLeftUI(long QuestID)
            {
                // Linear scan by QuestID, used by DeleteMouseLeftClickUI(long) to decide whether
                // anything should be removed.
                for (int i = 0; i < MouseLeftUIInventory.Count; i++)
                {
                    if (MouseLeftUIInventory[i].QuestID == QuestID)
                    {
                        return true;
                    }
                }
                return false;
            }

            /// <summary>
            /// 检查UI库存是否为空
            /// </summary>
            /// <returns> true / false </returns>
            public bool IsHavingMouseLeftUI()
            {
                // Any stored entry counts as a visible hint, whatever its Priority or type.
                if (MouseLeftUIInventory.Count > 0)
                {
                    return true;
                }
                // On mobile, IsHavingQuestDialogSprite can make this true even with an empty
                // inventory.
                if (GlobalConfig.Instance.IsMobile() && IsHavingQuestDialogSprite())
                {
                    return true;
                }


                return false;
            }

            /// <summary>
            /// 检查时间UI是否属于优先级UI
            /// </summary>
            /// <param name="Priority"></param>
            /// <returns></returns>
            private bool CanAddableMouseLeftUI(int Priority)
            {
                if (MouseLeftUIInventory.Count > 0)
                {
                    return true;
                }
                for (int i = 0; i < MouseLeftUIInventory.Count; i++)
                {
                    if (MouseLeftUIInventory[i].Priority <= Priority)
                    {
                        return false;
                    }
                }
                return true;
            }
            /// <summary>
            /// AddMouseLeftClickUI
            /// </summary>
            /// <param name="control"></param>
            /// <param name="direct"></param>
            /// <param name="QuestID"></param>
            private void AddMouseLeftClickUI(BitControl control, CSSceneController.ArrowBtnPos direct, long QuestID)
            {
                
                //左键的点击图片
                string guiurl = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TutorialUI/5468_WIN_MousClick");
                // One window per path is reused for every hint, so a new hint replaces whatever
                // the previous one showed.
                BitWindow wnd = FindGUIWindow(guiurl);
                if (wnd == null)
                {

                    wnd = AddGUIObject(guiurl, 0, 0);
                }
                else
                {
                    // The inventory is cleared only when an existing window is reused, so the
                    // entries of the replaced hint are dropped before the new entry is stored. A
                    // freshly created window keeps any entries already in the list.
                    ClearMouseLeftUIOnInventory();
                }
                bool bL = true;

                //清除当前场景中已启动的动画
                CSSceneController.Instance.ClearArrowBtns();

                //打开新动画
                //使用引用计数可以使得动画在播放时不会因为半途的动画关闭而停在半空折
                MouseClickUI_OpenCounter++;
                // All eight groups are hidden first so that only the one chosen in the switch ends
                // up visible, even when the reused window previously showed a different side or
                // button.
                wnd.SetHidableControl<BitGroup>("5468_GRP_LMouseDown", false);
                wnd.SetHidableControl<BitGroup>("5468_GRP_LMouseLeft", false);
                wnd.SetHidableControl<BitGroup>("5468_GRP_LMouseRight", false);
                wnd.SetHidableControl<BitGroup>("5468_GRP_LMouseTop", false);
                wnd.SetHidableControl<BitGroup>("5468_GRP_RMouseDown", false);
                wnd.SetHidableControl<BitGroup>("5468_GRP_RMouseLeft", false);
                wnd.SetHidableControl<BitGroup>("5468_GRP_RMouseRight", false);
                wnd.SetHidableControl<BitGroup>("5468_GRP_RMouseTop", false);


                //根据优先顺序存储UI显示UI
                AddMouseLeftUIOnInventory(QuestID, MLeftInventoryType.UI_Type, Min_CWarWinRateBattleCount, control.name);

                // The entry has already been stored with control.name as its ParentName, which
                // DeleteMouseLeftUIByParentName matches against later. Only the four R tutorial
                // constants switch to the right-button image. Every other ID keeps the left-button
                // image.
                if (QuestID == GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RE ||
                    QuestID == GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RW)
                {
                    bL = false; //使用右键图标
                }
                if (QuestID == GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RS ||
                    QuestID == GlobalVar.CONST_TUTORIAL_TEMPQUESTID_RN)
                {
                    bL = false; //使用右键图标
                }
                //设置位置
                float controlW = control.Position.width;
                float controlH = control.Position.height;
                float X = control.AbsoluteLocation.X;
                float Y = control.AbsoluteLocation.Y;

                // Places the hint window just outside the control and centred on it along the
                // other axis. Example: a control at (400,300) sized 100x40 with a window of 80x60
                // gives East (320,290), West (500,290), South (410,240) and North (410,340).
                switch (direct)
                {
                    // East: the window's right edge meets the control's left edge.
                    case CSSceneController.ArrowBtnPos.ABP_East:
                        {
                            if (bL)
                            {
                                wnd.SetHidableControl<BitGroup>("5468_GRP_LMouseRight", true);
                            }
                            else
                            {
                                wnd.SetHidableControl<BitGroup>("5468_GRP_RMouseRight", true);
                            }
                            X -= wnd.Position.width;
                            Y = Y + controlH / 2 - wnd.Position.height / 2;
                        }
                        break;
                    // West: the window starts at the control's right edge.
                    case CSSceneController.ArrowBtnPos.ABP_West:
                        {
                            if (bL)
                            {
                                wnd.SetHidableControl<BitGroup>("5468_GRP_LMouseLeft", true);
                            }
                            else
                            {
                                wnd.SetHidableControl<BitGroup>("5468_GRP_RMouseLeft", true);
                            }
                            X += controlW;
                            Y = Y + controlH / 2 - wnd.Position.height / 2;
                        }
                        break;
                    // South: the window sits directly above the control, ending at its top edge.
                    case CSSceneController.ArrowBtnPos.ABP_South:
                        {
                            if (bL)                           
                            {
                                wnd.SetHidableControl<BitGroup>("5468_GRP_LMouseDown", true);
                            }
                            else
                            {
                                wnd.SetHidableControl<BitGroup>("5468_GRP_RMouseDown", true);
                            }
                            
                            X = X + controlW / 2 - wnd.Position.width / 2;
                            Y -= wnd.Position.height;
                        }
                        break;
                    // North: the window starts at the control's bottom edge.
                    case CSSceneController.ArrowBtnPos.ABP_North:
                        {
                            if (bL)
                            {
                                wnd.SetHidableControl<BitGroup>("5468_GRP_LMouseTop", true);
                            }
                            else
                            {
                                wnd.SetHidableControl<BitGroup>("5468_GRP_RMouseTop", true);
                            }
                            X = X + controlW / 2 - wnd.Position.width / 2;
                            Y += controlH;
                        }
                        break;
                    // For any other side, every group stays hidden and the window is placed at the
                    // control's own location unchanged.
                    default:
                        break;
                }
                // Both coordinates are applied after the switch, so every case, including default,
                // sets the window position.
                wnd.ForceSetXPosition(X);
                wnd.ForceSetYPosition(Y);
            }

            /// <summary>
            /// DestroyMouseLeftClickUI for stop Arrow animation
            /// </summary>
            public void DestroyMouseLeftClickUI()
            {
                // Removes the window and decrements the counter but leaves the inventory
                // untouched. The two inventory delete methods remove their entry themselves before
                // calling this.
                string guiurl = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TutorialUI/5468_WIN_MousClick");
                DeleteGUIObject(guiurl);

                MouseClickUI_OpenCounter--;
            }

            /// <summary>
            /// Unlike DestroyMouseLeftClickUI, this also clears the whole inventory, so nothing is
            /// left for GetFirstMouseLeftUIOnInventory to return.
            /// </summary>
            public void DeleteMouseLeftClickUI()
            {
                string guiurl = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TutorialUI/5468_WIN_MousClick");
                DeleteGUIObject(guiurl);
                //ArrowBtn删除时要将引导动画停止
                ClearMouseLeftUIOnInventory();
                MouseClickUI_OpenCounter--;
            }

            /// <summary>
            /// DeleteMouseLeftClickUI
            /// </summary>
            public void DeleteMouseLeftClickUI(long questID)
            {
                // Acts only when the ID is both stored in the inventory and present in the side
                // table. Otherwise the window, the inventory and the counter are all left
                // unchanged. When it does act, the whole inventory is cleared, not just this ID's
                // entry.
                if (IsHavingMouseLeftUI(questID) && m_AttachedMouseUIH.ContainsKey(questID))
                {
                    string guiurl = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/TutorialUI/5468_WIN_MousClick");
                    DeleteGUIObject(guiurl);
                    ClearMouseLeftUIOnInventory();
                    MouseClickUI_OpenCounter--;
                }
            }

            // 1.7.3版本指引如果2段引导高亮拥有相同ID，需要在接取任务已近该任务提示过，现在在接取任务时增加该提示
            public void CatchAcceptedQuest(long questID)
            {
                // The achievement refresh runs before, and independently of, the quest-specific
                // switch below.
                if (IsAchieveQuest(questID))
                {
                    Update_WIN_AchieveCompenUI();
                }
                switch (questID)
                {
                    // On mobile, the gear window's end button is highlighted with the LE constant.
                    // Elsewhere, the troops window is opened on the general tab instead.
                    case 9:
                        {
                            if (GlobalConfig.Instance.IsMobile())
                            {
                                //移动平台
                                string armyTip = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5202_WIN_Gear");
                                HighLightControl(armyTip, "5202_BTN_End", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LE);
                            }
                            else
                            {
                                //非移动
                                string armyTip = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops");
                                BitWindow armyWin = FindGUIWindow(armyTip);

                                // The troops window is opened only if it is not already found, so
                                // an open one keeps its current state.
                                if (armyWin == null)
                                    Add_5554_WIN_Troops("5554_TAB_General"); //检查"部队"界面
                            }

                        }
                        break;
                    case 28:
                        {
                            string mainUITip = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                            // Cases 28, 32 and 11 share this logic: the castle button is
                            // highlighted only when the background map is not the player's own
                            // city.
                            if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_MYCity)
                            {
                                HighLightControl(mainUITip, "5133_BTN_Castle", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
                            }
                        }
                        break;
                    case 10101:
                        {
                            // The go-to-war button is handled only while the map is the player's
                            // own city.
                            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
                            {
                                string mainUITip = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");

                                if (GlobalConfig.Instance.IsMobile())
                                {
                                    // On mobile, the bottom deco window is searched, but the
                                    // control name looked up stays "5133_BTN_GoToWar".
                                    mainUITip = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5134_WIN_MainDeco_Bottom");
                                }
                                BitWindow wnd = FindGUIWindow(mainUITip);
                                if (wnd != null)
                                {
                                    // The button is enabled before it is highlighted. If the
                                    // window is not found, the highlight call still runs.
                                    wnd.SetEnableControl<BitButton>("5133_BTN_GoToWar", true);
                                }
                                HighLightControl(mainUITip, "5133_BTN_GoToWar", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
                            }
                        }
                        break;
                    case 159:
                        {
                            // Removes the promotion button's highlight and then refreshes the
                            // building window for the training building. The literal 23 is passed
                            // as given.
                            this.DeHighLightControl<BitButton>(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building"), "5129_BTN_Promotion", 23);
                            Update_5129_WIN_Building(GlobalVar.TrainingBuildingID);
                        }
                        break;
                    case 32:
                        {
                            string mainUITip = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                            if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_MYCity)
                            {
                                HighLightControl(mainUITip, "5133_BTN_Castle", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
                            }
                        }
                        break;
                    case 11:
                        {
                            if (CSBackGroundViewController.Instance.CurBGMapState != BGMapState.BGMapS_MYCity)
                            {
                                string mainUITip = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                                HighLightControl(mainUITip, "5133_BTN_Castle", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
                            }
                        }
                        break;
                    case 11060:
                        {
                            // This case uses the opposite condition to 28: it highlights only
                            // while the map is the player's own city.
                            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
                            {
                                string mainUITip = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
                                HighLightControl(mainUITip, "5133_BTN_GoToWar", typeof(BitButton), GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            // 1.7.3版本指引如果2段引导高亮拥有相同ID，需要在任务完成的时候，查找上一步任务奖励的提示，外加在该任务完成后产生的提示。
            public void CatchFinishQuestCom(long questID)
            {
                // As in CatchAcceptedQuest, the achievement refresh runs first and whatever the
                // switch below does.
                if (IsAchieveQuest(questID))
                {
                    Update_WIN_AchieveCompenUI();
                }
                switch (questID)
                {
                    case 1:      // 在悬赏令界面点击领取
                        {
                            string finishQuest = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/QuestUI/5521_WIN_MissionLeft");
                            BitWindow finishQuestWin = FindGUIWindow(finishQuest);
                            // The end button is highlighted only when the mission window is
                            // already open. Otherwise nothing happens for this quest.
                            if (finishQuestWin != null)
                            {
                                BitButton finishButton = finishQuestWin.GetControlByType<BitButton>("5521_BTN_End");
                                HighLightControl(finishQuestWin, finishButton, GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LW);
                            }
                        }
                        break;
                    case 0:      // 在铁匠铺引导提升
                        {
                            // Passes questID, which is 0 here, as the ID argument, whereas case
                            // 159 in CatchAcceptedQuest passes 23 to the same call.
                            this.DeHighLightControl<BitButton>(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BuildingUI/5129_WIN_Building"), "5129_BTN_Promotion", questID);
                            Update_5129_WIN_Building(GlobalVar.TrainingBuildingID);
                        }
                        break;
                    default:
                        break;
                }
            }
    }
}
