/*
 * Drives a time display on the BitLabel attached to the same object. Awake looks at the label's
 * object name and picks an update callback, an optional finish callback, a tick delay and whether
 * the loop runs right away. It then calls the update callback once and starts the coroutine. On
 * each tick the coroutine pushes _diffTime to GUIManager.UpdateContentsControl, waits _delayTime,
 * then calls the update callback again as long as _updateTime is zero or more. Once _updateTime
 * drops below zero, Free stops the loop and runs the finish callback. Labels that do not start
 * right away begin counting when StartUpdateTime is called.
 */
using DralaTec;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 적용해야할 UI가 너무 많으므로 UpdateContentsControl방식 말고 예제처럼 BitLabel에 따로 붙여서 쓰자
/// </summary>
public class SGBitLabelTimer : MonoBehaviour
{
	/* Timer */
	private BitLabel _lbl;
	/// <summary>
	/// Value handed to the label on each tick; its unit depends on the callback: milliseconds for
	/// the dungeon and protected timers, whole seconds for the guild war timer, a plain count for
	/// the selection popups.
	/// </summary>
	private long _diffTime;
	/// <summary>
	/// Countdown gate: the coroutine keeps calling the update callback while this is zero or more,
	/// and calls Free on the first tick after it goes negative.
	/// </summary>
	private long _updateTime;
	private bool _isUpdate;
	/// <summary>
	/// Seconds to wait between ticks; each label name case sets its own value.
	/// </summary>
	private float _delayTime;

	private delegate void UpdateTime();
	private UpdateTime _updateFun = null;

	private delegate void FinishFun();
	private FinishFun _finishFun = null;

	void Awake()
	{
		this._lbl = gameObject.GetComponent<BitLabel>();
		// Configuration is chosen by the GameObject name of the label, so renaming a label in the
		// UI silently drops it into the default case.
		switch(this._lbl.name)
		{
		case "5441_LBL_DunTime": ///< 400x200 개인던전 시간
			this._updateFun += this.UpdatePrivateDungeonTime;
			_delayTime = 0.01f;
			_isUpdate = true;
			break;
		case "5160_LBL_Time":// 길드전 남은시간
			this._updateFun += this.UpdateGWarRemainTime;
			_delayTime = 1f;
			_isUpdate = true;
			break;
		case "5528_LBL_Time"://string_id:4233 공용던전 선택확인 팝업
			this._updateFun += this.UpdateSelectDungeonItem;
			this._finishFun += this.FnishSelectPublicDungeon;
			// Starts at 11 because the call to UpdateSelectDungeonItem at the end of Awake
			// decrements before anything is shown, so the first value displayed is 10, then 9, 8
			// and so on.
			_updateTime = 11;
			_delayTime = 1f;
			_isUpdate = true;
			break;
		case "5535_LBL_Time"://string_id:4234 개인던전 선택확인 팝업
			this._updateFun += this.UpdateSelectDungeonItem;
			this._finishFun += this.FnishSelectPrivateDungeon;
			_updateTime = 11;
			_delayTime = 1f;
			_isUpdate = true;
			break;
		case "5290_LBL_ProtectedTime":///< 500x200
			this._updateFun += this.UpdateProtectedTime;
			this._finishFun += this.FnishProtectedTime;
			_delayTime = 1f;
			// The protected-time labels stay idle after Awake, apart from computing their value
			// once; the loop only starts when StartUpdateTime is called.
			_isUpdate = false;
			break;
		case "5289_LBL_ProtectedTime": ///< 500x200
			this._updateFun += this.UpdateProtectedTime;
			this._finishFun += this.FnishProtectedTime;
			_delayTime = 1f;
			_isUpdate = false;
			break;
		case "5601_LBL_ProtectedTime"://string_id:8793
			this._updateFun += this.UpdateProtectedTime;
			this._finishFun += this.FnishProtectedTime;
			_delayTime = 1f;
			_isUpdate = false;
			break;
		case "5169_LBL_Time": //string_id:8790 커널리젠
			this._updateFun += this.UpdateRegenTime;
			this._finishFun += this.FnishRegenTime;
			_delayTime = 1f;
			_isUpdate = true;
			break;
		default:
			// Names that match no case get no callbacks and no running loop.
			this._updateFun = null;
			_isUpdate = false;
			break;
		}
		if(this._updateFun != null)
		{
			// Fills _diffTime before the coroutine's first display, so the first value shown is
			// computed rather than left at zero.
			this._updateFun();
		}
		// Started by name so that OnDestroy can stop it by the same string.
		StartCoroutine("IEunumUpdateTime");
	}

	/// <summary>
	/// Recomputes the value right away, then starts the loop only if it is not already running, so
	/// repeated calls do not stack coroutines.
	/// </summary>
	public void StartUpdateTime()
	{
		if(this._updateFun != null)
		{
			this._updateFun();
		}
		if( _isUpdate == false)
		{
			_isUpdate = true;
			StartCoroutine("IEunumUpdateTime");
		}
	}

