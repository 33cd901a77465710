// Stand-in for the Unity engine: Debug, Time, Application, Screen, SystemInfo, PlayerPrefs and the script attributes.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }
    public enum StackTraceLogType { None, ScriptOnly, Full }

    public static class Debug
    {
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Out.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.OnLog(text, type);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogFormat(string format, params object[] args) { Write(LogType.Log, string.Format(format, args)); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
        internal static void Advance(float dt)
        {
            deltaTime = dt * timeScale; time += deltaTime; frameCount++;
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7,
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    // Asks a host for its socket policy on the given port; true when one arrives within timeout ms.
    public static class Security
    {
        public static bool PrefetchSocketPolicy(string ip, int atPort, int timeout)
        {
            try
            {
                using (var client = new System.Net.Sockets.TcpClient())
                {
                    if (!client.ConnectAsync(ip, atPort).Wait(timeout)) return false;
                    var stream = client.GetStream();
                    stream.ReadTimeout = timeout;
                    byte[] request = System.Text.Encoding.ASCII.GetBytes("<policy-file-request/>\0");
                    stream.Write(request, 0, request.Length);
                    return stream.Read(new byte[1024], 0, 1024) > 0;
                }
            }
            catch (Exception) { return false; }
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        internal static readonly Dictionary<LogType, StackTraceLogType> traces = new Dictionary<LogType, StackTraceLogType>();
        static bool logging;
        internal static void OnLog(string text, LogType type)
        {
            if (logging || logMessageReceived == null) return;
            logging = true;
            string trace = traces.TryGetValue(type, out var t) && t == StackTraceLogType.None ? "" : new StackTrace(3, true).ToString();
            try { logMessageReceived(text, trace, type); } finally { logging = false; }
        }
        // The game is a desktop client built for Windows (and the Mac): that is the player it runs as, whatever machine runs the stand-in.
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.WindowsPlayer; }
        }
        public static string unityVersion { get { return "5.6.0f3"; } }
        public static int targetFrameRate = -1;
        public static string loadedLevelName { get { return SceneManagement.SceneManager.active; } }
        public static bool isLoadingLevel { get { return SceneManagement.SceneManager.loading; } }
        /// <summary>
        /// This stub uses a fixed Game folder under local application data and creates it on every
        /// read. Unity builds the path from the company and product names, under LocalLow on
        /// Windows.
        /// </summary>
        public static string persistentDataPath { get { var p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game"); Directory.CreateDirectory(p); return p; } }
        public static void SetStackTraceLogType(LogType logType, StackTraceLogType type) { traces[logType] = type; }
        /// <summary>
        /// This stub only logs the URL, unlike Unity, which opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
        /// <summary>
        /// This stub does nothing, whereas Unity calls the named JavaScript function on the web
        /// page hosting the player.
        /// </summary>
        public static void ExternalCall(string functionName, params object[] args) { }
        public static void Quit()
        {
            foreach (var b in Engine.objects.ToArray().SelectMany(g => g.comps.ToArray()).OfType<MonoBehaviour>()) Engine.Call(b, "OnApplicationQuit");
            PlayerPrefs.Save(); // the player writes its prefs to disk as it quits
            Environment.Exit(0);
        }
    }

    public struct Resolution
    {
        public int width, height;
    }
    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        /// <summary>
        /// This stub returns the window size set by SetResolution, starting at 1280 by 720. Unity
        /// reports the display's own resolution here when the player runs in a window.
        /// </summary>
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        /// <summary>
        /// This stub applies the change at once, while Unity applies it when the current frame
        /// ends.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
        /// <summary>
        /// This stub gives a fixed name, unlike Unity, which reports the actual graphics device.
        /// </summary>
        public static string graphicsDeviceName { get { return "None"; } }
    }

    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(Application.persistentDataPath, "playerprefs.txt");
        static Dictionary<string, string> values;
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(file))
                    foreach (var l in File.ReadAllLines(file)) { int i = l.IndexOf('\t'); if (i > 0) values[Uri.UnescapeDataString(l.Substring(0, i))] = Uri.UnescapeDataString(l.Substring(i + 1)); }
                return values;
            }
        }
        public static void SetString(string key, string value) { Values[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Values.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save() { File.WriteAllLines(file, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value))); }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
    }
    public enum RuntimeInitializeLoadType { AfterSceneLoad, BeforeSceneLoad }
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class RuntimeInitializeOnLoadMethodAttribute : Attribute
    {
        public RuntimeInitializeLoadType loadType;
        public RuntimeInitializeOnLoadMethodAttribute() { }
        public RuntimeInitializeOnLoadMethodAttribute(RuntimeInitializeLoadType loadType) { this.loadType = loadType; }
    }
}
