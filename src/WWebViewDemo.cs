using UnityEngine;

/// <summary>
/// The component on the WWebViewRoot prefab that WWebViewInterface drives. Like UniWebDemo it
/// has no web view behind it in this build: it logs the page it is asked to open and the script
/// calls it is asked to pass on.
/// </summary>
public class WWebViewDemo : MonoBehaviour
{
    public void OpenWebView(UniWebDemo.UniWebOpenOption openOption)
    {
        Debug.Log("WWebView OpenWebView " + openOption);
    }

    public void CallJavaScript(string fnName, string strPar)
    {
        Debug.Log("WWebView CallJavaScript " + fnName + " " + strPar);
    }
}
