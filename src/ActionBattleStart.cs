/*
 * Slides the child BitWindow in from _startPos to _endPos and back out, then deletes it. Start
 * first converts both serialized positions through MainScreenController, then schedules two
 * LeanTween value tweens at once. The slide-in waits _startTime and lasts _startTime, so it ends
 * at 0.4 seconds. The slide-out waits _delayTime and lasts _playTime. If _delayTime is under 0.4,
 * both tweens write the window position at the same time. Without a BitWindow child, nothing
 * animates.
 */
using UnityEngine;

public class ActionBattleStart : MonoBehaviour
{
    [SerializeField]
    private Vector2 _startPos = Vector2.zero;
    [SerializeField]
    private Vector2 _endPos = Vector2.zero;
    [SerializeField]
    private float _delayTime;
    [SerializeField]
    private float _playTime;
    /// <summary>
    /// Used as both the delay and the duration of the slide-in tween.
    /// </summary>
    private float _startTime = 0.2f;

    private BitWindow _window;
    
	#region MonoBehaviour functions

	void Awake()
    {
        _window = base.gameObject.GetComponentInChildren<BitWindow>();
    }

    void Start()
    {
        // Converts in place, so afterwards both fields hold scaled values; the completion handlers
        // read these converted values.
        _startPos.x = MainScreenController.GetXLength(_startPos.x);
        _startPos.y = MainScreenController.GetYLength(_startPos.y);

        _endPos.x = MainScreenController.GetXLength(_endPos.x);
        _endPos.y = MainScreenController.GetYLength(_endPos.y);
        
        if(null != _window)
        {
            LeanTween.value(
                base.gameObject,
                new System.Action<Vector2>(this.OnUpdateFun),
                _startPos,
                _endPos,
                _startTime)
                .setDelay(_startTime)
                .setEase(LeanTweenType.easeInSine)
                .setOnComplete(this.OnCompleteFun_01);

            LeanTween.value(
                base.gameObject,
                new System.Action<Vector2>(this.OnUpdateFun),
                _endPos,
                _startPos,
                _playTime)
                .setDelay(_delayTime)
                .setEase(LeanTweenType.easeOutExpo)
                .setOnComplete(this.OnCompleteFun_02);
        }
    }

    void OnUpdateFun( Vector2 vPos )
    {
        if (null != _window)
        {
            _window.ForceSetXPosition(vPos.x);
            _window.ForceSetYPosition(vPos.y);
        }
    }

    /// <summary>
    /// Snaps the window to the exact end point, since the last tween update may stop short of it.
    /// </summary>
    void OnCompleteFun_01()
    {
        if (null != _window)
        {
            _window.ForceSetXPosition(_endPos.x);
            _window.ForceSetYPosition(_endPos.y);
        }
    }

    void OnCompleteFun_02()
    {
        if (null != _window)
        {
            // Resets to the start point before the window is removed with no extra delay.
            _window.ForceSetXPosition(_startPos.x);
            _window.ForceSetYPosition(_startPos.y);
            MelbeTra.GUIManager.Instance.DeleteGUIObject(_window, 0f);
        }
    }
    #endregion //MonoBehaviour functions
}
