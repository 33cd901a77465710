using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Loads the game's assets, images and effects, and runs the title's data checks and downloads
/// (app version, notices). Asset bundles are not built for this client: everything loads from
/// Resources, so the bundle checks find nothing left to load.
/// </summary>
public class ResourceMgr : MonoBehaviour
{
    private static ResourceMgr _instance;

    public static ResourceMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ResourceMgr>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("ResourceMgr");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<ResourceMgr>();
                }
            }
            return _instance;
        }
    }

    private readonly Dictionary<string, GameObject> _effectObjects = new Dictionary<string, GameObject>();
    private readonly Dictionary<string, GameObject> _battleBuffObjects = new Dictionary<string, GameObject>();
    private Action<long> _progress;
    private GUISkin _globalDefaultSkin;

    public bool IsFirstLoaded { get; private set; }
    public bool IsSecondLoaded { get; private set; }
    public bool IsOpen_ServerList { get; set; }
    public string TempStatusStr { get; set; }
    public AppVersionInfo CurAppVersionInfo { get; private set; }

    public GUISkin GlobalDefaultSkin
    {
        get { return _globalDefaultSkin ?? (_globalDefaultSkin = GUI.skin); }
    }

    public static void WriteStack()
    {
        Debug.Log(new System.Diagnostics.StackTrace(1, true).ToString());
    }

    #region Loading

    public UnityEngine.Object Load(string path, Type type)
    {
        return Resources.Load(path, type);
    }

    /// <summary>
    /// Loads past the bundles, straight from Resources (the start view and fallback images).
    /// </summary>
    public UnityEngine.Object NoLoadBundle(string path, Type type)
    {
        return Resources.Load(path, type);
    }

    public T OnInstantiate<T>(string path) where T : UnityEngine.Object
    {
        T prefab = Load(path, typeof(T)) as T;
        return prefab == null ? null : Instantiate(prefab);
    }

    /// <summary>
    /// A new instance of the window's prefab, named by its path as the GUI registry expects.
    /// </summary>
    public GameObject LoadGUI(string guiPath)
    {
        GameObject go = OnInstantiate<GameObject>(guiPath);
        if (go != null)
            go.name = guiPath;
        return go;
    }

    /// <summary>
    /// A new instance of an NGUI prefab; UI prefabs are kept under Prefabs/ like the windows.
    /// </summary>
    public GameObject GetUIPrefab(string name)
    {
        return OnInstantiate<GameObject>("Prefabs/" + name);
    }

    /// <summary>
    /// Effect prefabs are loaded once and kept until FreeEffectObjects; each call gives a new
    /// instance.
    /// </summary>
    public GameObject LoadInstantiateEffectObject(string path)
    {
        GameObject prefab;
        if (!_effectObjects.TryGetValue(path, out prefab) || prefab == null)
        {
            prefab = Load(path, typeof(GameObject)) as GameObject;
            if (prefab == null)
                return null;
            _effectObjects[path] = prefab;
        }
        return Instantiate(prefab);
    }

    public void FreeEffectObjects()
    {
        _effectObjects.Clear();
    }

    /// <summary>
    /// The battle buff window's prefab, loaded once per battle (the caller instantiates it).
    /// </summary>
    public GameObject GetLoadBattleBuffObj(string guiPath)
    {
        GameObject prefab;
        if (!_battleBuffObjects.TryGetValue(guiPath, out prefab) || prefab == null)
        {
            prefab = Load("Prefabs/" + guiPath, typeof(GameObject)) as GameObject;
            if (prefab != null)
                _battleBuffObjects[guiPath] = prefab;
        }
        return prefab;
    }

    public void FreeLoadBattleBuffObj()
    {
        _battleBuffObjects.Clear();
    }

    /// <summary>
    /// Commander images have no per-bundle names here, so the path is used as given.
    /// </summary>
    public string GetFormatedCMDImgPath(string path)
    {
        return path;
    }

    #endregion Loading

    #region Images

    /// <summary>
    /// A screen image (CS3DImage, drawn with its own transparent material) at the given position,
    /// under parent when one is given. A width or height of 0 takes the texture's own size.
    /// </summary>
    public GameObject AllocImage(GameObject parent, string imagePath, int xPos, int yPos, int zPos, int width, int height, bool forceFromResource, float scale)
    {
        GameObject go = new GameObject(imagePath);
        if (parent != null)
            go.transform.parent = parent.transform;
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Unlit/Transparent"));
        CS3DImage image = go.AddComponent<CS3DImage>();
        bool wasFromResource = ImgFactory.IsFromResource;
        ImgFactory.IsFromResource = wasFromResource || forceFromResource;
        try
        {
            if (width <= 0 || height <= 0)
            {
                Texture2D tex = ImgFactory.LoadImage(imagePath);
                if (tex != null)
                {
                    width = tex.width;
                    height = tex.height;
                }
            }
            image.Init(imagePath, new Vector3(xPos, yPos, zPos), width, height,
                MainScreenController.CurScaleFactorX, MainScreenController.CurScaleFactorY, scale);
        }
        finally
        {
            ImgFactory.IsFromResource = wasFromResource;
        }
        return go;
    }

    /// <summary>
    /// A start-view image (from Resources) that fades from transparent to opaque over fadeTime.
    /// </summary>
    public GameObject Load_3DImange_FadeIn(string path, int xPos, int yPos, int zPos, int width, int height, float fadeTime, float scale)
    {
        GameObject go = AllocImage(null, path, xPos, yPos, zPos, width, height, true, scale);
        StartCoroutine(Fade(go.GetComponent<CS3DImage>(), 0f, 1f, fadeTime));
        return go;
    }

    /// <summary>
    /// A start-view image (from Resources) that fades from opaque to transparent over fadeTime.
    /// </summary>
    public GameObject Load_3DImange_FadeOut(string path, int xPos, int yPos, int zPos, int width, int height, float fadeTime, float scale)
    {
        GameObject go = AllocImage(null, path, xPos, yPos, zPos, width, height, true, scale);
        StartCoroutine(Fade(go.GetComponent<CS3DImage>(), 1f, 0f, fadeTime));
        return go;
    }

    private IEnumerator Fade(CS3DImage image, float from, float to, float time)
    {
        for (float t = 0f; image != null && t < time; t += Time.deltaTime)
        {
            image.SetColor(new Color(1f, 1f, 1f, Mathf.Lerp(from, to, t / time)));
            yield return null;
        }
        if (image != null)
            image.SetColor(new Color(1f, 1f, 1f, to));
    }

    #endregion Images

    #region Title and data checks

    /// <summary>
    /// Called with the number of loaded bundles while the title loads; null stops the reports.
    /// </summary>
    public void Set_Progress(Action<long> progress)
    {
        _progress = progress;
    }

    /// <summary>
    /// Marks the bundle stages as passed, for clients that load everything from Resources.
    /// </summary>
    public void SetPassAssetbundleLoaded()
    {
        IsFirstLoaded = true;
        IsSecondLoaded = true;
    }

    /// <summary>
    /// Checks the game data and starts the login once it is all there. With no bundles to fetch,
    /// both stages pass and the login starts after the loading view has had a frame to show.
    /// </summary>
    public void Check_LoadAssetBundles()
    {
        StartCoroutine(LoadAssetBundles());
    }

    private IEnumerator LoadAssetBundles()
    {
        // The loading view, once up, hands over its progress callback; the check reports to it.
        while (_progress == null)
            yield return null;
        SetPassAssetbundleLoaded();
        CSSceneManager.Instance.Set_TotalCount_Bundle(1);
        if (_progress != null)
            _progress(1);
        yield return null;
        CSSceneManager.Instance.Login_Start();
    }

    public bool IsAllDataDownLoaded()
    {
        return IsFirstLoaded && IsSecondLoaded;
    }

    /// <summary>
    /// Bundles still to load.
    /// </summary>
    public int GetDownLoadCount()
    {
        return IsAllDataDownLoaded() ? 0 : 1;
    }

    public void PrintLeftBundleList()
    {
        if (CSUtils.IsDebug())
            Debug.Log("Left bundles: " + GetDownLoadCount());
    }

    /// <summary>
    /// Asset bundles are not cached by this client, so only the kept prefabs are let go.
    /// </summary>
    public void LoadAssetCleanCache()
    {
        FreeEffectObjects();
        FreeLoadBattleBuffObj();
    }

    /// <summary>
    /// Drops what was loaded for the previous server before connecting to another.
    /// </summary>
    public void InitAllData()
    {
        FreeEffectObjects();
        FreeLoadBattleBuffObj();
    }

    /// <summary>
    /// The server asked the client to load (PCCOMMAND_GC_LOAD): the map scene opens unless it is
    /// already open.
    /// </summary>
    public void CheckLoadingSCN_Map()
    {
        if (CSPlayer.Instance.IsTitleScene != SceneName.SCN_Map)
            CSSceneManager.Instance.LoadScene("SCN_MAP");
    }

    public void LoadLevelTitleScene()
    {
        InitAllData();
        CSSceneManager.Instance.LoadScene("SCN_Title_Extra");
    }

    /// <summary>
    /// After a login, opens the server list when it was flagged to open (the server list arrived
    /// without a usable quick-login server); the flag is consumed here.
    /// </summary>
    public void Check_ServerList()
    {
        if (IsOpen_ServerList)
        {
            IsOpen_ServerList = false;
            MelbeTra.GUIManager.Instance.Open_5150_WIN_GServer_List();
        }
    }

    #endregion Title and data checks

    #region Downloads

    /// <summary>
    /// Reads the app version file (GlobalConfig.AppVersionurl) into CurAppVersionInfo.
    /// </summary>
    public void DownLoadAppVersion()
    {
        StartCoroutine(Download(GlobalConfig.Instance.AppVersionurl, bytes =>
        {
            try
            {
                CurAppVersionInfo = new AppVersionInfo(JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(bytes)));
            }
            catch (Exception e)
            {
                Debug.LogWarning("AppVersion parse failed: " + e.Message);
            }
            if (CurAppVersionInfo != null)
                Check_AppVersion(CurAppVersionInfo);
        }));
    }

    /// <summary>
    /// An app older than the published version asks for the update (165); otherwise the published
    /// notice, when flagged, is shown (166).
    /// </summary>
    private void Check_AppVersion(AppVersionInfo info)
    {
        GlobalConfig config = GlobalConfig.Instance;
        if (info.Version_App > config.ExeVer || (GlobalConfig.IsWinClient() && info.Version_App == config.ExeVer && info.SubVersion_WinClient > config.SubExeVer))
            MelbeTra.GUIManager.Instance.Open_165_WIN_VersionUpdateNotice();
        else if (info.ShowMsg)
            MelbeTra.GUIManager.Instance.OpenNoticeWindow(info.NoticeMsg);
    }

    /// <summary>
    /// Reads the rolling notices (GlobalConfig.SGNoticeUrl) into CSNoticeManager.
    /// </summary>
    public void DownloadSGNotices()
    {
        StartCoroutine(Download(GlobalConfig.Instance.SGNoticeUrl, CSNoticeManager.Instance.Set_Parsing_SGNotice));
    }

    private IEnumerator Download(string url, Action<byte[]> onLoaded)
    {
        if (string.IsNullOrEmpty(url))
            yield break;
        WWW www = new WWW(url);
        while (!www.isDone)
            yield return null;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogWarning("Download failed: " + url + " " + www.error);
            yield break;
        }
        onLoaded(www.bytes);
    }

    #endregion Downloads
}
