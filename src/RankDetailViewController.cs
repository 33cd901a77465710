/*
 * Drives the tabs of the ranking window. SelectRankDetailViewMenu turns the clicked tab into a
 * rank type and flags for the guild and weekly tables, and sets all seven tab toggles. It then
 * shows one of two ranking groups and fills it, sets the two renewal-time labels, and updates the
 * player's own rank info. The ShareFreewar tab works differently: choosing it hides every ranking
 * group and sends a ranking request, and UpdateShareFreewarTab is what shows and fills the third
 * group with the _ShareFreewar rank type. GetCurToggle checks only six of the tabs and falls back
 * to Fame.
 */
using System;

public class RankDetailViewController
{
    private static RankDetailViewController instance = null;
    /// <summary>
    /// Creates the instance the first time it is read and reuses it after that.
    /// </summary>
    public static RankDetailViewController Instance
    {
        get
        {
            if (RankDetailViewController.instance == null)
            {
                RankDetailViewController.instance = new RankDetailViewController();
            }
            return RankDetailViewController.instance;
        }
    }

    /// <summary>
    /// ShareFreewar is not one of the tabs checked here. If only that tab is on, Fame is turned on
    /// without an event and returned.
    /// </summary>
    public BitToggle GetCurToggle(BitWindow window)
    {
        if (window != null)
        {
            BitToggle tgl;
            tgl = window.GetControlByType<BitToggle>("5500_TAB_Fame");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5500_TAB_Power");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5500_TAB_Pvp");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5500_TAB_Guild");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5500_TAB_WeekFame");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5500_TAB_WeekJustice");
            if (tgl.Value)
            {
                return tgl;
            }
            tgl = window.GetControlByType<BitToggle>("5500_TAB_Fame");
            tgl.SetValueWithoutEvent(true);
            return tgl;
        }
        return null;
    }

    public void SelectRankDetailViewMenu(BitToggle c)
    {
        if (c != null)
        {
            BitWindow window = c.ParentWindow;
            // The third ranking group is hidden on every selection. In this code, only
            // UpdateShareFreewarTab shows it again.
            window.SetHidableControl<BitGroup>("5500_GRP_Ranking_03", false);

            bool isShareFreewar = false;
            bool isGuildTable = false;
            bool isWeekTable = false;
            // If no tab name matches, these starting values stay as they are. The Guild tab also
            // sets _Default, so isGuildTable is the only thing that separates a guild selection
            // from no match.
            CSRank.RankType rankType = CSRank.RankType._Default;

            //5500_WIN_MyRanking
            BitToggle bitToggle = window.GetControlByType<BitToggle>("5500_TAB_Fame");
            // The blocks run one after another, and each match overwrites rankType. Power maps to
            // _Justice, not to a rank type named after the tab.
            if (c.name.Contains("5500_TAB_Fame"))
            {
                rankType = CSRank.RankType._Fame;
                bitToggle.SetTABValueWithoutEvent(true);
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
            }

            bitToggle = window.GetControlByType<BitToggle>("5500_TAB_Power");
            if (c.name.Contains("5500_TAB_Power"))
            {
                rankType = CSRank.RankType._Justice;
                bitToggle.SetTABValueWithoutEvent(true);
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
            }

            bitToggle = window.GetControlByType<BitToggle>("5500_TAB_Pvp");
            if (c.name.Contains("5500_TAB_Pvp"))
            {
                rankType = CSRank.RankType._Pvp;
                bitToggle.SetTABValueWithoutEvent(true);
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
            }

            bitToggle = window.GetControlByType<BitToggle>("5500_TAB_Guild");
            if (c.name.Contains("5500_TAB_Guild"))
            {
                rankType = CSRank.RankType._Default;
                bitToggle.SetTABValueWithoutEvent(true);
                isGuildTable = true;
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
            }

            bitToggle = window.GetControlByType<BitToggle>("5500_TAB_WeekFame");
            if (c.name.Contains("5500_TAB_WeekFame"))
            {
                isWeekTable = true;
                rankType = CSRank.RankType._WeekFame;
                bitToggle.SetTABValueWithoutEvent(true);
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
            }

            bitToggle = window.GetControlByType<BitToggle>("5500_TAB_WeekJustice");
            if (c.name.Contains("5500_TAB_WeekJustice"))
            {
                isWeekTable = true;
                rankType = CSRank.RankType._WeekJustice;
                bitToggle.SetTABValueWithoutEvent(true);
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
            }

            // Choosing ShareFreewar hides both remaining groups and requests page 0 of the
            // ranking. Because isShareFreewar is set, everything below is skipped, and the labels
            // and the player's own rank info are left as they were.
            bitToggle = window.GetControlByType<BitToggle>("5500_TAB_ShareFreewar");
            if (c.name.Contains("5500_TAB_ShareFreewar"))
            {
                isShareFreewar = true;
                window.SetHidableControl<BitGroup>("5500_GRP_Ranking_02", false);
                window.SetHidableControl<BitGroup>("5500_GRP_Ranking_01", false);
                CSFreeWar.Instance.Request_ShareFreewarRanking(0);
                bitToggle.SetTABValueWithoutEvent(true);
            }
            else
            {
                bitToggle.SetTABValueWithoutEvent(false);
            }

            // Worked example for WeekJustice: isWeekTable is true and rankType is _WeekJustice.
            // Group 01 is shown and filled, label 02 is shown and label 01 hidden, and label 02
            // gets the weekly justice settle time.
            if (!isShareFreewar)
            {
                if (isGuildTable)
                {
                    window.SetHidableControl<BitGroup>("5500_GRP_Ranking_01", false);
                    window.SetHidableControl<BitGroup>("5500_GRP_Ranking_02", true);
                    // The rank type is passed as a long, and the last argument is always 0 here.
                    MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5500_GRP_Ranking_02", (long)rankType, 0);
                }
                else
                {
                    window.SetHidableControl<BitGroup>("5500_GRP_Ranking_02", false);
                    window.SetHidableControl<BitGroup>("5500_GRP_Ranking_01", true);
                    MelbeTra.GUIManager.Instance.UpdateContentsGroup(window, "5500_GRP_Ranking_01", (long)rankType, 0);
                }
                // Weekly tables use the second renewal label and every other table uses the first,
                // so only one of the two labels is visible at a time.
                window.SetHidableControl<BitLabel>("5500_LBL_RenewalTime_01", !isWeekTable);
                window.SetHidableControl<BitLabel>("5500_LBL_RenewalTime_02", isWeekTable);
                
                BitLabel labelTime1 = window.GetControlByType<BitLabel>("5500_LBL_RenewalTime_01");
                BitLabel labelTime2 = window.GetControlByType<BitLabel>("5500_LBL_RenewalTime_02");
                

                // The text is written only when the settle time is positive and the label exists;
                // otherwise the label keeps its earlier text. Month and day are not zero-padded
                // and the time uses a 24-hour clock, so a reset on March 5 at 14:30 reads 3/5
                // 14:30:00 followed by the fixed suffix.
                if (rankType == CSRank.RankType._Pvp)
                {
                    long settleTime = CSRankManager.Instance.GetSettleTime(SettleContentType.COMPETE);

                    if (settleTime > 0)
                    {
                        if (labelTime1 != null)
                        {
                            DateTime reset = CSUtils.GetConvertedDateTimeFromLong(settleTime);
                            labelTime1.Text = reset.Month + "/" + reset.Day + " " + reset.ToString("HH:mm:ss") + "에 초기화";
                        }
                    }
                }
                else if (rankType == CSRank.RankType._WeekJustice)
                {
                    long settleTime = CSRankManager.Instance.GetSettleTime(SettleContentType.WEEK_JUSTICE);

                    if (settleTime > 0)
                    {
                        if (labelTime2 != null)
                        {
                            DateTime reset = CSUtils.GetConvertedDateTimeFromLong(settleTime);
                            labelTime2.Text = reset.Month + "/" + reset.Day + " " + reset.ToString("HH:mm:ss") + "에 초기화";
                        }
                    }
                }
                else if (rankType == CSRank.RankType._WeekFame)
                {
                    long settleTime = CSRankManager.Instance.GetSettleTime(SettleContentType.WEEK_FAME);

                    if (settleTime > 0)
                    {
                        if (labelTime2 != null)
                        {
                            DateTime reset = CSUtils.GetConvertedDateTimeFromLong(settleTime);
                            labelTime2.Text = reset.Month + "/" + reset.Day + " " + reset.ToString("HH:mm:ss") + "에 초기화";
                        }
                    }
                }
                else if(labelTime1 != null)
                {
                     labelTime1.Text = LanvoTra.StringManager.Instance.GetString_KR(339);
                }

                // Runs for every selection except ShareFreewar, with the rank type chosen above.
                MelbeTra.GUIManager.Instance.Update5500_GRP_MyRankingInfo(window, rankType);
            }
        }
    }

    /// <summary>
    /// Finds the ranking window by its path and does nothing if it is not open. It does not hide
    /// groups 01 and 02 itself; it relies on the ShareFreewar selection having hidden them.
    /// isWeekTable is always false here, so the first renewal label is shown with string 339 and
    /// the second label is hidden.
    /// </summary>
    public void UpdateShareFreewarTab()
    {
        string path = UIPathInfo.Instance.GetGUIPath("GUI/RankUI/5500_WIN_MyRanking");
        BitWindow _ranking_window = MelbeTra.GUIManager.Instance.FindGUIWindow(path);
        if(_ranking_window == null)
            return;

        CSRank.RankType rankType = CSRank.RankType._ShareFreewar;
        bool isWeekTable = false;
        _ranking_window.SetHidableControl<BitGroup>("5500_GRP_Ranking_03", true);
        MelbeTra.GUIManager.Instance.UpdateContentsGroup(_ranking_window, "5500_GRP_Ranking_03", (long)rankType, 0);
        _ranking_window.SetHidableControl<BitLabel>("5500_LBL_RenewalTime_01", !isWeekTable);
        _ranking_window.SetHidableControl<BitLabel>("5500_LBL_RenewalTime_02", isWeekTable);
        
        BitLabel labelTime1 = _ranking_window.GetControlByType<BitLabel>("5500_LBL_RenewalTime_01");
        if (labelTime1 != null)
        {
             labelTime1.Text = LanvoTra.StringManager.Instance.GetString_KR(339);
        }

        MelbeTra.GUIManager.Instance.Update5500_GRP_MyRankingInfo(_ranking_window, rankType);
    }

}
