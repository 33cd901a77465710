/*
 * Manages the three tabs of the trade window, BuyItem, BuyCmd and Goods, each paired with one
 * group, along with the enabled state of the registration button. A selection can start from a
 * toggle or from a toggle name; the name form finds the window through UIPathInfo and GUIManager
 * and passes the toggle on to the toggle form. GetToggleNameFromeCurGroupVisible works the other
 * way round: it derives the tab name from whichever group is visible and stores it in
 * CurSelectedTogglName. AllResetTradeViewMenu sets only the toggles.
 */
using UnityEngine;

/// <summary>
/// 거래소 구매/구매중/거래완료 화면 컨트롤러.
/// </summary>
public class TradeViewController
{
	#region Singleton
	private static TradeViewController instance = null;
	/// <summary>
	/// Script이 Binding된 사용자 인터페이스 lib 객체를 리턴합니다.
	/// </summary>
	public static TradeViewController Instance
	{
		get 
		{
			if (instance == null) //처음 게임이 구동되는 시점…
			{
				instance = new TradeViewController();
			}
			return instance;
		}
	}
	#endregion
	
	public bool ToggleChanged { get; set; }

	/// <summary>
	/// Within this class, only GetToggleNameFromeCurGroupVisible assigns it.
	/// </summary>
	public string CurSelectedTogglName { get; set; }

