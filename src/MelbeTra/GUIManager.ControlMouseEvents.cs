/*
 * Handles mouse input on inventory, command and mail GUI controls by telling them apart through
 * the names of the control and its parent or grandparent, then sending each case to CSPlayer's
 * drag-and-drop state or to a window-specific handler. A drag begins in MouseDragStart only while
 * CSPlayer is in its Normal mouse state. The drop is handled in ControlMouseReleased only while
 * that state is Drag. ControlMouseClick sets the shared IsRightClicking flag on a right press, and
 * ControlMouseRightClickedAndMouseDoubleClicked clears it before running the matching right-click
 * action. Many branches write CSPlayer's SourceRow, SourceColumn, SourceContainer and
 * SourceKeyValue before they call a handler, so those shared fields describe the clicked cell
 * while the handler runs.
 */
using PlayerData = LanvoTra.PlayerData;
using System;
using System.Linq;
using UnityEngine.UI;

using UnityEngine;
using System.Xml.Serialization;
using Zenmelix.Unity.Gui;
using LanvoTra;



namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Starts a drag from a texture-table cell or from an equipment box. In a table case, ctl
        /// is the cell group and Parent is the table whose name picks the branch. The row and
        /// column come from the cell's name, the icon comes from a named child box inside the cell,
        /// and ctl.Parent is passed to StartDrag as the source container. Names that match no
        /// branch start no drag.
        /// </summary>
        public void MouseDragStart(BitControl ctl, BitControl Parent)
        {
            // A new drag can start only from the Normal state, so pressing during a drag that is
            // already running or in any other mouse state does nothing.
            if (CSPlayer.Instance.CurMouseState == CSPlayer.MouseState.Normal)
            {
                if (Parent is BitTextureTable)
                {
                    if (Parent.name == "5554_TXT_General")
                    {
                        // The general table only allows dragging when a tab other than
                        // 5554_TAB_General is current in that window; with no current toggle, the
                        // drag is refused as well.
                        BitToggle curToggle = CmdDetailViewController2.Instance.GetCurToggle(GetWindow(Parent));

                        if (curToggle == null || curToggle.name == "5554_TAB_General")
                            return;

                        // Row and column are parsed from the cell control's own name, and
                        // StartDrag records them so the drop can find the source cell again.
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);

                        // The cast and lookup assume the cell is a BitGroup that holds a box with
                        // exactly this name; the box's image becomes the drag icon.
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5554_PIC_GeneralCmd");

                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5202_TXT_Gear")
                    {

                        // Gear cannot be picked up while CSSupportManager reports a
                        // material-consume request as outstanding.
                        if (CSSupportManager.Instance.IsRequestConsumeMaterial)
                        {
                            return;
                        }

                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5202_PIC_Item");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                        // After the gear drag begins, the item in the source cell is looked up so
                        // that equipment slots of its type are highlighted as targets.
                        CallHighLightEquipUI(ctl.Parent, Row, Column);

                    }
                    else if (Parent.name == "5554_TST_Disposition")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5554_PIC_DispositionCmd");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5554_TXT_DispositionSupport")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5554_BOX_InSupportorCmd");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5366_TXT_AllKind")
                    {

                        // While the transcend-gear window can be found open, dragging from this
                        // list is blocked and the method returns before any drag state changes.
                        string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5930_WIN_TranscendGear");
                        BitWindow myMixWnd = FindGUIWindow(path);
                        if (myMixWnd != null)
                            return;

                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5366_PIC_Item");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());


                    }
                    else if (Parent.name == "5362_TXT_KindOfGem")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5362_PIC_InItem");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5362_TXT_MaterialItemList")
                    {
                        Debug.Log("5362_TXT_MaterialItemList Drag");
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5362_PIC_MaterialItem");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5361_TXT_KindOfCmd")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5361_BOX_InCmd");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5577_TXT_CmdKind")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5577_PIC_Cmd");

                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5577_TXT_ItemKind")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);

                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5577_PIC_Item");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5596_TXT_MaterialItemList")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5596_PIC_MaterialItem");

                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5597_TXT_MaterialItemList")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5597_PIC_MaterialItem");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5516_TXT_MyCmdList")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        // These command-list tables take the icon from a BOX child rather than a
                        // PIC child; the StartDrag call is otherwise the same as in the other
                        // table branches.
                        BitBox wndBox = ((BitGroup)ctl).GetControlByType<BitBox>("5516_BOX_MyCmd");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, wndBox.GetImage());
                    }
                    else if (Parent.name == "5802_TXT_MyCmdList")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox wndBox = ((BitGroup)ctl).GetControlByType<BitBox>("5802_BOX_MyCmd");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, wndBox.GetImage());
                    }
                    else if (Parent.name == "6010_TXT_MyCmdList")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox wndBox = ((BitGroup)ctl).GetControlByType<BitBox>("6010_BOX_MyCmd");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, wndBox.GetImage());
                    }
                    else if (Parent.name == "5705_TXT_MaterialItemList")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5705_PIC_MaterialItem");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                    else if (Parent.name == "5517_TXT_MaterialItemList")
                    {
                        int Row = BitTextureTable.GetRowFromName(ctl.name);
                        int Column = BitTextureTable.GetColumnFromName(ctl.name);
                        BitBox tmpBox = ((BitGroup)ctl).GetControlByType<BitBox>("5517_PIC_InMaterialItem");
                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl.Parent, Row, Column, ctl.VarkeyValue, tmpBox.GetImage());
                    }
                }
                else if (ctl is BitBox)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log(" MoveDragStart   " + ctl.name);
                    }

                    // Equipment boxes sit outside a table, so the box itself is the source
                    // container and row and column are fixed at 0. Other boxes start no drag.
                    if (CSPlayer.Instance.IsEquipControlName(ctl.name))
                    {

                        CSPlayer.Instance.StartDrag(GetRootGameObject(ctl), ctl, 0, 0, ctl.VarkeyValue, ((BitBox)ctl).GetImage());

                    }
                }
            }

        }

        /// <summary>
        /// Finds the item in the given table cell and asks CSPlayer to highlight the equipment UI
        /// for that item's type. The container must be a BitTextureTable, because it is cast
        /// without a check.
        /// </summary>
        private void CallHighLightEquipUI(BitControl container, int row, int column)
        {
            long tmpKeyValue, tmpNumKey, tmpCount;
            // An empty cell or a cell with no known item makes the lookup return false; the method
            // then logs in debug builds and highlights nothing.
            if (GetItemInTexturetable((BitTextureTable)container, row, column, out tmpKeyValue, out tmpNumKey, out tmpCount) == false)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("CriticalError  없는 아이템 클릭 했다고 함.");
                }
                return;
            }
            // The item type is resolved from the numeric key of the cell's item, not from its
            // instance key.
            ItemType tmpType = CSItemBasicInfo.GetItemType(tmpNumKey);
            CSPlayer.Instance.HighLightDesEquipUI(tmpType);
        }




        /// <summary>
        /// Finishes a drag when the mouse is released over a control. The drop target is resolved
        /// to a container plus a row and column, and CSPlayer decides whether it accepts the drop
        /// and what the drop does. Releasing outside the Drag state does nothing apart from the log
        /// line.
        /// </summary>
        public void ControlMouseReleased(BitControl source, ClickEventArgs e)
        {
            // This log runs on every release, in any mouse state and in any build.
            Debug.Log("ControlMouseReleased");
            if (CSPlayer.Instance.CurMouseState == CSPlayer.MouseState.Drag)
            {
                BitControl tmpContainer = null;
                // Row and column stay 0 when the target is not inside a table, which matches how
                // equipment boxes are registered as drag sources.
                int tmpRow = 0, tmpColumn = 0;

                if (source.Parent is BitTextureTable)
                {
                    // Release landed directly on a cell group: the table is its parent, and the
                    // cell's name gives the row and column.
                    tmpContainer = source.Parent;
                    tmpRow = BitTextureTable.GetRowFromName(source.name);
                    tmpColumn = BitTextureTable.GetColumnFromName(source.name);
                }
                else if (source.Parent.Parent is BitTextureTable)
                {
                    // Release landed on a child inside a cell, such as its icon box. The
                    // grandparent is the table, and the row and column are read from the parent
                    // cell's name instead of from source. This assumes source.Parent is not null.
                    tmpContainer = source.Parent.Parent;
                    tmpRow = BitTextureTable.GetRowFromName(source.Parent.name);
                    tmpColumn = BitTextureTable.GetColumnFromName(source.Parent.name);
                }
                else
                {
                    // Not inside a table: the released control itself is treated as the container,
                    // for example an equipment box.
                    tmpContainer = source;
                }

                if (CSPlayer.Instance.IsThisDestinationable(tmpContainer))
                {
                    // A false result from ProcessDrop leaves the drag state in place, so the drag
                    // carries on and a later release can still complete it.
                    if (CSPlayer.Instance.ProcessDrop(tmpContainer, tmpRow, tmpColumn))
                    {
                        CSPlayer.Instance.ReleaseDragState();
                    }
                }
                else
                {
                    // A release over a control that cannot take drops cancels the drag through the
                    // forced release path rather than the normal one.
                    CSPlayer.Instance.ReleaseDragStateOnForced();
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("before End Of IsThisDestinationable ");
                    }

                }

            }
        }

        /// <summary>
        /// Runs the right-click or double-click action for the control by testing a chain of name
        /// conditions in order. Only the first matching branch runs, so putting a broader test
        /// earlier would hide later cases. Many tests check the grandparent's name because source
        /// is a child inside a table cell. Sibling cases reuse the same handler, and unmatched
        /// controls do nothing.
        /// </summary>
        private void ControlMouseRightClickedAndMouseDoubleClicked(BitControl source)
        {

            // Clears the right-click flag set by ControlMouseClick and stops the control's
            // right-click state. Once cleared, the next right press can start a new one.
            if (GUIManager.Instance.IsRightClicking)
            {
                GUIManager.Instance.IsRightClicking = false;
                if (source != null)
                {
                    source.StopRightClicking();
                }
            }

            // Cells under 5202_TXT_Gear match here first and take no action, so the equipment
            // check below never sees them.
            if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5202_TXT_Gear")
            {

            }
            else if (CSPlayer.Instance.IsEquipControlName(source.name))
            {
                // The equipment box is stored as the source container before UnEquipItem is called
                // with 0.
                CSPlayer.Instance.SourceContainer = source;
                CSPlayer.Instance.UnEquipItem(0);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5554_TST_Disposition")
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("source.name =  " + source.name + " 진법 에서 우클릭");
                }
                // The cell's key value identifies the disposition command that is removed; the
                // support list below uses its own removal method.
                SubDispositionCmd(source.VarkeyValue);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5554_TXT_DispositionSupport")
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("source.name =  " + source.name + " 진법 에서 우클릭");
                }
                long curkey = source.VarkeyValue;
                SubDispositionSupportorCmd(curkey);
            }
            else if (source.name == "5554_PIC_Card_CMD_1")
            {
                MIX_5554_PIC_Card_CMD_1_Minus();
            }
            else if (source.name == "5554_PIC_Card_CMD_2")
            {
                MIX_5554_PIC_Card_CMD_2_Minus();
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5262_TST_General")
            {
                long vSourceGeneralKey = source.VarkeyValue;

                // A general is attached only when CSPlayer accepts it as an attachable commander;
                // otherwise the right-click is ignored.
                if (CSPlayer.Instance.IsAttachableCommander(vSourceGeneralKey))
                {
                    OnRightClickAttatchGeneral(vSourceGeneralKey);
                }
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5262_TST_Gear")
            {

                // The shared source fields are filled from the clicked cell first, and then read
                // back below to find the cell's sort data.
                CSPlayer.Instance.SourceRow = BitTextureTable.GetRowFromName(source.Parent.name);
                CSPlayer.Instance.SourceColumn = BitTextureTable.GetColumnFromName(source.Parent.name);
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;

                long tmpSourceKey = 0;
                long tmpSourceNumkey = 0;

                int tmpSourceRow = CSPlayer.Instance.SourceRow;
                int tmpSourceColumn = CSPlayer.Instance.SourceColumn;
                BitTextureTable tmpContainer = (BitTextureTable)CSPlayer.Instance.SourceContainer;
                SortingData vSortingData;
                // The cell's sort data gives the item instance key in KeyValue and its numeric key
                // in par3. An empty cell yields no sort data, and nothing happens.
                if (tmpContainer.GetSortData(tmpSourceRow, tmpSourceColumn, out vSortingData))
                {
                    tmpSourceKey = vSortingData.KeyValue;
                    tmpSourceNumkey = vSortingData.par3;

                    // The item is looked up in the nation of player index 0 and attached only when
                    // it exists there, so a stale cell does nothing.
                    PlayerData.ItemComponent tmpItemInfo = CSPlayer.Instance.GetPlayerInfo(0).GetMyNation().GetItem(tmpSourceKey, tmpSourceNumkey);
                    if (tmpItemInfo != null)
                    {
                        OnRightClickAttatchItem(tmpSourceKey, tmpSourceNumkey);
                    }

                }


            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5556_TST_GeneralGoods")
            {

                long vGeneralKey = source.VarkeyValue;
                // Only positive keys are removed from the attached list and followed by a refresh;
                // a key of 0 or below is ignored.
                if (vGeneralKey > 0)
                {
                    CSMailManager.Instance.DeleteCmdAttatchedList(vGeneralKey);
                    Update_5556_TST_GeneralGoods();
                }
            }

            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5556_TST_ItemGoods")
            {

                // Mail item and general cells record their position in the shared source fields,
                // and then the handler is called with no arguments.
                CSPlayer.Instance.SourceRow = BitTextureTable.GetRowFromName(source.Parent.name);
                CSPlayer.Instance.SourceColumn = BitTextureTable.GetColumnFromName(source.Parent.name);
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;
                OnRightClickMailSendItem();
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5261_TST_GeneralGoods")
            {

                CSPlayer.Instance.SourceRow = BitTextureTable.GetRowFromName(source.Parent.name);
                CSPlayer.Instance.SourceColumn = BitTextureTable.GetColumnFromName(source.Parent.name);
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;

                OnRightClickMailReceiveGeneral();
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5261_TST_ItemGoods")
            {
                CSPlayer.Instance.SourceRow = BitTextureTable.GetRowFromName(source.Parent.name);
                CSPlayer.Instance.SourceColumn = BitTextureTable.GetColumnFromName(source.Parent.name);
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;
                OnRightClickMailReceiveItem();
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5261_TST_Resource")
            {
                // Resource cells use their key value as a kind selector: 0 goes to the
                // silver-check receive, 1 goes to the silver receive, and any other value is
                // ignored.
                if (source.VarkeyValue == 0)
                {
                    OnRightClickMailReceiveSilverCheck(source.VarKeyName);
                }
                else if (source.VarkeyValue == 1)
                {
                    OnRightClickMailReceiveSilver(source.VarKeyName);
                }
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5367_TXT_Gear")
            {
                CSPlayer.Instance.SourceRow = BitTextureTable.GetRowFromName(source.Parent.name);
                CSPlayer.Instance.SourceColumn = BitTextureTable.GetColumnFromName(source.Parent.name);
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;

                BitTextureTable tmpContainer = (BitTextureTable)source.Parent.Parent;
                SortingData vSortingData;
                // For shop gear, the cell's sort data supplies par5 and KeyValue, which are passed
                // with the control's VarKeyName to open the purchase window. A cell without sort
                // data opens nothing.
                if (tmpContainer.GetSortData(CSPlayer.Instance.SourceRow, CSPlayer.Instance.SourceColumn, out vSortingData))
                {
                    Open_5404_WIN_Purchase(source.VarKeyName, vSortingData.par5, vSortingData.KeyValue);
                }


            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5375_TXT_Gear")
            {
                CSPlayer.Instance.SourceRow = BitTextureTable.GetRowFromName(source.Parent.name);
                CSPlayer.Instance.SourceColumn = BitTextureTable.GetColumnFromName(source.Parent.name);
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;

                BitTextureTable tmpContainer = (BitTextureTable)source.Parent.Parent;
                SortingData vSortingData;
                if (tmpContainer.GetSortData(CSPlayer.Instance.SourceRow, CSPlayer.Instance.SourceColumn, out vSortingData))
                {
                    Open_5404_WIN_Purchase(source.VarKeyName, vSortingData.par5, vSortingData.KeyValue);
                }
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5366_TXT_AllKind")
            {
                // As in the drag case, the strengthen list ignores right-clicks while the
                // transcend-gear window is open, and returns before any source field changes.
                string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5930_WIN_TranscendGear");
                BitWindow myMixWnd = FindGUIWindow(path);
                if (myMixWnd != null)
                    return;

                CSPlayer.Instance.SourceRow = BitTextureTable.GetRowFromName(source.Parent.name);
                CSPlayer.Instance.SourceColumn = BitTextureTable.GetColumnFromName(source.Parent.name);
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;
                // Source position and key are set before GetItemIndexOnEnhanceStore is called, and
                // the item it returns is passed, with its ID, to the layer update.
                CSPlayer.Instance.SourceKeyValue = source.VarkeyValue;
                PlayerData.ItemComponent tmpItem = GetItemIndexOnEnhanceStore();
                OnDropUpdate5366_GRP_StrengthenGearLayer(GetWindow(CSPlayer.Instance.SourceContainer), tmpItem, tmpItem.GetID());
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5362_TXT_KindOfGem")
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("source.Parent.name " + source.Parent.name);
                }

                CSPlayer.Instance.SourceRow = BitTextureTable.GetRowFromName(source.Parent.name);
                CSPlayer.Instance.SourceColumn = BitTextureTable.GetColumnFromName(source.Parent.name);
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;
                CSPlayer.Instance.SourceKeyValue = source.VarkeyValue;

                // Both 5362 lists, gems and material items, share the same update after recording
                // the source cell and key.
                OnDropUpdate_5362_GRP_MaterialGem();
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5362_TXT_MaterialItemList")
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("source.Parent.name " + source.Parent.name);
                }

                CSPlayer.Instance.SourceRow = BitTextureTable.GetRowFromName(source.Parent.name);
                CSPlayer.Instance.SourceColumn = BitTextureTable.GetColumnFromName(source.Parent.name);
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;
                CSPlayer.Instance.SourceKeyValue = source.VarkeyValue;

                OnDropUpdate_5362_GRP_MaterialGem();
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5361_TXT_KindOfCmd")
            {
                CSPlayer.Instance.SourceKeyValue = source.VarkeyValue;

                // Only the key value is recorded here, and the window is found from source, not
                // from a container.
                RightClickUpdate_5361_TXT_KindOfCmd(GetWindow(source), CSPlayer.Instance.SourceKeyValue);
            }
            else if (source.name == "5361_BOX_ResultCmd")
            {
                // The result box is matched by exact name, while the slot and column boxes below
                // are matched with Contains, so suffixed names match too.
                RightClickUpdate_5361_GRP_StrengthenCmdInfo(source);
            }
            else if (source.name.Contains("5361_BOX_SlotData"))
            {
                RightClickUpdate_5361_GRP_StrengthenCmdInfo(source);
            }
            else if (source.name.Contains("5361_BOX_TranscendCol"))
            {
                // Contains also matches indexed names: for example, 5361_BOX_TranscendCol3 reaches
                // this branch. 5361_BOX_RMaterialCmdCol0 does not match the
                // 5361_BOX_MaterialCmdCol0 test below, because R follows the prefix.
                RightClickUpdate_5361_GRP_TranscendInfo(source);
            }
            else if (source.name.Contains("5361_BOX_MaterialCmdCol0"))
            {
                RightClickUpdate_5361_GRP_TranscendInfo(source);
            }
            else if (source.name.Contains("5361_BOX_ReviveCol"))
            {
                RightClickUpdate_5361_GRP_ReviveInfo(source);
            }
            else if (source.name.Contains("5361_BOX_AwakeCol"))
            {
                RightClickUpdate_5361_GRP_AwakeInfo(source);
            }
            else if (source.name.Contains("5361_BOX_RMaterialCmdCol0"))
            {
                RightClickUpdate_5361_GRP_ReviveInfo(source);
            }
            else if (source.name.Contains("5361_BOX_AMaterialCmdCol0"))
            {
                RightClickUpdate_5361_GRP_AwakeInfo(source);
            }
            else if (source.name.Contains("5361_BOX_EvolutionCol"))
            {
                RightClickUpdate_5361_GRP_EvolutionInfo(source);
            }
            else if (source.name.Contains("5361_BOX_EVMaterialCmdCol0"))
            {
                RightClickUpdate_5361_GRP_EvolutionInfo(source);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5554_TXT_General")
            {
                CSPlayer.Instance.SourceKeyValue = source.VarkeyValue;
                // A right-click on a general card stores its key as the source key value, then
                // adds it to a card slot in the same window.
                OnRightClickMIX_5554_PIC_Card_CMD_Add(GetWindow(source));
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5577_TXT_CmdKind")
            {

                // Command and item entries in the 5577 lists take the same path, a goods-box
                // update called with true after the source container and key are set.
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;
                CSPlayer.Instance.SourceKeyValue = source.VarkeyValue;
                OnDropUpdate5577_GRP_GoodsBox(true);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5577_TXT_ItemKind")
            {

                CSPlayer.Instance.SourceContainer = source.Parent.Parent;
                CSPlayer.Instance.SourceKeyValue = source.VarkeyValue;
                OnDropUpdate5577_GRP_GoodsBox(true);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5596_TXT_MaterialItemList")
            {
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;
                CSPlayer.Instance.SourceKeyValue = source.VarkeyValue;
                // The window for the decompose update is taken from the container just stored, and
                // the cell's key is passed to the update directly.
                BitWindow BaseForm = GetWindow(CSPlayer.Instance.SourceContainer);
                OnDropUpdate_5596_GRP_DecomposeInfo(source.VarkeyValue, BaseForm);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5597_TXT_MaterialItemList")
            {
                CSPlayer.Instance.SourceContainer = source.Parent.Parent;
                CSPlayer.Instance.SourceKeyValue = source.VarkeyValue;
                BitWindow BaseForm = GetWindow(CSPlayer.Instance.SourceContainer);
                OnDropUpdate_5597_GRP_MakingInfo(source.VarkeyValue, BaseForm);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5516_TXT_MyCmdList")
            {
                // In these command lists, a right-click on a list cell passes its key value, while
                // a right-click on a material box passes its VarKeyName with false.
                OnRightClicked_5516_BOX_Material(source, source.VarkeyValue);
            }
            else if (source.name.Contains("5516_BOX_Material"))
            {
                OnDrop_5516_BOX_Material(source, source.VarKeyName, false);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5802_TXT_MyCmdList")
            {
                OnRightClicked_5802_BOX_Material(source, source.VarkeyValue);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "6010_TXT_MyCmdList")
            {
                OnRightClicked_6010_BOX_Material(source, source.VarkeyValue);
            }
            else if (source.name.Contains("5802_BOX_Material"))
            {
                OnDrop_5802_BOX_Material(source, source.VarKeyName, false);
            }
            else if (source.name.Contains("6010_BOX_Material"))
            {
                OnDrop_6010_BOX_Material(source, source.VarKeyName, false);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5705_TXT_MaterialItemList")
            {
                // Material lists for 5705 and 5517 pass 0 as the second argument with the cell's
                // key value.
                OnDropUpdate_5705_GRP_ItemSlotInfo(source, 0, source.VarkeyValue);
            }
            else if (source.Parent != null && source.Parent.Parent != null && source.Parent.Parent.name == "5517_TXT_MaterialItemList")
            {
                OnDropUpdate_5517_GRP_ItemSlotInfo(source, 0, source.VarkeyValue);
            }
        }



        /// <summary>
        /// Marks the start of a right-click: on a right-button click, it sets IsRightClicking and
        /// tells the control to start right-clicking, but only when the flag is not already set.
        /// The flag stays set until the right-click handler clears it. Other buttons are ignored
        /// here.
        /// </summary>
        protected void ControlMouseClick(BitControl source, ClickEventArgs e)
        {
            if (e.MouseButton == MouseButton.Right)
            {
                if (!GUIManager.Instance.IsRightClicking)
                {
                    GUIManager.Instance.IsRightClicking = true;
                    if (source != null)
                    {
                        source.StartRightClicking();
                    }
                }
            }
        }



    }
}
