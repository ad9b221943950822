using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays a list out in rows of maxColumns items on a UIWrapContentEx. PrepareCell makes the rows
/// from a row prefab, once; SetItemRange gives the number of items; onInitItem then fills the row
/// at wrapIndex (the row's place in PrepareCell's list) with the items minIndex to maxIndex.
/// A row past the end of the list is hidden. An owner that gives no range has every row filled,
/// its rows hiding the items past its list. Rows are filled once the owner gives a range or asks
/// for them (its data may come later, as the eggs' welfare's tiers do); until then they stay as made.
/// </summary>
public class UIWrapContentHelper : MonoBehaviour
{
    public delegate void OnInitItem(GameObject go, int wrapIndex, int minIndex, int maxIndex);

    public OnInitItem onInitItem;

    /// <summary>Items in a row.</summary>
    public int maxColumns = 1;

    /// <summary>Rows that PrepareCell makes: enough to fill the view and one to wrap.</summary>
    public int cellCount = 6;

    [SerializeField]
    private UIWrapContentEx m_WrapContent;

    [SerializeField]
    private UIScrollBar m_ScrollBar;

    // -1: no range given.
    private int m_RowCount = -1;

    public bool WasInitPrefab { get; private set; }

    public UIWrapContentEx WrapContent
    {
        get { return m_WrapContent; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public float ScrollBarValue
    {
        get { return m_ScrollBar != null ? m_ScrollBar.value : 0f; }
    }

    /// <summary>Makes the rows from the prefab under the wrap content and gives them in order.</summary>
    public List<GameObject> PrepareCell(GameObject prefab)
    {
        List<GameObject> cells = new List<GameObject>();
        for (int i = 0; i < cellCount; ++i)
        {
            GameObject go = NGUITools.AddChild(m_WrapContent.gameObject, prefab);
            go.name = i.ToString();
            go.SetActive(true);
            cells.Add(go);
        }
        WasInitPrefab = true;
        if (m_RowCount >= 0)
        {
            m_WrapContent.onInitializeItem = OnInitializeItem;
        }
        m_WrapContent.SortBasedOnScrollMovement();
        return cells;
    }

    public void SetItemRange(int itemCount)
    {
        m_RowCount = (itemCount + maxColumns - 1) / maxColumns;
        m_WrapContent.onInitializeItem = OnInitializeItem;
        m_WrapContent.maxIndex = 0;
        // Equal ends mean no bounds, where the rows would wrap as along an endless list: a list of
        // one row keeps a (hidden) row past its end.
        m_WrapContent.minIndex = m_RowCount == 1 ? -1 : 1 - m_RowCount;
    }

    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        int row = -realIndex;
        if (row < 0 || (m_RowCount >= 0 && row >= m_RowCount))
        {
            go.SetActive(false);
            return;
        }
        if (onInitItem != null)
        {
            onInitItem(go, wrapIndex, row * maxColumns, row * maxColumns + maxColumns - 1);
        }
    }

    /// <summary>Puts the view back at the first row and fills every row again.</summary>
    public void ResetPanelAndClildPos()
    {
        m_WrapContent.onInitializeItem = OnInitializeItem;
        m_WrapContent.ResetPanelAndChildPos();
    }

    /// <summary>Fills every row again where the view is.</summary>
    public void UpdateAllItem()
    {
        m_WrapContent.onInitializeItem = OnInitializeItem;
        m_WrapContent.UpdateAllItem(false);
    }

    /// <summary>Lines the rows up again and fills them, keeping the view where it is.</summary>
    public void ResetChildPositions()
    {
        m_WrapContent.onInitializeItem = OnInitializeItem;
        m_WrapContent.SortBasedOnScrollMovement();
        m_WrapContent.UpdateAllItem(false);
    }

    public void SetScrollBarValue(float value)
    {
        UIScrollView scrollView = m_WrapContent.GetComponentInParent<UIScrollView>();
        if (scrollView != null)
        {
            scrollView.SetDragAmount(value, value, false);
        }
        if (m_ScrollBar != null)
        {
            m_ScrollBar.value = value;
        }
    }

    public void SetScrollBarIsShow(bool isShow)
    {
        if (m_ScrollBar != null)
        {
            m_ScrollBar.gameObject.SetActive(isShow);
        }
    }
}
