/*
 * Drives the tab bar of the gem strengthening window, which has five tabs: StrengthenGem,
 * ChangeGem, MythGradeGem, EquipGem and Decompose. GetCurToggle and GetTab_Current look up the tab
 * toggles by name and report the first one that is on. GetCurToggle reads them without null
 * checks, so all five must exist in the window. SelectStrengthenGemViewMenu first resets the tab
 * bar and group visibility to a base layout, then adjusts it for the chosen tab and passes the
 * window and its GUITAB value to GUIManager.
 */
using UnityEngine;

/// <summary>
/// 보석 강화 화면 컨트롤러.
/// </summary>
public class StrengthenGemViewController
{
	#region Singleton
	private static StrengthenGemViewController instance = null;
	/// <summary>
	/// Script이 Binding된 사용자 인터페이스 lib 객체를 리턴합니다.
	/// </summary>
	public static StrengthenGemViewController Instance
	{
		get 
		{
			if (instance == null) //처음 게임이 구동되는 시점…
			{
				instance = new StrengthenGemViewController();
			}
			return instance;
		}
	}
	#endregion

	//보석 강화, 교환 메뉴 체크.
	/// <summary>
	/// Stas the menu check.
	/// </summary>
	public BitToggle GetCurToggle(BitWindow window)
	{
		// A null window returns null; when no tab is on, the first tab is switched on without
		// raising its event and then returned.
		if (window != null)
		{
			BitToggle tglToggle;
			tglToggle = window.GetControlByType<BitToggle>("5362_TAB_StrengthenGem");
			if(tglToggle.Value == true)
				return tglToggle;
			
			tglToggle = window.GetControlByType<BitToggle>("5362_TAB_ChangeGem");
			if(tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>("5362_TAB_MythGradeGem");
			if(tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>("5362_TAB_EquipGem");
			if(tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>("5362_TAB_Decompose");
			if(tglToggle.Value == true)
				return tglToggle;

			tglToggle = window.GetControlByType<BitToggle>("5362_TAB_StrengthenGem");
			tglToggle.SetValueWithoutEvent(true);
			return tglToggle;
		}
		
		return null;
	}

	public GUITAB GetTab_Current(BitWindow window)
	{
		// The order here differs from GetCurToggle, with Decompose as _04 and EquipGem as _05;
		// with no tab on, or with a null window, the result is _01 rather than DEFAULT.
		if (window != null)
		{
			if (window.GetTglValue<BitToggle>("5362_TAB_StrengthenGem") == true)
			{
				return GUITAB._01;
			}
			
			if (window.GetTglValue<BitToggle>("5362_TAB_ChangeGem") == true)
			{
				return GUITAB._02;
			}
			
			if (window.GetTglValue<BitToggle>("5362_TAB_MythGradeGem") == true)
			{
				return GUITAB._03;
			}
			
			if (window.GetTglValue<BitToggle>("5362_TAB_Decompose") == true)
			{
				return GUITAB._04;
			}
			
			if (window.GetTglValue<BitToggle>("5362_TAB_EquipGem") == true)
			{
				return GUITAB._05;
			}
		}

		return GUITAB._01;
	}
	
	//보석 강화, 교환 메뉴 버튼 선택 함수.
	/// <summary>
	/// Selects the stas view menu.
	/// </summary>
	/// <param name="c">C.</param>
	public void SelectStrengthenGemViewMenu(BitToggle c)
	{
		if (c != null)
		{
			BitWindow win = c.ParentWindow;
			
			Transform parent_transform = c.transform.parent;
			
			//전체 탭 선택 해제.
			BitToggle[] _tab_arr = parent_transform.GetComponentsInChildren<BitToggle>();
			
			for(int i = 0; i < _tab_arr.Length; i++)
				_tab_arr[i].SetTABValueWithoutEvent(false);

			// Base layout: the gem-kind group and the select button are shown for every tab unless
			// a branch below hides them, and all tab-specific groups start hidden.
			win.SetHidableControl<BitGroup>("5362_GRP_KindOfGem", true);
			win.SetHidableControl<BitButton>("5362_BTN_Select", true);

			win.SetHidableControl<BitGroup>("5362_GRP_StrengthenGem", false);
			win.SetHidableControl<BitGroup>("5362_GRP_ChangeGem", false);
			win.SetHidableControl<BitGroup>("5362_GRP_MythGradeGem", false);
			win.SetHidableControl<BitGroup>("5362_GRP_DecomposeGem", false);
			win.SetHidableControl<BitGroup>("5362_GRP_DecomposeList", false);

			win.SetHidableControl<BitGroup>("5362_GRP_TypeFilter_01", false);
			win.SetHidableControl<BitGroup>("5362_GRP_TypeFilter_02", false);
			win.SetHidableControl<BitGroup>("5362_GRP_HoldingGem", false);
			win.SetHidableControl<BitButton>("5362_BTN_UnEquipGem", false);

			BitToggle tglToggle = win.GetControlByType<BitToggle>(c.name);

			// Stays _01 for an unknown c.name, in which case only the base layout is visible.
			GUITAB _guitab = GUITAB._01;

			if(c.name == "5362_TAB_StrengthenGem")
			{
				_guitab = GUITAB._01;
				tglToggle.SetTABValueWithoutEvent(true);
				
				win.SetHidableControl<BitGroup>("5362_GRP_StrengthenGem", true);
			}
			else if(c.name == "5362_TAB_ChangeGem")
			{
				_guitab = GUITAB._02;
				tglToggle.SetTABValueWithoutEvent(true);

				win.SetHidableControl<BitGroup>("5362_GRP_ChangeGem", true);
			}
			else if(c.name == "5362_TAB_MythGradeGem")
			{
				_guitab = GUITAB._03;
				tglToggle.SetTABValueWithoutEvent(true);

				win.SetHidableControl<BitGroup>("5362_GRP_MythGradeGem", true);
			}
			else if(c.name == "5362_TAB_Decompose")
			{
				_guitab = GUITAB._04;
				tglToggle.SetTABValueWithoutEvent(true);
				
				// Decompose replaces the gem-kind picker with the two decompose groups.
				win.SetHidableControl<BitGroup>("5362_GRP_KindOfGem", false);

				win.SetHidableControl<BitGroup>("5362_GRP_DecomposeGem", true);
				win.SetHidableControl<BitGroup>("5362_GRP_DecomposeList", true);
			}
			else if(c.name == "5362_TAB_EquipGem")
			{
				_guitab = GUITAB._05;
				tglToggle.SetTABValueWithoutEvent(true);

				// EquipGem hides both the picker and the select button, and shows the type
				// filters, the held-gem group and the unequip button instead.
				win.SetHidableControl<BitGroup>("5362_GRP_KindOfGem", false);
				win.SetHidableControl<BitButton>("5362_BTN_Select", false);
				
				win.SetHidableControl<BitGroup>("5362_GRP_TypeFilter_01", true);
				win.SetHidableControl<BitGroup>("5362_GRP_TypeFilter_02", true);
				win.SetHidableControl<BitGroup>("5362_GRP_HoldingGem", true);
				win.SetHidableControl<BitButton>("5362_BTN_UnEquipGem", true);
			}
			
			// Called for every c.name, once the layout is final.
			MelbeTra.GUIManager.Instance.Reset_5362_WIN_StrengthenGem(win, _guitab);
		}
	}
}
