using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the NGUI prefab windows (the UIManager2 screens such as g46_5 or s5_1) by
/// prefab name through CS2DAssetManager, keeps each window's UIManager2, and keeps the back
/// stack of windows opened with a_Stack.
/// </summary>
public class UIPrefabManager : TSingleton<UIPrefabManager>
{
    Dictionary<string, UIManager2> m_UIs = new Dictionary<string, UIManager2>();
    List<string> m_UIStack = new List<string>();

    /// <summary>
    /// Shows the window (made on first open, when its UIManager2 is initialised once) and returns
    /// its UIManager2, or null when the prefab has none.
    /// </summary>
    public UIManager2 UIOpen(string a_Name, bool a_Active = true, bool a_Stack = true)
    {
        GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenGO(a_Name);
        if (go == null)
            return null;
        go.SetActive(a_Active);

        UIManager2 ui;
        if (!m_UIs.TryGetValue(a_Name, out ui) || ui == null)
        {
            ui = go.GetComponent<UIManager2>();
            if (ui == null)
                return null;
            m_UIs[a_Name] = ui;
            ui.OnLoaded();
        }
        if (a_Stack)
        {
            m_UIStack.Remove(a_Name);
            m_UIStack.Add(a_Name);
        }
        ui.OnOpenAct();
        return ui;
    }

    /// <summary>Opens the window and fills it for the key (kept on its UIContents).</summary>
    public UIManager2 UIValOpen(string a_Name, long a_KeyName, long a_KeyValue, bool a_Stack)
    {
        UIManager2 ui = UIOpen(a_Name, true, a_Stack);
        if (ui == null)
            return null;
        UIContents contents = ui.gameObject.GetComponent<UIContents>();
        if (contents == null)
            contents = ui.gameObject.AddComponent<UIContents>();
        contents.SetKeyName(a_KeyName);
        contents.SetKeyValue(a_KeyValue);
        ui.Refresh();
        return ui;
    }

    /// <summary>Hides the window; it stays made for the next open.</summary>
    public void UIClose(string a_Name)
    {
        UIManager2 ui;
        if (!m_UIs.TryGetValue(a_Name, out ui))
            return;
        if (ui != null)
            ui.OnCloseAct();
        RemoveUIStack(a_Name);
        TSingleton<CS2DAssetManager>.Instance.CloseGO(a_Name);
    }

    /// <summary>Destroys the window.</summary>
    public void UIDelete(string a_Name)
    {
        UIManager2 ui;
        if (!m_UIs.TryGetValue(a_Name, out ui))
            return;
        if (ui != null)
            ui.OnCloseAct();
        m_UIs.Remove(a_Name);
        RemoveUIStack(a_Name);
        TSingleton<CS2DAssetManager>.Instance.DestroyGO(a_Name);
    }

    public void UIDeleteAll()
    {
        foreach (string name in new List<string>(m_UIs.Keys))
            UIDelete(name);
    }

    public void RemoveUIStack(string a_Name)
    {
        m_UIStack.Remove(a_Name);
    }

    public UIManager2 GetUIManager(string a_Name)
    {
        UIManager2 ui;
        return m_UIs.TryGetValue(a_Name, out ui) ? ui : null;
    }

    /// <summary>True while the window is made and kept here.</summary>
    public bool IsUIManger(string a_Name)
    {
        return GetUIManager(a_Name) != null;
    }

    public bool IsUIActivate(string a_Name)
    {
        UIManager2 ui = GetUIManager(a_Name);
        return ui != null && ui.gameObject.activeSelf;
    }

    /// <summary>
    /// Hands the message to the window a_Name (a_Root names the root it hangs under; every window
    /// here hangs under the UI root).
    /// </summary>
    public void SendMsg(string a_Root, string a_Name, UIMessage a_MessageID, long a_KeyName, long a_KeyValue, string a_Par)
    {
        UIManager2 ui = GetUIManager(a_Name);
        if (ui != null)
            ui.OnMsg2(a_Name, a_MessageID, a_KeyName, a_KeyValue, a_Par);
    }

    /// <summary>Refills every shown HUD window from its own key.</summary>
    public void UpdateHUD()
    {
        foreach (UIManager2 ui in new List<UIManager2>(m_UIs.Values))
            if (ui is CSHUDController && ui.gameObject.activeSelf)
                ui.Refresh();
    }
}
