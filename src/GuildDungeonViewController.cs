/*
 * Switches the three tabs of the 5510 guild dungeon window by setting each toggle and its content
 * group, then asks GUIManager.Update_5510_WIN_GuildDungeon to refresh the window. GetCurToggle
 * returns the first active tab in the order 01, 02, 03. If none is active, it switches tab 01 on
 * without raising its event and returns it.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;

public class GuildDungeonViewController
{
	private static GuildDungeonViewController instance = null;

	public static GuildDungeonViewController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GuildDungeonViewController();
			}
			return instance;
		}
	}

	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			BitToggle tgl;
			tgl = window.GetControlByType<BitToggle>("5510_TAB_01");     // 길드 던전 정보
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5510_TAB_02");	// 길드 던전 순위
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5510_TAB_03");	// 내개인 정보
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5510_TAB_01");
			tgl.SetValueWithoutEvent(true);
			return tgl;
		}
		return null;
	}

	/// <summary>
	/// Returns without any change when the toggle has no window.
	/// </summary>
	public void SelectGuildDungeonViewMenu(BitToggle tgl)
	{
		BitWindow window = GUIManager.Instance.GetWindow(tgl);
		if (window != null)
		{
			// Tab 02 has no group of its own. The rank group is shared and shows for every tab
			// except 01, so it appears on both tab 02 and tab 03.
			bool showRank = false;

			BitToggle c = window.GetControlByType<BitToggle>("5510_TAB_01");

			// 탭1
			if (tgl.name == "5510_TAB_01")
			{
				c.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5510_GRP_GDungeonInfo", true);
			}
			else
			{
				showRank = true;
				c.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5510_GRP_GDungeonInfo", false);
			}
			// 랭킹은 1번이 아닌 경우 보이게 함
			window.SetHidableControl<BitGroup>("5510_GRP_GDungeonRank", showRank);

			c = window.GetControlByType<BitToggle>("5510_TAB_02");

			// 탭2
			if (tgl.name == "5510_TAB_02")
			{
				c.SetTABValueWithoutEvent(true);
			}
			else
			{
				c.SetTABValueWithoutEvent(false);
			}

			c = window.GetControlByType<BitToggle>("5510_TAB_03");

			// 탭3
			if (tgl.name == "5510_TAB_03")
			{
				c.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5510_GRP_MyInfomation", true);
			}
			else
			{
				c.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5510_GRP_MyInfomation", false);
			}

				// Runs once, after all three toggles and their groups have been set.
				GUIManager.Instance.Update_5510_WIN_GuildDungeon();
		}
	}

}
