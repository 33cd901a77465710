/*
 * Polls whether the commander UI needs refreshing, first after a 1 s wait and then every 0.4 s.
 * When it does, the code clears the request flag and has GUIManager rebuild the list. _isUpdate is
 * never cleared here, so polling lasts until the object is disabled or destroyed, and destruction
 * also clears the flag.
 */
using UnityEngine;
using System.Collections;
using MelbeTra;

public class CommanderListUpdator : MonoBehaviour {

	private WaitForSeconds _waitSecond = new WaitForSeconds(0.4f);
	private WaitForSeconds _waitDelay = new WaitForSeconds(1.0f);
	private bool _isUpdate = true; // 미리 사용하지 않아도 되게...

	// Use this for initialization
	IEnumerator Start () {

		yield return _waitDelay;

		while( _isUpdate )
		{
			yield return _waitSecond;

			if( GUIManager.Instance.GuiUtil.IsUpdate_CommanderUI() )
			{
				GUIManager.Instance.GuiUtil.IsNeedUpdateCommanderList = false;
				GUIManager.Instance.UpdateCommanderList();
			}
		}
		
	}

	void OnDestroy()
	{
		GUIManager.Instance.GuiUtil.IsNeedUpdateCommanderList = false;
		_waitSecond = null;
		_waitDelay = null;
	}
}
