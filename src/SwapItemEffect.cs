/*
 * Plays a sliding icon swap in a group holding boxes named 5421_BOX_SwapBox_1 and _2. Both boxes
 * move left on each tick; when one passes -56 it jumps to 56 and shows the next of three loaded
 * icons. StartSwapEffect loads the textures, sets the first images and starts a coroutine that
 * ticks every 0.03 s. StopSwapEffect clears the images, puts the boxes back, resets the indices
 * and ends the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class SwapItemEffect : MonoBehaviour
{
	private Texture2D _textureIcon1;	
	private Texture2D _textureIcon2;
	private Texture2D _textureIcon3;
	private bool _isRunning;
	private float diffUpdate = 0.03f;


	/// <summary>
	/// A box that passes _initBoxX on the left reappears at _hideBoxX on the right.
	/// </summary>
	private float _hideBoxX = 56;
	private float _initBoxX = -56;
	private float _firstBoxX = -3;
	private float _secondBoxX = 56;
	private int _firstTextureIndex = 3;
	private int _secondTextureIndex = 1;
	
	/// <summary>
	/// The setter turns any assignment into 3 when the current index is 1. With the decrement in
	/// ChangeFirstBoxImg, the first box starts at 1 and then shows icons 3, 2, 1, 3, 2, 1 in turn.
	/// </summary>
	public int FirstTextureIndex
	{
		get
		{
			return this._firstTextureIndex;
		}
		set
		{
			if (this._firstTextureIndex == 1)
		         value = 3;
			this._firstTextureIndex = value;
		}
	}

	/// <summary>
	/// The setter ignores the assigned value and maps the current index 1→3, 3→2, 2→1.
	/// ChangeSecondBoxImg shows the current index before advancing, so starting from 1 the second
	/// box shows 1, 3, 2, 1 and so on.
	/// </summary>
	public int SecondTextureIndex
	{
		get
		{
			return this._secondTextureIndex;
		}
		set
		{
			if(this._secondTextureIndex == 1)
				value = 3;
			else if(this._secondTextureIndex == 3)
				value = 2;
			else if(this._secondTextureIndex == 2)
				value = 1;
			this._secondTextureIndex = value;
		}
	}

	public bool IsRunning
	{
		get
		{
			return this._isRunning;
		}
		set
		{
			_isRunning = value;
		}
	}

	bool InitBoxTexture()
	{
		BitBox swapBox1 = GetSwapBox(1);
		BitBox swapBox2 = GetSwapBox(2);
		if (swapBox1 != null || swapBox2 != null)
		{
			swapBox1.SetImage(_textureIcon1);
			swapBox2.SetImage(_textureIcon2);
			return true;
		}
		return false;
	}

	bool RelesseSwapBox()
	{
		BitBox swapBox1 = GetSwapBox(1);
		BitBox swapBox2 = GetSwapBox(2);
		if (swapBox1 != null || swapBox2 != null)
		{
			swapBox1.SetImage(null);
			swapBox2.SetImage(null);
			// Restores the same start positions that StartSwapEffect assigns to _firstBoxX and
			// _secondBoxX.
			swapBox1.ForceSetXPosition(-3);
			swapBox2.ForceSetXPosition(56);
			return true;
		}
		return false;
	}

	public void StopSwapEffect()
	{	
		RelesseSwapBox();
		IsRunning = false;
        _textureIcon1 = null;
		_textureIcon2 = null;
		_textureIcon3 = null;
		_firstTextureIndex = 3;
		_secondTextureIndex = 1;
	}	
	
	public void StartSwapEffect(string IcomPath1,string IcomPath2,string IcomPath3)
    {
		// Resets the layout so a restart begins from the default positions; the first index is set
		// to 1, while the second keeps its current value.
		_hideBoxX = 56;
		_initBoxX = -56;
		_firstBoxX = -3;
		_secondBoxX = 56;
		_firstTextureIndex = 1;
		_textureIcon1 = ImgFactory.LoadImage("Img/" + IcomPath1);
		_textureIcon2 = ImgFactory.LoadImage("Img/" + IcomPath2);
		_textureIcon3 = ImgFactory.LoadImage("Img/" + IcomPath3);
		InitBoxTexture();
		IsRunning = true;
		StartCoroutine(PassOneUnitSecond());
	}

	IEnumerator PassOneUnitSecond()
	{
		while (IsRunning)
		{
			OneUnitComplete();
			yield return new WaitForSeconds(diffUpdate);
		}
	}

    /// <summary>
    /// Any index other than 1 to 3 falls back to the first icon.
    /// </summary>
    Texture2D getIndexOfTexture(int Index)
	{
		switch(Index)
		{
		case 1:
			return _textureIcon1;
		case 2:
			return _textureIcon2;
		case 3:
			return _textureIcon3;
		default:
			return _textureIcon1;
		}		
	}

	bool ChangeFirstBoxImg()
	{
		BitBox swapBox1 = GetSwapBox(1);
		if (swapBox1 != null)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("FirstTextureIndex = " + FirstTextureIndex);
			}
			FirstTextureIndex--;
			swapBox1.SetImage(getIndexOfTexture(FirstTextureIndex));
			return true;
		}
		return false;
	}


	bool ChangeSecondBoxImg()
	{
		BitBox swapBox2 = GetSwapBox(2);
		if (swapBox2 != null)
		{
			if (CSUtils.IsDebug())
			{
				Debug.Log("SecondTextureIndex = " + SecondTextureIndex);
			}
			swapBox2.SetImage(getIndexOfTexture(SecondTextureIndex));
			SecondTextureIndex++;
			return true;
		}
		return false;
	}

	void OneUnitComplete()
	{
		// The step is 7.2 plus 30 times deltaTime; at 60 fps that is about 7.7 units per tick.
		// Starting at -3, the first box passes -56 on its seventh tick (-3 - 53.9 = -56.9).
		float diff = 7.2f + (30) * Time.deltaTime;
		_firstBoxX = _firstBoxX - diff;
		_secondBoxX = _secondBoxX - diff;

		if (_firstBoxX < _initBoxX)
		{
			// The wrapped box is placed exactly at _hideBoxX, and any overshoot past _initBoxX is
			// dropped.
			_firstBoxX = _hideBoxX;
			ChangeFirstBoxImg();
		}

		if (_secondBoxX < _initBoxX)
		{
			_secondBoxX = _hideBoxX;
			ChangeSecondBoxImg();
		}		
		UpdateUI(_firstBoxX,_secondBoxX);
	}

	void UpdateUI(float deltaX,float deltaX2)
	{
		if (this.gameObject != null)
		{ 
			BitBox swapBox1 = GetSwapBox(1);
			BitBox swapBox2 = GetSwapBox(2);
			if (swapBox1 != null || swapBox2 != null)
			{
				swapBox1.ForceSetXPosition(deltaX);
				swapBox2.ForceSetXPosition(deltaX2);
			}
		}
	}

    /// <summary>
    /// Looks up the box by name on every call; returns null if this object has no BitGroup.
    /// </summary>
    BitBox GetSwapBox(int Number)
	{
		BitGroup boxGroup = this.gameObject.GetComponent<BitGroup>();
		if (boxGroup != null)
		{
			return boxGroup.GetControlByType<BitBox>("5421_BOX_SwapBox_"+Number);
		}
		return null;
	}

}
