/*
 * Draws a text label, either as plain IMGUI text or, in fancy mode, through a FormattedLabel built
 * from a markup prefix plus the text. Setting Text does three things: it places the underline or
 * strikethrough rectangles, trims long fancy text at a line break, and rebuilds the FormattedLabel
 * while keeping its scroll state. It then raises IsUpdated_FancyText so the next fancy DoDraw
 * passes true to the label's draw. Plain drawing scales the style's font size for the screen
 * around each draw and restores it afterwards, and it can shrink the font to fit the width. Init
 * must run before drawing, since it builds the font markup and seeds the line rectangles.
 */
using System;
using UnityEngine;
using System.Text;

public class BitLabel : BitControl
{
    #region Enum
    /// <summary>
    /// Picks how DoDraw decorates plain text. DoDraw never tests Fancy, so plain text with Fancy
    /// draws like Normal; FormattedLabel is also handed this value.
    /// </summary>
    public enum TextEffect
    {
        Normal = 0,
        Border = 1,
        Shadow = 2,
        Fancy = 3,
        UnderLine = 4,
        Strikethrough = 5
    }
    #endregion

    #region Fields
    /// <summary>
    /// Text seen at the last shrink measurement. DoDraw measures again only when Content.text
    /// differs from it, so the first draw with any text always measures.
    /// </summary>
    private string prevText;
    /// <summary>
    /// Base size for ShrinkContent. The shrunk size is this value times the fitting ratio, not the
    /// style's current size times it.
    /// </summary>
    public int FontSize = 13;

    private int _preFixStringLength = 200;  //문자열을 자를 때 줄바꿈을 찾기 시작하는 위치.
    private int _maxStringLength = 3000;    //최대 문자열의 길이.

    [SerializeField]
    private bool _isOnlyString = false;

    [SerializeField]
    private TextEffect _textEffect = TextEffect.Normal;
    /// <summary>
    /// Color of the border and shadow copies and of the underline and strikethrough strokes; the
    /// default is half-transparent black.
    /// </summary>
    public Color EffectColor = new Color(0, 0, 0, 0.5f);

    [SerializeField]
    private bool _ShrinkContent = false;

    // fancy text
    private bool IsUpdated_FancyText = false;
    /// <summary>
    /// Created by the first fancy DoDraw and replaced on every later Text assignment. It is null
    /// until then, so SetScrollBottom does nothing before the first fancy draw.
    /// </summary>
    private FormattedLabel _formattedLabelText = null;
    [SerializeField]
    private bool _isUsingFancy = false;  // fancy text 인지확인.
    /// <summary>
    /// Markup prefix holding the style's font name, font size and text color, prepended to Text for
    /// FormattedLabel. It stays null when the style has no font; in C#, null concatenated with a
    /// string yields just the string.
    /// </summary>
    private string labelFont = null;   // fancy test 의 font tage
    [SerializeField]
    private bool _isRichTextScroll = false; // Richtext에 따른 스크롤 표시 유무
    /// <summary>
    /// Kept across frames because GUILayout.BeginScrollView returns the updated offset, which must
    /// be passed back on the next frame.
    /// </summary>
    private Vector2 scrollPosition = Vector2.zero;

    //Text Twinkle
    [SerializeField]
    private bool IsTextTwinkle = false;
    [SerializeField]
    private Color[] TextAniColor;
    /// <summary>
    /// Index into TextAniColor of the color currently applied; it wraps to 0 after the last entry.
    /// </summary>
    private int textColorIndex = 0;
    [SerializeField ]
    private float TextAniSwitchingTime = 0.4f;
    
    //UnderLine StrikeThrough
    private StringBuilder _strB_line = new StringBuilder();
    /// <summary>
    /// Takes Position in Init. Calculate_Line then overwrites x, y and width, while the height
    /// stays Position's height.
    /// </summary>
    private Rect _rect_UnderLine = new Rect();
    private Rect _rect_Strikethrough = new Rect();

    GUIContent _guiContent_calculate = new GUIContent();

    /// <summary>
    /// Copy of the underline rectangle from the last draw, so other code can tell where the
    /// clickable link was.
    /// </summary>
    public Rect LastUnderLineRect = new Rect();
    #endregion

