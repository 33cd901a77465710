using System.Collections.Generic;
using LanvoTra;


using MelbeTra;
using System.Text;
using LanvoTra.PlayerData;

using UnityEngine;

public class CSLoginView
{
	/// <summary>
	/// When true, Draw_OnGUI shows StrB's text as an error label; both fields are static, so they
	/// are shared by every instance, and only Release_Login resets them.
	/// </summary>
	static  public bool IsView_Error = false;
	static public StringBuilder StrB = new StringBuilder();

	// login img , copyright img
	
	private GameObject _obj_Img_Loading;
    private GameObject _obj_GameClass_Text;
    private GameObject _obj_GameClass_Icon;
	private GameObject _boj_Image_Title;
	private GameObject _boj_Image_Logo;
	private GameObject _boj_Image_CopyRight;

	/// <summary>
	/// Next position to read in _list_text; GetNumber_List advances it and sets it back to 0 after
	/// a reshuffle.
	/// </summary>
	private int _index_List_Text;

	/// <summary>
	/// Next position to read in _list_Img, kept the same way as _index_List_Text.
	/// </summary>
	private int _index_List_Img;

	// Loading Bar
	private BitWindow _window_Gauge_Loading;

	//  version check 
	private string _version;
	
	/// <summary>
	/// IMGUI rectangles in screen pixels for the version, server-name and error labels drawn by
	/// Draw_OnGUI.
	/// </summary>
	Rect	_posVersion = new Rect(10, 20, 100, 30); 
	Rect	_posServer = new Rect(10, 60, 100, 30); 
	Rect	_posError = new Rect(10, 100, 200, 30); 
	
    /// <summary>
    /// Release_Loading sets this to false; after that Check_LoadingImage stops swapping and returns
    /// false, which ends the title scene's four-second polling coroutine.
    /// </summary>
    private bool _isCanLoadingImage = true;
    private List<int> _list_Img = new List<int>();
    private List<int> _list_text = new List<int>();


	public CSLoginView() 
	{
		// Fourteen tip string ids, 3941001 through 3941014, which Update_Tip_Loading later looks
		// up in StringManager.
		for ( int i = 3941001; i < 3941015; i++ )
		{
			_list_text.Add(i);
		}

		// Image numbers run from 1 up to tImgCount - 1: 1 to 3 on a CHINA server, otherwise 1 to
		// 6. Load_LoadingImage formats each as a two-digit suffix, so 3 becomes "Loading_03".
		int tImgCount = GlobalConfig.Instance.GetServerType() == ServerType.CHINA ? 4 : 7;

		for ( int i = 1; i < tImgCount; i++ )
		{
			_list_Img.Add(i);
		}
		
		Shuffle_List(ref _list_text);
		Shuffle_List(ref _list_Img);

		if ( GlobalConfig.IsWinClient() )
		{
			// ExeVer is shown divided by 10000, so 12345 displays as "Ver: 1.2345"; only the
			// Windows client appends "_" and SubExeVer.
			_version = "Ver: " + (GlobalConfig.Instance.ExeVer / 10000f).ToString();
			_version += "_" + GlobalConfig.Instance.SubExeVer;
		}
		else
		{
			_version = "Ver: " + (GlobalConfig.Instance.ExeVer / 10000f).ToString();
		}
		
		
	}
    /// <summary>
    /// As a finalizer this runs only when the garbage collector collects the object, not as part of
    /// Release.
    /// </summary>
    ~CSLoginView()
    {
        _list_Img.Clear();
        _list_text.Clear();
        _list_Img = null;
        _list_text = null;

        _index_List_Text = 0;
        _index_List_Img = 0;
    }


	/// <summary>
	/// Swaps each position with a randomly chosen index anywhere in the list; Random.Range with int
	/// arguments excludes the maximum, so randomIndex falls in 0..count-1. An empty list is left as
	/// it is.
	/// </summary>
	void Shuffle_List( ref List<int> list )
	{

        for (int i = 0, count = list.Count; i < count; i++)
		{
			int randomIndex = Random.Range(0,count);
			
			int tIndex_Text = list[i];
			
			list[i] = list[randomIndex];
			
			list[randomIndex] = tIndex_Text;
		}
	}
	
	/// <summary>
	/// Returns the entry at index and then advances index. Once index reaches the end, the list is
	/// reshuffled and reading restarts at 0, so each entry comes up once per pass. The list must
	/// not be empty, because list[0] would then be out of range.
	/// </summary>
	int GetNumber_List( ref List<int> list ,ref int index )
	{
		if ( index >= list.Count)
		{
			Shuffle_List(ref list);
			index = 0;
		}
		
		return list[index++];
	}

