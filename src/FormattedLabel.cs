using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a BitLabel's fancy text: the tags {F font}, {FS size}, {C RRGGBBAA} and {LINK n} set the
/// style of the text after them, {N} breaks the line, and the text scrolls inside the label's Position. The tags {AID a} (a
/// chat line's sender), {ITM eid id}, {CMD eid id} and {LINK n} make the text after them, up to the next
/// tag or line break, a link: a click on it asks for the linked data (RequestOtherDataInfo).
/// </summary>
public class FormattedLabel
{
    class Run { public string text; public GUIStyle style; public bool newLine; public int linkType = -1; public long linkAID, linkParam; }

    readonly BitLabel _label;
    readonly List<Run> _runs = new List<Run>();
    readonly BitLabel.TextEffect _effect;
    Vector2 _scroll;
    float _height, _layoutWidth = -1f;    // the text's height when laid out in _layoutWidth

    public bool IsScrollBottom;
    /// <summary>When set, the next draw scrolls to the end of the text.</summary>
    public bool SetScrollBottom;

    public Vector2 ScrollPosition { get { return _scroll; } }

    public FormattedLabel(BitLabel label, string text, BitLabel.TextEffect effect, Vector2 scrollPosition)
    {
        _label = label;
        _effect = effect;
        _scroll = scrollPosition;
        Parse((text ?? string.Empty).Replace("{N}", "\n"));
    }

    void Parse(string text)
    {
        GUIStyle cur = new GUIStyle(_label.Style);
        cur.wordWrap = false;
        int i = 0;
        bool nl = false;
        Run link = new Run();   // the link of the text (linkType -1: none)
        long aid = 0;           // the sender of the last {AID}: the owner of the links after it
        while (i < text.Length)
        {
            int open = text.IndexOf('{', i);
            int close = open < 0 ? -1 : text.IndexOf('}', open);
            string tag = close < 0 ? null : text.Substring(open + 1, close - open - 1);
            GUIStyle next = cur;
            Run nextLink = new Run();
            if (tag != null && !ApplyTag(tag, ref next, nextLink, ref aid)) tag = null;
            int end = tag == null ? (open < 0 || close < 0 ? text.Length : open + 1) : open;
            // Plain text up to the next tag, split at line breaks.
            string[] lines = text.Substring(i, end - i).Split('\n');
            for (int l = 0; l < lines.Length; l++)
            {
                if (l > 0) { nl = true; link = new Run(); }
                if (lines[l].Length > 0 || l > 0) { _runs.Add(new Run { text = lines[l], style = cur, newLine = nl, linkType = link.linkType, linkAID = link.linkAID, linkParam = link.linkParam }); nl = false; }
            }
            // The tag's style and link hold for the text after it.
            if (tag != null) { cur = next; link = nextLink; }
            i = tag == null ? end : close + 1;
        }
    }

    /// <summary>A known tag starts a new style (and link); anything else stays text.</summary>
    bool ApplyTag(string tag, ref GUIStyle cur, Run link, ref long aid)
    {
        int sp = tag.IndexOf(' ');
        string key = sp < 0 ? tag : tag.Substring(0, sp), arg = sp < 0 ? string.Empty : tag.Substring(sp + 1).Trim();
        GUIStyle next = new GUIStyle(cur);
        int n;
        Color c;
        switch (key)
        {
            case "C":
                if (!HexUtil.HexToColor(arg, out c)) return false;
                next.normal.textColor = c;
                break;
            case "FS":
                if (!int.TryParse(arg, out n)) return false;
                next.fontSize = n;
                break;
            case "F":
                if (cur.font == null || cur.font.name != arg) return false;
                break;
            case "LINK":
                if (!int.TryParse(arg, out n)) return false;
                link.linkType = (int)ChatReqeustType.TERMSOFUSE;
                link.linkParam = n;
                break;
            case "AID":
                if (!long.TryParse(arg, out aid)) return false;
                link.linkType = (int)ChatReqeustType.USER;
                link.linkAID = aid;
                break;
            case "ITM":
            case "CMD":
                if (!long.TryParse(arg.Split(' ')[0], out link.linkParam)) return false;
                link.linkType = (int)(key == "ITM" ? ChatReqeustType.ITEM : ChatReqeustType.COMMANDER);
                link.linkAID = aid;
                break;
            default:
                return false;
        }
        cur = next;
        return true;
    }

    /// <summary>
    /// Draws the text in the label's rect. With scrollBottom the view jumps to the end; the new
    /// scroll position is kept, and IsScrollBottom tells whether the view ends at the last line.
    /// </summary>
    public void draw(bool changed, bool scrollBottom, Vector2 scrollPosition)
    {
        Rect area = _label.Position;
        _scroll = scrollPosition;
        float width = area.width - 16f;
        if (width != _layoutWidth) { _height = Layout(width, false); _layoutWidth = width; }     // the runs are fixed: measured once a width
        if (scrollBottom || SetScrollBottom) _scroll.y = Mathf.Max(0f, _height - area.height);
        SetScrollBottom = false;
        _scroll = GUI.BeginScrollView(area, _scroll, new Rect(0, 0, width, Mathf.Max(_height, area.height)));
        Layout(width, true);
        GUI.EndScrollView();
        IsScrollBottom = _scroll.y >= _height - area.height - 1f;
    }

    /// <summary>Lays the text out in the width (drawing it when draw is set) and returns its height.</summary>
    float Layout(float width, bool draw)
    {
        float x = 0f, y = 0f, lineH = 0f;
        foreach (Run r in _runs)
        {
            if (r.newLine) { x = 0f; y += lineH; lineH = 0f; }
            // A run that doesn't fit goes to a new line; one wider than a line is broken there, and its rest goes on.
            for (string rest = r.text; ; x = 0f, y += lineH, lineH = 0f)
            {
                GUIContent content = new GUIContent(rest);
                Vector2 size = r.style.CalcSize(content);
                if (x > 0f && x + size.x > width) { x = 0f; y += lineH; lineH = 0f; }
                if (size.x > width)
                {
                    content = new GUIContent(rest.Substring(0, Fit(rest, r.style, width)));
                    size = r.style.CalcSize(content);
                }
                if (draw && (_effect == BitLabel.TextEffect.Shadow || _effect == BitLabel.TextEffect.Border))
                {
                    GUIStyle back = new GUIStyle(r.style);
                    back.normal.textColor = Color.black;
                    GUI.Label(new Rect(x + 1f, y + 1f, size.x, size.y), content, back);
                }
                if (draw && r.linkType < 0) GUI.Label(new Rect(x, y, size.x, size.y), content, r.style);
                else if (draw && GUI.Button(new Rect(x, y, size.x, size.y), content, r.style))
                    CSGameConnector.Instance.RequestOtherDataInfo(r.linkAID, r.linkParam, r.linkType);
                x += size.x;
                lineH = Mathf.Max(lineH, size.y);
                rest = rest.Substring(content.text.Length);
                if (rest.Length == 0) break;
            }
        }
        return y + lineH;
    }

    /// <summary>How much of the text's start fits in a line of the width: up to its last space that fits, else the characters that fit (at least one).</summary>
    static int Fit(string text, GUIStyle style, float width)
    {
        int lo = 1, hi = text.Length;
        while (lo < hi)
        {
            int m = (lo + hi + 1) / 2;
            if (style.CalcSize(new GUIContent(text.Substring(0, m))).x <= width) lo = m; else hi = m - 1;
        }
        int space = text.LastIndexOf(' ', lo - 1);
        return space > 0 ? space + 1 : lo;
    }
}
