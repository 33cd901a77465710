/*
 * Drives a main camera and a companion static camera: fade overlays through a child CS3DImage,
 * mouse-drag panning, pinch zoom, and turning clicks and taps into character touches or dungeon
 * troop moves. SetCameras must run first, because most methods dereference both cameras without a
 * null check. LateUpdate handles mouse clicks every frame and drag-pans only while the static
 * _isCameraSize flag is set. CheckTouchOnSmartPhoneUI is public and is not called from here. Touch
 * start positions saved in the Began phase are read again when the touch ends. SetViewRectOfCamera
 * fills MainCameraViewRect from the map state and zoom, and UpdateMainCamearaPosition clamps
 * camera moves against it.
 */
using UnityEngine;
using System;
using System.Collections;
using Zenmelix.Unity.Gui;
using LanvoTra.PlayerData;
using LanvoTra;

[Serializable]
public class mCam : MonoBehaviour
{
    /// <summary>
    /// Holds the bounds for the camera position. In the Jewel dungeon case, minY is the upper limit
    /// of y and maxY the lower limit, because the values stored there (-10 and -174) and the clamp
    /// in UpdateMainCamearaPosition are both written that way round. In every other map state, minY
    /// is the lower limit.
    /// </summary>
    public struct ViewRect
    {
        public float minX, maxX;
        public float minY, maxY;
    }

    #region Variables

    // 카메라 중간에 넣을 그림
    CS3DImage _cs3DImage = null;

    /// <summary>
    /// Each flag does two jobs. It keeps its coroutine's loop running, and it stops a second copy
    /// of that coroutine from starting. Starting one fade clears the other flag, so that other loop
    /// ends at its next check.
    /// </summary>
    bool _isMCameraFadeIn = false;
    bool _isMCameraFadeOut = false;

    //순서대로 main,GUI전용카메라
    private Camera _mainCamera = null;
    /// <summary>
    /// Kept at the same orthographic size as the main camera by the reset and zoom methods, and
    /// clamped to the same 60..100 range.
    /// </summary>
    private Camera _staticCamera = null;

    // 영역 초과화 체크
    private Vector3 _previousMousePosition = Vector3.zero;
    /// <summary>
    /// Preset positions. InitGameBGMinMaxValue sets them, and GetRightXPosition and
    /// GetBottomYPosition read them. The second preset is chosen in the GUILDWAR and GBATTLE_READY
    /// states.
    /// </summary>
    private Vector3 RightPosition = Vector3.zero;
    private Vector3 RightPosition2 = Vector3.zero;

    /// <summary>
    /// _isMouseDrag is set on button press and cleared on release. _isMouseMove latches once the
    /// pointer moves more than 4 pixels in one frame. Only then does Check_MousePosition pan the
    /// camera.
    /// </summary>
    private bool _isMouseDrag = false;
    private bool _isMouseMove = false;

    /// <summary>
    /// While true, a touch that ends returns before a GUI click is dispatched.
    /// </summary>
    bool _isLastTouchButton = false;

    /// <summary>
    /// Name of the GUI object under the finger when a touch began, or empty if the touch began off
    /// the UI. It is passed to GUIManager on release and click, so they can tie the release to
    /// where the touch started.
    /// </summary>
    public string beginTouchUIName = string.Empty;

    // 펀치 값 구하기
    private const float pinchTurnRatio = Mathf.PI / 2;
    /// <summary>
    /// Written by Calculate on each call and reset to zero at its start. A positive delta means the
    /// fingers moved apart.
    /// </summary>
    float pinchDistanceDelta;
    float pinchDistance;

    /// <summary>
    /// World point halfway between two fingers, captured when either finger begins. When zooming
    /// in, MoveCameraTwoTouches steps the camera toward it.
    /// </summary>
    Vector3 centerBetweenTwoFingers;

    // 메인 카메라 최소사이즈
    float AvailableMinMainCameraSize = 60.0f;
    /// <summary>
    /// Reused scratch vector for zoom moves. Its z stays -10, but
    /// UpdateMainCamearaPositionNoCollisionCheck overwrites the resulting z anyway.
    /// </summary>
    Vector3 CameraDelta = new Vector3(0, 0, -10.0f);

    private ViewRect MainCameraViewRect = new ViewRect();

    /// <summary>
    /// Screen position of the last single touch that began.
    /// </summary>
    public Vector2 m_lastTouchPosition = new Vector2();


    /// <summary>
    /// The -1500 sentinel lies far outside every view rect set in this class, so a tap-distance
    /// test against it fails. beginTouchPosition is the world point where a touch began off the UI.
    /// </summary>
    Vector3 beginTouchPosition = new Vector3(-1500.0f, -1500.0f, 0.0f);
    /// <summary>
    /// World point where a touch began on a GUI element. Small moves within 3 or 5 units of it are
    /// ignored as jitter.
    /// </summary>
    Vector3 beginTouchPositionOnUI = new Vector3(-1500.0f, -1500.0f, 0.0f);

    /// <summary>
    /// Calculate scales pinch deltas by pinchRatio. Deltas whose magnitude is minPinchDistance (2
    /// pixels) or less are zeroed as noise.
    /// </summary>
    float pinchRatio = 1.0f;
    float minPinchDistance = 2.0f;

    #endregion

    #region GetSet
    /// <summary>
    /// Static, so every instance shares it. It turns drag panning in LateUpdate on or off, and
    /// SetCameras clears it.
    /// </summary>
    private static bool _isCameraSize = false;
    public static void SetIsCameraSize(bool flag)
    {
        _isCameraSize = flag;
    }
    #endregion

    #region Init
    void Awake()
    {
        // GetComponentInChildren also searches this object itself. The fade methods use _cs3DImage
        // without a null check, so they need a CS3DImage to be found here.
        _cs3DImage = base.gameObject.transform.GetComponentInChildren<CS3DImage>();
        if (_cs3DImage != null)
        {
            _cs3DImage.Init();
        }
    }

    void OnEnable()
    {
        // OnDisable stops a running fade coroutine but leaves its flag set. That is how an
        // interrupted fade is detected here. Both flags are cleared before the restart because
        // MainCamera_FadeIn does nothing while _isMCameraFadeIn is still true.
        if (_isMCameraFadeIn == true || _isMCameraFadeOut == true)
        {
            // cs3d ui가 가려지는 case가 발생하니
            _isMCameraFadeIn = false;
            _isMCameraFadeOut = false;
            MainCamera_FadeIn(Color.black);
        }
    }