    #region Game Objects///////////////////////////////////////////////////////////
    public override string GetTypeName()
    {
        return "Label";
    }
    #endregion

    #region Properties///////////////////////////////////////////////////////////


    public Texture2D Image
    {
        get
        {
            return this.Content.image as Texture2D;
        }
        set
        {
            this.Content.image = value;
        }
    }

    public int PreFixStringLength
    {
        set { _preFixStringLength = value; }
        get { return _preFixStringLength; }
    }

    public int MaxStringLength
    {
        set { _maxStringLength = value; }
        get { return _maxStringLength; }
    }

    public bool IsOnlyString
    {
        set { _isOnlyString = value; }
        get { return _isOnlyString; }
    }

    public TextEffect textEffectType
    {
        set { _textEffect = value; }
        get { return _textEffect; }
    }

    public bool ShrinkContent
    {
        get { return _ShrinkContent; }
        set { _ShrinkContent = value; }
    }
    
    public bool IsUsingFancy
    {
        get { return _isUsingFancy; }
        set { _isUsingFancy = value; }
    }

    public bool IsRichTextScroll
    {
        get { return _isRichTextScroll; }
        set { _isRichTextScroll = value; }
    }
    #endregion

    #region Call Backs
    /// <summary>
    /// Marks the fancy text for a refreshed draw after a resolution change. Plain text needs
    /// nothing here, because its font is rescaled on every draw.
    /// </summary>
    public override void OnResizeResolution()
    {
        IsUpdated_FancyText = true;
    }
    #endregion

    #region Public Method
    /// <summary>
    /// Asks the FormattedLabel to jump to the end on its next draw. It is ignored when fancy mode
    /// is off or before the first fancy draw has created the label.
    /// </summary>
    public void SetScrollBottom()
    {
        if (IsUsingFancy && this._formattedLabelText != null)
        {
            _formattedLabelText.SetScrollBottom = true;
            IsUpdated_FancyText = true;
        }
    }
    #endregion

    #region getter/setter
    // 텍스트
    public string Text
    {
        get { return this.Content.text; }
        set
        {
            this.Content.text = value;
            // Runs before the trim below, so line measurement uses the text exactly as given.
            Calculate_Line();

            //콘텐츠의 본문은 MaxStringLength 을 초과하면 잘라라.
            if (IsUsingFancy && Content.text != null && Content.text.Length > MaxStringLength && Content.text.Length > PreFixStringLength)
            {
                string substr = "\n";
                // Keeps everything after the first newline at or past PreFixStringLength. With the
                // defaults, a 3500-character text whose first such newline is at index 250 keeps
                // characters 251 to 3499, which is 3249 characters. If there is no newline from
                // that point on, the text stays at full length.
                int lastindex = Content.text.IndexOf(substr, PreFixStringLength);
                if (lastindex != -1)
                {
                    string curstr = Content.text.Substring(lastindex + 1, Content.text.Length - lastindex - 1);
                    Content.text = curstr;
                }
            }

            if (IsUsingFancy && this._formattedLabelText != null )
            {
                // The rebuilt FormattedLabel keeps the old scroll position and whether the view
                // was at the bottom (or is still to be scrolled there, when the text changes again
                // before a draw), so a label pinned to the bottom stays pinned as text changes.
                bool isScrollBottom = false;
                isScrollBottom = _formattedLabelText.IsScrollBottom || _formattedLabelText.SetScrollBottom;
                this._formattedLabelText = new FormattedLabel(this, labelFont + Text, _textEffect, _formattedLabelText.ScrollPosition);
                if (isScrollBottom)
                {
                    this._formattedLabelText.SetScrollBottom = true;
                }
                else
                {
                    this._formattedLabelText.SetScrollBottom = false;
                }
            }
            // Raised even when fancy mode is off; only the fancy branch of DoDraw reads it.
            IsUpdated_FancyText = true;
        }
    }
    #endregion

