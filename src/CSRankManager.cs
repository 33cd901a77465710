/*
 * Keeps the client's rank tables, one dictionary per rank type, and the settle times per content
 * type, and fills them from server packets. Packet handlers decode fixed-size binary records with
 * BitConverter, merge them with what is already held, and then rebuild or update the matching
 * dictionary. Getters read single entries or ID lists and return 0 or null for missing keys. Reset
 * methods clear groups of rank types, and each week rank is emptied before its dictionary is
 * dropped.
 */
using System.Collections.Generic;
using System.Linq;
using DralaTec;
using UnityEngine;

/// <summary>
/// General four-slot record used as a staging row while decoding packets; what each slot holds
/// depends on the handler that fills it.
/// </summary>
public struct CSRankBuffer
{
    public long Par1, Par2, Par3, Par4;

    public CSRankBuffer(long par1, long par2, long par3, long par4)
    {
        Par1 = par1;
        Par2 = par2;
        Par3 = par3;
        Par4 = par4;
    }
}

public class CSRankManager
{
    public static CSRankManager Instance
    {
        get
        {
            // Creates the manager on first use and runs Init so every rank slot has a dictionary.
            // An instance made through the public constructor keeps null slots, because Init is
            // private.
            if (instance == null)
            {
                instance = new CSRankManager();
                instance.Init();
            }
            return instance;
        }
    }

    private static CSRankManager instance;

    public long WeekFameAccScore
    {
        get { return _weekFameAccScore; }
        set { _weekFameAccScore = value; }
    }

    public long WeekJusticeAccScore
    {
        get { return _weekJusticeAccScore; }
        set { _weekJusticeAccScore = value; }
    }

    public long RankUpdateIndex
    {
        get { return _rankUpdateIndex; }
        set { _rankUpdateIndex = value; }
    }

    private long _weekFameAccScore;
    private long _weekJusticeAccScore;
    private long _rankUpdateIndex;

    /// <summary>
    /// Both maps are rebuilt together by ParseSettleTimeInfo, so a content type absent from the
    /// last packet reads 0 through the getters.
    /// </summary>
    private Dictionary<SettleContentType, long> _settleTimeMap = new Dictionary<SettleContentType, long>();
    private Dictionary<SettleContentType, long> _lastSettledTimeMap = new Dictionary<SettleContentType, long>();

    public long GetSettleTime(SettleContentType contentType)
    {
        long time;
        if (_settleTimeMap.TryGetValue(contentType, out time))
            return time;
        return 0;
    }

    public long GetLastSettledTime(SettleContentType contentType)
    {
        long time;
        if (_lastSettledTimeMap.TryGetValue(contentType, out time))
            return time;
        return 0;
    }

    /// <summary>
    /// The layout is a varint count followed by that many entries of three varints: content type,
    /// settle time and last settled time. The loop stops at count or when length is used up, and a
    /// repeated content type keeps its last values.
    /// </summary>
    public void ParseSettleTimeInfo(int length, byte[] buffer)
    {
        _settleTimeMap.Clear();
        _lastSettledTimeMap.Clear();

        int cur = 0;
        CInputBuffer input = new CInputBuffer(buffer, cur);
        long count = input.ReadVarint64();
        cur += input.Length();
        length -= input.Length();

        for (long i = 0; i < count && length > 0; i++)
        {
            // Each entry gets its own reader at cur, and cur then moves forward by that reader's
            // Length so the next entry starts right after it.
            CInputBuffer entryInput = new CInputBuffer(buffer, cur);
            SettleContentType contentType = (SettleContentType)entryInput.ReadVarint64();
            long settleTime = entryInput.ReadVarint64();
            long lastSettled = entryInput.ReadVarint64();

            _settleTimeMap[contentType] = settleTime;
            _lastSettledTimeMap[contentType] = lastSettled;

            cur += entryInput.Length();
            length -= entryInput.Length();
        }
    }

    public CSRankManager()
    {
    }

