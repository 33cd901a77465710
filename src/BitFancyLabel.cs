/*
 * Draws text with inline markup inside a scrollable area. '#' sequences switch the font, set or
 * reset the text colour, or print a literal '#', and newlines start new rows. FancyLabel walks the
 * text one segment at a time, drawing each run between markers as its own GUILayout label inside
 * horizontal rows. A font or colour chosen by a marker takes effect from the next segment drawn.
 * Alignment comes from flexible spaces placed at the start and/or end of every row. scrollPosition
 * is kept in a field, so the scroll offset survives from frame to frame.
 */
using Zenmelix.Unity.Gui;
using UnityEngine;

public class BitFancyLabel : BitControl
{
     protected Font _defaultFont;
     protected Font _defaultBoldFont;
     protected Font _defaultItalicFont;
    public TextAlignment DefaultAligment;

    public Font DefaultFont
    {
        get { return _defaultFont; }
        set { _defaultFont = value; }
    }

    /// <summary>
    /// Falls back to DefaultFont when no bold font is assigned; DefaultItalicFont works the same
    /// way.
    /// </summary>
    public Font DefaultBoldFont
    {
        get
        {
            if (_defaultBoldFont != null)
            {
                return _defaultBoldFont;
            }

            return DefaultFont;
        }
        set
        {
            _defaultBoldFont = value;
        }
    }

    public Font DefaultItalicFont
    {
        get
        {
            if (_defaultItalicFont != null)
            {
                return _defaultItalicFont;
            }

            return DefaultFont;
        }
        set
        {
            _defaultItalicFont = value;
        }
    }

    /// <summary>
    /// Reads and writes Content.text, so Text, SetText and AppendText all change the same string
    /// that DoDraw renders.
    /// </summary>
    public string Text
    {
        get { return Content.text; }
        set { Content.text = value; }
    }

    public void AppendText(string append)
    {
        Text += append;
    }

    public Texture2D Image
    {
        get { return Content.image as Texture2D; }
        set { Content.image = value; }
    }

    // 스크롤 관련 변수
    protected float scrollPos = 0;
    protected Rect DrawPosition;
    /// <summary>
    /// Updated by BeginScrollView each draw and fed back on the next, which keeps the scroll
    /// offset.
    /// </summary>
    protected Vector2 scrollPosition = Vector2.zero;

    #region GetTypeName()
    public override string GetTypeName()
    {
        return "Label";
    }
    #endregion

    public override void DoDraw()
    {
        FancyLabel(Position, Text, DefaultFont, DefaultBoldFont, DefaultItalicFont, DefaultAligment);
    }
    public void SetText(string ntext)
    {
        Text = ntext;
    }

    #region Init
    public override void Init()
    {
        base.Init();
    }
    #endregion

    /// <summary>
    /// Reads the string right to left, adding each digit times a place value that grows by 16. "8a"
    /// becomes "8A", giving A → 10*1 and 8 → 8*16, so 138. Any character outside 0–9/A–F returns
    /// -1, and an empty string returns 0.
    /// </summary>
    protected int HexStringToInt(string hexString)
    {
        int result = 0;
        int digitHeight = 1;
        hexString = hexString.ToUpper();

        char[] characters = hexString.ToCharArray(0, hexString.Length);
        for (int digit = hexString.Length - 1; digit >= 0; digit--)
        {
            int tempVal = 0;

            if (characters[digit] >= '0' && characters[digit] <= '9')
            {
                tempVal = characters[digit] - '0';
            }
            else if (characters[digit] >= 'A' && characters[digit] <= 'F')
            {
                tempVal = characters[digit] - 'A' + 10;
            }
            else
            {
                // Invalid hex digit
                return -1;
            }

            result += tempVal * digitHeight;
            digitHeight *= 16;
        }

        return result;
    }

