/*
 * Maps the toggles of a five-tab bag window to the BagTab enum and decides which items each tab
 * shows. Each enum value equals its toggle's index in TAB_NAMES, so an index becomes a tab by a
 * cast. GetCurTab reads the toggles and SelectTab sets them. IsItemInTab looks up an item's type
 * in the "Item" CSV table.
 */
using UnityEngine;
using LanvoTra.PlayerData;

public class BagTabViewController
{

	public enum BagTab
	{
		All = 0,
		Equip = 1,
		Box = 2,
		Resource = 3,
		Jewel = 4,
	}


	/// <summary>
	/// Order must match the BagTab values; index 2 casts to BagTab.Box.
	/// </summary>
	private static readonly string[] TAB_NAMES = new string[5]
	{
		"5202_TAB_All",
		"5202_TAB_Equip",
		"5202_TAB_Box",
		"5202_TAB_Resource",
		"5202_TAB_Jewel"
	};


	private static BagTabViewController instance;
	
	public static BagTabViewController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new BagTabViewController();
			}
			return instance;
		}
	}

	//当前选中的标签

	public BagTab GetCurTab(BitWindow window)
	{
		if (window == null)
		{
			return BagTab.All;
		}

		// Starts at 1, so the All toggle itself is never read: All is returned when no other
		// toggle is on.
		for (int i=1; i<TAB_NAMES.Length; i++)
		{
			BitToggle toggle = window.GetControlByType<BitToggle>(TAB_NAMES[i]);
			if (toggle != null && toggle.Value)
			{
				return (BagTab)i;
			}
		}

		return BagTab.All;
	}

	/// <summary>
	/// 此标签是否为过滤的标签
	/// </summary>
	public bool IsFilteredTab(BitWindow window)
	{
		if (this.GetCurTab(window)==BagTab.All)
			return false;
		else
			return true ;	
	}


	/// <summary>
	/// Unknown names fall back to All.
	/// </summary>
	public BagTab GetTabByName(string toggleName)
	{
		for (int i=0; i<TAB_NAMES.Length; i++)
		{
			if (TAB_NAMES[i] == toggleName)
			{
				return (BagTab)i;
			}
		}

		return BagTab.All;
	}

	public void SelectTab(BitWindow window, BagTab tab)
	{
		if (window == null)
		{
			return;
		}

		for (int i=0; i<TAB_NAMES.Length; i++)
		{
			BitToggle toggle = window.GetControlByType<BitToggle>(TAB_NAMES[i]);
			if (toggle != null)
			{
				toggle.SetTABValueWithoutEvent(i==(int)tab);

				if(GlobalConfig.Instance.IsMobile())
				{
					long padding = ((i==(int)tab)? GlobalVar.CONST_TABPADDING_ACTIVE: GlobalVar.CONST_TABPADDING_NORMAL);
					// Multiplying by 3 and then dividing by 2 uses whole numbers, so a padding of
					// 5 becomes 15 / 2 = 7 before GetYLength scales it.
					toggle.Style.padding.bottom = (int)MainScreenController.GetYLength(padding * 3 / 2);
				}
			}
		}
	}

	//判断一个物品是否在一个标签里面
	public bool IsItemInTab(long itemID, BagTab tab)
	{
		if (tab == BagTab.All)
		{
			return true;
		}

		// The CSV lookup only runs for filtered tabs, because All returned early.
		long itemType = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_TYPE", itemID);
		switch (tab)
		{
			case BagTab.Equip:
				//装备
				return
						(itemType == 10) ||
						(itemType == 20) ||
						(itemType == 30) ||
						(itemType == 40) ||
						(itemType == 50) ||
						(itemType == 60) ;
			case BagTab.Box:
				return itemType == 1;
			case BagTab.Resource:
				//合成原料
				return
						(itemType == 70) ||
						(itemType == 2);
			case BagTab.Jewel:
				//宝玉
				return
						(itemType >= 110) &&
						(itemType <= 160);
		}
		// Reached only for values not handled by the switch.
		return false;
	}

}
