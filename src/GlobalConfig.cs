/*
 * Holds process-wide client settings in one lazily created GlobalConfig instance. On first access
 * it reads the JSON text asset Configuration/SGConfiguration from Resources and fills the version,
 * server type, store type and flag fields. Init then uses the server type and platform to choose
 * the login server address, the asset-bundle base url and whether to skip the login window. The
 * Set…Url methods pick patch, notice, help and text-data addresses the same way, and optional keys
 * in the file can replace some of them. It also keeps a size-limited debug string on test servers
 * and in the editor, and hands out increasing ids.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;

/// <summary>
/// Store builds that are told apart when picking the version file in SetAppVersionUrl; read from
/// the STORETYPE key as an int.
/// </summary>
public enum StoreType
{
    DEFAULT = 0,
    TSTORE = 1,
    NSTORE = 2,
}

public class GlobalConfig
{
    #region Single Instance
    /// <summary>
    /// Created on first Instance access and never replaced; every member reads and writes this one
    /// object.
    /// </summary>
    static GlobalConfig instance;
    private bool _isConfigLoaded = false;
    /// <summary>
    /// InitConfig calls Instance itself (through AddDebugString), and _isConfigLoaded is still
    /// false at that point. Without this flag, that nested access would call InitConfig again and
    /// recurse.
    /// </summary>
    static bool _initializing = false;   // Hack possible exception. Release Library 폴더 참고.
    static public GlobalConfig Instance
    {
        get
        {
            if (instance == null)
                instance = new GlobalConfig();

            // Loading is tried on every access until InitConfig sets _isConfigLoaded. If the asset
            // is absent or loading fails, the next Instance access tries again, and the fields
            // keep their defaults meanwhile.
            if (!instance._isConfigLoaded)
            {
                if (!_initializing)
                {
                    _initializing = true;
                    // Any exception from InitConfig stops here and Instance still returns the
                    // object. Because the finally block clears _initializing, a later access can
                    // start another load attempt.
                    try
                    {
                        instance.InitConfig();
                    }
                    catch
                    {
                    }
                    finally
                    {
                        _initializing = false;
                    }
                }
            }

            return instance;
        }
    }

    bool _ispkserver = false;
    public bool IsPKServer { get { return _ispkserver; } }

    /// <summary>
    /// Shared buffer that AddDebugString and SetDebugString fill only on DALTANIA_TEST,
    /// DALTANIA_MOBILE_Test or in the editor; on other servers it stays empty.
    /// </summary>
    string _debugString = string.Empty;
    public string DebugString { get { return _debugString; } }

    private bool _isPrintError;
    /// <summary>
    /// Uses the same test-server-or-editor condition as the debug string methods, worked out from
    /// the current server type on each read.
    /// </summary>
    public bool IsPrintError
    {
        get
        {
            ServerType curServerType = Instance.GetServerType();
            if (curServerType == ServerType.DALTANIA_TEST || curServerType == ServerType.DALTANIA_MOBILE_Test || IsEditor())
            {
                return true;
            }

            return false;
        }
    }

    public void AddDebugString(string str)
    {
        ServerType curServerType = Instance.GetServerType();

        if (curServerType == ServerType.DALTANIA_TEST || curServerType == ServerType.DALTANIA_MOBILE_Test || IsEditor())
        {
            // The buffer is cleared only before an append, once it is already over 1024 chars. So
            // it can grow past 1024 by one string. For example, at 1000 chars, a 100-char append
            // gives 1100, and the next append starts from empty.
            if (_debugString.Length > 1024)
            {
                _debugString = string.Empty;
            }

            _debugString += str;
        }
    }


    public void SetDebugString(string str)
    {
        ServerType curServerType = Instance.GetServerType();
        if (curServerType == ServerType.DALTANIA_TEST || curServerType == ServerType.DALTANIA_MOBILE_Test || IsEditor())
        {
            _debugString = str;
        }    
    }

    ServerMode _serverMode = ServerMode.NORMAL;
    public ServerMode ServerMode
    {
        get{
            return _serverMode;
        }
        set{

            // IsPKServer is derived here and has no setter of its own, so assigning ServerMode is
            // the only way to change it. COMBAT and COMBAT_JP give true and every other mode gives
            // false.
            _serverMode = value;

            if (_serverMode == ServerMode.COMBAT || _serverMode == ServerMode.COMBAT_JP)
            {
                _ispkserver = true;   
            }
            else
            {
                _ispkserver = false;
            }
        }
    }

    /// <summary>
    /// Starts true and keeps that only until InitConfig reads the MOBAGE key. It picks the patch
    /// paths and login port for the JAPAN server types.
    /// </summary>
    bool _isMobage = true;
    public bool IsMobage
    {
        get
        {
            return _isMobage;
        }
        set
        {
            _isMobage = value;
        }
    }
    
    bool _isExternalServer = false;
    public bool IsExternalServer
    {
        get
        {
            return _isExternalServer;
        }
        set
        {
            _isExternalServer = value;
        }
    }

    public bool _chinaTaobao = false;
    public bool IsAlreadyBundleLoaded;
    public bool Is1000x625;

    /// <summary>
    /// Reads the settings asset once and copies each required key into its field. _isConfigLoaded
    /// is set only after every key has been read. Call order matters: InitServerType and the
    /// Set…Url methods read the fields set here, so they see only defaults unless Instance has
    /// loaded the file first.
    /// </summary>
    public void InitConfig()
    {
        Instance.AddDebugString("GlobalInfo InitConfig\n ");
        
        // A missing asset gives null, so nothing below runs, _isConfigLoaded stays false and all
        // fields keep their defaults.
        TextAsset configAsset = Resources.Load("Configuration/SGConfiguration", typeof(TextAsset)) as TextAsset;
        if (configAsset != null)
        {
            Instance.AddDebugString("2 InitConfig\n ");

            // Decoding the UTF-8 preamble gives the byte-order-mark character. If the asset starts
            // with it, it is removed so JsonMapper gets text that begins with the JSON itself.
            string tempPreamble = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
            string strConfig = System.Text.Encoding.UTF8.GetString(configAsset.bytes);
            if (strConfig.Contains(tempPreamble))
            {
                strConfig = strConfig.Remove(0, tempPreamble.Length);
            }

            JsonData config = JsonMapper.ToObject(strConfig);
            // Every key read below is required. An absent key or a value of the wrong JSON type
            // throws before _isConfigLoaded is set, so fields read before the failing key keep
            // their new values and the rest keep their defaults.
            _exeVer = (int)config[Configuration.EXEVER.ToString()];            
            // The file stores the server type as a number, which is cast straight to ServerType
            // with no range check.
            m_serverType = ((ServerType)(int)config[Configuration.SERVERTYPE.ToString()]);
            _isTestSmartUI = (bool)config[Configuration.TESTSMARTUI.ToString()];
			_chinaTaobao = (bool)config[Configuration.TAOBAO.ToString()];
			Is1000x625 = (bool)config[Configuration.RESOLUTION.ToString()];
            _storeType = (StoreType)(int)config[Configuration.STORETYPE.ToString()];
            _isMobage = (bool)config[Configuration.MOBAGE.ToString()];
            IsExternalServer = (bool)config[Configuration.EXTERNAL.ToString()];
            _isDaltaniaStageServer = (bool)config[Configuration.STAGE.ToString()];
            // The whole parsed object is kept so GetConfig can later look up the optional keys
            // (APPVERSIONURL, NOTICEURL, HELPURL, LOGINIP, LOGINPORT) that are not copied into
            // fields.
            _config = config;
            _isConfigLoaded = true;

            // The fixed resolution is written into MainScreenController's static size fields, so
            // it applies to screen code as soon as the config loads.
            if (Is1000x625)
            {
                MainScreenController.CurScreen_Width = 1000;
                MainScreenController.CurScreen_Height = 625;            
            }
        }
    }    
    
    // The settings file as read, for the optional keys (server addresses) that GetConfig looks up.
    private JsonData _config;

    // A setting of the file as text, or null when the file has no such key.
    string GetConfig(Configuration key)
    {
        // Both checks are needed: _config is null until a load succeeds, and ContainsKey stops a
        // missing optional key from throwing.
        return _config != null && _config.ContainsKey(key.ToString()) ? _config[key.ToString()].ToString() : null;
    }

    /// <summary>
    /// Default used only while the settings file is not loaded; otherwise the EXEVER key replaces
    /// it.
    /// </summary>
    private int _exeVer = 30304;
    public int ExeVer { get { return _exeVer; } }

    private int _subexeVer = 1;
    public int SubExeVer { get { return _subexeVer; } }

    /// <summary>
    /// Adds a region base to the constant 314. CHINA gives 10314, JAPAN and JAPAN_TEST give 30314,
    /// and every other type gives 20314. Being static, it goes through Instance, which can trigger
    /// the config load.
    /// </summary>
    public static int GetDefaultBundleVersion()
    {
        int ConstClientVersion = 314;
        ServerType curType = Instance.GetServerType();
        if (curType == ServerType.CHINA)
        {
            return 10000 + ConstClientVersion;
        }
        else if (curType == ServerType.JAPAN || curType == ServerType.JAPAN_TEST)
        {
            return 30000 + ConstClientVersion;
        }
        else if (curType == ServerType.SMART || curType == ServerType.DALTANIA || curType == ServerType.DALTANIA_TEST)
        {
            return 20000 + ConstClientVersion;
        }
        else if (curType == ServerType.DALTANIA_MOBILE || curType == ServerType.DALTANIA_MOBILE_Test || curType == ServerType.SMART_3YA_S)
        {
            return 20000 + ConstClientVersion;
        }

        return 20000 + ConstClientVersion;
    }

    /// <summary>
    /// Used only while the config is not loaded; InitConfig replaces it from the SERVERTYPE key,
    /// and Init may switch LOCAL to SMART.
    /// </summary>
    private ServerType m_serverType = ServerType.DALTANIA_TEST;
    private string m_CurGameServerName = string.Empty;




    // 서버게임의 서버변경 관련
    private bool _reqChangeServerState = false;
    /// <summary>
    /// This and the server id and name properties below are plain stored values; setting them
    /// changes nothing else in this class.
    /// </summary>
    public bool ReqChangeServerState {
        get {
            return _reqChangeServerState;
        }
        set {
            _reqChangeServerState = value;
        }
    }

    private long _originGameServerID = 0;
    public long OriginGameServerID {
        get {
            return _originGameServerID;
        }
        set {
            _originGameServerID = value;
        }
    }

    private long _curGameServerID = 0;
    public long CurGameServerID {
        get {
            return _curGameServerID;
        }
        set {
            _curGameServerID = value;
        }
    }

    public string CurGameServerName {
        get{ return m_CurGameServerName; }
        set { m_CurGameServerName = value; }
    }

    /// <summary>
    /// Read-only from outside; only InitConfig sets it, from the STORETYPE key.
    /// </summary>
    private StoreType _storeType = StoreType.DEFAULT;
    public StoreType StoreType
    {
        get
        {
            return _storeType;
        }
    }
    
    private bool _isTestSmartUI = false;  // smart pc 테스트 
    public bool IsTestSmartUI
    {
        get
        {
            return _isTestSmartUI;
        }
        set
        {
            _isTestSmartUI = value;
        }
    }

    private bool _isDaltaniaStageServer = false;
    public bool IsDaltaniaStageServer
    {
        get
        {
            return _isDaltaniaStageServer;
        }
        set
        {
            _isDaltaniaStageServer = value;
        }
    }

    #region ServerType
    public ServerType GetServerType()
    {
        return m_serverType;
    }

    /// <summary>
    /// True for LOCAL, SMART, SMART_3YA_S, DALTANIA, DALTANIA_TEST, DALTANIA_MOBILE and
    /// DALTANIA_MOBILE_Test. Any other type, such as CHINA or the JAPAN types, gives false.
    /// </summary>
    public bool IsKoreaServer()
    {
        ServerType curType = GetServerType();

        bool retValue = (curType == ServerType.DALTANIA || curType == ServerType.SMART || curType == ServerType.LOCAL || 
            curType == ServerType.DALTANIA_TEST ||
            curType == ServerType.DALTANIA_MOBILE || curType == ServerType.DALTANIA_MOBILE_Test || 
            curType == ServerType.SMART_3YA_S );

        return retValue;
    }

    public bool IsJapan()
    {
        return false;
    }

    // 테스트 매니져관련
    public bool IsTestServer()
    {
        ServerType curType = GetServerType();

        return (curType == ServerType.DALTANIA_TEST || curType == ServerType.LOCAL || curType == ServerType.SMART
            || curType == ServerType.JAPAN_TEST || curType == ServerType.DALTANIA_MOBILE_Test);
    }

    /// <summary>
    /// True for CHINA and for every type that IsTestServer accepts.
    /// </summary>
    public bool IsGameRestartParam()
    {
        ServerType curType = GetServerType();

        return (curType == ServerType.CHINA 
            || IsTestServer() );
    }
    #endregion

    #region Client Functions
    public static bool IsSmartPhone()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// The TESTSMARTUI setting makes a non-phone build report itself as mobile, while IsSmartPhone
    /// looks only at the real platform.
    /// </summary>
    public bool IsMobile()
    {
        return (IsSmartPhone() || _isTestSmartUI);
        
    }

    public static bool IsIPhone()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the Windows and macOS editors count; a built player on those systems gives false here.
    /// </summary>
    public static bool IsEditor()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Windows and macOS standalone players and the editors count as desktop; phones do not.
    /// </summary>
    public static bool IsDeskTop()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            return true;
        }

        if (IsEditor())
        {
            return true;
        }

        if (IsWebPlayer())
        {
            return true;
        }

        return false;
    }
    public static bool IsWebPlayer()
    {
        return false;
    }
    public static bool IsOSXWebPlayer()
    {
        return false;
    }

    public static bool IsWinClient()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            return true;
        }

        return false;
    }

    public static bool IsMiniClient()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
        {
            return true;
        }

        return false;
    }


    bool _skipLoginWindow = false;
    public bool IsSkipLoginWindow
    {
        get
        {
            return _skipLoginWindow;
        }
        set
        {
            _skipLoginWindow = value;
        }
    }

    #endregion

    #region LoginServerInfo

    /// <summary>
    /// One object that InitServerType changes in place through SetIP, SetURL and m_port. Callers
    /// holding this reference see those later changes.
    /// </summary>
    public LoginServerInfo m_loginServerInfo = new LoginServerInfo();
    public LoginServerInfo GetLoginServerInfo()
    {
        return m_loginServerInfo;
    }

    string _cha_myClientIP;
    public string Cha_MyClientIP
    {
        get { return _cha_myClientIP; }
        set { _cha_myClientIP = value; }
    }

    string _cha_billTicket;
    public string Cha_BillTicket
    {
        get { return _cha_billTicket; }
        set { _cha_billTicket = value; }
    }

    #endregion

    /// <summary>
    /// Base address for asset bundles, set by InitServerType as a server-specific prefix plus
    /// GetAssetBundlesPathName() plus a trailing "/". It is left empty for LOCAL.
    /// </summary>
    public string url { get; set; }
    public string AppVersionurl { get; set; }
    public string TextDataUrl { get; set; }
    public string SGNoticeUrl { get; set; }
    public string SGHelpUrl { get; set; }
    public bool _isFromAssetBundle = false;
    public bool IsFromAssetBundle
    {
        get
        {
            return _isFromAssetBundle;
        }
        set
        {
            _isFromAssetBundle = value;
        }
    }

    // UnityEngine.RuntimePlatform
    // WindowsPlayer, MacOSXPlayer, WindowsWebPlayer, MacOSXWebPlayer
    // WindowsEditor, MacOSXEditor

    public const int BT_IPHONE = 1;
    /// <summary>
    /// Build-target ids accepted by GetAssetBundlesPathNameOnBuild; BT_Flash and any unknown id
    /// fall to its plain "AssetBundles" branch.
    /// </summary>
    public const int BT_Android = 2;
    public const int BT_WEB = 3;
    public const int BT_Window = 4;
    public const int BT_Flash = 5;
    /// <summary>
    /// Maps the running platform to a BT_ id, starting from BT_WEB. Platforms that match no branch,
    /// such as the editors or a macOS player, keep BT_WEB. On a non-China, non-Japan server they
    /// therefore resolve to "BundleBuild/WebGL_AssetBundles".
    /// </summary>
    public string GetAssetBundlesPathName()
    {
        int platformUID = BT_WEB;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platformUID = BT_IPHONE;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            platformUID = BT_Android;
        }
        else if (IsWebPlayer())
        {
            platformUID = BT_WEB;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            platformUID = BT_Window;
        }

        return GetAssetBundlesPathNameOnBuild(platformUID);
    }

    /// <summary>
    /// Picks a folder from the build target and server type and adds the "BundleBuild/" prefix. For
    /// example, BT_Android on JAPAN_TEST gives "BundleBuild/Android_AssetBundlesJPN", and BT_Window
    /// on CHINA gives "BundleBuild/Web_AssetBundlesCHA".
    /// </summary>
    public string GetAssetBundlesPathNameOnBuild(int buildTarget)
    {
        string path = "BundleBuild/";

		string exePath = "_" + ExeVer.ToString();

        string rt = string.Empty;

        if (buildTarget == BT_IPHONE)
        {
            if ((GetServerType() == ServerType.CHINA))
            {
                rt = "IPhone_AssetBundlesCHA";
            }
            else if ((GetServerType() == ServerType.JAPAN || GetServerType() == ServerType.JAPAN_TEST))
            {
                rt = "IPhone_AssetBundlesJPN";
            }
            else
            {
                rt = "IPhone_AssetBundles";
            }
        }
        else if (buildTarget == BT_Android)
        {
            if ((GetServerType() == ServerType.CHINA))
            {
                rt = "Android_AssetBundlesCHA";
            }
            else if ((GetServerType() == ServerType.JAPAN || GetServerType() == ServerType.JAPAN_TEST))
            {
                rt = "Android_AssetBundlesJPN";
            }
            else
            {
                rt = "Android_AssetBundles";
            }
        }
        else if (buildTarget == BT_WEB)
        {
            if ((GetServerType() == ServerType.CHINA))
            {
                rt = "Web_AssetBundlesCHA";
            }
            else if ((GetServerType() == ServerType.JAPAN || GetServerType() == ServerType.JAPAN_TEST))
            {
                rt = "Web_AssetBundlesJPN";
            }
            else
            {
                rt = "WebGL_AssetBundles";
            }
        }
        else if (buildTarget == BT_Window)
        {
            if ((GetServerType() == ServerType.CHINA))
            {
                rt = "Web_AssetBundlesCHA";
            }
            else if ((GetServerType() == ServerType.JAPAN || GetServerType() == ServerType.JAPAN_TEST))
            {
                rt = "Web_AssetBundlesJPN";
            }
            else
            {
                rt = "Win_AssetBundles";
            }
        }
        else
        {
            rt = "AssetBundles";
        }

        rt = path + rt;

        return rt;
    }

    /// <summary>
    /// Returns one of two fixed CDN prefixes, chosen by IsWebPlayer; the Set…Url methods and
    /// InitServerType add their relative paths to it.
    /// </summary>
    public string GetCDNDownLoadPrePath()
    {
		if (IsWebPlayer())
		{
            return "http://image.web-cdn.example/";
		}
        return "https://imagecdn.cdn.example/";
    }

    /// <summary>
    /// Picks the version-file address from the server type. DALTANIA also looks at
    /// IsDaltaniaStageServer, the mobile types look at StoreType, and the JAPAN types look at
    /// IsMobage. For example, DALTANIA_MOBILE with TSTORE gives the prefix plus
    /// "yamobile/patch/TStoreAppVersion.txt".
    /// </summary>
    public void SetAppVersionUrl()
    {
        switch (m_serverType)
        {
            case ServerType.SMART:
                {
                    AppVersionurl = GetCDNDownLoadPrePath() + "yamang/debug/patch/AppVersion.txt";
                    break;
                }
		case ServerType.DALTANIA:
			{
				if (IsDaltaniaStageServer)
				{
					AppVersionurl = GetCDNDownLoadPrePath() + "yamang/stage/patch/AppVersion.txt";
				}
				else
				{
					AppVersionurl = GetCDNDownLoadPrePath() + "yamang/patch/AppVersion.txt";
				}
				break;
			}
		case ServerType.DALTANIA_TEST:
			{
				AppVersionurl = GetCDNDownLoadPrePath() + "yamang/test/patch/AppVersion.txt";
				break;
			}

            case ServerType.DALTANIA_MOBILE:
                {
                    if(StoreType == StoreType.DEFAULT)
                        AppVersionurl = GetCDNDownLoadPrePath() + "yamobile/patch/GoogleAppVersion.txt";
                    else if (StoreType == StoreType.TSTORE) 
                        AppVersionurl = GetCDNDownLoadPrePath() + "yamobile/patch/TStoreAppVersion.txt";
                    else if (StoreType == StoreType.NSTORE)
                        AppVersionurl = GetCDNDownLoadPrePath() + "yamobile/patch/NStoreAppVersion.txt";
                    else
                        AppVersionurl = GetCDNDownLoadPrePath() + "yamobile/patch/AppVersion.txt";
                    break;
                }

            case ServerType.DALTANIA_MOBILE_Test:
                {
                    if(StoreType == StoreType.DEFAULT)
                        AppVersionurl = GetCDNDownLoadPrePath() + "yamobile/test/patch/GoogleAppVersion.txt";
                    else if (StoreType == StoreType.TSTORE)
                        AppVersionurl = GetCDNDownLoadPrePath() + "yamobile/test/patch/TStoreAppVersion.txt";
                    else if (StoreType == StoreType.NSTORE)
                        AppVersionurl = GetCDNDownLoadPrePath() + "yamobile/test/patch/NStoreAppVersion.txt";
                    else
                        AppVersionurl = GetCDNDownLoadPrePath() + "yamobile/test/patch/AppVersion.txt";
                    break;
                }

            case ServerType.JAPAN:
                {
                    if (IsMobage)
                        AppVersionurl = "http://patch.jp-publisher.example/patch/3yb_patch/Live/AppVersion.txt";
                    else
                        AppVersionurl = "http://patch.jp-publisher.example/patch/3yb_garneliapatch/Live/AppVersion.txt";

                    break;
                }
            case ServerType.JAPAN_TEST:
                {
                    if (IsMobage)
                        AppVersionurl = "http://patch.jp-publisher.example/patch/3yb_patch/Test/AppVersion.txt";
                    else
                        AppVersionurl = "http://patch.jp-publisher.example/patch/3yb_garneliapatch/Test/AppVersion.txt";
                    break;
                }
            default:
                {
                    AppVersionurl = "http://www.patch-default.example/AppVersion.txt";
                    break;
                }
        }
        // An APPVERSIONURL key in the settings file takes the place of whatever the switch chose;
        // without that key the switch result stays.
        AppVersionurl = GetConfig(Configuration.APPVERSIONURL) ?? AppVersionurl;
    }


    /// <summary>
    /// Sets the notice and help addresses together, chosen by server type, with the stage flag for
    /// DALTANIA and IsMobage for the JAPAN types.
    /// </summary>
    public void SetSGNoticeUrl()
    {
        switch (m_serverType)
        {
            case ServerType.SMART:
                {
                    SGNoticeUrl = GetCDNDownLoadPrePath() + "yamang/debug/patch/SGNotices/SGNotice.txt";
                    SGHelpUrl = GetCDNDownLoadPrePath() + "yamang/debug/patch/SGNotices/SGHelp.txt";
                    break;
                }
		case ServerType.DALTANIA:
			{
				if (IsDaltaniaStageServer)
				{
					SGNoticeUrl = GetCDNDownLoadPrePath() + "yamang/stage/patch/SGNotices/SGNotice.txt";
					SGHelpUrl = GetCDNDownLoadPrePath() + "yamang/stage/patch/SGNotices/SGHelp.txt";
				}
				else
				{
					SGNoticeUrl = GetCDNDownLoadPrePath() + "yamang/patch/SGNotices/SGNotice.txt";
					SGHelpUrl = GetCDNDownLoadPrePath() + "yamang/patch/SGNotices/SGHelp.txt";
				}
				break;
			}
		case ServerType.DALTANIA_TEST:
			{
				SGNoticeUrl = GetCDNDownLoadPrePath() + "yamang/test/patch/SGNotices/SGNotice.txt";
				SGHelpUrl = GetCDNDownLoadPrePath() + "yamang/test/patch/SGNotices/SGHelp.txt";
				break;
			}

            case ServerType.DALTANIA_MOBILE:
                {
                    SGNoticeUrl = GetCDNDownLoadPrePath() + "yamobile/patch/SGNotices/SGNotice.txt"; 
                    SGHelpUrl = GetCDNDownLoadPrePath() + "yamobile/patch/SGNotices/SGHelp.txt"; 
                    break;
                }

            case ServerType.DALTANIA_MOBILE_Test:
                {
                    SGNoticeUrl = GetCDNDownLoadPrePath() + "yamobile/test/patch/SGNotices/SGNotice.txt";
                    SGHelpUrl = GetCDNDownLoadPrePath() + "yamobile/test/patch/SGNotices/SGHelp.txt";
                    break;
                }

            case ServerType.JAPAN:
                {
                    if (IsMobage)
                    {
                        SGNoticeUrl = "http://patch.jp-publisher.example/patch/3yb_patch/Live/SGNotices/SGNotice.txt";
                        SGHelpUrl = "http://patch.jp-publisher.example/patch/3yb_patch/Live/SGNotices/SGHelp.txt";
                    }
                    else
                    {
                        SGNoticeUrl = "http://patch.jp-publisher.example/patch/3yb_garneliapatch/Live/SGNotices/SGNotice.txt";
                        SGHelpUrl = "http://patch.jp-publisher.example/patch/3yb_patch/Live/SGNotices/SGHelp.txt";
                    }
                    break;
                }
            case ServerType.JAPAN_TEST:
                {
                    if (IsMobage)
                    {
                        SGNoticeUrl = "http://patch.jp-publisher.example/patch/3yb_patch/Test/SGNotices/SGNotice.txt";
                        SGHelpUrl = "http://patch.jp-publisher.example/patch/3yb_patch/Test/SGNotices/SGHelp.txt";
                    }
                    else
                    {
                        SGNoticeUrl = "http://patch.jp-publisher.example/patch/3yb_garneliapatch/Test/SGNotices/SGNotice.txt";
                        SGHelpUrl = "http://patch.jp-publisher.example/patch/3yb_garneliapatch/Test/SGNotices/SGHelp.txt";
                    }
                    break;
                }
            default:
                {
                    SGNoticeUrl = "http://www.patch-default.example/SGNotices/SGNotice.txt";
                    SGHelpUrl = "http://www.patch-default.example/SGNotices/SGHelp.txt";
                    break;
                }
        }
        // NOTICEURL and HELPURL are looked up separately, so the file can replace one address and
        // leave the other as chosen above.
        SGNoticeUrl = GetConfig(Configuration.NOTICEURL) ?? SGNoticeUrl;
        SGHelpUrl = GetConfig(Configuration.HELPURL) ?? SGHelpUrl;
    }
	

    /// <summary>
    /// The result depends only on the server type and, for the JAPAN types, IsMobage; this method
    /// does not consult the settings file. SMART_3YA_S and the default case give the same address.
    /// </summary>
    public void SetTextDataUrl()
    {
        switch (m_serverType)
        {
            case ServerType.SMART:
                {
                    TextDataUrl = GetCDNDownLoadPrePath() + "yamang/debug/patch/TextDataBundle_Kor_StandAlone/";
                    break;
                }
		case ServerType.DALTANIA:
			{
				TextDataUrl = GetCDNDownLoadPrePath() + "yamang/patch/TextDataBundle_Kor_StandAlone/";
				break;
			}
		case ServerType.DALTANIA_TEST:
			{
				TextDataUrl = GetCDNDownLoadPrePath() + "yamang/test/patch/TextDataBundle_Kor_StandAlone/";
				break;
			}

            case ServerType.DALTANIA_MOBILE:
                {
                    TextDataUrl = GetCDNDownLoadPrePath() + "yamobile/patch/TextDataBundle_Kor_S/";
                    break;
                }

            case ServerType.DALTANIA_MOBILE_Test:
                {
                    TextDataUrl = GetCDNDownLoadPrePath() + "yamobile/test/patch/TextDataBundle_Kor_S/";
                    break;
                }

            case ServerType.SMART_3YA_S:
                {
                    TextDataUrl = "http://www.patch-default.example/TextDataBundle_Kor_Web/";
                    break;
                }

            case ServerType.JAPAN:
                {
                    if (IsMobage)
                    {
                        TextDataUrl = "http://patch.jp-publisher.example/patch/3yb_patch/Live/TextDataBundle_Jap_Web/";
                    }
                    else
                    {
                        TextDataUrl = "http://patch.jp-publisher.example/patch/3yb_garneliapatch/Live/TextDataBundle_Jap_Web/";
                    }
                    break;
                }
            case ServerType.JAPAN_TEST:
                {
                    if (IsMobage)
                    {
                        TextDataUrl = "http://patch.jp-publisher.example/patch/3yb_patch/Test/TextDataBundle_Jap_Web/";
                    }
                    else
                    {
                        TextDataUrl = "http://patch.jp-publisher.example/patch/3yb_garneliapatch/Test/TextDataBundle_Jap_Web/";
                    }
                    break;
                }
            default:
                {
                    TextDataUrl = "http://www.patch-default.example/TextDataBundle_Kor_Web/";
                    break;
                }
        }     
    }

    /// <summary>
    /// For the current server type, sets three things: whether to skip the login window, the login
    /// server address and port in m_loginServerInfo, and url. url is built from
    /// GetAssetBundlesPathName, so it depends on the platform as well. Init calls this after any
    /// LOCAL-to-SMART switch, and then may change IsSkipLoginWindow again.
    /// </summary>
    public void InitServerType()
    {
        if(CSUtils.IsDebug())
        {
            Debug.Log("GlobalInfo Init ");
        }

        Instance.AddDebugString("GlobalInfo Init\n ");
        
        ServerType curType = GetServerType();
        switch (curType)
        {
            case ServerType.LOCAL:
                {
                    IsSkipLoginWindow = false;

                    // LOCAL is the only type that leaves url empty, and it chooses
                    // IsFromAssetBundle here, because the platform block at the end of this method
                    // skips LOCAL.
                    m_loginServerInfo.SetIP("192.168.0.37");
                    url = string.Empty;
              
                    IsFromAssetBundle = false;
                    if (Application.platform == RuntimePlatform.WindowsPlayer)
                    {
                        IsFromAssetBundle = true;
                    }
                }
                break;

            case ServerType.SMART:
                {
                    IsSkipLoginWindow = false;
 
                    m_loginServerInfo.SetURL("login-test.portal.example");
                    url = GetCDNDownLoadPrePath()  + "yamang/debug/patch/" + GetAssetBundlesPathName() + "/";                    
                }
                break;
            case ServerType.SMART_3YA_S:
                {
                    IsSkipLoginWindow = false;

                    m_loginServerInfo.SetIP("203.0.113.9");
                    url = GetCDNDownLoadPrePath() + "yamang/test/patch/" + GetAssetBundlesPathName() + "/";
                }
                break;
            case ServerType.DALTANIA:
                {
                    // On the live DALTANIA server, the editor and desktop players show the login
                    // window; every other platform skips it.
                    if (GlobalConfig.IsEditor() || GlobalConfig.IsWinClient())
                    {
                        IsSkipLoginWindow = false;
                    }
                    else
                    {
                        IsSkipLoginWindow = true;
                    }

                    if (IsDaltaniaStageServer)
                    {
                        m_loginServerInfo.SetIP("203.0.113.11");
                        url = GetCDNDownLoadPrePath() + "yamang/stage/patch/" + GetAssetBundlesPathName() + "/";
                    }
                    else
                    {
                        m_loginServerInfo.SetURL("login.portal.example");
                        url = GetCDNDownLoadPrePath() + "yamang/patch/" + GetAssetBundlesPathName() + "/";
                    }
                }
                break;
            case ServerType.DALTANIA_TEST:
                {
                    IsSkipLoginWindow = false;

                    m_loginServerInfo.SetURL("login-test.portal.example");
                    url = GetCDNDownLoadPrePath() + "yamang/test/patch/" + GetAssetBundlesPathName() + "/";
                }
                break;
            case ServerType.DALTANIA_MOBILE:
                {
                    IsSkipLoginWindow = true;

                    if (IsDaltaniaStageServer)
                    {
                        m_loginServerInfo.SetIP("203.0.113.11");  
                    }
                    else
                    {
                        m_loginServerInfo.SetIP("203.0.113.9");
                    }

                    
                    url = GetCDNDownLoadPrePath() + "yamobile/patch/" + GetAssetBundlesPathName() + "/";   
                }
                break;
            case ServerType.DALTANIA_MOBILE_Test:
                {
                    IsSkipLoginWindow = true;

                    m_loginServerInfo.SetIP("203.0.113.10");
                    url = GetCDNDownLoadPrePath() + "yamobile/test/patch/" + GetAssetBundlesPathName() + "/";
                    
                }
                break;
            // _chinaTaobao, read from the TAOBAO key, switches both the account host and the
            // download folder. The login window is shown only when IsMiniClient is true.
            case ServerType.CHINA:
                {
                    string chinaAccountUrl = "account.cn-publisher.example";
                    if (_chinaTaobao)
                    {
                        chinaAccountUrl = "tbaccount.cn-publisher.example";
                    }
                    m_loginServerInfo.SetURL(chinaAccountUrl);

                    url = "http://download.cn-publisher.example/yw/" + GetAssetBundlesPathName() + "/";
                    
                    if (_chinaTaobao)
                    {
                        url = "http://download.cn-publisher.example/tblyyw/" + GetAssetBundlesPathName() + "/";
                    }
                    
                    
                    if (IsMiniClient())
                    {
                        IsSkipLoginWindow = false;
                    }
                    else
                    {
                        IsSkipLoginWindow = true;
                    }
                }
                break;
            case ServerType.JAPAN:
                {
                    IsSkipLoginWindow = true;

                    m_loginServerInfo.SetIP("203.0.113.87");
                    // IsMobage picks both the login port and the patch folder; the socket policy
                    // port is set the same way in both branches.
                    if (IsMobage)
                    {
                        m_loginServerInfo.m_port = 22002;
                        CSSecuritySocketPolicy.SocketPolicyPort = 843;
                        url = "http://patch.jp-publisher.example/patch/3yb_patch/Live/" + GetAssetBundlesPathName() + "/";
                    }
                    else
                    {
                        m_loginServerInfo.m_port = 23002;
                        CSSecuritySocketPolicy.SocketPolicyPort = 843;
                        url = "http://patch.jp-publisher.example/patch/3yb_garneliapatch/Live/" + GetAssetBundlesPathName() + "/";
                    }
                }
                break;
            case ServerType.JAPAN_TEST:
                {
                    IsSkipLoginWindow = true;

                    m_loginServerInfo.SetIP("203.0.113.88");
                    CSSecuritySocketPolicy.SocketPolicyPort = 843;
                    if (IsMobage)
                    {
                        m_loginServerInfo.m_port = 22002;
                        url = "http://patch.jp-publisher.example/patch/3yb_patch/Test/" + GetAssetBundlesPathName() + "/";
                    }
                    else
                    {
                        m_loginServerInfo.m_port = 23002;
                        url = "http://patch.jp-publisher.example/patch/3yb_garneliapatch/Test/" + GetAssetBundlesPathName() + "/";
                    }
                }
                break;

        }

        // A LOGINIP key in the file replaces the address chosen above for any server type.
        // LOGINPORT must then also be present as an integer text, because its value is parsed
        // without a check.
        if (GetConfig(Configuration.LOGINIP) != null)
        {
            m_loginServerInfo.SetIP(GetConfig(Configuration.LOGINIP));
            m_loginServerInfo.m_port = int.Parse(GetConfig(Configuration.LOGINPORT));
        }

        // For every type except LOCAL, the platform alone decides IsFromAssetBundle: only the
        // iPhone player gives true among the platforms actually checked.
        if (curType != ServerType.LOCAL)
        {
            if (IsEditor())
            {
                IsFromAssetBundle = false;
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                IsFromAssetBundle = true;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                IsFromAssetBundle = false;
            }
            else if (IsMiniClient() || IsWinClient())
            {
                IsFromAssetBundle = false;
            }
            else if(IsWebPlayer())
            {
                IsFromAssetBundle = true;
            }
            else
            {
                IsFromAssetBundle = false;
            }
        }
    }

    /// <summary>
    /// Entry point for server setup. It runs InitServerType, after first switching LOCAL to SMART
    /// on phones, so phones never use the LOCAL address. Then it changes the login-window choice
    /// for phones again.
    /// </summary>
    public void Init()
    {

        if (IsSmartPhone() || IsWebPlayer())
        {
            if (m_serverType == ServerType.LOCAL)
            {
                m_serverType = ServerType.SMART;
            }
        }

        InitServerType();

        // On phones this overrides whatever InitServerType chose: the login window is skipped only
        // on DALTANIA_MOBILE and DALTANIA_MOBILE_Test, so for example a phone on JAPAN now shows
        // it.
        if (IsSmartPhone())
        {
            IsSkipLoginWindow = false;
            ServerType curType = Instance.GetServerType();
            if (curType == ServerType.DALTANIA_MOBILE || curType == ServerType.DALTANIA_MOBILE_Test)
            {
                IsSkipLoginWindow = true;
            }
        }
    }
    #endregion

    #region Global UID

    /// <summary>
    /// Next id to hand out; it starts at 1 and only goes up.
    /// </summary>
    private long _smGuid = 1;

    /// <summary>
    /// NewGUID을 사용하여 고유의 ID값을 발급 받을 때 사용합니다.
    /// </summary>
    public long NewGUID()
    {
        // Post-increment returns the current value and then moves on, so calls give 1, 2, 3 and so
        // on. Ids are unique only within this instance and are not kept across runs.
        return _smGuid++;
    }
    #endregion

    public static readonly string _ConstBundleDepth_One = "xD1";
    public static readonly string _ConstBundleDepth_Two = "xD2";
    public static readonly string _ConstBundleDepth_Compulsory = "xC1";

    /// <summary>
    /// Thin wrappers over GUIStyle.fontSize; the style passed in is changed in place by
    /// SetFontSize.
    /// </summary>
    public static int GetFontSize(GUIStyle style)
    {
        return style.fontSize;
    }
    public static void SetFontSize(GUIStyle style, int fontSize)
    {
        style.fontSize = fontSize;
    }

    /// <summary>
    /// Every branch returns 4, so the platform checks do not change the result.
    /// </summary>
    public int GetDownLoadCountOnSimul()
    {
        if (IsWebPlayer())
        {
            return 4;
        }
        if (IsSmartPhone())
        {
            return 4;
        }

        return 4;
    }

    bool IsProgramStart = false;
    /// <summary>
    /// Sets IsProgramStart on the first call only; later calls find it already true and do nothing.
    /// </summary>
    public void Init_Mobile()
    {
        if (!IsProgramStart)
        {
            IsProgramStart = true;
        }
    }
}
