// Stand-in for NGUI's UIScrollBar, written from the game's calls; it replaces NGUI. A progress bar
// whose bar is barSize of its length; a scroll view sets and follows it.
using UnityEngine;

public class UIScrollBar : UIProgressBar
{
    [SerializeField] float mSize = 1f;

    public float barSize
    {
        get { return mSize; }
        set { mSize = Mathf.Clamp01(value); }
    }
}
