using UnityEngine;
using MelbeTra;

public class BitPasswordField : BitControl
{
    [SerializeField]
    private char _maskChar = '*';
    [SerializeField]
    private int _maxLenght = 25;

    public override string GetTypeName()
    {
        return "TextField";
    }

    public string Text
    {
        get { return Content.text; }
        set { Content.text = value; }
    }

    /// <summary>
    /// Releasing Return or KeypadEnter submits the field, as a text field does.
    /// </summary>
    public override void DoDraw()
    {
        if (Style != null)
        {
            Text = GUI.PasswordField(Position, Text, _maskChar, _maxLenght, Style);
        }
        else
        {
            Text = GUI.PasswordField(Position, Text, _maskChar, _maxLenght);
        }
        Event e = Event.current;
        if (e.type == EventType.KeyUp && (e.keyCode == KeyCode.Return || e.keyCode == KeyCode.KeypadEnter))
        {
            GUIManager.Instance.OnClicked_Enter(this, Text);
        }
    }
}
