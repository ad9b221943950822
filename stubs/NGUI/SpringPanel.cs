// Stand-in for NGUI's SpringPanel, written from the game's calls; it replaces NGUI. Eases a scroll view's
// panel to a position over the frames, moving its clip offset with it, then calls onFinished.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        float t = NGUIMath.SpringLerp(strength, Time.deltaTime);
        var before = transform.localPosition;
        var after = Vector3.Lerp(before, target, t);
        bool done = (after - target).sqrMagnitude < 0.01f;
        if (done) after = target;
        var sv = GetComponent<UIScrollView>();
        if (sv != null) sv.MoveRelative(after - before);
        else transform.localPosition = after;
        if (!done) return;
        enabled = false;
        if (onFinished != null) onFinished();
    }

    /// <summary>Starts (or retargets) the spring of the object to pos.</summary>
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        var sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}
