/*
 * Switches the guild agit ranch window between three tabs. GetCurToggle returns the first tab that
 * is on, checking 01, 02 and 03, and forces 01 on when none is. SelectGuildAgitRanchViewMenu
 * requires the item slot info group, shows each tab's groups only when that tab is chosen, moves
 * the slot info group depending on whether tab 02 was picked, and saves the chosen tab in
 * VarKeyName before redrawing. One instance is shared through Instance.
 */
using UnityEngine;
using MelbeTra;

public class GuildAgitRanchViewController
{
	static GuildAgitRanchViewController _instance = null;
	public GuildAgitRanchViewController ()
	{
	}

	public static GuildAgitRanchViewController Instance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = new GuildAgitRanchViewController ();
			}
			return _instance;
		}
	}

	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null) 
		{
			BitToggle toggle;
			
			toggle = window.GetControlByType<BitToggle>("5705_TAB_01");
			if (toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5705_TAB_02");
			if (toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5705_TAB_03");
			if (toggle.Value)
				return toggle;
			
			// Fallback: tab 01 is set on without firing its event.
			toggle = window.GetControlByType<BitToggle>("5705_TAB_01");
			toggle.SetValueWithoutEvent(true);
			return toggle;
		}
		
		return null;
	}

	// Menu 전환해야 하는 경우에 호출할 함수.
	public void SelectGuildAgitRanchViewMenu(BitToggle c)
	{
		BitWindow window = MelbeTra.GUIManager.Instance.GetWindow (c);
		if (window != null) 
		{
			// Without the item slot info group the method returns early, and no tab or group
			// changes.
			BitGroup grp = window.GetControlByType<BitGroup>("5705_GRP_ItemSlotInfo");
			if (grp == null)
				return;

			// Set by whichever tab matches. It stays DEFAULT if c matches none of the three names.
			GUITAB tab = GUITAB.DEFAULT;
			BitToggle toggle;

			// 도축장 사용 방법
			toggle = window.GetControlByType<BitToggle>("5705_TAB_01");
			if (c.name == "5705_TAB_01") 
			{
				tab = GUITAB._01;
				window.SetHidableControl<BitGroup>("5705_GRP_ItemInfo_01", true);
				toggle.SetTABValueWithoutEvent (true);
			} 
			else 
			{
				window.SetHidableControl<BitGroup>("5705_GRP_ItemInfo_01", false);
				toggle.SetTABValueWithoutEvent (false);
			}
			
			// 냉동 시설 사용 방법
			toggle = window.GetControlByType<BitToggle>("5705_TAB_02");
			if (c.name == "5705_TAB_02") 
			{
				tab = GUITAB._02;
				window.SetHidableControl<BitGroup>("5705_GRP_ItemInfo_02_01", true);
				window.SetHidableControl<BitGroup>("5705_GRP_ItemInfo_02_02", true);
				toggle.SetTABValueWithoutEvent (true);
				// Here tab 02 is the one that uses the left and top margins. Tabs 01 and 03 both
				// move the group to the right and bottom margins.
				grp.ForceSetXPosition (MainScreenController.GetXLength (grp.Style.margin.left));
				grp.ForceSetYPosition (MainScreenController.GetYLength (grp.Style.margin.top));
			} 
			else 
			{
				window.SetHidableControl<BitGroup>("5705_GRP_ItemInfo_02_01", false);
				window.SetHidableControl<BitGroup>("5705_GRP_ItemInfo_02_02", false);
				toggle.SetTABValueWithoutEvent (false);
				grp.ForceSetXPosition (MainScreenController.GetXLength (grp.Style.margin.right));
				grp.ForceSetYPosition (MainScreenController.GetYLength (grp.Style.margin.bottom));
			}
			
			toggle = window.GetControlByType<BitToggle>("5705_TAB_03");
			if (c.name == "5705_TAB_03") 
			{
				tab = GUITAB._03;
				window.SetHidableControl<BitGroup>("5705_GRP_ItemInfo_03", true);
				// Only tab 03 shows the slot question box.
				window.SetHidableControl<BitBox>("5705_BOX_ItemSlotQuestion", true);
				toggle.SetTABValueWithoutEvent (true);
			} 
			else
			{
				window.SetHidableControl<BitGroup>("5705_GRP_ItemInfo_03", false);
				window.SetHidableControl<BitBox>("5705_BOX_ItemSlotQuestion", false);
				toggle.SetTABValueWithoutEvent (false);
			}

			// Selecting tab 03, for example, stores (int)GUITAB._03 on the window.
			window.VarKeyName = (int)tab;

			// The redraw comes after VarKeyName is set.
			MelbeTra.GUIManager.Instance.Update_5705_GRP_ItemSlotInfo(window, 0, 0);
		}
	}
}
