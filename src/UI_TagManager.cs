using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of tabs: one is selected at a time, and selecting one (by a click on its cell or by
/// SetSelectedIndex) marks the cells and tells onChooseHandle the index when it is another tab
/// than the selected one (a handler may select its own tab again). A hidden tab
/// (SetTagStatus) can still be selected by code.
/// </summary>
public class UI_TagManager : MonoBehaviour
{
    public delegate void OnChooseHandle(int index);

    [Serializable]
    public class TagData
    {
        public UI_TagCell m_Cell;
    }

    public List<TagData> TagArray = new List<TagData>();

    public OnChooseHandle onChooseHandle;

    private int m_SelectedIndex = -1;

    public int SelectedIndex
    {
        get { return m_SelectedIndex; }
    }

    private void Awake()
    {
        for (int i = 0; i < TagArray.Count; i++)
        {
            int index = i;
            UIEventListener.Get(TagArray[i].m_Cell.gameObject).onClick = go => SetSelectedIndex(index);
        }
    }

    public void SetSelectedIndex(int index)
    {
        bool changed = index != m_SelectedIndex;
        m_SelectedIndex = index;
        for (int i = 0; i < TagArray.Count; i++)
            TagArray[i].m_Cell.SetSelected(i == index);
        if (changed && onChooseHandle != null)
            onChooseHandle(index);
    }

    /// <summary>Shows or hides the tab at this index.</summary>
    public void SetTagStatus(int index, bool status)
    {
        TagArray[index].m_Cell.gameObject.SetActive(status);
    }
}
