using UnityEngine;

/// <summary>
/// A UIWrapContent whose indices count downward along the list, as its callers set them: the
/// first child is 0, the next -1, and so on, so a list of count items runs from minIndex
/// -(count - 1) to maxIndex 0 and the item of a child is the absolute value of its index.
/// </summary>
public class UIWrapContentEx : UIWrapContent
{
    public new int minIndex;
    public new int maxIndex;
    public new OnInitializeItem onInitializeItem;

    private UIPanel m_CachedPanel;

    /// <summary>The panel that clips the content.</summary>
    public UIPanel CachedPanel
    {
        get
        {
            if (m_CachedPanel == null)
            {
                m_CachedPanel = GetComponentInParent<UIPanel>();
            }
            return m_CachedPanel;
        }
    }

    void Awake()
    {
        Sync();
    }

    // The wrapping below counts upward: it gets the range turned round, and its indices are
    // turned round again for onInitializeItem.
    void Sync()
    {
        base.minIndex = -maxIndex;
        base.maxIndex = -minIndex;
        base.onInitializeItem = InitializeItem;
    }

    void InitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (onInitializeItem != null)
        {
            onInitializeItem(go, wrapIndex, -realIndex);
        }
    }

    public new void SortBasedOnScrollMovement()
    {
        Sync();
        base.SortBasedOnScrollMovement();
    }

    public new void UpdateAllItem(bool reset = true)
    {
        Sync();
        base.UpdateAllItem(reset);
    }

    /// <summary>Puts the view and the children back at the start of the list and fills them again.</summary>
    public void ResetPanelAndChildPos()
    {
        UpdateAllItem(true);
    }
}
