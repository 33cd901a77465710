/*
 * Resolves resource paths for the current server region and platform. GetGUIPath rewrites a path
 * that starts with one of the region folders registered by InitGUIPath so that its "_Kor/" folder
 * matches the server's region. On mobile it then swaps a leading "GUI/" for "GUIMobile/", caching
 * each answer per platform. GetConvertPathByPlatfrom redirects a leading StartView folder to
 * SmartStartView on mobile and keeps its own cache. The constants at the end name windows by path
 * and controls by name.
 */
using System;
using System.Collections.Generic;

public class UIPathInfo
{
    /// <summary>
    /// Created on demand by Instance with no setup, so InitGUIPath must run before GetGUIPath;
    /// otherwise the region list is empty and no region rewriting happens.
    /// </summary>
    private static UIPathInfo _instance = null;    
    /// <summary>
    /// GetGUIPath checks these prefixes in list order and uses the first one that matches.
    /// </summary>
    List<string> m_CountryPathList = new List<string>();
    readonly string _Kor = "_Kor/";
    readonly string _Cha = "_Cha/";
    readonly string _Jpn = "_Jpn/";
    readonly string _GUIPath = "GUI/";
    readonly string _GUIMobile = "GUIMobile/";
    readonly string _StartView = "StartView";
    readonly string _SmartStartView = "SmartStartView/";

    // 속도 개선을 위해 추가
    private Dictionary<string, string> _GuiPathDic = new Dictionary<string, string>();
    /// <summary>
    /// Keyed by the original path alone, with no platform prefix.
    /// </summary>
    private Dictionary<string, string> _ConvertPathDic = new Dictionary<string, string>();


    public UIPathInfo()
    {

    }

    public static UIPathInfo Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new UIPathInfo();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Clearing first means a second call replaces the entries instead of duplicating them. Each
    /// entry must end in "_Kor/", because GetGUIPath cuts exactly that many characters off.
    /// </summary>
    public void InitGUIPath()
    {
        // global()은 _Kor을 붙인다.
        m_CountryPathList.Clear();
        m_CountryPathList.Add("GUI/CompulsoryGUI_Kor/");
        m_CountryPathList.Add("GUI/GUI_Kor/");
        m_CountryPathList.Add("CompulsoryTextBoard/TextBoard_Kor/");
        m_CountryPathList.Add("CompulsoryEffect_Kor/");
        m_CountryPathList.Add("Effect/CompulsoryEffect_Kor/");
    }

