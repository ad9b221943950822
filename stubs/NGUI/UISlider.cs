// Stand-in for NGUI's UISlider, written from the game's calls; it replaces NGUI. A progress bar that a
// drag moves: the drag's x over the slider's width is the change of value.
using UnityEngine;

public class UISlider : UIProgressBar
{
    void OnDrag(Vector2 delta)
    {
        if (!enabled) return;
        var w = GetComponent<UIWidget>();
        float size = w != null ? w.width : 100f;
        value = mValue + delta.x / size;
    }

    void OnDragEnd()
    {
        if (onDragFinished != null) onDragFinished();
    }
}
