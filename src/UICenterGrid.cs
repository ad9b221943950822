using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A grid whose cells stand centred on its own position: laid out as UIGrid lays them, then moved
/// back by half the row (or column) they make.
/// </summary>
public class UICenterGrid : UIGrid
{
    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    void Start()
    {
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
            Reposition();
    }

    public new void Reposition()
    {
        base.Reposition();
        List<Transform> list = GetChildList();
        int perLine = maxPerLine > 0 ? Mathf.Min(maxPerLine, list.Count) : list.Count;
        if (perLine == 0)
            return;
        Vector3 offset = arrangement == Arrangement.Horizontal
            ? new Vector3(-cellWidth * (perLine - 1) * 0.5f, 0f, 0f)
            : new Vector3(0f, cellHeight * (perLine - 1) * 0.5f, 0f);
        for (int i = 0; i < list.Count; i++)
            list[i].localPosition += offset;
    }
}
