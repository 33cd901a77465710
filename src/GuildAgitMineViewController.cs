/*
 * Switches the guild agit mine window between two tabs, each showing one group: main or rank.
 * GetCurToggle returns whichever of 01 or 02 is on and forces 01 on when neither is.
 * SelectGuildAgitMineViewMenu shows the group of the tab whose name equals the chosen toggle's,
 * hides the other, and redraws through the mine-and-workshop update with the building value. One
 * instance is shared through Instance.
 */
using UnityEngine;
using MelbeTra;

public class GuildAgitMineViewController
{
	static GuildAgitMineViewController instance = null;

	public GuildAgitMineViewController()
	{ }

	public static GuildAgitMineViewController Instance
	{
		get 
		{
			if (instance == null)
			{
				instance = new GuildAgitMineViewController ();
			}
			return instance;
		}
	}

	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			BitToggle toggle;
			
			toggle = window.GetControlByType<BitToggle>("5512_TAB_01");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5512_TAB_02");
			if (toggle.Value)
			{
				return toggle;
			}
			
			// Neither tab is on: tab 01 is set on without firing its event and returned.
			toggle = window.GetControlByType<BitToggle>("5512_TAB_01");
			toggle.SetValueWithoutEvent(true);
			return toggle;
		}
		
		return null;
	}
	
	// Menu 전환해야 하는 경우에 호출할 함수.
	public void SelectGuildAgitMineViewMenu(BitToggle c, long agitBldg)
	{
		// Nothing changes if no window is found for the toggle.
		BitWindow window = MelbeTra.GUIManager.Instance.GetWindow(c);
		if (window != null)
		{
			BitToggle toggle;
			
			toggle = window.GetControlByType<BitToggle>("5512_TAB_01");
			if (c.name == "5512_TAB_01")
			{
				toggle.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5512_GRP_Main", true);
			}
			else
			{
				toggle.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5512_GRP_Main", false);
			}
			
			toggle = window.GetControlByType<BitToggle>("5512_TAB_02");
			if (c.name == "5512_TAB_02")
			{
				toggle.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5512_GRP_Rank", true);
			}
			else
			{
				toggle.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5512_GRP_Rank", false);
			}
			
			// This shares its redraw with the workshop window. It passes agitBldg and a fixed 0 as
			// the last argument.
			MelbeTra.GUIManager.Instance.Update_GAgitBld_WIN_AgitMineAndWorkshop(window, agitBldg, 0);
		}
	}
}
