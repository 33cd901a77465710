/*
 * Switches a window between a General tab and a Gear tab. GetCurToggle reports which toggle is on
 * and turns General on when neither is. SelectSendMailViewMenu takes the clicked toggle and sets
 * both tabs without raising events. It then shows only the matching group and has the GUI manager
 * refresh that tab's contents.
 */
using UnityEngine;

public class AttatchedMailViewController
{


	private static AttatchedMailViewController instance;
	
	/// <summary>
	/// Created on first access and then reused; the class keeps no other state, so one instance
	/// serves every window.
	/// </summary>
	public static AttatchedMailViewController Instance
	{
		get
		{
			if (instance == null)
			{	
				instance = new AttatchedMailViewController();
			}
			return instance;
		}
	}

	//此为开始地方
	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			// General is checked first, so it wins if both toggles are on.
			BitToggle toggle = window.GetControlByType<BitToggle>("5262_TAB_General");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5262_TAB_Gear");
			if (toggle.Value)
			{
				return toggle;
			}

			//默认初始化为General
			toggle = window.GetControlByType<BitToggle>("5262_TAB_General");
			// Setting the value without an event means no selection handler runs, so the groups
			// are not shown or hidden here.
			toggle.SetValueWithoutEvent(true);
			
			return toggle;
		}
		return null;
	}
	
	public void SelectSendMailViewMenu(BitToggle c)
	{
		BitWindow parent = MelbeTra.GUIManager.Instance.GetWindow(c);
		if (parent != null)
		{
			BitToggle tab = parent.GetControlByType<BitToggle>("5262_TAB_General");
			// The match uses Contains, so any control name that includes the tab name counts as
			// that tab.
			if (c.name.Contains("5262_TAB_General"))
			{
				tab.SetTABValueWithoutEvent(true);
				parent.SetHidableControl<BitGroup> ("5262_GRP_General", true);
				MelbeTra.GUIManager.Instance.UpdateOn5262_TST_General(parent);
			}
			else
			{
				tab.SetTABValueWithoutEvent(false);
				parent.SetHidableControl<BitGroup> ("5262_GRP_General", false);
			}
			
			tab = parent.GetControlByType<BitToggle>("5262_TAB_Gear");
			if (c.name.Contains("5262_TAB_Gear"))
			{
				tab.SetTABValueWithoutEvent(true);
				parent.SetHidableControl<BitGroup> ("5262_GRP_Gear", true);
				MelbeTra.GUIManager.Instance.UpdateOn5262_TST_Gear(parent);
			}
			else
			{
				tab.SetTABValueWithoutEvent(false);
				parent.SetHidableControl<BitGroup> ("5262_GRP_Gear", false);
			}
		}
	}
}
