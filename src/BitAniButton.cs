using UnityEngine;
using Zenmelix.Unity.Gui;

/// <summary>
/// A button whose hover animation is played by its SGButtonAction.
/// </summary>
public class BitAniButton : BitControl
{
    public event ClickEventHandler ButtonClick;

    public override string GetTypeName()
    {
        return "Button";
    }

    public override void DoDraw()
    {
        bool clicked = Style != null ? GUI.Button(Position, Content, Style) : GUI.Button(Position, Content);
        if (clicked && ButtonClick != null && ParentWindow.IsGUIActive())
        {
            ButtonClick(this, new ClickEventArgs((MouseButton)Event.current.button));
        }
    }
}
