/*
 * Controls the tabs of the 5800 hall of fame window. GetCurToggle finds the active tab between 01
 * and 02, falling back to tab 01. The window overload of SelectHallofFame passes that result to
 * the toggle overload. The toggle overload shows the chosen tab's groups, fills them through
 * GUIManager update methods and sets the title text. Tab 03 can be selected, but GetCurToggle
 * never reports it. Tab 04 and its group are hidden and disabled on every call, whichever tab is
 * chosen.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;

public class HallofFameViewController
{
	private static HallofFameViewController _instance = null;

	public static	HallofFameViewController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new	HallofFameViewController();

			}
			return _instance;
		}
	}

	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			BitToggle tgl;
			tgl = window.GetControlByType<BitToggle>("5800_TAB_01");		// 명예의 전당 정보
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5800_TAB_02");		// 내 개인 정보
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5800_TAB_01");
			tgl.SetValueWithoutEvent(true);
			return tgl;
		}
		return null;
	}

	public BitToggle GetCurToggle()
	{
		string wndPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HallofFameUI/5800_WIN_HallofFame");
		BitWindow window = GUIManager.Instance.FindGUIWindow(wndPath);

		return	GetCurToggle(window);
	}

	/// <summary>
	/// Re-applies whichever tab is active. A null window gives a null toggle, which the other
	/// overload ignores.
	/// </summary>
	public void SelectHallofFame(BitWindow window)
	{
		BitToggle c = GetCurToggle(window);
		SelectHallofFame(c);
	}



	// 명예의 전당 메뉴 선택
	public void SelectHallofFame(BitToggle c)
	{
		if (c == null)
			return;

		// Takes the window from the toggle's parent, so c must already belong to a window.
		BitWindow window = c.ParentWindow;
		BitToggle tgl;

		// 길드 시스템의 경우 화면은 모두 만들어져있고, 렌더링만 조절해주면 됨. GUI를 지우고 다시 만들게 하지 않겠다

		BitLabel titleLabel = window.GetControlByType<BitLabel>("5800_LBL_Title");

		// 1) 탭1 : 명예의 전당 정보
		tgl = window.GetControlByType<BitToggle>("5800_TAB_01");
		// Controls the refresh button: it is on for tabs 01 and 02, and off for tab 03 or any
		// other name.
		bool flag = false;
		if (c.name == "5800_TAB_01")
		{
			long killCount = 0;
			// Reads the value afresh each time this tab is selected, before the info group is
			// filled with it.
			LanvoTra.PlayerData.GlobalInfo.Instance.GetData(20016L, out killCount);

			tgl.SetTABValueWithoutEvent(true);
			window.SetHidableControl<BitGroup>("5800_GRP_FreeWarInfo", true);   // 명예의 전당 정보

			GUIManager.Instance.Update_5800_GRP_FreeWarInfo(window, killCount);
			// The guild total war's rounds and their first three (5800_GRP_NumberList, 5800_GRP_Content) stand on this tab.
			GUIManager.Instance.Update_5800_GRP_ServerConsolidation(window);

			titleLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(3900957);
			window.SetHidableControl<BitLabel>("5800_LBL_OptionDesc", true);
			flag = true;

			// Hidden with SetVisibleControl, and only on this tab; other tabs leave this group as
			// it was.
			window.SetVisibleControl<BitGroup>("5800_GRP_Compensation", false);
		}
		else
		{
			window.SetHidableControl<BitGroup>("5800_GRP_FreeWarInfo", false);
			window.SetHidableControl<BitLabel>("5800_LBL_OptionDesc", false);
			tgl.SetTABValueWithoutEvent(false);
		}

		// 2) 탭2 : 명예의 전당 순위
		tgl = window.GetControlByType<BitToggle>("5800_TAB_02");
		if (c.name == "5800_TAB_02")
		{
			tgl.SetTABValueWithoutEvent(true);
			window.SetHidableControl<BitGroup>("5800_GRP_FreeWarRank", true);	// 명예의 전당 순위
			window.SetHidableControl<BitGroup>("5800_GRP_MyInfomation", true);	// 내개인 정보

			GUIManager.Instance.Update_5800_GRP_FreeWarRank(window);

			titleLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(3900958);
			flag = true;
		}
		else
		{
			window.SetHidableControl<BitGroup>("5800_GRP_FreeWarRank", false);
			window.SetHidableControl<BitGroup>("5800_GRP_MyInfomation", false);
			tgl.SetTABValueWithoutEvent(false);
		}

		// 3) 탭3 : 체험하기
		tgl = window.GetControlByType<BitToggle>("5800_TAB_03");
		if (c.name == "5800_TAB_03")
		{
			tgl.SetTABValueWithoutEvent(true);
			window.SetHidableControl<BitGroup>("5800_GRP_FreeWarRecord", true);	// 체험하기
			window.SetHidableControl<BitLabel>("5800_LBL_FreeWarTime", true);	// 체험하기

			GUIManager.Instance.Update_5800_GRP_FreeWarRecord(window);

			titleLabel.Text = LanvoTra.StringManager.Instance.GetString_KR(3900967);
			flag = false;
		}
		else
		{
			window.SetHidableControl<BitGroup>("5800_GRP_FreeWarRecord", false);
			window.SetHidableControl<BitLabel>("5800_LBL_FreeWarTime", false);
			tgl.SetTABValueWithoutEvent(false);
		}

		// 4) 탭 : 서버통합 ( 임시비노출 처리 )
		tgl = window.GetControlByType<BitToggle>("5800_TAB_04");
		ServerType serverType = GlobalConfig.Instance.GetServerType();

		window.SetHidableControl<BitGroup>("5800_GRP_ServerConsolidation", false); // 서버통합
		// Done regardless of c. If c is tab 04 itself, every other group has already been hidden
		// above and nothing is shown in their place.
		tgl.Enabled = false;
		tgl.Visible = false;
		
		
		window.SetHidableControl<BitButton>("5800_BTN_Refresh", flag);
	}
}
