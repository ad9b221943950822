// Stand-in for NGUI's UICheckBox, written from the game's calls; it replaces NGUI. A checkbox with a
// single change delegate that gets the box; with a group it is a radio button, one on at a time.
using System.Collections.Generic;
using UnityEngine;

public class UICheckBox : MonoBehaviour
{
    public delegate void OnStateChange(UICheckBox checkBox);

    static readonly List<UICheckBox> mList = new List<UICheckBox>();

    /// <summary>The box's index in its group, for the change delegate.</summary>
    public int mIndex;

    /// <summary>The label beside the box.</summary>
    public UILabel labelChild;

    /// <summary>The radio group: of the boxes with the same non-zero group, one at most is on.</summary>
    public int group;

    public bool startsActive;

    public OnStateChange onChange;

    bool mChecked;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mChecked : startsActive; }
        set { Set(value); }
    }

    void OnEnable() { mList.Add(this); }

    void OnDisable() { mList.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mStarted = true;
        mChecked = !startsActive;
        Set(startsActive, false);
    }

    void OnClick()
    {
        if (!enabled) return;
        if (group != 0 && value) return;
        Set(!value);
    }

    public void Set(bool state) { Set(state, true); }

    /// <summary>Checks or unchecks the box; checking it unchecks the others of its group. notify says
    /// whether onChange is called.</summary>
    public void Set(bool state, bool notify)
    {
        if (!mStarted)
        {
            startsActive = state;
            return;
        }
        if (mChecked == state) return;
        if (group != 0 && state)
        {
            foreach (var other in mList.ToArray())
                if (other != this && other.group == group) other.Set(false, notify);
        }
        mChecked = state;
        if (notify && onChange != null) onChange(this);
    }
}
