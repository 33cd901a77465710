/*
 * Shows a one-line chat popup and hides it 15 seconds after the latest text arrives. SetBitControl
 * must be called first, since it binds the form, window and label that the other methods use.
 * Update_OUtlineText(true) refreshes the text and resets the timer, starting the hide coroutine
 * only if none is running. Passing false ends a running coroutine, which then deactivates the
 * object, or deactivates the object directly if none is running.
 */
using UnityEngine;
using System.Collections;

public class SGChatOutLine : MonoBehaviour
{
	BitForm _form;
	BitWindow _window;
	BitLabel _lbl;
	bool _isUpdate;
	float _curtime;
	/// <summary>
	/// Seconds without new text before the popup hides; new text resets _curtime to zero.
	/// </summary>
	float _endTiem = 15f;

	public void SetBitControl(BitWindow window)
	{
		this._form = (BitForm)this.GetComponent(typeof(BitForm));
		this._window = window;
		this._lbl = this._window.GetControlByType<BitLabel>("5103_LBL_ChatOut_All");
	}

	public void Set_FormDepth_MostTop()
	{
		this._form.FormDepth = Zenmelix.Unity.Gui.GUIDepth.MostTop;
	}

	public void Set_WindowPosition(float posX, float PosY)
	{
		this._window.ForceSetPosition(posX, PosY);
	}

	public void Update_OUtlineText(bool flag)
	{
		if(flag)
		{
			this._lbl.Text = CSChatManager.Instance.GetOutLineText(ref this._lbl);
			this._curtime = 0.0f;
			if(!this._isUpdate)
			{
				this.gameObject.SetActive(true);
				this._isUpdate = true;
				StartCoroutine(IEunumUpdateActive());
			}
		}
		else if(this._isUpdate)
		{
			// The coroutine sees the cleared flag on its next frame and deactivates the object
			// itself.
			this._isUpdate = false;
		}
		else
		{
			this.gameObject.SetActive(false);
		}
	}

	IEnumerator IEunumUpdateActive()
	{
		while(this._isUpdate)
		{
			// Adds this frame's time before yielding, so the check after the yield compares
			// against the updated total.
			this._curtime += Time.deltaTime;
			yield return null;
			if(this._curtime >= this._endTiem)
			{
				this._isUpdate = false;
			}
		}
		this.gameObject.SetActive(false);
	}
}
