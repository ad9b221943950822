// Stand-in for the Unity engine's RectTransform: a Transform with a rectangle laid out against its
// parent's by anchors, pivot and size. Written from the game's calls; it is not the engine.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal = 0,
            Vertical = 1
        }

        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);
        Vector2 m_SizeDelta = new Vector2(100f, 100f);

        RectTransform() { }

        // Moving the anchors or the pivot keeps the anchored position, as in the engine.
        public Vector2 anchorMin
        {
            get { return m_AnchorMin; }
            set { var p = anchoredPosition; m_AnchorMin = value; anchoredPosition = p; }
        }

        public Vector2 anchorMax
        {
            get { return m_AnchorMax; }
            set { var p = anchoredPosition; m_AnchorMax = value; anchoredPosition = p; }
        }

        public Vector2 pivot
        {
            get { return m_Pivot; }
            set { var p = anchoredPosition; m_Pivot = value; anchoredPosition = p; }
        }

        public Vector2 sizeDelta
        {
            get { return m_SizeDelta; }
            set { m_SizeDelta = value; }
        }

        /// <summary>The pivot's position from the anchors' reference point in the parent's rectangle.</summary>
        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference(); }
            set
            {
                var r = AnchorReference();
                localPosition = new Vector3(r.x + value.x, r.y + value.y, localPosition.z);
            }
        }

        /// <summary>The rectangle in local space, around the pivot.</summary>
        public Rect rect
        {
            get
            {
                var size = ParentSize() * (m_AnchorMax - m_AnchorMin) + m_SizeDelta;
                return new Rect(-m_Pivot * size, size);
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            var stretch = ParentSize() * (m_AnchorMax - m_AnchorMin);
            if (axis == Axis.Horizontal) m_SizeDelta.x = size - stretch.x;
            else m_SizeDelta.y = size - stretch.y;
        }

        Vector2 ParentSize()
        {
            var p = parent as RectTransform;
            return p != null ? p.rect.size : Vector2.zero;
        }

        Vector2 AnchorReference()
        {
            var p = parent as RectTransform;
            if (p == null) return Vector2.zero;
            var pr = p.rect;
            var anchor = m_AnchorMin + (m_AnchorMax - m_AnchorMin) * m_Pivot;
            return pr.min + pr.size * anchor;
        }

        internal override void CopyEngineState(Component source)
        {
            base.CopyEngineState(source);
            var t = (RectTransform)source;
            m_AnchorMin = t.m_AnchorMin;
            m_AnchorMax = t.m_AnchorMax;
            m_Pivot = t.m_Pivot;
            m_SizeDelta = t.m_SizeDelta;
        }
    }
}
