// Stand-in for the Unity engine: objects, components, game objects, behaviours, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{

    public class Object
    {
        internal bool destroyed;
        string _name;
        public virtual string name { get { return _name; } set { _name = value; } }
        internal object Copy() { return MemberwiseClone(); }
        /// <summary>
        /// These ids are runtime hash codes in this stub, so two live objects can share one, unlike
        /// Unity's instance ids, which are unique among loaded objects.
        /// </summary>
        public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }
        public override bool Equals(object o) { return o is Object b ? this == b : o == null && !this; }
        public override int GetHashCode() { return GetInstanceID(); }
        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.pending.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        /// <summary>
        /// Neither overload checks for assets in this stub, whereas Unity refuses to destroy an
        /// asset unless allowAssets is true.
        /// </summary>
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
        public static void DestroyImmediate(Object obj, bool allowAssets) { Engine.DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go) go.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
        public static Object Instantiate(Object original, Transform parent) { return Engine.Clone(original, parent); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var o = Engine.Clone(original, null);
            var t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var o = Engine.Clone(original, parent);
            var t = (o as GameObject)?.transform ?? (o as Component)?.transform;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Clone(original, parent); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
        public static Object[] FindObjectsOfType(Type type)
        {
            var live = Engine.objects.Where(g => g.activeInHierarchy);
            if (typeof(GameObject).IsAssignableFrom(type)) return live.ToArray();
            return live.SelectMany(g => g.comps).Where(c => type.IsInstanceOfType(c)).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go?.transform; } }
        public override string name { get { return go?.name; } set { if (go != null) go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type t) { return go.GetComponent(t); }
        public Component GetComponent(string t) { return go.GetComponent(t); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public Component[] GetComponents(Type t) { return go.GetComponents(t); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type t) { return go.GetComponentInChildren(t); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type t) { return go.GetComponentsInChildren(t); }
        public Component[] GetComponentsInChildren(Type t, bool includeInactive) { return go.GetComponentsInChildren(t, includeInactive); }
        public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
        public void SendMessage(string method, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(method, value, options); }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                bool was = isActiveAndEnabled; _enabled = value;
                if (this is MonoBehaviour m && was != isActiveAndEnabled) Engine.Call(m, value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return _enabled && go != null && !go.asset && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal int guiDepth, guiIds;
        internal List<Coroutine> routines = new List<Coroutine>();
        internal List<Invocation> invokes = new List<Invocation>();

        public static void print(object message) { Debug.Log(message); }
        /// <summary>
        /// Starts even when the owner's game object is inactive in this stub; Unity logs an error
        /// and does not start the coroutine there.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.Start(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.Find(GetType(), methodName, true);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started"); return null; }
            var r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            return r == null ? null : Engine.Start(this, r, methodName);
        }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in routines.Where(c => c.stack.Count > 0 && c.stack.Last() == routine).ToList()) c.Stop(); }
        public void StopCoroutine(Coroutine routine) { routine?.Stop(); }
        public void StopCoroutine(string methodName) { foreach (var c in routines.Where(c => c.method == methodName).ToList()) c.Stop(); }
        public void StopAllCoroutines() { foreach (var c in routines.ToList()) c.Stop(); }

        public void Invoke(string methodName, float time) { invokes.Add(new Invocation { method = methodName, at = Time.time + time, rate = -1 }); }
        public void CancelInvoke() { invokes.Clear(); }
    }

    internal class Invocation { public string method; public float at, rate; }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal string method;
        internal object wait;
        internal float resumeAt;
        internal int frame;
        internal bool done;
        internal void Stop() { done = true; owner.routines.Remove(this); }
        bool Waiting(bool endOfFrame)
        {
            if (wait is WaitForEndOfFrame) return !endOfFrame;
            if (endOfFrame || frame >= Time.frameCount) return true;
            if (wait is WaitForSeconds) return Time.time < resumeAt;
            if (wait is Coroutine c) return !c.done;
            if (wait is AsyncOperation a) return !a.isDone;
            return wait is WWW w && !w.isDone;
        }
        internal void Step(bool endOfFrame)
        {
            if (done || Waiting(endOfFrame)) return;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Stop(); return; }
                if (!more) { stack.Pop(); if (stack.Count == 0) { Stop(); return; } continue; }
                wait = top.Current; frame = Time.frameCount;
                if (wait is IEnumerator nested) { stack.Push(nested); continue; }
                if (wait is WaitForSeconds s) resumeAt = Time.time + s.seconds;
                return;
            }
        }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        // Each behaviour's OnGUI numbers its controls in a range of its own, so that two windows' controls never share an id.
        static int guiOwners;
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static readonly List<KeyValuePair<Object, float>> pending = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        internal static MethodInfo Find(Type t, string name, bool withArg = false)
        {
            var key = new KeyValuePair<Type, string>(t, name + withArg);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var x = t; m == null && x != null && x != typeof(MonoBehaviour); x = x.BaseType)
                m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(i => i.Name == name && i.GetParameters().Length <= (withArg ? 1 : 0));
            return methods[key] = m;
        }
        internal static object Call(MonoBehaviour b, string name, object arg = null)
        {
            var m = Find(b.GetType(), name, arg != null);
            if (m == null) return null;
            try { return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }
        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken || b.gameObject.asset || !b.gameObject.activeInHierarchy) return;
            b.awoken = true; Call(b, "Awake");
            if (!b.destroyed && b.isActiveAndEnabled) Call(b, "OnEnable");
        }
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) return null;
            var c = new Coroutine { owner = owner, method = method, frame = -1 };
            c.stack.Push(routine); owner.routines.Add(c);
            c.Step(false);
            return c;
        }
        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>();
        }

        // One frame: the posted input events taken, Start (once), Update, due coroutines and invokes, LateUpdate, OnGUI, end-of-frame coroutines, due destroys.
        public static void Step(float deltaTime)
        {
            // Only BeforeSceneLoad and AfterSceneLoad methods run in this stub, both on the first
            // step, while Unity also runs earlier kinds such as SubsystemRegistration and
            // AfterAssembliesLoaded.
            if (Time.frameCount == 0)
                foreach (var when in new[] { RuntimeInitializeLoadType.BeforeSceneLoad, RuntimeInitializeLoadType.AfterSceneLoad })
                    foreach (var m in AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine")).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                        .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        .Where(m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == when && m.GetParameters().Length == 0))
                        m.Invoke(null, null);
            Time.Advance(deltaTime);
            Input.BeginFrame();
            var all = Live().ToArray();
            foreach (var b in all.Where(b => !b.started && b.isActiveAndEnabled))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator r) Start(b, r, "Start");
            }
            // This frame step calls no FixedUpdate, which Unity runs on its fixed timestep.
            foreach (var b in all) if (b.isActiveAndEnabled) Call(b, "Update");
            foreach (var b in all)
            {
                if (!b.gameObject || !b.gameObject.activeInHierarchy) continue;
                foreach (var c in b.routines.ToArray()) c.Step(false);
                foreach (var i in b.invokes.ToArray().Where(i => i.at <= Time.time))
                {
                    if (i.rate < 0) b.invokes.Remove(i); else i.at += Math.Max(i.rate, 1e-4f);
                    if (b.isActiveAndEnabled) Call(b, i.method);
                }
            }
            foreach (var b in all) if (b.isActiveAndEnabled) Call(b, "LateUpdate");
            foreach (var e in Input.Events())
            {
                Event.current = e;
                // GUI.depth as a behaviour last set it: the lowest is painted last, on top; input goes in the reverse of painting, the top first.
                foreach (var b in (e.type == EventType.Repaint ? Live().OrderBy(b => -b.guiDepth) : Live().OrderBy(b => -b.guiDepth).Reverse()).ToArray())
                    if (b.isActiveAndEnabled && b.started) { GUI.Begin(b.guiIds != 0 ? b.guiIds : (b.guiIds = (++guiOwners % 500000 + 1) << 12)); GUI.depth = b.guiDepth; GUI.owner = b; Call(b, "OnGUI"); b.guiDepth = GUI.depth; }
            }
            Event.current = null; GUI.owner = null; GUI.EndRepaint();
            foreach (var b in Live().ToArray()) foreach (var c in b.routines.ToArray()) c.Step(true);
            foreach (var p in pending.Where(p => p.Value <= Time.time).ToList()) { pending.Remove(p); DestroyNow(p.Key); }
            operations.RemoveAll(o => o.isDone);
            Input.EndFrame();
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                for (int i = go.transform.childCount - 1; i >= 0; i--) DestroyNow(go.transform.GetChild(i).gameObject);
                foreach (var c in go.comps.Where(c => !(c is Transform)).ToArray()) DestroyNow(c);
                go.transform.SetParent(null, false);
                objects.Remove(go);
                go.destroyed = go.transform.destroyed = true;
                return;
            }
            if (obj is Transform t && !t.gameObject.destroyed) { DestroyNow(t.gameObject); return; }
            if (obj is MonoBehaviour b)
            {
                if (b.isActiveAndEnabled && b.awoken) Call(b, "OnDisable");
                if (b.awoken) Call(b, "OnDestroy");
                b.StopAllCoroutines(); b.CancelInvoke();
            }
            if (obj is Component comp) comp.gameObject?.comps.Remove(comp);
            obj.destroyed = true;
        }

        internal static void Activate(GameObject go, bool on)
        {
            if (go.asset) return;
            foreach (var c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                if (on) { if (!b.awoken) Awake(b); else if (b.enabled) Call(b, "OnEnable"); }
                else { if (b.awoken && b.enabled) Call(b, "OnDisable"); b.StopAllCoroutines(); }
            }
            foreach (Transform ch in go.transform) if (ch.gameObject.activeSelf) Activate(ch.gameObject, on);
        }

        // Engine components are copied whole; each script component of the copy is a new instance (its constructor and field
        // initializers run) that gets the original's serialized fields (Serialization in Prefab.cs). References into the tree point to the copy.
        internal static Object Clone(Object original, Transform parent)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // Copied with MemberwiseClone in this stub, so reference-typed fields such as
                // lists and arrays stay shared with the original, whereas Unity serializes the
                // object and gives the copy its own data.
                var copy = (Object)original.Copy(); copy.name = original.name + "(Clone)"; return copy;
            }
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var p in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToArray())
            {
                if (!Serialization.IsEngine(p.Key.GetType())) { Serialization.CopyFields(p.Key, p.Value, map, 0); continue; }
                for (var x = p.Value.GetType(); x != typeof(Component) && x != null; x = x.BaseType)
                    foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(p.Value) is Object v && map.TryGetValue(v, out var nv)) f.SetValue(p.Value, nv);
            }
            root.transform.SetParent(parent, false);
            if (root.activeInHierarchy) foreach (var b in map.Values.OfType<MonoBehaviour>().ToArray()) Awake(b);
            return original is GameObject ? root : map[original];
        }
        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag, active = src.active };
            map[src] = go; map[src.transform] = go.transform;
            go.transform.localPosition = src.transform.localPosition; go.transform.localRotation = src.transform.localRotation; go.transform.localScale = src.transform.localScale;
            foreach (var c in src.comps.Where(c => !(c is Transform)))
            {
                var n = Serialization.IsEngine(c.GetType()) ? (Component)c.Copy() : (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = go; go.comps.Add(n); map[c] = n;
                if (n is Behaviour b) b._enabled = ((Behaviour)c)._enabled;
                if (n is MonoBehaviour m) { m.awoken = m.started = false; m.routines = new List<Coroutine>(); m.invokes = new List<Invocation>(); }
            }
            foreach (Transform ch in src.transform) CloneTree(ch.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }
    }
}
