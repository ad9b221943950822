// Stand-in for NGUI's TweenWidth, written from the game's calls; it replaces NGUI. Changes the width of
// its object's widget from one value to another.
using UnityEngine;

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    public int value
    {
        get
        {
            var w = GetComponent<UIWidget>();
            return w != null ? w.width : 0;
        }
        set
        {
            var w = GetComponent<UIWidget>();
            if (w != null) w.width = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(from * (1f - factor) + to * factor); }

    public override void SetStartToCurrentValue() { from = value; }
}
