/*
 * Drives the guild agit raid rank window's five tabs. Tab 01 shows the raid boss group. Tabs 02 to
 * 05 share one rank group, which is refilled with a different content index for each tab.
 * GetCurToggle returns the first tab that is on, checking 01 to 05 in order, and forces 01 on when
 * none is. SelectRaidRankViewMenu takes the window from the caller and updates both the contents
 * and the title label inside each tab's branch; there is no separate redraw at the end. One
 * instance is shared through Instance.
 */
using UnityEngine;
using MelbeTra;

public class GuildAgitRaidRankViewController
{
	static GuildAgitRaidRankViewController _instance = null;

	public GuildAgitRaidRankViewController ()
	{
	}

	public static GuildAgitRaidRankViewController Instance
	{
		get 
		{
			if (_instance == null)
			{
				_instance = new GuildAgitRaidRankViewController ();
			}
			return _instance;
		}
	}

	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			BitToggle toggle;
		
			toggle = window.GetControlByType<BitToggle>("5518_TAB_01");
			if (toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5518_TAB_02");
			if (toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5518_TAB_03");
			if (toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5518_TAB_04");
			if (toggle.Value)
				return toggle;
			toggle = window.GetControlByType<BitToggle>("5518_TAB_05");
			if (toggle.Value)
				return toggle;

			// No tab is on, so tab 01 is forced on without raising its event.
			toggle = window.GetControlByType<BitToggle>("5518_TAB_01");
			toggle.SetValueWithoutEvent(true);
			return toggle;
		}
		return null;
	}

	/// <summary>
	/// c.name is read in every branch, so c must not be null. A null window does nothing.
	/// </summary>
	public void SelectRaidRankViewMenu(BitWindow window, BitToggle c)
	{
		if(window != null) 
		{
			// The title label is updated together with the content in each selected tab, using
			// that tab's index.
			BitLabel title = window.GetControlByType<BitLabel>("5518_LBL_Title");
			
			BitToggle toggle;
			
			// 레어드 보스
			toggle = window.GetControlByType<BitToggle>("5518_TAB_01");
			// Tab 01 shows the boss group and hides the rank group; every other tab does the
			// reverse, because tabs 02 to 05 all draw into the rank group.
			if (c.name == "5518_TAB_01") 
			{
				window.SetHidableControl<BitGroup>("5518_GRP_RaidBoss", true);
				window.SetHidableControl<BitGroup>("5518_GRP_RaidRank", false);
				// The long argument picks the content for each tab: 0 for tab 01, then 1 to 4 for
				// tabs 02 to 05. The same value is passed for the group and for the title.
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5518_GRP_RaidBossList", 0L, 0);
				MelbeTra.GUIManager.Instance.UpdateContentsControl(title, null, 0L, 0);
				toggle.SetTABValueWithoutEvent (true);
			} 
			else 
			{
				window.SetHidableControl<BitGroup>("5518_GRP_RaidBoss", false);
				window.SetHidableControl<BitGroup>("5518_GRP_RaidRank", true);
				toggle.SetTABValueWithoutEvent (false);
			}
			
			// 레어드 개인 순위
			toggle = window.GetControlByType<BitToggle>("5518_TAB_02");
			if (c.name == "5518_TAB_02") 
			{
				// The personal rank contents group is hidden only on tab 02 and shown for every
				// other tab.
				window.SetHidableControl<BitGroup>("5518_GRP_MyRaidRankConts", false);
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5518_GRP_RaidRank", 1L, 0);
				MelbeTra.GUIManager.Instance.UpdateContentsControl(title, null, 1L, 0);
				toggle.SetTABValueWithoutEvent (true);
			} 
			else 
			{
				window.SetHidableControl<BitGroup>("5518_GRP_MyRaidRankConts", true);
				toggle.SetTABValueWithoutEvent (false);
			}
			
			// 레이드 팀 순위
			toggle = window.GetControlByType<BitToggle>("5518_TAB_03");
			if (c.name == "5518_TAB_03") 
			{
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5518_GRP_RaidRank", 2L, 0);
				MelbeTra.GUIManager.Instance.UpdateContentsControl(title, null, 2L, 0);
				toggle.SetTABValueWithoutEvent (true);
			} 
			else 
			{
				toggle.SetTABValueWithoutEvent (false);
			}
			
			// 레이드 거래 순위
			toggle = window.GetControlByType<BitToggle>("5518_TAB_04");
			if (c.name == "5518_TAB_04") 
			{
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5518_GRP_RaidRank", 3L, 0);
				MelbeTra.GUIManager.Instance.UpdateContentsControl(title, null, 3L, 0);
				toggle.SetTABValueWithoutEvent (true);
			} 
			else 
			{
				toggle.SetTABValueWithoutEvent (false);
			}
			
			// 레이드 킬 수 순위
			toggle = window.GetControlByType<BitToggle>("5518_TAB_05");
			if (c.name == "5518_TAB_05") 
			{
				// The rank question box is shown only on tab 05 and hidden for every other tab.
				window.SetHidableControl<BitBox>("5518_BOX_RankQuestion", true);
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5518_GRP_RaidRank", 4L, 0);
				MelbeTra.GUIManager.Instance.UpdateContentsControl(title, null, 4L, 0);
				toggle.SetTABValueWithoutEvent (true);
			} 
			else 
			{
				window.SetHidableControl<BitBox>("5518_BOX_RankQuestion", false);
				toggle.SetTABValueWithoutEvent (false);
			}
		}
	}
}
