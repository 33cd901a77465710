/*
 * Drives the tab bar of the strengthening window, which has five tabs: StrengthenCmd, Transcend,
 * Revive, Awake and Evolution. GetCurToggle and GetTab_Current look at the tab toggles in that
 * fixed order, and the first one that is on wins. SelectCmdViewMenu clears every sibling toggle
 * and hides all five info groups and all seven help boxes. It then shows the ones for the chosen
 * tab and asks GUIManager to rebuild the window for the matching GUITAB value.
 */
using UnityEngine;

/// <summary>
/// 용병 강화 화면 컨트롤러.
/// </summary>
public class StrengthenCmdViewController
{
	#region Singleton
	/// <summary>
	/// Created on the first read of Instance and kept in this static field from then on.
	/// </summary>
	private static StrengthenCmdViewController instance = null;
	/// <summary>
	/// Script이 Binding된 사용자 인터페이스 lib 객체를 리턴합니다.
	/// </summary>
	public static StrengthenCmdViewController Instance
	{
		get 
		{
			if (instance == null) //처음 게임이 구동되는 시점…
			{
				instance = new StrengthenCmdViewController();
			}
			return instance;
		}
	}
	#endregion

	/// <summary>
	/// Cmds the menu check.
	/// </summary>
	public BitToggle GetCurToggle(BitWindow window)
	{
		// A null window gives null; each toggle that is missing is simply passed over.
		if (window != null)
		{
			BitToggle tglToggle;

			tglToggle = window.GetControlByType<BitToggle>( "5361_TAB_StrengthenCmd" );
			if(tglToggle != null && tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>( "5361_TAB_Transcend" );
			if(tglToggle != null && tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>( "5361_TAB_Revive" );
			if(tglToggle != null && tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>( "5361_TAB_Awake" );
			if(tglToggle != null && tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>( "5361_TAB_Evolution" );
			if(tglToggle != null && tglToggle.Value == true)
				return tglToggle;

			// If no tab is on, StrengthenCmd is switched on without its event and returned.
			tglToggle = window.GetControlByType<BitToggle>( "5361_TAB_StrengthenCmd" );
			// If the StrengthenCmd toggle is also missing, control falls through and null is
			// returned.
			if(tglToggle != null)
			{
				tglToggle.SetValueWithoutEvent( true );
				return tglToggle;
			}
		}

		return null;
	}

	public GUITAB GetTab_Current(BitWindow window)
	{
		// Unlike GetCurToggle, this method only reads state and never switches a tab on; when no
		// tab is on, it returns GUITAB.DEFAULT.
		if (window != null)
		{
			if (window.GetTglValue<BitToggle>("5361_TAB_StrengthenCmd") == true)
			{
				return GUITAB._01;
			}

			if (window.GetTglValue<BitToggle>("5361_TAB_Transcend") == true)
			{
				return GUITAB._02;
			}

			if (window.GetTglValue<BitToggle>("5361_TAB_Revive") == true)
			{
				return GUITAB._03;
			}

			if (window.GetTglValue<BitToggle>("5361_TAB_Awake") == true)
			{
				return GUITAB._04;
			}

			if (window.GetTglValue<BitToggle>("5361_TAB_Evolution") == true)
			{
				return GUITAB._05;
			}
		}

		return GUITAB.DEFAULT;
	}


	/// <summary>
	/// Selects the cmd view menu.
	/// </summary>
	/// <param name="c">C.</param>
	public void SelectCmdViewMenu(BitToggle c)
	{
		if (c != null)
		{
			// Stays _01 when c.name matches no tab, so the reset below still runs for the first
			// tab even though no info group is shown.
			GUITAB _guitab = GUITAB._01;

			BitWindow win = c.ParentWindow;
			// The tabs are taken to be the BitToggle components under c's parent; in Unity,
			// GetComponentsInChildren without includeInactive skips toggles on inactive objects.
			Transform parent_transform = c.transform.parent;

			//전체 탭 선택 해제.
			BitToggle[] _tab_arr = parent_transform.GetComponentsInChildren<BitToggle>();
			
			for(int i = 0; i < _tab_arr.Length; i++)
				_tab_arr[i].SetTABValueWithoutEvent(false);

			//전체 그룹 숨김.
			win.SetHidableControl<BitGroup>("5361_GRP_StrengthenCmdInfo", false);
			win.SetHidableControl<BitGroup>("5361_GRP_TranscendInfo", false);
			win.SetHidableControl<BitGroup>("5361_GRP_ReviveInfo", false);
			win.SetHidableControl<BitGroup>("5361_GRP_AwakeInfo", false);
			win.SetHidableControl<BitGroup>("5361_GRP_EvolutionInfo", false);
			
			//전체 버튼박스 숨김.
			win.SetHidableControl<BitBox>("5361_BOX_Question", false);		
			win.SetHidableControl<BitBox>("5361_BOX_Question4", false);	
			win.SetHidableControl<BitBox>("5361_BOX_Question5", false);	
			win.SetHidableControl<BitBox>("5361_BOX_Question2", false);	
			win.SetHidableControl<BitBox>("5361_BOX_Question3", false);	
			win.SetHidableControl<BitBox>("5361_BOX_Question6", false);
			win.SetHidableControl<BitBox>("5361_BOX_Question7", false);

			//탭 그룹 표시.
			win.SetHidableControl<BitGroup>("5361_GRP_TAB", true);
			
			// Looked up again by name in the window; the branches below use it without a null
			// check, so a toggle named c.name must exist in win.
			BitToggle tglToggle = win.GetControlByType<BitToggle>(c.name);

			// The StrengthenCmd tab shows three help boxes; every other tab shows exactly one.
			if(c.name == "5361_TAB_StrengthenCmd")
			{
				_guitab = GUITAB._01;
				tglToggle.SetTABValueWithoutEvent(true);
				
				win.SetHidableControl<BitGroup>("5361_GRP_StrengthenCmdInfo", true);
				win.SetHidableControl<BitBox>("5361_BOX_Question", true);	
				win.SetHidableControl<BitBox>("5361_BOX_Question4", true);
				win.SetHidableControl<BitBox>("5361_BOX_Question5", true);

			}
			else if(c.name == "5361_TAB_Transcend")
			{
				_guitab = GUITAB._02;
				tglToggle.SetTABValueWithoutEvent(true);
				
				win.SetHidableControl<BitGroup>("5361_GRP_TranscendInfo", true);				
				win.SetHidableControl<BitBox>("5361_BOX_Question2", true);	
			}
			else if(c.name == "5361_TAB_Revive")
			{
				_guitab = GUITAB._03;
				tglToggle.SetTABValueWithoutEvent(true);
				
				win.SetHidableControl<BitGroup>("5361_GRP_ReviveInfo", true);				
				win.SetHidableControl<BitBox>("5361_BOX_Question3", true);	
			}
			else if(c.name == "5361_TAB_Awake")
			{
				_guitab = GUITAB._04;
				tglToggle.SetTABValueWithoutEvent(true);
				
				win.SetHidableControl<BitGroup>("5361_GRP_AwakeInfo", true);				
				win.SetHidableControl<BitBox>("5361_BOX_Question6", true);	
			}
			else if(c.name == "5361_TAB_Evolution")
			{
				_guitab = GUITAB._05;
				tglToggle.SetTABValueWithoutEvent(true);
				
				win.SetHidableControl<BitGroup>("5361_GRP_EvolutionInfo", true);				
				win.SetHidableControl<BitBox>("5361_BOX_Question7", true);	
			}

			// Runs for any c.name, after all visibility changes, so the window content is
			// refreshed for the GUITAB that was settled on.
			MelbeTra.GUIManager.Instance.Reset_5361_WIN_StrengthenCmd(win, _guitab);
		}
	}
}
