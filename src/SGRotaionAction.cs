/*
 * Spins a roulette texture. OnStartRotate starts a coroutine that speeds the rotation up each
 * frame. OnStopRotate supplies the result angle, and once the current angle modulo 360 comes
 * within one step of the stop angle, the rotation switches to easing toward the result with Lerp.
 * When it is within 1 degree it resets, and UpdateGUI then notifies GUIManager according to the
 * texture's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SGRotaionAction : SGAction
{
	BitDrawTexture _drawTexture;
	bool _isUpdate;

	float _acceleration;

	/* 계산용 */
	float _degree;
	float _curDegree;
	float _stopDegree;
	float _resultDegree;
	bool _isAccelerate = true;
	bool _hasStopDegree;

	float _maxSpeed= 18.0f;
	float _Speed = 14.0f;

	// Use this for initialization
	void Start()
	{
		this._drawTexture = this.gameObject.GetComponent<BitDrawTexture>();
		// Puts the pivot at the center of the texture's rect so it spins about its middle.
		this._drawTexture.PrivotPoint = new Vector2(this._drawTexture.Position.x + (this._drawTexture.Position.width/2.0f),  this._drawTexture.Position.y + (this._drawTexture.Position.height/2.0f));
	}

	private IEnumerator Update_Roulette()
	{
		while(this._isUpdate)
		{
			if(_isAccelerate)
			{
				// The tolerance is the current per-frame step, so the angle cannot jump past the
				// stop window in one frame.
				if(_hasStopDegree && Mathf.Abs(_stopDegree - (_curDegree%360) )<= _acceleration)
				{
					// Drops whole turns so the Lerp toward _resultDegree (720 plus the result)
					// always has at least one more turn to cover.
					_curDegree = _curDegree%360;
					_isAccelerate = false;
				}
			}
			
			yield return null;

			if(_isAccelerate)
			{
				if(this._acceleration < this._maxSpeed)
				{
					// _degree grows by one each frame, so the sine term is positive for frames 1
					// to 179 and then negative. Speed only changes while it is below 18 degrees
					// per frame.
					this._acceleration += _Speed * Mathf.Sin(++_degree * Mathf.Deg2Rad) * Time.deltaTime;
				}
				this._curDegree += _acceleration;
			}
			else
			{
				// Moves a fixed fraction of the remaining gap each frame, so the wheel slows as it
				// nears the result.
				this._curDegree = Mathf.Lerp( this._curDegree, this._resultDegree, 1.2f * Time.deltaTime);
			}
			this._drawTexture.RotAngle = this._curDegree;


			if(!this._isAccelerate && Mathf.Abs(this._curDegree - this._resultDegree) <= 1)
			{
				Reset();
			}
		}

		UpdateGUI();
	}

	public void OnStartRotate()
	{
		if(this._isUpdate)
		{
			return;
		}

		_isAccelerate = true;
		this._isUpdate = true;
		_stopDegree = 0.0f;
		_hasStopDegree = false;
		_curDegree = this._drawTexture.RotAngle;

		StartCoroutine("Update_Roulette");
	}

	public void OnStopRotate(float degree)
	{
		// Example: degree 30 gives _resultDegree 750 and _stopDegree 570 % 360 = 210. Easing
		// starts when the wheel passes about 210 within a turn, and from there it covers about 540
		// more degrees to land on 750.
		_resultDegree = (720.0f + degree);
		_stopDegree = (_resultDegree - 180.0f)%360;
		_hasStopDegree = true;
	}

	/// <summary>
	/// Zeroes _curDegree but not the texture's RotAngle, so OnStartRotate resumes from the angle
	/// the wheel stopped at.
	/// </summary>
	private void Reset()
	{
		this._isUpdate = false;
		this._acceleration = 0;
		this._degree = 0.0f;
		this._resultDegree = 0;
		_stopDegree = 0.0f;
		_curDegree = 0.0f;
	}

	private void UpdateGUI()
	{
		BitWindow wnd = MelbeTra.GUIManager.Instance.GetWindow(_drawTexture);
		if(wnd != null)
		{
			if(this._drawTexture.name == "5701_PIC_Roulette")
			{
				MelbeTra.GUIManager.Instance.SetEffectByAgitResourceType( wnd,  wnd.VarkeyValue,  true);
				// Only the 5701 roulette re-enables its start button when the spin ends.
				MelbeTra.GUIManager.Instance.Update_5700_BTN_Start( true); /// 버튼
			}
			else if(this._drawTexture.name == "5702_PIC_Roulette")
			{
				MelbeTra.GUIManager.Instance.SetEffectByAgitResourceProbability( wnd,  wnd.VarkeyValue,  true);			
			}
		}
	}
	
	void OnDestroy()
	{
		StopCoroutine("Update_Roulette");
	}
}
