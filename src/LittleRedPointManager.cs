using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

/// <summary>
/// Puts the red dots on the windows' parts. A registered window gives its dots, each shown while
/// its check holds. Show turns a part's dot on or off by the part's key (its hash code) from an
/// event; the event's state stands until RemoveEventDrive, and a dot shows when its check or its
/// event says so.
/// </summary>
public class LittleRedPointManager : CSingleton<LittleRedPointManager>
{
    private readonly List<LittleRedPoint> m_Points = new List<LittleRedPoint>();
    private readonly Dictionary<string, bool> m_EventDrive = new Dictionary<string, bool>();

    public void Register(ILittleRedPointable owner)
    {
        foreach (LittleRedPoint point in owner.GetLittleRedPoint())
        {
            point.Dot = MakeDot(point);
            m_Points.Add(point);
            Refresh(point);
        }
    }

    public void Show(string key, bool show)
    {
        m_EventDrive[key] = show;
        foreach (LittleRedPoint point in Points(key))
            Refresh(point);
    }

    public void RemoveEventDrive(string key)
    {
        m_EventDrive.Remove(key);
        foreach (LittleRedPoint point in Points(key))
            Refresh(point);
    }

    private static string Key(Transform part)
    {
        return part.gameObject.GetHashCode().ToString();
    }

    /// <summary>The dots on the part of this key, whether the key is the part's or one of its components'.</summary>
    private IEnumerable<LittleRedPoint> Points(string key)
    {
        m_Points.RemoveAll(point => point.Parent == null);
        foreach (LittleRedPoint point in m_Points)
        {
            if (Key(point.Parent) == key || point.Parent.GetHashCode().ToString() == key || point.EventKey == key)
                yield return point;
        }
    }

    private void Refresh(LittleRedPoint point)
    {
        bool byObject, byTransform;
        m_EventDrive.TryGetValue(Key(point.Parent), out byObject);
        m_EventDrive.TryGetValue(point.Parent.GetHashCode().ToString(), out byTransform);
        bool byKey = false;
        if (!string.IsNullOrEmpty(point.EventKey))
            m_EventDrive.TryGetValue(point.EventKey, out byKey);
        point.Dot.SetActive(byObject || byTransform || byKey || (point.Check != null && point.Check()));
    }

    private static GameObject MakeDot(LittleRedPoint point)
    {
        NGUIAssetItem item = new NGUIAssetItem("common", "little_red_point");
        item.Load(null);
        GameObject dot = item.Instantiate(point.Parent);
        dot.transform.localPosition = point.Offset;
        UIWidget widget = dot.GetComponent<UIWidget>();
        if (widget != null)
            widget.depth = point.SortingOrder;
        return dot;
    }
}
