/*
 * Slides a BitWindow in from the left or right edge at a top, middle or bottom height chosen by
 * SGDirection flags, and slides it back out on request. Move must run first: it fills _startPos
 * and _endPos, and DeleteGwarLeft reuses them in reverse. Only the slide-out has a completion
 * handler, which snaps the window back and deletes it through GUIManager. OnDestroy also destroys
 * the optional image object that was handed to Move.
 */
using UnityEngine;

public class ActionBattleStartGWar : MonoBehaviour
{
    private Vector2 _startPos;
    private Vector2 _endPos;
    private GameObject    _vsImgObject;
    BitWindow  _window = null;

    /// <summary>
    /// Duration of both the slide-in and the slide-out tween.
    /// </summary>
    private float _playTime = 0.4f;
    #region MonoBehaviour functions

    void Awake()
    {
        _window = base.gameObject.GetComponentInChildren<BitWindow>();
    }

    /// <summary>
    /// True when every bit set in ckechType is also set in type. For example, with type = LEFT|TOP
    /// and ckechType = TOP, the XOR clears the TOP bit, the NOT sets it again, and masking with TOP
    /// gives TOP, so the result is true. If ckechType has no bits set, the result is always true.
    /// </summary>
    public static bool IsContainTypeReq(SGDirection type, SGDirection ckechType)
    {
        if ((~(type ^ ckechType) & ckechType) == ckechType)
        {
            return true;
        }

        return false;
    }

    public static SGDirection GetContainTypeReq_Vertical(SGDirection type)
    {
        // TOP is checked before MIDDLE, so a value carrying both reports TOP. BOTTOM is returned
        // even when no vertical flag is set.
        if (IsContainTypeReq(type, SGDirection.TOP) == true)
        {
            return SGDirection.TOP;
        }
        else if (IsContainTypeReq(type, SGDirection.MIDDLE) == true)
        {
            return SGDirection.MIDDLE;
        }
        else
        {
            return SGDirection.BOTTOM;
        }
    }

    public static SGDirection GetContainTypeReq_Horizontal(SGDirection type)
    {
        // RIGHT is the fallback whenever the LEFT bit is missing.
        if (IsContainTypeReq(type, SGDirection.LEFT) == true)
        {
            return SGDirection.LEFT;
        }
        else
        {
            return SGDirection.RIGHT;
        }
    }

    /// <summary>
    /// Design-space coordinates go through MainScreenController scaling. The left side slides from
    /// -500 to 26 and any other side from 1146 to 666. Y is 122 for TOP, otherwise 240 for MIDDLE,
    /// otherwise 414. Y stays the same throughout the slide.
    /// </summary>
    private void GetTypeToPosition(SGDirection type, out float posX_Start, out float posX_End, out float posY)
    {
        //우선 X부터 체크해야지. 왜냐하면 나중 Y의 값을 가지고 안할려고 하기 때문.

        // X를 한다.
        if (IsContainTypeReq(type, SGDirection.LEFT))
        {
            posX_Start = MainScreenController.GetXLength(-500f);
            posX_End = MainScreenController.GetXLength(26f);
        }
        else 
        {
            // 창의 시작 X : 시작 Y
            posX_Start = MainScreenController.GetXLength(1146f);
            // 창이 다 나왔을떄, X,Y
            posX_End = MainScreenController.GetXLength(666f);

        }

        // Y의 값을 넣어 준다.
        if (IsContainTypeReq(type, SGDirection.TOP))
        {
            // 창의 시작 X, 시작 Y
            posY = MainScreenController.GetYLength(122f);
        }
        else if (IsContainTypeReq(type, SGDirection.MIDDLE))
        {
            posY = MainScreenController.GetYLength(240f);
        }
        else
        {
            posY = MainScreenController.GetYLength(414f);
        }
    }

    public void Move(SGDirection type, GameObject obj_Img = null)
    {
        // Kept so that OnDestroy can destroy it along with this object.
        _vsImgObject = obj_Img;

        float posX_Start;
        float posX_End;
        float posY;

        GetTypeToPosition(type, out posX_Start, out posX_End, out posY);

        _startPos.x = posX_Start;
        _startPos.y = posY;

        _endPos.x = posX_End;
        _endPos.y = posY;        

        // The slide-in has no completion handler, so the window stays wherever the last update put
        // it.
        LeanTween.value(
                base.gameObject,
                new System.Action<Vector2>(this.OnUpdateFun),
                _startPos,
                _endPos,
                _playTime)
                .setEase(LeanTweenType.easeInSine);
    }

    /// <summary>
    /// Plays the slide-in backwards using the positions stored by the last Move.
    /// </summary>
    public void DeleteGwarLeft()
    {
        LeanTween.value(
                base.gameObject,
                new System.Action<Vector2>(this.OnUpdateFun),
                _endPos,
                _startPos,
                _playTime)
                .setEase(LeanTweenType.easeOutExpo)
                .setOnComplete(this.OnCompleteFun);
    }

    void OnUpdateFun(Vector2 vPos)
    {
        //destory에 반드시 gameObject로 하지 말고 Window로 하자 제때 컬링이 제대로 안되는 현상 원인 발견
        if (null != _window) 
        {
            _window.ForceSetXPosition(vPos.x);
            _window.ForceSetYPosition(vPos.y);
        }
    }


    void OnCompleteFun()
    {
        if (null != _window) 
        {
            _window.ForceSetXPosition(_startPos.x);
            _window.ForceSetYPosition(_startPos.y);
            MelbeTra.GUIManager.Instance.DeleteGUIObject(_window, 0f);
        }
    }

    /// <summary>
    /// Clearing the references drops them after the image object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        if (_vsImgObject != null)
        {
            Destroy(_vsImgObject);
        }

        _window = null;
        _vsImgObject = null;
    }
    #endregion
}
