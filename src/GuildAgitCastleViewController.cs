/*
 * Switches the guild agit castle window between two tabs, one for info and one for ranking.
 * GetCurToggle returns whichever of 01 or 02 is on and forces 01 on when neither is.
 * SelectGuildAgitCastleViewMenu shows the group paired with the tab whose name equals the chosen
 * toggle's, hides the other, and redraws the window for the given building value. One instance is
 * shared through Instance.
 */
using UnityEngine;
using MelbeTra;

public class GuildAgitCastleViewController
{
	static GuildAgitCastleViewController instance = null;

	public GuildAgitCastleViewController()
	{ }

	public static GuildAgitCastleViewController Instance
	{
		get 
		{
			if (instance == null)
			{
				instance = new GuildAgitCastleViewController ();
			}
			return instance;
		}
	}

	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			BitToggle toggle;
			
			toggle = window.GetControlByType<BitToggle>("5511_TAB_01");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5511_TAB_02");
			if (toggle.Value)
			{
				return toggle;
			}
			
			// Neither tab is on, so tab 01 is set on without firing its event.
			toggle = window.GetControlByType<BitToggle>("5511_TAB_01");
			toggle.SetValueWithoutEvent(true);
			return toggle;
		}
		
		return null;
	}
	
	// Menu 전환해야 하는 경우에 호출할 함수.
	public void SelectGuildAgitCastleViewMenu(BitToggle c, long agitBldg)
	{
		// A window that cannot be found from the toggle makes this call do nothing.
		BitWindow window = MelbeTra.GUIManager.Instance.GetWindow(c);
		if (window != null)
		{
			BitToggle toggle;
			
			//정보
			toggle = window.GetControlByType<BitToggle>("5511_TAB_01");
			if (c.name == "5511_TAB_01")
			{
				toggle.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5511_GRP_Main", true);
			}
			else
			{
				toggle.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5511_GRP_Main", false);
			}
			//랭킹
			toggle = window.GetControlByType<BitToggle>("5511_TAB_02");
			if (c.name == "5511_TAB_02")
			{
				toggle.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5511_GRP_Rank", true);
			}
			else
			{
				toggle.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5511_GRP_Rank", false);
			}

			// agitBldg is used only here; it is passed straight to the redraw.
			MelbeTra.GUIManager.Instance.Update_5511_WIN_AgitCastle(window, agitBldg);
		}
	}
}
