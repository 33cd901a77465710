/*
 * Tracks which tab of the cwar window is active and switches the window's visible content to match
 * a chosen tab. GetCurToggle checks the tab toggles in a fixed order and returns the first one
 * that is on. If none is on, it turns the CwarState tab on and returns it. SelectCwarViewMenu goes
 * through every tab, turning on a tab and its matching group only when the chosen toggle's name
 * contains that tab's name, and turning off all the others. It then asks GUIManager to refresh the
 * cwar UI. One instance is shared through Instance.
 */
using UnityEngine;
using System;
using MelbeTra;

public class CwarViewController
{
	/// <summary>
	/// Shared instance, created on the first read of Instance with no locking.
	/// </summary>
	static CwarViewController instance = null;
	public CwarViewController()
	{
	}

	public static CwarViewController Instance
	{
		get
		{
			if(instance == null)
				instance = new CwarViewController();
			return instance;
		}
	}

	/// <summary>
	/// The order of the checks decides the result: if several toggles read on, the first one in
	/// this list wins. A null window returns null.
	/// </summary>
	public BitToggle GetCurToggle(BitWindow window)
	{
		if(window != null)
		{
			BitToggle toggle;
			toggle = window.GetControlByType<BitToggle>("5564_TAB_CwarState");
			if(toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5564_TAB_HeroRank");
			if(toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5564_TAB_GuildRank");
			if(toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5564_TAB_MyGuildRank");
			if(toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5564_TAB_WeekRank");
			if(toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5564_TAB_MonthRank");
			if(toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5564_TAB_MonthWinRank");
			// MonthWinRank and MonthRateRank are checked for null before Value is read, so a
			// window without these tabs still reaches the default below.
			if(toggle != null && toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5564_TAB_MonthRateRank");
			if(toggle != null && toggle.Value)
				return toggle;

			// No tab is on, so CwarState is switched on through the no-event setter and returned
			// as the current tab.
			toggle = window.GetControlByType<BitToggle>("5564_TAB_CwarState");
			toggle.SetValueWithoutEvent(true);
			return toggle;
		}
		return null;
	}
	// Menu 전환해야 하는 경우우에 호출할 함수.
	public void SelectCwarViewMenu(BitToggle c)
	{
		// A null toggle does nothing; otherwise the window is taken from the toggle's own
		// ParentWindow.
		if(c != null)
		{
			BitWindow window = c.ParentWindow;

			BitToggle t = window.GetControlByType<BitToggle>("5564_TAB_CwarState");
			// The match uses Contains, not equality. No tab name here contains another one
			// (MyGuildRank does not contain GuildRank, for example), so at most one tab turns on.
			if(c.name.Contains("5564_TAB_CwarState"))
			{
				t.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5564_GRP_CwarState", true);
			}
			else
			{
				t.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5564_GRP_CwarState", false);
			}

			t = window.GetControlByType<BitToggle>("5564_TAB_HeroRank");
			if(c.name.Contains("5564_TAB_HeroRank"))
			{
				t.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5564_GRP_HeroRank", true);
			}
			else
			{
				t.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5564_GRP_HeroRank", false);
			}

			t = window.GetControlByType<BitToggle>("5564_TAB_GuildRank");
			if(c.name.Contains("5564_TAB_GuildRank"))
			{
				t.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5564_GRP_GuildRank", true);
			}
			else
			{
				t.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5564_GRP_GuildRank", false);
			}

			t = window.GetControlByType<BitToggle>("5564_TAB_MyGuildRank");
			if(c.name.Contains("5564_TAB_MyGuildRank"))
			{
				t.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5564_GRP_MyGuildRank", true);
			}
			else
			{
				t.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5564_GRP_MyGuildRank", false);
			}
			
			t = window.GetControlByType<BitToggle>("5564_TAB_WeekRank");
			if(c.name.Contains("5564_TAB_WeekRank"))
			{
				t.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5564_GRP_WeekRank", true);
			}
			else
			{
				t.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5564_GRP_WeekRank", false);
			}

			t = window.GetControlByType<BitToggle>("5564_TAB_MonthRank");
			if(c.name.Contains("5564_TAB_MonthRank"))
			{
				t.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5564_GRP_MonthRank", true);
			}
			else
			{
				t.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5564_GRP_MonthRank", false);
			}

			// These two tabs are optional: when the window lacks the toggle, both the tab and its
			// group are left as they are.
			t = window.GetControlByType<BitToggle>("5564_TAB_MonthWinRank");
			if(t != null)
			{
				var isOn = c.name.Contains("5564_TAB_MonthWinRank");
				t.SetTABValueWithoutEvent(isOn);
				window.SetHidableControl<BitGroup>("5564_GRP_MonthWinRank", isOn);
			}

			t = window.GetControlByType<BitToggle>("5564_TAB_MonthRateRank");
			if(t != null)
			{
				var isOn = c.name.Contains("5564_TAB_MonthRateRank");
				t.SetTABValueWithoutEvent(isOn);
				window.SetHidableControl<BitGroup>("5564_GRP_MonthRateRank", isOn);
			}

			// The refresh comes last, after every tab and group has been given its final state.
			MelbeTra.GUIManager.Instance.UpdateCWarUI();
		}
	}
}
