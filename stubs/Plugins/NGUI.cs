// Stand-in for the NGUI asset's widgets, panels and tweens: they keep the state the game sets and reads; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100, height = 100, depth;
    public float alpha { get { return color.a; } set { color.a = value; } }
    /// <summary>
    /// Does nothing in this stub, so anchored widgets never move or resize; NGUI's version
    /// recomputes the widget's anchors.
    /// </summary>
    public void ResetAndUpdateAnchors() { }
}

public class UIBasicSprite : UIWidget { }

public class UISpriteData { public int width, height; }

public class UISprite : UIBasicSprite
{
    UISpriteData mData;
    public UISpriteData GetAtlasSprite() { return mData ?? (mData = new UISpriteData { width = width, height = height }); }
}

public class UI2DSprite : UIBasicSprite { public Sprite sprite2D; }

public class UITexture : UIBasicSprite { public Texture mainTexture; }

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;
    public Vector2 localSize { get { return new Vector2(width, height); } }
    /// <summary>
    /// Empty in this stub, so nothing is rebuilt; NGUI's version marks the label to be reprinted on
    /// the next update.
    /// </summary>
    public void SetDirty() { }
}

public class UIPanel : MonoBehaviour
{
    public static List<UIPanel> list = new List<UIPanel>();
    public int depth, sortingOrder, startingRenderQueue = 3000;
    public Vector2 clipOffset;
    public Vector4 baseClipRegion;
    public readonly List<Object> drawCalls = new List<Object>();
    public Vector2 GetViewSize() { return baseClipRegion.z > 0 ? new Vector2(baseClipRegion.z, baseClipRegion.w) : new Vector2(Screen.width, Screen.height); }
    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }
}

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280, manualHeight = 720;
    /// <summary>
    /// Always manualHeight in this stub, whereas NGUI's UIRoot derives the active height from its
    /// scaling style and the screen size.
    /// </summary>
    public int activeHeight { get { return manualHeight; } }
}

public class UIButton : MonoBehaviour
{
    public Color defaultColor = Color.white, hover = Color.white, pressed = Color.white, disabledColor = Color.gray;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite;
    public bool isEnabled = true;
    void OnClick() { if (isEnabled) EventDelegate.Execute(onClick); }
}

public class UIToggle : MonoBehaviour
{
    public static UIToggle current;
    public UIWidget activeSprite;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool? mValue;
    public bool value
    {
        get { return mValue ?? startsActive; }
        set
        {
            bool changed = value != this.value;
            mValue = value;
            if (!changed) return;
            var prev = current; current = this;
            EventDelegate.Execute(onChange);
            current = prev;
        }
    }
    void OnClick() { value = !value; }
}

public class UIToggledObjects : MonoBehaviour
{
    public List<GameObject> activate = new List<GameObject>(), deactivate = new List<GameObject>();
    public void Toggle()
    {
        if (UIToggle.current == null) return;
        bool on = UIToggle.current.value;
        foreach (var g in activate) if (g) g.SetActive(on);
        foreach (var g in deactivate) if (g) g.SetActive(!on);
    }
}

public class UIProgressBar : MonoBehaviour
{
    float mValue;
    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar { }

public class UIPopupList : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string mValue;
    public string value { get { return mValue; } set { if (mValue == value) return; mValue = value; EventDelegate.Execute(onChange); } }
}

public class UI2DSpriteAnimation : MonoBehaviour
{
    public Sprite[] frames;
    public int framesPerSecond = 30;
    int mIndex = -1;
    float mNext;
    public void Play() { mIndex = 0; mNext = 0; }
    void Update()
    {
        if (mIndex < 0 || frames == null || mIndex >= frames.Length || framesPerSecond <= 0) { mIndex = -1; return; }
        if (Time.time < mNext) return;
        var s = GetComponent<UI2DSprite>();
        if (s != null) s.sprite2D = frames[mIndex];
        mIndex++;
        mNext = Time.time + 1f / framesPerSecond;
    }
}

public class TweenAlpha : MonoBehaviour
{
    public float from = 1f, to = 1f, delay, duration = 1f;
    float mStart = -1f;
    void OnEnable() { mStart = -1f; }
    void Update()
    {
        if (mStart < 0) mStart = Time.time + delay;
        if (Time.time < mStart) return;
        float k = duration <= 0 ? 1f : Mathf.Clamp01((Time.time - mStart) / duration);
        var w = GetComponent<UIWidget>();
        if (w != null) w.alpha = Mathf.Lerp(from, to, k);
        if (k >= 1f) enabled = false;
    }
}

public class SpringPanel : MonoBehaviour
{
    public Vector3 target;
    public float strength = 10f;
    void Update()
    {
        var t = transform;
        Vector3 before = t.localPosition;
        t.localPosition = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
        if ((t.localPosition - target).sqrMagnitude < 1e-4f) { t.localPosition = target; enabled = false; }
        var p = GetComponent<UIPanel>();
        if (p != null) p.clipOffset -= (Vector2)(t.localPosition - before);
    }
}

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform t)
    {
        var ws = t.GetComponentsInChildren<UIWidget>();
        if (ws.Length == 0) return new Bounds(Vector3.zero, Vector3.zero);
        Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
        foreach (var w in ws)
        {
            Vector3 c = t.InverseTransformPoint(w.transform.position), h = new Vector3(w.width, w.height, 0) * 0.5f;
            min = Vector3.Min(min, c - h);
            max = Vector3.Max(max, c + h);
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }
}
