// Stand-in for NGUI's UICenterOnChild, written from the game's calls; it replaces NGUI. When a drag of
// its scroll view ends, springs the view so that the child nearest the panel's centre is at the
// centre, and calls onCenter with it.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public float springStrength = 8f;

    public OnCenterCallback onCenter;

    UIScrollView mScrollView;
    GameObject mCenteredObject;

    public GameObject centeredObject { get { return mCenteredObject; } }

    void Start() { Recenter(); }

    void OnDragFinished()
    {
        if (enabled) Recenter();
    }

    /// <summary>Centres the active child nearest the centre of the scroll view's panel.</summary>
    public void Recenter()
    {
        if (mScrollView == null)
        {
            mScrollView = GetComponentInParent<UIScrollView>();
            if (mScrollView == null) return;
            mScrollView.onDragFinished = OnDragFinished;
        }
        var panel = mScrollView.panel;
        if (panel == null) return;
        var clip = panel.finalClipRegion;
        var center = panel.transform.TransformPoint(new Vector3(clip.x, clip.y));
        Transform closest = null;
        float best = float.MaxValue;
        for (int i = 0; i < transform.childCount; ++i)
        {
            var t = transform.GetChild(i);
            if (!t.gameObject.activeInHierarchy) continue;
            float d = (t.position - center).sqrMagnitude;
            if (d < best) { best = d; closest = t; }
        }
        CenterOn(closest, center);
    }

    void CenterOn(Transform target, Vector3 panelCenter)
    {
        mCenteredObject = target != null ? target.gameObject : null;
        if (target != null)
        {
            var svt = mScrollView.transform;
            var offset = svt.InverseTransformPoint(target.position) - svt.InverseTransformPoint(panelCenter);
            if (mScrollView.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
            if (mScrollView.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
            offset.z = 0f;
            mScrollView.currentMomentum = Vector3.zero;
            SpringPanel.Begin(mScrollView.gameObject, svt.localPosition - offset, springStrength);
            if (onCenter != null) onCenter(mCenteredObject);
        }
    }
}
