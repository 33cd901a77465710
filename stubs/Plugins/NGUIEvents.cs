// Stand-in for the NGUI asset's events (EventDelegate, UICamera, UIDragDropItem, RealTime): delegates bound by name run when executed; no input is read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class EventDelegate
{
    public class Parameter
    {
        public UnityEngine.Object obj;
        public Type expectedType = typeof(void);
        object mValue;
        bool mSet;
        public object value { get { return mSet ? mValue : obj; } set { mValue = value; mSet = true; } }
    }
    public delegate void Callback();

    readonly Callback mCallback;
    readonly MonoBehaviour mTarget;
    readonly MethodInfo mMethod;
    public Parameter[] parameters = new Parameter[0];

    public EventDelegate(Callback call) { mCallback = call; }
    public EventDelegate(MonoBehaviour target, string methodName)
    {
        mTarget = target;
        for (var t = target != null ? target.GetType() : null; mMethod == null && t != null; t = t.BaseType)
            mMethod = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == methodName);
        if (mMethod != null) parameters = new Parameter[mMethod.GetParameters().Length];
    }

    public bool Execute()
    {
        if (mCallback != null) { mCallback(); return true; }
        if (mMethod == null || !mTarget) return false;
        var ps = mMethod.GetParameters();
        var args = new object[ps.Length];
        for (int i = 0; i < ps.Length; i++)
        {
            object v = parameters[i] != null ? parameters[i].value : null;
            var pt = ps[i].ParameterType;
            args[i] = v != null && !pt.IsInstanceOfType(v) && v is IConvertible ? Convert.ChangeType(v, pt) : v;
        }
        mMethod.Invoke(mTarget, args);
        return true;
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { var d = new EventDelegate(callback); list.Add(d); return d; }
    public static void Add(List<EventDelegate> list, EventDelegate ev) { list.Add(ev); }
    public static void Execute(List<EventDelegate> list) { foreach (var d in list.ToArray()) d.Execute(); }
}

public static class RealTime
{
    public static float time { get { return Time.realtimeSinceStartup; } }
}

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch { public Vector2 pos; public GameObject current, pressed, dragged, last; }

    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static Vector2 lastEventPosition;
    public static GameObject hoveredObject;
    static readonly List<UICamera> list = new List<UICamera>();

    void OnEnable() { list.Add(this); if (currentCamera == null) currentCamera = GetComponent<Camera>(); }
    void OnDisable() { list.Remove(this); }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    // True when the screen point falls on an enabled widget that has an enabled collider, seen by a UICamera.
    public static bool Raycast(Vector3 screenPos)
    {
        hoveredObject = null;
        int best = int.MinValue;
        foreach (var uc in list)
        {
            // Each widget is tested as its scaled width-by-height rectangle in this stub, not by a
            // physics ray against its collider as NGUI does, so the collider's shape and size play
            // no part.
            var cam = uc.GetComponent<Camera>();
            if (cam == null) continue;
            foreach (var w in FindObjectsOfType<UIWidget>())
            {
                var c = w.GetComponent<Collider>();
                if (!w.enabled || c == null || !c.enabled || w.depth < best) continue;
                Vector3 p = w.transform.position, s = w.transform.lossyScale;
                Vector3 a = cam.WorldToScreenPoint(p - new Vector3(w.width * s.x, w.height * s.y, 0) * 0.5f);
                Vector3 b = cam.WorldToScreenPoint(p + new Vector3(w.width * s.x, w.height * s.y, 0) * 0.5f);
                if (screenPos.x < Mathf.Min(a.x, b.x) || screenPos.x > Mathf.Max(a.x, b.x) || screenPos.y < Mathf.Min(a.y, b.y) || screenPos.y > Mathf.Max(a.y, b.y)) continue;
                best = w.depth;
                hoveredObject = w.gameObject;
            }
        }
        return hoveredObject != null;
    }
}

public class UIDragDropItem : MonoBehaviour
{
    public bool cloneOnDrag, interactable = true;
    public float pressAndHoldDelay = 1f;
    protected bool mPressed, mDragging;
    protected float mDragStartTime;
    protected UICamera.MouseOrTouch mTouch;

    protected virtual void Start() { }
    /// <summary>
    /// Empty in this stub, so holding a press never starts a drag by itself; NGUI's item starts
    /// dragging in Update once the press-and-hold delay has passed.
    /// </summary>
    protected virtual void Update() { }
    protected virtual void OnDragStart() { if (interactable && !mDragging) StartDragging(); }
    public virtual void StartDragging()
    {
        if (!interactable || mDragging) return;
        mDragging = true;
        OnDragDropStart();
    }
    protected virtual void OnDragDropStart() { }
    /// <summary>
    /// Only clears the flags in this stub; NGUI's release also reparents the item to the drop
    /// surface or its original parent, or destroys a dragged clone.
    /// </summary>
    protected virtual void OnDragDropRelease(GameObject surface) { mDragging = false; mPressed = false; }
    protected virtual void OnClone(GameObject original) { }

    void OnPress(bool isPressed)
    {
        if (!interactable) return;
        mPressed = isPressed;
        if (isPressed) { mDragStartTime = RealTime.time + pressAndHoldDelay; mTouch = UICamera.currentTouch; }
        else if (mDragging) OnDragDropRelease(UICamera.hoveredObject);
    }
}
