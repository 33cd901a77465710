/*
 * Switches the trade registration window between its Item and Cmd tabs, each tied to one group.
 * GetCurToggle returns whichever tab is on, checking Item first, and switches Item on without its
 * event when neither is on. SelectTradeViewMenu sets both toggles and both groups from the chosen
 * toggle's name, then tells GUIManager which tab was picked.
 */
using UnityEngine;

/// <summary>
/// 거래등록 아이템/커맨드 화면 컨트롤러.
/// </summary>
public class TradeRegistrationViewController
{
	#region Singleton
	private static TradeRegistrationViewController instance = null;
	/// <summary>
	/// Script이 Binding된 사용자 인터페이스 lib 객체를 리턴합니다.
	/// </summary>
	public static TradeRegistrationViewController Instance
	{
		get 
		{
			if (instance == null) //처음 게임이 구동되는 시점…
			{
				instance = new TradeRegistrationViewController();
			}
			return instance;
		}
	}
	#endregion

	public BitToggle GetCurToggle(BitWindow window)
	{
		// Both toggles must exist, since they are read without null checks.
		if (window != null)
		{
			BitToggle tglToggle;
			tglToggle = window.GetControlByType<BitToggle>("5577_TAB_Item");
			if(tglToggle.Value == true)
				return tglToggle;
			
			tglToggle = window.GetControlByType<BitToggle>("5577_TAB_Cmd");
			if(tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>("5577_TAB_Item");
			tglToggle.SetValueWithoutEvent(true);
			return tglToggle;
		}
		
		return null;
	}
	
	public void SelectTradeViewMenu(BitToggle c)
	{
		if (c != null)
		{
			BitWindow win = c.ParentWindow;

			//5577_GRP_ItemKind - 아이템 종류 선택별 그룹.
			//5577_GRP_CmdKind - 용병 종류 선택별 그룹.

			BitToggle tglToggle = win.GetControlByType<BitToggle>("5577_TAB_Item");

			//아이템 : 5577_GRP_ItemKind
			//용병 : 5577_GRP_CmdKind
			if(c.name == "5577_TAB_Item")
			{
				tglToggle.SetTABValueWithoutEvent(true);
				win.SetHidableControl<BitGroup>("5577_GRP_ItemKind", true);
			}
			else
			{
				// Any name other than the Item tab turns Item off, so an unknown name leaves both
				// tabs off and both groups hidden.
				tglToggle.SetTABValueWithoutEvent(false);
				win.SetHidableControl<BitGroup>("5577_GRP_ItemKind", false);
			}
			
			tglToggle = win.GetControlByType<BitToggle>("5577_TAB_Cmd");

			//아이템 : 5577_GRP_ItemKind
			//용병 : 5577_GRP_CmdKind
			if(c.name == "5577_TAB_Cmd")
			{
				tglToggle.SetTABValueWithoutEvent(true);
				win.SetHidableControl<BitGroup>("5577_GRP_CmdKind", true);
			}
			else
			{
				tglToggle.SetTABValueWithoutEvent(false);
				win.SetHidableControl<BitGroup>("5577_GRP_CmdKind", false);
			}

			// Gets c.name exactly as given, even when it matches neither tab.
			MelbeTra.GUIManager.Instance.UpdateTradeRegistrationGroup(c.name);
		}
	}
}
