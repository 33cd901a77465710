/*
 * Drives a six-tab store window. GetCurToggle scans tabs 01 to 06 and returns the first one that
 * is on; if none is, it turns 01 on. SelectStoreViewMenu sets every tab for the clicked toggle.
 * For the selected tab it rebuilds StoreItemsInven with that tab's shop and cash type, then
 * refreshes the window, and tabs 05 and 06 also clear their alarm flags. The overload that takes a
 * name looks the toggle up and delegates.
 */
using System;
using UnityEngine;


public class CashStoreTabViewController
{
	private static CashStoreTabViewController instance;
	
	public static CashStoreTabViewController Instance
	{
		get
		{
			if (instance == null)
			{	
				instance = new CashStoreTabViewController();
			}
			return instance;
		}
	}

	//此为开始地方
	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
            // Each lookup's result is read directly, so the window is expected to contain all six
            // toggles.
            BitToggle toggle = window.GetControlByType<BitToggle>("5375_TAB_01");
			if (toggle.Value)
			{
				return toggle;
			}
            toggle = window.GetControlByType<BitToggle>("5375_TAB_02");
            if (toggle.Value)
            {
                return toggle;
            }
            toggle = window.GetControlByType<BitToggle>("5375_TAB_03");
            if (toggle.Value)
            {
                return toggle;
            }
            toggle = window.GetControlByType<BitToggle>("5375_TAB_04");
            if (toggle.Value)
            {
                return toggle;
            }
            toggle = window.GetControlByType<BitToggle>("5375_TAB_05");
            if (toggle.Value)
            {
                return toggle;
            }
            toggle = window.GetControlByType<BitToggle>("5375_TAB_06");
            if (toggle.Value)
            {
                return toggle;
            }

			//默认初始化
            toggle = window.GetControlByType<BitToggle>("5375_TAB_01");
			// Turned on without an event, so neither the inventory nor the contents are rebuilt
			// here.
			toggle.SetValueWithoutEvent(true);
			
			return toggle;
		}
		return null;
	}
	
	public void SelectStoreViewMenu(BitToggle c)
	{
		BitWindow parent = MelbeTra.GUIManager.Instance.GetWindow(c);
		if (parent != null)
		{
            BitToggle tab = parent.GetControlByType<BitToggle>("5375_TAB_01");
			// Contains matching means the clicked control only has to include the tab name.
			if (c.name.Contains("5375_TAB_01"))
			{
                // The inventory is rebuilt before UpdateContents runs, so the refreshed window
                // reads this tab's list.
                StoreItemsInven.Instance.InitBuyItemInven(StoreItemsInven.ShopType.Gold, StoreItemsInven.CashType.Package, 0, 0);
				tab.SetTABValueWithoutEvent(true);
                // Tabs 01 to 04 pass 4 here, tab 05 passes 9 and tab 06 passes 6.
                MelbeTra.GUIManager.Instance.UpdateContents(parent, 4);
			}
			else
			{
				tab.SetTABValueWithoutEvent(false);
			}
			
            tab = parent.GetControlByType<BitToggle>("5375_TAB_02");
			if (c.name.Contains("5375_TAB_02"))
			{
                StoreItemsInven.Instance.InitBuyItemInven(StoreItemsInven.ShopType.Gold, StoreItemsInven.CashType.RecruitBook, 0, 0);
                tab.SetTABValueWithoutEvent(true);
                MelbeTra.GUIManager.Instance.UpdateContents(parent, 4);
			}
			else
			{
				tab.SetTABValueWithoutEvent(false);
			}

            tab = parent.GetControlByType<BitToggle>("5375_TAB_03");
            if (c.name.Contains("5375_TAB_03"))
            {
                StoreItemsInven.Instance.InitBuyItemInven(StoreItemsInven.ShopType.Gold, StoreItemsInven.CashType.Gain, 0, 0);
                tab.SetTABValueWithoutEvent(true);
                MelbeTra.GUIManager.Instance.UpdateContents(parent, 4);
            }
            else
            {
                tab.SetTABValueWithoutEvent(false);
            }

            tab = parent.GetControlByType<BitToggle>("5375_TAB_04");
            if (c.name.Contains("5375_TAB_04"))
            {
                StoreItemsInven.Instance.InitBuyItemInven(StoreItemsInven.ShopType.Gold, StoreItemsInven.CashType.Assist, 0, 0);
                tab.SetTABValueWithoutEvent(true);
                MelbeTra.GUIManager.Instance.UpdateContents(parent, 4);
            }
            else
            {
                tab.SetTABValueWithoutEvent(false);
            }

            tab = parent.GetControlByType<BitToggle>("5375_TAB_05");
            if (c.name.Contains("5375_TAB_05"))
            {
                // Unlike tabs 01 to 04, this tab uses the CashBag shop with the Default cash type.
                StoreItemsInven.Instance.InitBuyItemInven(StoreItemsInven.ShopType.CashBag, StoreItemsInven.CashType.Default, 0, 0);
                tab.SetTABValueWithoutEvent(true);
                MelbeTra.GUIManager.Instance.UpdateContents(parent, 9);
                // The flag is cleared after the contents are refreshed.
                MelbeTra.GUIManager.Instance.IsCashPointAlarmState = false; 
            }
            else
            {
                tab.SetTABValueWithoutEvent(false);
            } 

            tab = parent.GetControlByType<BitToggle>("5375_TAB_06");
            if (c.name.Contains("5375_TAB_06"))
            {
                // Uses the Mileage shop with the Default cash type.
                StoreItemsInven.Instance.InitBuyItemInven(StoreItemsInven.ShopType.Mileage, StoreItemsInven.CashType.Default, 0, 0);
                tab.SetTABValueWithoutEvent(true);
                MelbeTra.GUIManager.Instance.UpdateContents(parent, 6);
                MelbeTra.GUIManager.Instance.IsMileageAlarmState= false ;
            }
            else
            {
                tab.SetTABValueWithoutEvent(false);
            } 
		}
	}
    public void SelectStoreViewMenu(BitWindow window, string toggleName)
    {
        if (window != null)
        {
            // Whatever the lookup returns, including null, is passed straight to the other
            // overload.
            BitToggle c = window.GetControlByType<BitToggle>(toggleName);

            SelectStoreViewMenu(c); 
        }
    }
}
