/*
 * Draws a masked text field that shows the mask character for each typed character and stops input
 * at the serialized maximum length. The edited text is written back into the content on every
 * draw.
 */
using UnityEngine;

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
    }
}