    //-----------------------------------------------------------------
    public string GetGUIPath(string guiPath)
    {
        // A null path is returned as null and is not cached.
        if (guiPath == null)
            return guiPath;

        // 한 번 계산 했던 GUI Path라면 바로 리턴 시키자
        string key = (GlobalConfig.Instance.IsMobile() ? "M:" : "P:") + guiPath;
        // The "M:" and "P:" prefixes keep each platform's results apart. The server type is not
        // part of the key, so a path resolved once keeps its region folder for the life of the
        // instance.
        if(this._GuiPathDic.ContainsKey(key))
        {            
            return this._GuiPathDic[key];
        }

        // Korea servers keep "_Kor/" paths as they are; only the mobile step below applies to
        // them.
        if (!GlobalConfig.Instance.IsKoreaServer())
        {            
            ServerType country = GlobalConfig.Instance.GetServerType();

            foreach (string path_data in m_CountryPathList)
            {
                // Prefix test comparing the first path_data.Length characters of guiPath with
                // path_data; a guiPath shorter than path_data cannot match.
                if (String.Compare(guiPath, 0,path_data, 0, path_data.Length) == 0)
                {                    
                    // Strips the "_Kor/" suffix length, so "GUI/GUI_Kor/x" yields the stem
                    // "GUI/GUI". A region suffix is then inserted; other regions keep "_Kor/".
                    int length = path_data.Length - _Kor.Length;
                    string result = guiPath.Substring(0, length);
                    // Regions other than China and the two Japan types get "_Kor/" back, which
                    // leaves the path as it was.
                    if (country == ServerType.CHINA)
                        result = result.Insert(length, _Cha);
                    else if( country == ServerType.JAPAN || country == ServerType.JAPAN_TEST )
                        result = result.Insert(length, _Jpn);
                    else
                        result = result.Insert(length, _Kor);
                    // Example on a Japan server: "GUI/GUI_Kor/Inven" matches "GUI/GUI_Kor/",
                    // length is 12 - 5 = 7, the stem "GUI/GUI" becomes "GUI/GUI_Jpn/", and Replace
                    // gives "GUI/GUI_Jpn/Inven". Replace changes every occurrence of path_data,
                    // not only the prefix.
                    guiPath = guiPath.Replace(path_data, result);
                    break;
                }
            }
        }

        //GUIPath가 Mobile Device인 경우 처리
        if( GlobalConfig.Instance.IsMobile() && guiPath.Length >= 5
            && String.Compare(guiPath, 0, _GUIPath, 0, _GUIPath.Length) == 0)
        {
            //변경
            int guiPathLength = guiPath.Length - _GUIPath.Length;
            // The Length >= 5 test means at least one character follows "GUI/". For example,
            // "GUI/GUI_Jpn/Inven" (17 characters) keeps the 13 after "GUI/" and becomes
            // "GUIMobile/GUI_Jpn/Inven"; non-region "GUI/" paths are converted the same way.
            string result = guiPath.Substring(_GUIPath.Length, guiPathLength);
            
            guiPath = result.Insert(0, _GUIMobile);
        }

        // 딕셔너리 추가
        if(!this._GuiPathDic.ContainsKey(key))
        {
            // Stores the result even when nothing was rewritten, so later calls for the same key
            // skip every check.
            this._GuiPathDic.Add(key, guiPath);
        }

        return guiPath;
    }

    //-----------------------------------------------------------------
    //PC or Mobile 분류에 따른 Path 전환
    public string GetConvertPathByPlatfrom(string strOriginPath)
    {
        // The key has no platform flag, unlike in GetGUIPath, so a cached entry is reused whatever
        // IsMobile returns later.
        if (_ConvertPathDic.ContainsKey(strOriginPath))
        {            
            return this._ConvertPathDic[strOriginPath];
        }

        // The key is taken before strOriginPath is reassigned, so the entry is stored under the
        // caller's original path.
        string key = strOriginPath;
        strOriginPath = this.GetConvertPathByPlatfromNotDic(strOriginPath);

        if (!this._ConvertPathDic.ContainsKey(key))
        {
            this._ConvertPathDic.Add(key, strOriginPath);
        }

        return strOriginPath;
    }

    /// <summary>
    /// Only the first folder is compared, and exactly: on mobile "StartView/Logo" becomes
    /// "SmartStartView/Logo", while "StartViewX/Logo" or a bare "StartView" with no slash comes
    /// back unchanged. Off mobile, every path is returned as given.
    /// </summary>
    public string GetConvertPathByPlatfromNotDic(string strOriginPath)
    {
        //Mobile인 경우에만. Mobile은 StartView가 Intro에서만 사용 되기 때문에
        //apk파일 압축시 그 이외 폴더들은 모두 압축 되도록 수정
                
        if (GlobalConfig.Instance.IsMobile() == true)
        {
            int nSeparatorPos = strOriginPath.IndexOf("/");
            if (nSeparatorPos != -1)
            {
                string strFolderName = strOriginPath.Substring(0, nSeparatorPos);
                string strGuiPath = strOriginPath.Substring(nSeparatorPos + 1);
                if (strFolderName == _StartView)
                {
                    strOriginPath = _SmartStartView + strGuiPath;
                }
            }
        }

        return strOriginPath;
    }

