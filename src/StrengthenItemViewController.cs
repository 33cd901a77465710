using UnityEngine;

/// <summary>
/// 아이템 강화 화면 컨트롤러.
/// </summary>
public class StrengthenItemViewController
{
	#region Singleton
	private static StrengthenItemViewController instance = null;
	/// <summary>
	/// Script이 Binding된 사용자 인터페이스 lib 객체를 리턴합니다.
	/// </summary>
	public static StrengthenItemViewController Instance
	{
		get 
		{
			if (instance == null) //처음 게임이 구동되는 시점…
			{
				instance = new StrengthenItemViewController();
			}
			return instance;
		}
	}
	#endregion

	//현재 어떤 종류의 아이템용 Toggle이 체크되어 있는지 접근.
	/// <summary>
	/// Gets the type of the cur view item.
	/// </summary>
	/// <returns>The item type of the checked toggle.</returns>
	public LanvoTra.ItemType GetCurViewItemType(BitWindow window)
	{
		if (window != null)
		{
			BitToggle tglToggle;
			
			// Only Weapon is null-checked below; the other five tabs must exist in the window.
			// Jewelry maps to Character_Equip.
			tglToggle = window.GetControlByType<BitToggle>("5366_TAB_Armor");
			if(tglToggle.Value == true)
				return LanvoTra.ItemType.Armor;
			
			tglToggle = window.GetControlByType<BitToggle>("5366_TAB_Jewelry");
			if(tglToggle.Value == true)
				return LanvoTra.ItemType.Character_Equip;
			
			tglToggle = window.GetControlByType<BitToggle>("5366_TAB_Horse");
			if(tglToggle.Value == true)
				return LanvoTra.ItemType.Horse_Equip;
			
			tglToggle = window.GetControlByType<BitToggle>("5366_TAB_Cape");
			if(tglToggle.Value == true)
				return LanvoTra.ItemType.Cape;
			
			tglToggle = window.GetControlByType<BitToggle>("5366_TAB_Weapon");
			if(tglToggle != null)
			{
				if(tglToggle.Value == true)
					return LanvoTra.ItemType.Weapon;
			}
			
			tglToggle = window.GetControlByType<BitToggle>("5366_TAB_Helmet");
			if(tglToggle.Value == true)
				return LanvoTra.ItemType.Helmet;
			
			// With no tab on, the type is Helmet. A null window gives Weapon instead.
			return LanvoTra.ItemType.Helmet;
		}
		
		return LanvoTra.ItemType.Weapon;
	}
	
	/// <summary>
	/// Selects the item view menu.
	/// </summary>
	/// <param name="c">C.</param>
	public void SelectItemViewMenu(BitToggle c)
	{
		// c must not be null. If its window is not found, nothing is cleared but c is still
		// switched on. Only toggle states change here; no group is shown or hidden.
		DeselectAllToggleMenu(c);
		c.SetTABValueWithoutEvent(true);
	}
	
	/// <summary>
	/// Deselects the all toggle menu.
	/// </summary>
	/// <param name="c">C.</param>
	private void DeselectAllToggleMenu(BitToggle c)
	{
		BitWindow win = MelbeTra.GUIManager.Instance.GetWindow(c);
		
		if(win == null)
			return;
		
		BitToggle tglToggle;
		
		tglToggle = win.GetControlByType<BitToggle>("5366_TAB_Weapon");
		if(tglToggle != null)
			tglToggle.SetTABValueWithoutEvent(false);
		
		tglToggle = win.GetControlByType<BitToggle>("5366_TAB_Armor");
		if(tglToggle != null)
			tglToggle.SetTABValueWithoutEvent(false);
		
		tglToggle = win.GetControlByType<BitToggle>("5366_TAB_Jewelry");
		if(tglToggle != null)
			tglToggle.SetTABValueWithoutEvent(false);
		
		tglToggle = win.GetControlByType<BitToggle>("5366_TAB_Horse");
		if(tglToggle != null)
			tglToggle.SetTABValueWithoutEvent(false);
		
		tglToggle = win.GetControlByType<BitToggle>("5366_TAB_Helmet");
		if(tglToggle != null)
			tglToggle.SetTABValueWithoutEvent(false);
		
		tglToggle = win.GetControlByType<BitToggle>("5366_TAB_Cape");
		if(tglToggle != null)
			tglToggle.SetTABValueWithoutEvent(false);		
	}
}
