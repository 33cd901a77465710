/*
 * Keeps one lazily created shared instance that loads a web view prefab, keeps it across scene
 * loads and passes open requests and JavaScript calls to the component inside it. OpenWebView
 * loads the prefab first when no component is held.
 */
using UnityEngine;

public class WWebViewInterface {

	 
	private static WWebViewInterface instance;

	public WWebViewDemo _wwebView;
	public WWebViewInterface()
    {

    }
    public static WWebViewInterface Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new WWebViewInterface();
            }
            return instance;
        }
    }


    // 打开 unity webview模块

    public void LoadWebViewObject()
    {
        // Acts as a toggle: if a root tagged WWebViewRoot already exists, it is destroyed and the
        // reference cleared instead of loading another.
        GameObject root = GameObject.FindWithTag("WWebViewRoot");

            if (root == null)
            {

                GameObject gameObject = (GameObject)Resources.Load("StartView/Prefabs/WWebViewRoot", typeof(GameObject));
                if (gameObject != null)
                {
                    root = GameObject.Instantiate(gameObject);
                    // Stays null if the prefab has no such child, so later calls are skipped
                    // without error.
                    _wwebView = root.GetComponentInChildren<WWebViewDemo>();
                    GameObject.DontDestroyOnLoad(root);

                }
                else
                {
                    Debug.Log("StartView/Prefabs/WWebViewRoot.prefab  Load failed ");
                }
            }
            else
            {

                GameObject.Destroy(root);
                _wwebView = null;
            }
       
       
    }


   
   
    /// <summary>
    /// 走js接口
    /// </summary>
    public void CallJavaScript(string fnName, string strPar)
    {
        if (_wwebView != null)
        {
            _wwebView.CallJavaScript(fnName, strPar);
        }
    }

    /// <summary>
    /// 打开webview
    /// </summary>
    public void OpenWebView(UniWebDemo.UniWebOpenOption openOption)
    {
        // 加载模块
        if (_wwebView == null)
        {
            LoadWebViewObject();
        }
    

        // Checked again because the load may fail, or may destroy an existing root and leave the
        // field null.
        if (_wwebView != null)
        {
            _wwebView.OpenWebView(openOption);

        }
    }

}
