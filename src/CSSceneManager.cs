/*
 * Keeps one persistent manager that owns the active scene controller. Set_CurrrentScene maps a
 * scene name to a CSSceneBase subclass on a new child object. LoadScene destroys the current
 * controller, loads the Unity scene asynchronously and then creates the matching controller. Login
 * calls are forwarded only when the current controller is a CSSceneTitle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using MelbeTra;

using UnityEngine.SceneManagement;

public class CSSceneManager : MonoBehaviour
{
    private static CSSceneManager _instance;

    /// <summary>
    /// Looks the manager up lazily with FindObjectOfType and caches it; returns null if none
    /// exists.
    /// </summary>
    public static CSSceneManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<CSSceneManager>();
            }

            return _instance;
        }
    }

    #region method

    private CSSceneBase _currentScene;

    private void Awake()
    {
		GlobalConfig.Instance.AddDebugString("CSSceneManager Awake\n ");

        // Any extra manager destroys itself; the one that survives is kept across scene loads.
        if (FindObjectsOfType< CSSceneManager>().Length > 1  )
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
		GlobalConfig.Instance.AddDebugString("CSSceneManager Start\n ");
        // Init runs only if nothing has read Instance before this Start; once _instance is cached,
        // Init is skipped here.
        if (_instance == null)
        {
            Instance.Init();
        }
    }
    
    void OnDestroy()
    {
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("OnDestroy");
        }
    }

    #endregion method
    public void Init()
    {
        if (CSUtils.IsDebug() == true)
        {
            Debug.Log("Init");
        }
        GlobalConfig.Instance.AddDebugString("CSSceneManager Init \n");

        if (_currentScene == null)
        {
            Set_CurrrentScene("SCN_Title_Extra");
        }
    }

    /// <summary>
    /// Returns null when there is no current scene or it is not of type T.
    /// </summary>
    public T Get_CurScene<T>() where T : CSSceneBase
    {
        if (_currentScene != null && _currentScene is T)
        {
            return _currentScene as T;
        }
        return null;
    }

    /// <summary>
    /// An unrecognised name leaves _currentScene unchanged. Making the controller a child keeps it
    /// under the persistent manager.
    /// </summary>
    public void Set_CurrrentScene(string sceneName)
    {
		GlobalConfig.Instance.AddDebugString( "Set_CurrrentScene scenename:" + sceneName +"\n");

        if (sceneName == "SCN_Title_Extra")
        {
            _currentScene = new GameObject(sceneName).AddComponent<CSSceneTitle>();
            _currentScene.transform.parent = transform;
        }
        else if (sceneName == "SCN_MAP")
        {
            _currentScene = new GameObject(sceneName).AddComponent<CSSceneMap>();
            _currentScene.transform.parent = transform;
        }
		else if (sceneName == "SCN_Temp")
        {
			_currentScene = new GameObject(sceneName).AddComponent<CSSceneTemp>();
            _currentScene.transform.parent = transform;
        }
    }

    /// <summary>
    /// Destroying the old controller triggers its OnDestroy and Release. _currentScene stays null
    /// until loading finishes, so Get_CurScene returns null in between.
    /// </summary>
    public void LoadScene(string sceneName)
    {
        if (_currentScene != null)
        {
            Destroy(_currentScene.gameObject);
        }

        _currentScene = null;

        StartCoroutine(IEnum_LoadSceneAsync(sceneName));

    }

    /// <summary>
    /// Checks the load once per frame and creates the controller only after isDone is true.
    /// </summary>
    IEnumerator IEnum_LoadSceneAsync( string sceneName )
    {
        AsyncOperation async  = SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {
            Debug.Log("!isDone");
            yield return null;
        }

        Set_CurrrentScene(sceneName);
    }


    #region Login Method

    public void Login_Start()
    {
        CSSceneTitle curScene = Get_CurScene<CSSceneTitle>();

        if (curScene != null)
        {
            curScene.Method_Scene_Title();
        }
    }

    public void Set_TotalCount_Bundle(int count)
    {
        CSSceneTitle curScene = Get_CurScene<CSSceneTitle>();

        if (curScene != null)
        {
            curScene.Set_TotalCount_Bundle(count);
        }
    }

    #endregion Login Method
}
