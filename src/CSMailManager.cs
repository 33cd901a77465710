#region SERVER_RELEASE
/// <summary>
/// 메일정보를 수신받고 표현한다
/// </summary>
#endregion

using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;
using System.Text;
using MelbeTra;

/// <summary>
/// Lazily created singleton that holds received mail keyed by GMB_EID, a paged view of those keys
/// in MailInven, and up to three commander IDs and three item EIDs picked for attaching. Mail
/// headers arrive through OnArrivedMailBasicInfo and bodies through OnArrivedMailDetailInfo. The
/// page view changes only when InitMailInven or InitMailInvenAndRefresh rebuilds it, so the paging
/// methods read the state of the last rebuild.
/// </summary>
public class CSMailManager
{
    private static CSMailManager instance = null;
    /// <summary>
    /// Nothing here clears instance, so ResetMailBasicInfo empties this same object rather than
    /// replacing it.
    /// </summary>
    public static CSMailManager Instance
    {
        get
        {
            if (instance == null)
                instance = new CSMailManager();

            return instance;
        }
    }

    private Dictionary<long, MailBasic_INFO> _mailBasicList = new Dictionary<long, MailBasic_INFO>();
    public Dictionary<long, MailBasic_INFO> MailBasicList
    {
        get { return _mailBasicList; }
        set { _mailBasicList = value; }
    }

    /// <summary>
    /// Largest GMB_EID in MailBasicList, recomputed by UpdateMaxMainEID after each header batch; it
    /// is 0 when the list is empty.
    /// </summary>
    private long _maxMainEID = 0;
    public long MaxMainEID
    {
        get{return _maxMainEID;}
        set{_maxMainEID=value;}
    }

    private bool _isRefreshMailList = false;
    public bool IsRefreshMailList
    {
        get{return _isRefreshMailList;}
        set{_isRefreshMailList=value;}
    }

    public void RefreshMailList()
    {
        long aLevel =  CSUsersInfo.Instance.GetPlayerLevel(0);

        // Mail loading is requested only at player level 10 or above; below that nothing is sent
        // and IsRefreshMailList keeps its old value.
        if(aLevel >= 10 ) //열려 있는 경우
        {
            Instance.IsRefreshMailList = true;
            CSGameConnector.Instance.RequestLoadMail();

        }
    }

    /// <summary>
    /// Starts from 0, so with no mail, or only EIDs of 0 or below, the result stays 0. Example:
    /// EIDs 12, 40 and 7 give 40.
    /// </summary>
    private void UpdateMaxMainEID()
    {
        MaxMainEID = 0;
        foreach(MailBasic_INFO aInfo in MailBasicList.Values)
        {
            if(MaxMainEID < aInfo.GMB_EID)
                MaxMainEID = aInfo.GMB_EID;
        }// 결과는 가장 큰놈찾기
    }
    /// <summary>
    /// Copied into MailInven by InitMailInven and also read directly by GetCurStartMailOrder and
    /// GetCurEndMailOrder; a change reaches the inventory only on the next rebuild.
    /// </summary>
    private int OnePageMailCount = 7;	//  클라이언트에서 관리
    private PageDataInven MailInven = new PageDataInven();

    public void ResetMailBasicInfo()
    {
        if (CSUtils.IsDebug())
            Debug.Log("ResetMailBasicInfo");

        // The keys are copied to a list first so the values are overwritten without enumerating
        // the dictionary being written to. After the clear, MailInven and MaxMainEID keep their
        // old contents while the GUI mail alarm is switched off.
        foreach (long ID in new List<long>(MailBasicList.Keys))
        {
            MailBasicList[ID] = null;
        }
        MailBasicList.Clear();
        GUIManager.Instance.IsMailAlarmState = false;
    }

    /// <summary>
    /// 메일에 있는 아이템을 꺼내서 사용하려고 할때 사용.
    /// </summary>
    /// <param name="ItemEID">아이템의 EID</param>
    /// <returns>아이템 데이터</returns>
    public ItemComponent GetItemInfoFromMailByEID(long ItemEID)
    {
        ItemComponent tempItemComponent = null;
        // Mails are searched in dictionary enumeration order and the first one holding the EID
        // wins; null when no mail has it.
        foreach(MailBasic_INFO tempMail in MailBasicList.Values)
        {
            tempItemComponent = tempMail.GetItemByEID(ItemEID);
            if (tempItemComponent != null)
                return tempItemComponent;
        }

        return null;
    }
    /// <summary>
    /// 메일에 있는 커멘더를 꺼내서 사용하려고 할때 사용.
    /// </summary>
    /// <param name="CommanderID">커멘더의 EID</param>
    /// <returns>커멘더의 데이터</returns>
    public Commander GetCommanderInfoFromMailByEID( long CommanderID )
    {
        Commander tempCommander = null;
        // Matches on each commander's stored iID, not on the m_CommanderData key; null when no
        // mail holds it.
        foreach (MailBasic_INFO tempMail in MailBasicList.Values)
        {
            tempCommander = tempMail.GetCommanderByEID(CommanderID);
            if (tempCommander != null)
                return tempCommander;
        }

        return null;
    }
	