    // Window paths and control names. Those marked * are not written out elsewhere in the code
    // and follow the window's naming; the rest are the names the code uses.
    const string _Chat = "GUI/CompulsoryGUI/ChattingUI/", _HUD = "GUI/CompulsoryGUI/HUDMainUI/", _Dun = "GUI/UIDungeon/",
        _Battle = "GUI/CompulsoryGUI/BattleUI/";
    /// <summary>
    /// Every piece is const, so each concatenation is folded into one string at compile time, and
    /// the fields can be used where constants are required, such as switch cases.
    /// </summary>
    public const string PATH5101_WIN_CHATINGOUTPUT = _Chat + "5101_WIN_ChatingOutput",
        PATH5102_WIN_CHATINGBANUSER = _Chat + "5102_WIN_ChatingBanUser", // *
        PATH5103_WIN_CHATINGOUTPUTONELINE = _Chat + "5103_WIN_ChatingOutputOneLine",
        PATH5119_WIN_CHATINGBANINPUT = _Chat + "5119_WIN_ChatingBanInput", // *
        PATH5550_WIN_CHATINGCHANNEL = _Chat + "5550_WIN_ChatingChannel", // *
        PATH5107_WIN_PROFILE = _HUD + "5107_WIN_Profile", PATH5134_WIN_MAINDECO_BOTTOM = _HUD + "5134_WIN_MainDeco_Bottom",
        PATH5172_WIN_GWARCHAT = "GUI/HUDGWar/5172_WIN_GWarChat", PATH5522_WIN_DUNGEONMODE = _Dun + "5522_WIN_DungeonMode",
        PATH5523_WIN_PRIVATEDUNGEON = _Dun + "5523_WIN_PrivateDungeon", PATH5524_WIN_COMBIWAITINGROOM = _Dun + "5524_WIN_CombiWaitingRoom",
        PATH5525_WIN_COMBICREATEROOM = _Dun + "5525_WIN_CombiCreateRoom", PATH5526_WIN_COMBIJOINROOM = _Dun + "5526_WIN_CombiJoinRoom";
    /// <summary>
    /// Control names carry no folder prefix, unlike the PATH constants above.
    /// </summary>
    public const string NAME5100_BTN_SELECTCHANNEL = "5100_BTN_SelectChannel", NAME5100_TXF_CHATIN = "5100_TXF_ChatIn",
        NAME5101_TAB_GUILD = "5101_TAB_Guild", NAME5101_TAB_WHISPER = "5101_TAB_Whisper",
        NAME5101_BOX_GUILDALARM = "5101_BOX_GuildAlarm", NAME5101_BOX_WHISPERALARM = "5101_BOX_WhisperAlarm", // *
        NAME5102_TXT_BANUSERLIST = "5102_TXT_BanUserList", NAME5102_LBL_USERCOUNT = "5102_LBL_UserCount", // *
        NAME5107_BOX_WHISPERALARM = "5107_BOX_WhisperAlarm", NAME5119_TXF_INPUT = "5119_TXF_Input", // *
        NAME5134_BOX_WHISPERALARM = "5134_BOX_WhisperAlarm", NAME5172_BOX_WHISPERALARM = "5172_BOX_WhisperAlarm", // *
        NAME5523_BTN_CHARGECOMPEN = "5523_BTN_ChargeCompen", NAME5523_GRP_DUNGEONINFO = "5523_GRP_DungeonInfo",
        NAME5523_GRP_DUNGEONRANK = "5523_GRP_DungeonRank", NAME5523_GRP_RANKDESC = "5523_GRP_RankDesc",
        NAME5523_LBL_COMPENSCOUNT = "5523_LBL_CompensCount", // *
        NAME5523_LST_DUNGEONLIST = "5523_LST_DungeonList", NAME5523_TAB_DUNRANK = "5523_TAB_DunRank",
        NAME5523_TAB_PRIVATEDUN = "5523_TAB_PrivateDun", NAME5524_BTN_ARROWLEFT = "5524_BTN_ArrowLeft",
        NAME5524_BTN_ARROWRIGHT = "5524_BTN_ArrowRight", NAME5524_LBL_MARK = "5524_LBL_Mark", // *
        NAME5524_TGL_ROOMCHECKBOX = "5524_TGL_RoomCheckBox", NAME5524_TXT_ROOMLIST = "5524_TXT_RoomList",
        NAME5525_GRP_DUNGEONINFO = "5525_GRP_DungeonInfo", // *
        NAME5525_TXF_SUBJECTCONTS = "5525_TXF_SubjectConts", NAME5526_BTN_BANISHMENT = "5526_BTN_Banishment",
        NAME5526_BTN_MULTISTART = "5526_BTN_MultiStart", NAME5526_BTN_START = "5526_BTN_Start",
        NAME5526_BTN_WHISPER = "5526_BTN_Whisper", NAME5526_TXT_USERLIST = "5526_TXT_UserList",
        NAME5526_GRP_ROOMINFO = "5526_GRP_RoomInfo", NAME5526_TXT_CMD = "5526_TXT_Cmd", NAME5526_TXT_CMD_SUPPORT = "5526_TXT_Cmd_Support"; // *

