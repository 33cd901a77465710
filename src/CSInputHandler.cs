using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using CSEnum;

/// <summary>
/// Routes NGUI input events of a control (OnPress, OnClick, OnHover) to a named method of a
/// target, called as method(GameObject control, long id). AddEvent registers one handler per
/// control and event type; DelEvent removes it.
/// </summary>
public class CSInputHandler
{
    private class Handler
    {
        public long ID;
        public string FuncName;
        public MonoBehaviour Target;
    }

    /// <summary>Sits on the control and receives the NGUI event messages.</summary>
    private class Listener : MonoBehaviour
    {
        public Dictionary<INPUT.EVENT_TYPE, Handler> Handlers = new Dictionary<INPUT.EVENT_TYPE, Handler>();

        void OnPress(bool isDown) { Fire(isDown ? INPUT.EVENT_TYPE.PRESS : INPUT.EVENT_TYPE.RELEASE); }
        void OnClick() { Fire(INPUT.EVENT_TYPE.CLICK); }
        void OnHover(bool isOver) { Fire(isOver ? INPUT.EVENT_TYPE.HOVER_OVER : INPUT.EVENT_TYPE.HOVER_OUT); }

        void Fire(INPUT.EVENT_TYPE type)
        {
            Handler h;
            if (!Handlers.TryGetValue(type, out h) || h.Target == null)
                return;
            MethodInfo m = h.Target.GetType().GetMethod(h.FuncName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(h.Target, new object[] { gameObject, h.ID });
        }
    }

    public void AddEvent(long id, GameObject go, string funcName, INPUT.EVENT_TYPE type, MonoBehaviour target)
    {
        if (go == null || string.IsNullOrEmpty(funcName))
            return;
        Listener l = go.GetComponent<Listener>();
        if (l == null)
            l = go.AddComponent<Listener>();
        l.Handlers[type] = new Handler { ID = id, FuncName = funcName, Target = target };
    }

    public void DelEvent(GameObject go, INPUT.EVENT_TYPE type)
    {
        if (go == null)
            return;
        Listener l = go.GetComponent<Listener>();
        if (l != null)
            l.Handlers.Remove(type);
    }
}
