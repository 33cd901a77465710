using System;

using LitJson;

/// <summary>
/// 應用程式版本資訊
/// </summary>
public class AppVersionInfo
{
	/// <summary>
	/// Every key is read without a presence check; a missing key or wrong JSON type throws from the
	/// constructor. Comment is never set here.
	/// </summary>
	public AppVersionInfo( JsonData jsonData )
	{
        Version_App = (int)jsonData["AppVersion"];
        Version_Text = (int)jsonData["TextDataBundleVersion"];
        ServerState = (int)jsonData["ServerState"];
        ShowMsg = (bool)jsonData["ShowMsg"];
		NoticeMsg = (string)jsonData["NoticeMsg"];
		AppUrl = (string)jsonData["AppUrl"];
		SubVersion_WinClient = (int)jsonData["SubWinClientVersion"];
	}
	/// <summary>
	/// 應用程式某版本
	/// </summary>
	public int Version_App{get;set;}
	public int SubVersion_WinClient{ get;set;}

	/// <summary>
	/// 文字資料版本
	/// </summary>
	public int Version_Text{get;set;}

	/// <summary>
	/// 伺服器狀態
	/// </summary>
	public int ServerState{get;set;}
	/// <summary>
	/// 統計資料上報註解
	/// </summary>
	public string Comment { get; set; }

	/// <summary>
	/// 是否顯示公告 true:顯示；false:不顯示
	/// </summary>
	public Boolean ShowMsg{get;set;}
	/// <summary>
	/// 公告訊息
	/// </summary>
	public string NoticeMsg { get; set; }
	/// <summary>
	/// 取APK的URL
	/// </summary>
	public string AppUrl{get;set;}

	~AppVersionInfo()
	{
		Version_App = 0;
		SubVersion_WinClient = 0;
		Version_Text = 0;
		ServerState = 0;
		ShowMsg = false;
		NoticeMsg = null;
		AppUrl = null;
	}
}
