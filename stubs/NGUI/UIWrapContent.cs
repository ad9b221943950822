// Stand-in for NGUI's UIWrapContent, written from the game's calls; it replaces NGUI. A few children
// stand for a long list under a scroll view: they sit itemSize apart along the view's direction, and
// as the view moves, a child that leaves one end is moved to the other and onInitializeItem fills it
// for its new place in the list (its real index, within minIndex..maxIndex unless the two are equal).
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;

    /// <summary>Whether children outside the panel's region are turned off.</summary>
    public bool cullContent = true;

    public int minIndex;

    public int maxIndex;

    public OnInitializeItem onInitializeItem;

    UIScrollView mScroll;
    UIPanel mPanel;
    bool mHorizontal;
    readonly List<Transform> mChildren = new List<Transform>();

    void Start()
    {
        CacheScrollView();
        SortBasedOnScrollMovement();
        WrapContent();
    }

    bool CacheScrollView()
    {
        if (mPanel != null) return true;
        mScroll = GetComponentInParent<UIScrollView>();
        mPanel = mScroll != null ? mScroll.panel : GetComponentInParent<UIPanel>();
        if (mPanel == null) return false;
        mHorizontal = mScroll == null || mScroll.movement == UIScrollView.Movement.Horizontal;
        mPanel.onClipMove += OnMove;
        return true;
    }

    void OnMove(UIPanel panel) { WrapContent(); }

    bool Bounded { get { return minIndex != maxIndex; } }

    int RealIndex(Transform t)
    {
        var pos = t.localPosition;
        return mHorizontal ? Mathf.RoundToInt(pos.x / itemSize) : Mathf.RoundToInt(-pos.y / itemSize);
    }

    /// <summary>Puts the children in a line from the origin, in their order under this object, and
    /// fills each for its place in the list.</summary>
    public void SortBasedOnScrollMovement()
    {
        CacheScrollView();
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; ++i) mChildren.Add(transform.GetChild(i));
        for (int i = 0; i < mChildren.Count; ++i)
        {
            var t = mChildren[i];
            t.localPosition = mHorizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            if (!Bounded || (minIndex <= RealIndex(t) && RealIndex(t) <= maxIndex)) UpdateItem(t, i);
        }
    }

    /// <summary>Moves the children that have left the panel's region to its other end, and refills them.</summary>
    public void WrapContent()
    {
        if (!CacheScrollView() || mChildren.Count == 0) return;
        float extents = itemSize * mChildren.Count * 0.5f;
        var clip = mPanel.finalClipRegion;
        // The panel's centre in this object's space.
        var center = transform.InverseTransformPoint(mPanel.transform.TransformPoint(new Vector3(clip.x, clip.y)));
        for (int i = 0; i < mChildren.Count; ++i)
        {
            var t = mChildren[i];
            var pos = t.localPosition;
            float distance = mHorizontal ? pos.x - center.x : pos.y - center.y;
            float step = 0f;
            if (distance < -extents) step = extents * 2f;
            else if (distance > extents) step = -extents * 2f;
            if (step != 0f)
            {
                var moved = mHorizontal ? pos + new Vector3(step, 0f, 0f) : pos + new Vector3(0f, step, 0f);
                int real = mHorizontal ? Mathf.RoundToInt(moved.x / itemSize) : Mathf.RoundToInt(-moved.y / itemSize);
                if (!Bounded || (minIndex <= real && real <= maxIndex))
                {
                    t.localPosition = moved;
                    UpdateItem(t, i);
                }
            }
            if (cullContent)
            {
                float half = mHorizontal ? clip.z * 0.5f : clip.w * 0.5f;
                bool inView = Mathf.Abs(distance) - itemSize * 0.5f < half;
                bool inRange = !Bounded || (minIndex <= RealIndex(t) && RealIndex(t) <= maxIndex);
                t.gameObject.SetActive(inView && inRange);
            }
        }
    }

    void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem != null) onInitializeItem(item.gameObject, index, RealIndex(item));
    }

    /// <summary>Puts the scroll view and the children back at the start of the list.</summary>
    public void ResetPanel()
    {
        CacheScrollView();
        if (mScroll != null)
        {
            mScroll.DisableSpring();
            mScroll.ResetPosition();
        }
        SortBasedOnScrollMovement();
    }

    /// <summary>Fills every child again for its place in the list, turning off those past its ends;
    /// reset first puts the view and the children back at the start.</summary>
    public void UpdateAllItem(bool reset = true)
    {
        if (reset || mChildren.Count != transform.childCount) ResetPanel();
        for (int i = 0; i < mChildren.Count; ++i)
        {
            var t = mChildren[i];
            int real = RealIndex(t);
            bool inRange = !Bounded || (minIndex <= real && real <= maxIndex);
            t.gameObject.SetActive(inRange);
            if (inRange) UpdateItem(t, i);
        }
        WrapContent();
    }
}
