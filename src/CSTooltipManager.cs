/*
 * Keeps one persistent instance that registers and removes input callbacks on a shared
 * CSInputHandler. For a named control in a UI prefab, or in every child of an NGUI grid, it
 * registers a press handler and a release handler on the matching GameObject, with the prefab's
 * UIManager2 as the target that receives them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using CSEnum;

public class CSTooltipManager : TSingleton<CSTooltipManager> 
{
	/// <summary>
	/// A second instance destroys its own GameObject, so the first one, kept alive across scene
	/// loads by DontDestroyOnLoad, stays the only instance.
	/// </summary>
	protected override void Awake()
	{
		if(FindObjectsOfType(GetType()).Length > 1)
		{
			Destroy(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}
	public void OnAddEvent(long a_ID, GameObject a_GO, string a_FuncName, CSEnum.INPUT.EVENT_TYPE a_Type, MonoBehaviour a_Target)
	{
		TSingleton<CSInputHandler>.Instance.AddEvent(a_ID, a_GO, a_FuncName, a_Type, a_Target);
	}
	/// <summary>
	/// Does nothing if no manager is found for the prefab name or the control name is not found in
	/// it. Otherwise both a press and a release event are registered, even when a_Releasefunc is
	/// left at its empty default.
	/// </summary>
	public void OnAddEventUI(long a_ID, string a_PrefabName, string a_ControlName, string a_Pressfunc, string a_Releasefunc = "")
	{
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(a_PrefabName);
		if(uiManager != null)
		{
			Transform outObject = null;
			if(uiManager.GetUIGameObject(a_ControlName,out outObject))
			{
				TSingleton<CSInputHandler>.Instance.AddEvent(a_ID, outObject.gameObject, a_Pressfunc, CSEnum.INPUT.EVENT_TYPE.PRESS, uiManager);
				TSingleton<CSInputHandler>.Instance.AddEvent(a_ID, outObject.gameObject, a_Releasefunc, CSEnum.INPUT.EVENT_TYPE.RELEASE, uiManager);
			}
		}
	}
	public void OnAddEventGrid(long a_ID, NGUIGridBuilder a_GridBuilder, string a_PrefabName, string a_ControlName, string a_Pressfunc, string a_Releasefunc = "")
	{
		UIManager2 uiManager = TSingleton<UIPrefabManager>.Instance.GetUIManager(a_PrefabName);
		if(uiManager != null)
		{
			NGUIGridBuilder builder = a_GridBuilder;
			if(builder != null)
			{
				GameObject child = null;
				Transform[] trArr = null;
				List<long> keyList = builder.GetKeyList();
				// The key list only sets how many child indexes are visited.
				// GetComponentsInChildren includes the child itself and inactive descendants.
				// Every transform whose name matches registers its own pair of events, so a grid
				// of 3 children with one match each gives 6 registrations.
				for(int i=0; i<keyList.Count; i++)
				{
					child = builder.GetChild(i);
					if(child != null)
					{
						trArr = child.transform.GetComponentsInChildren<Transform>(true);
						for(int j=0; j<trArr.Length; j++)
						{
							if(a_ControlName.Equals(trArr[j].name))
							{
								TSingleton<CSInputHandler>.Instance.AddEvent(a_ID, trArr[j].gameObject, a_Pressfunc, CSEnum.INPUT.EVENT_TYPE.PRESS, uiManager);
								TSingleton<CSInputHandler>.Instance.AddEvent(a_ID, trArr[j].gameObject, a_Releasefunc, CSEnum.INPUT.EVENT_TYPE.RELEASE, uiManager);
							}
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Removes the press, release and click events from the object, covering event types that other
	/// methods register.
	/// </summary>
	public void OnDelEvent(GameObject a_GO)
	{
		TSingleton<CSInputHandler>.Instance.DelEvent(a_GO, CSEnum.INPUT.EVENT_TYPE.PRESS);
		TSingleton<CSInputHandler>.Instance.DelEvent(a_GO, CSEnum.INPUT.EVENT_TYPE.RELEASE);
		TSingleton<CSInputHandler>.Instance.DelEvent(a_GO, CSEnum.INPUT.EVENT_TYPE.CLICK);
	}
}
