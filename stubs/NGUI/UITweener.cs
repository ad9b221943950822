// Stand-in for NGUI's UITweener, written from the game's calls; it replaces NGUI. The base of the
// tweens: a factor that goes from 0 to 1 (or back) over duration seconds after delay, advanced each
// frame, eased by method, given to the tween's property; when it ends, onFinished is called and
// callWhenFinished is sent to eventReceiver.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }

    public enum Style { Once, Loop, PingPong }

    /// <summary>The tween whose onFinished is being called.</summary>
    public static UITweener current;

    public Method method = Method.Linear;

    public Style style = Style.Once;

    public bool ignoreTimeScale = true;

    public float delay;

    public float duration = 1f;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    /// <summary>The object that gets callWhenFinished sent to it when the tween ends.</summary>
    public GameObject eventReceiver { get; set; }

    public string callWhenFinished;

    bool mStarted;
    float mStartTime;
    float mFactor;
    float mDirection = 1f;

    public float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; } }

    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    protected virtual void Start() { Update(); }

    protected void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;
        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor += 1f - Mathf.Floor(mFactor + 1f);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }
        }
        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            Finish();
        }
        else Sample(mFactor, false);
    }

    void Finish()
    {
        if (current != null) return;
        current = this;
        try
        {
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                UICamera.SendMessage(eventReceiver, callWhenFinished, this);
        }
        finally
        {
            current = null;
        }
    }

    /// <summary>Gives the property its value at factor, eased by method.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        switch (method)
        {
            case Method.EaseIn: val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val)); break;
            case Method.EaseOut: val = Mathf.Sin(0.5f * Mathf.PI * val); break;
            case Method.EaseInOut: val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI); break;
        }
        OnUpdate(val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play() { Play(true); }

    /// <summary>Plays on from where it is, towards to (forward) or back towards from.</summary>
    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
        Update();
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    /// <summary>Goes back to the start of its direction (from when forward), to wait its delay again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

    public void SetOnFinished(EventDelegate del)
    {
        onFinished.Clear();
        if (del != null) onFinished.Add(del);
    }

    public void RemoveOnFinished(EventDelegate del)
    {
        if (del != null) EventDelegate.Remove(onFinished, del.callback);
    }

    /// <summary>Makes the property's current value the tween's from.</summary>
    public virtual void SetStartToCurrentValue() { }

    /// <summary>The tween of type T on the object, added if it has none, set to run once over duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        var comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }
}
