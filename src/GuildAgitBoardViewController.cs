/*
 * Switches the guild agit board window between three tabs, each paired with one group: summary,
 * guild rank and personal rank. GetCurToggle returns the first tab that is on, checking 01, 03 and
 * 04 in that order, and forces 01 on when none is. SelectGuildAgitBoardViewMenu finds the window
 * through GUIManager, shows only the group whose tab name equals the chosen toggle's name, hides
 * the rest and then redraws the window. One instance is shared through Instance.
 */
using UnityEngine;
using MelbeTra;

public class GuildAgitBoardViewController
{
	static GuildAgitBoardViewController instance = null;

	public GuildAgitBoardViewController()
	{ }

	public static GuildAgitBoardViewController Instance
	{
		get 
		{
			if (instance == null)
			{
				instance = new GuildAgitBoardViewController ();
			}
			return instance;
		}
	}

	/// <summary>
	/// Returns null for a null window; otherwise always returns a toggle.
	/// </summary>
	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			BitToggle toggle;
			
			toggle = window.GetControlByType<BitToggle>("5515_TAB_01");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5515_TAB_03");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5515_TAB_04");
			if (toggle.Value)
			{
				return toggle;
			}
			
			// Fallback: tab 01 is set on without raising its event.
			toggle = window.GetControlByType<BitToggle>("5515_TAB_01");
			toggle.SetValueWithoutEvent(true);
			return toggle;
		}
		
		return null;
	}
	
	// Menu 전환해야 하는 경우에 호출할 함수.
	public void SelectGuildAgitBoardViewMenu(BitToggle c)
	{
		// The window is looked up from the toggle through GUIManager; a null window leaves
		// everything unchanged.
		BitWindow window = MelbeTra.GUIManager.Instance.GetWindow(c);
		if (window != null)
		{
			BitToggle toggle;
			
			//요약
			toggle = window.GetControlByType<BitToggle>("5515_TAB_01");
			// Names must match exactly, so a toggle that matches none of the three names leaves
			// every tab off and every group hidden before the redraw.
			if (c.name == "5515_TAB_01")
			{
				toggle.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5515_GRP_Sum", true);
			}
			else
			{
				toggle.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5515_GRP_Sum", false);
			}
			//길드 순위
			toggle = window.GetControlByType<BitToggle>("5515_TAB_03");
			if (c.name == "5515_TAB_03")
			{
				toggle.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5515_GRP_GRank", true);
			}
			else
			{
				toggle.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5515_GRP_GRank", false);
			}
			//개인 순위
			toggle = window.GetControlByType<BitToggle>("5515_TAB_04");
			if (c.name == "5515_TAB_04")
			{
				toggle.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5515_GRP_PRank", true);
			}
			else
			{
				toggle.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5515_GRP_PRank", false);
			}
			
			// Redraw after all three tabs have been set.
			MelbeTra.GUIManager.Instance.Update_5515_WIN_AgitBoard(window);
		}
	}
}