    #region Draw method///////////////////////////////////////////////////////////
    public override void DoDraw()
    {
        if (Style != null)
        {
            // fancy label 이라면
            if (IsUsingFancy)
            {
                // A changed label keeps its bottom pin if it had one. A label created here for the
                // first time starts pinned to the bottom, so its text opens at the end.
                if (IsUpdated_FancyText)
                {
                    bool isScrollDown = false;
                    if (this._formattedLabelText != null)
                    {
                        isScrollDown = _formattedLabelText.IsScrollBottom;
                        if (isScrollDown == false)
                        {
                            this._formattedLabelText.IsScrollBottom = false;
                        }
                    }
                    else
                    {
                        this._formattedLabelText = new FormattedLabel(this, labelFont + Text, _textEffect, Vector2.zero);
                        isScrollDown = true;
                    }

                    IsUpdated_FancyText = false;

                    _formattedLabelText.draw(true, isScrollDown, _formattedLabelText.ScrollPosition);
                }
                else
                {
                    if (this._formattedLabelText != null)
                    {
                        _formattedLabelText.draw(false, _formattedLabelText.IsScrollBottom, _formattedLabelText.ScrollPosition);
                    }
                }
            }
            else  // 일반 string 라면
            {
                // The style's current size is saved here and written back at the end of this
                // branch, so the screen scaling never compounds from frame to frame.
                int curFontSize = GlobalConfig.GetFontSize(Style);
                if (!ShrinkContent)
                {
                    curFontSize = GlobalConfig.GetFontSize(Style);
                    GlobalConfig.SetFontSize(Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(curFontSize));
                }
                else
                {
                    // Shrinking measures the text at the style's current size and takes the ratio
                    // of available width (Position width minus horizontal padding) to the measured
                    // width, capped at 1. FontSize is scaled by that ratio: FontSize 13 with 100
                    // available and 200 measured gives 0.5 and size 6. Because curFontSize is
                    // written back into the style at the end, the shrunk size persists and later
                    // frames with the same text reuse it.
                    if (Content.text != prevText)
                    {
                        Vector2 currentSize = Style.CalcSize(Content);
                        float curWidth = currentSize.x;
                        float maxWidth = Position.width - Style.padding.left - Style.padding.right;

                        // A zero measured width, as for empty text, skips resizing for this frame,
                        // but the text is still recorded as measured.
                        if (curWidth > 0)
                        {
                            float fLengthProportion = maxWidth / curWidth;
                            fLengthProportion = Mathf.Min(fLengthProportion, 1f);
                            curFontSize = (int)(this.FontSize * fLengthProportion);
                            GlobalConfig.SetFontSize(Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(curFontSize));
                        }
                        prevText = Content.text;
                    }
                    else
                    {
                        GlobalConfig.SetFontSize(Style, (int)MainScreenController.Instance.GetMinLengthBetweenXAndY(curFontSize));
                    }
                }

                // border
                if (_textEffect == TextEffect.Border || _textEffect == TextEffect.Shadow)
                {
                    Color TextInitColor = Style.normal.textColor;
                    Texture2D BGTextureBackup = Style.normal.background;

                    Style.normal.textColor = EffectColor;
                    if (_textEffect == TextEffect.Border)
                    {
                        GUI.Label(LeftPosition, Content, Style);
                        Style.normal.background = null;
                    }
                    GUI.Label(RightPosition, Content, Style);
                    
                    Style.normal.background = null;
                    if (_textEffect == TextEffect.Border)
                    {
                        GUI.Label(UpPosition, Content, Style);
                    }
                    GUI.Label(DownPosition, Content, Style);

                    Style.normal.textColor = TextInitColor;
                    GUI.Label(Position, Content, Style);
                    Style.normal.background = BGTextureBackup;
                }
                else
                {
                    // Wraps the label in a GUILayout area and scroll view over Position, so
                    // content larger than the area can be scrolled.
                    if (IsRichTextScroll)
                    {
                        GUILayout.BeginArea(Position, Style);
                        scrollPosition = GUILayout.BeginScrollView(scrollPosition, Style);

                        GUILayout.Label(Content, Style);

                        GUILayout.EndScrollView();
                        GUILayout.EndArea();
                    }
                    else
                    {
                        GUI.Label(Position, Content, Style);
                    }

                    // Draws the underscore row tinted, then places an invisible button over the
                    // same rectangle that forwards clicks to LabelLinkHandler. GUI.color is set
                    // back to white, not to whatever it was before.
                    if (_textEffect == TextEffect.UnderLine)
                    {
                        GUI.color = EffectColor;
                        GUI.Label(_rect_UnderLine, _strB_line.ToString());
                        GUI.color = Color.white;

                        if (GUI.Button(_rect_UnderLine, string.Empty))
                        {
                            LabelLinkHandler.Instance.ProcessFun(this);
                        }
                        LastUnderLineRect = _rect_UnderLine;
                    }
                    else if (_textEffect == TextEffect.Strikethrough)
                    {
                        GUI.color = EffectColor;
                        GUI.Label(_rect_Strikethrough, _strB_line.ToString());
                        GUI.color = Color.white;
                    }
                    
                }
                
                GlobalConfig.SetFontSize(Style, curFontSize);
            }
        }
        else
        {
            // Without a style the label uses the default skin, with no font scaling and no
            // effects.
            GUI.Label(Position, Content);
        }
    }

