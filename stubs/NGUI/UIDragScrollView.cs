// Stand-in for NGUI's UIDragScrollView, written from the game's calls; it replaces NGUI. Hands the
// presses and drags on its object to the scroll view it belongs to.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView { get; set; }

    void Start()
    {
        if (scrollView == null) scrollView = GetComponentInParent<UIScrollView>();
    }

    void OnPress(bool pressed)
    {
        if (scrollView != null && enabled) scrollView.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (scrollView != null && enabled) scrollView.Drag(delta);
    }
}
