/*
 * Walks the mail list from CSMailManager one entry at a time. For each mail it asks the server for
 * the detail, then the goods, and in delete mode the removal. GetAllMailItem loads the list and
 * starts IEnumGetAllItem, which drives each mail through IEnumRequestGetAllItem, and both wait on
 * CheckReqeustMailState for the reply. _isUpdate gates the whole run and any step can clear it.
 * delayCout is shared between the wait and its callers and marks a time-out.
 */
using LanvoTra.PlayerData;
using System.Collections.Generic;
using UnityEngine;

public class CSMailRequestController : MonoBehaviour
{
	public enum RequestType
	{
		_GetAll,
		_GetAllDelete
	}

	/// <summary>
	/// True while a run is in progress, so a second GetAllMailItem call during a run is ignored.
	/// </summary>
	private bool _isUpdate;

	private float delayCout;

	private int _maxCount;

	private int _currentIndex;

	private CSMailManager.MailBasic_INFO _currentInfo;

	private CSMailRequestController.RequestType _requestType;

	private List<CSMailManager.MailBasic_INFO> _tempMailInfoList;

	private bool SetCurrentMailInfo()
	{
		if (this._maxCount > this._currentIndex)
		{
			this._currentInfo = this._tempMailInfoList[this._currentIndex];
			return true;
		}
		return false;
	}

	public void GetAllMailItem(long getType)
	{
		if (this._isUpdate)
		{
			return;
		}
		this.InitMailBasicInfoList();
		// A getType of 0 maps to _GetAll and 1 maps to _GetAllDelete.
		this._requestType = (CSMailRequestController.RequestType)((int)getType);
		this._isUpdate = true;
		// Started by name, so renaming IEnumGetAllItem breaks this call without a compile error.
		base.StartCoroutine("IEnumGetAllItem");
	}

	private void InitMailBasicInfoList()
	{
		this._tempMailInfoList = CSMailManager.Instance.GetMailBasicInfoList();
		this._maxCount = this._tempMailInfoList.Count;
		this._currentIndex = 0;
		this.delayCout = 0f;
	}

	private System.Collections.IEnumerator CheckReqeustMailState()
	{
		this.delayCout = 0f;
		// Polls every 0.2 s until the current mail has its detail and MoveRequestCount is 0. It
		// gives up after about 15 waits (about 3 s), and callers read delayCout afterward to
		// detect the time-out.
		while (!this._currentInfo.IsHavingDetailInfo || this._currentInfo.MoveRequestCount > 0L)
		{
			if (this.delayCout < 3f)
			{
				yield return new WaitForSeconds(0.2f);
			}
			else
			{
				break;
			}
			this.delayCout += 0.2f;
		}
		yield break;
	}

	private System.Collections.IEnumerator CheckReqeustMailDelete()
	{
		this.delayCout = 0f;
		while (this._currentInfo != null)
		{
			if (this.delayCout < 3f)
			{
				yield return new WaitForSeconds(0.2f);
			}
			else
			{
				break;
			}
			this.delayCout += 0.2f;
		}
		yield break;
	}

	private System.Collections.IEnumerator IEnumRequestGetAllItem()
	{
		this._currentInfo.SetRequestGetMailGoods();
		this._currentInfo.RequestGetMailGoodsAll();
		yield return base.StartCoroutine("CheckReqeustMailState");
		if (this.delayCout > 3f)
		{
			this._isUpdate = false;
		}
		if (this._isUpdate && this._requestType == CSMailRequestController.RequestType._GetAllDelete)
		{
			// A mail that fails CheckDeletable ends the whole run, not just the step for that
			// mail.
			if (!this._currentInfo.CheckDeletable())
			{
				this._isUpdate = false;
			}
			if (this._isUpdate)
			{
				CSGameConnector.Instance.RequestDeleteMail(this._currentInfo.GMB_EID);
				yield return base.StartCoroutine("CheckReqeustMailState");
				if (this.delayCout > 3f)
				{
					this._isUpdate = false;
				}
			}
		}
		yield break;
	}

	private System.Collections.IEnumerator IEnumGetAllItem()
	{
		while (this._isUpdate)
		{
			// Reaching the end reloads the list and starts over at 0. The loop ends only on an
			// empty list, a detail time-out, or IEnumRequestGetAllItem clearing _isUpdate.
			if (this._currentIndex >= this._maxCount)
			{
				this.InitMailBasicInfoList();
				Debug.Log("IEnumGetAllItem _currentIndex = 0");
			}
			if (!this.SetCurrentMailInfo())
			{
				Debug.Log(string.Concat(new object[]
				{
					"IEnumGetAllItem  SetCurrentMailInfo() == false, _currentIndex:",
					this._currentIndex,
					"_maxCount: ",
					this._maxCount
				}));
				break;
			}
			if (!this._currentInfo.IsHavingDetailInfo)
			{
				CSGameConnector.Instance.RequestDetailInfoOfMail(this._currentInfo.GMB_EID);
				yield return base.StartCoroutine("CheckReqeustMailState");
				if (this.delayCout > 3f)
				{
					break;
				}
			}
			yield return base.StartCoroutine("IEnumRequestGetAllItem");
			int currentIndex = this._currentIndex;
			this._currentIndex = currentIndex + 1;
		}
		// Every break reaches this cleanup, so the next GetAllMailItem call starts from a fresh
		// state.
		this._isUpdate = false;
		this._tempMailInfoList.Clear();
		this._tempMailInfoList = null;
		this._currentInfo = null;
		if (this._requestType == CSMailRequestController.RequestType._GetAllDelete)
		{
			MelbeTra.GUIManager.Instance.Close_5261_WIN_MailReceive();
		}
		yield break;
	}
}
