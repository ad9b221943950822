/*
 * Fills two lists of task cells and returns their red points: daily cells from the client's star
 * light daily quest list, and weekly cells from the weekly task config. Each list is shown in one
 * of two modes. With 6 entries or fewer, the wrap content is turned off and the serialized cells
 * are filled in order, with the spare cells hidden. With more, the wrap content stays on and a
 * callback fills each recycled cell. Awake picks the mode, Show and Hide reset both scroll views,
 * and Show refills the lists that are in direct mode.
 */
using Config;
using ClientData;
using Common.Messenger;
using UnityEngine;
using System.Collections.Generic;
using UnityGMClient;
using Modules.Item;
using Modules.UI;
using YooAsset;
using Modules.Net;

internal class UI_StarLightTaskCtrl : MonoBehaviour
{
    /// <summary>
    /// Daily cells. In wrap mode the callback indexes this list by wrapIndex, so its order must
    /// match the order of the wrap content's children.
    /// </summary>
    [SerializeField]
    List<UI_CellDayTaskItem> m_ListDayTaskItem = new List<UI_CellDayTaskItem>();
    /// <summary>
    /// Weekly cells, with the same ordering rule as the daily list.
    /// </summary>
    [SerializeField]
    List<UI_CellWeekTaskItem> m_ListWeekTaskItem = new List<UI_CellWeekTaskItem>();
    /// <summary>
    /// Awake disables these wrap contents when a list has 6 entries or fewer, so they recycle cells
    /// only for longer lists.
    /// </summary>
    [SerializeField]
    private UIWrapContent m_WrapContentDay;
    [SerializeField]
    private UIWrapContent m_WrapContentWeek;

