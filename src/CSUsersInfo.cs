/*
 * Caches other players' profile data by AID and runs the one-on-one battle list flow, behind a
 * lazily created shared instance. Name, level, guild, office and online data arrive through the
 * Update methods, which create an entry when the AID is new. A name lookup that misses asks the
 * server for the user and returns an empty string. RequestManToManInfoList sends one list request
 * at a time, OnReceiveManToManInfoList decodes the reply into a dictionary keyed by battle ID, and
 * OnReceiveManToManAck may open the list window and clears the pending flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenmelix.Unity.Gui;
using LanvoTra;
using LanvoTra.PlayerData;
using DralaTec;


public class CSUsersInfo
{
    #region instance
    private static CSUsersInfo instance;

    /// <summary>
    /// True from the moment a list request is sent until OnReceiveManToManAck runs; while it is
    /// set, further list requests are dropped.
    /// </summary>
    private bool _isRequestManToMan;

    public CSUsersInfo()
    {
    }

    public void LastConnectedTimeUpdated(long OwnerAID, long len, params byte[] inputBuf)
    {
        // The time is decoded and stored only for AIDs already cached; unknown users are ignored.
        CSUsersInfo.USER_INFO userInfo = GetUserInfo(OwnerAID);

        if (userInfo != null)
        {
            userInfo.LastConnectedTime = CSPlayer.GetConvertedDateTime(len, inputBuf); ;

        }
    }

    public static CSUsersInfo Instance
    {

        get
        {
            if (instance == null)
            {
                instance = new CSUsersInfo();

            }

            return instance;
        }
    }
    #endregion instance

    /// <summary>
    /// Cached profile for one AID; numeric fields start at 0 and PlayerName at null.
    /// </summary>
    public class USER_INFO : InventoryBase
    {
        public USER_INFO()
        {
            PlayerLevel = 0;
            PublicOffice = 0;
            CastleFloorIndex = 0;
            ProvinceID = 0;
            GuildID = 0;
            OnlineType = 0;
        }

        public string PlayerName { get; set; }
        public long PlayerLevel { get; set; }

        public long PublicOffice { get; set; }
        public long ProvinceID { get; set; }
        public long CastleFloorIndex { get; set; }
        public long GuildID { get; set; }
        public long OnlineType { get; set; }// 0 is none 1 is online 2 is  offline 

        private DateTime _lastConnectedTime = new DateTime();
        public DateTime LastConnectedTime
        {
            get { return _lastConnectedTime; }
            set { _lastConnectedTime = value; }
        }

    }

    public class ManToManInfo
    {
        public ManToManInfo()
        {
        }

        public int AID { get; set; }
        public int Result { get; set; }
        public int LoseTroops { get; set; }
        public Int64 Time { get; set; }
    }

    public enum ManToManResult
    {
        WIN,
        Lose,
        Default
    }

    /// <summary>
    /// Keyed by AID; entries are only ever added here, and Init is the only place that removes
    /// them, all at once.
    /// </summary>
    private Dictionary<long, USER_INFO> m_UserList = new Dictionary<long, USER_INFO>();

    public void Init()
    {
        m_UserList.Clear();
    }

    public bool IsHavingUserInfo(long AID)
    {
        if (m_UserList.ContainsKey(AID))
            return true;

        if (CSUtils.IsDebug())
        {
            Debug.Log("IsHavingUserInfo false " + AID);
        }
        return false;
    }

    public string GetPlayerName(long AID)
    {
        return GetPlayerName("USER_NAME", AID);
    }

    public string GetPlayerName(string var, long AID)
    {
        //AI 정보 가공

        if (AID == 0)
            return StringManager.Instance.GetString_KR(3900168);

        // AID 0 is answered before the cache is checked, with a localized string; any var other
        // than "USER_NAME" just returns the AID as text.
        if (var == "USER_NAME")
        {
            // An entry created by UpdateGuildInfoAndPublicOffice has no name yet, so it also falls
            // through to a server request.
            if (m_UserList.ContainsKey(AID) && m_UserList[AID].PlayerName != null)
                return m_UserList[AID].PlayerName;

            else
            {
                if (CSUtils.IsDebug())
                {
                    Debug.Log("nothavuserinfo   " + AID);
                }

                //고의 어긋남... 어쩔수 없음.

                CSGameConnector.Instance.RequestUserInfo(AID);

                // Each miss sends another request, and the caller receives an empty string for
                // this call.
                return string.Empty;
            }


        }
        else
        {
            return AID.ToString();
        }



    }

    public long GetPlayerLevel(long AID = 0)
    {

        // RequestManToManInfoList calls this with the default AID 0.
        PlayerInfoManager aUserPlayerInfo = CSPlayer.Instance.GetPlayerInfo(AID);

        if (aUserPlayerInfo != null)
        {

            long nParam1 = aUserPlayerInfo.GetPlayerData(0, GlobalStaticDefine.PLAYEROBJ_LEV_21028);

            // Negative stored levels are reported as 0, as is a missing player record.
            if (nParam1 < 0)
                nParam1 = 0;


            return nParam1;
        }

        return 0;

    }

    public string GetUserPlayerNotice(long AID)
    {
        return GetUserPlayerNotice("USER_NOTICE", AID);
    }

    public string GetUserPlayerNotice(string var, long AID)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("GetUserPlayerNotice " + AID);
        }
        // Any var other than "USER_NOTICE" returns the AID as text, and a null notice becomes "no
        // notice".
        if (var == "USER_NOTICE")
        {
            PlayerInfoManager aUserPlayerInfo = CSPlayer.Instance.GetPlayerInfo(AID);
            if (aUserPlayerInfo.NoticeStr != null)
                return aUserPlayerInfo.NoticeStr;
            else
                return "no notice";
        }
        else
        {
            return AID.ToString();
        }

    }

    public void UpdateUserPlayerNameInfo(string userName, long AID, long UserLevel)
    {

        // Updates name and level, or creates the entry; an entry created here keeps the
        // constructor's zero defaults for guild and office data.
        if (m_UserList.ContainsKey(AID))
        {
            m_UserList[AID].PlayerName = userName;
            m_UserList[AID].PlayerLevel = UserLevel;
        }
        else
        {
            CSUsersInfo.USER_INFO userinfo = new CSUsersInfo.USER_INFO();
            userinfo.PlayerName = userName;
            userinfo.PlayerLevel = UserLevel;



            m_UserList.Add(AID, userinfo);
        }
    }

    public void UpdateUserPlayerNameInfo(string userName, long userAID)
    {
        // Unlike the three-argument overload, this only renames an existing entry and ignores
        // unknown AIDs.
        if (m_UserList.ContainsKey(userAID))
        {
            m_UserList[userAID].PlayerName = userName;
        }
    }

    public CSUsersInfo.USER_INFO GetUserInfo(long AID)
    {
        if (m_UserList.ContainsKey(AID))
            return m_UserList[AID];
        return null;

    }

    public void UpdateGuildInfoAndPublicOffice(long AID, long PublicOffice, long ProvinceID, long CastleFloorIndex, long GuildID, long IsOnlineType)
    {
        // Updates guild, office, province, floor and online data, or creates the entry; a new
        // entry leaves PlayerName null and level 0.
        if (m_UserList.ContainsKey(AID))
        {
            m_UserList[AID].PublicOffice = PublicOffice;
            m_UserList[AID].CastleFloorIndex = CastleFloorIndex;
            m_UserList[AID].ProvinceID = ProvinceID;
            m_UserList[AID].GuildID = GuildID;
            m_UserList[AID].OnlineType = IsOnlineType;
        }
        else
        {
            CSUsersInfo.USER_INFO userinfo = new CSUsersInfo.USER_INFO();

            userinfo.PublicOffice = PublicOffice;
            userinfo.CastleFloorIndex = CastleFloorIndex;
            userinfo.ProvinceID = ProvinceID;
            userinfo.GuildID = GuildID;
            userinfo.OnlineType = IsOnlineType;
            m_UserList.Add(AID, userinfo);

        }
    }

    private Dictionary<long, ManToManInfo> _manTomanInfoDic = new Dictionary<long, ManToManInfo>();

    public bool AddManToManInfo(long manTomanID, int userAID, int reuslt, int troops, long time)
    {
        // A battle ID that is already present keeps its old record, and the call returns false.
        if (_manTomanInfoDic.ContainsKey(manTomanID) == false)
        {
            ManToManInfo manToManInfo = new ManToManInfo();
            manToManInfo.AID = userAID;
            manToManInfo.Result = reuslt;
            manToManInfo.LoseTroops = troops;
            manToManInfo.Time = time;

            _manTomanInfoDic.Add(manTomanID, manToManInfo);
            return true;
        }

        return false;
    }

    public ManToManInfo FindManToManInfo(long manTomanID)
    {
        if (_manTomanInfoDic.ContainsKey(manTomanID))
        {
            return _manTomanInfoDic[manTomanID];
        }

        return null;
    }

    public bool RemoveManToManInfo(long manTomanID)
    {
        if (_manTomanInfoDic.ContainsKey(manTomanID) == true)
        {
            _manTomanInfoDic.Remove(manTomanID);
            return true;
        }

        return false;
    }

    public void FreeManToManInfoList()
    {
        _manTomanInfoDic.Clear();
    }

    public bool IsManToManInfoLIst()
    {
        return (_manTomanInfoDic.Count > 0) ? true : false;
    }

    public long GetAIDFromManToMan(long manTomanID)
    {
        ManToManInfo manToManInfo = FindManToManInfo(manTomanID);
        if (manToManInfo != null)
        {
            return manToManInfo.AID;
        }

        // A missing record yields GlobalVar.ErrorValue, as in the troops and time getters below.
        return GlobalVar.ErrorValue;
    }

    public ManToManResult GetResultFromManToMan(long manTomanID)
    {
        ManToManInfo manToManInfo = FindManToManInfo(manTomanID);
        if (manToManInfo != null)
        {
            // Stored integers map by enum order: 0 is WIN, 1 is Lose and 2 is Default; a missing
            // record gives Default.
            return (ManToManResult)manToManInfo.Result;
        }

        return ManToManResult.Default;
    }

    public long GetLoseTroopsFromManToMan(long manTomanID)
    {
        ManToManInfo manToManInfo = FindManToManInfo(manTomanID);
        if (manToManInfo != null)
        {
            return manToManInfo.LoseTroops;
        }

        return GlobalVar.ErrorValue;
    }

    public long GetTimeFromManToMan(long manTomanID)
    {
        ManToManInfo manToManInfo = FindManToManInfo(manTomanID);
        if (manToManInfo != null)
        {
            return manToManInfo.Time;
        }

        return GlobalVar.ErrorValue;
    }

    // 최신순으로 정렬된 List를 리턴한다.
    public List<long> GetManToManInfoList()
    {
        List<long> idList = new List<long>();

        if (_manTomanInfoDic.Count > 0)
        {
            // Highest battle ID first; an empty dictionary gives an empty list, never null.
            var records = from pair in _manTomanInfoDic
                          orderby pair.Key descending
                          select pair;

            foreach (KeyValuePair<long, ManToManInfo> item in records)
            {
                idList.Add(item.Key);
            }
        }

        return idList;
    }

    public bool IsRequestManToMan
    {
        get { return _isRequestManToMan; }
    }

    public void RequestManToManInfoList()
    {
        long aGameServerId = GlobalConfig.Instance.CurGameServerID;        //공유게임서버일 때는 데이터 요청하지 않는다.
        CSGlobalGameServerInfo.GameServerData curGameServer = CSGlobalGameServerInfo.Instance.FindServerData(aGameServerId);

        // A server that is found and marked as shared stops the request; an unknown server ID does
        // not.
        if (curGameServer != null)
        {
            if (curGameServer.ServerType == CSGlobalGameServerInfo.ServerRoleType.ShareGameServerType)
                return;
        }


        if (_isRequestManToMan)
            return;     // 중복 토벌 요청 방지

        // Sends only at level 11 or higher in the normal special state; otherwise the flag stays
        // clear and nothing is sent.
        if (GetPlayerLevel(0) >= 11
            && CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.PLAYER_NORMAL)
        {
            _isRequestManToMan = true;
            // Clearing first matters because AddManToManInfo skips IDs already present, so stale
            // records would otherwise keep their old values after the reply.
            FreeManToManInfoList();

            long aUserAID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_REQ_PVP_LIST_BATTLE, VarOwnerType.CommandOwnerType, aUserAID);
        }
    }

    public void RequestManToManCompete()
    {
        // Unlike the list request, this neither checks nor sets the pending flag.
        FreeManToManInfoList();

        long aUserAID = CSPlayer.Instance.GetAID();
        CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_CMD_REQ_PVP_COMPETE_BATTLE, VarOwnerType.CommandOwnerType, aUserAID);


        if (CSUtils.IsDebug())
        {
            Debug.Log("일기토 토벌 요청");
        }
    }

    public void RequestManToManRevenge(long manTomanID)
    {
        //일기토 보복 요청 플래그
        CSBattleObjectMgr.Instance.IsManToManRevenge = true;
        long aUserAID = CSPlayer.Instance.GetAID();
        // The battle ID is sent as a data variable before the command that uses it.
        CSGameConnector.Instance.SendVarOne((long)DataVarType.DATA_PVP_ID, manTomanID, VarOwnerType.DataVarValueList, aUserAID);
        CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_REQ_PVP_REVENGE_BATTLE, VarOwnerType.CommandOwnerType, aUserAID);

        if (CSUtils.IsDebug())
        {
            Debug.Log("일기토 보복 요청 " + manTomanID);
        }
    }

    public void RequestManToManReward(BitWindow window, long manTomanID)
    {
        // Nothing is sent unless the record is still held locally, so a second reward request for
        // the same ID does nothing unless the ID was added again.
        if (RemoveManToManInfo(manTomanID))
        {
            long aUserAID = CSPlayer.Instance.GetAID();
            CSGameConnector.Instance.SendVarOne((long)DataVarType.DATA_PVP_ID, manTomanID, VarOwnerType.DataVarValueList, aUserAID);
            CSGameConnector.Instance.SendCommandOne(PacketCommandID.CMD_REQ_PVP_REWARD, VarOwnerType.CommandOwnerType, aUserAID);

            if (CSUtils.IsDebug())
            {
                Debug.Log("일기토 보상 요청 " + manTomanID);
            }

            // Refreshes the given window after the local removal.
            MelbeTra.GUIManager.Instance.Update_5405_TXT_UserList(window);
        }
    }

    public void OnReceiveManToManInfoList(int length, byte[] buffer)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("일기토 리스트 받음 " + length + " " + buffer.Length);
        }


        int pos = 0;

        // Records are packed back to back: a varint64 battle ID, three varint32 values (AID,
        // result, troops) and a varint64 time. pos and length move by what var.Length() reports
        // for each record, until length reaches zero or below.
        while (length > 0)
        {
            CInputBuffer var = new CInputBuffer(buffer, pos);
            long manTomanID = var.ReadVarint64();
            int userAID = var.ReadVarint32();
            int reuslt = var.ReadVarint32();
            int troops = var.ReadVarint32();
            Int64 time = var.ReadVarint64();

            pos += var.Length();
            length -= var.Length();

            AddManToManInfo(manTomanID, userAID, reuslt, troops, time);
        }
    }

    public void OnReceiveManToManAck()
    {
        bool bRepeatSearching = CSPlayer.Instance.IsRepeatManToMan;
        // When this check passes, the window also needs a non-empty list; otherwise only the state
        // and map conditions apply.
        if (CSSupportManager.Instance.CheckOnShow(CSSupportManager.ShowType.ManToMan))   // 튜토리얼 처리 중인지 확인.
        {
            if (CSPlayer.Instance.PlayerSpecialState == LanvoTra.SPECIALSTATE.PLAYER_NORMAL
                && IsManToManInfoLIst() == true)
            {
                // The window opens when repeat searching is on or when the background map state is
                // BGMapS_MYCity.
                if (bRepeatSearching || CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
                {
                    MelbeTra.GUIManager.Instance.Open_5405_WIN_ManToMan();
                }
            }
        }
        else
        {
            if (CSPlayer.Instance.PlayerSpecialState == LanvoTra.SPECIALSTATE.PLAYER_NORMAL)  // 정상일 때만 팝업 노출.
            {
                if (bRepeatSearching || CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
                {
                    MelbeTra.GUIManager.Instance.Open_5405_WIN_ManToMan();
                }
            }
        }

        // Cleared whether or not the window opened, which lets the next list request go out.
        _isRequestManToMan = false;
    }

    public void OnReceiveManToManEnded()
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("일기토 전투 끝나고 리스트 요청하라고 받음");
        }

        // Asks for the list again, subject to the same server, pending, level and state checks.
        RequestManToManInfoList();
    }
}
