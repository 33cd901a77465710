using System.Collections.Generic;
using UnityEngine;

public class UniWebDemo
{
    static UniWebDemo instance = null;

    public enum UniWebOpenOption
    {
        UniWeb_ReqLoginPage,

        UniWeb_AutoLoginPage,

        UniWeb_NoticePage,

        UniWeb_RechargeNoticePage,
    }

    private UniWebView _webView;
    string _errorMessage;

    static public UniWebDemo Instance
    {
        get 
        {
            if (instance == null)
            {
                instance = new UniWebDemo();
            }

            return instance;
        }
    }

    /// <summary>
    /// OnWebViewShouldClose compares this to decide whether the login selection window opens again
    /// after the view closes.
    /// </summary>
    UniWebOpenOption _lastReqLoginType_SaveAccount;

    public void Init()
    {        
        LoadWebViewObject();
    }

    public void CleanData()
    {
        if (_webView == null)
            return;
    }

    /// <summary>
    /// GameObject.Find sees only active objects; when one named "WebView" is found, its existing
    /// component is reused instead of a second one being added.
    /// </summary>
    private void LoadWebViewObject()
    {
        GameObject webViewObject = GameObject.Find("WebView");
        if (webViewObject == null)
            webViewObject = new GameObject("WebView");

        _webView = webViewObject.GetComponent<UniWebView>();
        if(_webView == null)
            _webView = webViewObject.AddComponent<UniWebView>();
    }

    public void OpenWebView(UniWebOpenOption openOption)
    {
    }

    void CloseWebView(UniWebView webView)
    {   
        Debug.Log("CloseWebView " + webView);
    }

    /// <summary>
    /// Dispatches on the parsed path. A message that failed to parse has a null path and matches no
    /// branch, and every message is logged at the end whatever its path.
    /// </summary>
    void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
    {       
        if (string.Equals(message.path, "login"))
        {            
            // The dictionary indexer throws KeyNotFoundException when the login message has no
            // GBICCP argument; the parser has already URL-unescaped the value.
            string gbiccp = message.args["GBICCP"];
            if (gbiccp != null)
            {
                CSPlayer.Instance.OnRequestLogin(gbiccp);
                MelbeTra.GUIManager.Instance.Delete_5157_WIN_LoginSelect();
                CloseWebView(webView);

                ResourceMgr.Instance.Check_ServerList();
            }            
        }
        else if (string.Equals(message.path, "loginerr"))
        {
            string errMsg = message.args["message"];
            MelbeTra.GUIManager.Instance.OpenNoticeWindow(errMsg);
            CloseWebView(webView);
        }
        else if (string.Equals(message.path, "open_url"))
        {
            string url = message.args["url"];
            Application.OpenURL(url);
            // open_url opens the link and then quits the application; open_url_new opens it and
            // keeps running.
            Application.Quit();
        }
        else if (string.Equals(message.path, "open_url_new"))
        {
            string url = message.args["url"];
            Application.OpenURL(url);
        }
        else if(string.Equals(message.path, "close"))
        {
            CloseWebView(webView);            
        }
        else if( CSUtils.IsDebug() )
        {
            // Unknown paths are echoed to the system chat only in debug builds.
            CSChatManager.Instance.Update_Chat(ChatType.SYSTEM, ChatChannel.DEFAULT, "OnReceivedMessage " + message.path);
        }        

        Debug.Log("OnReceivedMessage " + message.path);
    }

    public void CallJavaScript(string fnName, string strPar )
    {
        Debug.Log(_webView + "CallJavaScript " + fnName + " " + strPar);
        
        if (_webView == null)
            return;
    }

    /// <summary>
    /// Only the view this class manages is closed and answered with true; any other view gets
    /// false.
    /// </summary>
    bool OnWebViewShouldClose(UniWebView webView)
    {
        Debug.Log("OnWebViewShouldClose " + webView);
        if (webView == _webView)
        {
            CloseWebView(webView);

            if (_lastReqLoginType_SaveAccount == UniWebOpenOption.UniWeb_ReqLoginPage)
            {
                MelbeTra.GUIManager.Instance.Open_5157_WIN_LoginSelect();
            }

            return true;
        }
        return false;
    }

