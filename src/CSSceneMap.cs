using UnityEngine;
using LanvoTra.PlayerData;
using LanvoTra;

using MelbeTra;

/// <summary>
/// Map scene component: sets up the in-game managers and handles right-click and landscape rotation
/// every frame.
/// </summary>
public class CSSceneMap : CSSceneBase
{
#region UNITY Method
	protected override void Start()
	{
		Init();
	}
	
	protected override void Update()
	{
		//UI Key 입력 체크.		
		GUIManager.Instance.CheckInputKey();
		
		//BattleViewGUI touch
		if(GlobalConfig.IsSmartPhone())
		{
		}
		else
		{
			if(GlobalConfig.Instance.IsTestSmartUI)
			{

				if (Input.GetMouseButtonUp(1) ) 
				{
					CSCameraManager.Instance.MCam.OnMouseRightClickedInDungeon();
				}
			}
			else if(GlobalConfig.IsDeskTop() )
			{
				if (Input.GetMouseButtonUp(1) ) 
				{
				  CSCameraManager.Instance.MCam.OnMouseRightClickedInDungeon();
				}
			}
			
		}

		//단말기가 회전시 UI 처리
		switch(Input.deviceOrientation)
		{
		// Only the two landscape orientations are followed; portrait and flat readings keep the
		// current orientation.
		case DeviceOrientation.LandscapeRight:
			Screen.orientation = ScreenOrientation.LandscapeRight;
			break;
		case DeviceOrientation.LandscapeLeft:
			Screen.orientation = ScreenOrientation.LandscapeLeft;
			break;
		}
		

	}
	
	protected override void OnGUI()
	{
		//UI Draw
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
		base.Init();

		//self player check.
		CSPlayer.Instance.IsTitleScene = SceneName.SCN_Map;
		
		CSPlayer.Instance.PlayingSecCount = 0;
		
		//이기간동안 강제로 버튼 변경을 막기위한 참조.
		GUIManager.Instance.IsEnableRightHUD = false;

		TSingleton<CS2DAssetManager>.Instance.Init();
		CSNGUIManager.Instance.Init();
		CSNoticeManager.Instance.Init();
		CSContentsLogManager.Instance.Init();
		// pings the game server while the map scene lasts
		gameObject.AddComponent<CSPingGameServer>();
		// rebuilds the commander list when commanders come or go
		gameObject.AddComponent<CommanderListUpdator>();
		
		if(CSUtils.IsDebug())
		{
			Debug.Log("SCN_Map_SCamController Start ");
		}
		
		GUIManager.Instance.Init_HUDPath();
		GUIManager.Instance.InitMouseCursorImage();
		
		//scenecontroller game start
		CSSceneController.Instance.GameStart();
		
		//true이면 기존서버에서 변경점에 의한 리셋.
		if(GlobalConfig.Instance.ReqChangeServerState == true)
		{
			GlobalConfig.Instance.ReqChangeServerState = false;
		}
		
		//프로젝트가 5:4 로 되면서 해상도 체크 후, x  변화 길이를 구한다,
		//1152를 기준으로 잡지 않는 버전 16:10 이면 왼쪽 최대 좌표가 작아지게된다.
		BattleView.CameraXMaxPos = MainScreenController.GetXLength(BattleView.CameraXMaxPos);

		//ScreenParking 이 적용된 단말이라면 은 1280 작은 해상도 이다. 이건 10:7 비율이 아니기에 다르게 계산됨.
		if(MainScreenController.CurScreen_Width < 1000)
		{
			BattleView.XTransformIndent = 45.0f;
		}
		
		CSCameraManager.Instance.MCam.InitGameBGMinMaxValue(0f,MainScreenController.CurScreen_Width,0f,MainScreenController.CurScreen_Height);

		CSDungeonChannelMgr.Instance.InitDunChInven();

		// 게임 전환 시 마을 BGM 재생이 안되는 경우가 있기때문에 2초 딜레이주고 재생
		SGTimer.ReserveFunctions(2.0f, "PlayTownBGM", null);

	}
	
	protected override void Draw()
	{
		base.Draw();

		// The cursor is drawn only in the repaint pass; OnGUI also runs for input events, and
		// drawing there would draw it twice.
		if (Event.current.type == EventType.Repaint)
		{
			GUIManager.Instance.DrawChangeCursor();
		}
	}
	
	protected override void Release()
	{
		base.Release();
		
		CSNGUIManager.Instance.Release();
		CSNoticeManager.Instance.Release();
		CSContentsLogManager.Instance.Release();
	}
#endregion Methods
}
