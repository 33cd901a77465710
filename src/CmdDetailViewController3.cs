/*
 * Switches a window between a DetailInfo tab and a DetailGear tab, then refreshes it through
 * UpdateContents_5554_WIN_Troops. GetCurToggle returns Gear if it is on, and otherwise turns
 * DetailInfo on and returns it.
 */
using UnityEngine;
using UnityEngine.UI;

using LanvoTra;

public class CmdDetailViewController3
{
	private static CmdDetailViewController3 instance;
	
	public static CmdDetailViewController3 Instance
	{
		get
		{
			if (instance == null)
			{	
				instance = new CmdDetailViewController3();
			}
			return instance;
		}
	}
	
	public BitToggle GetCurToggle(BitWindow window)
	{		
		if (window != null)
		{
			BitToggle toggle = window.GetControlByType<BitToggle>("5554_TAB_DetailGear");
			if (toggle !=null && toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5554_TAB_DetailInfo");
			if (toggle !=null){
				// Returns null when the window has no DetailInfo toggle.
				toggle.SetValueWithoutEvent(true);			
			}
			return toggle;
		}
		return null;
	}
	
	public void SelectCmdDetailViewMenu3(BitToggle c)
	{
		if(c !=null){
			// The window is taken from the toggle's ParentWindow instead of a GUIManager lookup.
			BitWindow parent =c.ParentWindow;
			BitToggle tab = parent.GetControlByType<BitToggle> ("5554_TAB_DetailInfo");
			if (tab != null)
			{
				if (c.name == "5554_TAB_DetailInfo")
				{
					tab.SetTABValueWithoutEvent (true);
				}
				else
				{
					tab.SetTABValueWithoutEvent (false);
				}
			}

			tab = parent.GetControlByType<BitToggle> ("5554_TAB_DetailGear");
			if (tab != null)
			{
				if (c.name == "5554_TAB_DetailGear")
				{
					tab.SetTABValueWithoutEvent (true);
					// Selecting Gear also removes that tab's highlight.
					MelbeTra.GUIManager.Instance.DeHighLightControl(tab);
				}
				else
				{
					tab.SetTABValueWithoutEvent (false);
				}
			
			}

			MelbeTra.GUIManager.Instance.UpdateContents_5554_WIN_Troops(parent);
		}

		
		
	}
}