    /// <summary>
    /// Both orientations get the same insets: 5 on top, left and right, and half the screen height
    /// at the bottom, so a 1920-pixel-high screen gives a bottom inset of 960.
    /// </summary>
    UniWebViewEdgeInsets InsetsForScreenOreitation(UniWebView webView, UniWebViewOrientation orientation)
    {
        int totalHeight = (int)(UniWebViewHelper.screenHeight * 0.5f);
        if (orientation == UniWebViewOrientation.Portrait)
        {
            return new UniWebViewEdgeInsets(5, 5, totalHeight, 5);
        }
        else
        {
            return new UniWebViewEdgeInsets(5, 5, totalHeight, 5);
        }
    }

    void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
    {
    }

    public void ShowAlertInWebview(float time, bool first)
    {        
    }
}

public class UniWebView : MonoBehaviour
{
}

[System.Serializable]
public class UniWebViewEdgeInsets
{
    public int top;
    public int left;
    public int bottom;
    public int right;

    public UniWebViewEdgeInsets(int aTop, int aLeft, int aBottom, int aRight)
    {
        top = aTop;
        left = aLeft;
        bottom = aBottom;
        right = aRight;
    }

    /// <summary>
    /// Calls Equals on the left operand, so a null left side throws NullReferenceException, while a
    /// null right side makes the result false.
    /// </summary>
    public static bool operator ==(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
    {
        return inset1.Equals(inset2);
    }

    public static bool operator !=(UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2)
    {
        return !inset1.Equals(inset2);
    }

    /// <summary>
    /// Sums the four sides, so equal insets always hash alike, but different insets with the same
    /// total collide: (5,5,960,5) and (960,5,5,5) both hash from 975.
    /// </summary>
    public override int GetHashCode()
    {
        return (top + left + bottom + right).GetHashCode();
    }

    public override bool Equals(object obj)
    {
        // An exact type match is required, so a subclass instance never equals a base instance.
        if (obj == null || GetType() != obj.GetType())
            return false;

        UniWebViewEdgeInsets other = (UniWebViewEdgeInsets)obj;
        return
            top == other.top
            && left == other.left
            && bottom == other.bottom
            && right == other.right;
    }
}

/// <summary>
/// 为 UniWebView 提供帮助的一些方法。
/// Some helper methods which is for UniWebView to work.
/// </summary>
public class UniWebViewHelper 
{
    public static int screenHeight
    {
        get
        {
            return Screen.height;
        }
    }

    public static int screenWidth
    {
        get
        {
            return Screen.width;
        }
    }

    public static int screenScale
    {
        get
        {
            return 1;
        }
    }
    
    public static string streamingAssetURLForPath(string path)
    {
        return string.Empty;
    }
}

public struct UniWebViewMessage
{
    /// <summary>
    /// this() gives every auto-property its default before any is set; for a message without "://",
    /// scheme, path and args stay null.
    /// </summary>
    public UniWebViewMessage(string rawMessage)
        : this()
    {
        this.rawMessage = rawMessage;

        Debug.Log("log ---- " + rawMessage);
        // Everything after the first "://" is rejoined with the separator kept, so URLs inside
        // the message keep their "//".
        string[] messagePair = rawMessage.Split(new string[] { "://" }, System.StringSplitOptions.None);
        if (messagePair.Length >= 2)
        {
            scheme = messagePair[0];
            string message = string.Empty;            
            for (int i = 1; i < messagePair.Length; i++)
            {
                message += (i > 1 ? "://" : string.Empty) + messagePair[i];
            }

            string[] components = message.Split("?"[0]);
            path = components[0].TrimEnd("/"[0]);
            args = new Dictionary<string, string>();

            if (components.Length > 1)
            {
                // This test uses the untrimmed first component, so "open_url/?url=..." is parsed
                // as ordinary key/value pairs.
                if (components[0] == "open_url" || components[0] == "open_url_new")
                {
                    // Reconstruct url string, because the ? have been removed.
                    for (int i = 1, count = components.Length - 1; i < count; i++)
                    {
                        components[1] += "?" + components[i + 1];
                    }
                    args["url"] = components[1].Substring(4);
                    return;
                }

                // Pairs without "=" are skipped, a repeated key keeps its last value, and a value
                // stops at a second "=", so "k=a=b" gives "a"; keys are not unescaped.
                foreach (string pair in components[1].Split("&"[0]))
                {
                    string[] kv = pair.Split("="[0]);
                    if (kv.Length > 1)
                    {
                        args[kv[0]] = WWW.UnEscapeURL(kv[1]);
                    }
                }
            }
        }
        else
        {
            Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
        }
    }

    public string rawMessage
    {
        get;
        private set;
    }

    public string scheme
    {
        get;
        private set;
    }

    public string path
    {
        get;
        private set;
    }

    public Dictionary<string, string> args
    {
        get;
        private set;
    }
}