    private void Draw_Text_Line()
    {
    }
    #endregion

    #region Method///////////////////////////////////////////////////////////
    public void SetText(string ntext)
    {
        Text = ntext;
    }
    #endregion  

    #region Set Init///////////////////////////////////////////////////////////
    /// <summary>
    /// Guarded by IsInit, so repeated calls do nothing. The font markup reads the style's font size
    /// at this moment, so it reflects the size at init time.
    /// </summary>
    public override void Init()
    {
        if (IsInit) return;
        InitialImage = Image;

        if (IsTextTwinkle )
        {
            StartTextAni(0, TextAniSwitchingTime);
        }

        base.Init();

        //Fancy
        if (Style.font != null)
        {
            this.labelFont = "{F " + Style.font.name + "}"
                           + "{FS " + GlobalConfig.GetFontSize(Style).ToString() + "}"
                           + "{C " + HexUtil.ColorToHex(Style.normal.textColor) + "}";
        }

        // Both line rectangles start as Position; Calculate_Line repositions them whenever Text is
        // set.
        if (_textEffect == TextEffect.UnderLine || _textEffect == TextEffect.Strikethrough)
        {
            _rect_UnderLine = Position;
            _rect_Strikethrough = Position;

            _guiContent_calculate.text = "_";
        }
    }


    float Calculate_Left()
    {
        return Position.x;
    }

    /// <summary>
    /// Centers a span of the given width. With Position x 0, width 200 and text width 80, the start
    /// is 60; Calculate_Right gives 120 and Calculate_Left gives 0.
    /// </summary>
    float Calculate_Center(float width_Text)
    {
        return Position.x + Position.width * 0.5f - width_Text * 0.5f;
    }

    float Calculate_Right(float width_Text)
    {
        return Position.x + Position.width - width_Text;
    }

    /// <summary>
    /// Underline y values are offsets on Position's rectangle, whose height the line rectangle
    /// shares. With y 100, height 40 and text height 20, upper, middle and lower give 90, 100 and
    /// 110.
    /// </summary>
    float Calculate_Upper_UnderLine(float height_Text)
    {
        return Position.y - Position.height * 0.5f + height_Text * 0.5f;
    }

    float Calculate_Middle_UnderLine()
    {
        return Position.y;
    }

    float Calculate_Lower_UnderLine(float height_Text)
    {
        return Position.y + Position.height * 0.5f - height_Text * 0.5f;
    }

    /// <summary>
    /// For the same example (y 100, height 40, text height 20), the strikethrough helpers give 80
    /// for upper, 90 for middle and 120 for lower.
    /// </summary>
    float Calculate_Upper_Strikethrough(float height_Text)
    {
        return Position.y - Position.height * 0.5f;
    }

    float Calculate_Middle_Strikethrough(float height_Text)
    {
        return Position.y - height_Text * 0.5f;
    }

    float Calculate_Lower_Strikethrough(float height_Text)
    {
        return Position.y + Position.height * 0.5f - height_Text;
    }

