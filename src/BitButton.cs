/*
 * Draws a button and raises ButtonClick with the pressed mouse button, but only while the parent
 * window's GUI is active. AutoDisableTime stores a deadline, and the first draw at or after it
 * turns the button back on. The grid and parameter members are only stored and exposed.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;
using LanvoTra;

public class BitButton : BitControl
{
    [SerializeField]
    private bool _isGridTitle = false;
    [SerializeField]
    private int _gridIndex = 0;
    [SerializeField]
    private SortComparerClass.SortType _gridSortType = SortComparerClass.SortType.INTType;
    private float _autoEnableTime = 0f;

    public event ClickEventHandler ButtonClick;

    public override string GetTypeName()
    {
        return "Button";
    }

    public string Text
    {
        get { return Content.text; }
        set { Content.text = value; }
    }

    public void SetText(string text)
    {
        Text = text;
    }

    // A grid title button sorts the window's grid group by its column when clicked.
    public bool IsGridTitle
    {
        get { return _isGridTitle; }
    }

    public int GridIndex
    {
        get { return _gridIndex; }
    }

    public SortComparerClass.SortType GridSortType
    {
        get { return _gridSortType; }
    }

    public long IntPar1 { get; set; }
    public long IntPar2 { get; set; }
    public string StrPar1 { get; set; }

    /// <summary>
    /// Seconds after which a disabled button enables itself again.
    /// </summary>
    public float AutoDisableTime
    {
        // Example: setting 3 at time 10 stores 13, so the first draw at time 13 or later enables
        // the button.
        set { _autoEnableTime = Time.time + value; }
    }

    public override void DoDraw()
    {
        // The deadline is also cleared when something else enabled the button first, so an old
        // deadline cannot act on a later disable.
        if (_autoEnableTime > 0f && (Enabled || Time.time >= _autoEnableTime))
        {
            _autoEnableTime = 0f;
            Enabled = true;
        }
        bool clicked = Style != null ? GUI.Button(Position, Content, Style) : GUI.Button(Position, Content);
        if (clicked && ButtonClick != null && ParentWindow.IsGUIActive())
        {
            ButtonClick(this, new ClickEventArgs((MouseButton)Event.current.button));
        }
    }
}
