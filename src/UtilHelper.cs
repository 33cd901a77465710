using UnityEngine;

/// <summary>Small helpers for the NGUI prefab windows.</summary>
public static class UtilHelper
{
    /// <summary>The T on the child at path under root (e.g. "g46_2_0_Icon/g46_2_0_0_Name"), or null.</summary>
    public static T Find<T>(Transform root, string path) where T : Component
    {
        Transform child = root == null ? null : root.Find(path);
        return child == null ? null : child.GetComponent<T>();
    }

    /// <summary>Sets the object and every object under it active or inactive.</summary>
    public static void SetActiveGameOjbectWithAllChilds(GameObject go, bool active)
    {
        if (go == null)
            return;
        go.SetActive(active);
        foreach (Transform child in go.transform)
            SetActiveGameOjbectWithAllChilds(child.gameObject, active);
    }
}