    /// <summary>
    /// Acts only for UnderLine and Strikethrough. It measures the content with the current style,
    /// rebuilds the underscore row with one underscore per character, and places the matching
    /// rectangle. The row length follows the character count, not the measured width. Content.text
    /// must be non-null, because its Length is read.
    /// </summary>
    void Calculate_Line()
    {
        if (_textEffect == TextEffect.UnderLine || _textEffect == TextEffect.Strikethrough)
        {
            Vector2 calc = Style.CalcSize(Content);
            // StringBuilder 재활용하도록, StringBuilder.Length의 값만 0으로 하면, 그 내부에 가지고 있은 문자의 크기만큼 append로 그 공간을 다시 채워 넣기 실행값의 속도가 빠르다고함
            _strB_line.Length = 0;
            // Setting Capacity to zero is allowed only because Length was cleared just before.
            _strB_line.Capacity = 0;
            int length = Content.text.Length;
            for (int i = 0; i < length; ++i)
            {
                _strB_line.Append("_");
            }

            if (_textEffect == TextEffect.UnderLine)
            {
                Update_Position_UnderLine(calc.x, calc.y);
            }
            else
            {
                Update_Position_Strikethrough(calc.x, calc.y);
            }
        }
    }

    /// <summary>
    /// Sets the width to the measured text width. Every TextAnchor value is handled, and each case
    /// pairs one x helper (left, center, right) with one y helper (upper, middle, lower).
    /// </summary>
    void Update_Position_UnderLine(float text_Width, float text_Height)
    {
        _rect_UnderLine.width = text_Width;

        switch (Style.alignment)
        {
            case TextAnchor.LowerCenter:
                _rect_UnderLine.x = Calculate_Center(text_Width);
                _rect_UnderLine.y = Calculate_Lower_UnderLine(text_Height);
                break;

            case TextAnchor.LowerLeft:
                _rect_UnderLine.x = Calculate_Left();
                _rect_UnderLine.y = Calculate_Lower_UnderLine(text_Height);
                break;

            case TextAnchor.LowerRight:
                _rect_UnderLine.x = Calculate_Right(text_Width);
                _rect_UnderLine.y = Calculate_Lower_UnderLine(text_Height);
                break;

            case TextAnchor.MiddleCenter:
                _rect_UnderLine.x = Calculate_Center(text_Width);
                _rect_UnderLine.y = Calculate_Middle_UnderLine();
                break;

            case TextAnchor.MiddleLeft:
                _rect_UnderLine.x = Calculate_Left();
                _rect_UnderLine.y = Calculate_Middle_UnderLine();
                break;

            case TextAnchor.MiddleRight:
                _rect_UnderLine.x = Calculate_Right(text_Width);
                _rect_UnderLine.y = Calculate_Middle_UnderLine();
                break;

            case TextAnchor.UpperCenter:
                _rect_UnderLine.x = Calculate_Center(text_Width);
                _rect_UnderLine.y = Calculate_Upper_UnderLine(text_Height);
                break;

            case TextAnchor.UpperLeft:
                _rect_UnderLine.x = Calculate_Left();
                _rect_UnderLine.y = Calculate_Upper_UnderLine(text_Height);
                break;

            case TextAnchor.UpperRight:
                _rect_UnderLine.x = Calculate_Right(text_Width);
                _rect_UnderLine.y = Calculate_Upper_UnderLine(text_Height);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Same alignment mapping as the underline, but using the strikethrough y helpers.
    /// </summary>
    void Update_Position_Strikethrough(float text_Width, float text_Height)
    {
        _rect_Strikethrough.width = text_Width;

        switch (Style.alignment)
        {
            case TextAnchor.LowerCenter:
                _rect_Strikethrough.x = Calculate_Center(text_Width);
                _rect_Strikethrough.y = Calculate_Lower_Strikethrough(text_Height);
                break;

            case TextAnchor.LowerLeft:
                _rect_Strikethrough.x = Calculate_Left();
                _rect_Strikethrough.y = Calculate_Lower_Strikethrough(text_Height);
                break;

            case TextAnchor.LowerRight:
                _rect_Strikethrough.x = Calculate_Right(text_Width);
                _rect_Strikethrough.y = Calculate_Lower_Strikethrough(text_Height);
                break;

            case TextAnchor.MiddleCenter:
                _rect_Strikethrough.x = Calculate_Center(text_Width);
                _rect_Strikethrough.y = Calculate_Middle_Strikethrough(text_Height);
                break;

            case TextAnchor.MiddleLeft:
                _rect_Strikethrough.x = Calculate_Left();
                _rect_Strikethrough.y = Calculate_Middle_Strikethrough(text_Height);
                break;

            case TextAnchor.MiddleRight:
                _rect_Strikethrough.x = Calculate_Right(text_Width);
                _rect_Strikethrough.y = Calculate_Middle_Strikethrough(text_Height);
                break;

            case TextAnchor.UpperCenter:
                _rect_Strikethrough.x = Calculate_Center(text_Width);
                _rect_Strikethrough.y = Calculate_Upper_Strikethrough(text_Height);
                break;

            case TextAnchor.UpperLeft:
                _rect_Strikethrough.x = Calculate_Left();
                _rect_Strikethrough.y = Calculate_Upper_Strikethrough(text_Height);
                break;

            case TextAnchor.UpperRight:
                _rect_Strikethrough.x = Calculate_Right(text_Width);
                _rect_Strikethrough.y = Calculate_Upper_Strikethrough(text_Height);
                break;

            default:
                break;
        }
    }
    #endregion

    #region Betting Label
    /// <summary>
    /// Replaces the color cycle with exactly four colors, starting from a.
    /// </summary>
    public void MakeTextAni( Color a, Color b, Color c, Color d)
    {
        TextAniColor = new Color[4];
        TextAniColor[0] = a;
        TextAniColor[1] = b;
        TextAniColor[2] = c;
        TextAniColor[3] = d;
    }

    public void StartTextAni()
    {
        IsTextTwinkle = true;
        StartTextAni(0f, TextAniSwitchingTime);
    }

    /// <summary>
    /// Starts a looping iTween value tween from 1 to 2 that lasts ptime seconds after delay. The
    /// loop acts as a timer whose completion callback, OnCompleteValue, advances the text color.
    /// </summary>
    public void StartTextAni(float delay, float ptime)
    {
        int LastIndex = 5;
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 1, "to", 2, "delay", delay, "time", ptime,
            "looptype", "loop", "onupdate", "OnUpdateValue", "oncomplete", "OnCompleteValue",
            "oncompleteparams", LastIndex));
    }

