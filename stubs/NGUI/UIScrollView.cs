// Stand-in for NGUI's UIScrollView, written from the game's calls; it replaces NGUI. Content under a
// clipping panel that drags move: the view's transform moves and the panel's clip offset moves back
// by as much, so the clip region stays in place over the content. A released view keeps its momentum
// for a while and springs back within the content's bounds.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;

    /// <summary>Whether the content is kept within the panel's region.</summary>
    public bool restrictWithinPanel = true;

    public float momentumAmount = 35f;

    public UIProgressBar horizontalScrollBar;

    public UIProgressBar verticalScrollBar;

    public OnDragNotification onDragStarted;

    public OnDragNotification onDragFinished;

    /// <summary>The speed left from the last drags or scrolls, in units a frame.</summary>
    public Vector3 currentMomentum = Vector3.zero;

    UIPanel mPanel;
    bool mPressed;
    bool mIgnoreCallbacks;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null) mPanel = GetComponent<UIPanel>();
            return mPanel;
        }
    }

    /// <summary>The content's bounds in the view's own space.</summary>
    public Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

    bool canMoveHorizontally { get { return movement != Movement.Vertical; } }

    bool canMoveVertically { get { return movement != Movement.Horizontal; } }

    void Start()
    {
        if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
        if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
        UpdateScrollbars();
    }

    /// <summary>Moves the content by offset, in the view's parent space.</summary>
    public void MoveRelative(Vector3 offset)
    {
        transform.localPosition += offset;
        var p = panel;
        if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - offset.x, p.clipOffset.y - offset.y);
        UpdateScrollbars();
    }

    /// <summary>The offset that brings the content back within the panel's region.</summary>
    Vector3 ConstrainOffset()
    {
        var p = panel;
        if (p == null) return Vector3.zero;
        var b = bounds;
        var clip = p.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        var offset = Vector3.zero;
        if (canMoveHorizontally) offset.x = Constrain(b.min.x, b.max.x, clip.x - hx, clip.x + hx);
        if (canMoveVertically) offset.y = Constrain(b.min.y, b.max.y, clip.y - hy, clip.y + hy);
        return offset;
    }

    /// <summary>How far content from min to max must move to sit within the view from lo to hi: its
    /// start at the view's start when it is smaller than the view, else no gap at either end.</summary>
    static float Constrain(float min, float max, float lo, float hi)
    {
        if (max - min <= hi - lo) return lo - min;
        if (min > lo) return lo - min;
        if (max < hi) return hi - max;
        return 0f;
    }

    /// <summary>Brings the content back within the panel: at once, or by a spring.</summary>
    public bool RestrictWithinBounds(bool instant)
    {
        var offset = ConstrainOffset();
        if (offset.sqrMagnitude < 0.01f) return false;
        if (instant)
        {
            MoveRelative(offset);
            currentMomentum = Vector3.zero;
        }
        else SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
        return true;
    }

    public void DisableSpring()
    {
        var sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
    }

    /// <summary>Puts the content where x and y (0 to 1) say: 0 its left or top at the view's, 1 its
    /// right or bottom.</summary>
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        var p = panel;
        if (p == null) return;
        DisableSpring();
        var b = bounds;
        var clip = p.finalClipRegion;
        float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
        float left = b.min.x + hx, right = Mathf.Max(left, b.max.x - hx);
        float top = b.max.y - hy, bottom = Mathf.Min(top, b.min.y + hy);
        float cx = canMoveHorizontally ? Mathf.Lerp(left, right, x) : clip.x;
        float cy = canMoveVertically ? Mathf.Lerp(top, bottom, y) : clip.y;
        mIgnoreCallbacks = !updateScrollbars;
        MoveRelative(new Vector3(clip.x - cx, clip.y - cy));
        mIgnoreCallbacks = false;
    }

    /// <summary>Puts the content back at its start (its left and top at the view's).</summary>
    public void ResetPosition()
    {
        currentMomentum = Vector3.zero;
        SetDragAmount(0f, 0f, true);
    }

    /// <summary>Sets the scroll bars to where the content is.</summary>
    public void UpdateScrollbars()
    {
        var p = panel;
        if (p == null || mIgnoreCallbacks) return;
        var b = bounds;
        var clip = p.finalClipRegion;
        mIgnoreCallbacks = true;
        if (horizontalScrollBar != null)
            horizontalScrollBar.value = Amount(b.size.x - clip.z, (clip.x - clip.z * 0.5f) - b.min.x);
        if (verticalScrollBar != null)
            verticalScrollBar.value = Amount(b.size.y - clip.w, b.max.y - (clip.y + clip.w * 0.5f));
        mIgnoreCallbacks = false;
    }

    static float Amount(float hidden, float scrolled) { return hidden > 0f ? Mathf.Clamp01(scrolled / hidden) : 0f; }

    void OnScrollBar()
    {
        if (mIgnoreCallbacks) return;
        float x = horizontalScrollBar != null ? horizontalScrollBar.value : 0f;
        float y = verticalScrollBar != null ? verticalScrollBar.value : 0f;
        SetDragAmount(x, y, false);
    }

    /// <summary>A press on the content (from UIDragScrollView): a drag starts, or ends when let go.</summary>
    public void Press(bool pressed)
    {
        if (!enabled) return;
        mPressed = pressed;
        if (pressed)
        {
            DisableSpring();
            currentMomentum = Vector3.zero;
            if (onDragStarted != null) onDragStarted();
        }
        else
        {
            if (restrictWithinPanel) RestrictWithinBounds(false);
            if (onDragFinished != null) onDragFinished();
        }
    }

    /// <summary>A drag over the content by delta, along the directions the view moves in.</summary>
    public void Drag(Vector2 delta)
    {
        if (!enabled) return;
        var offset = new Vector3(canMoveHorizontally ? delta.x : 0f, canMoveVertically ? delta.y : 0f);
        currentMomentum += offset * (0.01f * momentumAmount);
        MoveRelative(offset);
    }

    /// <summary>A scroll of the wheel by delta, along the view's direction.</summary>
    public void Scroll(float delta)
    {
        if (!enabled) return;
        var axis = canMoveVertically ? new Vector3(0f, -1f) : new Vector3(1f, 0f);
        currentMomentum += axis * (delta * 0.05f * momentumAmount);
    }

    void LateUpdate()
    {
        if (mPressed || currentMomentum.sqrMagnitude < 0.0001f) return;
        float dt = Time.deltaTime;
        MoveRelative(currentMomentum * (dt * 60f));
        currentMomentum *= Mathf.Exp(-9f * dt);
        if (currentMomentum.sqrMagnitude < 0.0001f) currentMomentum = Vector3.zero;
        if (restrictWithinPanel && RestrictWithinBounds(false)) currentMomentum = Vector3.zero;
    }
}
