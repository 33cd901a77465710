using System.Text;
using UnityEngine;
using Zenmelix.Unity.Gui;
using MelbeTra;

/// <summary>
/// The single window of a BitForm: the root container that registers its controls, raises their
/// mouse-over and mouse-out from the IMGUI tooltip, and keeps the window's own state.
/// </summary>
public class BitWindow : BitContainerControl
{
    [SerializeField]
    private bool _draggable = false;
    [SerializeField]
    private bool _isFullViewOnSmartPhone = false;
    [SerializeField]
    private string _audioOnCreate = null;
    [SerializeField]
    private string _audioOnDestroy = null;
    [SerializeField]
    private GUIDepth _formDepth = GUIDepth.Middle;
    [SerializeField]
    private GUIFormMode _formMode = GUIFormMode.Modeless;
    [SerializeField]
    private WindowModes _windowMode = WindowModes.Normal;

    private CSParamProperty _param = new CSParamProperty();
    private BitWindow _childWindow = null;
    private Point _offsetFromParent;
    private bool _isDragging = false;

    public override string GetTypeName()
    {
        return "Window";
    }

    public int WindowId
    {
        get { return (int)ID; }
    }

    public string Text
    {
        get { return Content.text; }
        set { Content.text = value; }
    }

    public bool Draggable
    {
        get { return _draggable; }
        set { _draggable = value; }
    }

    public bool IsFullViewOnSmartPhone
    {
        get { return _isFullViewOnSmartPhone; }
    }

    public GUIDepth FormDepth
    {
        get { return _formDepth; }
        set { _formDepth = value; }
    }

    public GUIFormMode FormMode
    {
        get { return _formMode; }
        set { _formMode = value; }
    }

    public WindowModes WindowMode
    {
        get { return _windowMode; }
        set { _windowMode = value; }
    }

    public CSParamProperty Param
    {
        get { return _param; }
    }

    public float XWindowScale { get; set; } = 1f;
    public float YWindowScale { get; set; } = 1f;
    public bool IsStatic { get; set; }
    public Point StaticInitLocation { get; set; }
    public string ChildTooltip { get; set; }
    public string LastGUITooltip { get; private set; }
    public bool IsMouseOn { get; private set; }

    /// <summary>
    /// The child window keeps the offset it has from this window when it is attached.
    /// </summary>
    public BitWindow ChildWindow
    {
        get { return _childWindow; }
        set
        {
            _childWindow = value;
            if (value != null)
            {
                value._offsetFromParent = new Point(value.Location.X - Location.X, value.Location.Y - Location.Y);
            }
        }
    }

    public void OnParentLocationUpdated(BitWindow parent)
    {
        Set_Location(parent.Location.X + _offsetFromParent.X, parent.Location.Y + _offsetFromParent.Y);
    }

    /// <summary>
    /// While a modal form is open, only the window of the topmost modal form is active.
    /// </summary>
    public bool IsGUIActive()
    {
        BitForm modal = BitFormsManager.Instance.TopModalForm;
        return modal == null || modal.SingleWindow == this;
    }

    public void DeleteChildTooltip()
    {
        GUIManager.Instance.DeleteTooltipGUI(this);
    }

    public void PlayAudioOnCreate()
    {
        PlayAudio(_audioOnCreate);
    }

    public void PlayAudioOnDestroy()
    {
        PlayAudio(_audioOnDestroy);
    }

    private void PlayAudio(string audioPath)
    {
        // A null object gives a one-shot source, so the sound outlives a closing window.
        if (!string.IsNullOrEmpty(audioPath))
        {
            CSSoundController.Instance.AddAudioSource(null, audioPath, false);
        }
    }

    /// <summary>
    /// Fits the control's height to the text and the window's height to the control's bottom
    /// plus addHeight.
    /// </summary>
    public void ResizingWindow(BitControl c, StringBuilder text, int addHeight)
    {
        float height = c.Style.CalcHeight(new GUIContent(text.ToString()), c.Size.Width);
        c.ForceSetSize(c.Size.Width, height);
        ForceSetSize(Size.Width, c.Location.Y + height + addHeight);
    }

    public override void DoDraw()
    {
        Event e = Event.current;
        bool isMouseOn = Position.Contains(e.mousePosition);
        if (isMouseOn != IsMouseOn)
        {
            IsMouseOn = isMouseOn;
            if (isMouseOn)
            {
                GUIManager.Instance.WindowMouseOver(this);
            }
            else
            {
                GUIManager.Instance.WindowMouseOut(this);
            }
        }

        if (Style != null)
        {
            GUI.BeginGroup(Position, Content, Style);
        }
        else
        {
            GUI.BeginGroup(Position, Content);
        }
        DrawChildren();
        GUI.EndGroup();

        // Each control's content carries its ID as the tooltip, so GUI.tooltip names the control
        // under the mouse.
        if (e.type == EventType.Repaint && GUI.tooltip != LastGUITooltip)
        {
            BitControl control;
            if (LastGUITooltip != null && _controDictionary.TryGetValue(LastGUITooltip, out control) && control != null)
            {
                control.RaiseEventMouseOut();
            }
            LastGUITooltip = GUI.tooltip;
            if (_controDictionary.TryGetValue(LastGUITooltip, out control) && control != null)
            {
                control.RaiseEventMouseOver();
            }
        }

        // A draggable window moves with a drag that starts on the window itself and not on one of
        // its controls.
        if (Draggable)
        {
            if (e.type == EventType.MouseDown)
            {
                _isDragging = isMouseOn && (string.IsNullOrEmpty(LastGUITooltip) || LastGUITooltip == ID.ToString());
            }
            else if (e.type == EventType.MouseUp)
            {
                _isDragging = false;
            }
            else if (e.type == EventType.MouseDrag && _isDragging)
            {
                Set_Location(Location.X + e.delta.x, Location.Y + e.delta.y);
            }
        }
    }
}

public enum WindowType { GET_REAL_RECT, USE_LAST_SIZE }
