/*
 * Holds one dungeon's weekly records keyed by player ID, each with a time, level and order.
 * CSRankManager builds one of these per dungeon and feeds it players in ascending time order.
 */
using System.Collections.Generic;
using System.Linq;

public sealed class CSPDunWeekRank : CSRank
{
    private Dictionary<long, CSPDunWeek> _rankList = new Dictionary<long, CSPDunWeek>();

    public CSPDunWeekRank(long dunOID, long aID, long time, long level, long order)
        : base(0, 0, 0)
    {
        DunOID = dunOID;
        // The constructor seeds the list with the first player, so a rank built this way always
        // holds at least one record.
        UpdateCSRank(aID, time, level, order); //내 클래스 updateCSRank 호출
    }

    public long DunOID { get; set; }

    public long GetTime(long aID)
    {
        if (_rankList.ContainsKey(aID))
        {
            return _rankList[aID].Time;
        }
        return 0;
    }

    public long GetLevel(long aID)
    {
        if (_rankList.ContainsKey(aID))
        {
            return _rankList[aID].Level;
        }
        return 0;
    }

    /// <summary>
    /// Returns -1 when the player is absent because 0 is a valid order: the first player in a
    /// dungeon gets order 0.
    /// </summary>
    public long GetOrder(long aID)
    {
        if (_rankList.ContainsKey(aID))
        {
            return _rankList[aID].Order;
        }
        return -1;
    }

    public List<CSPDunWeek> GetPDunWeekLst()
    {
        return _rankList.Values.ToList();
    }

    /// <summary>
    /// A known player's record is updated in place; an unknown ID adds a new record.
    /// </summary>
    public override void UpdateCSRank(long aID, long time, long level, long order)
    {
        if (_rankList.ContainsKey(aID))
        {
            _rankList[aID].UpdateCSPDunWeek(time, level, order);
        }
        else
        {
            _rankList.Add(aID, new CSPDunWeek(aID, time, level, order));
        }
    }

    public override void RankList_Clear()
    {
        _rankList.Clear();
    }

    public override List<long> GetRankList()
    {
        return _rankList.Keys.ToList();
    }
}
