/*
 * Keeps the player-side state that the UI and network handlers share: the current mouse mode and
 * drag origin, capacity, cost and tradability checks read from player data and CSV tables, and
 * several in-memory lists. Network handlers parse raw byte buffers into the reward, chat-ban and
 * recommender lists, and the getters hand those same lists back to callers. A drag start stores
 * its origin in SourceContainer, which IsThisDestinationable then matches against each drop
 * target's name. SetCheckChatChannel works out a channel ID and only then stores it through
 * SetCurChatChannel. Equipment-slot highlighting swaps background styles on the troop window's
 * slot boxes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LanvoTra.PlayerData;
using MelbeTra;
using LanvoTra;

//THIS WILL BE THE HEART OF PLAYER INFO MANAGEMENT
public partial class CSPlayer : MonoBehaviour
{
    //-----------------------------------------------------
    #region Attributes
    //--------------------------------------------------------

    public enum MouseState
    {
        /// <summary>
        /// None is the enum's zero value, so a MouseState that is never assigned reads as None.
        /// </summary>
        None,
        Normal,
        /// <summary>
        /// Default is an alias given Normal's value, so the two compare equal and numbering carries
        /// on from Normal: Normal and Default are both 1 and Equip is 2.
        /// </summary>
        Default = Normal,
        Equip,
        Tranning,
        Disposition,
        DispositionSupport,
        IncitationStart,
        IncitationProgress,
        PortraitSetting,
        LevelUp,
        FormationSetting,
        Drag,
        CMD
    };

    /// <summary>
    /// A plain accessor over _curmousestate with no validation or side effects, so any MouseState
    /// value can be written at any time.
    /// </summary>
    public MouseState CurMouseState
    {
        get { return _curmousestate; }
        set { _curmousestate = value; }
    }

    // Drag&Drop Process Variables.
    public GameObject SourceGO
    {
        get { return _sourceGO; }
        set { _sourceGO = value; }
    }
    /// <summary>
    /// The control a drag started from. IsThisDestinationable checks its name to decide which drop
    /// targets accept the drag, and a null value makes every one of those checks fail.
    /// </summary>
    public BitControl SourceContainer
    {
        get { return _sourceContainer; }
        set { _sourceContainer = value; }
    }
    /// <summary>
    /// Row and column of the dragged cell inside SourceContainer, stored as given with no range
    /// check.
    /// </summary>
    public int SourceRow
    {
        get { return _sourcerow; }
        set { _sourcerow = value; }
    }
    public int SourceColumn
    {
        get { return _sourcecolumn; }
        set { _sourcecolumn = value; }
    }


    /// <summary>
    /// The key value of the dragged entry, stored and returned unchanged.
    /// </summary>
    public long SourceKeyValue
    {
        get { return _sourceKeyValue; }
        set { _sourceKeyValue = value; }
    }
    // Drag&Drop Process Variables.
    #endregion

    //성채 인원 관련 체크하는 부분
    public bool CheckSlotCount(long cmdAddCount, long itemAddCount)
    {
        // The value read under player-data key 21005 is the commander limit compared below.
        long myCMDSlot = myPlayerInfoManager.GetPlayerData(0L, 21005L);
        // The check runs only when the addition is positive, so zero or negative counts skip it.
        // For example, 48 commanders plus 3 gives 51, which exceeds a limit of 50, so the message
        // is shown and false returned. Commanders are checked first, so when both limits would
        // overflow only the commander message appears.
        if (cmdAddCount > 0 &&myPlayerInfoManager.GetMyNation().GetCommanderCount () + cmdAddCount > myCMDSlot)
        {
            MsgSystem.Instance.OnMsg("MSYS_COMMANDER_FULL");
            return false;
        }
        // The same rule applied to items: the value under key 21004 is the limit compared against
        // the number of m_ItemComponentData entries plus the addition.
        long myItemSlot = myPlayerInfoManager.GetPlayerData(0L, 21004L);
        if (itemAddCount > 0 && myPlayerInfoManager.GetMyNation().m_ItemComponentData.Count + itemAddCount > myItemSlot)
        {
            MsgSystem.Instance.OnMsg("MSYS_ITEM_FULL");
            return false;
        }
        // Reached only when neither limit would be exceeded.
        return true;
    }

    //국가 자동배정인 경우
    public long GetMyCountryID()
    {
        // Any stored value at or below zero, or above ALLIANCE, is replaced by NONE_BELONG.
        // Callers such as SetCheckChatChannel therefore receive either an in-range country or that
        // single marker.
        long countryID = myPlayerInfoManager.GetPlayerData(0L, 21069L);
        if (countryID <= 0 || countryID > (int)CountryType.ALLIANCE)
        {
            countryID = (int)CountryType.NONE_BELONG;
        }
        return countryID;
    }

    // 시간단축기의 보유 및 사용가능 여부
    public bool IsHaving_SkillBoox_TimeShrink_Agit()
    {
        // Delegates unchanged to the player info manager; nothing is cached here.
        return myPlayerInfoManager.IsHaving_SkillBoox_TimeShrink_Agit();
    }


    public long GetCost_TavernVisit()
    {
        // The zero start value only satisfies definite assignment, because the out parameter is
        // always overwritten by GetPlayerNormalData.
        long m_nTimeOfVisitThisTime = 0;
        myPlayerInfoManager.GetPlayerNormalData(21062L, out m_nTimeOfVisitThisTime);

        // The cost rises by two for each counted visit: a count of 0 gives 2, and a count of 3
        // gives 2 + 6 = 8.
        return 2 + (2 * m_nTimeOfVisitThisTime);
    }


    #region 게임 구성에 필요한 믿음의 탑을데이터들.

    /// <summary>데이터 초기화</summary>
    public void InitHellGateTroopsPos()
    {
        // Clearing first lets this be called again without doubling the entries.
        m_hellGateTroopPos.Clear();

        // Entries go in ascending from 35001 through 35100, one hundred in all, so index i holds
        // 35001 + i.
        m_hellGateTroopPos.Add(35001);
        m_hellGateTroopPos.Add(35002);
        m_hellGateTroopPos.Add(35003);
        m_hellGateTroopPos.Add(35004);
        m_hellGateTroopPos.Add(35005);
        m_hellGateTroopPos.Add(35006);
        m_hellGateTroopPos.Add(35007);
        m_hellGateTroopPos.Add(35008);
        m_hellGateTroopPos.Add(35009);
        m_hellGateTroopPos.Add(35010);
        m_hellGateTroopPos.Add(35011);
        m_hellGateTroopPos.Add(35012);
        m_hellGateTroopPos.Add(35013);
        m_hellGateTroopPos.Add(35014);
        m_hellGateTroopPos.Add(35015);
        m_hellGateTroopPos.Add(35016);
        m_hellGateTroopPos.Add(35017);
        m_hellGateTroopPos.Add(35018);
        m_hellGateTroopPos.Add(35019);
        m_hellGateTroopPos.Add(35020);
        m_hellGateTroopPos.Add(35021);
        m_hellGateTroopPos.Add(35022);
        m_hellGateTroopPos.Add(35023);
        m_hellGateTroopPos.Add(35024);
        m_hellGateTroopPos.Add(35025);
        m_hellGateTroopPos.Add(35026);
        m_hellGateTroopPos.Add(35027);
        m_hellGateTroopPos.Add(35028);
        m_hellGateTroopPos.Add(35029);
        m_hellGateTroopPos.Add(35030);
        m_hellGateTroopPos.Add(35031);
        m_hellGateTroopPos.Add(35032);
        m_hellGateTroopPos.Add(35033);
        m_hellGateTroopPos.Add(35034);
        m_hellGateTroopPos.Add(35035);
        m_hellGateTroopPos.Add(35036);
        m_hellGateTroopPos.Add(35037);
        m_hellGateTroopPos.Add(35038);
        m_hellGateTroopPos.Add(35039);
        m_hellGateTroopPos.Add(35040);
        m_hellGateTroopPos.Add(35041);
        m_hellGateTroopPos.Add(35042);
        m_hellGateTroopPos.Add(35043);
        m_hellGateTroopPos.Add(35044);
        m_hellGateTroopPos.Add(35045);
        m_hellGateTroopPos.Add(35046);
        m_hellGateTroopPos.Add(35047);
        m_hellGateTroopPos.Add(35048);
        m_hellGateTroopPos.Add(35049);
        m_hellGateTroopPos.Add(35050);
        m_hellGateTroopPos.Add(35051);
        m_hellGateTroopPos.Add(35052);
        m_hellGateTroopPos.Add(35053);
        m_hellGateTroopPos.Add(35054);
        m_hellGateTroopPos.Add(35055);
        m_hellGateTroopPos.Add(35056);
        m_hellGateTroopPos.Add(35057);
        m_hellGateTroopPos.Add(35058);
        m_hellGateTroopPos.Add(35059);
        m_hellGateTroopPos.Add(35060);
        m_hellGateTroopPos.Add(35061);
        m_hellGateTroopPos.Add(35062);
        m_hellGateTroopPos.Add(35063);
        m_hellGateTroopPos.Add(35064);
        m_hellGateTroopPos.Add(35065);
        m_hellGateTroopPos.Add(35066);
        m_hellGateTroopPos.Add(35067);
        m_hellGateTroopPos.Add(35068);
        m_hellGateTroopPos.Add(35069);
        m_hellGateTroopPos.Add(35070);
        m_hellGateTroopPos.Add(35071);
        m_hellGateTroopPos.Add(35072);
        m_hellGateTroopPos.Add(35073);
        m_hellGateTroopPos.Add(35074);
        m_hellGateTroopPos.Add(35075);
        m_hellGateTroopPos.Add(35076);
        m_hellGateTroopPos.Add(35077);
        m_hellGateTroopPos.Add(35078);
        m_hellGateTroopPos.Add(35079);
        m_hellGateTroopPos.Add(35080);
        m_hellGateTroopPos.Add(35081);
        m_hellGateTroopPos.Add(35082);
        m_hellGateTroopPos.Add(35083);
        m_hellGateTroopPos.Add(35084);
        m_hellGateTroopPos.Add(35085);
        m_hellGateTroopPos.Add(35086);
        m_hellGateTroopPos.Add(35087);
        m_hellGateTroopPos.Add(35088);
        m_hellGateTroopPos.Add(35089);
        m_hellGateTroopPos.Add(35090);
        m_hellGateTroopPos.Add(35091);
        m_hellGateTroopPos.Add(35092);
        m_hellGateTroopPos.Add(35093);
        m_hellGateTroopPos.Add(35094);
        m_hellGateTroopPos.Add(35095);
        m_hellGateTroopPos.Add(35096);
        m_hellGateTroopPos.Add(35097);
        m_hellGateTroopPos.Add(35098);
        m_hellGateTroopPos.Add(35099);
        m_hellGateTroopPos.Add(35100);
    }
    #endregion



    //디버그 정보 리퀘스트 올 경우에 플로팅에 텍스트 처리.
    public void OnDebugPacket(int length, params byte[] inputBuf)
    {
        int offset = 0;
        // One reader walks the buffer from offset 0. The three fields must be read in this order,
        // because the length of each varint decides where the next field begins.
        DralaTec.CInputBuffer ib = new DralaTec.CInputBuffer(inputBuf, offset);
        // 코드번호.
        long nCode = ib.ReadVarint64();
        // AID.
        long AID = ib.ReadVarint64();
        // 내용.
        string strMsg = (string)ib.ReadAsciiString();

        // The message goes to the console only in debug builds, but it is appended to the global
        // debug string every time. The trailing newline keeps successive messages on separate
        // lines.
        if (CSUtils.IsDebug())
            Debug.Log(strMsg);
        GlobalConfig.Instance.AddDebugString(strMsg + "\n");
    }

    /// <summary> CSPlayer 보상 정보 리턴 시 처리</summary>
    #region 보상정보 처리
    public void OnPresentInfoArrived(int length, params byte[] inputBuf)
    {
        // Clearing first means each packet replaces the previous set rather than adding to it.
        InitPresentReturnInfo();

        int offset = 0;
        // Each record is 16 bytes: four 32-bit integers (Order, Type, Val_1, Val_2) read with
        // BitConverter in machine byte order. A length of 32 yields records at offsets 0 and 16,
        // and the loop ends at 32.
        while (offset < length)
        {
            PresentReturnInfo info = new PresentReturnInfo();
            info.Order = BitConverter.ToInt32(inputBuf, offset);
            offset += 4;
            info.Type = BitConverter.ToInt32(inputBuf, offset);
            offset += 4;
            info.Val_1 = BitConverter.ToInt32(inputBuf, offset);
            offset += 4;
            info.Val_2 = BitConverter.ToInt32(inputBuf, offset);
            offset += 4;
            OnAddPresentReturnInfo(info);
        }
    }

    private void InitPresentReturnInfo()
    {
        m_presentReturnInfo.Clear();
    }

    
    /// <summary>
    /// Appends one PresentReturnInfo with constructor defaults, so the list grows without any
    /// packet data.
    /// </summary>
    public void AddEmptyPresentReturnInfo()
    {
        
        OnAddPresentReturnInfo(new PresentReturnInfo());
    }
    
    /// <summary>
    /// Entries are not de-duplicated by Order; when two share an Order, FindPresentReturnInfo
    /// returns the earlier one.
    /// </summary>
    private void OnAddPresentReturnInfo(PresentReturnInfo returnInfo)
    {
        m_presentReturnInfo.Add(returnInfo);
    }
    public List<PresentReturnInfo> GetReturnInfoList()
    {
        // Returns the field itself, so the caller sees later packets refill it, and any edit the
        // caller makes changes this state.
        return m_presentReturnInfo;
    }

    public PresentReturnInfo FindPresentReturnInfo(long order)
    {
        // A linear scan that returns the first entry whose Order equals the argument. It returns
        // null when nothing matches, including when the list is empty.
        for (int count = 0, max = m_presentReturnInfo.Count; count < max; count++)
        {
            PresentReturnInfo info = m_presentReturnInfo[count];
            if (info.Order == order)
                return m_presentReturnInfo[count];
        }
        return null;
    }
    #endregion


    #region 죄수 관리, 캐릭터 추방 

    //죄수 리스트 초기화
    public void ResetChatBanList()
    {
        myChatBanList.Clear();
    }

    //죄수 리스트 확인 
    public List<long> GetChatBanList()
    {
        return myChatBanList;
    }

    //죄수리스트에 추가 
    public bool OnAddChatBanList(long AID)
    {
        // An AID already present is rejected: the list stays unchanged and false is returned, so
        // each AID appears at most once.
        if (myChatBanList.Contains(AID) == false)
        {
            myChatBanList.Add(AID);
            return true;
        }
        return false;
    }

    //죄수 리스트에서 삭제 
    public bool DeleteChatBanList(long AID)
    {
        // Returns false when the AID is absent. Because adds never duplicate, one Remove takes the
        // AID out completely.
        if (myChatBanList.Contains(AID) == true)
        {
            myChatBanList.Remove(AID);
            return true;
        }
        return false;
    }

    //죄수 리스트에서 확인 
    public bool IsHavingChatBanID(long AID)
    {
        if (myChatBanList.Contains(AID) == true)
        {
            return true;
        }
        return false;
    }

    // 하마타면 유저의 리스트에서는 킥을 하지 못하게 수정
    public bool IsHavingChatBanID(long AID, long userType)
    {
        // The HAMATA user type always yields false, even when the AID is listed. Every other type
        // behaves like the one-argument overload.
        if (userType != (int)PlayerDataConst.USERTYPE.USERTYPE_HAMATA
                            && myChatBanList.Contains(AID) == true)
        {
            return true;
        }
        return false;
    }

    //받은 규칙위반 명단에서 죄수 찾기
    public long GetAIDByHavingChatBanName(string userName)
    {
        // Resolves each listed AID to a name through CSUsersInfo and returns the first AID whose
        // name equals userName under C#'s exact, case-sensitive string comparison.
        // GlobalVar.ErrorValue comes back when nothing matches or the list is empty.
        for (int count = 0, max = myChatBanList.Count; count < max; count++)
        {
            long AID = myChatBanList[count];
            string name = CSUsersInfo.Instance.GetPlayerName(AID);
            if (userName == name)
            {
                return AID;
            }
        }
        return GlobalVar.ErrorValue;
    }

    public void OnReceivedChatBanList(int length, params byte[] inputBuf)
    {
        int offset = 0;
        // The payload is a run of 4-byte integers in machine byte order, each widened to a long
        // AID, so a 12-byte payload adds up to three AIDs. The list is not cleared first: received
        // AIDs merge with those already held, and repeats are dropped by OnAddChatBanList.
        while (offset < length)
        {
            int AID = BitConverter.ToInt32(inputBuf, offset);
            offset += 4;
            OnAddChatBanList(AID);
        }
    }

    #endregion


    #region 근위병 관리 

    //근위병 리스트 초기화
    public void ResetRecommenderList()
    {
        m_RecommenderList.Clear();
    }

    //근위병 리스트 확인 
    public List<long> GetRecommenderList()
    {
        return m_RecommenderList;
    }

    //근위병 리스트 확인 
    public long GetRecommenderListCount()
    {

        // The int Count is widened to long on return.
        return m_RecommenderList.Count;
    }

    //근위병 리스트에 추가 
    public bool OnAddRecommenderList(long aID)
    {
        // Follows the same at-most-once rule as the chat-ban list and returns false on a repeat.
        if (m_RecommenderList.Contains(aID) == false)
        {
            m_RecommenderList.Add(aID);
            return true;
        }
        return false;
    }

    //근위병 리스트에서 삭제 
    public bool Deletem_RecommenderList(long aID)
    {
        // Returns false when the AID is absent. Otherwise it removes the single stored copy.
        if (m_RecommenderList.Contains(aID) == true)
        {
            m_RecommenderList.Remove(aID);
            return true;
        }
        return false;
    }

    //근위병 리스트에서 확인 
    public bool IsHavingm_RecommenderAID(long aID)
    {
        if (m_RecommenderList.Contains(aID) == true)
        {
            return true;
        }
        return false;
    }

    //받은 근위병 관리  명단에서 죄수 찾기
    public long GetAIDByHavingRecommenderName(string userName)
    {
        // The same name lookup as GetAIDByHavingChatBanName, run over the recommender list. It
        // likewise returns GlobalVar.ErrorValue on no match.
        for (int count = 0, max = m_RecommenderList.Count; count < max; count++)
        {
            long AID = m_RecommenderList[count];
            string name = CSUsersInfo.Instance.GetPlayerName(AID);
            if (userName == name)
            {
                return AID;
            }
        }
        return GlobalVar.ErrorValue;
    }
    public void OnReceivedRecommenderList(int length, params byte[] inputBuf)
    {
        // Steps through the payload 4 bytes per AID, the same layout as the chat-ban packet. It
        // also merges into the existing list rather than replacing it, and logs each AID in debug
        // builds.
        for (int offset = 0; offset < length; offset += 4)
        {
            int AID = BitConverter.ToInt32(inputBuf, offset);
            OnAddRecommenderList(AID);

            if (CSUtils.IsDebug())
                Debug.Log("AID: " + AID);
        }
    }
    #endregion


    #region 기타 자주 사용되는 체크들
    public bool Check_EnterOtherGuildAgit(long guildID)
    {
        // The count read under key 21197 selects one of three outcomes by comparing it with
        // AUTH_MIN and AUTH_MAX.
        long mySiegeWin = myPlayerInfoManager.GetPlayerData(0L, 21197L);
        long min = (long)LanvoTra.PlayerData.EnterGuildAgit.AUTH_MIN;
        long max = (long)LanvoTra.PlayerData.EnterGuildAgit.AUTH_MAX;
        long playerLevel = CSUsersInfo.Instance.GetPlayerLevel(0L);
        // Below AUTH_MIN, entry is allowed outright; this is the only path that returns true.
        if (mySiegeWin < min)
            return true;
        else if (mySiegeWin < max)
        {
            // Between the bounds, entry is refused and the message shows the remaining count and a
            // charge. With AUTH_MIN 2, AUTH_MAX 5 and a count of 3, restCount = 5 - 3 = 2 and cp =
            // (3 - 2 + 1) × ENTER_NEED_GCHARGE_PER_REMAIN, so the charge rises one unit for each
            // count past the minimum.
            long restCount = max - mySiegeWin;
            long cp =((mySiegeWin - min)+1)*(int)CostancValue.ENTER_NEED_GCHARGE_PER_REMAIN;
            MsgSystem.Instance.OnMsgSetKeyvalue("GAWSYS_ATTACK_RECHARGE", 0, 1, guildID, cp, restCount);
        }
        else
        {
            // At or above AUTH_MAX, only the out-of-chances message is shown before returning
            // false.
            MsgSystem.Instance.OnMsg("NSYS_ALREADY_OVER_CHANCE");
        }
        return false;
    }

    public long GetMaxReinforceLevel()
    {
        // A fixed enum constant widened to long; no player data is read.
        return (int)CostancValue.MAX_ITEM_TRANSCEND_LEVEL;
    }
    /// <summary>
    /// 자신의 보석 슬롯 갯수 가져오기 
    /// </summary>
    /// <returns></returns>
    public long GetMyJewelOrder()
    {
        // Reads key 21033 from the player info that the singleton returns for 0, passing the AID
        // constant as the first argument, instead of going through myPlayerInfoManager.
        return CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData((int)PlayerDataConst.USER.AID, 21033L);
    }
    /// <summary>
    /// 보석 슬롯 하나 추가하는데 드는 골드.
    /// </summary>
    /// <returns></returns>
    public long GetReqGoldJewelOrder()
    {
        // The cost is a base price plus a per-step increment times the value read under key 21176.
        // A value of zero or below leaves only the base; a value of 2 gives ADD_JEWEL_ORDER_COST +
        // 2 × PLUS_ADD_JEWEL_ORDER_COST.
        long jewelOrder = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData((int)PlayerDataConst.USER.AID, 21176L);
        long reqGold = (long)LanvoTra.CostancValue.ADD_JEWEL_ORDER_COST;

        if (jewelOrder > 0L)
        {
            reqGold += jewelOrder * (long)LanvoTra.CostancValue.PLUS_ADD_JEWEL_ORDER_COST;
        }
        return reqGold;
    }

    /// <summary>
    /// 보석 추가해서, 만들 수 있는 최대치 .
    /// </summary>
    /// <returns></returns>
    public long GetMyMaxJewelOrder()
    {
        long myMaxOrder = 0;

        long MyLevel = CSUsersInfo.Instance.GetPlayerLevel(0L);
        // Grows linearly with level: level 10 gives ORIGIN_JEWEL_ORDER + 10 ×
        // PLUS_JEWEL_ORDER_PER_LEVEL.
        myMaxOrder = (int)CostancValue.ORIGIN_JEWEL_ORDER + MyLevel * (int)CostancValue.PLUS_JEWEL_ORDER_PER_LEVEL;

        return myMaxOrder;
    }


    /// <summary>
    /// Origin ID가 이동가능한지 알려줌.
    /// </summary>
    /// <returns></returns>
    public bool IsTradableCMD_OriginID(long CMD_OID)
    {
        // Tradable only when the table reports no lock and the CMD_REQ_TRADE column for this
        // origin ID is exactly zero. Any other value in that column, negative ones included,
        // blocks the trade.
        bool isLockLimit = CSVDataParser.Instance.IsLock_Commander(CMD_OID);
        long limitNum = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_TRADE", CMD_OID);
        if (isLockLimit == false && limitNum == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 장수 EID로 이동 가능한 지 판단
    /// </summary>
    /// <param name="CMD_EID"></param>
    /// <returns></returns>
    public bool IsTradableCMD_EID(long CMD_EID)
    {
        // Applies the same table checks as IsTradableCMD_OriginID to the owned commander's origin
        // ID, with two extra gates: the commander must report itself usable and must not be a
        // packing commander. An unusable commander returns false without any table lookup.
        Commander Temp_Commander = GetCommander(CMD_EID);
        if (Temp_Commander.IsUsable())
        {
            long CMD_OID = Temp_Commander.GetOriginCMDID();
            bool isLockLimit = CSVDataParser.Instance.IsLock_Commander(CMD_OID);
            long limitNum = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_REQ_TRADE", CMD_OID);
            if (isLockLimit == false && limitNum == 0)
            {
                if (Temp_Commander.IsPackingCommander())
                    return false;

                return true;
            }
        }
        return false;
    }

    #endregion


    #region 감시 중인 군주 관리
    public void ClearWatchedLordList()
    {
        m_watchedLordList.Clear();
    }

    /// <summary>
    /// Appends without looking for an existing entry with the same target, so repeated calls keep
    /// separate entries. The remove, update and lookup methods below act only on the first of them.
    /// </summary>
    public void AddWatchedLord(int targetAID, int autoAttack, int winCount = 0, int lossCount = 0)
    {
        WatchedLordInfo info = new WatchedLordInfo();
        info.TargetAID = targetAID;
        info.AutoAttack = autoAttack;
        info.WinCount = winCount;
        info.LossCount = lossCount;
        m_watchedLordList.Add(info);
    }

    public void RemoveWatchedLord(int targetAID)
    {
        // Removes only the first matching entry and stops. A target that is not listed leaves the
        // list untouched.
        for (int count = 0; count < m_watchedLordList.Count; count++)
        {
            if (m_watchedLordList[count].TargetAID == targetAID)
            {
                m_watchedLordList.RemoveAt(count);
                return;
            }
        }
    }

    public void SetWatchedLordAutoAttack(int targetAID, int autoAttack)
    {
        for (int count = 0; count < m_watchedLordList.Count; count++)
        {
            if (m_watchedLordList[count].TargetAID == targetAID)
            {
                // Assigning through the indexer changes the stored entry, because WatchedLordInfo
                // is a reference type; the null return in GetWatchedLordInfo relies on the same
                // fact.
                m_watchedLordList[count].AutoAttack = autoAttack;
                return;
            }
        }
    }

    public WatchedLordInfo GetWatchedLordInfo(int targetAID)
    {
        // Returns the first entry for the target, or null when none exists.
        for (int count = 0; count < m_watchedLordList.Count; count++)
        {
            if (m_watchedLordList[count].TargetAID == targetAID)
            {
                return m_watchedLordList[count];
            }
        }
        return null;
    }

    public List<WatchedLordInfo> GetWatchedLordList()
    {
        // Returns the live list, so callers' changes act directly on this state.
        return m_watchedLordList;
    }
    #endregion


    #region 채팅 채널
    public long CurChatChannelID
    {
        // Read-only; only SetCurChatChannel writes this field, which keeps the channel and its ID
        // in step.
        get { return _curChatChannelID; }
    }

    public ChatChannel CurChatChannel
    {
        get { return _curChatChannel; }
    }

    public void SetCurChatChannel(ChatChannel channel, long chaaneID)
    {
        // Stores both values with no validation; SetCheckChatChannel is the path that works out a
        // matching ID first.
        _curChatChannel = channel;
        _curChatChannelID = chaaneID;
    }

    public bool SetCheckChatChannel(ChatChannel channel)
    {
        // Every failure path below returns false before SetCurChatChannel runs, so on failure the
        // current channel stays as it was.
        long channelID = 0;
        switch (channel)
        {
            case ChatChannel.WORLD:
                // The world channel uses the fixed ID 1000, and whisper further down uses 999.
                channelID = 1000;
                break;
            case ChatChannel.AREA:
                // AREA and any channel not listed in the switch both take the value stored under
                // key 21008.
                channelID = myPlayerInfoManager.GetPlayerData(0L, 21008L);
                break;
            case ChatChannel.DUNGEON:
                // A dungeon channel needs a positive current dungeon channel ID; otherwise a
                // message is shown and false returned.
                if (CSDungeonChannelMgr.Instance.CurDunChannelID <= 0)
                {
                    MsgSystem.Instance.OnMsg("USERLOG_Dungeon_NoPlace", CSPlayer.Instance.GetAID());
                    return false;
                }
                channelID = CSDungeonChannelMgr.Instance.CurDunChannelID;
                break;
            case ChatChannel.GUILD:
                {
                    long guildID = LanvoTra.PlayerData.GuildManager.Instance.GetMyGuildID();
                    long myAID = CSPlayer.Instance.GetAID();
                    // The guild channel's ID is the guild ID itself, granted only when the duty
                    // check passes for the player's own AID.
                    if (LanvoTra.PlayerData.GuildManager.Instance.CheckGuildMemberDutyID(guildID, myAID))
                    {
                        channelID = guildID;
                    }
                    else
                    {
                        MsgSystem.Instance.OnMsg("USERLOG_Guild_Join_No", myAID);
                        return false;
                    }
                }
                break;
            case ChatChannel.NATION:
                {
                    long countryID = GetMyCountryID();
                    if (countryID == (int)CountryType.NONE_BELONG)
                    {
                        MsgSystem.Instance.OnMsg("CHATLOG_Country_NoChoice");
                        return false;
                    }
                    // The nation channel ID is the country ID plus 1000, so country 3 becomes
                    // 1003. A player without a country is stopped just above with a message.
                    channelID = countryID + 1000;
                }
                break;
            case ChatChannel.WHISPER:
                channelID = 999;
                break;
            default:
                channelID = myPlayerInfoManager.GetPlayerData(0L, 21008L);
                break;
        }
        SetCurChatChannel(channel, channelID);
        return true;
    }
    #endregion


    #region 로그인
    public void SetQuickLogin(string serverID)
    {
        int quickServerID = 0;
        // TryParse writes 0 to its output when parsing fails, so a non-numeric or empty serverID
        // stores 0 as the quick-login server.
        int.TryParse(serverID, out quickServerID);
        CSSecuritySocketPolicy.QuickLoginServerID = quickServerID;
    }

    public void OnRequestLogin(string encStr)
    {
        if (CSUtils.IsDebug())
            Debug.Log(" Called OnRequestLogin");

        // encStr is kept as myID only when the skip flag is set, and the login request is sent
        // only after ConnectLogin returns true. With the flag off, only a status string is
        // recorded.
        if (GlobalConfig.Instance.IsSkipLoginWindow)
        {
            myID = encStr;
            if (CSLoginConnector.Instance.ConnectLogin())
            {
                CSLoginConnector.Instance.RequestLogin();
            }
        }
        else
        {
            ResourceMgr.Instance.TempStatusStr = "ERROR IsSkipLoginWindow return false";
        }
    }

    public void OnNGWord(string resultstr)
    {
        // Passes the result string unchanged to the shared platform singleton; nothing is stored
        // here.
        Mobage.Instance.OnNGWord(resultstr);
    }

    public void OnBlackList(string resultstr)
    {
        // Forwards the blacklist result the same way, with no local handling.
        Mobage.Instance.OnBlackList(resultstr);
    }
    #endregion

    //---------------------------------------------------
    private void HighLightDesEquipUISub(string ctlName, bool IsHighLight)
    {
        // The troop window is looked up on every call. A missing window or control makes the call
        // do nothing.
        BitWindow Tempwin = MelbeTra.GUIManager.Instance.FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"));
        if (Tempwin != null)
        {
            BitBox desControl = Tempwin.GetControlByType<BitBox>(ctlName);
            if (desControl != null)
            {
                // Highlighting copies the control's active-state background into its normal state,
                // and clearing copies the focused-state background. Both looks therefore come from
                // the control's own style.
                if (IsHighLight)
                    desControl.Style.normal.background = desControl.Style.active.background;
                else
                    desControl.Style.normal.background = desControl.Style.focused.background;
            }
        }
    }
    //바운더리 표시해줬던 장비칸의 표시 격식을 되돌림.
    void DeHighLightDesEquipUI()
    {
        // Resets all twelve slot boxes, six equipment and six gem, whatever was highlighted
        // before.
        HighLightDesEquipUISub("5554_BOX_Weapon", false);
        HighLightDesEquipUISub("5554_BOX_Jewelry", false);
        HighLightDesEquipUISub("5554_BOX_Armor", false);
        HighLightDesEquipUISub("5554_BOX_Horse", false);
        HighLightDesEquipUISub("5554_BOX_Cape", false);
        HighLightDesEquipUISub("5554_BOX_Helmet", false);
        HighLightDesEquipUISub("5554_BOX_Gem_01", false);
        HighLightDesEquipUISub("5554_BOX_Gem_02", false);
        HighLightDesEquipUISub("5554_BOX_Gem_03", false);
        HighLightDesEquipUISub("5554_BOX_Gem_04", false);
        HighLightDesEquipUISub("5554_BOX_Gem_05", false);
        HighLightDesEquipUISub("5554_BOX_Gem_06", false);
    }
    // 해당 장비 아이템타입이 들어갈 수 있는 장수창의 장비칸을 바운더리 띄워서 보여줌.
    public void HighLightDesEquipUI(ItemType itemType)
    {
        BitWindow Tempwin = MelbeTra.GUIManager.Instance.FindGUIWindow(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/CommanderUI/5554_WIN_Troops"));
        if (Tempwin != null)
        {
            // When the window exists, it is first switched to the general tab before any box is
            // highlighted.
            BitToggle Disposition = Tempwin.GetControlByType<BitToggle>("5554_TAB_General");
            CmdDetailViewController2.Instance.SelectCmdDetailViewMenu(Disposition, true);
        }

        // At most one box is highlighted per item type, and unlisted types highlight nothing.
        // Highlights from earlier calls are not cleared here; DeHighLightDesEquipUI does that.
        switch (itemType)
        {
            case ItemType.WEAPON:		// 무기.
                HighLightDesEquipUISub("5554_BOX_Weapon", true);
                break;
            case ItemType.JEWELRY:		// 마구.
                HighLightDesEquipUISub("5554_BOX_Jewelry", true);
                break;
            case ItemType.ARMOR:		// 갑옷.
                HighLightDesEquipUISub("5554_BOX_Armor", true);
                break;
            case ItemType.HORSE:		// 말.
                HighLightDesEquipUISub("5554_BOX_Horse", true);
                break;
            case ItemType.CAPE:	        // 망토.
                HighLightDesEquipUISub("5554_BOX_Cape", true);
                break;
            case ItemType.HELMET:		// 투구.
                HighLightDesEquipUISub("5554_BOX_Helmet", true);
                break;
            case ItemType.WEAPON_GEM:
                HighLightDesEquipUISub("5554_BOX_Gem_01", true);
                break;
            case ItemType.JEWEL_GEM:
                HighLightDesEquipUISub("5554_BOX_Gem_02", true);
                break;
            case ItemType.ARMOR_GEM:
                HighLightDesEquipUISub("5554_BOX_Gem_03", true);
                break;
            case ItemType.HORSE_GEM:
                HighLightDesEquipUISub("5554_BOX_Gem_04", true);
                break;
            case ItemType.CAPE_GEM:
                HighLightDesEquipUISub("5554_BOX_Gem_05", true);
                break;
            case ItemType.HELMET_GEM:
                HighLightDesEquipUISub("5554_BOX_Gem_06", true);
                break;
            default:
                break;
        }
    }
    public bool IsThisDestinationable(BitControl desCtl)
    {
        // The target's name picks a branch, then the stored SourceContainer's name must contain
        // one of that branch's allowed source names. Most targets match by exact name;
        // 5361_BOX_SlotData and the three _BOX_Material families match by substring. A null
        // SourceContainer or an unlisted target yields false.
        string itemControlName = desCtl.name;
        if (IsEquipControlName(itemControlName) == true)
        {
            // An equipment slot accepts only drags that started in the gear list.
            if (SourceContainer != null && SourceContainer.name.Contains("5202_TXT_Gear") == true)//장비아이템을 자신에게 놓이려 함.(장수창 놨을 때 장비탈착)
            {
                return true;
            }
        }
        else if (itemControlName == "5202_TXT_Gear")
        {
            // The gear list accepts drags from an equipment slot and drags from itself.
            if (SourceContainer != null && IsEquipControlName(SourceContainer.name) == true)//장비아이템을 자신에게 놓이려 함.(장수창 놨을 때 장비탈착)
            {
                return true;
            }
            if (SourceContainer != null && SourceContainer.name.Contains("5202_TXT_Gear") == true)//소속 텍스트에 드랍(장비분류)
            {
                return true;
            }
        }
        else if (itemControlName == "5554_TST_Disposition")
        {
            // The disposition and support targets each accept drags from the general list, from
            // each other and from themselves.
            if (SourceContainer != null && SourceContainer.name.Contains("5554_TXT_General") == true)
            {
                return true;
            }
            if (SourceContainer != null && SourceContainer.name.Contains("5554_TST_Disposition") == true)
            {
                return true;
            }
            if (SourceContainer != null && SourceContainer.name.Contains("5554_TXT_DispositionSupport") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5554_TXT_DispositionSupport")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5554_TXT_General") == true)
            {
                return true;
            }
            if (SourceContainer != null && SourceContainer.name.Contains("5554_TST_Disposition") == true)
            {
                return true;
            }
            if (SourceContainer != null && SourceContainer.name.Contains("5554_TXT_DispositionSupport") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5554_TXT_Traning")
        {
            // Training and both card slots accept only drags from the general list.
            if (SourceContainer != null && SourceContainer.name.Contains("5554_TXT_General") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5554_PIC_Card_CMD_1")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5554_TXT_General") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5554_PIC_Card_CMD_2")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5554_TXT_General") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5366_BOX_Item")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5366_TXT_AllKind") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5362_BOX_ReqGem")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5362_TXT_KindOfGem") == true)
            {
                return true;
            }
        }
		else if (itemControlName == "5362_BOX_MythSlot")
		{
			if (SourceContainer != null && SourceContainer.name.Contains("5362_TXT_KindOfGem") == true)
			{
				return true;
			}
		}
		else if (itemControlName == "5362_BOX_ChangeResultItem")
		{
			if (SourceContainer != null && SourceContainer.name.Contains("5362_TXT_KindOfGem") == true)
			{
				return true;
			}
		}
        else if (itemControlName == "5362_BOX_SlotItem")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5362_TXT_MaterialItemList") == true)
            {
                return true;
            }
        }
        else if (itemControlName.Contains("5361_BOX_SlotData"))
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5361_TXT_KindOfCmd") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5361_BOX_ResultCmd")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5361_TXT_KindOfCmd") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5361_BOX_TranscendCol")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5361_TXT_KindOfCmd") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5361_BOX_MaterialCmdCol0")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5361_TXT_KindOfCmd") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5361_BOX_ReviveCol" || itemControlName == "5361_BOX_AwakeCol")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5361_TXT_KindOfCmd") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5361_BOX_RMaterialCmdCol0")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5361_TXT_KindOfCmd") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5361_BOX_AMaterialCmdCol0")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5361_TXT_KindOfCmd") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5577_BOX_GoodsData")
        {
            // The goods slot accepts either a commander list or an item list as the source.
            if (SourceContainer != null && SourceContainer.name.Contains("5577_TXT_CmdKind") == true)
            {
                return true;
            }
            if (SourceContainer != null && SourceContainer.name.Contains("5577_TXT_ItemKind") == true)
            {
                return true;
            }
        }
        else if (itemControlName == "5596_BOX_SlotItem")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5596_TXT_MaterialItemList") == true)
                return true;
        }
        else if (itemControlName == "5597_BOX_SlotItemOver")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5597_TXT_MaterialItemList") == true)
                return true;
        }
        else if (itemControlName.Contains("5516_BOX_Material"))
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5516_TXT_MyCmdList") == true)
                return true;
        }
        else if (itemControlName.Contains("5802_BOX_Material"))
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5802_TXT_MyCmdList") == true)
                return true;
        }
        else if (itemControlName.Contains("6010_BOX_Material"))
        {
            if (SourceContainer != null && SourceContainer.name.Contains("6010_TXT_MyCmdList") == true)
                return true;
        }
        else if (itemControlName == "5705_BOX_SlotItem")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5705_TXT_MaterialItemList") == true)
                return true;
        }
        else if (itemControlName == "5517_BOX_SlotItem")
        {
            if (SourceContainer != null && SourceContainer.name.Contains("5517_TXT_MaterialItemList") == true)
                return true;
        }

        return false;
    }
    public bool IsEquipControlName(string controlName)
    {
        // These are substring tests, so any name containing one of the six slot prefixes counts,
        // whatever follows it.
        if (controlName.Contains("5554_PIC_Jewelry") || controlName.Contains("5554_PIC_Armor") ||
            controlName.Contains("5554_PIC_Horse") || controlName.Contains("5554_PIC_Weapon") ||
            controlName.Contains("5554_PIC_Cape") || controlName.Contains("5554_PIC_Helmet"))
        {
            return true;
        }
        // The "5554_PIC_Gem_0" prefix matches every gem slot name from Gem_01 to Gem_09.
        if (controlName.Contains("5554_PIC_Gem_0"))
        {
            return true;
        }
            
        return false;
    }

    private void MakeNormalDragIcon(GameObject srcGo, BitControl srcContainer, int row, int column, UnityEngine.Texture2D dragimage)
    {
        string gpath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/UtilityUI/WIN_DragIcon");
        // Creates the drag icon window. If creation fails, it logs in debug builds and returns,
        // and no icon appears.
        BitWindow MyWindow = MelbeTra.GUIManager.Instance.AddGUIObject(gpath, 0L, 0L);
        if (MyWindow == null)
        {
            if (CSUtils.IsDebug())
                Debug.Log("MakeNormalDragIcon failed ");
            return;
        }

        // Click detection is turned off on the icon window itself.
        MyWindow.IsClickDetecting = false;

        // The controller lives on the window's parent GameObject, not on the window; the cast
        // expects that component to be present.
        CSDragIconController MyDrgaIconCtrl = (CSDragIconController)MyWindow.transform.parent.gameObject.GetComponent(typeof(CSDragIconController));

        // Negative half-size offsets centre the icon on the pointer: a 64 × 48 window gets offsets
        // of -32 and -24.
        MyDrgaIconCtrl.InitOffSet( - (long)MyWindow.Size.Width / 2L, -(long)MyWindow.Size.Height / 2L);
        MyDrgaIconCtrl.InitByMousePosition();

        BitDrawTexture dragIcon = MyWindow.GetControlByType<BitDrawTexture>("DragIcon");
        // The caller's texture is shown through the window's DragIcon control.
        dragIcon.Image = dragimage;
    }
}