    public MailBasic_INFO GetMailBasicInfo(long GMB_EID)
    {
        // Null for an unknown EID; IsDeleteMail and OnArrivedMailDetailInfo use that as their
        // not-found signal.
        if (MailBasicList.ContainsKey(GMB_EID))
        {
            MailBasic_INFO tempInfoGet = (MailBasic_INFO)MailBasicList[GMB_EID];
            return tempInfoGet;
        }
        return null;
    }

    public void DeleteMail(long EID)
    {
        if (MailBasicList.ContainsKey(EID))
        {
            MailBasicList.Remove(EID);
            // Only an actual removal rebuilds the page view, and the current page is kept unless
            // it no longer exists. Example: on page 3 with 15 mails, deleting one leaves 14 mails
            // and 2 pages, so the view moves to page 2.
            InitMailInvenAndRefresh();
        }
    }

    public bool IsMail(long EID)
    {
        if (MailBasicList.ContainsKey(EID))
            return true;
        else
            return false;
    }

    private void AddMailBasicInfo(MailBasic_INFO info)
    {
        // A mail sent again replaces the stored object as a whole, so detail fields, commanders
        // and items set on the earlier object are no longer reached through MailBasicList.
        if ( MailBasicList.ContainsKey(info.GMB_EID ))
        {
            MailBasicList[ info.GMB_EID ] = info;
        }
        else
        {
            MailBasicList.Add( info.GMB_EID, info );
        }
    }

    public List<long> GetMailBasicInfoEIDList()
    {
        List<long> aList = new List<long>();

        // Only the keys of the RPType_Refresh list are kept; each key is a mail EID.
        List<SortingData> list = GetMailInven().GetItemList(PageDataInven.RequestPageType.RPType_Refresh);

        for (int i = 0, count = list.Count; i < count; ++i)
            aList.Add(list[i].KeyValue);

        // Sort then Reverse gives descending EIDs: keys 3, 9 and 5 come back as 9, 5 and 3.
        aList.Sort();
        aList.Reverse();

        return aList;
    }

    public List<MailBasic_INFO> GetMailBasicInfoList()
    {
        List<MailBasic_INFO> aList = new List<MailBasic_INFO>();

        List<SortingData> list = GetMailInven().GetItemList(PageDataInven.RequestPageType.RPType_Refresh);

        // Walks the inventory list from last to first without re-sorting, so the result is the
        // reverse of the inventory's order; keys whose mail has left MailBasicList are skipped, so
        // the result can be shorter than the list.
        for (int i = list.Count - 1; i >= 0; --i)
        {
            MailBasic_INFO tempInfoGet = GetMailBasicInfo(list[i].KeyValue);
            if (tempInfoGet != null)
            {
                aList.Add(tempInfoGet);
            }
        }
        return aList;
    }

    public List<long> GetMailBasicInfoAllList()
    {
        List<long> aList = new List<long>();

        // Same shape as GetMailBasicInfoEIDList but over RPType_AllList, again returned in
        // descending EID order.
        List<SortingData> list = GetMailInven().GetItemList(PageDataInven.RequestPageType.RPType_AllList);

        for (int i = 0, count = list.Count; i < count; ++i)
            aList.Add(list[i].KeyValue);

        aList.Sort();
        aList.Reverse();

        return aList;
    }

    public PageDataInven GetMailInven()
    {
        return MailInven;
    }