    void OnDisable()
    {
        // Stopping a coroutine by its string name only works for coroutines started by name, which
        // is how both fades are started.
        if (_isMCameraFadeIn == true)
            StopCoroutine("IEnumMainCameraFadeIn");
        if (_isMCameraFadeOut == true)
            StopCoroutine("IEnumMainCameraFadeOut");
    }

    /// <summary>
    /// Shows or hides the fade texture of the CS3DImage.
    /// </summary>
    public void Set_EnableDisPlay_mCam(bool flag)
    {
        _cs3DImage.SetActive_FadeTexture(flag);
    }

    /// <summary>
    /// Clears the fade-out flag so a running fade-out loop exits. A call made while a fade-in is
    /// already running does nothing.
    /// </summary>
    public void MainCamera_FadeIn(Color color)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("dead MainCamera_FadeIn");
        }

        _isMCameraFadeOut = false;
        if (_isMCameraFadeIn == false)
        {
            _isMCameraFadeIn = true;
            _cs3DImage.Set_FadeInTexture(true, color, CSColors.FadeInColorblack);
            StartCoroutine("IEnumMainCameraFadeIn");          
        }
    }

    /// <summary>
    /// After a 0.8 second hold, steps the fade once per frame until SetFadeInColor returns false.
    /// The loop also ends as soon as MainCamera_FadeOut clears the flag.
    /// </summary>
    IEnumerator IEnumMainCameraFadeIn()
    {
        yield return new WaitForSeconds(0.8f);

        while (_isMCameraFadeIn)
        {
            yield return null;

            if (!_cs3DImage.SetFadeInColor())
            {
                _isMCameraFadeIn = false;         
            }
        }
        
    }


    /// <summary>
    /// Mirrors MainCamera_FadeIn. It fades from FadeInColorblack to DisableColor and cancels any
    /// fade-in.
    /// </summary>
    public void MainCamera_FadeOut()
    {
        _isMCameraFadeIn = false;
        if (_isMCameraFadeOut == false)
        {
            _isMCameraFadeOut = true;
            _cs3DImage.Set_FadeInTexture(true, CSColors.FadeInColorblack, CSColors.DisableColor);
            StartCoroutine("IEnumMainCameraFadeOut");
        }
    }
    /// <summary>
    /// Same shape as the fade-in coroutine: a 0.8 second wait, then one SetFadeOutColor step per
    /// frame until it returns false or the flag is cleared.
    /// </summary>
    IEnumerator IEnumMainCameraFadeOut()
    {
        yield return new WaitForSeconds(0.8f);

        while (_isMCameraFadeOut)
        {
            yield return null;

            if (!_cs3DImage.SetFadeOutColor())
            {                
                _isMCameraFadeOut = false;
            }
        }
    }
    /// <summary>
    /// Clones the GameObject the CS3DImage sits on, or returns null if Awake found none.
    /// </summary>
    public GameObject DuplicateCS3DImageObject()
    {
        if (_cs3DImage != null)
        {
            return GameObject.Instantiate(_cs3DImage.gameObject) as GameObject;            
        }
        return null;
    }
    #endregion

    #region Update

    /// <summary>
    /// Click handling runs every frame. Drag panning runs only while SetIsCameraSize(true) is in
    /// effect.
    /// </summary>
    void LateUpdate()
    {
        CheckMouseClick();
        if (_isCameraSize)
        {
            Check_MousePosition();
        }
    }

    #endregion

    #region Function



    /// <summary>
    /// Must be called before the methods that dereference either camera. It also switches drag
    /// panning off.
    /// </summary>
    public void SetCameras(Camera mainCam, Camera staticCam)
    {
        _mainCamera = mainCam;
        _staticCamera = staticCam;

        _isCameraSize = false;    
    }

    /// <summary>
    /// Twice DefaultXResolution, scaled by 100 / orthographicSize. A size of 100 gives twice the
    /// resolution, and a size of 50 gives four times. A size of zero or less leaves the unscaled
    /// doubled value.
    /// </summary>
    public int GetMaxEdgeX()
    {
        int result = 0;

        result = MainScreenController.DefaultXResolution * 2;

        if (_mainCamera.orthographicSize > 0.0f)
        {
            float ratio = (float)result * (100.0f / _mainCamera.orthographicSize);
            result = (int)ratio;
        }
        
        return result;
    }

    //동적 카메라 위치 셋팅
    private void SetPosition(Vector3 position, float delay)
    {
        // Stops any running iTween on this object first, so two MoveTo tweens don't compete. The
        // tween moves this component's GameObject, not the main camera transform directly.
        iTween.Stop(base.gameObject);
        iTween.MoveTo(base.gameObject, iTween.Hash("position", position));
    }

    /// <summary>
    /// Tweens this object to the world origin, keeping z at -10.
    /// </summary>
    public void SetMainCamPosCenter()
    {
        Vector3 worldPos = new Vector3(0.0f, 0.0f, -10.0f);
        SetPosition(worldPos, 0.0f);
    }

    public void InitGameBGMinMaxValue( float minx ,float maxx ,float miny ,float maxy )
    {
        float cur_percent = 1.0f;
               
        // RightPosition goes back to the origin. With cur_percent at 1, RightPosition2 becomes
        // (320, -200).
        RightPosition = Vector3.zero;
        RightPosition2 = new Vector3(320.0f, -200.0f * cur_percent, 0);

    }

    /// <summary>
    /// Order matters. Tweens are stopped so none moves the camera afterwards, then the position and
    /// size are reset. The view rect comes last because its default case is derived from the
    /// orthographic size.
    /// </summary>
    public void InitMainCameraSizeAndPosition()
    {
        iTween.Stop(base.gameObject);
        CSCharacterObjectInfo.IsUpdateCamera = false;
        InitMainCameraPosition();
        InitMainCameraSize();
        SetViewRectOfCamera(_mainCamera);
    }

    public void InitMainCameraPosition()
    {
        // z is kept at -10 here and in every other method that sets the main camera position.
        _mainCamera.transform.position = new Vector3(0.0f, 0.0f, -10.0f);
    }

    /// <summary>
    /// Sets both cameras to 100, the same value GetMaxCameraSize returns. Sprites are rescaled by
    /// size / 100, which here is exactly 1.
    /// </summary>
    public void InitMainCameraSize()
    {               
        float value = 100.0f;
        _staticCamera.orthographicSize = value;
        _mainCamera.orthographicSize = value;

        CSCharacterObjectInfoManager.Instance.OnResizeAllSprite(_mainCamera.orthographicSize / 100.0f);
    }

    // 카메라 사이즈 조절
    public void SetStaticCameraSize(int size, float posX,float posY)
    {
        // The two-argument Vector3 constructor leaves z at 0.
        _staticCamera.transform.position = new Vector3( posX, posY);
        _staticCamera.orthographicSize = size;        
    }

    /// <summary>
    /// Restores the static camera to the origin and both cameras to size 100. Sprites and the view
    /// rect are left as they are.
    /// </summary>
    public void ReSetStaticCameraSize()
    {
        _staticCamera.transform.position = Vector3.zero;
        _staticCamera.orthographicSize = 100.0f;
        _mainCamera.orthographicSize = 100.0f;
    }


    /// <summary>
    /// Cancels any drag in progress. Check_MousePosition calls this on every frame the pointer is
    /// over a GUI or NGUI element.
    /// </summary>
    public void Temp_FreeMouseMove()
    {
        _isMouseDrag = false;
        _isMouseMove = false;
    }

    /// <summary>
    /// Pans the main camera opposite to the mouse drag. For example, with the previous pointer at
    /// (100,100) and the current one at (110,100), the distance is 10, which is over 4, so the move
    /// latches. The normalized direction (1,0) times 10 is subtracted from the camera position. The
    /// target is clamped and then approached by 40%.
    /// </summary>
    private void Check_MousePosition()
    {
        bool isNGUIUI = false;
        // UICamera.Raycast reports whether an NGUI widget is under the pointer.
        if (UICamera.Raycast(Input.mousePosition))
            isNGUIUI = true;

        // 현재 크기 있는 UI에서 터치중이면 안돼 그외에는 ㄱㅊ
        if (MelbeTra.GUIManager.Instance.GetRandomGUI(Input.mousePosition) != null || isNGUIUI == true)
            Temp_FreeMouseMove();

        if (Input.GetMouseButtonDown(0))
        {
            _isMouseDrag = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            _isMouseDrag = false;
            _isMouseMove = false;
        }

        if (_isMouseDrag)
        {
            // Vector2.Distance takes the Vector3s through an implicit conversion, so z is ignored.
            float distance = Vector2.Distance(_previousMousePosition, Input.mousePosition);
            if (distance > 4.0f) _isMouseMove = true;

            if (_isMouseMove)
            {
                Vector2 del = Input.mousePosition - _previousMousePosition;
                del.Normalize();

                // The pixel distance is used directly as world units, and the camera moves against
                // the drag direction.
                Vector3 delta = _mainCamera.transform.position - new Vector3(del.x, del.y) * distance;

                // The allowed ranges are x in [0, aspect*size] and y in [-size, 0]. At size 100
                // and aspect 1.6, x runs 0..160 and y runs -100..0.
                float edgeMinX = 0;
                float edgeMaxX = (_mainCamera.aspect * _mainCamera.orthographicSize);
                float edgeMinY = 0;
                float edgeMaxY = (_mainCamera.orthographicSize * -1);

                if (delta.x < edgeMinX)
                    delta.x = edgeMinX;
                else if (delta.x > edgeMaxX)
                    delta.x = edgeMaxX;

                if (delta.y > edgeMinY)
                    delta.y = edgeMinY;
                else if (delta.y < edgeMaxY)
                    delta.y = edgeMaxY;


                // Each frame covers 40% of the remaining gap to the clamped target, which smooths
                // the motion.
                _mainCamera.transform.position = Vector3.Lerp(_mainCamera.transform.position, delta, 0.4f);
            }
        }
        // Updated every frame, dragging or not, so the first drag frame measures from the previous
        // frame's pointer.
        _previousMousePosition = Input.mousePosition;


    }


    // 내 캐릭 움직인다거나 다른일 하고 있을때는
    public void CheckMouseClick()
    {
        // Clicks are ignored while the map is not in a movable state, and when the pointer is over
        // a GUIManager element or an NGUI widget.
        if ( !CSBackGroundViewController.Instance.IsMovableMapState() )
        {
            return;
        }

        // 현재 크기 있는 UI에서 터치중이면 안돼 그외에는 ㄱㅊ.
        if (MelbeTra.GUIManager.Instance.GetRandomGUI(Input.mousePosition) != null)
            return;

        if (UICamera.Raycast(Input.mousePosition))
            return;

        // On release, a 3D ray from the main camera is cast. A hit on an object with
        // CSCharacterObjectInfo is left alone here. Any other hit collider's object goes to
        // OnTouched.
        if (Input.GetMouseButtonUp(0))
        {
            // collision raycast
            Ray rayFere0 = _mainCamera.ScreenPointToRay(Input.mousePosition);

            RaycastHit hitInfoFere0;

            if (Physics.Raycast(rayFere0, out hitInfoFere0))
            {
                CSCharacterObjectInfo cds0 = (CSCharacterObjectInfo)hitInfoFere0.collider.gameObject.GetComponent(typeof(CSCharacterObjectInfo));

                if (cds0 != null)
                {
                    return;
                }

                CSCharacterObjectInfoManager.Instance.OnTouched(hitInfoFere0.collider.gameObject);
            }

        }
    }

    /// <summary>
    /// Maps 1 to y = 0, 2 to x = 0, 3 to x = 160 and 4 to y = -100, keeping the other axes. Any
    /// other value is ignored. It reads the main camera's position but tweens this object through
    /// SetPosition.
    /// </summary>
    public void Test_SetMovePosition(Int64 direct)
    {
        if (direct>0 && direct<=4)
        {
            switch (direct-1)
            {
                case 0:
                    SetPosition(new Vector3(_mainCamera.transform.position.x, 0, _mainCamera.transform.position.z), 1.2f);
                    break;
                case 1:
                    SetPosition(new Vector3(0, _mainCamera.transform.position.y, _mainCamera.transform.position.z), 1.2f);
                    break;
                case 2:
                    SetPosition(new Vector3(160, _mainCamera.transform.position.y, _mainCamera.transform.position.z), 1.2f);
                    break;
                case 3:
                    SetPosition(new Vector3(_mainCamera.transform.position.x, -100, _mainCamera.transform.position.z), 1.2f);
                    break;
                default: break;
            }            
        }
    }

    /// <summary>
    /// Only the sign of amount matters. Each call changes the size by 8. A positive amount shrinks
    /// the size, which zooms in, and the result is clamped to 60..100. For example, size 100 with
    /// amount 3 becomes 92, and size 64 with amount 1 would become 56 but is raised to 60.
    /// </summary>
    public void UpdateMainCameraSize(float amount)
    {
        float move_size = 8.0f;

        if (amount > 0)
        {
            amount = move_size;
        }
        else if (amount < 0)
        {
            amount = -move_size;
        }
        else
        {
            return;
        }

        // The static camera gets the same step and clamp, so the two cameras stay in step.
        float std_size = _staticCamera.orthographicSize - amount;
        std_size = Mathf.Max(AvailableMinMainCameraSize, std_size);
        _staticCamera.orthographicSize = Mathf.Min(GetMaxCameraSize(), std_size);

        float size = _mainCamera.orthographicSize - amount;
        size = Mathf.Max(AvailableMinMainCameraSize, size);
        _mainCamera.orthographicSize = Mathf.Min(GetMaxCameraSize(), size);

        if (_mainCamera.orthographicSize != size && size <= GetMaxCameraSize())
            CSCharacterObjectInfoManager.Instance.OnResizeAllSprite(_mainCamera.orthographicSize / size);

        // The view rect is rebuilt after the size change because the default case depends on the
        // size.
        SetViewRectOfCamera(_mainCamera);

        // Receives the normalized ±8, not the original amount.
        MoveCameraTwoTouches(amount, _mainCamera);
    }

    /// <summary>
    /// With a negative amount (zooming out), the camera snaps to the origin once the size is at
    /// least 80 (max minus 20). Otherwise it steps 8 units toward 0 on each axis that is
    /// off-centre. For example, x = -30 gives CameraDelta.x = +8, so x becomes -22.
    /// </summary>
    private void MoveCameraTwoTouches(float amount, Camera maincam)
    {
        if (amount < 0.0f)  // 팽창
        {
            amount = Mathf.Min(amount, -8.0f);

            if (maincam.orthographicSize >= (GetMaxCameraSize() - 20.0f))
            {
                maincam.transform.position = new Vector3(0, 0, -10.0f);
            }
            else
            {
                CameraDelta.x = 0.0f;
                CameraDelta.y = 0.0f;

                if (maincam.transform.position.x < 0.0f)
                {
                    CameraDelta.x -= amount;
                    CameraDelta.x = Mathf.Max(0.0f, CameraDelta.x);
                }
                else if (maincam.transform.position.x > 0.0f)
                {
                    CameraDelta.x += amount;
                    CameraDelta.x = Mathf.Min(0.0f, CameraDelta.x);
                }

                if (maincam.transform.position.y < 0.0f)
                {
                    CameraDelta.y -= amount;
                    CameraDelta.y = Mathf.Max(0.0f, CameraDelta.y);
                }
                else if (maincam.transform.position.y > 0.0f)
                {
                    CameraDelta.y += amount;
                    CameraDelta.y = Mathf.Min(0.0f, CameraDelta.y);
                }

                UpdateMainCamearaPositionNoCollisionCheck(CameraDelta);
            }
        }
        else    // 수축
        {
            // With a positive amount (zooming in), nothing moves at the minimum size. The exact
            // comparison holds because the clamp assigns exactly 60. Otherwise each axis steps 8
            // units toward the pinch centre. For example, camera x 50 and centre x 10 give
            // CameraDelta.x = -8.
            if (maincam.orthographicSize == AvailableMinMainCameraSize)
                return;

            CameraDelta.x = 0.0f;
            CameraDelta.y = 0.0f;

            if (maincam.transform.position.x > centerBetweenTwoFingers.x)
            {
                CameraDelta.x -= amount;
                CameraDelta.x = Mathf.Min(0.0f, CameraDelta.x);
            }
            else if (maincam.transform.position.x < centerBetweenTwoFingers.x)
            {
                CameraDelta.x += amount;
                CameraDelta.x = Mathf.Max(0.0f, CameraDelta.x);
            }

            if (maincam.transform.position.y > centerBetweenTwoFingers.y)
            {
                CameraDelta.y -= amount;
                CameraDelta.y = Mathf.Min(0.0f, CameraDelta.y);
            }
            else if (maincam.transform.position.y < centerBetweenTwoFingers.y)
            {
                CameraDelta.y += amount;
                CameraDelta.y = Mathf.Max(0.0f, CameraDelta.y);
            }

            UpdateMainCamearaPositionNoCollisionCheck(CameraDelta);
        }
    }

    // 각 인던, 아지트, 공성전의 main camera 뷰 포트 영역 셋팅
    private void SetViewRectOfCamera(Camera camera)
    {       
        // Guild house uses x 0..320 and y -200..0. Guild chaos uses x 0..160 and y -100..0. The
        // Jewel dungeon has its y bounds stored inverted. Otherwise the rect is centred on the
        // origin and shrinks as the size grows. At size 60, x spans ±64 (160-96) and y spans ±40.
        // At size 100, every bound is 0, which pins the camera to the origin.
        if (camera != null)
        {
            float maxX = 160.0f;
            float maxY = 100.0f;

            if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_House)
            {
                MainCameraViewRect.minX = 0.0f;
                MainCameraViewRect.minY = -200.0f;
                MainCameraViewRect.maxX = 320.0f;
                MainCameraViewRect.maxY = 0.0f;
            }
            else if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Guild_Chaos)
            {
                MainCameraViewRect.minX = 0.0f;
                MainCameraViewRect.minY = -100.0f;
                MainCameraViewRect.maxX = 160.0f;
                MainCameraViewRect.maxY = 0.0f;
            }
            else if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_Jewel_Dungeon)
            {
                MainCameraViewRect.minX = -2.0f;
                MainCameraViewRect.maxX = 408.0f;
                MainCameraViewRect.minY = -10.0f;
                MainCameraViewRect.maxY = -174.0f;
            }
            else
            {
                // 가로 세로 비율로 다시 계산
                float tempMinY = maxY - (maxY * (camera.orthographicSize / 100));
                float tempMinX = maxX - (maxX * (camera.orthographicSize / 100));

                MainCameraViewRect.minX = -tempMinX;
                MainCameraViewRect.minY = -tempMinY;
                MainCameraViewRect.maxX = tempMinX;
                MainCameraViewRect.maxY = tempMinY;

            }
        }
    }

    /// <summary>
    /// The rect is refreshed first so the clamp uses the current zoom. The camera only follows pos
    /// when isChangePos is false.
    /// </summary>
    public void SetSyncCharacterPos(UnityEngine.Vector3 pos, bool isChangePos)
    {

        SetViewRectOfCamera(_mainCamera);
        if (!isChangePos)
            UpdateMainCamearaPosition(pos);

    }

    // 새로운 시점(포지션 교체)
    private float GetRightXPosition()
    {
        // Uses the second preset in GUILDWAR or GBATTLE_READY, otherwise the first.
        if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.GUILDWAR || CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.GBATTLE_READY)
            return RightPosition2.x;
        return RightPosition.x;
    }
    /// <summary>
    /// Same state test as GetRightXPosition, returning the y component.
    /// </summary>
    private float GetBottomYPosition()
    {
        if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.GUILDWAR || CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.GBATTLE_READY)
            return RightPosition2.y;
        return RightPosition.y;
    }
    

    /// <summary>
    /// In the Jewel dungeon the target is clamped directly, with minY as the upper y bound.
    /// Elsewhere, each axis is clamped only on the side it moves toward, and an axis that doesn't
    /// move keeps its current value. For example, with x bounds ±64 and the camera at x 70, a
    /// target of 75 moves right and becomes 64. A target of 68 moves left and is kept as it is.
    /// </summary>
    public void UpdateMainCamearaPosition(Vector3 vTargetPos)
    {
        if (_mainCamera != null)
        {
            if (DungeonManager.Instance.GetDefaultDungeonType() == LanvoTra.DUNGEON_TYPE.JEWEL)
            {
                if (vTargetPos.x < MainCameraViewRect.minX)
                    vTargetPos.x = MainCameraViewRect.minX;
                else if (vTargetPos.x > MainCameraViewRect.maxX)
                    vTargetPos.x = MainCameraViewRect.maxX;

                if (vTargetPos.y > MainCameraViewRect.minY)
                    vTargetPos.y = MainCameraViewRect.minY;
                else if (vTargetPos.y < MainCameraViewRect.maxY)
                    vTargetPos.y = MainCameraViewRect.maxY;

                vTargetPos.z = -10.0f;
                _mainCamera.transform.position = vTargetPos;
            }
            else
            {
                float x = 0.0f;
                float y = 0.0f;

                float disOfDraggedX = (_mainCamera.transform.position.x - vTargetPos.x);

                if (disOfDraggedX > 0.0f)
                {
                    if (vTargetPos.x > MainCameraViewRect.minX)
                        x = vTargetPos.x;
                    else
                        x = MainCameraViewRect.minX;
                }
                else if (disOfDraggedX < 0.0f)
                {
                    if (vTargetPos.x < MainCameraViewRect.maxX)
                        x = vTargetPos.x;
                    else
                        x = MainCameraViewRect.maxX;
                }
                else
                {
                    x = _mainCamera.transform.position.x;
                }


                float disOfDraggedY = (_mainCamera.transform.position.y - vTargetPos.y);

                if (disOfDraggedY < 0.0f)
                {
                    if (vTargetPos.y < MainCameraViewRect.maxY)
                        y = vTargetPos.y;
                    else
                        y = MainCameraViewRect.maxY;
                }
                else if (disOfDraggedY > 0.0f)
                {
                    if (vTargetPos.y > MainCameraViewRect.minY)
                        y = vTargetPos.y;
                    else
                        y = MainCameraViewRect.minY;
                }
                else
                {
                    y = _mainCamera.transform.position.y;
                }

                vTargetPos.x = x;
                vTargetPos.y = y;
                vTargetPos.z = -10.0f;
                _mainCamera.transform.position = vTargetPos;
            }
        }
    }
    /// <summary>
    /// Relative move that still passes through the view-rect clamp.
    /// </summary>
    public void UpdateMainCamearaPosition2(Vector3 deltaPos)
    {
        if (_mainCamera != null)
        {
            // 캐릭터 달려가는 뷰 한번씩 끊김.
            Vector3 targetPos = _mainCamera.transform.position + deltaPos;
            UpdateMainCamearaPosition(targetPos);
        }
    }

    /// <summary>
    /// Relative move with no clamping, used by the zoom steps. z is forced to -10 because deltaPos
    /// may carry its own z.
    /// </summary>
    public void UpdateMainCamearaPositionNoCollisionCheck(Vector3 deltaPos)
    {
        if (_mainCamera != null)
        {
            // 캐릭터 달려가는 뷰 한번씩 끊김.
            Vector3 targetPos = _mainCamera.transform.position + deltaPos;
            targetPos.z = -10.0f;
            _mainCamera.transform.position = targetPos;
        }
    }

    /// <summary>
    /// Fixed upper zoom bound. It matches the size that InitMainCameraSize and
    /// ReSetStaticCameraSize apply.
    /// </summary>
    private float GetMaxCameraSize()
    {
        return 100.0f;
    }

    /// <summary>   메인 카메라에서 얼만큼 해당 픽셀 위치가 실제 설계도에서의 위치인지 <para/> :: pos = 마우스 위치로 줄 것</summary>
    public Vector3 GetGlobalMousePosition(Vector3 pos)
    {
        // Converts the screen point to the world, adds the camera's world position once more, and
        // converts back to screen pixels. With the camera at the origin, x and y come back
        // unchanged. Without a main camera, it returns the raw mouse position.
        if (_mainCamera != null)
        {
            Vector3 worldPos = _mainCamera.ScreenToWorldPoint(pos);
            worldPos += _mainCamera.transform.position;
            return _mainCamera.WorldToScreenPoint(worldPos);

        }
        return Input.mousePosition;
    }

    /// <summary>
    /// Handles a tap or right click as a troop move in the default dungeon. It does nothing when
    /// the map is not movable, the pointer is over Zenmelix or NGUI UI, there is no default
    /// dungeon, or the player's troop has no local object.
    /// </summary>
    public void OnMouseRightClickedInDungeon()
    {
        if (!CSBackGroundViewController.Instance.IsMovableMapState())
        {
            return;
        }

        if (MelbeTra.GUIManager.Instance.GetRandomGUI(Input.mousePosition) != null)
            return;

        if (UICamera.Raycast(Input.mousePosition))
            return;

        // Any selected build object is deselected before the move target is worked out, even if
        // the method returns early afterwards.
        CSCharacterObjectInfoManager.Instance.DeselectBuildObj();

        // 기본인던
        LanvoTra.PlayerData.Dungeon default_dun = DungeonManager.Instance.GetDefaultDungeon();
        if (default_dun == null)
            return;

        // 기본 인던에 플레이어 TO가 있나 체크
        LanvoTra.PlayerData.DunTroopsObject player_to = default_dun.GetDunTroopsObject(DungeonManager.Instance.PlayerTOID);
        // GOLocal에 기본인던으로 이동중인 플레이어의 GameObject를 가져옴.
        GameObject player_localGO = CSLocalMapViewController.Instance.GetInDunObject(player_to);
               
        if (player_localGO == null)
            return;

        // 여전사 현재 월드 위치를 구한다.
        Vector3 v3FerePos_World = player_localGO.transform.position;

        Vector3 GlobalTouchPosition = Input.mousePosition;
        // On phones the first touch is used, so at least one active touch is required here.
        if (GlobalConfig.IsSmartPhone())
        {
            GlobalTouchPosition.x = Input.GetTouch(0).position.x;
            GlobalTouchPosition.y = Input.GetTouch(0).position.y;
        }
        GlobalTouchPosition = GetGlobalMousePosition(GlobalTouchPosition);

        // World target of the tap. The line test below uses it as the destination.
        Vector3 vDrag_World = CSCameraManager.Instance.GetWorldPosFromPixelPosNoRelative(GlobalTouchPosition.x, GlobalTouchPosition.y, GlobalTouchPosition.z);

        int touchX = (int)GlobalTouchPosition.x;
        int touchY = MainScreenController.DefaultYResolution - (int)GlobalTouchPosition.y;

        int standardX = MainScreenController.DefaultXResolution;
        int standardY = MainScreenController.DefaultYResolution;


        if (CSPlayer.Instance.GetCurSpecialState() == LanvoTra.SPECIALSTATE.GUILDWAR)
        {
            standardX *= 2;       // 그냥 2배 스케일링 되는 텍스쳐로 값을 두배
            standardY *= 2;

            if (_mainCamera.orthographicSize > 0.0f)
            {
                float ratio1 = (float)standardX * (100.0f / _mainCamera.orthographicSize);
                float ratio2 = (float)standardY * (100.0f / _mainCamera.orthographicSize);

                standardX = (int)ratio1;
                standardY = (int)ratio2;
            }
        }
        else if (CSPlayer.Instance.GetCurSpecialState() == LanvoTra.SPECIALSTATE.GBATTLE_READY)
        {
            standardX *= 2;
            standardY *= 2;

            if (_mainCamera.orthographicSize > 0.0f)
            {
                float ratio1 = (float)standardX * (100.0f / _mainCamera.orthographicSize);
                float ratio2 = (float)standardY * (100.0f / _mainCamera.orthographicSize);

                standardX = (int)ratio1;
                standardY = (int)ratio2;
            }
        }

        float tempX, tempY;
        // The touch point in default-resolution coordinates, with z 7. It becomes the target when
        // the path is clear.
        MainScreenController.Instance.GetDefaultResolutionPoint(GlobalTouchPosition.x, GlobalTouchPosition.y, out tempX, out tempY);

        Vector3 vDrag_More = new Vector3(tempX, tempY, 7.0f);

        bool isReqeustMove;
        // A blocked path, or a target within 4 units of the troop, goes to the second handler with
        // the possibly adjusted destination and the request flag. A clear path sends the
        // default-resolution point instead.
        if (IsLineCollistionDetection2(default_dun.GetMode(), v3FerePos_World, ref vDrag_World, out isReqeustMove))
        {            
            CSPlayer.Instance.OnRightClickedInDungeon2(GlobalTouchPosition, vDrag_World, isReqeustMove);
        }
        else
        {
            CSPlayer.Instance.OnRightClickedInDungeon(GlobalTouchPosition, vDrag_More,true);
        }

    }

    private bool IsCollistionDetection(Vector3 mousePosition, out RaycastHit hit)
    {
        if (_staticCamera != null)
        {
            // Casts a 3D ray from the static camera. On a miss, hit is set to a default RaycastHit
            // so the out parameter is always assigned.
            Ray ray = _staticCamera.ScreenPointToRay(mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                return true;
            }                
        }

        hit = new RaycastHit();
        return false;
    }

    public static bool IsLineCollistionDetection(Vector3 src, Vector3 des)
    {
        // The Vector3 points convert to Vector2 for Physics2D.Linecast, so the z value does not
        // reach the cast. The mask 256 selects layer 8 only.
        src.z = 11.0f;
        des.z = 11.0f;

        int OBSTACLE_LAYER = 256;
        RaycastHit2D hit = Physics2D.Linecast(src, des, OBSTACLE_LAYER);

        if ( hit.collider!= null )
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Anchor points per dungeon type. They are declared as Vector2, so the z of 11 is dropped. A
    /// blocked start point is pushed toward the matching anchor.
    /// </summary>
    static Vector2 _v2FixPos_Agit = new Vector3(160.0f, -100.0f, 11.0f);
    static Vector2 _v2FixPos_Dun  = new Vector3(-100.0f, -50.0f, 11.0f);

    static Vector2 _v2FixPos_GWar_Left = new Vector3(-100.0f, -40.0f, 11.0f);
    static Vector2 _v2FixPos_GWar_Right = new Vector3(100.0f, -40.0f, 11.0f);

    /// <summary>
    /// Returns false only when the straight path is clear. Returns true when the target is within 4
    /// units, leaving des unchanged and the flag false. It also returns true when an obstacle is
    /// hit, and des and isReqeustMove are then adjusted by the distance to the hit.
    /// </summary>
    public static bool IsLineCollistionDetection2(LanvoTra.DUNGEON_TYPE dunType, Vector3 src, ref Vector3 des, out bool isReqeustMove )
    {
        // 요청하는지 여부
        isReqeustMove = false;

        // 가깝다면 걍 패스
        if (Vector2.Distance(des, src) < 4.0f)
            return true;
        

        src.z = 11.0f;
        des.z = 11.0f;

        int OBSTACLE_LAYER = 256;        
        RaycastHit2D hit = Physics2D.Linecast(src, des, OBSTACLE_LAYER);

        if (hit.collider != null)
        {
            // A hit at distance 0 is a hit at the start point. The push direction runs from the
            // hit point to the anchor for this dungeon type. For a type not listed, posDiff stays
            // zero, Normalize keeps it zero, and des ends up at src.
            if ( hit.distance == 0.0f )
            {
                // 막힌 장소임을 알림. 최대한 다가가기.

                Vector3 posDiff = Vector3.zero;
                switch ( dunType )
                {
                    case LanvoTra.DUNGEON_TYPE.AGIT:
                        posDiff = _v2FixPos_Agit - hit.point;
                        break;
                    case LanvoTra.DUNGEON_TYPE.GWAR:
                        {
                            posDiff = (hit.point.x < 0.0f? (_v2FixPos_GWar_Left - hit.point): (_v2FixPos_GWar_Right - hit.point));
                        }
                        break;
                    case LanvoTra.DUNGEON_TYPE.NORMAL:
                        posDiff = _v2FixPos_Dun - hit.point;
                        break;
                }

                


                // 이동불가
                posDiff.Normalize();
                // Tries 10, 20, 30 and 40 units along the direction and stops at the first point
                // outside the hit collider. If all four overlap, des is left at 40 units.
                for (int i = 10; i < 50; i += 10 )
                {
                    des = src + posDiff * i;
                    if (hit.collider.OverlapPoint(des) == false )
                    {
                        break;
                    }
                }


                // 요청임을 알림.
                isReqeustMove = true;
     
            }
            else if ( hit.distance > 10.0f )
            {
                // 점유상태
                des = hit.point + hit.normal;
                isReqeustMove = true;
            }

            return true;
        }
        return false;
    }


    // 여긴 두손가락 및 전체적인 터치스크린 터치
    public bool CheckTouchOnSmartPhoneUI()
    {
        // Only single touches are handled. Returns true when GUIManager took the touch: a drag
        // release, a drag start, or a click on a GUI target. Returns false when the world tap was
        // handled or nothing took the touch.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.touches[0];

            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {

                m_lastTouchPosition = touch.position;
                MelbeTra.GUIManager.Instance.DeleteAllToolTip();

                GameObject randomUi = MelbeTra.GUIManager.Instance.GetRandomGUI(touch.position);
                bool isNGUIUI = false;
                if (UICamera.Raycast(touch.position))
                    isNGUIUI = true;

                // A touch over an NGUI widget but no GUIManager element matches neither branch.
                // The begin positions and UI name then keep their previous values.
                if (randomUi == null && isNGUIUI == false)
                {
                    beginTouchPosition = _mainCamera.ScreenToWorldPoint(touch.position);
                    beginTouchUIName = string.Empty;
                }
                else if (randomUi != null)
                {
                    // Starting on a GUI element invalidates the world begin point, so this touch
                    // cannot later count as a world tap.
                    SetLastTouchButton(false);
                    InitBeginTouchPosition();
                    beginTouchUIName = randomUi.name;
                    beginTouchPositionOnUI = _mainCamera.ScreenToWorldPoint(touch.position);
                }
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("CheckTouchOnSmartPhoneUI TouchPhase.Ended");
                }

                MelbeTra.GUIManager.Instance.ClearSGButton();
                ClickType clickType = ClickType.MouseLeft;
                if (Input.touchCount > 1)
                {
                    clickType = ClickType.MouseRight;
                }                
                
                // A drag in progress is ended here. If no GUI object receives it, the player's
                // drag state is released.
                if (CSPlayer.Instance.CurMouseState == CSPlayer.MouseState.Drag)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("CheckTouch MouseReleased count =  " + Input.touchCount);
                    }
                    GameObject goReceive = MelbeTra.GUIManager.Instance.MouseReleased(ClickType.MouseReleased, touch.position, Event.current, beginTouchUIName);
                    if (goReceive == null)
                        CSPlayer.Instance.ReleaseDragState();

                    MelbeTra.GUIManager.Instance.DeleteAllToolTip();
                    return true;
                }

                Vector2 vTouchPos = touch.position;

                if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.GUILDWAR || CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.GUILDWAR_BATTLE || CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.GBATTLE_READY)
                {
                    Vector3 endDragPosition = _mainCamera.ScreenToWorldPoint(touch.position);

                    // In the guild war states, a release within 5 world units of where the touch
                    // began counts as a dungeon move. It goes through CSCameraManager's MCam, and
                    // the world-tap check below still runs afterwards.
                    if (IsInRange(beginTouchPosition, endDragPosition, 5.0f))
                        CSCameraManager.Instance.MCam.OnMouseRightClickedInDungeon();
                }

                // A tap that hit a world object ends the handling without a GUI click.
                if (CheckTouchEndedOnSP(touch.position))
                {
                    return false;
                }

                if (IsLastTouchButtoned())
                {
                    return false;
                }
                GameObject targetObj = MelbeTra.GUIManager.Instance.MouseClicked(clickType, vTouchPos, Event.current, beginTouchUIName);
                if (targetObj != null)
                    return true;
            }
            else if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                ClickType clickType = ClickType.MouseLeft;
                // A draggable GUI element under the finger starts a GUI drag once the finger
                // leaves a radius of 3 units around where the touch began on the UI.
                BitControl goDrag = MelbeTra.GUIManager.Instance.CheckTouchDrag(clickType, touch.position, Event.current);
                if (goDrag != null)
                {
                    Vector3 endDragPosition = _mainCamera.ScreenToWorldPoint(touch.position);
                    if (IsInRange(beginTouchPositionOnUI, endDragPosition, 3.0f) == true)
                    {
                        return false;
                    }

                    MelbeTra.GUIManager.Instance.DeleteAllToolTip();
                    MelbeTra.GUIManager.Instance.MouseDragStart(goDrag, goDrag.Parent);
                    return true;
                }
                else     // no draged ui
                {
                    if (CSPlayer.Instance.GetCurSpecialState() == LanvoTra.SPECIALSTATE.INAGIT)
                    {
                        bool isNGUIUI = false;
                        if (UICamera.Raycast(touch.position))
                            isNGUIUI = true;

                        if (MelbeTra.GUIManager.Instance.GetRandomGUI(touch.position) == null &&
                            isNGUIUI == false)
                        {
                            // Inside the agit, dragging off the UI pans the camera by minus half
                            // the pixel delta, through the clamped move. For example, a finger
                            // moving 20 pixels right moves the camera 10 units left.
                            float speedFactor = 0.5f;

                            Vector2 deltaPos = touch.deltaPosition;
                            Vector3 deltaMove = new Vector3(-deltaPos.x * speedFactor, -deltaPos.y * speedFactor, 0);
                            UpdateMainCamearaPosition2(deltaMove);
                        }
                        else
                        {
                            Vector3 endDragPosition = _mainCamera.ScreenToWorldPoint(touch.position);
                            if (IsInRange(beginTouchPositionOnUI, endDragPosition, 3.0f) == true)
                            {
                                return false;
                            }
                            MelbeTra.GUIManager.Instance.DeleteAllToolTip();
                        }
                    }
                    else
                    {
                        Vector3 endDragPosition = _mainCamera.ScreenToWorldPoint(touch.position);
                        if (IsInRange(beginTouchPositionOnUI, endDragPosition, 5.0f) == true)
                        {
                            return false;
                        }

                        MelbeTra.GUIManager.Instance.DeleteAllToolTip();
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Compares in the x-y plane only and uses a strict test: a distance exactly equal to diff is
    /// out of range.
    /// </summary>
    private bool IsInRange(Vector3 beginTouchPosition, Vector3 CurTouchPosition, float diff)
    {
        beginTouchPosition.z = 0.0f;
        CurTouchPosition.z = 0.0f;

        float disDiff = Vector3.Distance(beginTouchPosition, CurTouchPosition);
        if (disDiff < diff)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Only x and y are reset. The sentinel makes the 10-unit test in CheckTouchEndedOnSP and the
    /// 5-unit test in CheckTouchOnSmartPhoneUI fail.
    /// </summary>
    private void InitBeginTouchPosition()
    {
        beginTouchPosition.x = -1500.0f;
        beginTouchPosition.y = -1500.0f;
    }
    /// <summary>
    /// Counts the touch as a world tap only outside BATTLE, with no message dialog open, off the
    /// UI, and within 10 world units per axis of the begin point. Unlike CheckMouseClick, a
    /// character hit receives a left-click mouse-up here, and any other hit goes to OnTouched.
    /// Returns true only when the ray hits something.
    /// </summary>
    private bool CheckTouchEndedOnSP(Vector3 touchPosition)
    {
        if(CSUtils.IsDebug())
        {
            Debug.Log("CheckTouchEndedOnSP");
        }
        if (CSPlayer.Instance.PlayerSpecialState != SPECIALSTATE.BATTLE)
        {
            if (!MsgSystem.Instance.IsMSGDialogOpend)
            {
                bool isNGUIUI = false;
                if (UICamera.Raycast(touchPosition))
                    isNGUIUI = true;

                if (MelbeTra.GUIManager.Instance.GetRandomGUI(touchPosition) == null && !isNGUIUI)
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("CheckTouchEndedOnSP Passed " + _mainCamera);
                    }
                    float limitVal = 10.0f;
                    Vector3 endTouchPosition = _mainCamera.ScreenToWorldPoint(touchPosition);

                    if (Mathf.Abs(endTouchPosition.x - beginTouchPosition.x) < limitVal && Mathf.Abs(endTouchPosition.y - beginTouchPosition.y) < limitVal)
                    {
                        Ray rayFere0 = _mainCamera.ScreenPointToRay(touchPosition);
                        RaycastHit hitInfoFere0;

                        if (Physics.Raycast(rayFere0, out hitInfoFere0))
                        {
                            CSCharacterObjectInfo cds0 = (CSCharacterObjectInfo)hitInfoFere0.collider.gameObject.GetComponent(typeof(CSCharacterObjectInfo));
                            if (cds0 != null)
                            {
                                CSCharacterEventResponse.SPMouseUp(cds0, new SPClickEventArgs((int)ClickType.MouseLeft));
                            }
                            else
                            {
                                CSCharacterObjectInfoManager.Instance.OnTouched(hitInfoFere0.collider.gameObject);
                            }
                            return true;
                        }                        
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Set from outside. While true, a touch that ends is not dispatched as a GUI click.
    /// </summary>
    public void SetLastTouchButton(bool flag)
    {
        _isLastTouchButton = flag;
    }
    public bool IsLastTouchButtoned()
    {
        return _isLastTouchButton;
    }


    /// <summary>
    /// 여기는 메인 카메라 터치만 관여.
    /// </summary>
    private void CheckTouchMouseMoveTwoFingers()
    {
        // Pinch zoom runs only in the agit and not on the title scene.
        if (CSPlayer.Instance.GetCurSpecialState() != SPECIALSTATE.INAGIT)
        {
            return;
        }

        if (CSPlayer.Instance.IsTitleScene == SceneName.SCN_Title)
        {
            return;
        }

        float prevStepSize = 0.0f;

        if (Calculate() == true)
        {
            // The begin point is invalidated so the end of a pinch is not taken as a tap.
            InitBeginTouchPosition();

            if (Mathf.Abs(pinchDistanceDelta) > 0.0f)
            {
                prevStepSize = pinchDistanceDelta;
                // Fingers moving apart give a positive delta, which shrinks the size by 8 (zoom
                // in). Fingers moving together grow it by 8.
                if (prevStepSize > 0)
                {   // 확장  
                    UpdateMainCameraSize(prevStepSize);
                }
                else if (CSPlayer.Instance.GetCurSpecialState() == LanvoTra.SPECIALSTATE.INAGIT)
                {
                    UpdateMainCameraSize(prevStepSize);
                }
            }
        }
    }

    // 각 두 손가락 간의 펀치 차이 값을 구하라!
    private bool Calculate()
    {
        // Both values are zeroed on every call, so stale values never carry over to a later frame.
        pinchDistance = pinchDistanceDelta = 0.0f;

        if (Input.touchCount == 2)
        {
            Touch touch0 = Input.touches[0];
            Touch touch1 = Input.touches[1];

            // When either finger begins, the midpoint is captured as a world point for the zoom-in
            // step, and the pinch delta stays zero.
            if (touch0.phase == TouchPhase.Began || touch1.phase == TouchPhase.Began)
            {
                // 두 손가락 간의 중간위치를 구하라!
                float touchPosX = (touch0.position.x + touch1.position.x) / 2.0f;
                float touchPosy = (touch0.position.y + touch1.position.y) / 2.0f;

                Vector3 tempVector = new Vector3(touchPosX, touchPosy, -10.0f);
                centerBetweenTwoFingers = _mainCamera.ScreenToWorldPoint(tempVector);
                return true;
            }
            else if (touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved)
            {
                // The previous distance is rebuilt from each finger's position minus its
                // deltaPosition. For example, fingers 200 pixels apart that are now 205 apart give
                // +5. That is over 2, so it is kept (times a pinchRatio of 1). A change of 1.5 is
                // zeroed, but the method still returns true.
                pinchDistance = Vector2.Distance(touch0.position, touch1.position);
                float prevPinchDistance = Vector2.Distance(touch0.position - touch0.deltaPosition, touch1.position - touch1.deltaPosition);
                pinchDistanceDelta = pinchDistance - prevPinchDistance;

                // 터치 움직임으로 변동이 생기면 클라가 달려버리는 문제 존재, 때문에 민감도를 줄임, 간혹 다른버전으로 문제 발생 소지 있음.
                if (Mathf.Abs(pinchDistanceDelta) > minPinchDistance)
                {
                    pinchDistanceDelta *= pinchRatio;
                }
                else
                {
                    pinchDistance = pinchDistanceDelta = 0.0f;
                }
                return true;
            }
        }
        return false;
    }


    #endregion
}