    /// <summary>
    /// UI_5172_WIN_GWarChat reuses PATH5172_WIN_GWARCHAT, so both hold the same string; every other
    /// entry except the quest achievement window builds on the _Battle folder.
    /// </summary>
    public static class UI_TYPE
    {
        public const string UI_5172_WIN_GWarChat = PATH5172_WIN_GWARCHAT, UI_5173_WIN_LeftSupport = _Battle + "5173_WIN_LeftSupport",
            UI_5174_WIN_RightSupport = _Battle + "5174_WIN_RightSupport", UI_5479_WIN_ActSequnce = _Battle + "5479_WIN_ActSequnce",
            UI_5485_WIN_BattleCount = _Battle + "5485_WIN_BattleCount", UI_5487_WIN_BattleNumber = _Battle + "5487_WIN_BattleNumber",
            UI_5488_WIN_Left_Disposition = _Battle + "5488_WIN_Left_Disposition",
            UI_5489_WIN_Right_Disposition = _Battle + "5489_WIN_Right_Disposition",
            UI_5566_WIN_LeftCmdStart = _Battle + "5566_WIN_LeftCmdStart", UI_5567_WIN_RightCmdStart = _Battle + "5567_WIN_RightCmdStart", // *
            UI_5751_WIN_AchieveCompenUI = "GUI/CompulsoryGUI/QuestUI/5751_WIN_AchieveCompenUI",
            UI_WIN_BattleAspect = _Battle + "WIN_BattleAspect", UI_WIN_TBattleField = _Battle + "WIN_TBattleField", // *
            UI_WIN_TBattleGroup_InBattleCmd = _Battle + "WIN_TBattleGroup_InBattleCmd",
            UI_WIN_TBattleGroup_InBattleEnemy = _Battle + "WIN_TBattleGroup_InBattleEnemy",
            UI_WIN_TBattlePortrait_Cmd = _Battle + "WIN_TBattlePortrait_Cmd", UI_WIN_TBattlePortrait_Enemy = _Battle + "WIN_TBattlePortrait_Enemy",
            UI_WIN_TBattleTurnInfo = _Battle + "WIN_TBattleTurnInfo";
    }
    /// <summary>
    /// These small nested classes group further names by control kind: buttons, a label and a
    /// toggle.
    /// </summary>
    public static class UI_BUTTON { public const string UI_5479_BTN_Speed01 = "5479_BTN_Speed01", UI_5479_BTN_Speed02 = "5479_BTN_Speed02"; }
    public static class UI_LABEL { public const string UI_5485_LBL_Count = "5485_LBL_Count"; }
    public static class UI_TOGGLE { public const string WIN_TBattleTurnInfo_WIN_TGL_Entrust = "WIN_TGL_Entrust"; }
    public static class UIPath { public const string HUD_GWAR_CENTER = "GUI/HUDGWar/5165_WIN_CenterGWarStart"; } // * the window DeleteCenterGWarStart closes
}
