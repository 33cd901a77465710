/*
 * Scrolls the label's text from right to left by one unit per frame, moving from +width to −width.
 * When a pass ends, the label shows a random string from a fixed table of four IDs, waits 10
 * seconds and scrolls again. Awake sets up the range and the starting position, OnEnable restarts
 * the loop and OnDisable stops it by name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;

public class SGBitLabelscrolling : MonoBehaviour
{
	#region scrolling
	BitLabel _lbl;
	bool _isUpdate;

	float _minX = 0.0f;
	float _maxX = 0.0f;
	float _curX = 0.0f;
	/// <summary>
	/// String table IDs; one is picked at random each time a pass finishes.
	/// </summary>
	int[] _arrTextNum = { 3901028, 3901029, 3901030, 3901042 };
	int _endIndex = 0;
	#endregion

	void Awake()
	{
		_endIndex = _arrTextNum.Length;
		this._lbl = this.GetComponent<BitLabel>();
		this._maxX = _lbl.Size.Width;
		// _minX starts at zero, so it becomes the negative width; for a label 300 wide the text
		// moves from x=300 to x=-300.
		this._minX -= this._maxX;
		this._curX = this._maxX;
		_isUpdate = true;
		StartCoroutine("IEunumUpdateScroll");					
	}

	void OnEnable()
	{
		StartCoroutine("IEunumUpdateScroll");
	}

	void OnDisable()
	{
		StopCoroutine("IEunumUpdateScroll");
	}

	IEnumerator IEunumUpdateScroll()
	{
		while(true)
		{
			_isUpdate = true;
			yield return StartCoroutine(IEunumUpdateScroll2());
			yield return new WaitForSeconds(10f);
		}
	}
	IEnumerator IEunumUpdateScroll2()
	{

		// Each step waits one frame before moving, so scrolling speed depends on frame rate.
		while(_isUpdate)
		{
			yield return null;
			this._lbl.ForceSetXPosition(_curX -= 1f);
			if(this._curX <= this._minX)
			{
				this._curX = _maxX;
				_isUpdate = false;
				// The integer Random.Range excludes its upper bound, so with four entries the
				// index is 0 to 3.
				this._lbl.Text = LanvoTra.StringManager.Instance.GetString_KR (_arrTextNum[UnityEngine.Random.Range(0, _endIndex)]);
			}
		}
	}
}
