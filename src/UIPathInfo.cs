using System;
using System.Collections.Generic;

/// <summary>
/// Resolves GUI resource paths per server region and per device. Results are memoized, so the
/// server type and the device kind are assumed fixed for the process lifetime.
/// </summary>
public class UIPathInfo
{
    private static UIPathInfo _instance = null;    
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
    /// Prefixes whose "_Kor/" suffix is swapped for a regional one. The first prefix that matches
    /// wins, so more specific entries have to come before shorter ones that share a start.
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
        if (guiPath == null)
            return guiPath;

        // 한 번 계산 했던 GUI Path라면 바로 리턴 시키자
        string key = (GlobalConfig.Instance.IsMobile() ? "M:" : "P:") + guiPath;
        if(this._GuiPathDic.ContainsKey(key))
        {            
            return this._GuiPathDic[key];
        }

        if (!GlobalConfig.Instance.IsKoreaServer())
        {            
            ServerType country = GlobalConfig.Instance.GetServerType();

            foreach (string path_data in m_CountryPathList)
            {
                // Ordinal-style prefix test on the leading path_data.Length characters. A guiPath
                // shorter than the prefix simply does not match.
                if (String.Compare(guiPath, 0,path_data, 0, path_data.Length) == 0)
                {                    
                    // Strips the "_Kor/" suffix length, so "GUI/GUI_Kor/x" yields the stem
                    // "GUI/GUI". A region suffix is then inserted; other regions end up with no
                    // suffix at all.
                    int length = path_data.Length - _Kor.Length;
                    string result = guiPath.Substring(0, length);
                    if (country == ServerType.CHINA)
                        result = result.Insert(length, _Cha);
                    else if( country == ServerType.JAPAN || country == ServerType.JAPAN_TEST )
                        result = result.Insert(length, _Jpn);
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
            string result = guiPath.Substring(_GUIPath.Length, guiPathLength);
            
            guiPath = result.Insert(0, _GUIMobile);
        }

        // 딕셔너리 추가
        if(!this._GuiPathDic.ContainsKey(key))
        {
            this._GuiPathDic.Add(key, guiPath);
        }

        return guiPath;
    }

    //-----------------------------------------------------------------
    //PC or Mobile 분류에 따른 Path 전환
    public string GetConvertPathByPlatfrom(string strOriginPath)
    {
        if (_ConvertPathDic.ContainsKey(strOriginPath))
        {            
            return this._ConvertPathDic[strOriginPath];
        }

        string key = strOriginPath;
        strOriginPath = this.GetConvertPathByPlatfromNotDic(strOriginPath);

        if (!this._ConvertPathDic.ContainsKey(key))
        {
            this._ConvertPathDic.Add(key, strOriginPath);
        }

        return strOriginPath;
    }

    /// <summary>
    /// Only a leading "StartView" folder is remapped, and only on mobile. For example,
    /// "StartView/Logo" becomes "SmartStartView/Logo". A path without "/" is returned unchanged.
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
}
