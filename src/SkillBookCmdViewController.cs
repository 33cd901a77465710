/// <summary>
/// Switches the skill book window between two tabs and repositions three info groups for each tab.
/// GetCurToggle returns the tab that is on, checking TAB_01 first, or turns TAB_01 on. The overload
/// with no parameters finds the window by its path, and the window overload of
/// SelectSkillBookCmdViewMenu passes that result to the toggle overload. The toggle overload sets
/// both tabs, moves the groups, and refreshes the content with tab number 1 or 2. GetTabNumber
/// works out the tab from TAB_01's state alone.
/// </summary>
public class SkillBookCmdViewController
{
    static SkillBookCmdViewController _instance = null;

    public SkillBookCmdViewController()
    {
    }

    public static SkillBookCmdViewController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SkillBookCmdViewController();
            }
            return _instance;
        }
    }

    public BitToggle GetCurToggle(BitWindow window)
    {
        if (window != null)
        {
            BitToggle tgl;
            tgl = window.GetControlByType<BitToggle>("5402_TAB_01");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5402_TAB_02");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5402_TAB_01");
            tgl.SetValueWithoutEvent(true);
            return tgl;
        }
        return null;
    }
    public BitToggle GetCurToggle()
    {
        string path = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5402_WIN_SkillBookCmd");
        BitWindow _window = MelbeTra.GUIManager.Instance.FindGUIWindow(path);

        return GetCurToggle(_window);
    }

    public void SelectSkillBookCmdViewMenu(BitWindow window)
    {
        // A null window gives a null toggle, which the toggle overload returns on right away.
        SelectSkillBookCmdViewMenu(GetCurToggle(window));
    }

    public void SelectSkillBookCmdViewMenu(BitToggle c)
    {
        if (c == null)
        {
            return;
        }

        BitWindow window = c.ParentWindow;

        BitGroup cmdInfo = window.GetControlByType<BitGroup>("5402_GRP_CmdInfo");
        BitGroup itemInfo = window.GetControlByType<BitGroup>("5402_GRP_ItemInfo");
        BitGroup remainTime = window.GetControlByType<BitGroup>("5402_GRP_RemainTime");

        // All three groups must exist; if any is missing, the method returns before any tab or
        // position changes.
        if (cmdInfo == null ||
            itemInfo == null ||
            remainTime == null)
        {
            return;
        }

        // Starts at 1, so a toggle that matches neither name refreshes as tab 1 while both tabs
        // are set off.
        long tabNumber = 1;

        BitToggle bitToggle = window.GetControlByType<BitToggle>("5402_TAB_01");
        if (c.name == "5402_TAB_01")
        {
            tabNumber = 1;
            bitToggle.SetTABValueWithoutEvent(true);
        }
        else
        {
            bitToggle.SetTABValueWithoutEvent(false);
        }
        bitToggle = window.GetControlByType<BitToggle>("5402_TAB_02");
        if (c.name == "5402_TAB_02")
        {
            tabNumber = 2;
            bitToggle.SetTABValueWithoutEvent(true);

            // Tab 2 uses margin.top for cmdInfo and remainTime and margin.bottom for itemInfo, and
            // tab 1 swaps each of these. cmdInfo goes through GetXLength, while the other two go
            // through GetYLength.
            cmdInfo.ForceSetYPosition(MainScreenController.GetXLength(cmdInfo.Style.margin.top));
            itemInfo.ForceSetYPosition(MainScreenController.GetYLength(itemInfo.Style.margin.bottom));
            remainTime.ForceSetYPosition(MainScreenController.GetYLength(remainTime.Style.margin.top));
        }
        else
        {
            bitToggle.SetTABValueWithoutEvent(false);

            cmdInfo.ForceSetYPosition(MainScreenController.GetXLength(cmdInfo.Style.margin.bottom));
            itemInfo.ForceSetYPosition(MainScreenController.GetYLength(itemInfo.Style.margin.top));
            remainTime.ForceSetYPosition(MainScreenController.GetYLength(remainTime.Style.margin.bottom));
        }

        MelbeTra.GUIManager.Instance.Update_5402_GRP_SkillBookCmd(window, tabNumber);
    }

    public long GetTabNumber(BitWindow window)
    {
        long tabNumber = 1;

        if (window != null)
        {
            BitToggle bitToggle = window.GetControlByType<BitToggle>("5402_TAB_01");
            if (bitToggle != null)
            {
                // TAB_01 on gives 1 and off gives 2; TAB_02 is never read. A missing window or
                // toggle gives 1.
                tabNumber = bitToggle.Value ? 1 : 2;
            }
        }

        return tabNumber;
    }

}
