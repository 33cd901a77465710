// Stand-in for the Unity engine: the immediate-mode GUI (GUI, GUILayout, styles, skins, events). Nothing is drawn as pixels: each
// Repaint pass keeps what it drew (GUI.LastFrameDrawn), and clicks in a rectangle are reported.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Records immediate-mode GUI calls instead of drawing them. During Repaint, each control adds
    /// its kind, screen rectangle, text and owning behaviour to a list, and EndRepaint publishes
    /// that list as LastFrameDrawn. Presses, clicks, slider drags and key presses are resolved
    /// against Event.current through shared static state: control ids counted from Begin,
    /// hotControl, keyboardControl, the group offset stack and GUI.matrix. GUILayout only stacks
    /// rectangles from a cursor, sized by a font-size estimate.
    /// </summary>
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextAlignment { Left, Center, Right }
    public enum ImagePosition { ImageLeft, ImageAbove, ImageOnly, TextOnly }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Ignore = 11, Used = 12 }

    public class Event
    {
        public static Event current { get; set; }
        public EventType type;
        public Vector2 mousePosition, delta;
        public int button, clickCount;
        public KeyCode keyCode;
        public char character;
        public Event() { }
        public Event(EventType type) { this.type = type; }
        public bool isMouse { get { return type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag; } }
        public void Use() { type = EventType.Used; }
        /// <summary>
        /// Only a bare key name (any case) or "enter" is understood here. Unity's modifier prefixes
        /// such as "^" or "#" are not parsed, so a string carrying them gives KeyCode.None and no
        /// character.
        /// </summary>
        public static Event KeyboardEvent(string key)
        {
            var k = key.Trim().ToLowerInvariant();
            var e = new Event(EventType.KeyDown) { keyCode = k == "enter" ? KeyCode.Return : Enum.TryParse(k, true, out KeyCode c) ? c : KeyCode.None };
            if (k.Length == 1) e.character = k[0];
            return e;
        }
        public override bool Equals(object o)
        {
            var e = o as Event;
            return e != null && e.type == type && (isMouse ? e.mousePosition == mousePosition && e.button == button : e.keyCode == keyCode);
        }
        public override int GetHashCode() { return (int)type ^ (int)keyCode << 8; }
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public GUIStyleState onNormal = new GUIStyleState(), onHover = new GUIStyleState(), onActive = new GUIStyleState(), onFocused = new GUIStyleState();
        public RectOffset border = new RectOffset(), margin = new RectOffset(), padding = new RectOffset(), overflow = new RectOffset();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public ImagePosition imagePosition;
        public bool wordWrap, stretchWidth = true, stretchHeight;
        public float fixedWidth, fixedHeight;
        public Vector2 contentOffset;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            name = other.name; font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            imagePosition = other.imagePosition; wordWrap = other.wordWrap;
            stretchWidth = other.stretchWidth; stretchHeight = other.stretchHeight; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight; contentOffset = other.contentOffset;
            normal = Copy(other.normal); hover = Copy(other.hover); active = Copy(other.active); focused = Copy(other.focused);
            onNormal = Copy(other.onNormal); onHover = Copy(other.onHover); onActive = Copy(other.onActive); onFocused = Copy(other.onFocused);
            border = Copy(other.border); margin = Copy(other.margin); padding = Copy(other.padding); overflow = Copy(other.overflow);
        }
        static GUIStyleState Copy(GUIStyleState s) { return new GUIStyleState { background = s.background, textColor = s.textColor }; }
        static RectOffset Copy(RectOffset r) { return new RectOffset(r.left, r.right, r.top, r.bottom); }
        public float lineHeight { get { return (float)Math.Ceiling((fontSize > 0 ? fontSize : font != null ? font.fontSize : 13) * 1.15f); } }
        /// <summary>
        /// Glyph width is estimated as 0.55 times the font size, using 13 when no size is set (7.15
        /// px at 13). Unity measures the font's own glyphs instead. CalcSize, CalcHeight and caret
        /// placement all follow this estimate.
        /// </summary>
        float CharWidth { get { return (fontSize > 0 ? fontSize : font != null ? font.fontSize : 13) * 0.55f; } }
        string[] Lines(string text, float width)
        {
            var lines = (text ?? "").Replace("\r", "").Split('\n');
            if (!wordWrap || width <= 0) return lines;
            int per = Math.Max(1, (int)(width / CharWidth));
            return lines.SelectMany(l => Enumerable.Range(0, Math.Max(1, (l.Length + per - 1) / per)).Select(i => l.Substring(i * per, Math.Min(per, l.Length - i * per)))).ToArray();
        }
        public Vector2 CalcSize(GUIContent content)
        {
            var lines = Lines(content?.text, 0);
            float w = lines.Max(l => l.Length) * CharWidth, h = lines.Length * lineHeight;
            if (content?.image != null && imagePosition != ImagePosition.TextOnly) { w += content.image.width; h = Math.Max(h, content.image.height); }
            return new Vector2(fixedWidth > 0 ? fixedWidth : w + padding.horizontal, fixedHeight > 0 ? fixedHeight : h + padding.vertical);
        }
        public float CalcHeight(GUIContent content, float width)
        {
            return fixedHeight > 0 ? fixedHeight : Lines(content?.text, width - padding.horizontal).Length * lineHeight + padding.vertical;
        }
        // The character boundary of a field's text nearest to a point of its rectangle (where a click puts the caret).
        internal int CursorIndex(Rect r, string text, Vector2 p, bool multiline)
        {
            var lines = multiline ? text.Split('\n') : new[] { text };
            int line = Mathf.Clamp((int)((p.y - r.y - padding.top) / lineHeight), 0, lines.Length - 1), at = 0;
            for (int i = 0; i < line; i++) at += lines[i].Length + 1;
            return at + Mathf.Clamp((int)Math.Round((p.x - r.x - padding.left) / CharWidth), 0, lines[line].Length);
        }
    }

    public class GUIContent
    {
        public string text = "", tooltip = "";
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(Texture image, string tooltip) { this.image = image; this.tooltip = tooltip; }
        public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
        public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
    }

    public class GUISkin : ScriptableObject
    {
        public Font font;
        public GUIStyle box = new GUIStyle(), button = new GUIStyle(), toggle = new GUIStyle(), label = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), window = new GUIStyle();
        public GUIStyle horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle FindStyle(string styleName)
        {
            var f = GetType().GetFields().FirstOrDefault(i => i.FieldType == typeof(GUIStyle) && string.Equals(i.Name, styleName, StringComparison.OrdinalIgnoreCase));
            return f?.GetValue(this) as GUIStyle ?? customStyles.FirstOrDefault(s => string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class GUI
    {
        // What the GUI draws, kept for reading the screen: the items of the last Repaint pass of a frame, in draw order.
        public sealed class DrawItem
        {
            public string kind;
            public Rect rect;
            public string text;
            public MonoBehaviour owner;
        }
        static List<DrawItem> drawn = new List<DrawItem>(), drawing = new List<DrawItem>();
        public static IReadOnlyList<DrawItem> LastFrameDrawn { get { return drawn; } }
        internal static MonoBehaviour owner;
        internal static void Draw(string kind, Rect r, string text)
        {
            if (Event.current?.type == EventType.Repaint) drawing.Add(new DrawItem { kind = kind, rect = OnScreen(r), text = text ?? "", owner = owner });
        }
        internal static void EndRepaint() { drawn = drawing; drawing = new List<DrawItem>(); }
        static string Text(GUIContent c) { return c == null ? "" : !string.IsNullOrEmpty(c.text) ? c.text : c.image != null ? c.image.name : ""; }
        static GUISkin _skin;
        internal static readonly List<Vector2> groups = new List<Vector2>();
        internal static string nextName, focused;
        static int controlId;
        /// <summary>
        /// An unset skin becomes a fresh GUISkin whose styles are all blank. Unity's default skin
        /// instead carries its built-in styles, with fonts, padding and backgrounds.
        /// </summary>
        public static GUISkin skin { get { return _skin ?? (_skin = ScriptableObject.CreateInstance<GUISkin>()); } set { _skin = value; } }
        public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
        public static bool enabled = true, changed;
        /// <summary>
        /// depth is kept but never read in this stub, so it does not order behaviours' GUI as it
        /// does in Unity.
        /// </summary>
        public static int depth;
        public static string tooltip = "";
        public static Matrix4x4 matrix = Matrix4x4.identity;

        internal static void Begin(int firstId = 0)
        {
            if (pressIgnored && Event.current?.type == EventType.Ignore) Event.current.type = EventType.MouseDown;   // the next behaviour's
            pressIgnored = false; tooltip = ""; groups.Clear(); controlId = firstId; matrix = Matrix4x4.identity; GUILayoutUtility.Begin();
        }
        internal static int NextId(Rect r)
        {
            int id = ++controlId;
            if (nextName != null) { GUIUtility.names[id] = nextName; nextName = null; }
            return id;
        }
        static Vector2 Offset { get { return groups.Count == 0 ? Vector2.zero : groups[groups.Count - 1]; } }
        // GUI.matrix's translation and scale take a rectangle of the current group to the screen, and the mouse back.
        static Vector2 Scale { get { return new Vector2(Mathf.Sqrt(matrix[0, 0] * matrix[0, 0] + matrix[1, 0] * matrix[1, 0]), Mathf.Sqrt(matrix[0, 1] * matrix[0, 1] + matrix[1, 1] * matrix[1, 1])); } }
        static Rect OnScreen(Rect r)
        {
            var p = r.position + Offset; var s = Scale;
            return new Rect(matrix[0, 0] * p.x + matrix[0, 1] * p.y + matrix[0, 3], matrix[1, 0] * p.x + matrix[1, 1] * p.y + matrix[1, 3], r.width * s.x, r.height * s.y);
        }
        static Vector2 Mouse(Event e)
        {
            var s = Scale;
            return new Vector2((e.mousePosition.x - matrix[0, 3]) / (s.x == 0 ? 1 : s.x), (e.mousePosition.y - matrix[1, 3]) / (s.y == 0 ? 1 : s.y)) - Offset;
        }
        internal static bool Hit(Rect r, EventType type)
        {
            var e = Event.current;
            if (!enabled || e == null || e.type != type) return false;
            return r.Contains(Mouse(e));
        }
        // In a repaint, a content drawn under the mouse makes its tooltip the GUI's tooltip.
        static Rect Tip(Rect r, GUIContent c)
        {
            var e = Event.current;
            if (c != null && !string.IsNullOrEmpty(c.tooltip) && e != null && e.type == EventType.Repaint && r.Contains(Mouse(e))) tooltip = c.tooltip;
            return r;
        }
        static bool Click(Rect r)
        {
            int id = NextId(r);
            if (Hit(r, EventType.MouseDown)) { GUIUtility.hotControl = id; Event.current.Use(); return false; }
            if (GUIUtility.hotControl == id && Event.current?.type == EventType.MouseUp)
            {
                GUIUtility.hotControl = 0;
                bool hit = Hit(r, EventType.MouseUp); Event.current.Use();
                if (hit) changed = true;
                return hit;
            }
            return false;
        }

        public static void Label(Rect position, string text) { Draw("Label", position, text); NextId(position); }
        public static void Label(Rect position, GUIContent content) { Draw("Label", position, Text(content)); NextId(Tip(position, content)); }
        /// <summary>
        /// The style argument of the Label, Button and RepeatButton overloads is not used when
        /// recording, where Unity would draw with that style.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Draw("Label", position, text); NextId(position); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Draw("Label", position, Text(content)); NextId(Tip(position, content)); }
        public static void Box(Rect position, string text) { Draw("Box", position, text); NextId(position); }
        public static void Box(Rect position, GUIContent content) { Draw("Box", position, Text(content)); NextId(Tip(position, content)); }
        public static void Box(Rect position, string text, GUIStyle style) { Draw("Box", position, string.IsNullOrEmpty(text) ? Back(style) : text); NextId(position); }
        public static void Box(Rect position, GUIContent content, GUIStyle style) { Draw("Box", position, Text(content) != "" ? Text(content) : Back(style)); NextId(Tip(position, content)); }
        // an empty box shows its style's background (an alarm box's blinking frames)
        static string Back(GUIStyle style) { return style != null && style.normal.background != null ? style.normal.background.name : ""; }
        public static void DrawTexture(Rect position, Texture image) { Draw("Texture", position, image != null ? image.name : ""); }
        /// <summary>
        /// scaleMode and alphaBlend are ignored; only the texture's name is recorded.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { DrawTexture(position, image); }
        public static bool Button(Rect position, string text) { Draw("Button", position, text); return Click(position); }
        public static bool Button(Rect position, GUIContent content) { Draw("Button", position, Text(content)); return Click(Tip(position, content)); }
        public static bool Button(Rect position, string text, GUIStyle style) { Draw("Button", position, text); return Click(position); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { Draw("Button", position, Text(content)); return Click(Tip(position, content)); }
        static bool Repeat(Rect r)
        {
            int id = NextId(r);
            if (Hit(r, EventType.MouseDown)) { GUIUtility.hotControl = id; Event.current.Use(); }
            if (GUIUtility.hotControl == id && Event.current?.type == EventType.MouseUp) { GUIUtility.hotControl = 0; Event.current.Use(); }
            return GUIUtility.hotControl == id;
        }
        public static bool RepeatButton(Rect position, string text) { Draw("RepeatButton", position, text); return Repeat(position); }
        public static bool RepeatButton(Rect position, GUIContent content) { Draw("RepeatButton", position, Text(content)); return Repeat(Tip(position, content)); }
        public static bool RepeatButton(Rect position, string text, GUIStyle style) { Draw("RepeatButton", position, text); return Repeat(position); }
        public static bool RepeatButton(Rect position, GUIContent content, GUIStyle style) { Draw("RepeatButton", position, Text(content)); return Repeat(Tip(position, content)); }
        public static bool Toggle(Rect position, bool value, string text) { Draw("Toggle", position, text + (value ? " [on]" : " [off]")); return Click(position) ? !value : value; }
        public static bool Toggle(Rect position, bool value, GUIContent content) { return Toggle(position, value, content, null); }
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Toggle(position, value, text); }
        public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) { Draw("Toggle", position, Text(content) + (value ? " [on]" : " [off]")); return Click(Tip(position, content)) ? !value : value; }
        // As IMGUI's text fields: the text is cut to maxLength, a press puts the caret where it was made, and the caret
        // stays with the focused field when its id changes with the window's layout.
        internal static string Edit(Rect r, string text, int maxLength, bool multiline, GUIStyle style)
        {
            int id = NextId(r);
            string name = GUIUtility.names.TryGetValue(id, out var n) ? n : null;
            text = text ?? "";
            if (maxLength > 0 && text.Length > maxLength) text = text.Substring(0, maxLength);
            if (Hit(r, EventType.MouseDown))
            {
                GUIUtility.keyboardControl = GUIUtility.hotControl = id; focused = name;
                var t = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), id);
                t.cursorIndex = t.selectIndex = (style ?? skin.textField).CursorIndex(r, text, Mouse(Event.current), multiline);
                Event.current.Use();
            }
            else if (GUIUtility.hotControl == id && Event.current?.type == EventType.MouseUp) { GUIUtility.hotControl = 0; Event.current.Use(); } // the field pressed takes its release too
            if (name != null && name == focused && GUIUtility.keyboardControl != id) { GUIUtility.MoveState(typeof(TextEditor), GUIUtility.keyboardControl, id); GUIUtility.keyboardControl = id; }
            var e = Event.current;
            // Only backspace, delete, the left and right arrows and typed characters act here.
            // Selection, Home/End, up/down and clipboard keys are not handled as in Unity's
            // TextEditor, and selectIndex always follows the caret.
            if (GUIUtility.keyboardControl != id || e == null || e.type != EventType.KeyDown) return text;
            var te = (TextEditor)GUIUtility.GetStateObject(typeof(TextEditor), id);
            int at = Math.Max(0, Math.Min(te.cursorIndex, text.Length));
            if (e.keyCode == KeyCode.Backspace && at > 0) { text = text.Remove(at - 1, 1); at--; }
            else if (e.keyCode == KeyCode.Delete && at < text.Length) text = text.Remove(at, 1);
            else if (e.keyCode == KeyCode.LeftArrow) at = Math.Max(0, at - 1);
            else if (e.keyCode == KeyCode.RightArrow) at = Math.Min(text.Length, at + 1);
            else if (e.character != 0 && (e.character != '\n' || multiline) && (maxLength <= 0 || text.Length < maxLength)) { text = text.Insert(at, e.character.ToString()); at++; }
            else return text;
            te.cursorIndex = te.selectIndex = at; te.text = text; changed = true; e.Use();
            return text;
        }
        public static string TextField(Rect position, string text) { Draw("TextField", position, text); return Edit(position, text, -1, false, null); }
        public static string TextField(Rect position, string text, int maxLength) { Draw("TextField", position, text); return Edit(position, text, maxLength, false, null); }
        public static string TextField(Rect position, string text, GUIStyle style) { Draw("TextField", position, text); return Edit(position, text, -1, false, style); }
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { Draw("TextField", position, text); return Edit(position, text, maxLength, false, style); }
        public static string PasswordField(Rect position, string password, char maskChar) { Draw("PasswordField", position, new string(maskChar, (password ?? "").Length)); return Edit(position, password, -1, false, null); }
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { Draw("PasswordField", position, new string(maskChar, (password ?? "").Length)); return Edit(position, password, maxLength, false, null); }
        public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { Draw("PasswordField", position, new string(maskChar, (password ?? "").Length)); return Edit(position, password, -1, false, style); }
        public static string PasswordField(Rect position, string password, char maskChar, int maxLength, GUIStyle style) { Draw("PasswordField", position, new string(maskChar, (password ?? "").Length)); return Edit(position, password, maxLength, false, style); }
        public static string TextArea(Rect position, string text) { Draw("TextArea", position, text); return Edit(position, text, -1, true, null); }
        public static string TextArea(Rect position, string text, int maxLength) { Draw("TextArea", position, text); return Edit(position, text, maxLength, true, null); }
        public static string TextArea(Rect position, string text, GUIStyle style) { Draw("TextArea", position, text); return Edit(position, text, -1, true, style); }
        public static string TextArea(Rect position, string text, int maxLength, GUIStyle style) { Draw("TextArea", position, text); return Edit(position, text, maxLength, true, style); }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { Draw("Slider", position, value.ToString(CultureInfo.InvariantCulture)); return Slide(position, value, leftValue, rightValue); }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) { Draw("Slider", position, value.ToString(CultureInfo.InvariantCulture)); return Slide(position, value, leftValue, rightValue); }
        static float Slide(Rect r, float value, float a, float b)
        {
            int id = NextId(r);
            if (Hit(r, EventType.MouseDown)) GUIUtility.hotControl = id;
            var e = Event.current;
            if (GUIUtility.hotControl != id || e == null || !e.isMouse) return value;
            if (e.type == EventType.MouseUp) GUIUtility.hotControl = 0;
            float t = Mathf.Clamp01((Mouse(e).x - r.x) / Math.Max(r.width, 1));
            e.Use(); changed = true;
            return a + (b - a) * t;
        }
        public static void SetNextControlName(string name) { nextName = name; }
        public static void FocusControl(string name) { focused = name; GUIUtility.keyboardControl = GUIUtility.names.FirstOrDefault(p => p.Value == name).Key; }
        /// <summary>
        /// BringWindowToFront and BringWindowToBack do nothing in this stub, whereas Unity reorders
        /// its windows.
        /// </summary>
        public static void BringWindowToFront(int windowID) { }
        public static void BringWindowToBack(int windowID) { }
        // A behaviour's outermost group is the window it draws (each of the game's forms draws its window so). As with IMGUI's
        // GUI.Window, the code around the window (its form's own mouse check) sees a left press inside it that none of its
        // controls used as EventType.Ignore; the next behaviour gets the press as it came (Begin). The release comes to
        // all as it is, unless the control that took the press uses it.
        static Rect window;
        static bool pressIgnored;
        /// <summary>
        /// Groups only shift coordinates here; their contents are not clipped to the group
        /// rectangle as they are in Unity.
        /// </summary>
        public static void BeginGroup(Rect position) { if (groups.Count == 0) window = position; groups.Add(Offset + position.position); }
        public static void BeginGroup(Rect position, string text) { Draw("Group", position, text); BeginGroup(position); }
        public static void BeginGroup(Rect position, GUIContent content) { Draw("Group", position, Text(content)); BeginGroup(Tip(position, content)); }
        public static void BeginGroup(Rect position, GUIStyle style) { BeginGroup(position); }
        public static void BeginGroup(Rect position, GUIContent content, GUIStyle style) { BeginGroup(position, content); }
        public static void EndGroup()
        {
            if (groups.Count == 0) return;
            groups.RemoveAt(groups.Count - 1);
            var e = Event.current;
            if (groups.Count == 0 && e != null && e.type == EventType.MouseDown && e.button == 0 && window.Contains(Mouse(e))) { e.type = EventType.Ignore; pressIgnored = true; }
        }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return BeginScrollView(position, scrollPosition, viewRect, false, false); }
        /// <summary>
        /// Only the vertical axis scrolls, by 20 times the wheel delta; no scrollbars are drawn or
        /// dragged, contents are not clipped, and both alwaysShow flags are ignored.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            var e = Event.current;
            if (Hit(position, EventType.ScrollWheel))
            {
                scrollPosition.y = Mathf.Clamp(scrollPosition.y + e.delta.y * 20, 0, Math.Max(0, viewRect.height - position.height));
                e.Use();
            }
            groups.Add(Offset + position.position - scrollPosition);
            return scrollPosition;
        }
        public static void EndScrollView() { EndGroup(); }
        /// <summary>
        /// handleScrollWheel is ignored.
        /// </summary>
        public static void EndScrollView(bool handleScrollWheel) { EndGroup(); }
    }

    public class GUILayoutOption
    {
        internal readonly string kind;
        internal readonly float value;
        internal GUILayoutOption(string kind, float value) { this.kind = kind; this.value = value; }
    }

    public static class GUILayoutUtility
    {
        static Rect last;
        static readonly Stack<Rect> areas = new Stack<Rect>();
        static Vector2 cursor;
        static readonly Stack<bool> horizontal = new Stack<bool>();
        static float lineExtent;
        internal static void Begin() { areas.Clear(); horizontal.Clear(); cursor = Vector2.zero; lineExtent = 0; last = new Rect(); }
        internal static void BeginArea(Rect r) { areas.Push(r); GUI.BeginGroup(r); cursor = Vector2.zero; lineExtent = 0; }
        internal static void EndArea() { if (areas.Count > 0) { areas.Pop(); GUI.EndGroup(); } }
        internal static void Push(bool horiz) { horizontal.Push(horiz); }
        internal static void Pop() { if (horizontal.Count > 0 && horizontal.Pop()) { cursor.x = 0; cursor.y += lineExtent; lineExtent = 0; } }
        internal static Rect Next(Vector2 size, GUILayoutOption[] options)
        {
            foreach (var o in options ?? new GUILayoutOption[0])
            {
                if (o.kind == "w" || o.kind == "minw" && size.x < o.value) size.x = o.value;
                if (o.kind == "h" || o.kind == "minh" && size.y < o.value) size.y = o.value;
            }
            last = new Rect(cursor.x, cursor.y, size.x, size.y);
            if (horizontal.Count > 0 && horizontal.Peek()) { cursor.x += size.x; lineExtent = Math.Max(lineExtent, size.y); }
            else cursor.y += size.y;
            return last;
        }
        public static Rect GetLastRect() { return last; }
    }

    public static class GUILayout
    {
        static Rect Place(GUIContent c, GUIStyle s, GUILayoutOption[] o) { return GUILayoutUtility.Next((s ?? GUI.skin.label).CalcSize(c), o); }
        public static GUILayoutOption Width(float width) { return new GUILayoutOption("w", width); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption("h", height); }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption("minw", minWidth); }
        /// <summary>
        /// Next never reads the "ew" and "eh" options, so no control stretches to fill its group as
        /// it would in Unity.
        /// </summary>
        public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("ew", expand ? 1 : 0); }
        public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption("eh", expand ? 1 : 0); }
        public static void BeginArea(Rect screenRect) { GUILayoutUtility.BeginArea(screenRect); }
        public static void BeginArea(Rect screenRect, string text) { GUI.Draw("Group", screenRect, text); GUILayoutUtility.BeginArea(screenRect); }
        public static void BeginArea(Rect screenRect, GUIContent content) { GUI.Draw("Group", screenRect, content?.text); GUILayoutUtility.BeginArea(screenRect); }
        public static void BeginArea(Rect screenRect, GUIStyle style) { GUILayoutUtility.BeginArea(screenRect); }
        public static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style) { BeginArea(screenRect, content); }
        public static void EndArea() { GUILayoutUtility.EndArea(); }
        /// <summary>
        /// Styles and options given to horizontal and vertical groups are ignored, so no background
        /// is drawn and no size is set.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options) { GUILayoutUtility.Push(true); }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Push(true); }
        public static void EndHorizontal() { GUILayoutUtility.Pop(); }
        public static void BeginVertical(params GUILayoutOption[] options) { GUILayoutUtility.Push(false); }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Push(false); }
        public static void EndVertical() { GUILayoutUtility.Pop(); }
        /// <summary>
        /// The layout scroll view never scrolls or clips; it returns scrollPosition unchanged and
        /// only starts a vertical run.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { GUILayoutUtility.Push(false); return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style) { GUILayoutUtility.Push(false); return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { GUILayoutUtility.Push(false); return scrollPosition; }
        public static void EndScrollView() { GUILayoutUtility.Pop(); }
        /// <summary>
        /// FlexibleSpace takes no room here, where Unity would fill the leftover space.
        /// </summary>
        public static void FlexibleSpace() { }
        /// <summary>
        /// In a horizontal run this also raises the row height to pixels, whereas Unity's space
        /// adds only along the run.
        /// </summary>
        public static void Space(float pixels) { GUILayoutUtility.Next(new Vector2(pixels, pixels), null); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(Place(new GUIContent(text), null, options), text); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(Place(new GUIContent(text), style, options), text); }
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(Place(content, style, options), content); }
        public static void Box(string text, params GUILayoutOption[] options) { GUI.Box(Place(new GUIContent(text), null, options), text); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Place(new GUIContent(text), null, options), text); }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Button(Place(new GUIContent(text), style, options), text); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Toggle(Place(new GUIContent(text), null, options), value, text); }
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return GUI.Toggle(Place(new GUIContent(text), style, options), value, text, style); }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(Place(new GUIContent(text), null, options), text); }
    }

    public static class GUIUtility
    {
        internal static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        static readonly Dictionary<KeyValuePair<Type, int>, object> states = new Dictionary<KeyValuePair<Type, int>, object>();
        public static int hotControl, keyboardControl;
        internal static void MoveState(Type t, int from, int to)
        {
            if (states.TryGetValue(new KeyValuePair<Type, int>(t, from), out var o)) { states.Remove(new KeyValuePair<Type, int>(t, from)); states[new KeyValuePair<Type, int>(t, to)] = o; }
        }
        public static object GetStateObject(Type t, int controlID)
        {
            var key = new KeyValuePair<Type, int>(t, controlID);
            if (!states.TryGetValue(key, out var o)) states[key] = o = Activator.CreateInstance(t);
            return o;
        }
    }

    public class TextEditor
    {
        public string text = "";
        public int cursorIndex, selectIndex;
    }
}
