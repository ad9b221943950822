using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll list's content: it makes one child from a template for each entry and has the
/// owner fill a child with its entry whenever the list is made or refreshed.
/// </summary>
public class SuperScrollListWrapper : MonoBehaviour
{
    private Action<GameObject, int> m_OnRefresh;
    private readonly List<GameObject> m_Items = new List<GameObject>();

    public void SetRefreshCallback(Action<GameObject, int> onRefresh)
    {
        m_OnRefresh = onRefresh;
    }

    /// <summary>
    /// Makes count children from the template (reusing those already made and not destroyed,
    /// as a card may destroy itself when hidden; hiding the rest) and fills them.
    /// </summary>
    public void SpawnNewList(GameObject template, int count)
    {
        m_Items.RemoveAll(item => item == null);
        while (m_Items.Count < count)
        {
            m_Items.Add(NGUITools.AddChild(gameObject, template));
        }
        for (int i = 0; i < m_Items.Count; i++)
        {
            m_Items[i].SetActive(i < count);
        }
        UIGrid grid = GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.repositionNow = true;
        }
        RefreshAllItems();
    }

    public void RefreshAllItems()
    {
        for (int i = 0; i < m_Items.Count; i++)
        {
            if (m_Items[i].activeSelf && m_OnRefresh != null)
            {
                m_OnRefresh(m_Items[i], i);
            }
        }
    }
}
