/*
 * Holds a duration, delay and iTween ease type, editable in the Inspector or through properties,
 * as the base that SGBitBoxFadeColor derives from.
 */
using UnityEngine;

public class SGAction : MonoBehaviour 
{
	[SerializeField]
	private float _duration = 1.0f;
	public float Duration
	{
		get{ return _duration; }
		set{ _duration = value; }
	}

	[SerializeField] 
	private float _delay;
	public float Delay
	{
		get{ return _delay; }
		set{ _delay = value; }
	}

	[SerializeField]
	private iTween.EaseType _moveType;
	public iTween.EaseType MoveType
	{
		get{ return _moveType; }
		set{ _moveType = value; }
	}

}
