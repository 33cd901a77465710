/*
 * Collects shared client helpers on a lazily created singleton and in static methods: number and
 * date formatting, typed reads from Hashtable argument bags, and flags whose setters show or hide
 * UI. Server tick values become dates by building a DateTime from the ticks and adding 1600 years.
 * Setting BlockingState opens or removes the loading window, and removing it refreshes the main
 * HUD windows. Setting IsDisalbeDisPlay hides or restores HUD windows according to the player's
 * special state. IsDebug gates every diagnostic log here and in PlayerPrefsInfo.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using MelbeTra;
using System;
using LanvoTra;

public class CSUtils
{
	//과거 코드에 스트링 튜토리얼을 교체해야 해서 임시로 스트링을 넣었다.
	private string _tempString;
	/// <summary>
	/// Plain pass-through with no checks; it is null until first set.
	/// </summary>
	public string TempString {
		get {return _tempString;}
		set {_tempString = value;}
	}

	private static CSUtils instance;
	/// <summary>
	/// Created on first access and shared by every caller afterwards; the constructor does no work,
	/// so creation has no side effects.
	/// </summary>
	public static CSUtils Instance {
		get {
			if( instance == null )
				instance = new CSUtils();
			return instance;
		}
	}

	/// <summary>
	/// Reads the LOCAL_STRING_VALUE column of the LocalString CSV table for the row keyed by
	/// key_str.
	/// </summary>
	public static string GetLocalString(string key_str)
	{
		return CSVDataParser.Instance.GetCSVData( "LocalString", "LOCAL_STRING_VALUE", key_str );
	}

	/// <summary>
	/// GlobalVar.ErrorValue is shown as 0. The format groups thousands, so 1234567 prints as
	/// "1,234,567" under a comma-separated culture; the .## part never adds decimals to a long.
	/// </summary>
	public string GetString_Currency(long number)
	{
		if(number == GlobalVar.ErrorValue)
		{
			number = 0;
		}
		return string.Format("{0:#,0.##}", number);
	}

	/// <summary>
	/// Values below 1000, including every negative value, are returned unabbreviated. Before the
	/// one-decimal format, 0.05 is subtracted so the result is cut down rather than rounded up:
	/// 1999 gives 1.999 - 0.05 = 1.949, printed "1.9k", not "2.0k".
	/// </summary>
	public string GetKNumber(long number ) {
		double kNumber = 1000.0;
		double doubleValue = number;

		// k보다 낮으면
		if( doubleValue < kNumber )
			return number.ToString();

		// k임
		doubleValue /= kNumber;

		// Reached for 1,000 to 999,999; the value is now in thousands.
		if( doubleValue < kNumber )
			return string.Format("{0:f1}k", (doubleValue-0.05) );


		doubleValue /= kNumber;

		// Reached for 1,000,000 to 999,999,999; the value is now in millions.
		if( doubleValue < kNumber )
			return string.Format("{0:f1}m", (doubleValue-0.05) );

		// 1,000,000,000 and above fall through to null, so callers must handle a null result.
		return null;
	}

	// 0 ~ 으로 계산됨.
	static readonly long MaxConvertibleTicks = DateTime.MaxValue.AddYears(-1600).Ticks;

	/// <summary>
	/// Negative values and values above MaxConvertibleTicks (DateTime.MaxValue less 1600 years) are
	/// replaced by 0, giving 1601-01-01 00:00 instead of an exception; the cap keeps AddYears(1600)
	/// from passing DateTime.MaxValue.
	/// </summary>
	public static DateTime GetConvertedDateTimeFromLong(long value)
	{
		if (value < 0 || value > MaxConvertibleTicks)
		{
			value = 0;
		}
		DateTime convertedDateTime = new DateTime(value);
		convertedDateTime = convertedDateTime.AddYears(1600);
		
		return convertedDateTime;
	}


	/// <summary>
	/// Same 1600-year shift but with no range clamp, so a negative or too-large value throws
	/// ArgumentOutOfRangeException from the DateTime constructor or AddYears. Prints month/day and
	/// 24-hour time.
	/// </summary>
	public static string GetConvertedStrDateTimeFromLong(long value)
	{

		DateTime convertedDateTime = new DateTime(value);
		convertedDateTime = convertedDateTime.AddYears(1600);

		return string.Format("{0:MM/dd, HH:mm}", convertedDateTime );
	}

	/// <summary>
	/// Measures the time since the tick value against local DateTime.Now: whole days (capped at
	/// 100) plus StringManager text 3941044, else whole hours plus 3941045, else only 3941046. A
	/// span of 2 days 5 hours gives "2" plus the first text; 150 days gives "100". A future time
	/// makes the span negative and lands in the last branch.
	/// </summary>
	public static string GetConvertedGuildMeber_LastConnectedTime(long value)
	{
		string timeString = "";
		DateTime convertedDateTime = new DateTime(value);
		convertedDateTime = convertedDateTime.AddYears(1600);

		DateTime curTime = DateTime.Now;
		TimeSpan span = curTime - convertedDateTime;

		if( span.Days > 0 ) {
			timeString += (span.Days > 100 ? 100 : span.Days) + LanvoTra.StringManager.Instance.GetString_KR(3941044);
		}else if( span.Hours > 0 ) {
			timeString += span.Hours + LanvoTra.StringManager.Instance.GetString_KR(3941045);
		}  else {
			timeString += LanvoTra.StringManager.Instance.GetString_KR(3941046);
		}
		return timeString;
	}

	/// <summary>
	/// Month and day only; no range clamp, like the other string converters.
	/// </summary>
	public static string GetConvertedStrMMDDDateTimeFromLong(long value)
	{
		DateTime convertedDateTime = new DateTime(value);
		convertedDateTime = convertedDateTime.AddYears(1600);

		return string.Format("{0:MM/dd}", convertedDateTime );
	}
	/// <summary>
	/// Adds the four-digit year to the date and time format.
	/// </summary>
	public static string GetConvertedStrDateTimeFromLongYear(long value)
	{
		DateTime convertedDateTime = new DateTime(value);
		convertedDateTime = convertedDateTime.AddYears(1600);

		return string.Format("{0:yyyy/MM/dd, HH:mm}", convertedDateTime );
	}

	/// <summary>
	/// A boxed long is returned as is; any other value is unboxed as int, so a boxed short, double
	/// or string throws InvalidCastException, which is caught. A failed cast, a null value and a
	/// missing key all end in GlobalVar.NonSelectedValue. A null Hashtable throws before the try.
	/// </summary>
	public long GetIntPar( string key, Hashtable m_args)
	{
		if( m_args.Contains( key ) )
		{
			try {
			if( m_args[key].GetType() == typeof(long) )
				return (long)m_args[key];
			else
				{
				int temp = (int)m_args[key];
				return temp;
				}
			}
			catch ( System.Exception e )
			{

				// After this log, control falls through to the missing-key log below, so a failed
				// cast logs twice.
				if( IsDebug() ) Debug.Log( "CriticalError 정수형으로 변환 실패. " + key + " " + e.ToString() );

			}

		}

		if( IsDebug() ) Debug.Log( "CriticalError 없는 정수 파라미터 값을 요청 했음. " + key );
		return GlobalVar.NonSelectedValue;

	}

	/// <summary>
	/// Unboxing needs an exact float, so a boxed double or int fails the cast and yields -1.0f, the
	/// same result as a missing key; a stored -1.0f cannot be told apart from either.
	/// </summary>
	public float GetFloatPar( string key, Hashtable m_args)
	{
		if( m_args.Contains( key ) )
		{
			try {
			return (float)m_args[key];
			}
			catch ( System.Exception e )
			{
				
				if( IsDebug() ) Debug.Log( "CriticalError 실수형으로 변환 실패. " + key + " " + e.ToString()  );
			}
		}

		if( IsDebug() ) Debug.Log( "CriticalError 없는 실수형 파라미터 값을 요청 했음. " + key );
		return -1.0f;
		
	}

	/// <summary>
	/// A key stored with null yields null from the cast; a non-string value throws, is caught and
	/// also yields null, as does a missing key.
	/// </summary>
	public string GetStringPar(string key, Hashtable m_args)
	{
		if( m_args.Contains( key ) )
		{
			try {
			return (string)m_args[key];
			}
			catch ( System.Exception e )
			{
				
				if( IsDebug() ) Debug.Log( "CriticalError 스트링형으로 변환 실패. " + key + " " + e.ToString()  );
			}
		}
		
		if( IsDebug() ) Debug.Log( "CriticalError 없는 문자형 파라미터 값을 요청 했음. " + key );
		return null;
		
	}
	/// <summary>
	/// Hours come from TotalHours, so they do not wrap at 24: 1 day 2 h 5 min 3 s prints
	/// "26:05:03". Minutes and seconds are components, padded to two digits by d2.
	/// </summary>
	public string GetTimeStr( TimeSpan diffTime ) {
		return string.Format("{0:d2}:{1:d2}:{2:d2}", (int)diffTime.TotalHours, diffTime.Minutes, diffTime.Seconds );
	}


	/// <summary>
	/// Root object of the loading window while blocking is on; cleared by DeleteWaitingUI.
	/// </summary>
	GameObject m_blockObj;
	bool _blockingState = false;
	/// <summary>
	/// Only a change of value opens or removes the loading window, so repeated true sets never
	/// stack windows. Every set, changed or not, then refreshes the 5105_LBL_LoadingState label
	/// while the window exists; after a false set m_blockObj is null and nothing is refreshed.
	/// </summary>
	public bool BlockingState
	{
		set {
			if (_blockingState != value)
			{
				if( value){
					m_blockObj = AddWaitingUI();
				}
				else
				{
					DeleteWaitingUI();
				}
				_blockingState = value;	
			}
		//항상 컨텐츠 값 업데이트
		if (m_blockObj != null)
			{
				var textLabel	= GUIManager.Instance.GetControlByType<BitLabel>(m_blockObj, "5105_LBL_LoadingState");
				if (textLabel != null)
					GUIManager.Instance.UpdateContentsControl(textLabel);
			}
		}
		
		get {return _blockingState;}
	
	}

	bool _isHUDMainBtnState = false;
	/// <summary>
	/// Only a change from false to true asks SGTimer to run UpdateHUDMainBtnState after 0.8;
	/// setting false just stores the flag and makes no SGTimer call.
	/// </summary>
	public bool IsHUDMainBtnState
	{
		set {
			if (_isHUDMainBtnState != value)
			{
				if( value)
				{
					SGTimer.ReserveFunctions(0.8f, "UpdateHUDMainBtnState", null);
				}
				_isHUDMainBtnState = value;
			}
		}
		
		get {return _isHUDMainBtnState;}
		
	}


	//Waiting 이미지를 보여준다.	
	public GameObject AddWaitingUI()
	{		
		
		string UIPath = UIPathInfo.Instance.GetConvertPathByPlatfrom( "StartView/Prefabs/5105_WIN_LoadingState" );

		BitWindow win = GUIManager.Instance.AddGUIObjectWithFullPath(UIPath);
		// Returns the window's parent rather than the window; BlockingState keeps it in m_blockObj
		// to find the label.
		return win.transform.parent.gameObject;
	}

	//Waiting 이미지를 지운다.	
	public void DeleteWaitingUI()
	{		
		// Cleared first so BlockingState's label refresh skips the window being deleted.
		m_blockObj = null;
		
		string UIPath = UIPathInfo.Instance.GetConvertPathByPlatfrom( "StartView/Prefabs/5105_WIN_LoadingState" );

		GUIManager.Instance.DeleteGUIObject( UIPath, 0 );		

		UpdateMainScene();		
	}

	/// <summary>
	/// Refreshes the main HUD after loading ends: profile window, own building sprite, option
	/// window buttons and buff UI. On the two DALTANIA_MOBILE server types the option window path
	/// switches to the _Mobile prefab, so the buttons are updated on that variant.
	/// </summary>
	void UpdateMainScene()
	{
		GUIManager.Instance.UpdateContents( UIPathInfo.Instance.GetGUIPath( "GUI/CompulsoryGUI/HUDMainUI/5107_WIN_Profile" ));

		CSLocalMapViewController.Instance.MakeMyBuildingSprite();
		string UIPath_5148 = UIPathInfo.Instance.GetGUIPath( "GUI/CompulsoryGUI/HUDMainUI/5148_WIN_Option" );
		if( GlobalConfig.Instance.GetServerType() == ServerType.DALTANIA_MOBILE || GlobalConfig.Instance.GetServerType() == ServerType.DALTANIA_MOBILE_Test)
		{
			UIPath_5148 = UIPathInfo.Instance.GetGUIPath( "GUI/CompulsoryGUI/HUDMainUI/5148_WIN_Option_Mobile" );
		}
		BitWindow win =  GUIManager.Instance.FindGUIWindow( UIPath_5148 );
		GUIManager.Instance.Update_ButtonsOf5148_WIN_Option( win );

		// 피로도 및 버프 UI중에서 신인 환영 버프 UI를 추가하 거나 삭제 합니다.
		GUIManager.Instance.AddPlayerBuffUI();
		// For these two reentry messages, the window path is the MSGS_PREFAB column value followed
		// by the message ID, and that window's 161_BTN_Select button is enabled again if it was
		// disabled.
		if(MsgSystem.Instance.LastStr_MSGS_ID == "DSYS_DUNGEON_REENTRY" ||
		   MsgSystem.Instance.LastStr_MSGS_ID == "GWARSYS_REENTRY_WARNING" )
		{
			string str_MSGS_WIN = CSVDataParser.Instance.GetCSVData( "MsgSystem", "MSGS_PREFAB", MsgSystem.Instance.LastStr_MSGS_ID ) + MsgSystem.Instance.LastStr_MSGS_ID ;

			BitWindow Win = GUIManager.Instance.FindGUIWindow( str_MSGS_WIN );
			if( Win != null  )
			{
				BitButton OKBtn = Win.GetControlByType<BitButton>("161_BTN_Select");
				if(OKBtn != null  )
				{
					if( OKBtn.Enabled == false )
					OKBtn.Enabled = true;
				}
			}
		}
	}

	/// <summary>
	/// True in the editor and on the SMART, DALTANIA_TEST, JAPAN_TEST and DALTANIA_MOBILE_Test
	/// server types; false on all others.
	/// </summary>
	public static bool IsDebug()
	{
		// Unity Editor에서 실행한 것은 평가판/정식 구분 없이 모두 로그를 찍는다.
		if ( GlobalConfig.IsEditor( ) == true ) {
			return true;
		}
		
		//테스트 서버용
		ServerType servertype = GlobalConfig.Instance.GetServerType();
		if(servertype == ServerType.SMART 	 			||
		   servertype == ServerType.DALTANIA_TEST 			||
		   servertype == ServerType.JAPAN_TEST			||
		   servertype == ServerType.DALTANIA_MOBILE_Test)
		{			
			return true;		
		}

		return false;
	}

	bool _isDisplayLog = false;
	/// <summary>
	/// The getter forces the stored flag to false on DALTANIA, DALTANIA_TEST, CHINA, JAPAN,
	/// JAPAN_TEST and both DALTANIA_MOBILE types, overwriting any set value; only other server
	/// types return what was last set.
	/// </summary>
	public bool IsDisplayLog
	{
		get {
			ServerType serverType = GlobalConfig.Instance.GetServerType();
			if(serverType == ServerType.DALTANIA || serverType == ServerType.DALTANIA_TEST) _isDisplayLog = false;
			if(serverType == ServerType.CHINA || serverType == ServerType.JAPAN || serverType == ServerType.JAPAN_TEST) _isDisplayLog = false;
			if(serverType == ServerType.DALTANIA_MOBILE || serverType == ServerType.DALTANIA_MOBILE_Test) _isDisplayLog = false;

			return _isDisplayLog;
		}
		set{_isDisplayLog = value;
		}
	}

	bool _isDisalbeDisPlay = false;
	/// <summary>
	/// Acts only on a change: true hides the display through DisalbeAllDisplay, false restores it
	/// through EnableAllDisplay. Setting the same value again does nothing.
	/// </summary>
	public bool IsDisalbeDisPlay
	{
		get {return _isDisalbeDisPlay;}
		set {

			if (_isDisalbeDisPlay != value)
			{
				_isDisalbeDisPlay = value;
				if (value) {
					if ( IsDebug() ) Debug.Log( " IsDisalbeDisPlay setted true" );
					DisalbeAllDisplay();
				}
				else {
					if ( IsDebug() ) Debug.Log( " IsDisalbeDisPlay setted false" );
					EnableAllDisplay();
				}


			}
		}
		
	}

	//임시로 예외 처리 한다. 잘못 들어간 길드하우스에서 성을 찾아 들어가는 경우를 다시 체크 하기 위해 필요.
	bool _isTempDisplayGuildHouse = false;
	/// <summary>
	/// Raised by DisalbeAllDisplay on the guild house map and cleared by
	/// Update_TempGuildAgitUpdate.
	/// </summary>
	public bool IsTempDisplayGuildHouse
	{
		get {return _isTempDisplayGuildHouse;}
		set {_isTempDisplayGuildHouse = value;}
	}

	/// <summary>
	/// After the camera call, hides what belongs to the special state: HUD, buffs, mission view and
	/// both movement windows in NONE; the dungeon HUD (passing false) in DUNGEON; the same minus
	/// the area movement window in PERSONAL_SPACE. GUILD_HOUSE hides nothing here; on the guild
	/// house map it only raises IsTempDisplayGuildHouse for Update_TempGuildAgitUpdate.
	/// </summary>
	void DisalbeAllDisplay()
	{		
		//카메라를 확대시켜서 모든 UI를 안보이게 한다.
		CSCameraManager.Instance.Set_EnableDisPlay( true );

		if( CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.NONE)
		{
			GUIManager.Instance.DisableAllHUDUI();

			GUIManager.Instance.DisableAllPlayerBuffBuffUI();
			GUIManager.Instance.CloseMissionView();
			string str_5293_WIN = UIPathInfo.Instance.GetGUIPath( "GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario" );
			GUIManager.Instance.SetWindowEnable( str_5293_WIN, false );
			
			string str_5294_win = UIPathInfo.Instance.GetGUIPath( "GUI/UIMovement/5294_WIN_AreaMovement" );
			GUIManager.Instance.SetWindowEnable( str_5294_win, false );

			if( GlobalConfig.Instance.IsMobile() ) //현재 모바일에만 있음.
			{
				if ( IsDebug() ) Debug.Log( " DisalbeAllDisplay " );
				GUIManager.Instance.DeHighLightControlFromAllControl();
			}
		}
		else if( CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.DUNGEON)
		{
			GUIManager.Instance.DisableAllDungeonHUD(false);			
		}	
		else if( CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.PERSONAL_SPACE)
		{
			GUIManager.Instance.DisableAllHUDUI();
			GUIManager.Instance.CloseMissionView();
			GUIManager.Instance.DisableAllPlayerBuffBuffUI();

			string str_5293_WIN = UIPathInfo.Instance.GetGUIPath( "GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario" );
			GUIManager.Instance.SetWindowEnable( str_5293_WIN, false );
		}
		else if( CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.GUILD_HOUSE )
		{
			if(CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_House)// 사무실을 보여주는 지역이니 특별히 처리한다.
			{
				IsTempDisplayGuildHouse = true;
			}
		}			
	}

	/// <summary>
	/// Hides the HUD, mission view, buff UI and war scenario window as DisalbeAllDisplay does, then
	/// shows exactly one gold button on 5133_WIN_MainDeco_Top: ChaGold on CHINA, JpnGold on both
	/// JAPAN types, KorGold otherwise. The flag is cleared even when the window is not found.
	/// </summary>
	public void Update_TempGuildAgitUpdate()//임시 처리함.
	{
		GUIManager.Instance.DisableAllHUDUI();
		GUIManager.Instance.CloseMissionView();			
		GUIManager.Instance.DisableAllPlayerBuffBuffUI();
		string str_5293_WIN = UIPathInfo.Instance.GetGUIPath( "GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario" );
		GUIManager.Instance.SetWindowEnable( str_5293_WIN, false );

		//금장을 갱신 한다.
		string str_5133_WIN = UIPathInfo.Instance.GetGUIPath( "GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top" );
		BitWindow win = GUIManager.Instance.FindGUIWindow( str_5133_WIN );
		if( win != null  )
		{
			//web용 별도 이미지 출력
			switch( GlobalConfig.Instance.GetServerType() )
			{
			case ServerType.CHINA:
				win.SetVisibleControl<BitButton>("5133_BTN_ChaGold",true);
				win.SetVisibleControl<BitButton>("5133_BTN_JpnGold",false);
				win.SetVisibleControl<BitButton>("5133_BTN_KorGold",false);
				break;
			case ServerType.JAPAN:
			case ServerType.JAPAN_TEST:
				win.SetVisibleControl<BitButton>("5133_BTN_ChaGold",false);
				win.SetVisibleControl<BitButton>("5133_BTN_JpnGold",true);
				win.SetVisibleControl<BitButton>("5133_BTN_KorGold",false);
				break;
			default:
				win.SetVisibleControl<BitButton>("5133_BTN_ChaGold",false);
				win.SetVisibleControl<BitButton>("5133_BTN_JpnGold",false);
				win.SetVisibleControl<BitButton>("5133_BTN_KorGold",true);
				break;
			}
		}

		IsTempDisplayGuildHouse = false;
	}

	bool _isEnableInitHUD = false;
	/// <summary>
	/// Write-only; EnableAllDisplay reads the field and skips InitHUDMenu and buff UI restoration
	/// while it is true.
	/// </summary>
	public bool IsEnableInitHUD
	{
		set {_isEnableInitHUD = value;}		
	}

	/// <summary>
	/// Reverses DisalbeAllDisplay: after the camera reset, NONE rebuilds the HUD and reopens both
	/// movement windows, DUNGEON calls DisableAllDungeonHUD with true where hiding passed false,
	/// and PERSONAL_SPACE rebuilds the HUD. GUILD_HOUSE gets only the camera reset. On mobile the
	/// scenario window is refreshed again when the background is the scenario map.
	/// </summary>
	void EnableAllDisplay()
	{
		//카메라를 다시 시킨다.
		//상태에 따라서 hud를 다시 띄워 준다.
		CSCameraManager.Instance.Set_EnableDisPlay( false );
		
		if( CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.NONE)
		{
			if( _isEnableInitHUD == false)//만약 켜있지 않다면 - 객체가 비파괴라, 중복 생성되는 것을 막기 위해서 사용
			{
				
				GUIManager.Instance.InitHUDMenu();
				GUIManager.Instance.EnableAllPlayerBuffBuffUI();
			}
			
			string str_5293_WIN = UIPathInfo.Instance.GetGUIPath( "GUI/CompulsoryGUI/MovementUI/5293_WIN_GoToWarScenario" );
			GUIManager.Instance.SetWindowEnable( str_5293_WIN, true );
			CSLocalMapViewController.Instance.Update5293_WIN_GoToWarScenario();// 닫기버튼이 포함되어 있어서 다시 갱신해야 한다.

			string str_5294_WIN = UIPathInfo.Instance.GetGUIPath( "GUI/UIMovement/5294_WIN_AreaMovement" );
			GUIManager.Instance.SetWindowEnable( str_5294_WIN, true );
		}
		else if( CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.DUNGEON)
		{
			GUIManager.Instance.DisableAllDungeonHUD( true );			
		}	
		else if( CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.PERSONAL_SPACE)
		{
			if( _isEnableInitHUD == false)//만약 켜있지 않다면 - 객체가 비파괴라, 중복 생성되는 것을 막기 위해서 사용
			{
				GUIManager.Instance.InitHUDMenu();
				GUIManager.Instance.EnableAllPlayerBuffBuffUI();
			}
		}
		
		if(  GlobalConfig.Instance.IsMobile() )
		{
			if( CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Scenario )
			{
				//로컬맵 갱신
				CSLocalMapViewController.Instance.Update5293_WIN_GoToWarScenario();
			}
		}
	}
	//Mobile인지 사용자들이 확인 할 수 있는 문자열을 가지고 있다. - CS 팀 권유로 하드웨어 모델명을 보도록 변경되었다.
	public string GetSmartPhoneInfo()
	{
		// Built from SystemInfo: a platform label, then the device model for smartphones or the OS
		// for other platforms, then the OS or the graphics device name.
		string deviceString;

		if( GlobalConfig.IsSmartPhone() )
		{					
			deviceString = "Mobile" + ": " + SystemInfo.deviceModel + "   " + SystemInfo.operatingSystem;
		}
		else if(GlobalConfig.IsWebPlayer() )
		{
			deviceString = "Web" + ": " + SystemInfo.operatingSystem + "   " + SystemInfo.graphicsDeviceName; 
		}
		else
		{
			deviceString = "DeskTop" + ": " + SystemInfo.operatingSystem + "   " + SystemInfo.graphicsDeviceName; 
		}

		// Longer strings are cut to their first 254 characters; a 300-character string returns
		// 254.
		if(deviceString.Length > 256)
		{
			deviceString = deviceString.Substring(0, 254);
		}
		if(IsDebug()) 
		{
			Debug.Log("SystemInfo:" + deviceString);
		}
		return deviceString;
	}
}
