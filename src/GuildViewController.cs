/*
 * Drives the six tabs of the 5540 guild window. GetCurToggle finds the active tab,
 * SelectGuildViewMenu shows the chosen tab's group and hides the rest, and SelectGuildViewTAB
 * decides which tabs are shown at all, based on a duty ID. The parameterless GetCurToggle finds
 * the window by its GUI path and returns null when no window is found. SelectGuildViewMenu does
 * not check which tabs SelectGuildViewTAB has hidden, so a hidden tab can still be selected
 * through it.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;

public class GuildViewController
{
	private static GuildViewController instance;

	public static GuildViewController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GuildViewController();
			}
			return instance;
		}
	}

	/// <summary>
	/// Checks the tabs in the order Publicize, Infomation, Establishment, Member, Applicant, Store
	/// and returns the first whose Value is on. When none is on, Publicize is switched on without
	/// raising its event and returned.
	/// </summary>
	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window == null)
			return null;

		BitToggle tgl;
		tgl = window.GetControlByType<BitToggle>("5540_TAB_Publicize");	// 길드 홍보
		if (tgl.Value)
			return tgl;

		tgl = window.GetControlByType<BitToggle>("5540_TAB_Infomation");	// 길드 인포메이션
		if (tgl.Value)
			return tgl;

		tgl = window.GetControlByType<BitToggle>("5540_TAB_Establishment");	// 길드 설정
		if (tgl.Value)
			return tgl;

		tgl = window.GetControlByType<BitToggle>("5540_TAB_Member");	// 길드원
		if (tgl.Value)
			return tgl;

		tgl = window.GetControlByType<BitToggle>("5540_TAB_Applicant");	// 가입신청자
		if (tgl.Value)
			return tgl;
		
		tgl = window.GetControlByType<BitToggle>("5540_TAB_Store");	// 길드 상점
		if (tgl.Value)
			return tgl;

		tgl = window.GetControlByType<BitToggle>("5540_TAB_Publicize");
		tgl.SetValueWithoutEvent(true);
		return tgl;
	}

	public BitToggle GetCurToggle()
	{
		// Resolves the window from its path on every call instead of keeping a reference.
		string wndPath = UIPathInfo.Instance.GetGUIPath("GUI/UIGuild/5540_WIN_Guild");
		BitWindow window = GUIManager.Instance.FindGUIWindow(wndPath);

		return GetCurToggle(window);
	}


	/// <summary>
	/// Matches with Contains rather than equality, so any toggle whose name includes a tab key
	/// selects that tab. A name that includes none of the keys hides every group.
	/// </summary>
	public void SelectGuildViewMenu(BitToggle c)
	{
		BitWindow window = GUIManager.Instance.GetWindow(c);
		if (window == null)
			return;

		BitToggle tgl;

		// 길드홍보
		tgl = window.GetControlByType<BitToggle>("5540_TAB_Publicize");
		if (c.name.Contains("5540_TAB_Publicize"))
		{
			tgl.SetTABValueWithoutEvent(true);
			window.SetHidableControl<BitGroup>("5540_GRP_Publicize", true);

		}
		else
		{
			tgl.SetTABValueWithoutEvent(false);
			window.SetHidableControl<BitGroup>("5540_GRP_Publicize", false);
		}

		// 길드정보
		tgl = window.GetControlByType<BitToggle>("5540_TAB_Infomation");
		if (c.name.Contains("5540_TAB_Infomation"))
		{
			tgl.SetTABValueWithoutEvent(true);
			window.SetHidableControl<BitGroup>("5540_GRP_Infomation", true);
		}
		else
		{
			tgl.SetTABValueWithoutEvent(false);
			window.SetHidableControl<BitGroup>("5540_GRP_Infomation", false);
		}

		// 길드설정
		tgl = window.GetControlByType<BitToggle>("5540_TAB_Establishment");
		if (c.name.Contains("5540_TAB_Establishment"))
		{
			tgl.SetTABValueWithoutEvent(true);
			window.SetHidableControl<BitGroup>("5540_GRP_Establishment", true);
		}
		else
		{
			tgl.SetTABValueWithoutEvent(false);
			window.SetHidableControl<BitGroup>("5540_GRP_Establishment", false);
		}

		// 길드원
		tgl = window.GetControlByType<BitToggle>("5540_TAB_Member");
		if (c.name.Contains("5540_TAB_Member"))
		{
			tgl.SetTABValueWithoutEvent(true);
			window.SetHidableControl<BitGroup>("5540_GRP_Member", true);
		}
		else
		{
			tgl.SetTABValueWithoutEvent(false);
			window.SetHidableControl<BitGroup>("5540_GRP_Member", false);
		}

		// 가입신청자
		tgl = window.GetControlByType<BitToggle>("5540_TAB_Applicant");
		if (c.name.Contains("5540_TAB_Applicant"))
		{
			tgl.SetTABValueWithoutEvent(true);
			window.SetHidableControl<BitGroup>("5540_GRP_Applicant", true);
		}
		else
		{
			tgl.SetTABValueWithoutEvent(false);
			window.SetHidableControl<BitGroup>("5540_GRP_Applicant", false);
		}

		// 길드상점
		tgl = window.GetControlByType<BitToggle>("5540_TAB_Store");
		if (c.name.Contains("5540_TAB_Store"))
		{
			// Rebuilds the contribute-shop inventory each time this tab is picked, before its
			// group is shown, with both numeric arguments set to zero.
			StoreItemsInven.Instance.InitBuyItemInven(StoreItemsInven.ShopType.Contribute, StoreItemsInven.CashType.Default, 0, 0);

			tgl.SetTABValueWithoutEvent(true);
			window.SetHidableControl<BitGroup>("5540_GRP_Store", true);
		}
		else
		{
			tgl.SetTABValueWithoutEvent(false);
			window.SetHidableControl<BitGroup>("5540_GRP_Store", false);
		}
	}


	/// <summary>
	/// The Applicant tab is hidden first and shown again only for a duty that IsGuildVisMaster
	/// accepts. With dutyID 1 or less, four tabs are hidden and Publicize is left untouched. Above
	/// 1, those four tabs are shown again.
	/// </summary>
	public void SelectGuildViewTAB(BitWindow window, long dutyID)
	{
		if (window == null)
			return;

		window.SetHidableControl<BitToggle>("5540_TAB_Applicant", false);

		if (dutyID <= 1)
		{
			window.SetHidableControl<BitToggle>("5540_TAB_Infomation", false);
			window.SetHidableControl<BitToggle>("5540_TAB_Establishment", false);
			window.SetHidableControl<BitToggle>("5540_TAB_Member", false);
			window.SetHidableControl<BitToggle>("5540_TAB_Store", false);
		}
		else
		{
			window.SetHidableControl<BitToggle>("5540_TAB_Infomation", true);
			window.SetHidableControl<BitToggle>("5540_TAB_Establishment", true);
			window.SetHidableControl<BitToggle>("5540_TAB_Member", true);
			window.SetHidableControl<BitToggle>("5540_TAB_Store", true);

			if( LanvoTra.PlayerData.GuildManager.Instance.IsGuildVisMaster( dutyID ) )
			{
				window.SetHidableControl<BitToggle>("5540_TAB_Applicant", true);
			}
		}
	}

}