    /// <summary>
    /// Markers: "##" prints '#', "#!" restores the starting content colour, "#n", "#x" and "#i"
    /// pick the normal, bold or italic font, "#RRGGBBAA" sets a hex colour, and a newline starts a
    /// new row. An unrecognised or malformed marker stops parsing, and the remaining text is not
    /// drawn.
    /// </summary>
    public void FancyLabel(Rect rect, string text, Font normalFont, Font boldFont, Font italicFont, TextAlignment alignment)
    {

        int indexOfFirstEscape;
        int startPos = 0;
        bool quit = false;
        bool insertNewLine = false;

        // The content colour at entry is what "#!" restores; newCol is the working colour copied
        // into the style for each segment.
        Color col = GUI.contentColor;
        Color newCol = new Color(col.r, col.g, col.b, col.a);

        var defaultFont = GUI.skin.font;

        Font newFont = null;
        GUIStyle tempStyle = new GUIStyle();

        if (normalFont != null)
        {
            tempStyle.font = normalFont;
        }
        else
        {
            tempStyle.font = defaultFont;
        }
        // The negative bottom padding packs stacked rows more tightly.
        tempStyle.padding.bottom = -5;

        GUILayout.BeginArea(rect);

        scrollPosition = GUILayout.BeginScrollView(scrollPosition, false, false, GUILayout.Width(rect.width), GUILayout.Height(rect.height));
        GUILayout.BeginVertical(GUILayout.ExpandHeight(true), GUILayout.Width(rect.height), GUILayout.MinWidth(rect.height));
        GUILayout.BeginHorizontal(GUILayout.ExpandWidth(true), GUILayout.Width(rect.width), GUILayout.MinWidth(rect.width));

        // A flexible space before the first row's content pushes it right for Right and Center
        // alignment.
        if (alignment == TextAlignment.Center || alignment == TextAlignment.Right)
        {
            try
            {
                GUILayout.FlexibleSpace();
            }
            catch
            { }
        }

        while (!quit)
        {
            int lengthOfIgnoreSymbol = 0;
            // Finds the next '#' and the next newline from startPos; whichever comes first ends
            // the current segment.
            int indexOfFirstNextLine = text.IndexOf("#", startPos);
            int indexOfFirstSpace = text.IndexOf("\n", startPos);

            const string NormalString = "#n";
            const string BoldString = "#x";
            const string ItalicString = "#i";
            const string CloseString = "#!";
            const string SpaceString = " ";

            if (indexOfFirstNextLine != -1)
            {
                if (indexOfFirstSpace == -1 || indexOfFirstNextLine < indexOfFirstSpace)
                {
                    indexOfFirstEscape = indexOfFirstNextLine;
                }
                else
                {
                    indexOfFirstEscape = indexOfFirstSpace;
                }
            }
            else
            {
                indexOfFirstEscape = indexOfFirstSpace;
            }

            // With no marker left, the segment runs to the end of the text and this is the last
            // pass.
            if (indexOfFirstEscape == -1)
            {
                indexOfFirstEscape = text.Length - 1;
                quit = true;
            }
            // Colour and font are applied before the marker is parsed, so a change made by this
            // marker affects the following segment, not the text before it.
            tempStyle.normal.textColor = newCol;
            tempStyle.wordWrap = true;
            if (newFont != null)
            {
                tempStyle.font = newFont;
                newFont = null;
            }

            if (!quit)
            {
                if (text.Substring(indexOfFirstEscape, 1) == "#")
                {
                    if (text.Length - indexOfFirstEscape >= 2 && text.Substring(indexOfFirstEscape + 1, 1) == "#")
                    {
                        // The segment keeps the first '#' and startPos skips past the second, so
                        // "a##b" draws "a#" then "b".
                        lengthOfIgnoreSymbol = 2;
                    }
                    else if (text.Length - indexOfFirstEscape >= CloseString.Length && text.Substring(indexOfFirstEscape + 1, 1) == "!")
                    {
                        // For the sequences below, indexOfFirstEscape is stepped back by one so
                        // the drawn segment ends before the '#'. startPos then moves 2 past the
                        // '#', for example "ab#xcd" draws "ab" in the current font and "cd" in
                        // bold.
                        newCol.r = col.r;
                        newCol.g = col.g;
                        newCol.b = col.b;
                        newCol.a = col.a;
                        indexOfFirstEscape--;
                        lengthOfIgnoreSymbol = 3;
                    }
                    else if (text.Length - indexOfFirstEscape >= NormalString.Length && text.Substring(indexOfFirstEscape + 1, 1) == "n")
                    {
                        if (normalFont != null)
                        {
                            newFont = normalFont;
                        }
                        else
                        {
                            newFont = defaultFont;
                        }
                        indexOfFirstEscape--;
                        lengthOfIgnoreSymbol = 3;
                    }
                    else if (text.Length - indexOfFirstEscape >= BoldString.Length && text.Substring(indexOfFirstEscape + 1, 1) == "x")
                    {
                        if (boldFont != null)
                        {
                            newFont = boldFont;
                        }
                        else
                        {
                            newFont = defaultFont;
                        }
                        indexOfFirstEscape--;
                        lengthOfIgnoreSymbol = 3;
                    }
                    else if (text.Length - indexOfFirstEscape >= ItalicString.Length && text.Substring(indexOfFirstEscape + 1, 1) == "i")
                    {
                        if (italicFont != null)
                        {
                            newFont = italicFont;
                        }
                        else
                        {
                            newFont = defaultFont;
                        }
                        indexOfFirstEscape--;
                        lengthOfIgnoreSymbol = 3;
                    }
                    else if (text.Length - indexOfFirstEscape >= 9)
                    {
                        string stringToParse;

                        // Reads four two-digit hex pairs after '#'; at least nine characters must
                        // remain. "#FF000080" gives r 1, g 0, b 0 and a 128/255 ≈ 0.50.
                        stringToParse = text.Substring(indexOfFirstEscape + 1, 2);
                        string redS = stringToParse;
                        stringToParse = text.Substring(indexOfFirstEscape + 1 + 2, 2);
                        string greenS = stringToParse;
                        stringToParse = text.Substring(indexOfFirstEscape + 1 + 2 + 2, 2);
                        string blueS = stringToParse;
                        stringToParse = text.Substring(indexOfFirstEscape + 1 + 2 + 2 + 2, 2);
                        string alphaS = stringToParse;

                        float r = HexStringToInt(redS) / 255.0f;
                        float g = HexStringToInt(greenS) / 255.0f;
                        float b = HexStringToInt(blueS) / 255.0f;
                        float a = HexStringToInt(alphaS) / 255.0f;

                        // HexStringToInt returns -1 for a bad digit, so any negative channel means
                        // an invalid sequence.
                        if (r < 0f || g < 0f || b < 0f || a < 0f)
                        {
                            if (CSUtils.IsDebug() == true)
                            {
                                Debug.Log("Invalid color sequence");
                            }

                            break;
                        }

                        newCol.r = r;
                        newCol.g = g;
                        newCol.b = b;
                        newCol.a = a;

                        // Together with the step back, this moves startPos 9 past the '#', just
                        // after the eight hex digits.
                        lengthOfIgnoreSymbol = 10;
                        indexOfFirstEscape--;
                    }
                    else
                    {
                        if (CSUtils.IsDebug() == true)
                        {
                            Debug.Log("Invalid # escape sequence : " + text);
                        }

                        break;
                    }
                }
                else if (text.Length - indexOfFirstEscape >= 1 && text.Substring(indexOfFirstEscape, 1) == "\n")
                {
                    // The newline is dropped from both segments (startPos moves one past it), and
                    // the row is ended after this segment is drawn.
                    insertNewLine = true;
                    indexOfFirstEscape--;
                    lengthOfIgnoreSymbol = 2;
                }
                else
                {
                    if (CSUtils.IsDebug() == true)
                    {
                        Debug.Log("Invalid escape sequence");
                    }

                    break;
                }
            }


            string temp = text.Substring(startPos, indexOfFirstEscape - startPos + 1);

            GUILayout.Label(temp, tempStyle);

            // Each trailing space of the segment adds 5 units of horizontal gap, so "Hi  " adds
            // 10.
            int indentCharactersCount = temp.Length - temp.TrimEnd(new[] { SpaceString[0] }).Length;

            GUILayout.Space(indentCharactersCount * 5f);

            // Ending a row places a trailing flexible space for Left or Center alignment, then a
            // leading flexible space in the new row for Right or Center, so each row is aligned on
            // its own.
            if (insertNewLine)
            {
                if (alignment == TextAlignment.Left || alignment == TextAlignment.Center)
                {
                    try
                    {
                        GUILayout.FlexibleSpace();
                    }
                    catch
                    {

                    }
                }

                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal(GUILayout.ExpandWidth(true), GUILayout.Width(rect.width), GUILayout.MinWidth(rect.width));

                if (alignment == TextAlignment.Right || alignment == TextAlignment.Center)
                {
                    try
                    {
                        GUILayout.FlexibleSpace();
                    }
                    catch
                    {

                    }
                }

                insertNewLine = false;
            }

            // Skips the marker; the step back made earlier for most markers is balanced here by
            // their larger skip length.
            startPos = indexOfFirstEscape + lengthOfIgnoreSymbol;

        }

        // Pads the final row for Left and Center alignment before the layout groups are closed.
        // Any exception while closing them is swallowed.
        if (alignment == TextAlignment.Left || alignment == TextAlignment.Center)
        {
            try
            {
                GUILayout.FlexibleSpace();
            }
            catch
            { }
        }

        try
        {
            GUILayout.EndHorizontal();
            GUILayout.FlexibleSpace();
            GUILayout.EndVertical();
            GUILayout.EndScrollView();
            GUILayout.EndArea();
        }
        catch
        { }
    }
}
