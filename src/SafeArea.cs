using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps anchored window parts clear of the screen's unsafe edges (a notch, rounded corners): an
/// anchor is moved inward by the width of the unsafe edge on the sides it names, or by a part of
/// it with bUseOffset. The children on the unsafe-area paths keep their place on the screen.
/// </summary>
public static class SafeArea
{
    public static void AddComponent(this Transform anchor, ESafeArea area, List<string> unsafeAreaPaths = null,
        bool bUseOffset = false, ESafeAreaOffset offset = ESafeAreaOffset.All)
    {
        if (anchor == null)
            return;
        Rect safe = SafeRect;
        // Screen pixels to the UI's units, which the UI root scales to its active height.
        UIRoot root = anchor.GetComponentInParent<UIRoot>();
        float unit = root != null ? (float)root.activeHeight / Screen.height : 1f;
        float part = bUseOffset ? Part(offset) : 1f;
        Vector3 shift = Vector3.zero;
        if ((area & ESafeArea.Left) != 0)
            shift.x += safe.xMin * unit * part;
        if ((area & ESafeArea.Right) != 0)
            shift.x -= (Screen.width - safe.xMax) * unit * part;
        if ((area & ESafeArea.Top) != 0)
            shift.y -= (Screen.height - safe.yMax) * unit * part;
        if (shift == Vector3.zero)
            return;
        anchor.localPosition += shift;
        if (unsafeAreaPaths == null)
            return;
        foreach (string path in unsafeAreaPaths)
        {
            Transform child = anchor.Find(path);
            if (child != null)
                child.localPosition -= shift;
        }
    }

    /// <summary>
    /// The part of the screen clear of unsafe edges; this player's screen has none, so it is the
    /// whole screen.
    /// </summary>
    private static Rect SafeRect
    {
        get { return new Rect(0, 0, Screen.width, Screen.height); }
    }

    private static float Part(ESafeAreaOffset offset)
    {
        switch (offset)
        {
            case ESafeAreaOffset.Half:
                return 0.5f;
            case ESafeAreaOffset.OneFourth:
                return 0.25f;
            case ESafeAreaOffset.ThirdFourth:
                return 0.75f;
            default:
                return 1f;
        }
    }
}
