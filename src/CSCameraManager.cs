/*
 * Keeps one shared set of scene camera references and routes coordinate conversion, camera tweens,
 * shakes and fades through them. SetCamera must run after a scene loads: it finds the main, static
 * and effect cameras by object name and hands the main and static cameras to the mCam component.
 * The static camera does all screen/world conversions and the main camera object carries the
 * battle moves. The background camera object is supplied separately through SetBGCameraObject.
 * Release drops every reference, so SetCamera is needed again before any method that uses them.
 */
using System.Collections;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSCameraManager
{
    private static CSCameraManager _instance;
    private GameObject _mainCameraObject;
    private Camera _mainCamera;

    private GameObject _staticCameraObject;
    private Camera _staticCamera;
	
    private GameObject _effectCameraObect;

    private GameObject _bgCameraObject;

    private mCam _mCam;

    public CSCameraManager()
    {

    }

    /// <summary>
    /// Lazily created on first access; the constructor does no work, so nothing is usable until
    /// SetCamera has run.
    /// </summary>
    public static CSCameraManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CSCameraManager();
            }
            return _instance;
        }
    }

    public Camera MainCamera
    {
        get
        {
            return this._mainCamera;
        }
    }

    public mCam MCam
	{
		get
		{
			return this._mCam;
		}
	}

	/// <summary>
	/// Converts with the static camera but puts the caller's z back in place of the camera depth,
	/// so the result stays on the caller's layer.
	/// </summary>
	public Vector3 ConvertWorldToScreen(Vector3 vPos)
	{
        Vector3 v3Ret = _staticCamera.WorldToScreenPoint(vPos);
		v3Ret.z = vPos.z;

		return v3Ret;
	}

	public Vector3 ConvertScreenToWorld(Vector3 vPos)
	{
        Vector3 v3Ret = _staticCamera.ScreenToWorldPoint(vPos);
		v3Ret.z = vPos.z;

		return v3Ret;
	}

    /// <summary>
    /// Unlike the other conversions, z is passed as the camera distance and the world z that Unity
    /// computes is kept.
    /// </summary>
    public Vector3 GetWorldPosFromPixelPosNoRelative(float xPos, float yPos, float zPos)
    {
        return _staticCamera.ScreenToWorldPoint(new UnityEngine.Vector3(xPos, yPos, zPos));
    }
	/// <summary>
	/// 像素->世界座標
	/// </summary>
	/// <param name="go">指定物件</param>
	/// <param name="xPos">評估後的像素座標(遊戲運行中的長度)</param>
	/// <param name="yPos">評估後的像素座標(遊戲運行中的寬度)</param>
	/// <param name="zPos">遊玩於世界中的Z座標(通常為0)</param>
    public void SetGOPixelToWorldPos(GameObject go , int xPos , int yPos , int zPos)
    {
		float t_X_Screen = MainScreenController.GetXLength(xPos);
		float t_Y_Screen = MainScreenController.GetXLength(yPos);
		// The z value is both the conversion depth and, on the next line, the final world z of the
		// object.
		Vector3 _fixedPos = this._staticCamera.ScreenToWorldPoint(new Vector3(t_X_Screen,t_Y_Screen,(float)zPos));
		_fixedPos.z = (float)zPos; 
        go.transform.position = _fixedPos;
    }

    public void SetMouseGOPixelToWorldPos(GameObject go, int xPos, int yPos, int zPos)
    {
        // Takes raw screen pixels with no resolution scaling, which suits mouse or touch
        // positions.
        Vector3 _fixedPos = this._staticCamera.ScreenToWorldPoint(new Vector3((float)xPos , (float)yPos , (float)zPos));
        _fixedPos.z = (float)zPos;
        go.transform.position = _fixedPos;
    }
	/// <summary>
	/// 像素->世界座標
	/// </summary>
	/// <returns>世界座標</returns>
	/// <param name="xPos">原始X座標(1280x720)</param>
	/// <param name="yPos">原始Y座標(1280x720)</param>
	/// <param name="zPos">遊玩於世界中的Z座標</param>
    public Vector3 GetWorldPosFromPixelPos(int xPos, int yPos, int zPos)
    {
        // The scale factor is refreshed before CalculationSize maps the 1280x720 design
        // coordinates to the current screen, so a resolution change is reflected on every call.
        MainScreenController.Instance.SetScaleFactor();
		float length ;
		float width;
		MainScreenController.Instance.CalculationSize(xPos,yPos , out length , out width);
        Vector3 worldPos = _staticCamera.ScreenToWorldPoint(new UnityEngine.Vector3(length, width, (float)zPos));
        worldPos.z = (float)zPos;
        return worldPos;
    }

    public void ChangeOptionStaticCameraClearFlag(CameraClearFlags flag, Color? bgcolor)
    {
        this._staticCamera.clearFlags = flag;

        // A null colour keeps the camera's current background colour and only the clear flag
        // changes.
        if (bgcolor != null)
        {
            this._staticCamera.backgroundColor = (Color)bgcolor;
        }
    }

	public Vector3 GetMainCameraPosition()
	{
		return this._mainCamera.transform.position;
	}

	public void Attached_MainCamera(GameObject child)
	{
		// Does nothing if either object is null, including when SetCamera has not run yet.
		if(child == null || this._mainCameraObject == null) 
		{
			return;
		}

		child.transform.parent = this._mainCameraObject.transform;
		
	}

	public void Move_BSRangeMove1st_Type1(Vector3 posMainCamDest , float desXPos, float finMoveTime)
	{
		if(this._mainCameraObject == null || this._bgCameraObject == null )
		{
			return;
		}	

		// Both values scale with the battle speed factor, and the tween ends at finMoveTime. With
		// finMoveTime 1.0 and a factor of 1, the move lasts 0.25 and starts after 0.75; with a
		// factor of 2 both double, to 0.5 and 1.5.
		float time = 0.25f*CSBattleObjectMgr.Instance.BattleAccParameter;
		float delay = (finMoveTime-0.25f)*CSBattleObjectMgr.Instance.BattleAccParameter;

		LeanTween.move(this._mainCameraObject  , posMainCamDest , time  ).setDelay(delay).setEase(LeanTweenType.easeInOutCubic);
		LeanTween.moveX(this._bgCameraObject,desXPos,time).setDelay(delay).setEase(LeanTweenType.easeInOutCubic);
	}

	public void Move_ProcessBattleCameraOnNewTurn(Vector3 posMainCamDest , float desXPos)
	{
		if(this._mainCameraObject == null || this._bgCameraObject == null )
		{
			return;
		}	


		// Tweens still pending on either object, such as delayed moves from the previous turn, are
		// cancelled first so they cannot pull the camera away after this 0.25 second move.
		LeanTween.cancel(this._mainCameraObject);
		LeanTween.cancel(this._bgCameraObject);
		LeanTween.move(this._mainCameraObject , posMainCamDest , 0.25f).setEase(LeanTweenType.easeOutQuad);
		LeanTween.moveX(this._bgCameraObject,desXPos,0.25f).setEase(LeanTweenType.easeOutQuad);
	}

	public void Move_BSMeleeMove1st_Type1(Vector3 posMainCamDest , float bgCamMovePos, float ordMoveTime , float delayMoveTime)
	{
		if(this._mainCameraObject == null || this._bgCameraObject == null )
		{
			return;
		}	
		
		// The move starts 0.1 later and is 0.1 shorter, so it still finishes at delayMoveTime +
		// ordMoveTime. With ordMoveTime 0.5 and delayMoveTime 0.2 it runs for 0.4 after 0.3,
		// ending at 0.7, before the speed factor scales both.
		float time  = (ordMoveTime - 0.1f)*CSBattleObjectMgr.Instance.BattleAccParameter;
		float delay = (delayMoveTime+0.1f)*CSBattleObjectMgr.Instance.BattleAccParameter;

		LeanTween.move(this._mainCameraObject  , posMainCamDest , time  ).setDelay(delay).setEase(LeanTweenType.easeInQuad);
		LeanTween.moveX(this._bgCameraObject,bgCamMovePos,time).setDelay(delay).setEase(LeanTweenType.easeInQuad);
	}


	public void Move_Shake(Hashtable args)
	{
		if(this._mainCameraObject == null || this._bgCameraObject == null )
		{
			return;
		}	

		// The same iTween arguments go to both objects so the foreground and background shake
		// together.
		iTween.ShakePosition(this._mainCameraObject , args );
		iTween.ShakePosition(this._bgCameraObject   , args );
	}

    /// <summary>
    /// This and the next two methods go through _mCam and need SetCamera to have found it.
    /// </summary>
    public void SetLastTouchButton(bool flag)
    {
        this._mCam.SetLastTouchButton(flag);
    }

    public bool IsLastTouchButtoned()
    {
        return this._mCam.IsLastTouchButtoned();
    }

    public Vector3 GetLastTouchPosition()
    {
        return this._mCam.m_lastTouchPosition;
    }
	
	
    #region 此CheckPoint之後到SetCamera會呼叫
    private void SetMainCamera()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Set Main Camera");
        }
        GlobalConfig.Instance.AddDebugString("CameraManager SetMainCamera\n");
        this._mainCameraObject = GameObject.Find("Main Camera");
        if (this._mainCameraObject != null)
        {
            this._mainCamera = this._mainCameraObject.GetComponent<Camera>();

            this._mCam = this._mainCameraObject.GetComponent<mCam>();
        }
    }

    private void SetStaticCamera()
    {
		if( CSUtils.IsDebug() )
			Debug.Log("Set Static Camera");
		GlobalConfig.Instance.AddDebugString("Set Static Camera\n");
        // The static camera is found by object name. Without one, it falls back to the main
        // camera, so SetMainCamera has to run first.
        this._staticCameraObject = GameObject.Find("Static Camera");
        if( this._staticCameraObject != null )
        {
            this._staticCamera = this._staticCameraObject.GetComponent<Camera>();
        }
        else
        {
            this._staticCameraObject = this._mainCameraObject;
            this._staticCamera = this._mainCamera;
        }
    }

    private void SetEffectCameraObject()
    {
		if( CSUtils.IsDebug() )
			Debug.Log("Set EffectCamera");
		GlobalConfig.Instance.AddDebugString("Set EffectCamera\n");
		this._effectCameraObect = GameObject.Find("EffectCamera");
    }

    public void  SetCamera()
    {
        SetMainCamera();
        SetStaticCamera();
        SetEffectCameraObject();
		// mCam receives the final pair, which may be the main camera twice when the static camera
		// fell back.
		if(this._mCam != null) { this._mCam.SetCameras(this._mainCamera,this._staticCamera);}
    }


    public void SetBGCameraObject(GameObject objectCamera)
    {
        if (CSUtils.IsDebug())
        {
            if (objectCamera != null)
            {
                Debug.Log(objectCamera.name);
            }
            else { Debug.Log("is null");  }
        }

        this._bgCameraObject = objectCamera;

    }
    //*  為了「跨場景去控制第一「個」physical camera」    而不是 unity中的 Camera Component enable/disable 
    //*  目前程式架構為只有一個physical camera，用來顯示所有遊戲畫面
   	public void Set_EnableDisPlay(bool flag)
    {
		if( CSUtils.IsDebug() )
			Debug.Log("dead Set_EnableDisPlay");
        // Goes through the MCam property, so the main camera must have an mCam component.
        MCam.Set_EnableDisPlay_mCam(flag);
    }

    public void MainCamera_FadeIn(Color color)
    {
        MCam.MainCamera_FadeIn(color);
    }

    public void MainCamera_FadeOut()
    {
        MCam.MainCamera_FadeOut();
    }

    public GameObject Load_CS3dImageObject()
    {
        return MCam.DuplicateCS3DImageObject();
    }

	/// <summary>
	/// Only the references are cleared; the scene objects themselves are left alone.
	/// </summary>
	public void Release()
	{
        if (CSUtils.IsDebug())
        {
            Debug.Log("Release Cameras");
        }

        this._mainCameraObject = null;
		this._mainCamera = null;
        this._mCam = null;
		this._staticCameraObject = null;
		this._staticCamera = null;

        this._bgCameraObject = null;
        this._effectCameraObect = null;
	}
    #endregion
}