    //서버로부터 메일을 모두 수신했다면
    public void InitMailInven()
    {
        // Each mail's EID is both the sort key and the stored value; the other three slots are
        // zeros.
        StructSort tempGMBEIDSort = new StructSort();
        foreach ( MailBasic_INFO tempInfo in MailBasicList.Values )
        {
            tempGMBEIDSort.AddData(tempInfo.GMB_EID, tempInfo.GMB_EID, 0L, 0L, 0L);
        }

        //이제 정렬된 순서로 다시 load
        tempGMBEIDSort.Sort(false, false, false, false);
        // The old page data is dropped and the page reset to 1 before the sorted EIDs are added
        // back, one row per mail with row index counting from 0.
        MailInven.ClearData();
        MailInven.OnePageItemCount = OnePageMailCount; //한페이지 마다의 슬롯 수
        MailInven.CurPageNumber = 1; //1번 부터 (보통 게임 시작시 1로 초기화된다)

        int count = 0;
        for (int i = 0; i < tempGMBEIDSort.GetSize(); ++i)
        {
            LongSortingData tempOutData;
            tempGMBEIDSort.GetData(i, out tempOutData);
            MailInven.AddData(count, 0, tempOutData.KeyValue.ToString(), tempOutData.KeyValue, SortingDataType.SDT_Normal, true);
            ++count;
        }
        // Has to follow the loop so the row size includes every mail. 15 rows give 14 / 7 + 1 = 3
        // pages; 0 rows give 1 page, because -1 / 7 truncates to 0 in C#.
        MailInven.MaxPageCount = (MailInven.GetRowSize() - 1) / MailInven.OnePageItemCount + 1;
        tempGMBEIDSort.Reset();

    }
    public void InitMailInvenAndRefresh()
    {
        // The restored page number is clamped to the new MaxPageCount.
        int lastCurpage = (int)MailInven.CurPageNumber;
        // The page is read before this call because InitMailInven sets CurPageNumber back to 1;
        // without it every rebuild would land on the first page.
        InitMailInven();
        MailInven.CurPageNumber = Mathf.Min(lastCurpage, MailInven.MaxPageCount);
    }

    //토탈 메일 수
    public int GetTotalMailCount()
    {
        // Counts the dictionary rather than inventory rows, so it includes mails added since the
        // last InitMailInven.
        return MailBasicList.Count;
    }

    //현재 시작 번호
    public int GetCurStartMailOrder()
    {
        // First 1-based position on the current page: page 2 gives (2 - 1) * 7 + 1 = 8.
        int startNum = (MailInven.CurPageNumber - 1) * OnePageMailCount + 1;
        return startNum;
    }


    //현재 페이지를 체크해준다
    public int GetMailCurPage()
    {
        return MailInven.CurPageNumber;
    }
    //최대 몇페이지 있는지 체크
    public int GetMailMaxPage()
    {
        return MailInven.MaxPageCount;
    }


    //현재 읽고 있는 마지막 번호
    public int GetCurEndMailOrder()
    {
        // Last position is capped by the total: page 2 with 10 mails gives min(14, 10) = 10.
        int endNum = MailInven.CurPageNumber * OnePageMailCount;
        return Mathf.Min(endNum, GetTotalMailCount() );
    }


    public void UpdateMailArrow(BitWindow window, PageDataInven.RequestPageType type)
    {
        if (window == null)
            return;

        // The returned list is discarded before UpdateContents redraws the window.
        MailInven.GetItemList(type);
        MelbeTra.GUIManager.Instance.UpdateContents(window, 0, 0);

        // The left arrow is off on page 1 or below; the right arrow is off only when the page
        // equals MaxPageCount, so with a single page both are off.
        if(MailInven.CurPageNumber <= 1)
        {
            window.SetEnableControl<BitButton>("5557_BTN_MailArrowLeft", false);
        }
        else
        {
            window.SetEnableControl<BitButton>("5557_BTN_MailArrowLeft", true);
        }

        if(MailInven.CurPageNumber == MailInven.MaxPageCount)
        {
            window.SetEnableControl<BitButton>("5557_BTN_MailArrowRight", false);
        }
        else
        {
            window.SetEnableControl<BitButton>("5557_BTN_MailArrowRight", true);
        }
    }

