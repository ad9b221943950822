// Stand-in for NGUI's UIGrid, written from the game's calls; it replaces NGUI. Lays its children out in
// cells of cellWidth x cellHeight, in rows (or columns) of maxPerLine, from its origin rightwards and
// downwards, in their order under it.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;

    /// <summary>Cells in a row (or column); 0 for one line.</summary>
    public int maxPerLine;

    public float cellWidth = 200f;

    public float cellHeight = 200f;

    /// <summary>Whether inactive children are left out of the layout.</summary>
    public bool hideInactive = true;

    /// <summary>Set to lay the children out at the next update.</summary>
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow) Reposition();
    }

    /// <summary>The children that the layout places, in order.</summary>
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            var t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        var list = GetChildList();
        return index < list.Count ? list[index] : null;
    }

    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.SetParent(transform, false);
        Reposition();
    }

    public void Reposition()
    {
        repositionNow = false;
        var list = GetChildList();
        for (int i = 0; i < list.Count; ++i)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            var t = list[i];
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * cell, -cellHeight * line, z)
                : new Vector3(cellWidth * line, -cellHeight * cell, z);
        }
    }
}
