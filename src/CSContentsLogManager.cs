/*
 * Collects server log packets for the guild flag war and two chaos log kinds into paged
 * inventories, and turns a requested page back into display text. The OnReceive_Parsing methods
 * decode varint records from a byte buffer, join three small fields into a splitter-delimited text
 * and store each record with its other numbers in the PageDataInven for its ContentsLogType. The
 * string builders fetch a page, split the text back into typed log objects and append dated,
 * colored rich-text lines. Init must run first, since the inventories exist only after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LanvoTra;
using DralaTec;
using LanvoTra.PlayerData;
using UnityEngine;


public class CSContentsLogManager
{
    private static CSContentsLogManager _instance = null;

    /// <summary>
    /// One PageDataInven per log kind; only the three kinds added in Init exist, and indexer
    /// lookups for any other kind throw KeyNotFoundException.
    /// </summary>
    private Dictionary<ContentsLogType, PageDataInven> _contentsLogInvenDic = new Dictionary<ContentsLogType, PageDataInven>();

    /// <summary>
    /// Unity rich-text fragments wrapped around each chaos entry in MekeChaosLog; the leading
    /// marker is sized 27 on mobile and 18 otherwise.
    /// </summary>
    private readonly string _strLog_01 = GlobalConfig.Instance.IsMobile() ? "<size=27>`</size><color=#8ca064ff>" : "<size=18>`</size><color=#8ca064ff>";
    private readonly string _strLog_02 = " 「<color=#96f0c8ff>";
    private readonly string _strLog_03 = "</color>」";
    private readonly string _strLog_04 = "  · 「";
    private readonly string _strLog_05 = "」 「 ";
    private readonly string _strLog_06 = " 」";
    private readonly string _strLog_07 = " ";

    /// <summary>
    /// Created on first access without locking; once Release clears _instance, the next access
    /// returns a new manager whose dictionary is empty until Init runs again.
    /// </summary>
    public static CSContentsLogManager Instance
    {
        get
        {
            if (_instance == null) _instance = new CSContentsLogManager();
            return _instance;
        }
    }

    public void Init()
    {
        // Dictionary.Add throws ArgumentException if Init runs twice on the same instance.
        _contentsLogInvenDic.Add(ContentsLogType.GUILDFLAGWAR, new PageDataInven());
        _contentsLogInvenDic.Add(ContentsLogType.CHAOS_GUILD, new PageDataInven());
        _contentsLogInvenDic.Add(ContentsLogType.CHAOS_USER, new PageDataInven());
    }

    public void Release()
    {
        _contentsLogInvenDic.Clear();
        _contentsLogInvenDic = null;
        _instance = null;
    }

    /// <summary>
    /// CurPageNumber is reset to 1 and MaxPageCount recomputed by each parsing call.
    /// </summary>
    public void GetInven_PageNumber(ContentsLogType type, out int curPageNumber, out int maxPageNumber)
    {
        curPageNumber = _contentsLogInvenDic[type].CurPageNumber;
        maxPageNumber = _contentsLogInvenDic[type].MaxPageCount;
    }
    # region guild flag war

    /// <summary>
    /// Rebuilds GuildFlagWarLog objects from one page of the GUILDFLAGWAR inventory, chosen by the
    /// RequestPageType given to GetItemList.
    /// </summary>
    private List<GuildFlagWarLog> GetGuildFlagWarLogList(PageDataInven.RequestPageType type)
    {
        List<GuildFlagWarLog> list = new List<GuildFlagWarLog>();

        List<SortingData> dataList = _contentsLogInvenDic[ContentsLogType.GUILDFLAGWAR].GetItemList(type);

        string[] strSplit = { GlobalVar.UNITY_SPLITTER };
        for (int i = 0, count = dataList.Count; i < count; i++)
        {
            GuildFlagWarLog info = new GuildFlagWarLog();
            // The text holds LogType, Actor1 and Actor2 joined by GlobalVar.UNITY_SPLITTER during
            // parsing, so one pass of the inner loop reads the three fields in order and j then
            // steps past the end.
            string[] data = dataList[i].text.Split(strSplit, StringSplitOptions.None);

            for (int j = 0; j < data.Length; j++)
            {
                info.LogType = (int)CSVStream.GetInt(data[j]);
                info.Actor1 = (int)CSVStream.GetInt(data[++j]);
                info.Actor2 = (int)CSVStream.GetInt(data[++j]);
            }
            // The remaining fields come from the numeric slots AddData filled when the record was
            // parsed.
            info.ActionTime = dataList[i].KeyValue;
            info.FwarPoint = (int)dataList[i].par3;
            info.GuildIDFrom = dataList[i].par4;
            info.BuildingID = (int)dataList[i].par5;
            list.Add(info);
        }
        return list;
    }

    /// <summary>
    /// Appends one dated, colored line to strB. tempStrB and xxxList are scratch buffers reused by
    /// the caller across entries; they are emptied here, then filled with the localized template
    /// and its arguments, in placeholder order, for MakeString to substitute.
    /// </summary>
    void MekGuildFlagLog(GuildFlagWarLog info, ref StringBuilder strB, ref StringBuilder tempStrB, ref List<long> xxxList)
    {
        tempStrB.Length = 0;
        xxxList.Clear();

        ScriptNameType type;

        DateTime processTime = CSUtils.GetConvertedDateTimeFromLong(info.ActionTime);
        // Only month and day are shown, e.g. an action on March 5 prints "03-05".
        strB.Append(string.Format("{0:MM-dd}", processTime));

        if (info.LogType == 1)
        {
            strB.Append(" <color=#c0504dff>");
            tempStrB.Append(StringManager.Instance.GetString_KR(3900867)); //길드 계정 %s 이 %s 건물을 %d 점령 포인트로 점령 하였습니다.
            xxxList.Add(info.GuildIDFrom);
            xxxList.Add(info.Actor1);
            xxxList.Add(info.BuildingID + 1);
            xxxList.Add(info.FwarPoint);
        }
        else if (info.LogType == 2)
        {
            // For LogType 2, an Actor1 of 0 picks the text taking only Actor2 and the points; any
            // other Actor1 picks the three-argument text.
            if (info.Actor1 == 0)
            {
                strB.Append(" <color=#a84bc6ff>");
                tempStrB.Append(StringManager.Instance.GetString_KR(3900869)); //길드 계정 %s 이 길드 계정 %s 으로부터 본진을 %d 포인트를 탈취 당하였습니다.
                xxxList.Add(info.Actor2);
                xxxList.Add(info.FwarPoint);
            }
            else
            {
                strB.Append(" <color=#dcdc00ff>");
                tempStrB.Append(StringManager.Instance.GetString_KR(3900868));//길드 계정 %s 이 길드 계정 %s 으로부터 건물을 %d 포인트로 탈환당하였습니다.
                xxxList.Add(info.Actor1);
                xxxList.Add(info.Actor2);
                xxxList.Add(info.FwarPoint);
            }
        }
        else if (info.LogType == 3)
        {
            strB.Append(" <color=#4dacc6ff>");
            tempStrB.Append(StringManager.Instance.GetString_KR(3900866));//길드 계정 %s 이 자신의 건물을 %d 점령 포인트로 %s 에게 탈환당하였습니다.
            xxxList.Add(info.Actor1);
            xxxList.Add(info.GuildIDFrom);
            xxxList.Add(info.FwarPoint);
        }


        strB.Append(StringManager.Instance.MakeString(tempStrB.ToString(), xxxList, 0, 0, out type));

        strB.Append("</color>");
    }

    /// <summary>
    /// Entries are separated by line breaks with none after the last, e.g. three entries give two
    /// breaks.
    /// </summary>
    public string GetGuildFlagLog(PageDataInven.RequestPageType pageType)
    {
        StringBuilder strBuilder = new StringBuilder();
        StringBuilder tempStrB = new StringBuilder();
        List<long> xxxList = new List<long>();

        List<GuildFlagWarLog> _dataList = GetGuildFlagWarLogList(pageType);

        for (int i = 0; i < _dataList.Count; i++)
        {
            MekGuildFlagLog(_dataList[i], ref strBuilder, ref tempStrB, ref xxxList);
            if (i + 1 < _dataList.Count) strBuilder.AppendLine();
        }
        //clear
        tempStrB.Length = 0;
        // Setting Capacity to 0 after Length 0 releases the scratch buffer's storage.
        tempStrB.Capacity = 0;

        return strBuilder.ToString();
    }

    /// <summary>
    /// Preview built from the first page, capped at seven entries.
    /// </summary>
    public string GetGuildFlagShortLog()
    {
        StringBuilder strBuilder = new StringBuilder();
        StringBuilder tempStrB = new StringBuilder();
        List<long> xxxList = new List<long>();

        List<GuildFlagWarLog> _dataList = GetGuildFlagWarLogList(PageDataInven.RequestPageType.RPType_First);

        int max_Row = 7;

        for (int i = 0, count = _dataList.Count; i < count; i++)
        {
            if (i >= max_Row) break;

            MekGuildFlagLog(_dataList[i], ref strBuilder, ref tempStrB, ref xxxList);
            // The break follows every entry except the seventh, so three entries end with a break
            // while a full preview does not.
            if (i + 1 < max_Row) strBuilder.AppendLine();            
        }
        //clear
        tempStrB.Length = 0;
        tempStrB.Capacity = 0;

        return strBuilder.ToString();
    }

    /// <summary>
    /// Replaces the GUILDFLAGWAR inventory with the records in buffer, decoding length bytes from
    /// its start; returns at once if Init has not added the inventory.
    /// </summary>
    public void OnReceive_Parsing_GuildFlagWarLog(int length, byte[] buffer)
    {
        ContentsLogType logType = ContentsLogType.GUILDFLAGWAR;

        if (!_contentsLogInvenDic.ContainsKey(logType)) return;

        _contentsLogInvenDic[logType].ClearData();
        _contentsLogInvenDic[logType].OnePageItemCount = 22;

        _contentsLogInvenDic[logType].CurPageNumber = 1;

        // Maximum capacity 64: the three joined numbers and two splitters must fit, or Append
        // throws ArgumentOutOfRangeException.
        StringBuilder strBuilder = new StringBuilder(32, 64);
        int index = 0;
        int offSet = 0;

        while (length > 0)
        {
            // Each record gets its own CInputBuffer at the current offset; Length() after the
            // reads gives the bytes consumed, which advance offSet and shrink length until nothing
            // is left.
            CInputBuffer buff = new CInputBuffer(buffer, offSet);
            long xxx = buff.ReadVarint64();
            long var = buff.ReadVarint32();
            long val = buff.ReadVarint32();
            long val1 = buff.ReadVarint32();
            long val2 = buff.ReadVarint32();
            long row = buff.ReadVarint64();
            long syncTime = buff.ReadVarint64();
            long val3 = buff.ReadVarint32();
            strBuilder.Length = 0;
            strBuilder.Capacity = 0;
            strBuilder.Append(var);
            strBuilder.Append(GlobalVar.UNITY_SPLITTER);
            strBuilder.Append(val);
            strBuilder.Append(GlobalVar.UNITY_SPLITTER);
            strBuilder.Append(val1);
            if (CSUtils.IsDebug()) Debug.Log(xxx);
            // index keeps arrival order, starting at 0.
            _contentsLogInvenDic[logType].AddData(index, 0, strBuilder.ToString(), row, val2, syncTime, val3, SortingDataType.SDT_Normal, true);
            index++;
            offSet += buff.Length();
            length -= buff.Length();
        }
        // Integer form of rounding rows / per-page up: 45 rows give (44 / 22) + 1 = 3 pages, 44
        // rows give 2, and 0 rows give (-1 / 22) + 1 = 1 because C# division truncates toward
        // zero.
        _contentsLogInvenDic[logType].MaxPageCount = ((_contentsLogInvenDic[logType].GetRowSize() - 1) / _contentsLogInvenDic[logType].OnePageItemCount) + 1;
    }
    #endregion

    #region chaos

    /// <summary>
    /// Same decoding as the flag war list, for whichever chaos inventory contstype names; the text
    /// carries LogType, AtkAID and DefAID.
    /// </summary>
    private List<ChaosLog> GetChaosLogList(ContentsLogType contstype, PageDataInven.RequestPageType type)
    {
        List<ChaosLog> list = new List<ChaosLog>();

        List<SortingData> dataList = _contentsLogInvenDic[contstype].GetItemList(type);

        string[] strSplit = { GlobalVar.UNITY_SPLITTER };
        for (int i = 0, count = dataList.Count; i < count; i++)
        {
            ChaosLog info = new ChaosLog();
            string[] data = dataList[i].text.Split(strSplit, StringSplitOptions.None);

            for (int j = 0; j < data.Length; j++)
            {
                info.LogType = (int)CSVStream.GetInt(data[j]);  //1은 용건 공격성공, 2은 영웅 공격성공, 3는 영웅 공격실패 4은 용건 공격실패
                info.AtkAID = (int)CSVStream.GetInt(data[++j]); //공격자 aid
                info.DefAID = (int)CSVStream.GetInt(data[++j]); //방어자 aid
            }
            info.ActionTime = dataList[i].KeyValue; //서버 시간.
            info.TargetID = dataList[i].par3; //길드 아이디
            info.GainPoint = (int)dataList[i].par4; //순수 득점.
            info.StealPoint = (int)dataList[i].par5; //탈취 득점.
            list.Add(info);
        }

        return list;
    }

    /// <summary>
    /// Writes one entry as two lines: date, highlighted player name and action first, then target
    /// guild name, the other player and the result. Returns GetGuildName's result for TargetID,
    /// which decides what GetString_ChaosLog records.
    /// </summary>
    bool MekeChaosLog(ChaosLog info, ref StringBuilder strB) //return bool 길드이면 true
    {
        string targetGuildName;
        //먼저 guild 정보를 확인해봐야한다.                
        bool removeGuildName = LanvoTra.PlayerData.GuildManager.Instance.GetGuildName(info.TargetID, out targetGuildName);
        DateTime dt = CSUtils.GetConvertedDateTimeFromLong((long)info.ActionTime);

        strB.Append(_strLog_01);
        strB.Append(string.Format("{0:MM-dd}", dt));
        strB.Append(_strLog_02);

        // Cases 1 and 2 lead with the attacker, cases 3 and 4 with the defender. Only case 1
        // (GainPoint plus StealPoint, e.g. 30 + 12 prints 42) and case 4 (StealPoint alone) print
        // points; any other LogType leaves just the date prefix.
        switch (info.LogType)
        {
            //길드전 : %s 이 %d 길드의 %s 거점을 스틸했다. 
            case 1:
                {
                    strB.Append(CSUsersInfo.Instance.GetPlayerName(info.AtkAID));
                    strB.Append(_strLog_03);
                    strB.AppendLine(StringManager.Instance.GetString_KR(3901049));
                    strB.Append(_strLog_04);
                    strB.Append(targetGuildName);
                    strB.Append(_strLog_05);
                    strB.Append(CSUsersInfo.Instance.GetPlayerName(info.DefAID));
                    strB.Append(_strLog_06);
                    strB.Append(StringManager.Instance.GetString_KR(3901043));
                    strB.Append(_strLog_07);
                    strB.Append(info.GainPoint + info.StealPoint);
                    strB.Append(StringManager.Instance.GetString_KR(3901044));
                }
                break;

            //길드전 : %s 이 %d 길드의 용병대를 끊었다. 
            case 2:
                {
                    strB.Append(CSUsersInfo.Instance.GetPlayerName(info.AtkAID));
                    strB.Append(_strLog_03);
                    strB.AppendLine(StringManager.Instance.GetString_KR(3901050));
                    strB.Append(_strLog_04);
                    strB.Append(targetGuildName);
                    strB.Append(_strLog_05);
                    strB.Append(CSUsersInfo.Instance.GetPlayerName(info.DefAID));
                    strB.Append(_strLog_06);
                    strB.Append(StringManager.Instance.GetString_KR(3901045));
                }
                break;

            //길드전 : % 길드의 %s 이 %d 이 용건을 스틸에 성공했다.
            case 3:
                {
                    strB.Append(CSUsersInfo.Instance.GetPlayerName(info.DefAID));
                    strB.Append(_strLog_03);
                    strB.AppendLine(StringManager.Instance.GetString_KR(3901051));
                    strB.Append(_strLog_04);
                    strB.Append(targetGuildName);
                    strB.Append(_strLog_05);
                    strB.Append(CSUsersInfo.Instance.GetPlayerName(info.AtkAID));
                    strB.Append(_strLog_06);
                    strB.Append(StringManager.Instance.GetString_KR(3901046));
                }
                break;

            //길드전 : % 길드의 %s 이 %d 용건을 스틸을 방어했다.
            case 4:
                {
                    strB.Append(CSUsersInfo.Instance.GetPlayerName(info.DefAID));
                    strB.Append(_strLog_03);
                    strB.AppendLine(StringManager.Instance.GetString_KR(3901052));
                    strB.Append(_strLog_04);
                    strB.Append(targetGuildName);
                    strB.Append(_strLog_05);
                    strB.Append(CSUsersInfo.Instance.GetPlayerName(info.AtkAID));
                    strB.Append(_strLog_06);
                    strB.Append(StringManager.Instance.GetString_KR(3901047));
                    strB.Append(_strLog_07);
                    strB.Append(info.StealPoint);
                    strB.Append(StringManager.Instance.GetString_KR(3901048));
                }
                break;
            default:
                break;
        }
        return removeGuildName;
    }


    /// <summary>
    /// Appends exactly one id to userAIDList per entry, in entry order, after whatever the list
    /// already holds, so it runs parallel to the entries.
    /// </summary>
    public string GetString_ChaosLog(ContentsLogType contstype, PageDataInven.RequestPageType pageType, ref List<long> userAIDList)
    {
        StringBuilder strBuilder = new StringBuilder();

        List<ChaosLog> _dataList = GetChaosLogList(contstype, pageType);

        for (int i = 0; i < _dataList.Count; i++)
        {
            bool isGuild = MekeChaosLog(_dataList[i], ref strBuilder);

            // On a true return, LogType 2 records DefAID and LogType 4 records AtkAID; every other
            // case, including a false return, records 0.
            if (isGuild)
            {
                if (_dataList[i].LogType == 2) userAIDList.Add(_dataList[i].DefAID);
                else if (_dataList[i].LogType == 4) userAIDList.Add(_dataList[i].AtkAID);
                else userAIDList.Add(0L);
            }
            else userAIDList.Add(0L);

            if (i + 1 < _dataList.Count) strBuilder.AppendLine();
        }

        return strBuilder.ToString();
    }

    /// <summary>
    /// Replaces the named chaos inventory, 10 entries per page for either type; types without an
    /// inventory are ignored.
    /// </summary>
    public void OnReceive_Parsing_ChoasLog(ContentsLogType type, int length, byte[] buffer)
    {
        if (!_contentsLogInvenDic.ContainsKey(type)) return;

        Debug.LogError("OnReceive_Parsing_ChoasLog " + type + " " + length + " " + buffer.Length);

        _contentsLogInvenDic[type].ClearData();
        _contentsLogInvenDic[type].OnePageItemCount = type == ContentsLogType.CHAOS_GUILD ? 10 : 10;
        _contentsLogInvenDic[type].CurPageNumber = 1;

        StringBuilder strBuilder = new StringBuilder(32, 64);
        int index = 0;
        int offSet = 0;

        // Record layout: LogType, attacker and defender ids as 32-bit varints, target id as
        // 64-bit, gain and steal points as 32-bit, then sync time as 64-bit; only the first three
        // go into the text.
        while (length > 0)
        {
            CInputBuffer buff = new CInputBuffer(buffer, offSet);

            int val = buff.ReadVarint32();
            int atkAID = buff.ReadVarint32();
            int defAID = buff.ReadVarint32();
            long targetID = buff.ReadVarint64();
            int gainPoint = buff.ReadVarint32();
            int stealPoint = buff.ReadVarint32();
            long syncTime = buff.ReadVarint64();
            strBuilder.Length = 0;
            strBuilder.Capacity = 0;
            strBuilder.Append(val);
            strBuilder.Append(GlobalVar.UNITY_SPLITTER);
            strBuilder.Append(atkAID);
            strBuilder.Append(GlobalVar.UNITY_SPLITTER);
            strBuilder.Append(defAID);

            _contentsLogInvenDic[type].AddData(index, 0, strBuilder.ToString(), syncTime, targetID, gainPoint, stealPoint, SortingDataType.SDT_Normal, true);
            index++;
            offSet += buff.Length();
            length -= buff.Length();
        }
        // Same page formula with 10 per page: 25 rows give (24 / 10) + 1 = 3.
        _contentsLogInvenDic[type].MaxPageCount = ((_contentsLogInvenDic[type].GetRowSize() - 1) / _contentsLogInvenDic[type].OnePageItemCount) + 1;
    }
    #endregion
}
