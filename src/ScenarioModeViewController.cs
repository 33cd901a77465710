/// <summary>
/// Sets the Normal and Hero tabs of the scenario mode window for one nation.
/// SelectScenarioModeViewMenu reads the nation ID from the clicked toggle's parent and looks up two
/// values in the Nation table. From them it decides whether each tab is enabled and on, and it can
/// ask the game connector to change the play scenario to the linked value. GetCurToggle returns the
/// tab that is on, checking Normal first, or turns Normal on.
/// </summary>
public class ScenarioModeViewController
{
    private static ScenarioModeViewController instance = null;

    public static ScenarioModeViewController Instance
    {
        get
        {
            if (ScenarioModeViewController.instance == null)
            {
                ScenarioModeViewController.instance = new ScenarioModeViewController();
            }
            return ScenarioModeViewController.instance;
        }
    }


    public BitToggle GetCurToggle(BitWindow window)
    {
        if (window != null)
        {
            BitToggle tgl;
            tgl = window.GetControlByType<BitToggle>("5297_TAB_Normal");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5297_TAB_Hero");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5297_TAB_Normal");
            tgl.SetValueWithoutEvent(true);
            return tgl;
        }
        return null;
    }

    /// <summary>
    /// When isRequest is false, both tabs are still set but no scenario change is requested, so
    /// callers can update the tabs without sending anything.
    /// </summary>
    public void SelectScenarioModeViewMenu(BitToggle c, bool isRequest)
    {
        BitWindow window = MelbeTra.GUIManager.Instance.GetWindow(c);
        if (window != null)
        {
            // Returns before changing any tab if the GUI manager has no player info manager.
            LanvoTra.PlayerData.PlayerInfoManager pinfoManager = MelbeTra.GUIManager.Instance.GetPlayerInfo();
            if (pinfoManager == null)
            {
                return;
            }

            long nationID = c.Parent.VarkeyValue;
            long NAT_MODE_CLASS = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", nationID);
            long NAT_MODE_LINK = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_LINK", nationID);

            BitToggle bitToggle = window.GetControlByType<BitToggle>("5297_TAB_Normal");
            // The Normal tab is enabled in this branch, including after being disabled for a
            // nation with no link.
            if (NAT_MODE_LINK > 0)
            {
                bitToggle.Enabled = true;
                if (c.name == "5297_TAB_Normal")
                {
                    // Normal requests a change only when NAT_MODE_CLASS is 1, while Hero below
                    // requests one for any class once the link is enterable. For example, a link
                    // of 0 disables both tabs, turns them off, and sends no request.
                    if (isRequest && NAT_MODE_CLASS == 1)
                    {
                        CSGameConnector.Instance.RequestChangePlayScenario(NAT_MODE_LINK);
                    }
                    bitToggle.SetValueWithoutEvent(true);
                }
                else
                {
                    bitToggle.SetValueWithoutEvent(false);
                }
            }
            else
            {
                bitToggle.SetValueWithoutEvent(false);
                bitToggle.Enabled = false;
            }
            bitToggle = window.GetControlByType<BitToggle>("5297_TAB_Hero");

            // Hero needs a positive link that CSLocalMapViewController reports as enterable. In
            // every other case it is turned off and disabled, even if it was the tab clicked.
            if (NAT_MODE_LINK > 0)
            {
                if (CSLocalMapViewController.Instance.IsEnterableNation(NAT_MODE_LINK))
                {
                    bitToggle.Enabled = true;
                    if (c.name == "5297_TAB_Hero")
                    {
                        if (isRequest)
                        {
                            CSGameConnector.Instance.RequestChangePlayScenario(NAT_MODE_LINK);
                        }
                        bitToggle.SetValueWithoutEvent(true);
                    }
                    else
                    {
                        bitToggle.SetValueWithoutEvent(false);
                    }
                }
                else
                {
                    bitToggle.SetValueWithoutEvent(false);
                    bitToggle.Enabled = false;
                }
            }
            else
            {
                bitToggle.SetValueWithoutEvent(false);
                bitToggle.Enabled = false;
            }
        }
    }
}
