/// <summary>
/// Switches the pub window between two tabs, Pub and OutOfOffice. GetCurToggle returns the first
/// tab that is on, checking Pub first, and turns Pub on if neither is. SelectPubViewMenu matches
/// the clicked toggle by its exact name, shows the group of the matching tab and hides the other
/// group, then refreshes the pub slot text.
/// </summary>
public class PubViewController
{
    private static PubViewController instance = null;
    public static PubViewController Instance
    {
        get
        {
            if (PubViewController.instance == null)
            {
                PubViewController.instance = new PubViewController();
            }
            return PubViewController.instance;
        }
    }

    public BitToggle GetCurToggle(BitWindow window)
    {
        if (window != null)
        {
            BitToggle tgl;
            tgl = window.GetControlByType<BitToggle>("5555_TAB_Pub");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5555_TAB_OutOfOffice");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5555_TAB_Pub");
            tgl.SetValueWithoutEvent(true);
            return tgl;
        }
        return null;
    }

    public void SelectPubViewMenu(BitToggle c)
    {
        BitWindow window = MelbeTra.GUIManager.Instance.GetWindow(c);
        if (window != null)
        {
            BitToggle bitToggle = window.GetControlByType<BitToggle>("5555_TAB_Pub");
            // This checks for exact equality, not a substring. A toggle whose name equals neither
            // tab name turns both tabs off and hides both groups.
            if (c.name == "5555_TAB_Pub")
            {
                bitToggle.SetTABValueWithoutEvent(true);
                window.SetHidableControl<BitGroup>("5555_GRP_Pub", true);
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
                window.SetHidableControl<BitGroup>("5555_GRP_Pub", false);
            }
            bitToggle = window.GetControlByType<BitToggle>("5555_TAB_OutOfOffice");
            if (c.name == "5555_TAB_OutOfOffice")
            {
                bitToggle.SetTABValueWithoutEvent(true);
                window.SetHidableControl<BitGroup>("5555_GRP_OutOfOffice", true);
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
                window.SetHidableControl<BitGroup>("5555_GRP_OutOfOffice", false);
            }
			// Called for every selection in a window that was found. It takes no window argument.
			MelbeTra.GUIManager.Instance.Update_TXT_PubSlot();
		}
	}
}
