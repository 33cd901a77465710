/*
 * Handles two pairs of detail sub-tabs. GetCurToggle and SelectDetailGoodsListViewMenu work on the
 * item and gem tabs of a 5554 window. GetCurToggle2 and SelectDetailGoodsListViewMenu2 work on the
 * item and set-info tabs of a 5516 window. Each select method sets the tabs without events, shows
 * the selected tab's group and asks UpdateContentsGroup to fill it with 22102 and an id. The 5554
 * pair reads that id from the window's 5554_TXT_General selection, and the 5516 pair reads it from
 * the clicked toggle.
 */
using UnityEngine;
using UnityEngine.UI;

using LanvoTra;

public class CmdDetailGoodsViewController
{

	private static CmdDetailGoodsViewController instance;
	
	public static CmdDetailGoodsViewController Instance
	{
		get
		{
			if (instance == null)
			{	
				instance = new CmdDetailGoodsViewController();
			}
			return instance;
		}
	}

	public BitToggle GetCurToggle(BitWindow window)
	{
		
		if (window != null)
		{
			BitToggle toggle = window.GetControlByType<BitToggle>("5554_TAB_DetailItem");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5554_TAB_DetailGem");
			if (toggle.Value)
			{
				return toggle;
			}

			//默认选项
			toggle = window.GetControlByType<BitToggle>("5554_TAB_DetailItem");
			toggle.SetValueWithoutEvent(true);
			
			return toggle;
		}
		return null;
	}


	// ITEM/GEM 창 켜고 끄기
	public void SelectDetailGoodsListViewMenu(BitWindow window, BitToggle c)
	{
		if (window != null)
		{
			// 현재 선택되어져 있는 장교 cmd_id
			long CmdId = window.GetSelectedKeyValueInTable("5554_TXT_General");

			BitToggle tab = window.GetControlByType<BitToggle>("5554_TAB_DetailItem");
			// Uses an exact name match, unlike the Contains checks in other controllers.
			if (c.name == "5554_TAB_DetailItem")
			{
				tab.SetValueWithoutEvent(true);
				if(GlobalConfig.Instance.IsMobile())
				{
					// On mobile the Txt group is shown and filled, and the plain list group is
					// hidden so only one variant is visible.
					window.SetHidableControl<BitGroup>("5554_GRP_DetailItemListTxt", true);

					MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5554_GRP_DetailItemListTxt", 22102, CmdId);

					window.SetHidableControl<BitGroup>("5554_GRP_DetailItemList", false);
				}
				else
				{
					window.SetHidableControl<BitGroup>("5554_GRP_DetailItemList", true);
					
					// The group is made visible before it is filled.
					MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5554_GRP_DetailItemList", 22102, CmdId);
				}
			}
			else
			{
				tab.SetValueWithoutEvent(false);
				// Deselecting hides only the variant used on the current platform.
				if(GlobalConfig.Instance.IsMobile())
				{
					window.SetHidableControl<BitGroup>("5554_GRP_DetailItemListTxt", false);
				}
				else
				{
					window.SetHidableControl<BitGroup>("5554_GRP_DetailItemList", false);
				}
			}
			
			tab = window.GetControlByType<BitToggle>("5554_TAB_DetailGem");
			if (c.name == "5554_TAB_DetailGem")
			{
				tab.SetValueWithoutEvent(true);
				if(GlobalConfig.Instance.IsMobile())
				{
					window.SetHidableControl<BitGroup>("5554_GRP_DetailGemListTxt", true);
		
					MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5554_GRP_DetailGemListTxt", 22102, CmdId);
		
					window.SetHidableControl<BitGroup>("5554_GRP_DetailGemList", false);
				}
				else
				{
					window.SetHidableControl<BitGroup>("5554_GRP_DetailGemList", true);

					MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5554_GRP_DetailGemList", 22102, CmdId);

				}
			}
			else
			{
				tab.SetValueWithoutEvent(false);
				if(GlobalConfig.Instance.IsMobile())
				{
					window.SetHidableControl<BitGroup>("5554_GRP_DetailGemListTxt", false);
				}
				else
				{
					window.SetHidableControl<BitGroup>("5554_GRP_DetailGemList", false);
				}
			}
		}
	}



	public BitToggle GetCurToggle2(BitWindow window)
	{		
		if (window != null)
		{
			BitToggle toggle = window.GetControlByType<BitToggle>("5516_TAB_DetailItem");
			if (toggle.Value)
			{
				return toggle;
			}
			toggle = window.GetControlByType<BitToggle>("5516_TAB_CmdSetInfo");
			if (toggle.Value)
			{
				return toggle;
			}

			//默认选项
			toggle = window.GetControlByType<BitToggle>("5516_TAB_DetailItem");
			toggle.SetValueWithoutEvent(true);
			
			return toggle;
		}
		return null;
	}
	
	
	// ITEM/GEM 창 켜고 끄기
	public void SelectDetailGoodsListViewMenu2(BitWindow window, BitToggle c)
	{
		if (window != null)
		{
			if(CSUtils.IsDebug()){
				// Logs only when CSUtils.IsDebug is true.
				Debug.Log("SelectDetailGoodsListViewMenu2 "+c.name);
			}
			//cmd_id
			long CmdId =c.VarkeyValue;

			//Item
			BitToggle tab = window.GetControlByType<BitToggle>("5516_TAB_DetailItem");
			if (c.name == "5516_TAB_DetailItem")
			{
				tab.SetValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5516_GRP_DetailItemList", true);
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5516_GRP_DetailItemList", 22102, CmdId);
			}
			else
			{
				tab.SetValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5516_GRP_DetailItemList", false);
			}
			
			//Cmd SetInfo
			tab = window.GetControlByType<BitToggle>("5516_TAB_CmdSetInfo");
			if (c.name == "5516_TAB_CmdSetInfo")
			{
				tab.SetValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5516_GRP_CmdSetInfoList", true);
				// The set-info list is filled with the same 22102 and id as the item list.
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5516_GRP_CmdSetInfoList", 22102, CmdId);
			}
			else
			{
				tab.SetValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5516_GRP_CmdSetInfoList", false);
			}
		}
	}
}
