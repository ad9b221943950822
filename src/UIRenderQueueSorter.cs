using UnityEngine;

/// <summary>
/// Puts the renderers under it (effects added to a window) in front of the panel they lie on:
/// Initialize, called once they are its children, gives each the panel's depth plus m_Offset as
/// its sorting order.
/// </summary>
public class UIRenderQueueSorter : MonoBehaviour
{
    [SerializeField]
    private int m_Offset = 1;

    public void Initialize()
    {
        UIPanel panel = GetComponentInParent<UIPanel>();
        int order = (panel != null ? panel.depth : 0) + m_Offset;
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
        {
            renderer.sortingOrder = order;
        }
    }
}
