// Stand-in for NGUI's UIButtonColor, written from the game's calls; it replaces NGUI. The colour of the
// button's widget in its normal state.
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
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
        get { return GetComponent<UIWidget>(); }
    }
}
