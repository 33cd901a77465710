/*
 * Swaps a texture from a list into a BitBox and fades the box's alpha between 0 and 1. FadeColor
 * picks the texture and the starting alpha from _isReves, then runs IEnumFadeColor. That coroutine
 * steps alpha by frame time, and once alpha passes the end, Compete_Fade either reverses and runs
 * again (repeat) or restores alpha through Release. Destroying the object also releases the box
 * and clears the texture list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SGBitBoxFadeColor : SGAction {

	[SerializeField] 
	private bool _isRepeat;
	[SerializeField] 
	private bool _isReves;

	[SerializeField] 
	private List<Texture2D> _list_Texture = new List<Texture2D>();

	private BitBox _box;

	private bool _isUpdate;
	private float _alpha;

	private void Awake()
	{
		_box = gameObject.GetComponent<BitBox>();

		if( _box == null )
		{
			_box = gameObject.GetComponent<BitBox>();
		}
	}

	public void FadeColor( int index )
	{
		// index must lie within _list_Texture.
		_box.Style.normal.background = _list_Texture[index];

		_isUpdate = true;
		_box.IsAlpha = true;

		_alpha = _isReves ? 1 : 0;
		_box.Set_Color_Alpha( _alpha );

		StartCoroutine(IEnumFadeColor());
	}

	private IEnumerator IEnumFadeColor()
	{
		while( _isUpdate ){

			// Each frame shifts alpha by Time.deltaTime, so one fade lasts about one second.
			_alpha = _isReves ? _alpha - Time.deltaTime : _alpha + Time.deltaTime;

			_box.Set_Color_Alpha( _alpha );

			yield return null;

			// The end check comes after the yield, so the last value applied can overshoot, for
			// example to 1.02. A repeat then starts from that value.
			if( _isReves )
			{
				if( _alpha < 0 )
				{
					_isUpdate = false;
				}					
			}
			else
			{
				if( _alpha > 1 )
				{
					_isUpdate = false;
				}
			}
		}

		Compete_Fade();
	}

	private void Compete_Fade()
	{
		if( _isRepeat )
		{
			// In repeat mode the direction flips after every fade and keeps alternating until the
			// object is destroyed.
			_isReves = !_isReves;

			_isUpdate = true;

			StartCoroutine(IEnumFadeColor());
		}
		else
		{
			Release();
		}
	}

	private void Release( )
	{
		_box.Set_Color_Alpha( CSColors.AlphaColor.a );
		_box.IsAlpha = false;
	}

	private void OnDestroy()
	{
		Release();
		_list_Texture.Clear();
	}
}
