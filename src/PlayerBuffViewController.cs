/// <summary>
/// Tracks which of the player buff window's five tabs is selected and switches between them.
/// GetCurToggle checks the tabs in a fixed order and returns the first one that is on; if none is,
/// it turns UseBuff on and returns that. The overload with no parameters first finds the window by
/// its GUI path. SelectPlayerBuffViewMenu goes through all five tabs and turns each one on or off
/// by whether the clicked toggle's name contains that tab's name. It enables or disables the
/// matching label, and for each selected tab it refreshes the shared buff list group with a number
/// for that tab. One instance, created on first use, is shared through Instance.
/// </summary>
public class PlayerBuffViewController
{
	private static PlayerBuffViewController instance = null;

	/// <summary>
	/// Creates the instance the first time it is read; every later read returns the same object.
	/// </summary>
	public static PlayerBuffViewController Instance
	{
		get
		{
			if (PlayerBuffViewController.instance == null)
			{
				PlayerBuffViewController.instance = new PlayerBuffViewController();
			}
			return PlayerBuffViewController.instance;
		}
	}

    /// <summary>
    /// The order of the checks sets the priority. If more than one tab reads as on, the first one
    /// in the order UseBuff, GuildBuff, OfficeBuff, ItemBuff, CountryBuff is returned. A null
    /// window gives null.
    /// </summary>
    public BitToggle GetCurToggle(BitWindow window)
    {
        if (window != null)
        {
            BitToggle tgl;
           
            tgl = window.GetControlByType<BitToggle>("5565_TAB_UseBuff");
            if(tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5565_TAB_GuildBuff");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5565_TAB_OfficeBuff");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5565_TAB_ItemBuff");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5565_TAB_CountryBuff");
            if (tgl.Value)
            {
                return tgl;
            }
            // Reached only when all five tabs are off. UseBuff is set with SetValueWithoutEvent,
            // so it comes back as the current tab without going through SelectPlayerBuffViewMenu,
            // and its label and the list stay as they were.
            tgl = window.GetControlByType<BitToggle>("5565_TAB_UseBuff");
            tgl.SetValueWithoutEvent(true);
            return tgl;
        }
        return null;
    }

     public BitToggle GetCurToggle()
	{
		// Whatever FindGUIWindow returns is passed straight to the overload above, so a null
		// lookup result gives null here.
		string gUIPath = UIPathInfo.Instance.GetGUIPath("GUI/PlayerBuffUI/5565_WIN_PlayerBuff");
		return this.GetCurToggle(MelbeTra.GUIManager.Instance.FindGUIWindow(gUIPath));
	}

    /// <summary>
    /// Only the block for the selected tab refreshes the list. The other blocks only clear their
    /// toggle and disable their label, so each click refreshes the list once for a single match.
    /// </summary>
    public void SelectPlayerBuffViewMenu(BitToggle c)
    {
        BitWindow window = MelbeTra.GUIManager.Instance.GetWindow(c);
        if (window != null)
        {
            BitToggle bitToggle = window.GetControlByType<BitToggle>("5565_TAB_UseBuff");
            if (c.name.Contains("5565_TAB_UseBuff"))
            {
                bitToggle.SetValueWithoutEvent(true);
                window.SetEnableControl<BitLabel>("5565_LBL_UseBuff", true);
                // The last argument picks what the shared list group shows: 6 for UseBuff, 2 for
                // GuildBuff, 4 for OfficeBuff, 3 for ItemBuff and 1 for CountryBuff. For example,
                // clicking GuildBuff turns UseBuff off, turns GuildBuff on, refreshes the list
                // with 2, and then turns the remaining three tabs off.
                MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5565_GRP_PlayerBuffList", 0L, 6L);
            }
            else
            {
                bitToggle.SetValueWithoutEvent(false);
                window.SetEnableControl<BitLabel>("5565_LBL_UseBuff", false);
            }
            bitToggle = window.GetControlByType<BitToggle>("5565_TAB_GuildBuff");
            if (c.name.Contains("5565_TAB_GuildBuff"))
            {
                bitToggle.SetValueWithoutEvent(true);
                window.SetEnableControl<BitLabel>("5565_LBL_GuildBuff", true);
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5565_GRP_PlayerBuffList", 0L, 2L);
			}
			else
			{
				bitToggle.SetValueWithoutEvent(false);
				window.SetEnableControl<BitLabel>("5565_LBL_GuildBuff", false);
			}
			bitToggle = window.GetControlByType<BitToggle>("5565_TAB_OfficeBuff");
			if (c.name.Contains("5565_TAB_OfficeBuff"))
			{
				bitToggle.SetValueWithoutEvent(true);
				window.SetEnableControl<BitLabel>("5565_LBL_OfficeBuff", true);
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5565_GRP_PlayerBuffList", 0L, 4L);
			}
			else
			{
				bitToggle.SetValueWithoutEvent(false);
				window.SetEnableControl<BitLabel>("5565_LBL_OfficeBuff", false);
			}
			bitToggle = window.GetControlByType<BitToggle>("5565_TAB_ItemBuff");
			if (c.name.Contains("5565_TAB_ItemBuff"))
			{
				bitToggle.SetValueWithoutEvent(true);
				window.SetEnableControl<BitLabel>("5565_LBL_ItemBuff", true);
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5565_GRP_PlayerBuffList", 0L, 3L);
			}
			else
			{
				bitToggle.SetValueWithoutEvent(false);
				window.SetEnableControl<BitLabel>("5565_LBL_ItemBuff", false);
			}
			bitToggle = window.GetControlByType<BitToggle>("5565_TAB_CountryBuff");
			if (c.name.Contains("5565_TAB_CountryBuff"))
			{
				bitToggle.SetValueWithoutEvent(true);
				window.SetEnableControl<BitLabel>("5565_LBL_CountryBuff", true);
				MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5565_GRP_PlayerBuffList", 0L, 1L);
			}
			else
			{
				bitToggle.SetValueWithoutEvent(false);
				window.SetEnableControl<BitLabel>("5565_LBL_CountryBuff", false);
			}
		}
	}
}
