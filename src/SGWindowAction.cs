/*
 * Slides a BitWindow in at Start, from the start position to the target position, after converting
 * all three positions through MainScreenController.GetVector2. DeleteAction slides the window from
 * the target position to the end position, and the completion handler then deletes it through
 * GUIManager. _isAction blocks a new slide while one is running, and _isAddAction and
 * _isDeleteAction let each direction run at most once.
 */
using UnityEngine;


public class SGWindowAction : SGAction
{
	[HideInInspector]
	[SerializeField]
	BitWindow _targetWindow;
	bool _isAddAction;
	bool _isDeleteAction;
	bool _isAction;
	
	[SerializeField]
	private Vector2 _startPosition = Vector2.zero;
	[SerializeField]
	private Vector2 _targetPosition = Vector2.zero;
	[SerializeField]
	private Vector2 _endPosition = Vector2.zero;

	/// <summary>
	/// These setters only take effect through conversion if they are called before Start. AddAction
	/// converts all three positions there, so a value set later is used unconverted by
	/// DeleteAction.
	/// </summary>
	public Vector2 StartPosition
	{
		set { _startPosition = value; }
	}

	public Vector2 TargetPosition
	{
		set { _targetPosition = value; }
	}

	public Vector2 EndPosition
	{
		set { _endPosition = value; }
	}

	// Use this for initialization
	void Start ()
	{
		_targetWindow = this.gameObject.GetComponent<BitWindow>();
		AddAction();
	}
	
	void AddAction()
	{
		// Converts the stored positions in place, so this must run only once; _isAddAction
		// guarantees that.
		if (_isAction == false && _isAddAction == false)
		{
			_startPosition = (MainScreenController.Instance as MainScreenController).GetVector2(_startPosition.x, _startPosition.y);
			_targetPosition = (MainScreenController.Instance as MainScreenController).GetVector2(_targetPosition.x, _targetPosition.y);
			_endPosition = (MainScreenController.Instance as MainScreenController).GetVector2(_endPosition.x, _endPosition.y);
			iTween.ValueTo(this.gameObject, iTween.Hash("from", _startPosition, 
	                          "to", _targetPosition, 
	                          "time", Duration, 
	                          "easetype", MoveType, 
                              "onupdate", "UpdatePosition",
                              "oncomplete", "SetTargetPosition",
                              "oncompleteparams", new Vector2()
                          )
                          );

			_isAction = true;
			_isAddAction = true;
		}
	}

	/// <summary>
	/// Returns true while the slide-out is running, including when this call started it. It returns
	/// false while the slide-in is still running, so the caller can try again later, and also after
	/// the slide-out has finished.
	/// </summary>
	public bool DeleteAction()
	{
		if (_isAction == false && _isDeleteAction == false)
		{
			iTween.ValueTo(this.gameObject, iTween.Hash("from", _targetPosition, 
        	                  "to", _endPosition, 
        	                  "time", Duration, 
	                          "easetype", MoveType,
                              "onupdate", "UpdatePosition",
                              "oncomplete", "SetEndPosition",
                              "oncompleteparams", new Vector2()
                          )
                          );

			_isAction = true;
			_isDeleteAction = true;
		}

		return _isAction && _isDeleteAction;
	}

	private void UpdatePosition(Vector2 newPos)
	{
		if (this._targetWindow != null)
		{
			this._targetWindow.ForceSetXPosition(newPos.x);
			this._targetWindow.ForceSetYPosition(newPos.y);
		}
	}
	
	/// <summary>
	/// Snaps to the exact target to remove any easing remainder, then clears _isAction so
	/// DeleteAction can proceed.
	/// </summary>
	private void SetTargetPosition(Vector2 newPos)
	{
		if (this._targetWindow != null)
		{
			this._targetWindow.ForceSetXPosition(_targetPosition.x);
			this._targetWindow.ForceSetYPosition(_targetPosition.y);
		}
		_isAction = false;
	}

	private void SetEndPosition(Vector2 newPos)
	{
		if (this._targetWindow != null)
		{
			this._targetWindow.ForceSetXPosition(this._endPosition.x);
			this._targetWindow.ForceSetYPosition(this._endPosition.y);
		}
		_isAction = false;

		// Deletion happens only after the slide-out completes, so the window stays visible for the
		// whole animation.
		MelbeTra.GUIManager.Instance.DeleteGUIObject(this._targetWindow, 0.0f);
	}
}
