using System;
using UnityEngine;

/// <summary>
/// A red dot that a window asks for on one of its parts: where it goes (the part, the order it
/// draws in and an offset), the function it belongs to, and the check that says whether it
/// shows.
/// </summary>
public class LittleRedPoint
{
    public eFuncOpenKey FuncKey;
    public Transform Parent;
    public int SortingOrder;
    public Vector3 Offset;
    public Func<bool> Check;

    /// <summary>The key that LittleRedPointManager.Show turns the dot on and off by, if any.</summary>
    public string EventKey;

    /// <summary>The dot made for it under the part, once the window is registered.</summary>
    public GameObject Dot;

    public LittleRedPoint(eFuncOpenKey funcKey, Transform parent, int sortingOrder, Vector3 offset, Func<bool> check)
    {
        FuncKey = funcKey;
        Parent = parent;
        SortingOrder = sortingOrder;
        Offset = offset;
        Check = check;
    }

    /// <summary>A dot just over a widget.</summary>
    public LittleRedPoint(eFuncOpenKey funcKey, UIWidget widget, Vector3 offset, Func<bool> check)
        : this(funcKey, widget.transform, widget.depth + 1, offset, check)
    {
    }

    /// <summary>A dot that events turn on and off under eventKey.</summary>
    public LittleRedPoint(eFuncOpenKey funcKey, Transform parent, int sortingOrder, Vector3 offset, string eventKey)
        : this(funcKey, parent, sortingOrder, offset, (Func<bool>)null)
    {
        EventKey = eventKey;
    }

    public LittleRedPoint(eFuncOpenKey funcKey, UIWidget widget, Vector3 offset, string eventKey, Func<bool> check = null)
        : this(funcKey, widget, offset, check)
    {
        EventKey = eventKey;
    }
}
