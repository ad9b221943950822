// Stand-in for NGUI's UIButtonColor, written from the game's calls; it replaces NGUI. The colour of a
// button's widget in its normal state.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    /// <summary>The object whose widget takes the colour; the button's own when not set.</summary>
    public GameObject tweenTarget;

    public Color defaultColor
    {
        get
        {
            var w = targetWidget;
            return w != null ? w.color : Color.white;
        }
        set
        {
            var w = targetWidget;
            if (w != null) w.color = value;
        }
    }

    UIWidget targetWidget
    {
        get { return (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>(); }
    }
}
