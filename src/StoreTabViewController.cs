/*
 * Drives the store window's tab bar. SelectStoreViewMenu(BitToggle) finds the toggle's window and
 * shows the purchase layer that fits the tab: the item layer for item-priced tabs and the currency
 * layer for the rest. It then walks the seven tabs in a fixed order, switching the clicked one on
 * and every other off without raising their events. For the clicked tab it refreshes the filter
 * dropdowns, rebuilds StoreItemsInven's shared list with the default filter and redraws the
 * contents, so the list matches the last tab chosen. GetCurToggle reports which tab is on and
 * falls back to Silver.
 */
using LanvoTra;
using MelbeTra;
using UnityEngine;

public class StoreTabViewController
{
    private static StoreTabViewController instance;

    /// <summary>
    /// Created on the first read and returned on every later one.
    /// </summary>
    public static StoreTabViewController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new StoreTabViewController();
            }

            return instance;
        }
    }

    /// <summary>
    /// Checks Silver, Item, Fame, Keepsake, Contest, SkillBook and Event in that order and returns
    /// the first that is on. If none is on, it switches Silver on without raising its event and
    /// returns it; a null window gives null.
    /// </summary>
    public BitToggle GetCurToggle(BitWindow window)
    {
        if (window != null)
        {
            BitToggle toggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_SILVER);
            if (toggle.Value)
            {
                return toggle;
            }

            toggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_ITEM);
            if (toggle.Value)
            {
                return toggle;
            }

            toggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_FAME);
            if (toggle.Value)
            {
                return toggle;
            }

            toggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_KEEPSAKE);
            if (toggle.Value)
            {
                return toggle;
            }

            toggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_CONTEST);
            if (toggle.Value)
            {
                return toggle;
            }

            toggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_SKILLBOOK);
            if (toggle.Value)
            {
                return toggle;
            }

            toggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_EVENT);
            if (toggle.Value)
            {
                return toggle;
            }

            toggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_SILVER);
            toggle.SetValueWithoutEvent(true);
            return toggle;
        }

        return null;
    }

    public void SelectStoreViewMenu(BitToggle c)
    {

        // GUIManager resolves the window from the control; with no window nothing changes.
        BitWindow window = GUIManager.Instance.GetWindow(c);
        if (window == null)
        {
            return;
        }

        // The same 500 goes in as both InitBuyItemInven filters and to UpdateContents, so a fresh
        // tab starts with one filter value everywhere. StoreItemsInven skips filtering only when a
        // filter equals SwitchConstant.DEFAULT.
        long DEFAULT = 500L;

        // Item, SkillBook and Event prices are counts of other items, so these tabs use the item
        // purchase layer. Hiding one layer before showing the other leaves exactly one of the two
        // visible.
        if (c.name == UIGlobalControlName.CONST_STR_5367_TAB_ITEM || 
            c.name == UIGlobalControlName.CONST_STR_5367_TAB_SKILLBOOK ||
            c.name == UIGlobalControlName.CONST_STR_5367_TAB_EVENT)
        {
            window.SetHidableControl<BitGroup>(UIGlobalControlName.CONST_STR_5367_GRP_PURCHASELAYER, false);
            window.SetHidableControl<BitGroup>(UIGlobalControlName.CONST_STR_5367_GRP_PURCHASELAYERITEM, true);
        } 
        else
        {
            window.SetHidableControl<BitGroup>(UIGlobalControlName.CONST_STR_5367_GRP_PURCHASELAYERITEM, false);
            window.SetHidableControl<BitGroup>(UIGlobalControlName.CONST_STR_5367_GRP_PURCHASELAYER, true);
        }

        // Each tab block follows the same pattern: a missing toggle is skipped, the clicked one is
        // set on and loads its shop, and the others are set off. All of these changes go through
        // SetTABValueWithoutEvent.
        BitToggle tempToggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_SILVER);
        if (tempToggle != null)
        {
            if (c.name == UIGlobalControlName.CONST_STR_5367_TAB_SILVER)
            {
                tempToggle.SetTABValueWithoutEvent(true);
                GUIManager.Instance.Update_5367_DDL_TypeFilter_01(window, StoreItemsInven.ShopType.Silver);

                // The list is rebuilt before UpdateContents so the window draws the new shop's
                // rows.
                StoreItemsInven.Instance.InitBuyItemInven(
                    StoreItemsInven.ShopType.Silver, StoreItemsInven.CashType.Default, DEFAULT, DEFAULT);
                GUIManager.Instance.UpdateContents(window, (int)StoreItemsInven.ShopType.Silver, DEFAULT);
            }
            else
            {
                tempToggle.SetTABValueWithoutEvent(false);
            }
        }

        tempToggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_ITEM);
        if (tempToggle != null)
        {
            if (c.name == UIGlobalControlName.CONST_STR_5367_TAB_ITEM)
            {
                tempToggle.SetTABValueWithoutEvent(true);
                GUIManager.Instance.Update_5367_DDL_TypeFilter_01(window, StoreItemsInven.ShopType.Item);

                StoreItemsInven.Instance.InitBuyItemInven(
                        StoreItemsInven.ShopType.Item, StoreItemsInven.CashType.Default, DEFAULT, DEFAULT);
                GUIManager.Instance.UpdateContents(window, (int)StoreItemsInven.ShopType.Item, DEFAULT);
                // Only the item-priced tabs refresh the money-type dropdown, and they do so after
                // the list is rebuilt.
                GUIManager.Instance.Update_5367_DDL_MoneyType(window);
            }
            else
            {
                tempToggle.SetTABValueWithoutEvent(false);
            }
        }
        
        tempToggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_FAME);
        if (tempToggle != null)
        {
            if (c.name == UIGlobalControlName.CONST_STR_5367_TAB_FAME)
            {
                tempToggle.SetTABValueWithoutEvent(true);
                GUIManager.Instance.Update_5367_DDL_TypeFilter_01(window, StoreItemsInven.ShopType.Fame);

                StoreItemsInven.Instance.InitBuyItemInven(
                    StoreItemsInven.ShopType.Fame, StoreItemsInven.CashType.Default, DEFAULT, DEFAULT);
                GUIManager.Instance.UpdateContents(window, (int)StoreItemsInven.ShopType.Fame, DEFAULT);
            }
            else
            {
                tempToggle.SetTABValueWithoutEvent(false);
            }
        }
        
        tempToggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_KEEPSAKE);
        if (tempToggle != null)
        {
            if (c.name == UIGlobalControlName.CONST_STR_5367_TAB_KEEPSAKE)
            {
                tempToggle.SetTABValueWithoutEvent(true);
                // Keepsake is the only shop that reads filter_02, so its second filter group is
                // shown before that dropdown is filled.
                window.SetHidableControl<BitGroup>(UIGlobalControlName.CONST_STR_5367_GRP_TYPEFILTER_02, true);
                GUIManager.Instance.Update_5367_DDL_TypeFilter_01(window, StoreItemsInven.ShopType.Keepsake);
                GUIManager.Instance.Update_5367_DDL_TypeFilter_02(window);

                StoreItemsInven.Instance.InitBuyItemInven(
                    StoreItemsInven.ShopType.Keepsake, StoreItemsInven.CashType.Default, DEFAULT, DEFAULT);
                GUIManager.Instance.UpdateContents(window, (int)StoreItemsInven.ShopType.Keepsake, DEFAULT);
                window.SetHidableControl<BitButton>(UIGlobalControlName.CONST_STR_5367_BTN_EXCHANGE, true);
            }
            else
            {
                // Every tab other than Keepsake hides the exchange button and the second filter,
                // so they do not remain visible after leaving Keepsake.
                window.SetHidableControl<BitButton>(UIGlobalControlName.CONST_STR_5367_BTN_EXCHANGE, false);
                window.SetHidableControl<BitGroup>(UIGlobalControlName.CONST_STR_5367_GRP_TYPEFILTER_02, false);
                tempToggle.SetTABValueWithoutEvent(false);
            }
        }
        
        tempToggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_CONTEST);
        if (tempToggle != null)
        {
            if (c.name == UIGlobalControlName.CONST_STR_5367_TAB_CONTEST)
            {
                tempToggle.SetTABValueWithoutEvent(true);
                GUIManager.Instance.Update_5367_DDL_TypeFilter_01(window, StoreItemsInven.ShopType.Contest);

                StoreItemsInven.Instance.InitBuyItemInven(
                    StoreItemsInven.ShopType.Contest, StoreItemsInven.CashType.Default, DEFAULT, DEFAULT);
                GUIManager.Instance.UpdateContents(window, (int)StoreItemsInven.ShopType.Contest, DEFAULT);
            }
            else
            {
                tempToggle.SetTABValueWithoutEvent(false);
            }
        }

        tempToggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_SKILLBOOK);
        if (tempToggle != null)
        {
            if (c.name == UIGlobalControlName.CONST_STR_5367_TAB_SKILLBOOK)
            {
                tempToggle.SetTABValueWithoutEvent(true);
                GUIManager.Instance.Update_5367_DDL_TypeFilter_01(window, StoreItemsInven.ShopType.SkillBook);

                StoreItemsInven.Instance.InitBuyItemInven(
                    StoreItemsInven.ShopType.SkillBook, StoreItemsInven.CashType.Default, DEFAULT, DEFAULT);
                GUIManager.Instance.UpdateContents(window, (int)StoreItemsInven.ShopType.SkillBook, DEFAULT);
                GUIManager.Instance.Update_5367_DDL_MoneyType(window);
            }
            else
            {
                tempToggle.SetTABValueWithoutEvent(false);
            }
        }

        tempToggle = window.GetControlByType<BitToggle>(UIGlobalControlName.CONST_STR_5367_TAB_EVENT);
        if (tempToggle != null)
        {
            if (c.name == UIGlobalControlName.CONST_STR_5367_TAB_EVENT)
            {
                tempToggle.SetTABValueWithoutEvent(true);
                GUIManager.Instance.Update_5367_DDL_TypeFilter_01(window, StoreItemsInven.ShopType.ItemEvent);

                StoreItemsInven.Instance.InitBuyItemInven(
                        StoreItemsInven.ShopType.ItemEvent, StoreItemsInven.CashType.Default, DEFAULT, DEFAULT);
                GUIManager.Instance.UpdateContents(window, (int)StoreItemsInven.ShopType.ItemEvent, DEFAULT);
                GUIManager.Instance.Update_5367_DDL_MoneyType(window);

            }
            else
            {
                tempToggle.SetTABValueWithoutEvent(false);
            }
        }
    }

    /// <summary>
    /// Lets code open a tab by name. Passing CONST_STR_5367_TAB_FAME loads the Fame shop as if that
    /// tab were clicked, and a null window does nothing.
    /// </summary>
    public void SelectStoreViewMenu(BitWindow window, string toggleName)
    {
        if (window != null)
        {
            BitToggle c = window.GetControlByType<BitToggle>(toggleName);
            SelectStoreViewMenu(c);
        }
    }
}