    public void OnUpdateValue(float curvalue)
    {
    }
    /// <summary>
    /// Advances to the next color and wraps, so with four colors index 3 goes back to 0. It returns
    /// early on an empty array and changes the color only when a style exists.
    /// </summary>
    public void OnCompleteValue(float curvalue)
    {
        int LastIndex = this.TextAniColor.GetLength(0);
        if (LastIndex <= 0) return;

        if (textColorIndex < LastIndex - 1)
        {
            textColorIndex++;
        }
        else
        {
            textColorIndex = 0;
        }
        if (Style != null)
        {
            Style.normal.textColor = TextAniColor[textColorIndex];
        }
    }

    /// <summary>
    /// Stops every iTween on this game object, not only the color loop. It restores the first color
    /// only when the array holds more than one color.
    /// </summary>
    public void StopTextAni()
    {
        IsTextTwinkle = false;
        if (this.gameObject != null)
        {
            iTween.Stop(this.gameObject);
            if (Style != null && TextAniColor.GetLength(0) > 1)
            {
                Style.normal.textColor = TextAniColor[0];
            }
        }
    }

    /// <summary>
    /// Turning the flag on here does not start a tween; only StartTextAni does that. Turning it off
    /// stops all iTweens on the object and restores the first color.
    /// </summary>
    public void TextTwinkleSwitch(bool flag)
    {
        IsTextTwinkle = flag;
        if (!flag)
        {
            iTween.Stop(this.gameObject);
            if (TextAniColor.GetLength(0) > 1)
            {
                Style.normal.textColor = TextAniColor[0];
            }
        }
    }
    #endregion
}
