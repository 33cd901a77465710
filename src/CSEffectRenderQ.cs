using UnityEngine;

/// <summary>
/// Puts the renderers of an effect into a given render queue and sorting order, so that the
/// effect draws at the right depth among NGUI panels (CSEffectManager).
/// </summary>
public class CSEffectRenderQ : MonoBehaviour
{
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

    /// <summary>Draws just above the panel: right after the panel's own draw calls.</summary>
    public void OnUpdateUIRenderQueue(UIPanel panel)
    {
        OnUpdateRenderQueue(panel.startingRenderQueue + panel.drawCalls.Count);
    }
}