    /// <summary>
    /// ResetChildPos returns these scroll views to their start.
    /// </summary>
    [SerializeField]
    private UIScrollView m_ScrollViewDay;
    [SerializeField]
    private UIScrollView m_ScrollViewWeek;
    /// <summary>
    /// Runs once and chooses each list's mode. The callbacks are hooked only in wrap mode, so
    /// direct-mode cells get their data here and in Show, never through OnInitializeDayItem or
    /// OnInitializeWeekItem.
    /// </summary>
    public void Awake()
    {
        // Day count is the quest list length, so every quest is given a cell in the direct-fill
        // branch. With 6 quests, dayCount is 6 and cells 0 to 5 are filled.
        int dayCount = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientTask>.Singleton.StarLightDayQuestList.Count;
        // Direct mode: cells beyond the quest count are hidden, and quests beyond the cell count
        // get no cell.
        if (dayCount <= 6)
        {
            m_WrapContentDay.enabled = false;
            for (int i = 0, imax = m_ListDayTaskItem.Count; i < imax; ++i)
            {
                if (i < dayCount)
                {
                    // Only the direct path renames cells to their quest id here. Show refills data
                    // without renaming.
                    m_ListDayTaskItem[i].name = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientTask>.Singleton.StarLightDayQuestList[i].QuestID.ToString();
                    m_ListDayTaskItem[i].InitData(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientTask>.Singleton.StarLightDayQuestList[i]);
                }
                else
                {
                    m_ListDayTaskItem[i].Hide();
                }
            }
        }
        else
        {
            m_WrapContentDay.minIndex = 0;
            // The wrap range covers the full quest list, including the last quest.
            m_WrapContentDay.maxIndex = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientTask>.Singleton.StarLightDayQuestList.Count - 1;
            // Example: with 8 quests, realIndex runs from 0 to 7, and OnInitializeDayItem fills
            // whichever recycled cell shows that position.
            m_WrapContentDay.onInitializeItem = OnInitializeDayItem;
        }
        // The weekly list follows the same rule, based on the config's entry count. Entries are
        // read with configDic[i], using the loop index.
        if (Config_t_activity_Activeweeklytask.Singleton.configDic.Count <= 6)
        {
            m_WrapContentWeek.enabled = false;
            for (int i = 0, imax = m_ListWeekTaskItem.Count; i < imax; ++i)
            {
                if (i < Config_t_activity_Activeweeklytask.Singleton.configDic.Count)
                {
                    m_ListWeekTaskItem[i].name = Config_t_activity_Activeweeklytask.Singleton.configDic[i].f_TaskId.ToString();
                    m_ListWeekTaskItem[i].InitData(Config_t_activity_Activeweeklytask.Singleton.configDic[i]);

                }
                else
                {
                    m_ListWeekTaskItem[i].Hide();
                }
            }
        }
        else
        {
            m_WrapContentWeek.minIndex = 0;
            m_WrapContentWeek.maxIndex = Config_t_activity_Activeweeklytask.Singleton.configDic.Count - 1;
            m_WrapContentWeek.onInitializeItem = OnInitializeWeekItem;
        }

    }
    /// <summary>
    /// realIndex selects the quest and wrapIndex selects the serialized cell, while go is renamed
    /// to the quest id. This treats go and m_ListDayTaskItem[wrapIndex] as the same object.
    /// </summary>
    private void OnInitializeDayItem(GameObject go, int wrapIndex, int realIndex)
    {
        go.name = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientTask>.Singleton.StarLightDayQuestList[realIndex].QuestID.ToString();
        m_ListDayTaskItem[wrapIndex].InitData(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientTask>.Singleton.StarLightDayQuestList[realIndex]);

    }
    /// <summary>
    /// Works like the day callback, but reads the weekly config entry at realIndex.
    /// </summary>
    private void OnInitializeWeekItem(GameObject go, int wrapIndex, int realIndex)
    {
        go.name = Config_t_activity_Activeweeklytask.Singleton.configDic[realIndex].f_TaskId.ToString();
        m_ListWeekTaskItem[wrapIndex].InitData(Config_t_activity_Activeweeklytask.Singleton.configDic[realIndex]);

    }
    /// <summary>
    /// Order: scroll views are reset first, then UpdateAllItem runs on both wrap contents, then
    /// direct-mode cells are refilled from current data.
    /// </summary>
    public void Show()
    {
        ResetChildPos();
        m_WrapContentDay.UpdateAllItem(false);
        m_WrapContentWeek.UpdateAllItem(false);
        int dayCount = UnityGMClient.Network.Utility.CSingleton<ClientData.ClientTask>.Singleton.StarLightDayQuestList.Count;
        // The count is read again here, so the mode test uses the list's length at show time.
        if (dayCount <= 6)
        {
            for (int i = 0, imax = m_ListDayTaskItem.Count; i < imax; ++i)
            {
                if (i < dayCount)
                {
                    m_ListDayTaskItem[i].InitData(UnityGMClient.Network.Utility.CSingleton<ClientData.ClientTask>.Singleton.StarLightDayQuestList[i]);
                }
                else
                {
                    m_ListDayTaskItem[i].Hide();
                }
            }
        }
        if (Config_t_activity_Activeweeklytask.Singleton.configDic.Count <= 6)
        {
            for (int i = 0, imax = m_ListWeekTaskItem.Count; i < imax; ++i)
            {
                if (i < Config_t_activity_Activeweeklytask.Singleton.configDic.Count)
                {
                    m_ListWeekTaskItem[i].InitData(Config_t_activity_Activeweeklytask.Singleton.configDic[i]);

                }
                else
                {
                    m_ListWeekTaskItem[i].Hide();
                }
            }
        }
    }
    /// <summary>
    /// NGUI scrolling moves the panel's clip offset and the scroll view's local position together.
    /// Zeroing both puts the content back at its first entry.
    /// </summary>
    public void ResetChildPos()
    {
        m_ScrollViewDay.restrictWithinPanel = true;
        m_ScrollViewDay.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        m_ScrollViewDay.GetComponent<Transform>().localPosition = Vector3.zero;

        m_ScrollViewWeek.restrictWithinPanel = true;
        m_ScrollViewWeek.GetComponent<UIPanel>().clipOffset = Vector2.zero;
        m_ScrollViewWeek.GetComponent<Transform>().localPosition = Vector3.zero;

    }
    /// <summary>
    /// Only resets scroll positions and calls UpdateAllItem. The cells keep their data until Show
    /// refills them.
    /// </summary>
    public void Hide()
    {
        ResetChildPos();
        m_WrapContentDay.UpdateAllItem(false);
        m_WrapContentWeek.UpdateAllItem(false);
    }

    /// <summary>
    /// Lazily yields one red point per serialized cell, every day cell and then every week cell,
    /// hidden cells included. CreateRedPoint runs only as the caller enumerates.
    /// </summary>
    public IEnumerable<LittleRedPoint> GetRedPoint()
    {
        for (int i = 0, iMax = m_ListDayTaskItem.Count; i < iMax; ++i)
        {
            yield return m_ListDayTaskItem[i].CreateRedPoint();
        }
        for (int i = 0, iMax = m_ListWeekTaskItem.Count; i < iMax; ++i)
        {
            yield return m_ListWeekTaskItem[i].CreateRedPoint();
        }
    }
}
