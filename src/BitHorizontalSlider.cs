/*
 * Draws a horizontal slider between the serialized minimum and maximum and writes the result back
 * through Value. Because the setter compares before storing, ValueChanged fires only on draws
 * where the slider actually moved. Init attaches the GUI manager's slider handler when nothing
 * subscribed earlier.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;
using MelbeTra;

public class BitHorizontalSlider : BitControl
{
    private ValueChangedEventArgs _valueArgs = new ValueChangedEventArgs();
    [SerializeField]
    private float _value = 0f;
    [SerializeField]
    private float _minValue = 0f;
    [SerializeField]
    private float _maxValue = 100f;

    public event ValueChangedEventHandler ValueChanged;

    public override string GetTypeName()
    {
        return "HorizontalSlider";
    }

    /// <summary>
    /// A change raises ValueChanged with the new value as a float.
    /// </summary>
    public float Value
    {
        get { return _value; }
        set
        {
            if (_value != value)
            {
                _value = value;
                if (ValueChanged != null)
                {
                    // One argument object is reused for every change, so its Value is overwritten
                    // on the next move rather than kept per event.
                    _valueArgs.Value = _value;
                    ValueChanged(this, _valueArgs);
                }
            }
        }
    }

    public override void DoDraw()
    {
        if (Style != null)
        {
            Value = GUI.HorizontalSlider(Position, Value, _minValue, _maxValue, Style, GUI.skin.horizontalSliderThumb);
        }
        else
        {
            Value = GUI.HorizontalSlider(Position, Value, _minValue, _maxValue);
        }
    }

    public override void Init()
    {
        base.Init();
        if (ValueChanged == null)
        {
            ValueChanged += GUIManager.Instance.SilderValueChanged;
        }
    }
}
