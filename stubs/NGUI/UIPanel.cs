// Stand-in for NGUI's UIPanel, written from the game's calls; it replaces NGUI. The area that holds
// widgets: its alpha and depth, and the clip region that scroll views move (clipOffset).
using UnityEngine;

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    /// <summary>Called whenever the clip region moves (the scroll views move it).</summary>
    public OnClippingMoved onClipMove;

    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] Vector4 mClipRange = Vector4.zero;
    [SerializeField] Vector2 mClipOffset = Vector2.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>Whether the panel clips to a region of its own; else it shows the whole screen.</summary>
    public bool hasClipping { get { return mClipRange.z > 0f && mClipRange.w > 0f; } }

    /// <summary>The clip region as set: centre (x, y) and size (z, w), in the panel's space.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset == value) return;
            mClipOffset = value;
            if (onClipMove != null) onClipMove(this);
        }
    }

    /// <summary>The region shown now: the clip region moved by the offset, or the screen around the
    /// panel when it does not clip.</summary>
    public Vector4 finalClipRegion
    {
        get
        {
            var size = GetViewSize();
            var center = hasClipping ? new Vector2(mClipRange.x, mClipRange.y) : Vector2.zero;
            return new Vector4(center.x + mClipOffset.x, center.y + mClipOffset.y, size.x, size.y);
        }
    }

    public Vector4 drawCallClipRange { get { return finalClipRegion; } }

    public float width { get { return GetViewSize().x; } }

    public float height { get { return GetViewSize().y; } }

    public override Vector3[] localCorners
    {
        get
        {
            var r = finalClipRegion;
            float x0 = r.x - r.z * 0.5f, y0 = r.y - r.w * 0.5f, x1 = x0 + r.z, y1 = y0 + r.w;
            return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    /// <summary>The corners of the area shown, in world space.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            var corners = localCorners;
            for (int i = 0; i < corners.Length; ++i) corners[i] = transform.TransformPoint(corners[i]);
            return corners;
        }
    }

    /// <summary>The screen's size in UI units.</summary>
    public Vector2 GetWindowSize()
    {
        var root = GetComponentInParent<UIRoot>();
        float h = root != null ? root.activeHeight : Screen.height;
        return new Vector2(h * Screen.width / Screen.height, h);
    }

    /// <summary>The size of the area shown: the clip region's, or the screen's in UI units.</summary>
    public Vector2 GetViewSize()
    {
        if (hasClipping) return new Vector2(mClipRange.z, mClipRange.w);
        return GetWindowSize();
    }

    /// <summary>Brings the panel's widgets up to date: their anchors are applied again.</summary>
    public void Refresh()
    {
        foreach (var w in GetComponentsInChildren<UIWidget>()) w.UpdateAnchors();
    }
}
