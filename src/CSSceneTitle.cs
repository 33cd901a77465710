/*
 * Controls the title scene. Awake sets the frame rate, stack-trace logging, resolution and mobile
 * config. Init then starts data, GUI, config and player singletons in a fixed order, creates the
 * CSLoginView, begins the app-version download and the asset-bundle check, and starts the
 * loading-image loop. Two coroutines drive that loop: after two end-of-frame waits the loading
 * view starts, then every four seconds the image and tip change until Check_LoadingImage returns
 * false. CSSceneManager calls Method_Scene_Title and Set_TotalCount_Bundle to switch to login and
 * size the gauge.
 */
using System.Collections;
using System.Collections.Generic;

using MelbeTra;

using UnityEngine;

using LanvoTra.PlayerData;
using LanvoTra;

public class CSSceneTitle : CSSceneBase 
{
    CSLoginView _loginView;

    WaitForSeconds _wait_Seconds;
    WaitForEndOfFrame _wait_Frame;

    #region UNITY Method
    protected override void Start()
    {
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("CSSceneTitle Start");
        }
        GlobalConfig.Instance.AddDebugString("CSSceneTitle Start\n");


        Init();
    }

    protected override void Update()
    {
        // Opens the server list once the login server's answer has flagged it.
        ResourceMgr.Instance.Check_ServerList();

		// On Android the back key first clears an open web-notice flag; only when that flag is
		// already clear does it open the end-app window.
		if ( GlobalConfig.Instance.IsMobile() && Application.platform == RuntimePlatform.Android )
		{
			if ( Input.GetKeyUp(KeyCode.Escape) == true )
			{

				if ( GUIManager.Instance.WebViewNoticeOpenedFlag == true )
				{
					GUIManager.Instance.WebViewNoticeOpenedFlag = false;
				}
				else
				{
					GUIManager.Instance.Open_164_WIN_EndApp();
				}
			}
		}

        
    }

    protected override void OnGUI()
    {
        Draw();
    }

    protected override void OnDestroy()
    {
        Release();
    }
    #endregion UNITY Method

    #region Methods
    protected override void Init()
    {
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("CSSceneTitle Init");
        }
        GlobalConfig.Instance.AddDebugString("CSSceneTitle Init\n");

        base.Init();

        _loginView = new CSLoginView();

        // These yield instructions are created once and reused by the loading coroutines.
        _wait_Seconds = new WaitForSeconds(4);
        _wait_Frame = new WaitForEndOfFrame();

        // Keeps the screen from dimming or sleeping while the title scene loads.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        
        CSPlayer.Instance.IsTitleScene = SceneName.SCN_Title;

        GlobalConfig.Instance.AddDebugString("before 1 GlobalInfo Init\n");

        CSVDataParser.Instance.Init();
        
        GlobalConfig.Instance.AddDebugString("before 2 GlobalInfo Init\n");

        UIPathInfo.Instance.InitGUIPath();

        GlobalConfig.Instance.AddDebugString("before 3 GlobalInfo Init\n");
        
        GUIManager.Instance.Init();
		GlobalConfig.Instance.AddDebugString("before 4 GlobalInfo Init\n");
        GlobalConfig.Instance.Init();


        GlobalInfo.Instance.Init();
        CSObserverProcess.Instance.Init_CSObserverProcess();

        CSPlayer.Instance.Init();
        DungeonManager.Instance.Init();
        CSBanString.Instance.Init();

		if( GlobalConfig.Instance.IsMobage )
		{
			Mobage.Instance.InitNgWordActDic();
		}

        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("InitApplication");
        }
        GlobalConfig.Instance.AddDebugString("InitApplication ");
		
        // Has to run after _loginView and the wait objects are created, because the coroutines it
        // starts use them.
        StartLoadingImg();

		CSLoginConnector.Instance.IsLogining = false;
		
		GlobalConfig.Instance.SetTextDataUrl();
		GlobalConfig.Instance.SetAppVersionUrl();

        ResourceMgr.Instance.DownLoadAppVersion();

        if (GlobalConfig.IsWinClient() == true || GlobalConfig.IsSmartPhone() == true )
        {
            ResourceMgr.Instance.SetPassAssetbundleLoaded();
        }
		GlobalConfig.Instance.SetSGNoticeUrl();

        if (GlobalConfig.IsWebPlayer() == true)
        {
            CSSecuritySocketPolicy.CheckLoginSockPolicy();
        }
        
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("Check_LoadAssetBundles");
        }
        GlobalConfig.Instance.AddDebugString("Check_LoadAssetBundles\n");

        ResourceMgr.Instance.Check_LoadAssetBundles();

		CSStipendInfo.Instance.Init_StipendDic();

    }

    protected override void Draw()
    {
		if(_loginView != null)
		{
        	_loginView.Draw_OnGUI();
		}

        base.Draw();
    }

    protected override void Release()
    {
        base.Release();

        if (_loginView != null)
        {
            _loginView.Release();
        }

        _loginView = null;
    }

    #endregion Methods

    #region Encoding

    /// <summary>
    /// Unity calls Awake before Start, so resolution and mobile config are ready before Init runs.
    /// </summary>
    void Awake()
    {
        Application.targetFrameRate = 60;
        // Log and Warning messages carry no stack trace, and errors keep script-only traces.
        Application.SetStackTraceLogType(LogType.Log, StackTraceLogType.None);
        Application.SetStackTraceLogType(LogType.Warning, StackTraceLogType.None);
        Application.SetStackTraceLogType(LogType.Error, StackTraceLogType.ScriptOnly);

        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("Start " + MainScreenController.CurScreen_Width);
        }

        GlobalConfig.Instance.AddDebugString("CSSceneTitle Start ");

        MainScreenController.Instance.Check_Resolution();

        GlobalConfig.Instance.Init_Mobile();

    }

    #endregion Encoding
    /// <summary>
    /// Each run waits four seconds and then starts a new copy of itself only if Check_LoadingImage
    /// returns true. The chain ends after Release_Loading or once _loginView is null.
    /// </summary>
    IEnumerator IEunum_Load_LoadingImage()
    {
        yield return _wait_Seconds;

        ResourceMgr.Instance.PrintLeftBundleList();

        if (_loginView != null)
        {
            if (_loginView.Check_LoadingImage() == true)
            {
                StartCoroutine(IEunum_Load_LoadingImage());
            }
        }
    }

    /// <summary>
    /// Waits two end-of-frame yields before showing the first loading image and starting the
    /// four-second loop.
    /// </summary>
    IEnumerator IEunum_Load_LoadingImage_Delay()
    {
        yield return _wait_Frame;
        yield return _wait_Frame;

        if (_loginView != null)
        {
            _loginView.Start_LoadingImg();

            StartCoroutine(IEunum_Load_LoadingImage());
        }
    }


    public void StartLoadingImg()
    {
        StartCoroutine(IEunum_Load_LoadingImage_Delay());
    }

    #region ETC
    /// <summary>
    /// Release_Loading runs first so the rotation stops before the title images and logo animation
    /// start.
    /// </summary>
    public void Method_Scene_Title()
    {
        if (_loginView != null)
        {
            _loginView.Release_Loading();

            _loginView.Start_Login();


        }
    }

    public void Set_TotalCount_Bundle(int count)
    {
        if (_loginView != null)
        {
            _loginView.Set_MaxValue_LodingGauge(count);
        }
    }

    #endregion ETC
}
