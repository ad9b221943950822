// Stand-in for NGUI's UIWidget, written from the game's calls; it replaces NGUI. A rectangle of the
// screen with a colour, depth and size; it keeps what is set on it and draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected Pivot mPivot = Pivot.Center;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected int mDepth;

    /// <summary>Whether the object's box collider follows the widget's size; no collider is sized here.</summary>
    public bool autoResizeBoxCollider;

    /// <summary>The draw call that renders the widget: none, as nothing is drawn.</summary>
    public UIDrawCall drawCall { get { return null; } }

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { mPivot = value; }
    }

    public virtual int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(value, 2); }
    }

    public virtual int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(value, 2); }
    }

    public Vector2 localSize { get { return new Vector2(width, height); } }

    /// <summary>Where the pivot lies in the rectangle: (0, 0) bottom-left to (1, 1) top-right.</summary>
    public Vector2 pivotOffset
    {
        get
        {
            int i = (int)mPivot;
            return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
        }
    }

    public override Vector3[] localCorners
    {
        get
        {
            var po = pivotOffset;
            float x0 = -po.x * width, y0 = -po.y * height;
            float x1 = x0 + width, y1 = y0 + height;
            return new[] { new Vector3(x0, y0), new Vector3(x0, y1), new Vector3(x1, y1), new Vector3(x1, y0) };
        }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    /// <summary>Sizes the widget to its content's own size, where it has one.</summary>
    public virtual void MakePixelPerfect()
    {
        var pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
    }

    protected override void OnAnchor()
    {
        var po = pivotOffset;
        var pos = transform.localPosition;
        float left = pos.x - po.x * width, right = left + width;
        float bottom = pos.y - po.y * height, top = bottom + height;
        if (leftAnchor.target) left = AnchorValue(leftAnchor, true);
        if (rightAnchor.target) right = AnchorValue(rightAnchor, true);
        if (bottomAnchor.target) bottom = AnchorValue(bottomAnchor, false);
        if (topAnchor.target) top = AnchorValue(topAnchor, false);
        width = Mathf.RoundToInt(right - left);
        height = Mathf.RoundToInt(top - bottom);
        transform.localPosition = new Vector3(left + po.x * width, bottom + po.y * height, pos.z);
    }
}