    /// <summary>
    /// Holds one dictionary per RankType below _Default, indexed by the enum's int value, so every
    /// int rankType passed in must lie in that range.
    /// </summary>
    private Dictionary<long, CSRank>[] _arrRankList = new Dictionary<long, CSRank>[(int) CSRank.RankType._Default];

    private void Init()
    {
        for (CSRank.RankType rankType = (CSRank.RankType) 0;
            rankType < CSRank.RankType._Default;
            rankType++)
        {
            _arrRankList[(int) rankType] = new Dictionary<long, CSRank>();
        }
    }

    public List<long> GetCSRankList(int rankType)
    {
        return _arrRankList[rankType].Keys.ToList();
    }

    public CSRank GetCSRank(int rankType, long aID)
    {
        if (_arrRankList[rankType].ContainsKey(aID))
        {
            return _arrRankList[rankType][aID];
        }
        return null;
    }

    public long GetCSRank_Order(int rankType, long aID)
    {
        if (_arrRankList[rankType].ContainsKey(aID))
        {
            return _arrRankList[rankType][aID].Order;
        }
        return 0; //0이면 순위권에 안든거
    }

    public long GetCSRank_AccValue(int rankType, long aID)
    {
        if (_arrRankList[rankType].ContainsKey(aID))
        {
            return _arrRankList[rankType][aID].AccValue;
        }
        return 0; //아직 최신집계가 진행안된 상태라면 여기로 들어옴.
    }


    public List<long> GetPDunWeekList(long dunOID)
    {
        int rankType = (int) CSRank.RankType._PDungeonWeek;
        if (_arrRankList[rankType].ContainsKey(dunOID))
        {
            return _arrRankList[rankType][dunOID].GetRankList();
        }

        return null;
    }

    public CSPDunWeekRank GetPDunWeekRank(long dunOID)
    {
        int rankType = (int) CSRank.RankType._PDungeonWeek;
        if (_arrRankList[rankType].ContainsKey(dunOID))
        {
            return _arrRankList[rankType][dunOID] as CSPDunWeekRank;
        }
        return null;
    }

    /// <summary>
    /// Returns true when the dungeon has no best record yet or when the new time is strictly lower
    /// than Best; an equal time is not a new record. For example, with Best 120 a time of 119 gives
    /// true and 120 gives false.
    /// </summary>
    public bool CheckNewRecordPDunBestRank(long dunOID, long NewRecordTime)
    {
        int rankType = (int) CSRank.RankType._PDungeonBest;
        if (_arrRankList[rankType].ContainsKey(dunOID))
        {
            CSPDunRank pDunRank = _arrRankList[rankType][dunOID] as CSPDunRank;
            if (NewRecordTime >= pDunRank.Best)
                return false;
        }
        return true;
    }

