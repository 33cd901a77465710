/// <summary>
/// Switches the private dungeon window between two tabs, PrivateDun and DunRank. GetCurToggle
/// returns whichever tab is on, checking PrivateDun first, and turns PrivateDun on when neither is.
/// SelectPrivateDunViewMenu shows the two groups belonging to the chosen tab and hides the other
/// tab's groups. It then asks the GUI manager to refresh the whole window, whichever tab was
/// chosen.
/// </summary>
public class PrivateDunViewController
{
    private static PrivateDunViewController instance = null;

    public static PrivateDunViewController Instance
    {
        get
        {
            if (PrivateDunViewController.instance == null)
            {
                PrivateDunViewController.instance = new PrivateDunViewController();
            }
            return PrivateDunViewController.instance;
        }
    }
    public BitToggle GetCurToggle(BitWindow window)
    {
        if (window != null)
        {
            BitToggle tgl;

            tgl = window.GetControlByType<BitToggle>("5523_TAB_PrivateDun");
            if (tgl.Value)
            {
                return tgl;
            }

            tgl = window.GetControlByType<BitToggle>("5523_TAB_DunRank");
            if (tgl.Value)
            {
                return tgl;
            }

            tgl = window.GetControlByType<BitToggle>("5523_TAB_PrivateDun");
            tgl.SetValueWithoutEvent(true);
            return tgl;
        }
        return null;
    }

    public void SelectPrivateDunViewMenu(BitToggle c)
    {
        if (c != null)
        {
            // The window is taken from the clicked toggle's parent, not looked up through the GUI
            // manager as some other tab handlers do.
            BitWindow window = c.ParentWindow;
            BitToggle bitToggle = window.GetControlByType<BitToggle>("5523_TAB_PrivateDun");
            if (c.name.Contains("5523_TAB_PrivateDun"))
            {
                bitToggle.SetTABValueWithoutEvent(true);
                window.SetHidableControl<BitGroup>("5523_GRP_DungeonInfo", true);
                window.SetHidableControl<BitGroup>("5523_GRP_DungeonBtn", true);

                // If this player data value is zero or below, the start button is disabled. If it
                // is positive, this method leaves the button as it is and does not enable it
                // again.
                long clearCountLeft = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21170L);
                if (clearCountLeft <= 0)
                {
                    window.SetEnableControl<BitButton>("5523_BTN_Start", false);
                }
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
                window.SetHidableControl<BitGroup>("5523_GRP_DungeonInfo", false);
                window.SetHidableControl<BitGroup>("5523_GRP_DungeonBtn", false);
            }
            bitToggle = window.GetControlByType<BitToggle>("5523_TAB_DunRank");
            if (c.name.Contains("5523_TAB_DunRank"))
            {
                bitToggle.SetTABValueWithoutEvent(true);
                window.SetHidableControl<BitGroup>("5523_GRP_DungeonRank", true);
                window.SetHidableControl<BitGroup>("5523_GRP_RankDesc", true);
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
                window.SetHidableControl<BitGroup>("5523_GRP_DungeonRank", false);
                window.SetHidableControl<BitGroup>("5523_GRP_RankDesc", false);
            }

            // Runs after both tabs have been set, for either selection, including when the name
            // matches neither tab.
            MelbeTra.GUIManager.Instance.UpdatePrivateDun(window);
        }
    }
}
