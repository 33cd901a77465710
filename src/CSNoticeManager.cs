/*
 * Keeps the rolling notices shown as scrolling text, plus help text and four fixed chaos notices.
 * Set_Parsing_SGNotice fills a dictionary of notices with five text elements each, and
 * GetString_ScrollNotice hands out one element per call, moving through elements and then notices
 * via PlusScrollNoticeElementIndex and PlusScrollNoticeIndex. Finishing a notice or reaching a "-"
 * element switches IsScrollNotice off, after which calls hide the scrolling text and return null
 * until the flag is set again. Release drops the singleton, so the next Instance access builds a
 * new manager that needs Init.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using LanvoTra;
using LitJson;


public class CSNoticeManager
{
    private static CSNoticeManager _instance = null;

    private bool _isScrollNotice = false;
    private int  _scrollNoticeIndex;
    private int  _scrollNoticeEndIndex;
    private int  _scrollNoticeElementIndex;
    private int  _chaosNoticeEndIndex;

    private string _helpNotice;
    private string _helpLink;

    private Dictionary<int, string[]> _scrollNoticeDic = new Dictionary<int, string[]>();
    /// <summary>
    /// Every notice has exactly five elements, notice_01 to notice_05.
    /// </summary>
    private int _scrollNoticeElementEndIndex = 5;
    private string[] _arrChaosNotice = new string[4];
    
    public CSNoticeManager()
    {
    }
    public static CSNoticeManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new CSNoticeManager();
            return _instance;
        }
    }

    public bool IsScrollNotice
    {
        get { return _isScrollNotice; }
        set { _isScrollNotice = value; }
    }




    //멤버 함수
    public void Init()
    {
        if (CSUtils.IsDebug())
            Debug.Log("CSNoticeManager 초기화. 롤링공지 초기화");
        _scrollNoticeDic.Clear();
        ResourceMgr.Instance.DownloadSGNotices();
        IsScrollNotice = true;

        _arrChaosNotice[0] = StringManager.Instance.GetString_KR(3901028);
        _arrChaosNotice[1] = StringManager.Instance.GetString_KR(3901029);
        _arrChaosNotice[2] = StringManager.Instance.GetString_KR(3901030);
        _arrChaosNotice[3] = StringManager.Instance.GetString_KR(3901042);
        // Range end for GetString_ChaosNotice; it stays 0 until Init runs.
        _chaosNoticeEndIndex = _arrChaosNotice.Length;
    }

    public void Release()
    {
        IsScrollNotice = false;
        _scrollNoticeDic.Clear(); 
        _scrollNoticeDic = null;

        for (int i = 0; i < _chaosNoticeEndIndex; ++i)
            _arrChaosNotice[i] = null;

        _instance = null;
    }

    //REAL 롤링 공지
    public void Set_Parsing_SGNotice(byte[] bytes)
    {
        string notices = System.Text.Encoding.UTF8.GetString(bytes);
        string preamble = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
        // When the decoded text contains the UTF-8 byte order mark character, the first
        // preamble.Length characters are removed so a leading mark does not reach the JSON parser.
        if (notices.Contains(preamble))
        {
            notices = notices.Remove(0, preamble.Length);
        }

        JsonData jd_Notices = JsonMapper.ToObject(notices);

        // par_01 to par_03 are read only for the debug log.
        int par1 = (int)jd_Notices["par_01"];
        int par2 = (int)jd_Notices["par_02"];
        int par3 = (int)jd_Notices["par_03"];

        if (CSUtils.IsDebug())
            Debug.Log(par1 + " " + par2 + " " + par3);
        for (int i = 0; i < jd_Notices["notices"].Count; ++i)
        {
            JsonData jd_Notice = JsonMapper.ToObject(jd_Notices["notices"][i].ToJson());
            string[] tempNotices = new string[_scrollNoticeElementEndIndex];
            tempNotices[0] = jd_Notice["notice_01"].ToString();
            tempNotices[1] = jd_Notice["notice_02"].ToString();
            tempNotices[2] = jd_Notice["notice_03"].ToString();
            tempNotices[3] = jd_Notice["notice_04"].ToString();
            tempNotices[4] = jd_Notice["notice_05"].ToString();
            // The dictionary is not cleared here and Add throws on an index already present, so a
            // second parse needs the clear that Init does first.
            _scrollNoticeDic.Add(i, tempNotices);
        }
        jd_Notices.Clear();
        jd_Notices = null;
        _scrollNoticeIndex = 0;
        _scrollNoticeEndIndex = _scrollNoticeDic.Count;
        _scrollNoticeElementIndex = 0;
        IsScrollNotice = true;
    }

    public void Set_Parsing_SGHelp(byte[] bytes)
    {
        string help = System.Text.Encoding.UTF8.GetString(bytes);
        string preamble = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
        if (help.Contains(preamble))
        {
            help = help.Remove(0, preamble.Length);
        }

        JsonData jd_Help = JsonMapper.ToObject(help);

        _helpNotice = jd_Help["Notice"].ToString();
        _helpLink = jd_Help["Link"].ToString();
        jd_Help.Clear();
        jd_Help = null;
    }

    public void GetString_Help(out string notice, out string link)
    {
        notice = _helpNotice;
        link = _helpLink;
    }

    public string GetString_HelpLink()
    {
        return _helpLink;
    }

    public void PlusScrollNoticeIndex()
    {
        // Wraps to 0: with three notices, index 2 moves to 0. Switching IsScrollNotice off means
        // the next GetString_ScrollNotice call hides the text.
        _scrollNoticeIndex = _scrollNoticeIndex + 1 >= _scrollNoticeEndIndex ? 0 : _scrollNoticeIndex + 1;

        _scrollNoticeElementIndex = 0;
        IsScrollNotice = false;        
    }

    public void PlusScrollNoticeElementIndex()
    {
        // After the fifth element (index 4) the next notice begins.
        if (_scrollNoticeElementIndex + 1 >= _scrollNoticeElementEndIndex)
        {
            PlusScrollNoticeIndex();
            return;
        }
        ++_scrollNoticeElementIndex;
    }

    public string GetString_ScrollNotice()
    {
        if (IsScrollNotice == false)
        {
            CSNGUIManager.Instance.Set_Active_ScrollingText(NGUITextType.SCROLL_NOTICE, IsScrollNotice);
            return null;
        }
        if(_scrollNoticeDic.ContainsKey(_scrollNoticeIndex))
        {            
            string rollNotice = _scrollNoticeDic[_scrollNoticeIndex][_scrollNoticeElementIndex];
            // A "-" element ends the notice early: its remaining elements are skipped and null is
            // returned.
            if (rollNotice == "-")
            {
                PlusScrollNoticeIndex();
                return null;
            }            
            PlusScrollNoticeElementIndex();
            return rollNotice;
        }
        return null;
    }

    public string GetString_ChaosNotice()
    {
        // Unity's integer Range excludes the upper bound, so indices 0 to 3 are picked after Init.
        return _arrChaosNotice[UnityEngine.Random.Range(0, _chaosNoticeEndIndex)];
    }
}