	/// <summary>
	/// Uses GUI.Label, so it has to be called during OnGUI; CSSceneTitle.Draw does this. A server
	/// label appears only for LOCAL, SMART and SMART_3YA_S.
	/// </summary>
	public void Draw_OnGUI()
	{
		if(IsView_Error)
		{
			GUI.Label(_posError, "Error: " + StrB.ToString());
		}
		
		GUI.Label(_posVersion, _version);
		switch(GlobalConfig.Instance.GetServerType())
		{
		case ServerType.LOCAL:
			GUI.Label(_posServer, "Local Server");
			break;
		case ServerType.SMART:
			GUI.Label(_posServer, "Smart Server");
			break;
		case ServerType.SMART_3YA_S:
            GUI.Label(_posServer, "3YaS Server");
            break;
		default:
			break;
		}
	}
    /// <summary>
    /// A negative id, a missing gauge window or a missing tip label leaves the text unchanged.
    /// Regex.Unescape turns escape sequences stored in the string, such as "\n", into real
    /// characters.
    /// </summary>
    public void Update_Tip_Loading( int num_Str)
    {
        if (num_Str < 0 || _window_Gauge_Loading == null)
        {
            return;
        }

        BitLabel tLabel = _window_Gauge_Loading.GetControlByType<BitLabel>("Loading_LBL_GameTip");

        if ( tLabel == null ) 
        {
            return;
        }

        tLabel.Text = System.Text.RegularExpressions.Regex.Unescape( StringManager.Instance.GetString_KR(num_Str) );
       
    }

    /// <summary>
    /// Loads the gauge prefab and shows a first tip. It sets the gauge maximum to 1 until
    /// Set_TotalCount_Bundle supplies the real bundle count, then registers Update_Progress as
    /// ResourceMgr's progress callback.
    /// </summary>
    void Add_LoadingBar()
    {
        string tString = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Prefabs/LoadingBar");

        _window_Gauge_Loading = GUIManager.Instance.AddGUIObjectWithFullPath(tString);

        Update_Tip_Loading(GetNumber_List(ref _list_text, ref _index_List_Text));

        Set_MaxValue_LodingGauge(1);

        ResourceMgr.Instance.Set_Progress(Update_Progress);
    }

    /// <summary>
    /// Passing null to Set_Progress unregisters Update_Progress after the gauge window has been
    /// removed.
    /// </summary>
    void Delete_LoadingBar()
    {
        GUIManager.Instance.DeleteGUIObject(_window_Gauge_Loading);

        _window_Gauge_Loading = null;

        ResourceMgr.Instance.Set_Progress(null);

    }

    /// <summary>
    /// Also resets the current value to 0. If the gauge window does not exist yet, the call does
    /// nothing, so the value is not kept for later.
    /// </summary>
    public void Set_MaxValue_LodingGauge( long maxValue )
	{
		if ( _window_Gauge_Loading != null ) 
		{
            BitGauge tGauge = _window_Gauge_Loading.GetControlByType<BitGauge>("Loading_GAU_MainDeco");

            if (tGauge != null)
            {
                tGauge.Max_Value = maxValue;
                tGauge.CurrentValue = 0;
            }
		}
	}
    /// <summary>
    /// Clamps the reported value to the gauge maximum, animates the gauge and writes a rounded
    /// percentage. For example, max 40 and value 10 gives "25% (10/40)", while value 50 is clamped
    /// to 40 and shows "100% (40/40)".
    /// </summary>
    void Update_Progress(long newValue)
    {
        if (_window_Gauge_Loading == null)
        {
            return;
        }

        BitGauge tGauge = _window_Gauge_Loading.GetControlByType<BitGauge>("Loading_GAU_MainDeco");

        BitLabel tLabel = _window_Gauge_Loading.GetControlByType<BitLabel>("Loading_LBL_CurLoad");

        if (tGauge == null || tLabel == null)
        {
            return;
        }

        float num_Max = tGauge.Max_Value;
        float num_NewValue = Mathf.Min((float)newValue, num_Max);

        tGauge.UpdateCurValueWithAni(0, 0, num_NewValue);

        int num_Per = Mathf.RoundToInt((num_NewValue / num_Max) * 100f);

        tLabel.Text = Mathf.Min(100, num_Per).ToString() + "% (" + num_NewValue.ToString() + "/" + num_Max.ToString() + ")";
    }

    /// <summary>
    /// Polled every four seconds by CSSceneTitle; the return value tells that coroutine whether to
    /// schedule another round.
    /// </summary>
    public bool Check_LoadingImage()
    {
        if( _isCanLoadingImage == true )
        {
            Load_LoadingImage(GetNumber_List(ref _list_Img, ref _index_List_Img));
            Update_Tip_Loading(GetNumber_List(ref _list_text, ref _index_List_Text));
        }
        return _isCanLoadingImage;
    }