    /// <summary>
    /// proto:5320번 받을 때 사용 (21101)
    /// </summary>
    /// <param name="length">들어오는 바이트길이</param>
    /// <param name="inputBuf">들어온 바이트</param>
    public void OnArrivedMailBasicInfo( int length, byte[] inputBuf )
    {
        int Offset = 0;
        int End = Math.Min(length, inputBuf.Length);
        // Each record is a 48-byte header (an 8-byte EID, six 4-byte ints for source, destination,
        // type, read, attached and title length, then 16 time bytes) followed by the title bytes.
        // End takes the smaller of length and the array size, and the checks below keep every read
        // within End.
        const int HeaderSize = 8 + 4 * 6 + 16;
        //메일은 하나가 아님. 10개가 될 수 있음.

        while( Offset < End )
        {
            // A partial header ends the batch; mails already parsed in this call stay added.
            if (End - Offset < HeaderSize)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("OnArrivedMailBasicInfo truncated header");
                break;
            }

            MailBasic_INFO tempInfo = new MailBasic_INFO();

            // BitConverter reads in the platform's byte order.
            tempInfo.GMB_EID = BitConverter.ToInt64(inputBuf, Offset);
            Offset += 8;

            tempInfo.GMB_SrcAID = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            tempInfo.GMB_DesAID = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            tempInfo.GMB_Type = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            tempInfo.GMB_Read = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            tempInfo.GMB_IsAttatched = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            tempInfo.GMB_TitleLength = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            byte[] a_byte = new byte[16];
            Array.Copy(inputBuf, Offset, a_byte, 0, 16);

            try
            {
                // If the 16 time bytes cannot be converted, the current synced time is used so the
                // mail is still stored.
                tempInfo.GMB_GetTime = CSPlayer.GetConvertedDateTime(16, a_byte);
            }
            catch
            {
                tempInfo.GMB_GetTime = CSPlayer.Instance.GetCurSyncTime();
                
                if(CSUtils.IsDebug())
                    Debug.Log("Exception OnArrivedMailBasicInfo ");
            }
            Offset += 16;

            // GMB_TitleLength counts bytes, not characters; a negative length or one running past
            // End stops the batch without adding this mail.
            if (tempInfo.GMB_TitleLength < 0 || tempInfo.GMB_TitleLength > End - Offset)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("OnArrivedMailBasicInfo invalid title length " + tempInfo.GMB_TitleLength);
                break;
            }

            // Decoded as UTF-16 (Encoding.Unicode), two bytes per character. Example: a 4-byte
            // title gives 2 characters and the record takes 48 + 4 = 52 bytes, so a 52-byte buffer
            // holds exactly one mail.
            tempInfo.GMB_Title = System.Text.Encoding.Unicode.GetString(inputBuf, Offset, tempInfo.GMB_TitleLength);
            Offset += tempInfo.GMB_TitleLength;

