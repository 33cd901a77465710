/*
 * Switches the four tabs of the 5580 guild war window, pairing each toggle with its content group,
 * and ends every switch with GUIManager.UpdateGuildWar. GetCurToggle returns the first active tab
 * in the order GWar, GWarRank, MyGWarInfo, EditGWar. If none is active, it switches GWar on
 * without raising its event and returns it.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;

public class GuildWarViewController
{
	private static GuildWarViewController instance = null;

	public static GuildWarViewController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GuildWarViewController();
			}
			return instance;
		}

	}

	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			BitToggle tgl;
			tgl = window.GetControlByType<BitToggle>("5580_TAB_GWar");     // GWar 정보
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5580_TAB_GWarRank");	// GWar 순위
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5580_TAB_MyGWarInfo");	// 내 GWar 정보
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5580_TAB_EditGWar");	// GWar 편집
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5580_TAB_GWar");
			tgl.SetValueWithoutEvent(true);
			return tgl;
		}
		return null;
	}
	
	/// <summary>
	/// Returns without any change when the toggle has no window.
	/// </summary>
	public void SelectGuildWarViewMenu(BitToggle c)
	{
		BitWindow window = GUIManager.Instance.GetWindow(c);
		if (window != null)
		{
			BitToggle tgl;
			// 상단바 숨기기 토글이벤트에 영향이 있어서 숨김처리
			BitBox tgl_flag = window.GetControlByType<BitBox>("5580_BOX_TitleFlag");
			// Set visible first so that every tab except GWar shows the title flag box. The GWar
			// branch below turns it off again, so this line must stay before that branch.
			tgl_flag.Visible = true;
			// 탭1 : 길드워정보
			tgl = window.GetControlByType<BitToggle>("5580_TAB_GWar");
			// Compares whole names, so only the exact tab name selects a tab. A name matching none
			// of the four leaves all groups hidden, though the update below still runs.
			if (c.name == "5580_TAB_GWar")
			{
				// 상단바 숨기기 토글이벤트에 영향이 있어서 숨김처리(온)
				tgl_flag.Visible = false;

				tgl.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5580_GRP_GWar", true);
			}
			else
			{
				tgl.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5580_GRP_GWar", false);
			}

			tgl = window.GetControlByType<BitToggle>("5580_TAB_GWarRank");
			// 탭2 : 길드워순위
			if (c.name == "5580_TAB_GWarRank")
			{
				tgl.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5580_GRP_GRank", true);	// 길드워 순위
			}
			else
			{
				tgl.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5580_GRP_GRank", false);
			}

			tgl = window.GetControlByType<BitToggle>("5580_TAB_MyGWarInfo");
			// 탭3 : 내정보
			if (c.name == "5580_TAB_MyGWarInfo")
			{
				tgl.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5580_GRP_MyGWarInfo", true);	// 내개인 정보
			}
			else
			{
				tgl.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5580_GRP_MyGWarInfo", false);
			}

			tgl = window.GetControlByType<BitToggle>("5580_TAB_EditGWar");
			// 탭4 : 편집
			if (c.name == "5580_TAB_EditGWar")
			{
				tgl.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5580_GRP_EditGWar", true);	// 편집
			}
			else
			{
				tgl.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5580_GRP_EditGWar", false);
			}

            // 업데이트 해줌.
            GUIManager.Instance.UpdateGuildWar();
		}

	}
}
