/*
 * Switches the tutorial tip window among four tabs, each showing its own group. GetCurToggle
 * returns the first tab that is on, checking tabs 1 to 4 in order, and switches tab 1 on without
 * its event when none is on. SelectTutorialTipViewMenu turns on only the toggle and group whose
 * name matches the chosen toggle, and turns the other three off.
 */
using UnityEngine;

/// <summary>
/// 튜토리얼 화면 컨트롤러.
/// </summary>
public class TutorialTipViewController
{
	#region Singleton
	private static TutorialTipViewController instance = null;
	/// <summary>
	/// Script이 Binding된 사용자 인터페이스 lib 객체를 리턴합니다.
	/// </summary>
	public static TutorialTipViewController Instance
	{
		get 
		{
			if (instance == null) //처음 게임이 구동되는 시점…
			{
				instance = new TutorialTipViewController();
			}
			return instance;
		}
	}
	#endregion
	
	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			// All four toggles must exist, since they are read without null checks.
			BitToggle tglToggle;
			tglToggle = window.GetControlByType<BitToggle>("5147_TAB_TutorialTip1");
			if(tglToggle.Value == true)
				return tglToggle;
			
			tglToggle = window.GetControlByType<BitToggle>("5147_TAB_TutorialTip2");
			if(tglToggle.Value == true)
				return tglToggle;
			
			tglToggle = window.GetControlByType<BitToggle>("5147_TAB_TutorialTip3");
			if(tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>("5147_TAB_TutorialTip4");
			if(tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>("5147_TAB_TutorialTip1");
			tglToggle.SetValueWithoutEvent(true);
			return tglToggle;
		}
		
		return null;
	}
	
	public void SelectTutorialTipViewMenu(BitToggle c)
	{
		if (c != null)
		{
			BitWindow win = c.ParentWindow;

			// Unlike the other tab controllers, this one sets its toggles with
			// SetValueWithoutEvent rather than SetTABValueWithoutEvent.
			BitToggle tglToggle = win.GetControlByType<BitToggle>("5147_TAB_TutorialTip1");

			if(c.name == "5147_TAB_TutorialTip1")
			{
				tglToggle.SetValueWithoutEvent(true);
				win.SetHidableControl<BitGroup>("5147_GRP_TutorialTip1", true);
			}
			else
			{
				// A name that matches none of the four tabs leaves every tab off and every group
				// hidden.
				tglToggle.SetValueWithoutEvent(false);
				win.SetHidableControl<BitGroup>("5147_GRP_TutorialTip1", false);
			}
			
			tglToggle = win.GetControlByType<BitToggle>("5147_TAB_TutorialTip2");

			if(c.name == "5147_TAB_TutorialTip2")
			{
				tglToggle.SetValueWithoutEvent(true);
				win.SetHidableControl<BitGroup>("5147_GRP_TutorialTip2", true);
			}
			else
			{
				tglToggle.SetValueWithoutEvent(false);
				win.SetHidableControl<BitGroup>("5147_GRP_TutorialTip2", false);
			}
			
			tglToggle = win.GetControlByType<BitToggle>("5147_TAB_TutorialTip3");

			if(c.name == "5147_TAB_TutorialTip3")
			{
				tglToggle.SetValueWithoutEvent(true);
				win.SetHidableControl<BitGroup>("5147_GRP_TutorialTip3", true);
			}
			else
			{
				tglToggle.SetValueWithoutEvent(false);
				win.SetHidableControl<BitGroup>("5147_GRP_TutorialTip3", false);
			}

			tglToggle = win.GetControlByType<BitToggle>("5147_TAB_TutorialTip4");
			
			if(c.name == "5147_TAB_TutorialTip4")
			{
				tglToggle.SetValueWithoutEvent(true);
				win.SetHidableControl<BitGroup>("5147_GRP_TutorialTip4", true);
			}
			else
			{
				tglToggle.SetValueWithoutEvent(false);
				win.SetHidableControl<BitGroup>("5147_GRP_TutorialTip4", false);
			}
		}
	}
}
