// Stand-in for NGUI's TypewriterEffect, written from the game's calls; it replaces NGUI. Shows its
// label's text a few characters at a time, charsPerSecond of them, then calls onFinished.
using System.Collections.Generic;
using UnityEngine;

public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    UILabel mLabel;
    string mFullText;
    float mShown;

    void OnEnable()
    {
        mLabel = GetComponent<UILabel>();
        mFullText = mLabel != null ? mLabel.text : null;
        mShown = 0f;
    }

    void Update()
    {
        if (mLabel == null || mFullText == null) return;
        if (mLabel.text != mFullText.Substring(0, Mathf.Min((int)mShown, mFullText.Length))) mFullText = mLabel.text;
        mShown += charsPerSecond * Time.deltaTime;
        int count = Mathf.Min((int)mShown, mFullText.Length);
        mLabel.text = mFullText.Substring(0, count);
        if (count < mFullText.Length) return;
        mFullText = null;
        EventDelegate.Execute(onFinished);
    }
}