	public BitToggle GetCurToggle(BitWindow window)
	{
		// All three toggles must exist; when none is on, BuyItem is switched on without its event.
		if (window != null)
		{
			BitToggle tglToggle;
			tglToggle = window.GetControlByType<BitToggle>("5576_TAB_BuyItem");
			if(tglToggle.Value == true)
				return tglToggle;
			
			tglToggle = window.GetControlByType<BitToggle>("5576_TAB_BuyCmd");
			if(tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>("5576_TAB_Goods");
			if(tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>("5576_TAB_BuyItem");
			tglToggle.SetValueWithoutEvent(true);
			return tglToggle;
		}
		
		return null;
	}

	public void SelectTradeViewMenu(string toggleName)
	{
		// Does nothing if the window is not found or has no toggle with that name.
		string path = UIPathInfo.Instance.GetGUIPath( "GUI/TradeUI/5576_WIN_Trade" );
		BitWindow win = MelbeTra.GUIManager.Instance.FindGUIWindow(path);

		if(win != null)
		{
			BitToggle toggle = win.GetControlByType<BitToggle>(toggleName);

			if(toggle != null)
			{
				SelectTradeViewMenu(toggle);
			}
		}
	}

	public void SelectTradeViewMenu(BitToggle c)
	{
		// The window comes from GUIManager rather than from c.ParentWindow as in the other tab
		// controllers.
		BitWindow win = MelbeTra.GUIManager.Instance.GetWindow(c);
		if (win != null)
		{
			BitToggle tglToggle = win.GetControlByType<BitToggle>("5576_TAB_BuyItem");

			//구매 : 5576_GRP_Item
			//판매중 : 5576_GRP_Cmd
			//거래완료 : 5576_GRP_Goods
			if(c.name == "5576_TAB_BuyItem")
			{
				tglToggle.SetTABValueWithoutEvent(true);
				win.SetHidableControl<BitGroup>("5576_GRP_Item", true);

				// Registration is disabled on both buy tabs.
				win.SetEnableControl<BitButton>("5576_BTN_Registration", false);
			}
			else
			{
				tglToggle.SetTABValueWithoutEvent(false);
				win.SetHidableControl<BitGroup>("5576_GRP_Item", false);
			}
			
			tglToggle = win.GetControlByType<BitToggle>("5576_TAB_BuyCmd");

			//구매 : 5576_GRP_Item
			//판매중 : 5576_GRP_Cmd
			//거래완료 : 5576_GRP_Goods
			if(c.name == "5576_TAB_BuyCmd")
			{
				tglToggle.SetTABValueWithoutEvent(true);
				win.SetHidableControl<BitGroup>("5576_GRP_Cmd", true);

				win.SetEnableControl<BitButton>("5576_BTN_Registration", false);
			}
			else
			{
				tglToggle.SetTABValueWithoutEvent(false);
				win.SetHidableControl<BitGroup>("5576_GRP_Cmd", false);
			}
			
			tglToggle = win.GetControlByType<BitToggle>("5576_TAB_Goods");	

			//구매 : 5576_GRP_Item
			//판매중 : 5576_GRP_Cmd
			//거래완료 : 5576_GRP_Goods
			if(c.name == "5576_TAB_Goods")
			{
				tglToggle.SetTABValueWithoutEvent(true);
				// On the Goods tab, the registration button is enabled only while
				// IsTradeRegistrationUI is false.
				win.SetHidableControl<BitGroup>("5576_GRP_Goods", true);

				//등록하기 버튼 처리
				win.SetEnableControl<BitButton>("5576_BTN_Registration", 
				                                !MelbeTra.GUIManager.Instance.IsTradeRegistrationUI);
			}
			else
			{
				// A name that matches no tab hides all three groups and leaves the button's
				// enabled state as it was.
				tglToggle.SetTABValueWithoutEvent(false);
				win.SetHidableControl<BitGroup>("5576_GRP_Goods", false);
			}
		}
	}

	//현재 보여지고 있는 UI를 가져옴.
	/// <summary>
	/// Gets the name of the cur group visible.
	/// </summary>
	/// <returns>The cur group visible.</returns>
	public string GetToggleNameFromeCurGroupVisible()
	{
		string path = UIPathInfo.Instance.GetGUIPath( "GUI/TradeUI/5576_WIN_Trade" );
		BitWindow win = MelbeTra.GUIManager.Instance.FindGUIWindow(path);
		string toggleName = null;

		if(win != null)
		{
			BitGroup group_item = win.GetControlByType<BitGroup>("5576_GRP_Item");
			BitGroup group_cmd = win.GetControlByType<BitGroup>("5576_GRP_Cmd");
			BitGroup group_goods = win.GetControlByType<BitGroup>("5576_GRP_Goods");

			// If any of the three groups is missing, the result is null and CurSelectedTogglName
			// keeps its old value.
			if(group_item != null && group_cmd != null && group_goods != null)
			{
				// Checked in the order Item, Cmd, Goods, so when two groups are visible the
				// earlier one is reported.
				if(group_item.Visible == true)
				{
					//구매 : 5576_GRP_Item
					toggleName = "5576_TAB_BuyItem";
				}
				else if(group_cmd.Visible == true)
				{
					//판매중 : 5576_GRP_Cmd
					toggleName = "5576_TAB_BuyCmd";
				}
				else if(group_goods.Visible == true)
				{
					//거래완료 : 5576_GRP_Goods
					toggleName = "5576_TAB_Goods";
				}

				// Written even when no group is visible, which sets it to null.
				CurSelectedTogglName = toggleName;
			}
		}

		return toggleName;
	}

	/// <summary>
	/// Changes only the toggle states, without firing events; the groups and the registration
	/// button keep whatever state they had.
	/// </summary>
	public void AllResetTradeViewMenu(string TabName)
	{
		string path = UIPathInfo.Instance.GetGUIPath( "GUI/TradeUI/5576_WIN_Trade" );
		BitWindow win = MelbeTra.GUIManager.Instance.FindGUIWindow(path);
		
		if(win != null)
		{
			BitToggle tglToggle = win.GetControlByType<BitToggle>("5576_TAB_BuyItem");
			
			//구매 : 5576_GRP_Item
			//판매중 : 5576_GRP_Cmd
			//거래완료 : 5576_GRP_Goods
			if(TabName == "5576_TAB_BuyItem")
			{
				tglToggle.SetTABValueWithoutEvent(true);
			}
			else
			{
				tglToggle.SetTABValueWithoutEvent(false);
			}
			
			tglToggle = win.GetControlByType<BitToggle>("5576_TAB_BuyCmd");
			
			//구매 : 5576_GRP_Item
			//판매중 : 5576_GRP_Cmd
			//거래완료 : 5576_GRP_Goods
			if(TabName == "5576_TAB_BuyCmd")
			{
				tglToggle.SetTABValueWithoutEvent(true);
			}
			else
			{
				tglToggle.SetTABValueWithoutEvent(false);
			}
			
			tglToggle = win.GetControlByType<BitToggle>("5576_TAB_Goods");	
			
			//구매 : 5576_GRP_Item
			//판매중 : 5576_GRP_Cmd
			//거래완료 : 5576_GRP_Goods
			if(TabName == "5576_TAB_Goods")
			{
				tglToggle.SetTABValueWithoutEvent(true);
			}
			else
			{
				tglToggle.SetTABValueWithoutEvent(false);
			}
		}
	}
}
