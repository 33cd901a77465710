/*
 * Stores lottery counts by type, sent by the server as a varint-encoded packet. The manager keys
 * LotteryInfo objects by ID, and each packet rebuilds ID 1 from scratch and then refreshes the
 * lottery alarm on the local map view. Lookups return -1 when either the ID or the type is absent.
 */
using System.Collections.Generic;
using LanvoTra.PlayerData;
using LanvoTra;

namespace LanvoTra.PlayerData{
public class LotteryInfo{
    private Dictionary<long , long> m_typeCount = new Dictionary<long , long> ();
    public LotteryInfo()
    {
    }
    public void Reset()
    {
        m_typeCount.Clear();
    }
    /// <summary>
    /// Adding a type that already exists replaces its count.
    /// </summary>
    public void Add(long a_type , long a_count)
    {
        if( m_typeCount.ContainsKey(a_type) )
            m_typeCount.Remove(a_type);
        m_typeCount[a_type] = a_count;
    }
    public long GetData(long a_type)
    {
        if( m_typeCount.ContainsKey(a_type) )
            return m_typeCount[a_type];
        return -1;
    }
}

public class LotteryInfoManager{
    private static LotteryInfoManager instance = null;
    private Dictionary<long , LotteryInfo> m_LotteryInfoH = new Dictionary<long , LotteryInfo>();
    public static LotteryInfoManager Instance
    {
        get
        {
            if( instance == null )
            {
                instance = new LotteryInfoManager();
            }
            return instance;
        }
    }
    public LotteryInfo GetLotteryInfo(long a_LotteryInfoID)
    {
        if( m_LotteryInfoH.ContainsKey(a_LotteryInfoID) )
        {
            return m_LotteryInfoH[a_LotteryInfoID];
        }
        return null;
    }
    /// <summary>
    /// A result of -1 does not say whether the ID or the type was missing.
    /// </summary>
    public long GetValue(long a_LotteryInfoID, long a_type)
    {
        LotteryInfo t_LotteryInfo = GetLotteryInfo(a_LotteryInfoID);
        if( t_LotteryInfo != null )
            return t_LotteryInfo.GetData(a_type);
        return -1;
    }
    public void Reset(long a_LotteryInfoID)
    {
        LotteryInfo t_LotteryInfo = GetLotteryInfo(a_LotteryInfoID);
        if( global::CSUtils.IsDebug() )
            UnityEngine.Debug.Log("Reset LotteryInfo");
        // On the first packet ID 1 does not exist yet, so neither the clear nor the alarm update
        // happens here.
        if( t_LotteryInfo != null )
        {
            t_LotteryInfo.Reset();
            // Update Query Alert
            global::CSLocalMapViewController.Instance.UpdateLotteryAlarm();
        }
    }
    public void OnArrivedPacketFromServer(int dataLength, params byte[] DataBuf)
    {
        Reset(1);  // 目前資災中心只會發一種 eLotteryInfo
        LotteryInfo t_LotteryInfo = GetLotteryInfo(1);
        if( t_LotteryInfo == null )
        {
            t_LotteryInfo = new LotteryInfo();
            m_LotteryInfoH[1] = t_LotteryInfo;
        }
        long Count, key, value;
        // Packet layout: a varint count, then that many varint key/value pairs. For a count of 2
        // with pairs (3, 10) and (5, 0), type 3 maps to 10 and type 5 to 0; when a key repeats,
        // the later value wins.
        DralaTec.CInputBuffer buffer = new DralaTec.CInputBuffer(DataBuf, 0);
        Count = buffer.ReadVarint64();
        for (int i=0; i < Count; i++ )
        {
            key = buffer.ReadVarint64();
            value = buffer.ReadVarint64();
            t_LotteryInfo.Add(key, value);
        }
        // Update Query Alert
        global::CSLocalMapViewController.Instance.UpdateLotteryAlarm();
    }
}

}