	/// <summary>
	/// Shows the milliseconds elapsed since the private dungeon start time kept by GUIManager. Each
	/// call also adds 10 to GUIManager's shared PDungeonLeftTime and uses that as the countdown
	/// gate, so this label keeps ticking as long as that counter stays non-negative.
	/// </summary>
	private void UpdatePrivateDungeonTime()
	{
		TimeSpan diffTime = DateTime.Now.Subtract(MelbeTra.GUIManager.Instance.PriDunStartTime);
		_diffTime = (long)diffTime.TotalMilliseconds;
		MelbeTra.GUIManager.Instance.PDungeonLeftTime += 10;
		_updateTime = MelbeTra.GUIManager.Instance.PDungeonLeftTime;
	}

	/// <summary>
	/// Converts the time left before GWarDunRemainTime into whole seconds; the cast truncates, so
	/// 4.9 s left shows 4. After the deadline the value is negative, which ends the loop.
	/// </summary>
	private void UpdateGWarRemainTime()
	{
		TimeSpan diffTime = MelbeTra.GUIManager.Instance.GWarDunRemainTime.Subtract(DateTime.Now);
		_diffTime = (long)diffTime.TotalSeconds;
		_updateTime = _diffTime;
	}

	private void UpdateSelectDungeonItem()
	{
		--_updateTime;
		_diffTime = _updateTime;
	}

	/// <summary>
	/// Reads a stored stop time from player data entry (0, 21072) of the player keyed by the
	/// label's VarKeyName and subtracts the synced current time. This gives the milliseconds
	/// remaining, which turn negative once the stop time has passed.
	/// </summary>
	private void UpdateProtectedTime()
	{
		long TimeTable = CSPlayer.Instance.GetPlayerInfo(this._lbl.VarKeyName).GetPlayerData(0, 21072);
		DateTime ConvertedStopTiime = CSUtils.GetConvertedDateTimeFromLong(TimeTable);
		TimeSpan diffTime = ConvertedStopTiime - CSPlayer.Instance.GetCurSyncTime();
		_diffTime = (long)diffTime.TotalMilliseconds;
		_updateTime = _diffTime;
	}

	private void UpdateRegenTime()
	{
		_diffTime = MelbeTra.GUIManager.Instance.Get_RegenTime_War();
		_updateTime = _diffTime;
	}

	#region FinishFunc
	/// <summary>
	/// Runs when the protected time ends; it only acts when the label sits directly in a BitGroup,
	/// and then passes false to that group's SetHidableControl.
	/// </summary>
	private void FnishProtectedTime()
	{
		if(this._lbl != null && this._lbl.Parent is BitGroup)
		{
			BitGroup group = this._lbl.Parent as BitGroup;
			group.SetHidableControl(false);
		}
	}

	/// <summary>
	/// Re-enables the popup's end button once the countdown below zero has finished.
	/// </summary>
	private void FnishSelectPrivateDungeon()
	{
		if(this._lbl != null)
		{
			this._lbl.ParentWindow.SetEnableControl<BitButton>("5535_BTN_End", true);
		}
	}

	private void FnishSelectPublicDungeon()
	{
		if(this._lbl != null)
		{
			this._lbl.ParentWindow.SetEnableControl<BitButton>("5528_BTN_Confirmation", true);
		}
	}

	/// <summary>
	/// Deletes the label's entire parent window with no delay when the regen countdown ends.
	/// </summary>
	private void FnishRegenTime()
	{
		if(this._lbl != null)
		{
			MelbeTra.GUIManager.Instance.DeleteGUIObject(this._lbl.ParentWindow, 0.0f);
		}
	}
	#endregion

	/// <summary>
	/// Each pass displays first and then waits, so every value stays visible for one full
	/// _delayTime. The callback runs after the wait, and _isUpdate is only checked at the top of
	/// the loop.
	/// </summary>
	private IEnumerator IEunumUpdateTime()
	{
		while(_isUpdate)
		{
			if(this._lbl != null)
			{
				MelbeTra.GUIManager.Instance.UpdateContentsControl(this._lbl, null, _lbl.VarKeyName, this._diffTime);
			}
			yield return new WaitForSeconds(this._delayTime);

			if(this._updateTime >= 0)
			{
				if(this._updateFun != null)
				{
					this._updateFun();
				}
			}
			else
			{
				Free();
			}
		}
	}

	/// <summary>
	/// Clears the flag before running the finish callback, so the loop exits at its next check and
	/// Free does not run a second time from the coroutine.
	/// </summary>
	void Free()
	{
		_isUpdate = false;
		if(this._finishFun != null)
		{
			this._finishFun();
		}
	}

	/// <summary>
	/// The finish callback is not run here, so destroying the object ends the timer without any
	/// finish action.
	/// </summary>
	void OnDestroy()
	{
		this._lbl = null;
		this._isUpdate = false;
		this._updateFun = null;
		StopCoroutine("IEunumUpdateTime");
	}
}
