/*
 * Handles the guild agit workshop window's three tabs: compose, decompose and rank.
 * ReqeustGuildAgitWorkshopViewMenu is the entry point for a tab click. For tabs 01 and 02 it sends
 * a status request through GUIManager with 0 or 1. For tab 03 it switches the view directly with
 * tabNo 2. SelectGuildAgitWorkshopViewMenu sets the tab states, shows either the rank group or the
 * main group, hides one part of the main group depending on tabNo, and redraws. One instance is
 * shared through Instance.
 */
using UnityEngine;
using MelbeTra;

public class GuildAgitWorkshopViewController
{
	static GuildAgitWorkshopViewController instance = null;

	public GuildAgitWorkshopViewController()
	{ }

	public static GuildAgitWorkshopViewController Instance
	{
		get 
		{
			if (instance == null)
			{
				instance = new GuildAgitWorkshopViewController ();
			}
			return instance;
		}
	}

	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			BitToggle toggle;
			
			toggle = window.GetControlByType<BitToggle>("5513_TAB_01");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5513_TAB_02");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5513_TAB_03");
			if (toggle.Value)
			{
				return toggle;
			}
			
			// No tab is on, so tab 01 is set on without raising its event.
			toggle = window.GetControlByType<BitToggle>("5513_TAB_01");
			toggle.SetValueWithoutEvent(true);
			return toggle;
		}
		
		return null;
	}
	
	// Menu 전환해야 하는 경우에 호출할 함수.
	public void SelectGuildAgitWorkshopViewMenu(BitToggle c, long agitBldg, long tabNo)
	{
		BitWindow window = MelbeTra.GUIManager.Instance.GetWindow(c);
		if (window != null)
		{
			BitToggle toggle;
			
			//합성 방법
			toggle = window.GetControlByType<BitToggle>("5513_TAB_01");
			// Tabs 01 and 02 only change their own toggle state. Which part of the main group
			// stays visible is decided by tabNo below, not by these names.
			if (c.name == "5513_TAB_01")
			{
				toggle.SetTABValueWithoutEvent(true);
			}
			else
			{
				toggle.SetTABValueWithoutEvent(false);
			}

			//분해 방법
			toggle = window.GetControlByType<BitToggle>("5513_TAB_02");
			if (c.name == "5513_TAB_02")
			{
				toggle.SetTABValueWithoutEvent(true);
			}
			else
			{
				toggle.SetTABValueWithoutEvent(false);
			}

			//순위
			toggle = window.GetControlByType<BitToggle>("5513_TAB_03");
			// The rank tab hides the main group and shows the rank group. Any other selection does
			// the reverse.
			if (c.name == "5513_TAB_03")
			{
				toggle.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5513_GRP_Main", false);
				window.SetHidableControl<BitGroup>("5513_GRP_Rank", true);
			}
			else
			{
				toggle.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5513_GRP_Rank", false);
				window.SetHidableControl<BitGroup>("5513_GRP_Main", true);
				// A tabNo of 0 hides the Make group; any other value hides the Decompose group.
				if(tabNo == 0)
					window.SetHidableControl<BitGroup>("5513_GRP_Make", false);
				else
					window.SetHidableControl<BitGroup>("5513_GRP_Decompose", false);
			}

			MelbeTra.GUIManager.Instance.Update_GAgitBld_WIN_AgitMineAndWorkshop(window, agitBldg, tabNo);
		}
	}

	/// <summary>
	/// If the clicked toggle has turned off, it is set back on without an event and nothing is
	/// requested.
	/// </summary>
	public void ReqeustGuildAgitWorkshopViewMenu(BitToggle c, long agitBldg, long tabNo)
	{
		if (c.Value == false) 
		{
			c.SetTABValueWithoutEvent (true);
			return;
		}

		if(c.name == "5513_TAB_01")
		{
			// Tabs 01 and 02 only send a status request with 0 or 1 and do not switch the view
			// here. Tab 03 switches at once, passing tabNo 2.
			MelbeTra.GUIManager.Instance.RequestStatusGuildAgit(agitBldg, 0);
		}
		else if(c.name == "5513_TAB_02")
		{
			MelbeTra.GUIManager.Instance.RequestStatusGuildAgit(agitBldg, 1);
		}
		else if(c.name == "5513_TAB_03")
		{
			SelectGuildAgitWorkshopViewMenu(c, agitBldg, 2);
		}
	}
}
