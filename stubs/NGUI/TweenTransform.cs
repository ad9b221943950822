// Stand-in for NGUI's TweenTransform, written from the game's calls; it replaces NGUI. Moves, turns and
// scales its object from one transform's place to another's.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null) return;
        var start = from != null ? from : to;
        transform.position = start.position * (1f - factor) + to.position * factor;
        transform.localScale = start.localScale * (1f - factor) + to.localScale * factor;
        transform.rotation = Quaternion.Slerp(start.rotation, to.rotation, factor);
    }
}
