using UnityEngine;

/// <summary>One line of BitTextOutputListBox: its text and the style it is drawn with.</summary>
public class ChatListItem
{
    public object Value;
    public GUIStyle Style;

    public ChatListItem(object value, GUIStyle style)
    {
        Value = value;
        Style = style;
    }
}
