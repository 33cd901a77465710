/*
 * Flies this object's window from its current location to a configured end point, then deletes it
 * and reports the caller's key to the registered callbacks. Move converts the end point through
 * MainScreenController and starts a LeanTween. It also starts a backup coroutine that forces
 * completion if the tween has not finished within delay + play + 1 s. _isCompleted makes
 * completion run only once for each Move.
 */
using UnityEngine;
using System.Collections;
using Zenmelix.Unity.Gui;
using MelbeTra;

public class ActionGainGoods : MonoBehaviour {

	public delegate void CompleteFun( long keyID);
	
	[SerializeField]
	private float _delayTime;
	[SerializeField]
	private float _playTime;

	public CompleteFun _completeFun;

	private BitWindow _window;
	private void Awake()
	{
		_window = gameObject.GetComponentInChildren<BitWindow>();
	}
	[SerializeField]
	private Vector2 _endPos = Vector2.zero;

	private Vector2 _startPos = Vector2.zero;
	private long _keyID = 0;

	private bool _isCompleted = false;

	public void Move( long keyID ,CompleteFun fun = null )
	{
		// The serialized end point is overwritten with its converted value, so a second Move
		// converts an already converted value.
		_endPos.x = MainScreenController.GetXLength( _endPos.x);
		_endPos.y = MainScreenController.GetYLength( _endPos.y);

		if( _window != null )
		{
			_keyID = keyID;
			
			_startPos.x = _window.Location.X;
			_startPos.y = _window.Location.Y;


			if( fun != null )
			{
				// Listeners are added with += and never removed here, so each Move that passes a
				// callback adds another one.
				_completeFun += fun;
			}

			_isCompleted = false;
			
			LeanTween.value(gameObject, OnUpdateFun, _startPos, _endPos , _playTime).setDelay(_delayTime).setEase(LeanTweenType.easeOutExpo).setOnComplete(OnCompleteFun);


			//백업 타이머 ( 혹시 완료가 안된 경우 )
			StartCoroutine( BackupTimer( _delayTime + _playTime + 1.0f ) );
		}
	}

	/// <summary>
	/// For example, with a 0.5 s delay and a 1.0 s play time, this check fires 2.5 s after Move.
	/// </summary>
	private IEnumerator BackupTimer(float timeout)
	{
		yield return new WaitForSeconds(timeout);
		
		if( !_isCompleted )
		{
			OnCompleteFun();
		}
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
		// Whichever path arrives second, the tween or the backup timer, returns here without
		// acting.
		if (_isCompleted)
		{
			return;
		}

		_isCompleted = true;

		if( _completeFun != null )
		{
			_completeFun( _keyID );
		}

		if( _window != null )
		{
			_window.ForceSetXPosition( _endPos.x );
			_window.ForceSetYPosition( _endPos.y );

			GUIManager.Instance.DeleteGUIObject( _window , 0.0f );
		}
	}
}
