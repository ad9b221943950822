// Stand-in for NGUI's UIRect, written from the game's calls; it replaces NGUI. The base of widgets
// and panels: the cached object and transform, and the four anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>One side's anchor: a point between the target's two edges (relative, 0 to 1) plus
    /// a pixel offset (absolute).</summary>
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;

        public AnchorPoint() { }

        public AnchorPoint(float relative) { this.relative = relative; }

        public void Set(float relative, float absolute)
        {
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public GameObject cachedGameObject { get { return gameObject; } }

    public Transform cachedTransform { get { return transform; } }

    public abstract float alpha { get; set; }

    public bool isAnchored
    {
        get { return leftAnchor.target || rightAnchor.target || bottomAnchor.target || topAnchor.target; }
    }

    /// <summary>The rectangle's four corners (bottom-left, top-left, top-right, bottom-right) in
    /// its own transform's space.</summary>
    public abstract Vector3[] localCorners { get; }

    /// <summary>Anchors all four sides to the object's edges, so the rectangle covers it.</summary>
    public void SetAnchor(GameObject go)
    {
        var t = go != null ? go.transform : null;
        leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
        leftAnchor.Set(0f, 0f);
        rightAnchor.Set(1f, 0f);
        bottomAnchor.Set(0f, 0f);
        topAnchor.Set(1f, 0f);
        UpdateAnchors();
    }

    /// <summary>Forgets the anchor targets' cached rectangles; here nothing is cached.</summary>
    public virtual void ResetAnchors() { }

    /// <summary>Moves and sizes the rectangle to its anchors, where any is set.</summary>
    public void UpdateAnchors()
    {
        if (isAnchored) OnAnchor();
    }

    protected virtual void OnAnchor() { }

    public void Update() { UpdateAnchors(); }

    /// <summary>The value of one anchor, in the space of this rectangle's parent: the edge of
    /// the target that the anchor names (x edges for horizontal anchors, y edges otherwise).</summary>
    protected float AnchorValue(AnchorPoint anchor, bool horizontal)
    {
        var parent = transform.parent;
        float min = float.MaxValue, max = float.MinValue;
        var rect = anchor.target.GetComponent<UIRect>();
        var corners = rect != null ? rect.localCorners : new[] { Vector3.zero };
        foreach (var c in corners)
        {
            var p = anchor.target.TransformPoint(c);
            if (parent != null) p = parent.InverseTransformPoint(p);
            float v = horizontal ? p.x : p.y;
            min = Mathf.Min(min, v);
            max = Mathf.Max(max, v);
        }
        return Mathf.LerpUnclamped(min, max, anchor.relative) + anchor.absolute;
    }
}
