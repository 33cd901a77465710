using UnityEngine;

/// <summary>
/// Scrolls the reused list under it: a drag moves the list up and down from its first place,
/// and ResetPosition puts it back at the top.
/// </summary>
public class UIReuseScrollView : MonoBehaviour
{
    Transform m_Content;
    Vector3 m_Start;

    Transform Content
    {
        get
        {
            if (m_Content == null)
            {
                UIReuseGrid grid = GetComponentInChildren<UIReuseGrid>(true);
                if (grid != null)
                {
                    m_Content = grid.transform;
                    m_Start = m_Content.localPosition;
                }
            }
            return m_Content;
        }
    }

    public void ResetPosition()
    {
        if (Content != null)
            m_Content.localPosition = m_Start;
    }

    /// <summary>Moves the list by the drag, never above its top.</summary>
    public void Drag(Vector2 delta)
    {
        if (Content == null)
            return;
        Vector3 p = m_Content.localPosition;
        m_Content.localPosition = new Vector3(p.x, Mathf.Max(m_Start.y, p.y + delta.y), p.z);
    }
}

/// <summary>
/// On a list cell: its drags scroll the list's UIReuseScrollView (switched off while the cell
/// itself is being dragged away).
/// </summary>
public class UIReuseDragScrollView : MonoBehaviour
{
    void OnDrag(Vector2 delta)
    {
        UIReuseScrollView view = GetComponentInParent<UIReuseScrollView>();
        if (enabled && view != null)
            view.Drag(delta);
    }
}