    /// <summary>
    /// A converted path of "-" makes this return without changing anything. The first call creates
    /// the full-screen fade-in image, and later calls only swap the texture on its CS3DImage.
    /// </summary>
    void Load_LoadingImage( int index_Image )
    {
        string tString = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Image/Loading_" + string.Format("{0:00}", index_Image));

        if( tString != "-" )
        {
            if (_obj_Img_Loading == null)
            {
				_obj_Img_Loading = ResourceMgr.Instance.Load_3DImange_FadeIn(tString, 0, 0, 10, MainScreenController.DefaultXResolution, MainScreenController.DefaultYResolution, 0.1f, MainScreenController.ScaleFactor);
            }
            else
            {
                CS3DImage cs3d = _obj_Img_Loading.GetComponent<CS3DImage>();
                
                if (cs3d != null)
                {
                    cs3d.Set_TexTure(tString, true);
                }
            }
        }
    }
    /// <summary>
    /// Shows the first loading image, then adds GameClass images that fade out over two seconds:
    /// only the icon for DAUM_MOBILE servers on NSTORE, the text and icon for Korea servers, and
    /// none otherwise. Finally it adds the loading bar.
    /// </summary>
    public void Start_LoadingImg()
    {
        ServerType tServerType = GlobalConfig.Instance.GetServerType();

		Load_LoadingImage(GetNumber_List(ref _list_Img, ref _index_List_Img));
		float fFadeOutTime = 2.0f;
		if ( tServerType == ServerType.DAUM_MOBILE 
			|| tServerType == ServerType.DAUM_MOBILE_Test)
		{
			if ( GlobalConfig.Instance.StoreType == StoreType.NSTORE)
			{
				string tString = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Image/GameClass_Icon_15");

				// The icon sits 140 pixels left of the right edge of the default resolution and 10
				// pixels from the top.
				int imgXpos = MainScreenController.DefaultXResolution - 140;
				
                _obj_GameClass_Icon = ResourceMgr.Instance.Load_3DImange_FadeOut(tString, imgXpos, 10,-2, 0, 0 , fFadeOutTime, 1);
			}
			
		}
		else
		{
	        if ( GlobalConfig.Instance.IsKoreaServer() )
	        {
				string tString = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Image/GameClass_text");
				// Centres the text horizontally, shifted left by a scaled 289, and places it a
				// quarter of the way down, shifted by a scaled 40.
				int posX = MainScreenController.DefaultXResolution / 2 - (int)MainScreenController.GetXLength( 289 );
				int posY = MainScreenController.DefaultYResolution / 4 + ( int )MainScreenController.GetYLength( 40 );
				
				_obj_GameClass_Text = ResourceMgr.Instance.Load_3DImange_FadeOut( tString, posX, posY, -2, 0, 0 , fFadeOutTime, 1);

	            tString = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Image/GameClass_Icon");

				int imgXpos = MainScreenController.DefaultXResolution - 310;
				_obj_GameClass_Icon = ResourceMgr.Instance.Load_3DImange_FadeOut(tString, imgXpos, 10,-2, 0, 0 , fFadeOutTime, 1);
			  
	        }
		}


        Add_LoadingBar( );

    }
	public void Start_Login()
	{
		CSCameraManager.Instance.MainCamera_FadeIn(Color.black);
        Delete_LoadingBar();

        string tString = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/TitleSky/BGIllust_02");
		
		_boj_Image_Title = ResourceMgr.Instance.Load_3DImange_FadeIn(tString, 0, 0, 10, MainScreenController.DefaultXResolution, MainScreenController.DefaultYResolution, 1 ,1);
		
		tString = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Image/Title_CopyRight");
		
		_boj_Image_CopyRight = ResourceMgr.Instance.Load_3DImange_FadeIn(tString, 20, 690, -9, 308, 16 , 1,1);
        
		ServerType tType = GlobalConfig.Instance.GetServerType();
		string tStr_Img = null;
		if(tType == ServerType.DAUM_MOBILE
			|| tType == ServerType.DAUM_MOBILE_Test)
		{
			tStr_Img = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Image/startview_img_titlelogo_mobile");
		}
		else
		{
			tStr_Img = UIPathInfo.Instance.GetConvertPathByPlatfrom("StartView/Image/Title_Logo_01");
		}

		GlobalConfig.Instance.AddDebugString("Start_Login\n");


		if(tStr_Img != null)
        {

			_boj_Image_Logo = ResourceMgr.Instance.Load_3DImange_FadeIn(tStr_Img, 640 , 0, -7, 480, 298, 1,1);
			// The logo first shrinks to 0.1 scale over 0.1 s. After a further 1 s delay it grows
			// to 0.8 over 0.1 s, and OpenLoginUI runs only when that second tween completes. Both
			// tweens keep the logo's z scale.
			LeanTween.scale(_boj_Image_Logo, new Vector3(0.1f, 0.1f, _boj_Image_Logo.transform.localScale.z) , 0.1f).setEase(LeanTweenType.easeOutExpo).setOnComplete( ()=>{
				LeanTween.scale(_boj_Image_Logo,new Vector3(0.8f,0.8f,_boj_Image_Logo.transform.localScale.z) , 0.1f).setDelay(1f).setEase(LeanTweenType.easeOutExpo).setOnComplete( ()=> {
                    OpenLoginUI();
                });

			});

        }

	}

