using Zenmelix.Unity.Gui;
using MelbeTra;
using UnityEngine;

/// <summary>
/// A custom checkbox component.
/// </summary>
public class BitToggle : BitControl
{
    /// <summary>
    /// The moadl window is displaying or not
    /// </summary>
    private static bool _isModalWindow = false;

    /// <summary>
    /// The event arguments listeners to ValueChanged event.
    /// </summary>
    private ValueChangedEventArgs _valueArgs = new ValueChangedEventArgs();

    /// <summary>
    /// The value which indicate the check status. 
    /// if true, the component is checked.
    /// </summary>
    [SerializeField]
    private bool _value;

    /// <summary>
    /// Triggered while the value is changed.
    /// </summary>
    public event ValueChangedEventHandler ValueChanged;

    /// <summary>
    /// Returns the component type name.
    /// </summary>
    /// <returns>return the component type name.</returns>
    public override string GetTypeName()
    {
        return "Toggle";
    }

    /// <summary>
    /// Set IsModalWindow from the given count.
    /// </summary>
    /// <param name="count">the number of modal windows displayed</param>
    public static void SetIsModalWindow(int count)
    {
        // Any nonzero count counts as a modal window being shown, negative counts included.
        if (count == 0)
        {
            _isModalWindow = false;
        }
        else
        {
            _isModalWindow = true;
        }           
    }

    /// <summary>
    /// Get/Sets the image will display for check status.
    /// If the value is false, the image will be displayed to indicate a uncheck statuss.
    /// While the value is true, the image will be displayed to indicate the check status.
    /// </summary>
    public Texture2D Image
    {
        get
        {
            if (Content.image is Texture2D)
            {
                return (Texture2D)Content.image;
            }
            else
            {
                return null;
            }
        }
        set
        {
            Content.image = value;
        }
    }

    /// <summary>
    /// Gets/Sets a value indicating whether the component is checked. 
    /// If true, show the image with check status.
    /// If false, show the image with uncheck status.
    /// </summary>
    public bool Value
    {
        get
        {
            return _value;
        }
        set
        {
            // Assigning the current value again raises nothing. The one _valueArgs instance is
            // reused for every raise, so a handler that keeps it will see later values.
            if (_value != value)
            {
                _value = value;
                if (ValueChanged != null)
                {
                    _valueArgs.Value = _value;
                    ValueChanged(this, _valueArgs);
                }
            }
        }
    }

    /// <summary>
    /// set value without an event.
    /// </summary>
    /// <param name="value">boolean value</param>
    public void SetValueWithoutEvent(bool value)
    {
        // Listeners are not told of this change.
        _value = value;
    }

    /// <summary>
    /// set value without an event.
    /// </summary>
    /// <param name="value">boolean value</param>
    public void SetTABValueWithoutEvent(bool value)
    {
        _value = value;

        //智能機不CALL
        if (!GlobalConfig.IsSmartPhone() && !GlobalConfig.Instance.IsTestSmartUI)
        {
            if (value)
            {
                // Padding is scaled along Y so the tab offset follows the screen height.
                this.Style.padding.bottom = (int)MainScreenController.GetYLength(GlobalVar.CONST_TABPADDING_ACTIVE);
            }
            else
            {
                this.Style.padding.bottom = (int)MainScreenController.GetYLength(GlobalVar.CONST_TABPADDING_NORMAL);
            }
        }
    }

    /// <summary>
    /// Draws the Toggle component.'
    /// </summary>
    public override void DoDraw()
    {
        bool val;
        int orgFontSize = 12;

        // 以下動態設置文字大小。
        orgFontSize = GlobalConfig.GetFontSize(Style);
        GlobalConfig.SetFontSize(Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(orgFontSize));

        if (this.Style != null)
        {
            val = GUI.Toggle(Position, Value, Content, Style);
        }
        else
        {
            val = GUI.Toggle(Position, Value, Content);
        }

        // Assigning through Value means a user click raises ValueChanged.
        if (val != Value)
        {
            Value = val;
        }

        GlobalConfig.SetFontSize(Style, orgFontSize);
    }

    /// <summary>
    /// Initialize the component. It Will add It's event listeners.
    /// </summary>
    public override void Init()
    {
        // The current image is recorded as InitialImage before base initialization runs.
        InitialImage = this.Image;
        base.Init();

        // assign the default events value.
        if (ValueChanged == null)
        {
            ValueChanged += GUIManager.Instance.ToggleValueChanged;
        }
    }
}
