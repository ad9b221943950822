// Stand-in for NGUI's UIProgressBar, written from the game's calls; it replaces NGUI. A value from 0 to
// 1, in steps where numberOfSteps is above 1; onChange is called when it changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
    public delegate void OnDragFinished();

    /// <summary>The bar whose onChange is being called.</summary>
    public static UIProgressBar current;

    /// <summary>The thumb that marks the value.</summary>
    public Transform thumb;

    public int numberOfSteps;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public OnDragFinished onDragFinished;

    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            if (before == this.value || current != null) return;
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
