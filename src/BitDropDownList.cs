/*
 * Draws a list control as a button captioned with the selected items, and opens a list of toggles
 * below, above or to the right of it. Opening and closing go through the DropDown property, which
 * reports the change to GUIManager, swaps the button background and may raise the parent's draw
 * order or resize the parent. DoDraw lays out the open list each frame into one or two areas. In
 * single-selection mode, picking an item selects it and closes the list. A static flag shared by
 * every instance stops the open list from being drawn while it is set. Init must run before
 * opening, because it records the parent width that resizing uses.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;
using MelbeTra;

public class BitDropDownList : ListControl
{
    /// <summary>
    /// DropDown의 생성방향
    /// </summary>
    private enum DropDownDirection
    {
        Dwon,
        Up,
        Right
    }

    /// <summary>
    /// DropDown 리스트의 LabelStyle
    /// </summary>
    [SerializeField]
    public GUIStyle _DropDownStyle;

    [SerializeField]
    DropDownDirection _Direction;

    /// <summary>
    /// When set, opening resizes the parent to _ParentaMaxHeight and closing shrinks it back to
    /// _ParentMinHeight, both passed through MainScreenController.GetYLength.
    /// </summary>
    [SerializeField]
    bool _IsParentResizingHegiht;

    [SerializeField]
    int _ParentMinHeight = 32;

    [SerializeField]
    int _ParentaMaxHeight = 310;

    /// <summary>
    /// When enabled and Items.Count is greater than _ExtendCont, a vertical list is split into a
    /// second column placed in _Rect_02.
    /// </summary>
    [SerializeField]
    bool _isExtendCont;
    [SerializeField]
    int _ExtendCont = 10;

    /// <summary>
    /// Places the second column to the right of the button when true and to the left when false;
    /// false also raises the parent's draw order while open.
    /// </summary>
    [SerializeField]
    bool _IsExtendRight = true;
    /// <summary>
    /// Vertical offset of the second column from the button edge, in the same units as Position.
    /// </summary>
    [SerializeField]
    int _ExtendY = 10;
    /// <summary>
    /// Extra height added to the second column's area.
    /// </summary>
    [SerializeField]
    int _ExtendSpace = 10;

    /// <summary>
    /// Static, so one call to SetIsModalWindow affects every drop-down at once; while true, DoDraw
    /// draws only the button.
    /// </summary>
    static bool _isModalWindow = false;
    /// <summary>
    /// Captured in Init; restored on close and doubled on open when the list splits into two
    /// columns.
    /// </summary>
    float _parentWidth;

    /// <summary>
    /// Layout rectangles for the first and second list columns, recalculated every frame while the
    /// list is open.
    /// </summary>
    private Rect _Rect_01 = new Rect();
    private Rect _Rect_02 = new Rect();

    bool _dropDown;
    string _styleTextName;
        
    #region 이미지
    [SerializeField] Texture2D m_NormalImage;

    [SerializeField] Texture2D m_ActiveImage;
    #endregion

    #region GetTypeName()
    public override string GetTypeName()
    {
        return "DropDownList";
    }
    #endregion

    #region SetIsModalWindow
    /// <summary>
    /// Any non-zero count, negative values included, sets the flag; only zero clears it.
    /// </summary>
    public static void SetIsModalWindow(int count)
    {
        _isModalWindow = count == 0 ? false : true;
    }
    #endregion

    #region DropDown
    public bool DropDown
    {
        get
        {
            return _dropDown;
        }
        set
        {
            // Returning early on an unchanged value means GUIManager is told only about real
            // open/close transitions.
            if (_dropDown == value)
            {
                return;
            }

            _dropDown = value;
            GUIManager.Instance.CheckDownListOverEnable(this, _dropDown);

            if (_dropDown)
            {
                Style.normal.background = m_ActiveImage;
            }
            else
            {
                Style.normal.background = m_NormalImage;
            }

            if (Parent != null)
            {
                if (_dropDown)
                {
                    // Upward lists and lists extending to the left are drawn over other content,
                    // so the parent moves to the top draw depth while open and back to the bottom
                    // on close.
                    if (_Direction == DropDownDirection.Up || !_IsExtendRight)
                    {
                        Parent.DrawOrderInWindow = GUIDepth.MostTop;
                    }

                    if (_IsParentResizingHegiht)
                    {
                        // A split list needs room for two columns, so the parent is given twice
                        // its recorded width.
                        if (_isExtendCont && Items.Count > _ExtendCont)
                        {
                            Parent.ForceSetSize(_parentWidth * 2, MainScreenController.GetYLength(_ParentaMaxHeight));
                        }
                        else
                        {
                            Parent.ForceSetSize(_parentWidth, MainScreenController.GetYLength(_ParentaMaxHeight));
                        }
                    }
                }
                else
                {
                    if (_Direction == DropDownDirection.Up || !_IsExtendRight)
                    {
                        Parent.DrawOrderInWindow = GUIDepth.Bottom;
                    }

                    if (_IsParentResizingHegiht)
                    {
                        // Closing always restores the recorded width, whichever width was used
                        // while open.
                        Parent.ForceSetSize(_parentWidth, MainScreenController.GetYLength(_ParentMinHeight));
                    }
                }
            }
        }
    }
    #endregion

    #region Init
    /// <summary>
    /// Requires Parent to be set, because its current width is read here and reused by every later
    /// resize.
    /// </summary>
    public override void Init()
    {
        Style.normal.background = m_NormalImage;

        if (Style != null)
        {
            _DropDownStyle.font = FontManager.Instance.GetFont();
        }

        _parentWidth = Parent.Position.width;

        base.Init();
    }
    #endregion

    #region DoDraw
    public override void DoDraw()
    {
        // While closed, a click on the button opens the list. While open, the button is still
        // drawn, but its click result is ignored, so clicking it again does not close the list.
        if (!_dropDown && GUI.Button(Position, GetSelectedCaption(), Style))
        {
            DropDown = true;
        }
        else if (_dropDown)
        {
            GUI.Button(Position, GetSelectedCaption(), Style);
        }

        // Opening still works while the modal flag is set, but the list itself is not laid out
        // until the flag is cleared.
        if (!_isModalWindow)
        {
            if (DropDown)
            {
                bool horiz = false;

                float _firstAreaHeight = 0f;
                float _secondAreaHeight = 0f;
                float _doubleSpace = 0f;

                if (_Direction == DropDownDirection.Dwon)
                {
                    // Example with Position.height 30, _ExtendCont 10 and 15 items: first area
                    // (30+2)*10 = 320, second area (30+2)*(15-10+1)+_ExtendSpace = 192+10 = 202.
                    if (_isExtendCont && Items.Count > _ExtendCont)
                    {
                        _firstAreaHeight = (Position.height + 2) * _ExtendCont;
                        _secondAreaHeight = (Position.height + 2) * ((Items.Count - _ExtendCont) + 1) + _ExtendSpace;

                        if (_IsExtendRight)
                        {
                            _Rect_02.x = Position.x + Position.width + 2;
                            _Rect_02.y = Position.y + Position.height + _ExtendY;
                        }
                        else
                        {
                            _Rect_02.x = Position.x - Position.width - 2;
                            _Rect_02.y = Position.y + Position.height + _ExtendY;
                        }

                        _Rect_02.width = Position.width;
                        _Rect_02.height = _secondAreaHeight;
                    }
                    else
                    {
                        _firstAreaHeight = (Position.height + 2) * Items.Count;
                    }

                    _Rect_01.x = Position.x;
                    // The first column starts 5 units below the button's bottom edge.
                    _Rect_01.y = Position.y + Position.height + 5;
                    _Rect_01.width = Position.width;
                    _Rect_01.height = _firstAreaHeight;
                }
                else if (_Direction == DropDownDirection.Up)
                {
                    if (_isExtendCont && Items.Count > _ExtendCont)
                    {
                        _firstAreaHeight = (Position.height + 2) * _ExtendCont;
                        _secondAreaHeight = (Position.height + 2) * ((Items.Count - _ExtendCont) + 1) + _ExtendSpace;

                        if (_IsExtendRight)
                        {
                            _Rect_02.x = Position.x + Position.width + 2;
                            // An upward second column is lifted by its own height plus 2 and
                            // _ExtendY, so its bottom sits above the button.
                            _Rect_02.y = Position.y - (_secondAreaHeight + 2 + _ExtendY);
                        }
                        else
                        {
                            _Rect_02.x = Position.x - Position.width - 2;
                            _Rect_02.y = Position.y - (_secondAreaHeight + 2 + _ExtendY);
                        }

                        _Rect_02.width = Position.width;
                        _Rect_02.height = _secondAreaHeight;
                    }
                    else
                    {
                        _firstAreaHeight = (Position.height + 2) * Items.Count;
                    }

                    _Rect_01.x = Position.x;
                    // An upward list ends 2 units above the button's top edge.
                    _Rect_01.y = Position.y - (_firstAreaHeight + 2);
                    _Rect_01.width = Position.width;
                    _Rect_01.height = _firstAreaHeight;
                }
                else if (_Direction == DropDownDirection.Right)
                {
                    horiz = true;
                    // A horizontal list is one row, each item as wide as the button plus 2. The
                    // two-column split is never used in this direction.
                    _doubleSpace = (Position.width + 2) * Items.Count;

                    _Rect_01.x = Position.x + Position.width + 5;
                    _Rect_01.y = Position.y;
                    _Rect_01.width = _doubleSpace;
                    _Rect_01.height = Position.height;
                }

                try
                {
                    GUILayout.FlexibleSpace();

                    if (horiz)
                    {
                        GUILayout.BeginArea(_Rect_01);
                        GUILayout.BeginHorizontal();
                    }
                    else
                    {
                        GUILayout.BeginArea(_Rect_01);
                    }
                }
                catch
                { }

                // Counts items drawn so far, including the current one; it drives the switch to
                // the second column.
                int cnt = 0;

                for (int n = 0; n < Items.Count; n++)
                {
                    ListItem item = Items[n];

                    cnt++;

                    try
                    {
                        GUILayout.FlexibleSpace();
                    }
                    catch
                    {
                        
                    }

                    // The switch happens before drawing item index _ExtendCont-1, so with
                    // _ExtendCont 10 and 15 items, indices 0–8 go in the first column and 9–14 in
                    // the second.
                    if(!horiz && _isExtendCont && Items.Count > _ExtendCont && cnt == _ExtendCont)
                    {
                        GUILayout.EndArea();
                        GUILayout.BeginArea(_Rect_02);
                    }

                    switch (ListSelectionMode)
                    {
                        case ListSelectionMode.None:
                            // In None mode the items are shown as toggles that are always off, and
                            // their results are discarded.
                            GUILayout.Toggle(false, item.Value.ToString(), _DropDownStyle);
                            break;
                        case ListSelectionMode.One:
                            bool on = false;

                            if (horiz)
                            {
                                on = GUILayout.Toggle(item.Selected, item.Value.ToString(), _DropDownStyle, GUILayout.Width(Position.width), GUILayout.Height(Position.height));
                            }
                            else
                            {
                                on = GUILayout.Toggle(item.Selected, item.Value.ToString(), _DropDownStyle, GUILayout.Height(Position.height));
                            }

                            // Only a toggle that changed this frame reacts. Turning an item on
                            // selects it and passes it to ClearSelection. Turning the
                            // already-selected item off closes the list but leaves it selected.
                            if (on != item.Selected)
                            {
                                if (on)
                                {
                                    item.Selected = on;
                                    ClearSelection(item);
                                }

                                DropDown = false;

                                // Consuming the event keeps controls drawn later in the same frame
                                // from also reacting to this click.
                                if (Event.current != null)
                                {
                                    Event.current.Use();
                                }
                            }
                            break;
                        // Multiple mode draws no items.
                        case ListSelectionMode.Multiple:
                            break;
                    }
                }

                if (horiz)
                {
                    GUILayout.EndHorizontal();
                }

                GUILayout.EndArea();
            }
        }
    }
    #endregion

    #region GetSelectedKeyLong
    /// <summary>
    /// Returns the key of the first selected item whose Key is a boxed long, skipping selected
    /// items with other key types. Returns GlobalVar.NonSelectedValue when there is no match.
    /// </summary>
    public long GetSelectedKeyLong()
    {
        for (int n = 0; n < Items.Count; n++)
        {
            ListItem item = Items[n];

            if (item.Selected && item.Key is long)
            {
                return (long)item.Key;
            }
        }

        return GlobalVar.NonSelectedValue;
    }
    #endregion

    #region GetSelectedKeyValue
    /// <summary>
    /// Returns the first selected item's Value as text, or null when nothing is selected.
    /// </summary>
    public string GetSelectedKeyValue()
    {
        for (int n = 0; n < Items.Count; n++)
        {
            ListItem item = Items[n];

            if (item.Selected)
            {
                return item.Value.ToString();
            }
        }

        return null;
    }
    #endregion

    #region SetSelectedAllFree
    /// <summary>
    /// Clears every Selected flag without closing the list or calling ClearSelection.
    /// </summary>
    public void SetSelectedAllFree()
    {
        for (int n = 0; n < Items.Count; n++)
        {
            ListItem item = Items[n];

            if (item.Selected)
            {
                item.Selected = false;
            }
        }
    }
    #endregion

    #region GetSelectedCaption
    /// <summary>
    /// Joins the values of all selected items in list order, giving an empty string when none are
    /// selected; selected "A" and "B" give "A, B".
    /// </summary>
    public string GetSelectedCaption()
    {
        string selectedCaption = string.Empty;

        for (int n = 0; n < Items.Count; n++)
        {
            ListItem item = Items[n];

            if (item.Selected)
            {
                selectedCaption += (selectedCaption == string.Empty ? string.Empty : ", ") + item.Value.ToString();
            }
        }

        return selectedCaption;
    }
    #endregion
}
