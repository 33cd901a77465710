/*
 * Switches among the tabs of the 5602 window by turning each tab toggle and its content groups on
 * or off. GetCurToggle reports which tab is active, and forces tab 01 on when no tab is.
 * SelectGuildChaosRankViewMenu applies a chosen tab, then passes the resulting tab kind and log
 * type to GUIManager.Update_5602_WIN_GuildChaosRank to fill the content. Every control is looked
 * up by name on each call, so the class holds no state except its lazily created instance.
 */
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;
using LitJson;

public class GuildChaosRankViewController
{
	/// <summary>
	/// Created on the first read of Instance and kept afterwards; nothing in this class clears it.
	/// </summary>
	private static GuildChaosRankViewController instance = null;

	public static GuildChaosRankViewController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new GuildChaosRankViewController();

				if (CSUtils.IsDebug())
					Debug.Log("특히, 이런 클래스는 씬전환 시 메모리 해제해야 될것같다.");
			}
			return instance;
		}
	}

	/// <summary>
	/// Checks the tabs in the order 01, 02, 04, 05 and returns the first whose Value is on. If none
	/// is on, tab 01 is switched on without raising its event and returned. Only tab 05 is checked
	/// for absence. Returns null when window is null.
	/// </summary>
	public BitToggle GetCurToggle(BitWindow window)
	{
		if (window != null)
		{
			BitToggle tgl;
			tgl = window.GetControlByType<BitToggle>("5602_TAB_01");     // 클라입장
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5602_TAB_02");	// 동일서버
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5602_TAB_04");	// 카오스
			if (tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5602_TAB_05");	// 내가 주시 중인 영주들
			if (tgl != null && tgl.Value)
				return tgl;

			tgl = window.GetControlByType<BitToggle>("5602_TAB_01");
			tgl.SetValueWithoutEvent(true);
			return tgl;
		}
		return null;
	}

	/// <summary>
	/// Each tab is set on only when its name equals c.name exactly, and off otherwise. A name that
	/// matches no tab leaves every tab off and guiType at DEFAULT.
	/// </summary>
	public void SelectGuildChaosRankViewMenu(BitToggle c)
	{
		BitWindow window = GUIManager.Instance.GetWindow(c);
		if (window != null)
		{
			bool bChaosLog = false;
			GUITAB guiType = GUITAB.DEFAULT;
			ContentsLogType type = ContentsLogType.DEFAULT;

			BitToggle tgl = window.GetControlByType<BitToggle>("5602_TAB_01");

			// 탭1
			if (c.name == "5602_TAB_01")
			{
				guiType = GUITAB._01;

				tgl.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5602_GRP_GRank", true);	// 클라입장
				window.SetHidableControl<BitLabel>("5602_LBL_RankDesc_02", true);	// 타이틀
			}
			else
			{
				tgl.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5602_GRP_GRank", false);
				window.SetHidableControl<BitLabel>("5602_LBL_RankDesc_02", false);
			}

			tgl = window.GetControlByType<BitToggle>("5602_TAB_02");

			// 탭2
			if (c.name == "5602_TAB_02")
			{
				guiType = GUITAB._02;

				tgl.SetTABValueWithoutEvent(true);
				window.SetHidableControl<BitGroup>("5602_GRP_PRank", true);	// 동일서버
				window.SetHidableControl<BitGroup>("5602_GRP_MyRank", true);	// 동일서버
			}
			else
			{
				tgl.SetTABValueWithoutEvent(false);
				window.SetHidableControl<BitGroup>("5602_GRP_PRank", false);
				window.SetHidableControl<BitGroup>("5602_GRP_MyRank", false);
			}

			tgl = window.GetControlByType<BitToggle>("5602_TAB_04");

			// 탭3
			if (c.name == "5602_TAB_04")
			{
				bChaosLog = true;
				guiType = GUITAB._04;
				type = ContentsLogType.CHAOS_USER;

				tgl.SetTABValueWithoutEvent(true);
			}
			else
			{
				tgl.SetTABValueWithoutEvent(false);
			}

			// Tab 05 and its watched-lords group are touched only when the window has that toggle.
			tgl = window.GetControlByType<BitToggle>("5602_TAB_05");
			if(tgl != null)
			{
				if (c.name == "5602_TAB_05")
				{
					guiType = GUITAB._05;
					tgl.SetTABValueWithoutEvent(true);

					window.SetHidableControl<BitGroup>("5602_GRP_WatchedLords", true);
				}
				else
				{
					tgl.SetTABValueWithoutEvent(false);

					window.SetHidableControl<BitGroup>("5602_GRP_WatchedLords", false);
				}
			}

			// On tab 05, exactly one of the auto-attack and cancel buttons is shown, chosen by
			// IsRepeatChaosAttack. Both buttons are labelled with the current and maximum counts,
			// for example "(3/12)". On any other tab both buttons are hidden.
			bool bShowWatchedLord = (guiType == GUITAB._05);
			if (bShowWatchedLord)
			{
				bool bContinuousChaosAttacking = CSPlayer.Instance.IsRepeatChaosAttack;
				window.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_AutoAttack", !bContinuousChaosAttacking);
				window.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_Cancel", bContinuousChaosAttacking);

				PlayerInfoManager myInfo = CSPlayer.Instance.GetPlayerInfo(0L);
				long currentWatchLordAttackCount = myInfo.GetPlayerData(0L, 21196L);
				// The cap is 12 whichever server kind is configured.
				long maxWatchLordAttackCount = GlobalConfig.Instance.IsPKServer ? 12L : 12L;

				BitButton autoAttackBtn = window.GetControlByType<BitButton>("5602_BTN_InWatchedLord_AutoAttack");
				if (autoAttackBtn != null)
				{
					autoAttackBtn.Text = StringManager.Instance.GetString_KR(3941055) + "(" + currentWatchLordAttackCount + "/" + maxWatchLordAttackCount + ")";
				}

				BitButton cancelBtn = window.GetControlByType<BitButton>("5602_BTN_InWatchedLord_Cancel");
				if (cancelBtn != null)
				{
					cancelBtn.Text = StringManager.Instance.GetString_KR(3941056) + "(" + currentWatchLordAttackCount + "/" + maxWatchLordAttackCount + ")";
				}
			}
			else
			{
				window.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_AutoAttack", false);
				window.SetHidableControl<BitButton>("5602_BTN_InWatchedLord_Cancel", false);
			}

			window.SetHidableControl<BitGroup>("5602_GRP_ChaosLog", bChaosLog);
			// This label shows only when neither the chaos log nor the watched-lords view is
			// active, for example on tab 01 or 02.
			window.SetHidableControl<BitLabel>("5602_LBL_RankDesc_01", !bChaosLog && !bShowWatchedLord);	// 타이틀(카오스 로그 아닌 경우)

			// Called once, after every toggle and group is set. The log type is CHAOS_USER only
			// for tab 04 and DEFAULT otherwise.
			GUIManager.Instance.Update_5602_WIN_GuildChaosRank(window, guiType, type);
		}
	}
}
