// Stand-in for the iTween asset: each tween is a component on its target, advanced by the engine's frame step; callbacks are sent by name.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad }

    Hashtable args;
    Func<Action<float>> begin;
    Action<float> apply;
    float passed;
    bool loop;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    static float Num(Hashtable h, string key, float def) { return h.Contains(key) ? Convert.ToSingle(h[key]) : def; }

    static void Launch(GameObject go, Hashtable h, Func<Action<float>> begin)
    {
        var t = go.AddComponent<iTween>();
        t.args = h;
        t.begin = begin;
        // Only the string "loop" is honoured in this stub; a pingPong loop type, or a loop type
        // passed as an enum, plays once, unlike iTween.
        t.loop = "loop".Equals(h["looptype"] as string);
    }

    static Vector3 Target(Hashtable h, Vector3 cur, string whole)
    {
        if (whole != null && h[whole] is Vector3 v) return v;
        return new Vector3(Num(h, "x", cur.x), Num(h, "y", cur.y), Num(h, "z", cur.z));
    }

    public static void MoveTo(GameObject go, Hashtable h)
    {
        Launch(go, h, () => { var t = go.transform; Vector3 a = t.position, b = Target(h, a, "position"); return k => t.position = Vector3.Lerp(a, b, k); });
    }
    public static void ScaleTo(GameObject go, Hashtable h)
    {
        Launch(go, h, () => { var t = go.transform; Vector3 a = t.localScale, b = Target(h, a, "scale"); return k => t.localScale = Vector3.Lerp(a, b, k); });
    }
    public static void RotateTo(GameObject go, Hashtable h)
    {
        Launch(go, h, () => { var t = go.transform; Vector3 a = t.localEulerAngles, b = Target(h, a, "rotation"); return k => t.localEulerAngles = Vector3.Lerp(a, b, k); });
    }
    /// <summary>
    /// Treats amount as degrees in this stub, like RotateAdd, whereas iTween's RotateBy multiplies
    /// each value by 360, so amounts are whole turns.
    /// </summary>
    public static void RotateBy(GameObject go, Vector3 amount, float time) { RotateAdd(go, amount, time); }
    public static void RotateAdd(GameObject go, Vector3 amount, float time)
    {
        Launch(go, Hash("time", time), () => { var t = go.transform; Vector3 a = t.localEulerAngles; return k => t.localEulerAngles = a + amount * k; });
    }
    public static void ShakePosition(GameObject go, Hashtable h)
    {
        var rnd = new System.Random();
        Launch(go, h, () =>
        {
            var t = go.transform; Vector3 a = t.localPosition, amt = Target(h, Vector3.zero, "amount");
            return k => t.localPosition = k >= 1 ? a : a + Vector3.Scale(amt, new Vector3((float)rnd.NextDouble() * 2 - 1, (float)rnd.NextDouble() * 2 - 1, (float)rnd.NextDouble() * 2 - 1)) * (1 - k);
        });
    }
    public static void ValueTo(GameObject go, Hashtable h)
    {
        object from = h["from"], to = h["to"];
        Launch(go, h, () => k =>
        {
            object v;
            if (from is Vector2 a2 && to is Vector2 b2) v = Vector2.Lerp(a2, b2, k);
            else if (from is Vector3 a3 && to is Vector3 b3) v = Vector3.Lerp(a3, b3, k);
            else if (from is Color ac && to is Color bc) v = Color.Lerp(ac, bc, k);
            else v = Mathf.LerpUnclamped(Convert.ToSingle(from), Convert.ToSingle(to), k);
            Send(go, h["onupdate"] as string, v);
        });
    }

    public static void Stop(GameObject go)
    {
        if (!go) return;
        foreach (var t in go.GetComponents<iTween>()) { t.enabled = false; Destroy(t); }
    }

    static void Send(GameObject go, string method, object arg)
    {
        if (!go || string.IsNullOrEmpty(method)) return;
        foreach (var b in go.GetComponents<MonoBehaviour>())
            for (var type = b.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(i => i.Name == method && i.GetParameters().Length <= 1)
                    .OrderBy(i => i.GetParameters().Length == 1 && arg != null && i.GetParameters()[0].ParameterType == arg.GetType() ? 0 : 1).FirstOrDefault();
                if (m == null) continue;
                var ps = m.GetParameters();
                object a = ps.Length == 0 ? null : arg != null && !ps[0].ParameterType.IsInstanceOfType(arg) && arg is IConvertible ? Convert.ChangeType(arg, ps[0].ParameterType) : arg;
                m.Invoke(b, ps.Length == 0 ? null : new[] { a });
                break;
            }
    }

    static float Ease(object e, float t)
    {
        switch (e != null ? e.ToString() : "")
        {
            case "easeInQuad": return t * t;
            case "easeOutQuad": return t * (2f - t);
            // A missing ease type is linear in this stub, while iTween's default ease type is
            // easeOutExpo.
            default: return t;
        }
    }

    void Update()
    {
        float delay = Num(args, "delay", 0), time = Num(args, "time", 1f);
        passed += Time.deltaTime;
        if (passed < delay) return;
        if (apply == null) apply = begin();
        float k = time <= 0 ? 1f : Mathf.Clamp01((passed - delay) / time);
        apply(Ease(args["easetype"], k));
        if (k < 1f) return;
        var target = args["oncompletetarget"] as GameObject ?? gameObject;
        Send(target, args["oncomplete"] as string, args["oncompleteparams"]);
        if (loop) { passed = delay; return; }
        enabled = false;
        Destroy(this);
    }
}
