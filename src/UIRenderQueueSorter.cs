using UnityEngine;

/// <summary>
/// Puts the renderers under it (effects added to a window) in front of the panel they lie on:
/// Initialize, called once they are its children, gives each the panel's depth plus m_Offset as
/// its sorting order. With a Source widget, the order follows that widget's depth instead, so
/// that an Offset of -1 draws the effects just behind it.
/// </summary>
public class UIRenderQueueSorter : MonoBehaviour
{
    [SerializeField]
    private int m_Offset = 1;

    private UIWidget m_Source;

    public UIWidget Source
    {
        get { return m_Source; }
        set { m_Source = value; Initialize(); }
    }

    public int Offset
    {
        get { return m_Offset; }
        set { m_Offset = value; Initialize(); }
    }

    public void Initialize()
    {
        int depth;
        if (m_Source != null)
        {
            depth = m_Source.depth;
        }
        else
        {
            UIPanel panel = GetComponentInParent<UIPanel>();
            depth = panel != null ? panel.depth : 0;
        }
        int order = depth + m_Offset;
        foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true))
        {
            renderer.sortingOrder = order;
        }
    }
}
