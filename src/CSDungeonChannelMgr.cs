/*
 * Keeps one shared store of dungeon channel entries, keyed by channel ID, and mirrors it into a
 * paged list for display. Every add or delete through the public methods rebuilds that paged list
 * with InitDunChInven, so the pages always follow the dictionary. GetDunChannelList reads one page
 * back and may filter it through GUIManager checks. UpdateDunUserList fills a stored entry's user
 * list from server data. Clearing the current channel ID also resets the chat channel and the map
 * selection.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

public class CSDungeonChannelMgr
{
    #region member
    /// <summary>
    /// Created on the first read of Instance and reused after that.
    /// </summary>
    private static CSDungeonChannelMgr instance;

    // Dungeon Channel Info List
    public Dictionary<long, DunChannelInfo> _dic_ChannelInfoDic_Dun = new Dictionary<long, DunChannelInfo>();

    // Current Dungeon Channel ID
    long _curDunChannelID;

    // def value Number Of One Page User List
    int m_OpenPageDungenChInven = 10;

    // To Show User List
    // each dungeon channel has own UserList
    PageDataInven m_DunChInven = new PageDataInven();
    #endregion

    #region Property
    public static CSDungeonChannelMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new CSDungeonChannelMgr();
            }

            return instance;
        }
    }

    #endregion

    #region Dungeon Channel

    public PageDataInven GetDunChInven()
    {
        return m_DunChInven;
    }

    /// <summary>
    /// Rebuilds the paged list from scratch. Each channel ID is used as both the sort key and the
    /// value, StructSort orders them, and the rows are added with consecutive indices from 0. The
    /// current page goes back to 1.
    /// </summary>
    public void InitDunChInven()
    {
        LanvoTra.StructSort structSort = new LanvoTra.StructSort();
        IDictionaryEnumerator it = _dic_ChannelInfoDic_Dun.GetEnumerator();
        while (it.MoveNext())
        {
            var v = it.Value as DunChannelInfo;
            structSort.AddData(v.channelID, v.channelID, 0, 0, 0);
        }

        structSort.Sort(true, true, true, false);

        m_DunChInven.ClearData();

        m_DunChInven.OnePageItemCount = m_OpenPageDungenChInven;

        m_DunChInven.CurPageNumber = 1;

        int addIndex = 0;
        for (int i = 0; i < structSort.GetSize(); ++i)
        {
            LanvoTra.LongSortingData data;
            structSort.GetData(i, out data);
            m_DunChInven.AddData(addIndex, 0, data.KeyValue.ToString(), data.KeyValue, LanvoTra.SortingDataType.SDT_Normal, true);
            addIndex++;
        }

        // Rounds up to whole pages. For example, 25 rows with 10 per page gives (24)/10+1 = 3.
        // With 0 rows, -1/10 truncates to 0, so the count is 1.
        m_DunChInven.MaxPageCount = (m_DunChInven.GetRowSize() - 1) / m_DunChInven.OnePageItemCount + 1;

        // Called only after every sorted row has been copied into m_DunChInven.
        structSort.Reset();
    }

    #region complex funtion
    /// <summary>
    /// Returns the channel IDs on the page chosen by type. When the room checkbox is on, only IDs
    /// that CheckDunTroop accepts are kept; otherwise every ID on the page is returned in page
    /// order.
    /// </summary>
    public List<long> GetDunChannelList(PageDataInven.RequestPageType type)
    {
        List<long> channellist = new List<long>();
        List<LanvoTra.SortingData> dunChannelList = GetDunChInven().GetItemList(type);

        for (int i = 0, size = dunChannelList.Count; i < size; i++)
        {
            if (MelbeTra.GUIManager.Instance.Get5524_TGL_RoomCheckBox())
            {
                if (MelbeTra.GUIManager.Instance.CheckDunTroop(dunChannelList[i].KeyValue))
                {
                    channellist.Add(dunChannelList[i].KeyValue);
                }
            }
            else
            {
                channellist.Add(dunChannelList[i].KeyValue);
            }
        }

        return channellist;
    }
    #endregion

    #region  Ope DunnelList

    //  던젼정보를 삭제 추가 수정 .  find  〓〓  DunChannelInfo를 가져온다 
    void DeleteChannelInfo_DunOnly(DunChannelInfo info)
    {
        // Dictionary.Remove on a missing key returns false and changes nothing, so this is safe
        // for new channels.
        _dic_ChannelInfoDic_Dun.Remove(info.channelID);
    }


    //  channel middle
    //  add info data to list
    public void AddChannelInfo_Dun(DunChannelInfo info)
    {
        // delete info data from list
        DeleteChannelInfo_DunOnly(info);  // delete
        // Removing first means a second add with the same channelID replaces the entry instead of
        // throwing on a duplicate key.
        _dic_ChannelInfoDic_Dun.Add(info.channelID, info); // add
        InitDunChInven(); // cur dun 
    }

    //  delete info data from list
    public void DeleteChannelInfo_Dun(DunChannelInfo info)
    {
        _dic_ChannelInfoDic_Dun.Remove(info.channelID);
        InitDunChInven(); // cur dun 
    }

    //  find data to list
    public bool FindChannelInfo_Dun(long channelID, out DunChannelInfo info)
    {
        // On a miss, the out value is a new empty entry with channelID 0, so callers never receive
        // null.
        if (_dic_ChannelInfoDic_Dun.ContainsKey(channelID))
        {
            info = _dic_ChannelInfoDic_Dun[channelID];
            return true;
        }

        info = new DunChannelInfo();
        info.channelID = 0;

        return false;
    }
    #endregion

    /// <summary>
    /// firstValue is the channel ID. Each pair's Value is stored as one user entry, in list order.
    /// If the channel is not stored, the data is dropped, with a log line only in debug builds.
    /// </summary>
    public void UpdateDunUserList(List<LanvoTra.VarDataPair> DataList, long firstValue)
    {
        DunChannelInfo m_UpdateDunUserInfo = new DunChannelInfo();
        m_UpdateDunUserInfo.UserList.Clear();
        // The stored channel's UserList is cleared and then refilled with the received user IDs.
        if (Instance.FindChannelInfo_Dun(firstValue, out m_UpdateDunUserInfo))
        {
            m_UpdateDunUserInfo.UserList.Clear();
            for (int i = 0; i < DataList.Count; i++)
            {
                LanvoTra.VarDataPair UserInfo = DataList[i];
                m_UpdateDunUserInfo.UserList.Add(UserInfo.Value);
            }
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("CriticalError  없는 던젼 리스트 정보가 왔음  ");
            }
        }
    }


    //  Cur Dungen Channel
    //  channel chat
    public long CurDunChannelID
    {
        set
        {
            // Zero or negative means leaving the dungeon channel. The chat check runs before the
            // assignment because it compares against the old ID. If it ran after, chat would never
            // switch back to the world channel.
            if (value <= 0)
            {
                if (CSPlayer.Instance.CurChatChannelID == _curDunChannelID)
                {
                    MelbeTra.GUIManager.Instance.Set_ChatChannel_WORLD();
                }
                CSLocalMapViewController.Instance.SelectObectID = 0;
            }
          
            _curDunChannelID = value;



            if (CSUtils.IsDebug()) { Debug.Log("내 채널 아이디 초기화 " + _curDunChannelID); }
        }
        get
        {
            return _curDunChannelID;
        }
    }
    #endregion
    #region class
    /// <summary>
    /// One dungeon channel as stored in _dic_ChannelInfoDic_Dun; UserList is filled by
    /// UpdateDunUserList.
    /// </summary>
    public class DunChannelInfo
    {
        // channel id
        public long channelID;
        // dun info
        public long dungeonID;
        // leader aid
        public long LeaderAID;

        public string channelName;
        public long password;

        // userlist
        public List<long> UserList = new List<long>();


        public DunChannelInfo()
        {

        }

        /// <summary>
        /// Clears only the user list; IDs, name and password stay as they are.
        /// </summary>
        public void Init()
        {
            UserList.Clear();
        }
    }
    #endregion

}
