// The game's start: does the engine's part for the first scene. It creates the objects that scene
// holds, runs frames of 1/60 s, hands typed commands to the game as mouse and key events, and
// prints what the last frame drew.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class GameStart
{
    public const float FrameTime = 1f / 60f;

    // The first scene: its manager (which creates the title scene), and the objects the game's code
    // finds by lookup but never creates itself.
    public static void Scene()
    {
        Camera();
        var later = new GameObject("SceneObjects");
        UnityEngine.Object.DontDestroyOnLoad(later);
        later.AddComponent<SceneObjects>();
        new GameObject("CSPlayer").AddComponent<CSPlayer>();
        Fonts(new GameObject("FontManager").AddComponent<FontManager>());
        new GameObject("CSSceneManager").AddComponent<CSSceneManager>();
    }

    // The scene's FontManager holds its dynamic font (serialized, as the scene saves it): a blank one
    // here, with the material a font asset has (3D texts take their material from it).
    static void Fonts(FontManager fonts)
    {
        typeof(FontManager).GetField("dynamicfontList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(fonts, new System.Collections.Generic.List<Font> { new Font { name = "Font", material = new Material((Shader)null) } });
    }

    // The camera every scene holds, with the fade image in front of it. It is orthographic, as the
    // code that sizes it (mCam.InitMainCameraSize) and places the map sprites by it expects.
    public static void Camera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        // its near plane behind it: the dungeon's 3D raid boss stands 3 units behind the camera (z -13, the camera at -10)
        var main = camera.AddComponent<Camera>();
        main.orthographic = true;
        main.nearClipPlane = -20;
        var fade = new GameObject("FadeImage");
        fade.transform.parent = camera.transform;
        // its renderer has a material, as in the scene: the images copied from it (mCam.DuplicateCS3DImageObject) draw with it
        fade.AddComponent<MeshRenderer>().sharedMaterial = new Material((Shader)null);
        fade.AddComponent<CS3DImage>();
        camera.AddComponent<mCam>();
        // the scene's second camera, which the map's own objects are seen through (CSCameraManager.SetStaticCamera)
        new GameObject("Static Camera").AddComponent<Camera>().orthographic = true;
    }

    // The map scene's own objects besides the camera: the NGUI root with the scrolling notice text.
    public static void MapScene()
    {
        var root = new GameObject("NGUI_Root") { tag = "NGUI_Root" };
        var panel = new GameObject("Panel");
        panel.transform.parent = root.transform;
        panel.AddComponent<UIPanel>();
        var text = new GameObject("ScrollText");
        text.transform.parent = panel.transform;
        text.AddComponent<UILabel>();
        text.AddComponent<CSNGUIScrollText>();
    }

    // Frames for that much game time, kept no faster than real time, so that the servers' replies
    // arrive meanwhile as they do for a player.
    public static void Wait(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        for (int i = 1, n = Mathf.RoundToInt(seconds / FrameTime); i <= n; i++)
        {
            Engine.Step(FrameTime);
            int ahead = (int)(i * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
                System.Threading.Thread.Sleep(ahead);
        }
    }

    // Frames, paced as Wait's, while the game's traffic with the servers is under way: a connection with bytes left
    // to send, or arrived that the game has not read or handled yet, or a web fetch not ended; then one frame more
    // for what came last. At most that much game time; the number of frames run.
    public static int Settle(float seconds)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        int i = 0, n = Mathf.RoundToInt(seconds / FrameTime);
        while (i < n && Busy())
        {
            Engine.Step(FrameTime);
            int ahead = (int)(++i * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
                System.Threading.Thread.Sleep(ahead);
        }
        if (i > 0)
            Engine.Step(FrameTime);
        return i;
    }

    static bool Busy()
    {
        if (WWW.Fetching > 0)
            return true;
        const System.Reflection.BindingFlags own = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        // the connectors the game pumps (the login one outside the map scene), as made so far (Instance would make one)
        var pumped = CSPlayer.Instance != null && CSPlayer.Instance.IsTitleScene == SceneName.SCN_Map
            ? new[] { typeof(CSGameConnector) } : new[] { typeof(CSGameConnector), typeof(CSLoginConnector) };
        foreach (var type in pumped)
        {
            var c = (DralaTec.CSConnector2)type.GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            if (c == null)
                continue;
            var t = typeof(DralaTec.CSConnector2);
            if ((bool)t.GetField("m_closeCalled", own).GetValue(c))
                return true;
            if (!c.IsConnected())
                continue;
            var sendQueue = (DralaTec.PacketQueue2)t.GetField("m_sendQueue", own).GetValue(c);
            var recvQueue = (DralaTec.PacketQueue2)t.GetField("m_recvQueue", own).GetValue(c);
            var socket = (System.Net.Sockets.Socket)t.GetField("m_socket", own).GetValue(c);
            try
            {
                if (sendQueue.GetLength() > 0 || recvQueue.GetLength() > 0 || socket != null && socket.Available > 0)
                    return true;
            }
            catch (ObjectDisposedException) { }
        }
        return false;
    }

    // A mouse button pressed and released at a GUI point (from the top left). As the engine does,
    // the object whose collider is under the mouse (a ray from the main camera) gets OnMouseDown on
    // the press, and OnMouseUp (and OnMouseUpAsButton while still under the mouse) on the release:
    // the map's sprites take their clicks so (CSCharacterObjectInfo). A window drawn under the
    // pointer lies over the scene and takes the click itself: no object behind it gets one.
    // A second click at the same point soon after the first is a double click, as the device counts it.
    static float lastClickAt = -1f;
    static Vector2 lastClickPoint;

    public static void Click(float x, float y, int button = 0)
    {
        // the pointer comes to the point first: a frame drawn under it tells the windows what it is over
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Engine.Step(FrameTime);
        int count = lastClickAt >= 0 && Time.time - lastClickAt < 0.3f && lastClickPoint == new Vector2(x, y) ? 2 : 1;
        lastClickAt = count == 1 ? Time.time : -1f;
        lastClickPoint = new Vector2(x, y);
        GameObject pressed = null;
        foreach (var type in new[] { EventType.MouseDown, EventType.MouseUp })
        {
            Input.PostEvent(new Event(type) { button = button, clickCount = count });
            var under = button == 0 && !OverWindow(x, y) ? UnderMouse() : null;   // objects take the left button's clicks
            if (type == EventType.MouseDown)
                MouseMessage(pressed = under, "OnMouseDown");
            else
            {
                MouseMessage(pressed, "OnMouseUp");
                if (under == pressed)
                    MouseMessage(pressed, "OnMouseUpAsButton");
            }
            Engine.Step(FrameTime);
        }
    }

    // A left-button drag on the windows from one GUI point to another: the pointer comes to the first
    // point (a frame drawn under it tells the windows what it is over), the button goes down there,
    // the pointer moves to the second point in a few frames, each with a MouseDrag event, and the
    // button comes up there (after a frame drawn under it).
    public static void Drag(float x1, float y1, float x2, float y2)
    {
        const int steps = 5;
        Input.mousePosition = new Vector3(x1, Screen.height - y1, 0);
        Engine.Step(FrameTime);
        lastClickAt = -1f;
        Input.PostEvent(new Event(EventType.MouseDown) { button = 0, clickCount = 1 });
        Engine.Step(FrameTime);
        for (int i = 1; i <= steps; i++)
        {
            Input.mousePosition = new Vector3(x1 + (x2 - x1) * i / steps, Screen.height - (y1 + (y2 - y1) * i / steps), 0);
            Input.PostEvent(new Event(EventType.MouseDrag) { button = 0, delta = new Vector2((x2 - x1) / steps, (y2 - y1) / steps) });
            Engine.Step(FrameTime);
        }
        Input.PostEvent(new Event(EventType.MouseUp) { button = 0, clickCount = 1 });
        Engine.Step(FrameTime);
    }

    // The pointer comes to a GUI point without a button: a frame drawn under it, as a hovering
    // mouse, so the windows show what they show under the pointer (their tooltips).
    public static void Move(float x, float y)
    {
        Input.mousePosition = new Vector3(x, Screen.height - y, 0);
        Engine.Step(FrameTime);
        Engine.Step(FrameTime);
    }

    static bool OverWindow(float x, float y)
    {
        foreach (var item in GUI.LastFrameDrawn)
            if (item.owner is BitForm && item.rect.Contains(new Vector2(x, y)))
                return true;
        return false;
    }

    static GameObject UnderMouse()
    {
        var camera = UnityEngine.Camera.main;
        RaycastHit hit;
        return camera != null && Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit) ? hit.collider.gameObject : null;
    }

    static void MouseMessage(GameObject target, string message)
    {
        if (target != null)
            target.SendMessage(message, null, SendMessageOptions.DontRequireReceiver);
    }

    public static void Type(string text)
    {
        foreach (char c in text)
        {
            Input.PostEvent(new Event(EventType.KeyDown) { character = c });
            Engine.Step(FrameTime);
        }
    }

    public static void Key(KeyCode key)
    {
        char c = key == KeyCode.Return || key == KeyCode.KeypadEnter ? '\n' : key == KeyCode.Tab ? '\t' : '\0';
        Input.PostEvent(new Event(EventType.KeyDown) { keyCode = key, character = c });
        Engine.Step(FrameTime);
        Input.PostEvent(new Event(EventType.KeyUp) { keyCode = key });
        Engine.Step(FrameTime);
    }

    // What the last frame drew, in draw order, under a heading for each drawer: an open window by
    // its path, anything else by its type and object name.
    public static string ScreenText()
    {
        var sb = new StringBuilder();
        MonoBehaviour last = null;
        bool any = false;
        foreach (var item in GUI.LastFrameDrawn)
        {
            if (!any || item.owner != last)
            {
                last = item.owner;
                any = true;
                sb.AppendLine((object)last == null ? "== (none)"
                    : last is BitForm ? "== " + last.gameObject.name
                    : "== " + last.GetType().Name + " (" + last.gameObject.name + ")");
            }
            var r = item.rect;
            sb.AppendLine(string.Format(CultureInfo.InvariantCulture, "  {0} [{1} {2} {3} {4}] {5}",
                item.kind, r.x, r.y, r.width, r.height, (item.text ?? "").Replace("\n", "\\n")));
        }
        // texts the scene's objects show outside the GUI: NGUI labels, 3D texts and the text boards' texts
        any = false;
        foreach (var c in UnityEngine.Object.FindObjectsOfType<Component>())
        {
            string text = c is UILabel ? ((UILabel)c).text : c is TextMesh ? ((TextMesh)c).text : c is CCText ? ((CCText)c).Text : null;
            if (string.IsNullOrEmpty(text))
                continue;
            if (!any)
                sb.AppendLine("== texts in the scene");
            any = true;
            sb.AppendLine("  " + c.GetType().Name + " (" + c.gameObject.name + ") " + text.Replace("\n", "\\n"));
        }
        return sb.ToString();
    }

    // The first count words of a command's argument as numbers (its screen points).
    static float[] Numbers(string arg, int count)
    {
        var words = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        var numbers = new float[count];
        for (int i = 0; i < count; i++)
            numbers[i] = float.Parse(words[i], CultureInfo.InvariantCulture);
        return numbers;
    }

    // One typed command; false when it asks to quit.
    public static bool Command(string line, TextWriter output)
    {
        line = line.Trim();
        int sp = line.IndexOf(' ');
        string name = sp < 0 ? line : line.Substring(0, sp);
        string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        switch (name)
        {
            case "": break;
            case "quit": return false;
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "screen": output.Write(ScreenText()); break;
            case "settle": output.WriteLine("settled " + Settle(float.Parse(arg, CultureInfo.InvariantCulture))); break;
            case "type": Type(arg); break;
            case "key": Key((KeyCode)Enum.Parse(typeof(KeyCode), arg, true)); break;
            case "drag":
                var p = Numbers(arg, 4);
                Drag(p[0], p[1], p[2], p[3]);
                break;
            case "move":
                var m = Numbers(arg, 2);
                Move(m[0], m[1]);
                break;
            case "click":
                var xy = Numbers(arg, 2);
                Click(xy[0], xy[1], arg.EndsWith(" right") ? 1 : 0);
                break;
            default: output.WriteLine("unknown command: " + line); break;
        }
        return true;
    }
}

// The engine's part for the scenes the game loads later (CSSceneManager.LoadScene): loading a scene
// removes the objects of the one before, so each new scene gets the objects its scene would hold, in
// the frame the game makes it and before its Start.
public class SceneObjects : MonoBehaviour
{
    CSSceneBase scene;
    bool first = true;

    void LateUpdate()
    {
        var cur = CSSceneManager.Instance == null ? null : CSSceneManager.Instance.Get_CurScene<CSSceneBase>();
        if (cur == null || ReferenceEquals(cur, scene))
            return;
        scene = cur;
        if (first)
        {
            first = false;
            return;     // the first scene's objects come from GameStart.Scene
        }
        GameStart.Camera();
        if (cur is CSSceneMap)
            GameStart.MapScene();
    }
}

class Program
{
    static void Main()
    {
        GameStart.Scene();
        Engine.Step(GameStart.FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!GameStart.Command(line, Console.Out))
                    break;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
        Console.Out.Flush();
        Application.Quit();
    }
}
