/*
 * Switches the guild agit laundry window between two tabs. GetCurToggle returns the first of 01 or
 * 02 that is on and forces 01 on when neither is. SelectGuildAgitLaundryViewMenu requires the item
 * slot info group, shows or hides each tab's groups, moves that group according to the selection,
 * records the chosen tab in the window's VarKeyName and redraws the laundry group. One instance is
 * shared through Instance.
 */
using UnityEngine;
using MelbeTra;

public class GuildAgitLaundryViewController
{
	static GuildAgitLaundryViewController _instance = null;
	public GuildAgitLaundryViewController ()
	{
	}
	
	public static GuildAgitLaundryViewController Instance
	{
		get
		{
			if (_instance == null) 
			{
				_instance = new GuildAgitLaundryViewController ();
			}
			return _instance;
		}
	}

	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null) 
		{
			BitToggle toggle;
			
			toggle = window.GetControlByType<BitToggle>("5517_TAB_01");
			if (toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5517_TAB_02");
			if (toggle.Value)
				return toggle;
			
			// Fallback when no tab is on: tab 01 is set on without its event.
			toggle = window.GetControlByType<BitToggle>("5517_TAB_01");
			toggle.SetValueWithoutEvent(true);
			return toggle;
		}
		
		return null;
	}

	// Menu 전환해야 하는 경우에 호출할 함수.
	public void SelectGuildAgitLaundryViewMenu(BitToggle c)
	{
		BitWindow window = MelbeTra.GUIManager.Instance.GetWindow (c);
		if (window != null) 
		{
			// The item slot info group is required; if it is missing, the method returns before
			// any tab or group changes.
			BitGroup grp = window.GetControlByType<BitGroup>("5517_GRP_ItemSlotInfo");
			if (grp == null)
				return;

			// This stays DEFAULT when c matches neither tab name, and that value is still written
			// to VarKeyName.
			GUITAB tab = GUITAB.DEFAULT;
			BitToggle toggle;

			// 세탁 시설 사용 방법
			toggle = window.GetControlByType<BitToggle>("5517_TAB_01");
			if (c.name == "5517_TAB_01") 
			{
				tab = GUITAB._01;
				window.SetHidableControl<BitGroup>("5517_GRP_ItemInfo_02_01", true);
				window.SetHidableControl<BitGroup>("5517_GRP_ItemInfo_02_02", true);
				toggle.SetTABValueWithoutEvent (true);
				// Tab 01 places the slot info group at its style's left and top margins. Any other
				// selection places it at the right and bottom margins. Each value is converted
				// through MainScreenController.
				grp.ForceSetXPosition (MainScreenController.GetXLength (grp.Style.margin.left));
				grp.ForceSetYPosition (MainScreenController.GetYLength (grp.Style.margin.top));
			} 
			else 
			{
				window.SetHidableControl<BitGroup>("5517_GRP_ItemInfo_02_01", false);
				window.SetHidableControl<BitGroup>("5517_GRP_ItemInfo_02_02", false);
				toggle.SetTABValueWithoutEvent (false);
				grp.ForceSetXPosition (MainScreenController.GetXLength (grp.Style.margin.right));
				grp.ForceSetYPosition (MainScreenController.GetYLength (grp.Style.margin.bottom));
			}
			
			toggle = window.GetControlByType<BitToggle>("5517_TAB_02");
			if (c.name == "5517_TAB_02") 
			{
				tab = GUITAB._02;
				window.SetHidableControl<BitGroup>("5517_GRP_ItemInfo_03", true);
				// Tab 02 also shows the slot question box, and hides it otherwise.
				window.SetHidableControl<BitBox>("5517_BOX_ItemSlotQuestion", true);
				toggle.SetTABValueWithoutEvent (true);
			} 
			else
			{
				window.SetHidableControl<BitGroup>("5517_GRP_ItemInfo_03", false);
				window.SetHidableControl<BitBox>("5517_BOX_ItemSlotQuestion", false);
				toggle.SetTABValueWithoutEvent (false);
			}

			// The enum is stored as an int; selecting tab 02, for example, stores (int)GUITAB._02.
			window.VarKeyName = (int)tab;

			// The redraw runs after VarKeyName is set.
			MelbeTra.GUIManager.Instance.Update_5517_GRP_Laundry(window, 0, 0);
		}
	}
}
