// Stand-in for the Unity engine: textures, fonts, materials, meshes, renderers, cameras, lights, animation and particles. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { var o = (T)Activator.CreateInstance(typeof(T), true); o.name = ""; return o; }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; name = ""; }
        public void Apply() { }
        // PNG and JPEG headers give the size; the pixels are not decoded, since nothing is drawn.
        public bool LoadImage(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 'P') { width = BE(data, 16); height = BE(data, 20); return true; }
            for (int i = 2; i + 9 < data.Length && data[0] == 0xFF && data[1] == 0xD8;)
            {
                if (data[i] != 0xFF) return false;
                int marker = data[i + 1], len = data[i + 2] << 8 | data[i + 3];
                if (marker >= 0xC0 && marker <= 0xC3) { width = data[i + 7] << 8 | data[i + 8]; height = data[i + 5] << 8 | data[i + 6]; return true; }
                i += 2 + len;
            }
            return false;
        }
        static int BE(byte[] d, int i) { return d[i] << 24 | d[i + 1] << 16 | d[i + 2] << 8 | d[i + 3]; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, name = texture != null ? texture.name : "" };
        }
    }

    public struct CharacterInfo
    {
        public int index, size, advance;
    }

    public class Font : Object
    {
        public int fontSize = 14;
        public Material material;
        public Font() { name = ""; }
        public void RequestCharactersInTexture(string characters, int size, FontStyle style) { }
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            if (size <= 0) size = fontSize;
            // wide (CJK, Hangul) glyphs take the full size, narrow ones a bit over half of it
            int adv = ch >= 0x1100 ? size : ch == ' ' ? size / 3 : (int)Math.Round(size * 0.55f);
            info = new CharacterInfo { index = ch, size = size, advance = adv };
            return true;
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = -1;
        public Material(Shader shader) { this.shader = shader; name = ""; }
        public Material(Material source) { shader = source.shader; name = source.name; renderQueue = source.renderQueue; foreach (var p in source.props) props[p.Key] = p.Value; }
        T Get<T>(string key, T otherwise) { return props.TryGetValue(key, out var v) && v is T t ? t : otherwise; }
        public Color color { get { return Get("_Color", Color.white); } set { props["_Color"] = value; } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { props["_MainTex"] = value; } }
        public Vector2 mainTextureOffset { get { return Get("_MainTex_Offset", Vector2.zero); } set { props["_MainTex_Offset"] = value; } }
        public Vector2 mainTextureScale { get { return Get("_MainTex_Scale", Vector2.one); } set { props["_MainTex_Scale"] = value; } }
        public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
        public Mesh() { name = ""; }
        public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
    }

    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        bool owned;
        public bool enabled = true;
        public int sortingOrder;
        public Material sharedMaterial { get { return shared.Length > 0 ? shared[0] : null; } set { shared = new[] { value }; owned = false; } }
        public Material[] sharedMaterials { get { return shared; } set { shared = value ?? new Material[0]; owned = false; } }
        // reading material gives this renderer its own copy of the shared one
        public Material material
        {
            get
            {
                if (!owned && shared.Length > 0 && shared[0] != null) { shared[0] = new Material(shared[0]) { name = shared[0].name + " (Instance)" }; owned = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; owned = true; }
        }
        // the world box around the mesh's vertices, or an empty box at the object's position
        public Bounds bounds
        {
            get
            {
                var m = GetComponent<MeshFilter>()?.sharedMesh;
                if (m == null || m.vertices.Length == 0) return new Bounds(transform.position, Vector3.zero);
                var pts = m.vertices.Select(transform.TransformPoint).ToArray();
                Vector3 lo = pts.Aggregate(Vector3.Min), hi = pts.Aggregate(Vector3.Max);
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }
    }
    public class MeshRenderer : Renderer { }

    public class TextMesh : Component
    {
        public string text = "";
        public Font font;
        public int fontSize;
        public TextAnchor anchor;
        public Color color = Color.white;
    }

    public class Light : Behaviour
    {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public static Camera main { get { return FindObjectsOfType<Camera>().Where(c => c.enabled && c.gameObject.tag == "MainCamera").OrderBy(c => c.depth).FirstOrDefault(); } }
        public bool orthographic;
        public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, depth;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Rect rect = new Rect(0, 0, 1, 1);
        float? _aspect;
        Rect Pixels { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
        public float aspect { get { return _aspect ?? (Pixels.height > 0 ? Pixels.width / Pixels.height : 1); } set { _aspect = value; } }

        // camera space: x right, y up, z the distance in front of the camera; the viewport runs 0..1 over the camera's rect
        Vector2 HalfExtent(float z)
        {
            float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var c = Quaternion.Inverse(transform.rotation) * (position - transform.position); var e = HalfExtent(c.z); var r = Pixels;
            return new Vector3(r.x + (e.x == 0 ? 0.5f : (c.x / e.x + 1) / 2) * r.width, r.y + (e.y == 0 ? 0.5f : (c.y / e.y + 1) / 2) * r.height, c.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var r = Pixels; var e = HalfExtent(position.z);
            float vx = r.width == 0 ? 0 : (position.x - r.x) / r.width, vy = r.height == 0 ? 0 : (position.y - r.y) / r.height;
            return transform.position + transform.rotation * new Vector3((vx * 2 - 1) * e.x, (vy * 2 - 1) * e.y, position.z);
        }
        public Ray ScreenPointToRay(Vector3 position)
        {
            var near = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var far = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane + 1));
            return new Ray(near, far - near);
        }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
        public AnimationClip() { name = ""; }
    }

    // Plays a clip by name: it counts as playing for the clip's length, or until stopped when it loops.
    public class Animation : Behaviour
    {
        string playing;
        float started;
        public AnimationClip clip;
        public WrapMode wrapMode;
        public bool IsPlaying(string name)
        {
            var c = clip != null && clip.name == name ? clip : null;
            var mode = c != null && c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode;
            return name == playing && (mode == WrapMode.Loop || mode == WrapMode.PingPong || mode == WrapMode.ClampForever || c != null && Time.time - started < c.length);
        }
        public bool Play(string animation) { playing = animation; started = Time.time; return true; }
        public void Stop() { playing = null; }
    }

    public class ParticleSystem : Component
    {
        float started = -1;
        public float duration = 5;
        public bool loop = true;
        public bool isPlaying { get { return started >= 0 && (loop || Time.time - started < duration); } }
        public bool isStopped { get { return !isPlaying; } }
        public float time { get { return isPlaying ? (Time.time - started) % duration : 0; } set { started = Time.time - value; } }
        public void Play() { started = Time.time; }
        public void Stop() { started = -1; }
        public void Clear(bool withChildren = true) { }
    }

    public class ParticleEmitter : Component
    {
        public float minSize = 0.1f, maxSize = 0.1f;
        public Vector3 worldVelocity;
    }

    public class ParticleAnimator : Component
    {
        public bool autodestruct, doesAnimateColor = true;
        public Color[] colorAnimation = { Color.white, Color.white, Color.white, Color.white, Color.white };
    }

    public class ParticleRenderer : Renderer { }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