	/// <summary>
	/// With IsSkipLoginWindow set, smartphones do nothing here. The Windows client either clears
	/// IsESSOpened for DAUM_MOBILE servers or calls the web view's "GiveMeCode" JavaScript, and
	/// other platforms call the page's "GiveMeCode" through Application.ExternalCall. Otherwise,
	/// DAUM_TEST on phone or Windows and every other platform open window 5152, while the remaining
	/// phone and Windows cases open 5157.
	/// </summary>
	private void OpenLoginUI()
    {
		GlobalConfig.Instance.AddDebugString("OpenLoginUI\n");

        if ( GlobalConfig.Instance.IsSkipLoginWindow == true  )
        {
			if ( GlobalConfig.IsSmartPhone() )
			{
			}
			else if ( GlobalConfig.IsWinClient() )
			{
				ServerType tType = GlobalConfig.Instance.GetServerType();
				if(tType == ServerType.DAUM_MOBILE
					|| tType == ServerType.DAUM_MOBILE_Test)
				{
					CSPlayer.Instance.IsESSOpened = false;
				}
				else
				{
					WWebViewInterface.Instance.CallJavaScript("GiveMeCode", "The game says hello!");
				}
			}
			else
			{
				Application.ExternalCall("GiveMeCode", "The game says hello!");
			}
		
        }
        else
        {
			ServerType tType = GlobalConfig.Instance.GetServerType();
			if( GlobalConfig.IsSmartPhone() || GlobalConfig.IsWinClient() )
			{
				if (tType == ServerType.DAUM_TEST) 
				{					
					GUIManager.Instance.Open_5152_WIN_Login();
				}
				else
				{
					GlobalConfig.Instance.AddDebugString("1 Open_5157_WIN_LoginSelect\n");
					GUIManager.Instance.Open_5157_WIN_LoginSelect();
				}
				
			}
			else
			{
				GUIManager.Instance.Open_5152_WIN_Login();
			}

		}
		// Runs on every branch above.
		CSPlayer.Instance.IsESSOpened = false;
    }


	/// <summary>
	/// Stops the image rotation and destroys the loading image and GameClass objects. The gauge is
	/// left in place for Start_Login's Delete_LoadingBar to remove.
	/// </summary>
	public void Release_Loading()
	{
        _isCanLoadingImage = false;

        // Unity's bool conversion on an Object is false when it is null or already destroyed.
        if(_obj_Img_Loading)
        {
            Object.Destroy(_obj_Img_Loading);
        }

        if(_obj_GameClass_Icon)
        {
            Object.Destroy(_obj_GameClass_Icon);
        }
        if(_obj_GameClass_Text)
        {
            Object.Destroy(_obj_GameClass_Text);
        }

        _obj_Img_Loading = null;
        _obj_GameClass_Icon = null;
        _obj_GameClass_Text = null;
	}

	public void Release_Login()
	{
		// Length is cleared before Capacity because StringBuilder rejects a Capacity smaller than
		// Length; together the two lines empty the shared builder.
		StrB.Length = 0;
		StrB.Capacity = 0;
		
		IsView_Error = false;

		if(_boj_Image_Logo)
			Object.Destroy(_boj_Image_Logo);

		if(_boj_Image_CopyRight)
			Object.Destroy(_boj_Image_CopyRight);

		if(_boj_Image_Title)
			Object.Destroy(_boj_Image_Title);


		_boj_Image_Logo = null;
		_boj_Image_CopyRight = null;
		_boj_Image_Title = null;
	}

	/// <summary>
	/// Called from CSSceneTitle.Release; it releases the loading phase first and then the login
	/// phase.
	/// </summary>
	public void Release()
	{
        Release_Loading();

		Release_Login();
	}

}
