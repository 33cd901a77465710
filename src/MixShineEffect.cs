/*
 * Animates boxes "5554_PIC_Box_1" to "5554_PIC_Box_14" inside this object's BitGroup.
 * StartShineEffect lights one box at a time, advancing every 0.05 s and wrapping from 14 back to
 * 1. StopShineEffect ends that loop and dims the current box. StartSuccessEffect lights all boxes
 * for 0.6 s and then dims them. The boxes are looked up by control id on every step.
 */
using UnityEngine;
using System.Collections;
using Zenmelix.Unity.Gui;

public class MixShineEffect : MonoBehaviour {

	[SerializeField]
	private Texture2D normalBG;

	[SerializeField]
	private Texture2D shineBG;

	/// <summary>
	/// A full lap of 14 steps takes about 0.7 s, rounded to frame timing.
	/// </summary>
	private float	diffUpdate = 0.05f;
	private int		CurNumber = 0;
	private int		MinNumber = 1;
	private int		MaxNumber = 14;

	private bool _isRunning = false;

	public bool IsRunning
	{
		get{ return _isRunning; }
		set{ _isRunning = value; }
	}

	public void StopShineEffect()
	{
		IsRunning = false;

		BitBox box = GetShineBox( CurNumber );
		if (box != null)
		{
			box.SetImage( normalBG );
		}
	}

	public void StartShineEffect()
	{
		// The first step dims box 1 and lights box 2, so box 1 is not lit at the start.
		CurNumber  = MinNumber;
		IsRunning = true;
		StartCoroutine( PassOneUnitSecond() );
	}

	public void StartSuccessEffect()
	{
		StartCoroutine(SuccessRoutine());
	}

	private IEnumerator SuccessRoutine()
	{
		TurnAll(true);
		yield return new WaitForSeconds(0.6f);
		TurnAll(false);
	}

	private void TurnAll(bool flag)
	{
		for(int index=MinNumber; index <= MaxNumber; index ++)
		{
			BitBox box = GetShineBox( index );
			if (box != null)
			{
				if(flag)
				{
					box.SetImage( shineBG );
				}
				else
				{
					box.SetImage( normalBG );
				}
			}
		}
	}

	private IEnumerator PassOneUnitSecond()
	{
		while( IsRunning )
		{
			OneUnitComplete();
			yield return new WaitForSeconds( diffUpdate );
		}
	}

	private void OneUnitComplete()
	{
		int beforeNumber = CurNumber;

		CurNumber ++;
		// Example: 14 + 1 = 15 exceeds MaxNumber and wraps to 1, so box 14 dims and box 1 lights.
		if( CurNumber > MaxNumber )
		{
			CurNumber = MinNumber;
		}

		UpdateUI( beforeNumber , CurNumber );
	}

	private void UpdateUI( int beforeNumber, int CurNumber )
	{
		if( gameObject != null)
		{
			BitBox beforeBox = GetShineBox( beforeNumber );
			BitBox currentBox = GetShineBox( CurNumber );

			if( beforeBox != null)
			{
				beforeBox.SetImage( normalBG );
			}

			if( currentBox != null)
			{
				currentBox.SetImage( shineBG );
			}
		}
	}
	
	/// <summary>
	/// Returns null when this object has no BitGroup or the control id is missing; every caller
	/// skips null boxes.
	/// </summary>
	private BitBox GetShineBox( int Number )
	{
		BitGroup strengthen_GRP = gameObject.GetComponent<BitGroup>();

		if( strengthen_GRP != null)
		{
			string control_id = "5554_PIC_Box_" + Number.ToString();

			BitBox box = strengthen_GRP.GetControlByType<BitBox>( control_id );
			return box;
		}

		return null;
	}

}
