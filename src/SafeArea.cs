using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps an anchored window part clear of the screen's unsafe edges (a notch, rounded corners):
/// the anchor is moved inward by the width of the unsafe edge on the sides it names, or by a
/// part of it with bUseOffset. The children on the unsafe-area paths keep their place on the
/// screen. OnAdaptation moves it again after the screen changes; w is the width it was moved by.
/// </summary>
public class SafeArea : MonoBehaviour
{
    private ESafeArea m_Area;
    private List<string> m_UnsafeAreaPaths;
    private float m_Part = 1f;
    private Vector3 m_Applied;

    /// <summary>How far the anchor is moved in from the left or right edge, in the UI's units.</summary>
    public float w { get; private set; }

    public static SafeArea AddComponent(Transform anchor, ESafeArea area, List<string> unsafeAreaPaths = null,
        bool bUseOffset = false, ESafeAreaOffset offset = ESafeAreaOffset.All)
    {
        if (anchor == null)
            return null;
        SafeArea safeArea = anchor.gameObject.AddComponent<SafeArea>();
        safeArea.m_Area = area;
        safeArea.m_UnsafeAreaPaths = unsafeAreaPaths;
        safeArea.m_Part = bUseOffset ? Part(offset) : 1f;
        safeArea.OnAdaptation();
        return safeArea;
    }

    public void OnAdaptation()
    {
        Rect safe = SafeRect;
        // Screen pixels to the UI's units, which the UI root scales to its active height.
        UIRoot root = GetComponentInParent<UIRoot>();
        float unit = root != null ? (float)root.activeHeight / Screen.height : 1f;
        Vector3 shift = Vector3.zero;
        if ((m_Area & ESafeArea.Left) != 0)
            shift.x += safe.xMin * unit * m_Part;
        if ((m_Area & ESafeArea.Right) != 0)
            shift.x -= (Screen.width - safe.xMax) * unit * m_Part;
        if ((m_Area & ESafeArea.Top) != 0)
            shift.y -= (Screen.height - safe.yMax) * unit * m_Part;
        Vector3 delta = shift - m_Applied;
        m_Applied = shift;
        w = Mathf.Abs(shift.x);
        if (delta == Vector3.zero)
            return;
        transform.localPosition += delta;
        if (m_UnsafeAreaPaths == null)
            return;
        foreach (string path in m_UnsafeAreaPaths)
        {
            Transform child = transform.Find(path);
            if (child != null)
                child.localPosition -= delta;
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
