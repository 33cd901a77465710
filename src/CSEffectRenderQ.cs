using UnityEngine;

/// <summary>
/// Puts the renderers of an effect into a given render queue and sorting order, so that the
/// effect draws at the right depth among NGUI panels (CSEffectManager).
/// </summary>
public class CSEffectRenderQ : MonoBehaviour
{
    // Render queue NGUI starts the panels at (Unity's transparent queue).
    private const int PanelBaseQueue = 3000;

    public void OnUpdateRenderQueue(int renderQueue)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
            if (r.material != null)
                r.material.renderQueue = renderQueue;
    }

    public void OnUpdateSortOrder(int sortOrder)
    {
        foreach (Renderer r in GetComponentsInChildren<Renderer>(true))
            r.sortingOrder = sortOrder;
    }

    /// <summary>Draws just above the panel: its queue follows the panel's sorting order.</summary>
    public void OnUpdateUIRenderQueue(UIPanel panel)
    {
        OnUpdateRenderQueue(PanelBaseQueue + panel.sortingOrder + 1);
    }
}
