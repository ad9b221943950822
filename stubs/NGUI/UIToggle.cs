// Stand-in for NGUI's UIToggle, written from the game's calls; it replaces NGUI. A checkbox or, with a
// group, a radio button: a click flips it, a group keeps one on, and onChange is called on each change.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    public static readonly List<UIToggle> list = new List<UIToggle>();

    /// <summary>The toggle whose onChange is being called.</summary>
    public static UIToggle current;

    /// <summary>The radio group: of the toggles with the same non-zero group, one at most is on.</summary>
    public int group;

    public bool startsActive;

    /// <summary>Whether a click may turn off the only toggle on in its group.</summary>
    public bool optionCanBeNone;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted;

    /// <summary>Whether it is on. Before it starts, setting it sets startsActive.</summary>
    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    void OnEnable() { list.Add(this); }

    void OnDisable() { list.Remove(this); }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive, false);
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }

    public void Set(bool state) { Set(state, true); }

    /// <summary>Turns it on or off; turning it on turns the others of its group off. notify says
    /// whether onChange is called.</summary>
    public void Set(bool state, bool notify)
    {
        if (!mStarted)
        {
            mIsActive = state;
            startsActive = state;
            return;
        }
        if (mIsActive == state) return;
        if (group != 0 && state)
        {
            foreach (var other in list.ToArray())
                if (other != this && other.group == group) other.Set(false, notify);
        }
        mIsActive = state;
        if (notify && current == null)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = null;
            }
        }
    }
}
