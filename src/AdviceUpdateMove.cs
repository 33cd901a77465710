/*
 * Slides this object's window from _startPos to _endPos as soon as the object starts. DeleteAdvice
 * plays the same slide in reverse and then removes the window. Both tweens use the Inspector-set
 * duration and ease, and the coordinates are used exactly as given.
 */
using UnityEngine;
using Zenmelix.Unity.Gui;
using MelbeTra;

public class AdviceUpdateMove : MonoBehaviour {

	[SerializeField] 
	private Vector2 _startPos = Vector2.zero;
	[SerializeField]
	private Vector2 _endPos = Vector2.zero;
	[SerializeField]
	private float _playTime;
	[SerializeField]
	private LeanTweenType _easeType;

	private BitWindow _window;
	
	private void Awake()
	{
		_window = gameObject.GetComponentInChildren<BitWindow>();
	}

	// Use this for initialization
	void Start () {
		LeanTween.value (gameObject, OnUpdateFun,    _startPos , _endPos,  _playTime).setEase( _easeType );						
	}

	public void DeleteAdvice()
	{
		LeanTween.value (gameObject, OnUpdateFun,    _endPos ,       _startPos , _playTime).setEase(_easeType).setOnComplete(OnCompleteFun);													
	}

	void OnUpdateFun( Vector2 vPos )
	{
		if( _window != null )
		{
			_window.ForceSetXPosition( vPos.x );
			_window.ForceSetYPosition( vPos.y );
		}
	}
	
	void OnCompleteFun()
	{
		// After placing the window at _endPos, it is handed to GUIManager for deletion with no
		// delay.
		if( _window != null )
		{
			_window.ForceSetXPosition( _endPos.x );
			_window.ForceSetYPosition( _endPos.y );
		}
		
		GUIManager.Instance.DeleteGUIObject(_window,0.0f);
	}
	
	
}