    public void ResetRank(long rankUpdateIndex)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Reset Rank");
        }        
        
        // Stores the new index, which RequestCurrentRankList in CSRotationManager later sends
        // before asking for the rank list.
        RankUpdateIndex = rankUpdateIndex;
        WeekFameAccScore = 0;
        WeekJusticeAccScore = 0;        
        // Only the fame, justice, job grade and both arena tables are cleared here; the dungeon
        // tables are reset by ResetDunRank and ResetGDungeonList.
        _arrRankList[(int) CSRank.RankType._Fame].Clear();
        _arrRankList[(int) CSRank.RankType._Justice].Clear();
        _arrRankList[(int) CSRank.RankType._JobGrade].Clear();
        _arrRankList[(int)CSRank.RankType._Arena].Clear();
        _arrRankList[(int)CSRank.RankType._Arena_v2].Clear();
    }

    public void ResetGDungeonList() // 회색 던전리스트 초기화
    {
        _arrRankList[(int)CSRank.RankType._GDungeon].Clear();
    }

    public void ResetDunRank()
    {
        _arrRankList[(int) CSRank.RankType._PDungeonBest].Clear();
        // Every value in the week slot must be a CSPDunWeekRank, since the foreach casts each one.
        // Each inner list is cleared before the outer dictionary drops it.
        foreach (CSPDunWeekRank item in _arrRankList[(int) CSRank.RankType._PDungeonWeek].Values)
        {
            item.RankList_Clear();
        }
        _arrRankList[(int) CSRank.RankType._PDungeonWeek].Clear();
    }

    /// <summary>
    /// Each record is 12 bytes: aID, accumulated value and order, each a 32-bit int widened to
    /// long. With length 24, the loop reads records at offsets 0 and 12 and stops when cur reaches
    /// 24. A repeated aID keeps its last record.
    /// </summary>
    public void OnArrivedCSRank(int rankType, int length, params byte[] inputBuf)
    {
        Dictionary<long, CSRankBuffer> tmp = new Dictionary<long, CSRankBuffer>();

        int cur = 0;
        for (int size = 0; size < length; size = cur)
        {
            long aID = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;
            long accValue = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;
            long order = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;

            tmp[aID] = new CSRankBuffer(aID, accValue, order, 0);
        }

        // Players held from earlier packets but missing from this one are kept with their old
        // value and order, so a packet adds to and updates the table rather than replacing it.
        foreach (CSRank item in _arrRankList[rankType].Values)
        {
            if (tmp.ContainsKey(item.AID))
                continue;

            tmp.Add(item.AID, new CSRankBuffer(item.AID, item.AccValue, item.Order, 0));
        }

        // The table is cleared and refilled in ascending order value, with Par2 as the accumulated
        // value and Par3 as the order.
        _arrRankList[rankType].Clear();
        var sortedKey =
            from pair in tmp
            orderby pair.Value.Par3 // order 순으로 소팅
            select pair;

        foreach (var pair in sortedKey)
        {
            if (_arrRankList[rankType].ContainsKey(pair.Key))
            {
                _arrRankList[rankType][pair.Key].UpdateCSRank(pair.Value.Par2, pair.Value.Par3);
            }
            else
            {
                _arrRankList[rankType].Add(pair.Key, new CSRank(pair.Key, pair.Value.Par2, pair.Value.Par3));
            }
        }

        tmp.Clear();
        tmp = null;
    }
    
    /// <summary>
    /// Each record is 16 bytes: dungeon ID and level as 32-bit ints, then total time as a 64-bit
    /// int. count is the record's 0-based position in this buffer and is passed to CSGDunRank along
    /// with the level and time. Entries missing from the buffer are neither merged nor removed.
    /// </summary>
    public void OnArrivedCSGDunRankList(int rankType, int length, params byte[] inputBuf)
    {
        int cur = 0;
        int count = 0;
        for (int size = 0; size < length; size = cur)
        {
            long dunOID = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;
            long level = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;
            long allTime = System.BitConverter.ToInt64(inputBuf, cur);
            cur += 8;

            if (_arrRankList[rankType].ContainsKey(dunOID))
            {
                _arrRankList[rankType][dunOID].UpdateCSRank(count, level, allTime);
            }
            else
            {
                _arrRankList[rankType].Add(dunOID, new CSGDunRank(dunOID, count, level, allTime));
            }

            count++;
        }
    }
    
    /// <summary>
    /// Each record is 12 bytes of 32-bit ints: dungeon ID, player ID and total time. Entries are
    /// keyed by dungeon, so a later record for the same dungeon updates the existing entry.
    /// </summary>
    public void OnArrivedCSPDunRank(int rankType, int length, params byte[] inputBuf)
    {
        int cur = 0;
        for (int size = 0; size < length; size = cur)
        {
            long dunOID = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;
            long aid = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;
            long allTime = System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;

            if (_arrRankList[rankType].ContainsKey(dunOID))
            {
                _arrRankList[rankType][dunOID].UpdateCSRank(aid, allTime);
            }
            else
            {
                _arrRankList[rankType].Add(dunOID, new CSPDunRank(dunOID, aid, allTime));
            }
        }
    }

    /// <summary>
    /// Each record is 16 bytes of 32-bit ints in the order player ID, time, dungeon ID, level.
    /// Records are grouped by dungeon and merged with the players already held, then every dungeon
    /// is rebuilt with orders assigned by ascending time.
    /// </summary>
    public void OnArrivedCSPDunWeekRank(int rankType, int length, params byte[] inputBuf)
    {
        //aid, dunID, time, level
        Dictionary<long, Dictionary<long, CSRankBuffer>> tmp = new Dictionary<long, Dictionary<long, CSRankBuffer>>();
        // Keeps dungeons in the order they were first seen: those in the new buffer first, then
        // those held only from earlier packets. Rebuilding follows this list.
        List<long> dunOIDList = new List<long>();

        int cur = 0;
        for (int size = 0; size < length; size = cur)
        {
            long aid = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;
            long time = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;
            long dunOID = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;
            long level = (long) System.BitConverter.ToInt32(inputBuf, cur);
            cur += 4;
            if (CSUtils.IsDebug())
            {
                Debug.Log("dunID: " + dunOID + " aid:" + aid);
            }
            if (tmp.ContainsKey(dunOID))
            {
                // A repeated player in the same dungeon keeps the last record.
                tmp[dunOID][aid] = new CSRankBuffer(dunOID, aid, time, level);
            }
            else
            {
                Dictionary<long, CSRankBuffer> item = new Dictionary<long, CSRankBuffer>();
                item.Add(aid, new CSRankBuffer(dunOID, aid, time, level));
                tmp.Add(dunOID, item);
                dunOIDList.Add(dunOID);
            }
        }

        // Players already held for a dungeon are added only if the buffer did not mention them, so
        // new data wins over old.
        foreach (CSPDunWeekRank item in _arrRankList[rankType].Values)
        {
            if (tmp.ContainsKey(item.DunOID))
            {
                foreach (CSPDunWeek pDun in item.GetPDunWeekLst())
                {
                    if (tmp[item.DunOID].ContainsKey(pDun.AID))
                        continue;

                    tmp[item.DunOID].Add(pDun.AID, new CSRankBuffer(item.DunOID, pDun.AID, pDun.Time, pDun.Level));
                }
            }
            else
            {
                Dictionary<long, CSRankBuffer> item2 = new Dictionary<long, CSRankBuffer>();
                foreach (CSPDunWeek pDun in item.GetPDunWeekLst())
                {
                    item2[pDun.AID] = new CSRankBuffer(item.DunOID, pDun.AID, pDun.Time, pDun.Level);
                }
                tmp.Add(item.DunOID, item2);
                dunOIDList.Add(item.DunOID);
            }
        }

        foreach (CSPDunWeekRank item3 in _arrRankList[rankType].Values)
        {
            item3.RankList_Clear();
        }
        _arrRankList[rankType].Clear();

        foreach (long dunOID2 in dunOIDList)
        {
            // Staging rows hold the dungeon ID in Par1, the player ID in Par2, the time in Par3
            // and the level in Par4, so sorting by Par3 puts the fastest run first.
            var sortedKey =
                from pair in tmp[dunOID2]
                orderby pair.Value.Par3 // order 순으로 소팅
                select pair;

            // count restarts at 0 for each dungeon and becomes the order. For example, times of 90
            // and 60 give the player with 60 order 0 and the player with 90 order 1.
            long count = 0;
            foreach (var pair in sortedKey)
            {
                if (_arrRankList[rankType].ContainsKey(pair.Value.Par1))
                {
                    _arrRankList[rankType][pair.Value.Par1].UpdateCSRank(pair.Value.Par2, pair.Value.Par3, pair.Value.Par4, count);
                }
                else
                {
                    // The first player of a dungeon creates its CSPDunWeekRank, whose constructor
                    // records that player; later players go through UpdateCSRank.
                    _arrRankList[rankType].Add(pair.Value.Par1, new CSPDunWeekRank(pair.Value.Par1, pair.Value.Par2, pair.Value.Par3, pair.Value.Par4, count));
                }
                count++;
            }
        }

        foreach (long item in dunOIDList)
        {
            tmp[item].Clear();
            tmp[item] = null;
        }
        tmp.Clear();
        tmp = null;
        
        dunOIDList.Clear();
        dunOIDList = null;
    }
}
