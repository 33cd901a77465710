/*
 * Tracks the rotating weekly content the server announces and routes rank lookups and requests to
 * the source that serves that content. ParseRotationInfo sets the current content type and code.
 * The rank getters and RequestCurrentRankList switch on that type, and ParseMyOrder accepts only
 * replies for the same type. While a window polls, RequestMyOrder is sent every three seconds, and
 * each matching reply updates the player's order labels in the guide window.
 */
using System.Collections.Generic;
using UnityEngine;
using DralaTec;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;

public class CSRotationManager
{
    private static CSRotationManager instance;

    public static CSRotationManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSRotationManager();
            }
            return instance;
        }
    }

    public const int Max_ShortRankDisplayCount = 50;

    /// <summary>
    /// These are the content type codes handled here. Each switch first checks the range 1 to 7, so
    /// other values inside that range fall through to the default result.
    /// </summary>
    public const long ROT_CT_COMPETE = 1;
    public const long ROT_CT_PK = 4;
    public const long ROT_CT_GUILDRAID = 5;
    public const long ROT_CT_WEEK_FAME = 7;

    public long NextRotationOrder { get; private set; }
    public long CurrentOrderNo { get; private set; }
    public long CurrentContentType { get; private set; }
    public string CurrentContentCode { get; private set; }
    public long MyCurrentOrder { get; private set; }
    public bool IsShortRankRequested { get; set; }

    private CSRotationManager() { NextRotationOrder = 0; CurrentOrderNo = 0; CurrentContentType = 0; CurrentContentCode = string.Empty; MyCurrentOrder = 0; }

    public List<long> GetCurrentRankAIDList()
    {
        long ct = CurrentContentType;
        // A type inside 1 to 7 with no case, or any type outside that range, gives a new empty
        // list.
        if (ct >= ROT_CT_COMPETE && ct <= ROT_CT_WEEK_FAME)
        {
            switch (ct)
            {
                case ROT_CT_COMPETE:
                    return CSRankManager.Instance.GetCSRankList((int)CSRank.RankType._JobGrade);
                case ROT_CT_WEEK_FAME:
                    // The weekly fame content reads the _Arena table, not _Fame.
                    return CSRankManager.Instance.GetCSRankList((int)CSRank.RankType._Arena);
                case ROT_CT_GUILDRAID:
                    return GuildManager.Instance.GetGuildChaosPlayerRankList();
                case ROT_CT_PK:
                    return CSRaidInfo.Instance.GetRaidPersonalInfoList();
            }
        }
        return new List<long>();
    }
    
    public long GetRankScore(long aid)
    {
        long ct = CurrentContentType;
        if (ct >= ROT_CT_COMPETE && ct <= ROT_CT_WEEK_FAME)
        {
            switch (ct)
            {
                case ROT_CT_COMPETE:
                case ROT_CT_WEEK_FAME:
                    int rankType = CurrentContentType == ROT_CT_COMPETE ? (int)CSRank.RankType._JobGrade : (int)CSRank.RankType._Arena;
                    CSRank rank = CSRankManager.Instance.GetCSRank(rankType, aid);
                    return rank != null ? rank.AccValue : 0;

                case ROT_CT_GUILDRAID:
                    long score = GuildManager.Instance.GetGuildChaosPlayerPoint(aid);
                    // A score equal to GlobalVar.ErrorValue is reported as 0.
                    return score == GlobalVar.ErrorValue ? 0 : score;

                case ROT_CT_PK:
                    CSRaidInfo.RaidPersonalGlobalInfo raidInfo = CSRaidInfo.Instance.GetRaidPersonalInfo(aid);
                    return raidInfo != null ? raidInfo.dealPoint : 0;
            }
        }
        return 0;
    }

    public void RequestCurrentRankList()
    {
        long myAid = CSPlayer.Instance.GetAID();
        long ct = CurrentContentType;

        if (ct >= ROT_CT_COMPETE && ct <= ROT_CT_WEEK_FAME)
        {
            switch (ct)
            {
                case ROT_CT_COMPETE:
                case ROT_CT_WEEK_FAME:
                    // For table-based content, the stored RankUpdateIndex is sent as a variable
                    // before the rank list command.
                    CSGameConnector.Instance.SendVarOne((long)VarDefineType.VT_RANK_UPDATE_INDEX,
                                                        CSRankManager.Instance.RankUpdateIndex,
                                                        VarOwnerType.DataVarValueList, myAid);
                    CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMT_COMMON_GET_RANKLIST,
                                                            VarOwnerType.CommandOwnerType, myAid);
                    break;
                case ROT_CT_GUILDRAID:
                    GuildManager.Instance.RequestGuildChaosRankList();
                    break;
                case ROT_CT_PK:
                    MelbeTra.GUIManager.Instance.RequestRaidInfo((long)CSRaidInfo.RaidType.PKGlobalRaid);
                    break;
            }
        }
    }
    
    /// <summary>
    /// The fields are read in a fixed order as three varints and an ASCII string; MyCurrentOrder is
    /// not touched here.
    /// </summary>
    public void ParseRotationInfo(int length, byte[] buffer)
    {
        CInputBuffer inputBuffer = new CInputBuffer(buffer, 0);
        NextRotationOrder = inputBuffer.ReadVarint64();
        CurrentOrderNo    = inputBuffer.ReadVarint64();
        CurrentContentType = inputBuffer.ReadVarint64();
        CurrentContentCode = inputBuffer.ReadAsciiString();
    }

    public void RequestMyOrder()
    {
        Debug.Log("[Rotation] RequestMyOrder → 서버 요청 (ct=" + CurrentContentType + ")");
        CSGameConnector.Instance.SendCommandOne(LanvoTra.PacketCommandID.CMT_GD_RANKALARM_ORDER,
            VarOwnerType.CommandOwnerType, 0);
    }

    public void ParseMyOrder(int length, byte[] buffer)
    {
        CInputBuffer inputBuffer = new CInputBuffer(buffer, 0);
        long ct = inputBuffer.ReadVarint64();
        long order = inputBuffer.ReadVarint64();

        // Replies for another content type are dropped, so a reply that arrives after the rotation
        // has changed cannot overwrite the current order.
        if (ct == CurrentContentType)
        {
            MyCurrentOrder = order;

            string winPath = UIPathInfo.Instance.GetGUIPath("GUI/Utils/6003_WIN_Guide");
            BitWindow win = GUIManager.Instance.FindGUIWindow(winPath);
            if (win != null)
            {
                BitLabel lblOrderUnit = win.GetControlByType<BitLabel>("6003_LBL_MyOrder");
                // A positive order shows a prefix label plus the number with a suffix string; an
                // order of zero or less shows a different label and an empty number.
                if (lblOrderUnit != null)
                    lblOrderUnit.Text = MyCurrentOrder > 0 ? LanvoTra.StringManager.Instance.GetString_KR(3941061) + " : " : LanvoTra.StringManager.Instance.GetString_KR(3941063);

                BitLabel lblOrder = win.GetControlByType<BitLabel>("6003_LBL_MyOrder1");
                if (lblOrder != null)
                    lblOrder.Text = MyCurrentOrder > 0 ? MyCurrentOrder.ToString() + LanvoTra.StringManager.Instance.GetString_KR(3941062) : string.Empty;
            }
        }
    }

    public List<RotationRewardEntry> GetCurrentContentRewards()
    {
        List<RotationRewardEntry> result = new List<RotationRewardEntry>();
        if (string.IsNullOrEmpty(CurrentContentCode)) return result;

        // Only rows 1 to 30 of the RotationWeekEvent table are read, and rows whose content type
        // column is empty or differs from CurrentContentCode are skipped.
        for (int idx = 1; idx <= 30; idx++)
        {
            string entryGroup = CSVDataParser.Instance.GetCSVData("RotationWeekEvent", "RWE_ContentType", (long)idx);
            if (string.IsNullOrEmpty(entryGroup)) continue;
            if (entryGroup != CurrentContentCode) continue;

            RotationRewardEntry entry = new RotationRewardEntry();
            entry.RankMin = CSVDataParser.Instance.GetCSVIntData("RotationWeekEvent", "RWE_RankMin", (long)idx);
            entry.RankMax = CSVDataParser.Instance.GetCSVIntData("RotationWeekEvent", "RWE_RankMax", (long)idx);
            entry.SilverMoney = CSVDataParser.Instance.GetCSVIntData("RotationWeekEvent", "RWE_SilverMoney", (long)idx);
            entry.Item1Id = CSVDataParser.Instance.GetCSVIntData("RotationWeekEvent", "RWE_Item1Name", (long)idx);
            entry.Item1Count = CSVDataParser.Instance.GetCSVIntData("RotationWeekEvent", "RWE_Item1Count", (long)idx);
            entry.Item2Id = CSVDataParser.Instance.GetCSVIntData("RotationWeekEvent", "RWE_Item2Name", (long)idx);
            entry.Item2Count = CSVDataParser.Instance.GetCSVIntData("RotationWeekEvent", "RWE_Item2Count", (long)idx);
            entry.Item3Id = CSVDataParser.Instance.GetCSVIntData("RotationWeekEvent", "RWE_Item3Name", (long)idx);
            entry.Item3Count = CSVDataParser.Instance.GetCSVIntData("RotationWeekEvent", "RWE_Item3Count", (long)idx);
            result.Add(entry);
        }

        // Sorting puts the brackets lowest RankMin first, whatever order the rows have in the
        // table.
        result.Sort((a, b) => a.RankMin.CompareTo(b.RankMin));
        return result;
    }

    /// <summary>
    /// The coroutine and the window that runs it are stored together because StopCoroutine must be
    /// called on the same host that started it.
    /// </summary>
    private UnityEngine.Coroutine _pollCoroutine;
    private BitWindow _pollHost;

    public void StartPolling(BitWindow window)
    {
        if (window == null) return;
        // Any earlier poll is stopped first, so at most one poll runs at a time through this
        // manager.
        StopPolling();
        _pollHost = window;
        _pollCoroutine = window.StartCoroutine(PollMyOrderCoroutine());
    }

    public void StopPolling()
    {
        // The handle is cleared even when the host is already null, so both fields are empty after
        // every call.
        if (_pollCoroutine != null && _pollHost != null)
            _pollHost.StopCoroutine(_pollCoroutine);
        _pollCoroutine = null;
        _pollHost = null;
    }

    private System.Collections.IEnumerator PollMyOrderCoroutine()
    {
        while (true)
        {
            // The wait comes before the request, so the first request goes out three seconds after
            // polling starts. The loop ends only when the coroutine is stopped.
            yield return new UnityEngine.WaitForSeconds(3f);
            RequestMyOrder();
        }
    }
}
