// Stand-in for NGUI's TweenHeight, written from the game's calls; it replaces NGUI. Changes the height
// of its object's widget from one value to another.
using UnityEngine;

public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;

    public int value
    {
        get
        {
            var w = GetComponent<UIWidget>();
            return w != null ? w.height : 0;
        }
        set
        {
            var w = GetComponent<UIWidget>();
            if (w != null) w.height = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.RoundToInt(from * (1f - factor) + to * factor); }

    public override void SetStartToCurrentValue() { from = value; }
}
