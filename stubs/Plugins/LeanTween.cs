// Stand-in for the LeanTween asset: tweens advance on the engine's frame step, set their values and call their callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs tweens from one hidden runner object that survives scene loads. Each call queues an
/// LTDescr. Every frame the runner adds frame time and waits out the delay. On first use it builds
/// the setter, so start values are read then. It applies the eased fraction, and on reaching 1 it
/// removes the tween and calls its completion callback. Tweens whose target object has been
/// destroyed are dropped without a callback. The easing enum holds only a few of the many curves
/// that LeanTween defines.
/// </summary>
public enum LeanTweenType { linear, easeInQuad, easeOutQuad, easeInSine, easeOutSine, easeInExpo, easeOutExpo, easeOutQuart, easeInOutCubic }

public class LTDescr
{
    internal GameObject target;
    internal bool bound;
    internal float delay, time, passed;
    internal LeanTweenType ease;
    internal Func<Action<float>> begin;
    internal Action<float> apply;
    internal Action onComplete;
    internal Action<float> onUpdateFloat;
    internal Action<Color> onUpdateColor;
    public LTDescr setDelay(float d) { delay = d; return this; }
    public LTDescr setEase(LeanTweenType e) { ease = e; return this; }
    public LTDescr setOnComplete(Action a) { onComplete = a; return this; }
    public LTDescr setOnUpdate(Action<float> a) { onUpdateFloat = a; return this; }
    public LTDescr setOnUpdate(Action<Color> a) { onUpdateColor = a; return this; }
}

public class LeanTween : MonoBehaviour
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTween runner;

    public static int tweensRunning { get { return tweens.Count; } }

    static LTDescr Add(GameObject go, float time, Func<Action<float>> begin)
    {
        if (!runner) { var g = new GameObject("~LeanTween"); DontDestroyOnLoad(g); runner = g.AddComponent<LeanTween>(); }
        var d = new LTDescr { target = go, bound = go != null, time = time, begin = begin };
        tweens.Add(d);
        return d;
    }

    void Update()
    {
        foreach (var d in tweens.ToArray())
        {
            if (!tweens.Contains(d)) continue;
            if (d.bound && !d.target) { tweens.Remove(d); continue; }
            d.passed += Time.deltaTime;
            if (d.passed < d.delay) continue;
            if (d.apply == null) d.apply = d.begin != null ? d.begin() : (k => { });
            float t = d.time <= 0 ? 1f : Mathf.Clamp01((d.passed - d.delay) / d.time);
            d.apply(Ease(d.ease, t));
            if (t < 1f) continue;
            tweens.Remove(d);
            if (d.onComplete != null) d.onComplete();
        }
    }

    static float Ease(LeanTweenType e, float t)
    {
        switch (e)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return t * (2f - t);
            case LeanTweenType.easeInSine: return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case LeanTweenType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2f);
            case LeanTweenType.easeInExpo: return t <= 0 ? 0 : Mathf.Pow(2f, 10f * (t - 1f));
            case LeanTweenType.easeOutExpo: return t >= 1 ? 1 : 1f - Mathf.Pow(2f, -10f * t);
            case LeanTweenType.easeOutQuart: return 1f - Mathf.Pow(1f - t, 4f);
            case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Mathf.Pow(2f - 2f * t, 3f) / 2f;
            default: return t;
        }
    }

    public static void cancel(GameObject go) { tweens.RemoveAll(d => d.bound && d.target == go); }
    public static bool isTweening(GameObject go) { return tweens.Exists(d => d.bound && d.target == go); }
    public static void resetAll() { tweens.Clear(); }

    public static LTDescr delayedCall(float delay, Action callback) { return delayedCall(null, delay, callback); }
    public static LTDescr delayedCall(GameObject go, float delay, Action callback) { return Add(go, 0, null).setDelay(delay).setOnComplete(callback); }

    public static LTDescr move(GameObject go, Vector3 to, float time)
    {
        return Add(go, time, () => { var t = go.transform; Vector3 from = t.position; return k => t.position = Vector3.Lerp(from, to, k); });
    }
    public static LTDescr moveX(GameObject go, float to, float time) { return MoveAxis(go, 0, to, time); }
    public static LTDescr moveY(GameObject go, float to, float time) { return MoveAxis(go, 1, to, time); }
    public static LTDescr moveZ(GameObject go, float to, float time) { return MoveAxis(go, 2, to, time); }
    static LTDescr MoveAxis(GameObject go, int axis, float to, float time)
    {
        return Add(go, time, () =>
        {
            var t = go.transform; float from = t.position[axis];
            return k => { Vector3 p = t.position; p[axis] = Mathf.Lerp(from, to, k); t.position = p; };
        });
    }
    public static LTDescr moveLocalY(GameObject go, float to, float time)
    {
        return Add(go, time, () => { var t = go.transform; float from = t.localPosition.y; return k => t.localPosition.y = Mathf.Lerp(from, to, k); });
    }
    public static LTDescr scale(GameObject go, Vector3 to, float time)
    {
        return Add(go, time, () => { var t = go.transform; Vector3 from = t.localScale; return k => t.localScale = Vector3.Lerp(from, to, k); });
    }

    public static LTDescr value(GameObject go, Action<Vector2> onUpdate, Vector2 from, Vector2 to, float time)
    {
        return Add(go, time, () => k => onUpdate(Vector2.Lerp(from, to, k)));
    }
    public static LTDescr value(GameObject go, float from, float to, float time)
    {
        LTDescr d = null;
        return d = Add(go, time, () => k => { if (d.onUpdateFloat != null) d.onUpdateFloat(Mathf.Lerp(from, to, k)); });
    }
    public static LTDescr value(GameObject go, Color from, Color to, float time)
    {
        LTDescr d = null;
        return d = Add(go, time, () => k => { if (d.onUpdateColor != null) d.onUpdateColor(Color.Lerp(from, to, k)); });
    }
}