            AddMailBasicInfo(tempInfo); //새로운 메일 수신받음 (나중에 클릭하면 메일 세부사항 보냄)	
        }

        // Recomputed over the whole dictionary even when the batch broke off early. The page view
        // is not rebuilt here, so new mails appear in pages only after InitMailInven runs.
        UpdateMaxMainEID();
    }

    /// <summary>
    /// proto:5324번 받을 때 사용 (21107)
    /// </summary>
    /// <param name="MailID">메일의 EID</param>
    /// <param name="length">들어오는 바이트 길이</param>
    /// <param name="inputBuf">들어온 바이트</param>
    public void OnArrivedMailDetailInfo( long MailID, int length, params byte[] inputBuf )
    {
        int Offset = 0;

        // Only a mail already known from a header is filled in; an unknown MailID is only logged.
        MailBasic_INFO MailInfo = GetMailBasicInfo(MailID);
        if (MailInfo != null)
        {
            int End = Math.Min(length, inputBuf.Length);
            // The header is 36 bytes: an 8-byte EID, then seven 4-byte ints for silver, silver
            // check, read, three parameters and contents length.
            if (End < 8 + 4 * 7)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("OnArrivedMailDetailInfo truncated header " + MailID);
                return;
            }

            // The EID from the buffer overwrites GMB_EID while the dictionary key stays MailID.
            MailInfo.GMB_EID = BitConverter.ToInt64(inputBuf, Offset);
            Offset += 8;

            if (CSUtils.IsDebug())
                Debug.Log("NewMail Arrived EID " + MailInfo.GMB_EID);

            MailInfo.GMB_Silver = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            MailInfo.GMB_SilverCheck = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            MailInfo.GMB_Read = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            MailInfo.GMB_Par1 = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            MailInfo.GMB_Par2 = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            MailInfo.GMB_Par3 = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            MailInfo.GMB_ContentsLength = BitConverter.ToInt32(inputBuf, Offset);
            Offset += 4;

            // The fields above are already written when a bad contents length returns here, so the
            // mail keeps the new numbers without contents.
            if (MailInfo.GMB_ContentsLength < 0 || MailInfo.GMB_ContentsLength > End - Offset)
            {
                if (CSUtils.IsDebug())
                    Debug.Log("OnArrivedMailDetailInfo invalid contents length " + MailInfo.GMB_ContentsLength);
                return;
            }

            // Contents length is in bytes, decoded as UTF-16 like the title.
            MailInfo.GMB_Contents = System.Text.Encoding.Unicode.GetString(inputBuf, Offset, MailInfo.GMB_ContentsLength);
            Offset += MailInfo.GMB_ContentsLength;

        }
        else
        {
            if (CSUtils.IsDebug())
                Debug.Log("CriticalError 없는 편지 오픈 했는데 서버로 들어오지 못한 편지. " + MailID); //내부 버퍼에 없는 편지를 보내달라고하면..
        }
    }

    //받을 냥인애들
    private List<long> _cmdAttatchedList = new List<long>();
    /// <summary>
    /// Commander IDs chosen for attaching; AddCmdAttatchedList keeps at most three distinct IDs,
    /// but the setter accepts any list.
    /// </summary>
    public List<long> CmdAttatchedList
    {
        get { return _cmdAttatchedList; }
        set { _cmdAttatchedList = value; }
    }

    public void ResetCmdAttatchedList()
    {
        CmdAttatchedList.Clear();
    }

    public bool IsAlreadyAttatchedCmd(long CMDID)
    {
        if (CmdAttatchedList.Contains(CMDID))
        {
            return true;
        }

        return false;
    }

    public bool DeleteCmdAttatchedList(long CMDID)
    {
        if (IsAlreadyAttatchedCmd(CMDID))
        {
            CmdAttatchedList.Remove(CMDID);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false when three IDs are already held or this ID is present, and true only when it
    /// was added.
    /// </summary>
    public bool AddCmdAttatchedList(long CMDID)
    {
        //최대치 3개.
        if (CmdAttatchedList.Count >= 3)
            return false;

        //이미 넣어져 있다면 실패.
        if (IsAlreadyAttatchedCmd(CMDID) == true)
            return false;

        CmdAttatchedList.Add(CMDID);

        return true;
    }
    
    //받을 냥인애들
    private List<long> _itemAttatchedList = new List<long>();
    /// <summary>
    /// Item EIDs chosen for attaching, held to three distinct values by AddItemAttatchedList in the
    /// same way as the commander list.
    /// </summary>
    public List<long> ItemAttatchedList
    {
        get { return _itemAttatchedList; }
        set { _itemAttatchedList = value; }
    }


    public void ResetItemAttatchedList()
    {
        ItemAttatchedList.Clear();
    }

    public bool IsAlreadyAttatchedItem( long ItemEID )
    {
        if (ItemAttatchedList.Contains(ItemEID))
        {
            return true;
        }

        return false;
    }

    public bool DeleteItemAttatchedList( long ItemEID )
    {
        if ( IsAlreadyAttatchedItem(ItemEID) )
        {
            ItemAttatchedList.Remove(ItemEID);
            return true;
        }

        return false;
    }

    public bool AddItemAttatchedList( long ItemEID )
    {
        //최대치 3개.
        if (ItemAttatchedList.Count >= 3)
            return false;

        //이미 넣어져 있다면 실패.
        if (IsAlreadyAttatchedItem(ItemEID) == true)
            return false;

        ItemAttatchedList.Add(ItemEID);

        return true;
    }

    /// <summary>
    /// False for an unknown mail; otherwise CheckDeletable decides and may show a warning.
    /// </summary>
    public bool IsDeleteMail(long mailID)
    {
        MailBasic_INFO tempInfoGet = GetMailBasicInfo(mailID);

        if (tempInfoGet != null)
        {
            return tempInfoGet.CheckDeletable();
        }

        return false;
    }

    
    /// <summary>
    /// One mail: header fields from OnArrivedMailBasicInfo, detail fields from
    /// OnArrivedMailDetailInfo, three item slots and commanders keyed by ID. Attachments are
    /// collected one request at a time through SetRequestGetMailGoods, RequestGetMailGoodsAll and
    /// OnReceiveGetMailGoods.
    /// </summary>
    public class MailBasic_INFO
    {
        public MailBasic_INFO()
        {
            GMB_EID = 0;
            GMB_SrcAID = 0;
            GMB_DesAID = 0;
            GMB_Type = 0;
            GMB_Silver = 0;
            GMB_SilverCheck = 0;
            GMB_Par1 = 0;
            GMB_Par2 = 0;
            GMB_Par3 = 0;
            GMB_Read = 0;
            GMB_IsAttatched = 0;
            GMB_TitleLength = 0;
            GMB_ContentsLength = 0;
            IsHavingDetailInfo = false;
            MoveRequestCount = 0;
        }
        public bool IsHavingDetailInfo;
        public long GMB_EID;
        public int GMB_SrcAID;
        public int GMB_DesAID;
        public int GMB_Type;
        public int GMB_Silver;
        public int GMB_SilverCheck;
        public int GMB_Par1;
        public int GMB_Par2;
        public int GMB_Par3;
        public int GMB_Read;
        public int GMB_IsAttatched;
        public int GMB_TitleLength;
        public int GMB_ContentsLength;
        public int MoveRequestCount;


        public DateTime GMB_GetTime;
        public string GMB_Title;
        public string GMB_Contents;

        /// <summary>
        /// Keyed by the ID given to AddNewCommander, with no size limit here, although
        /// SetRequestGetMailGoods queues only the first three.
        /// </summary>
        public Dictionary<long, Commander> m_CommanderData = new Dictionary<long, Commander>();
        /// <summary>
        /// m_nextItemIndex is the item count; AddNewItem writes to the first empty slot.
        /// </summary>
        public ItemComponent[] m_ItemComponentData = new ItemComponent[3];
                
        private int m_nextItemIndex = 0;
        /// <summary>
        /// Only columns 0 to 2 are cleared. The count drops on every such call, whether or not the
        /// slot held an item, so it matches the filled slots only when an occupied column is
        /// cleared.
        /// </summary>
        public void DelteByColumn(int column)
        {
            if (0 <= column && column <= 2)
            {
                m_ItemComponentData[column] = null;
                --m_nextItemIndex;
            }
        }

        public ItemComponent GetItemByEID(long ItemEID)
        {
            // An EID of 0 or below returns null without searching.
            if (ItemEID > 0)
            {
                for (int i = 0, count = m_ItemComponentData.Length; i < count; ++i)
                {
                    ItemComponent tempIc = m_ItemComponentData[i];
                    if (tempIc != null)
                    {
                        long EID;
                        tempIc.GetData(ItemData.ItemVariable.iEID, out EID);

                        if (ItemEID == EID)
                        {
                            return tempIc;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 메일 안에 있는 커멘더 정보를 얻는다.
        /// </summary>
        /// <param name="commanderID">커멘더 EID</param>
        /// <returns>커멘더 정보</returns>
        public Commander GetCommanderByEID( long commanderID )
        {
            foreach (Commander tempCommander in m_CommanderData.Values)
            {
                long tempCommanderID;
                // Compares the commander's stored iID, which need not equal the key it was added
                // under.
                tempCommander.GetData(CommanderData.CommanderVariable.iID, out tempCommanderID);
                if (tempCommanderID == commanderID)
                {
                    return tempCommander;
                }
            }
            return null;
        }

        /// <summary>
        /// Queued IDs for attachment requests, one per slot; -1 marks a slot that is empty or
        /// already requested.
        /// </summary>
        private long[] arrMailReqeustCmd = new long[3];
        private long[] arrMailReqeustItem = new long[3];

        /// <summary>
        /// Matches the item type ID (iItemID), unlike GetItemByEID, which matches iEID; returns an
        /// empty list when none match.
        /// </summary>
        public List<ItemComponent> GetItems(long ItemID)
        {
            List<ItemComponent> items = new List<ItemComponent>();

            for (int i = 0, count = m_ItemComponentData.Length; i < count; ++i)
            {
                ItemComponent tempIc = m_ItemComponentData[i];
                if (tempIc != null)
                {
                    long iID;
                    tempIc.GetData(ItemData.ItemVariable.iItemID, out iID);

                    if (ItemID == iID)
                    {
                        items.Add(tempIc);
                    }
                }
            }

            return items;
        }
        public int GetItemCount()
        {
            return m_nextItemIndex;
        }

        /// <summary>
        /// 아이템을 메일에 추가한다
        /// </summary>
        /// <param name="itemID"> 아이템의ID</param>
        /// <param name="DataList">임시 DataList</param>
        /// <param name="IsNew">새로운것이 만들어 졌는지 있는지 체크해준다</param>
        /// <param name="itemIndex">인덱스</param>
        /// <returns>아이템 ID를 이용해서 만든 아이템 정보</returns>
        public ItemComponent AddNewItem(long itemID, List<VarDataPair> DataList, out bool IsNew, out long itemIndex)
        {
            // itemID is compared with each item's iEID. A match is returned with IsNew false.
            // Otherwise a new component goes into the first empty slot, and a fourth new item
            // finds no empty slot in the 3-slot array and throws.
            itemIndex = 0L;
            IsNew = false;

            //해당 ID를 가진 아이템이 있으면 반환한다
            for (int i = 0, count = m_ItemComponentData.Length; i < count; ++i)
            {
                ItemComponent tempIc = m_ItemComponentData[i];
                if (tempIc != null)
                {
                    long iID;
                    tempIc.GetData(ItemData.ItemVariable.iEID, out iID);

                    if (itemID == iID)
                    {
                        return tempIc;
                    }
                }
            }

            //없으면 지정해서 다시 넣어주다
            ItemComponent newIc = new ItemComponent();
            // The new component is empty and gets no EID here. Unless the caller sets its iEID to
            // itemID, a later call with the same itemID will not find it and will take another
            // slot.
            m_ItemComponentData[Array.IndexOf(m_ItemComponentData, null)] = newIc;
            IsNew = true;
            ++m_nextItemIndex;

            return newIc;
        }

        /// <summary>
        /// Returns slot i as it stands, so a slot emptied by DelteByColumn gives null and later
        /// slots keep their positions; i outside 0 to 2 also gives null.
        /// </summary>
        public ItemComponent GetItemByOrder(int i)
        {
            for (int index = 0, count = m_ItemComponentData.Length; index < count; ++index)
            {
                if (i == index)
                {
                    return m_ItemComponentData[index];
                }
            }

            return null;
        }

        /// <summary>
        /// 캐릭터 정보를 삭제한다
        /// </summary>
        /// <param name="commanderID">캐릭터의 ID</param>
        /// <returns>일치하는 키({commanderID})가 있으면 트루 없으면 펄스를 반환한다</returns>
        public bool DeleteCommander( long commanderID )
        {
            if ( m_CommanderData.ContainsKey(commanderID))
            {
                m_CommanderData.Remove(commanderID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Position follows Dictionary enumeration, which is not a defined order, so an index names
        /// a commander only while the dictionary is unchanged.
        /// </summary>
        public Commander GetCommanderByOrder(int i)
        {
            int nOrderIter = 0;
            foreach (Commander commander in m_CommanderData.Values)
            {
                if (i == nOrderIter)
                {
                    return commander;
                }

                ++nOrderIter;
            }

            return null;
        }

        public int GetCommanderCount()
        {
            return m_CommanderData.Count;
        }

        public Commander GetCommander( long commanderID )
        {
            if (m_CommanderData.ContainsKey(commanderID))
                return m_CommanderData[commanderID];

            return null;
        }
        /// <summary>
        /// 캐릭터 정보를 추가한다
        /// </summary>
        /// <param name="commandID">추가할 캐릭터의 ID</param>
        /// <param name="IsNew">새로운거 추가하는건지/(트루-서버에서 전송받은정보/펄스-이미 가지고 있던 정보)</param>
        /// <returns>추가된 캐릭터 정보</returns>
        public Commander AddNewCommander(long commandID, out bool IsNew)
        {
            // An existing key returns the stored commander with IsNew false; otherwise an empty
            // Commander is stored under commandID and returned with IsNew true for the caller to
            // fill.
            if (m_CommanderData.ContainsKey(commandID))
            {
                IsNew = false;
                return GetCommander(commandID);
            }
            else
            {
                if (CSUtils.IsDebug())
                    Debug.Log("AddNewCommander  : " + commandID);

                Commander newCMD = new Commander();
                m_CommanderData.Add(commandID, newCMD);
                IsNew = true;
                return newCMD;
            }
        }

        /// <summary>
        /// Send Get Items Each
        /// </summary>    
        public void SetRequestGetMailGoods()
        {
            // Nothing is queued when CheckSlotCount refuses, and MoveRequestCount keeps its
            // previous value. Otherwise the first three commanders by order and item slots 0 to 2
            // are queued, with one request counted for each, plus one for a silver check and one
            // for silver. Example: one commander, two items and silver 500 with no check give 1 +
            // 2 + 1 = 4.
            if (CSPlayer.Instance.CheckSlotCount(GetCommanderCount(), GetItemCount()) == true)
            {
                MoveRequestCount = 0; //옮길 숫자

                for (int i = 0; i < 3; ++i)
                {
                    Commander tmp_cmd = GetCommanderByOrder(i);
                    if (tmp_cmd != null)
                    {
                        MoveRequestCount++;
                        arrMailReqeustCmd[i] = tmp_cmd.GetCMDID();
                    }
                    else
                    {
                        arrMailReqeustCmd[i] = -1;	//갖고 있지 않다.
                    }
                }
                for (int i = 0; i < 3; ++i)
                {
                    ItemComponent itemComponent = GetItemByOrder(i);
                    if (itemComponent != null)
                    {
                        MoveRequestCount++;
                        arrMailReqeustItem[i] = itemComponent.GetEID();
                    }
                    else
                    {
                        arrMailReqeustItem[i] = -1;
                    }
                }
                if (GMB_SilverCheck > 0)
                    MoveRequestCount++;
                if (GMB_Silver > 0)
                    MoveRequestCount++;
            }
        }

        /// <summary>
        /// 메일에 있는 모든 데이터를 찾아온다
        /// </summary>
        public void RequestGetMailGoodsAll()
        {
            //현재 요청할게 남아있다면
            if (MoveRequestCount > 0)
            {
                // Sends one request per call, in priority order: silver check, then silver, then
                // the first queued commander, then the first queued item. Money fields are not
                // cleared here; OnReceiveGetMailGoods clears them when the server answers, so the
                // money branch is chosen again until then.
                if (GMB_SilverCheck > 0) //유료 캐쉬를 받을 수 있다면
                {
                    CSGameConnector.Instance.SendRequestMoveAttatchedData(GMB_EID, (long)MAIL_RECV_TYPE.MAIL_TYPE_MONEY_CHECK, 0, 0);	//유료캐쉬
                }
                else if (GMB_Silver > 0) //무료 캐쉬를 받을 수 있다면
                {
                    CSGameConnector.Instance.SendRequestMoveAttatchedData(GMB_EID, (long)MAIL_RECV_TYPE.MAIL_TYPE_MONEY, 0, 0);
                }
                else
                {
                    for (int i = 0, count = arrMailReqeustCmd.Length; i < count; ++i)
                    {
                        if (arrMailReqeustCmd[i] >= 0)
                        {
                            CSGameConnector.Instance.SendRequestMoveAttatchedData(GMB_EID, (long)MAIL_RECV_TYPE.MAIL_TYPE_COMMANDER, arrMailReqeustCmd[i], i);
                            // Marking the slot -1 keeps the next call from sending the same
                            // commander again.
                            arrMailReqeustCmd[i] = -1;
                            return;
                        }
                    }
                    for (int i = 0, count = arrMailReqeustItem.Length; i < count; ++i)
                    {
                        if (arrMailReqeustItem[i] >= 0)
                        {
                            CSGameConnector.Instance.SendRequestMoveAttatchedData(GMB_EID, (long)MAIL_RECV_TYPE.MAIL_TYPE_ITEM, arrMailReqeustItem[i], i);
                            arrMailReqeustItem[i] = -1;
                            return;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 서버로부터 받아서 가지고 있다가 에청을 받은 후 처리
        /// </summary>
        /// <param name="type">MAIL_RECV_TYPE을 참고한다.</param>
        public void OnReceiveGetMailGoods(long type)
        {
            // Only the money types clear local state; commander and item replies just lower the
            // count. Each reply triggers the next request, so the four-request example above sends
            // silver, commander slot 0, item slot 0 and item slot 1, then stops when the count
            // reaches 0.
            if (type == (long)MAIL_RECV_TYPE.MAIL_TYPE_MONEY)
                GMB_Silver = 0;
            else if (type == (long)MAIL_RECV_TYPE.MAIL_TYPE_MONEY_CHECK)
                GMB_SilverCheck = 0;

            MoveRequestCount--;

            //메일에서 세부사항을 삭제하는 곳
            RequestGetMailGoodsAll();
        }

        public bool CheckDeletable()
        {
            // A reward-grade mail can be deleted with uncollected silver, while every other type
            // is blocked by either kind. Items or commanders left in the mail block deletion for
            // every type, and each refusal shows the delete warning.
            if (GMB_Type != (long)MailType.MT_REWARD_GRADE)
            {
                if (GMB_Silver > 0 || GMB_SilverCheck > 0)
                {
                    MsgSystem.Instance.OnMsg("MSYS_DELETE_WARNING");
                    return false;
                }
            }

            if (GetItemCount() > 0 || GetCommanderCount() > 0)
            {
                MsgSystem.Instance.OnMsg("MSYS_DELETE_WARNING");
                return false;
            }
            return true;
        }
    }

}
