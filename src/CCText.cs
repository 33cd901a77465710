using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Bitmap text of the text boards (CSTextBoard): the string, its colour, line height and
/// alignment, drawn with a CCFont; a CCTextModifier may restyle it by grade.
/// </summary>
public class CCText : MonoBehaviour
{
    public enum AlignmentMode { Left, Center, Right }

    public CCFont Font;
    public CCTextModifier Modifier;
    public Color Color = Color.white;
    public float LineHeight = 1f;
    public AlignmentMode Alignment = AlignmentMode.Center;
    public string Text = string.Empty;
}

/// <summary>A bitmap font: the glyphs by character; a character it lacks reads as id 0.</summary>
public class CCFont : ScriptableObject
{
    [System.Serializable]
    public struct Char
    {
        public int id;
    }

    public Char[] chars = new Char[0];

    public Char this[char c]
    {
        get
        {
            for (int i = 0; i < chars.Length; i++)
                if (chars[i].id == c)
                    return chars[i];
            return new Char();
        }
    }
}

/// <summary>Restyles a CCText (one per text board grade, see TextBoardModifier).</summary>
public class CCTextModifier : ScriptableObject
{
}
