using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A row of tabs: one is selected at a time. SetSelectedIndex marks the cells only: the code that
/// selects a tab fills it itself (windows select their tabs in Awake, before their data is there,
/// and a handler may select its own tab again). A click on another tab's cell selects it and tells
/// onChooseHandle the index. A hidden tab (SetTagStatus) can still be selected by code.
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
            UIEventListener.Get(TagArray[i].m_Cell.gameObject).onClick = go => OnClickTag(index);
        }
    }

    private void OnClickTag(int index)
    {
        bool changed = index != m_SelectedIndex;
        SetSelectedIndex(index);
        if (changed && onChooseHandle != null)
            onChooseHandle(index);
    }

    public void SetSelectedIndex(int index)
    {
        m_SelectedIndex = index;
        for (int i = 0; i < TagArray.Count; i++)
            TagArray[i].m_Cell.SetSelected(i == index);
    }

    /// <summary>Shows or hides the tab at this index.</summary>
    public void SetTagStatus(int index, bool status)
    {
        TagArray[index].m_Cell.gameObject.SetActive(status);
    }
}
