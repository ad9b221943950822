/*
 * Runs a looping wheel of daily moods, built on an NGUI UIWrapContent, for the mood window.
 * ShowMood stores the mood list and the owning window, hooks up the item and center callbacks,
 * shifts the panel to the requested position and refreshes all items. OnUpdateItem folds each
 * item's unbounded realIndex onto the list and names the item after that entry's mood ID. OnCenter
 * copies the item's label into the center label and writes the parsed ID into the window's current
 * mood selection. Dragging hides the center label until the wheel settles again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    #region 每日心情滚轮
    public class UIWrapContentMood : MonoBehaviour
    {
        [SerializeField] private UIWrapContent m_WrapContent;
        [SerializeField] private UICenterOnChild m_CenterOnChild;
        [SerializeField] private UILabel m_CenterLabel;
        [SerializeField] private UIScrollView scrollView;

        /// <summary>
        /// Replaced by reference in ShowMood, so later changes to the caller's list show up in this
        /// wheel.
        /// </summary>
        private List<Item_t_mood> m_MoodList = new List<Item_t_mood>();

        private int m_TotalCount;
        private UI_FixMoodWnd m_wnd = null;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="moodList"></param>
        public void ShowMood(List<Item_t_mood> moodList, int m_index, UI_FixMoodWnd wnd)
        {
            m_MoodList = moodList;
            // moodList must hold at least one entry, because OnUpdateItem reduces realIndex modulo
            // this count.
            m_TotalCount = moodList.Count;
            m_wnd = wnd;

            // m_index is a 1-based position: m_index 1 gives 120, and m_index 4 with an itemSize
            // of 50 gives 3 * 50 + 120 = 270.
            float tempY = (m_index - 1) * m_WrapContent.itemSize + 120;

            if (null != m_WrapContent)
            {
                // Equal min and max indices make NGUI ignore the bounds, so the wheel wraps
                // without end.
                m_WrapContent.minIndex = 0;
                m_WrapContent.maxIndex = 0;
                m_WrapContent.cullContent = true;
                m_WrapContent.onInitializeItem = OnUpdateItem;
                m_CenterOnChild.onCenter = OnCenter;
            }

            scrollView.onDragStarted = OnDragStart;

            Vector2 clipOffset = scrollView.panel.clipOffset;
            clipOffset.x = 0;
            clipOffset.y = tempY;
            scrollView.panel.clipOffset = clipOffset;

            scrollView.transform.localPosition = new Vector3(0, -tempY, 0);

            m_WrapContent.UpdateAllItem();
        }


        private int dataIndex;
        /// <summary>  更新每个滚轮元素  </summary>
        private void OnUpdateItem(GameObject go, int index, int realIndex)
        {
            // With 5 moods, realIndex -2 gives 2, then 5 - 2 = 3. realIndex -5 gives 0 and stays
            // 0. realIndex 7 gives 2.
            dataIndex = Mathf.Abs(realIndex) % m_TotalCount;
            if (realIndex < 0 && dataIndex != 0)
            {
                dataIndex = m_TotalCount - dataIndex;
            }
            // The name stores the mood ID rather than the list position, and OnCenter parses it as
            // a byte, so mood IDs must lie between 0 and 255.
            go.name = m_MoodList[dataIndex].f_moodID.ToString();
            var wrapContent = go.GetComponent<Cell_BirthdayWnd>();
            if (wrapContent != null)
            {
                wrapContent.ShowMood(m_MoodList[dataIndex]);
            }
        }

        /// <summary>  当滚轮停止后的回调  </summary>
        private void OnCenter(GameObject go)
        {
            m_CenterLabel.cachedGameObject.SetActive(true);
            // Relies on the item's first child carrying a UILabel, and reuses that label's text
            // instead of looking the mood up again.
            m_CenterLabel.text = go.transform.GetChild(0).GetComponent<UILabel>().text;
            if (m_wnd != null)
            {
                // Only written when ShowMood was given a window. The value stored is the mood ID
                // taken from the object name.
                m_wnd.CurrSelectMood.m_moodIndex = byte.Parse(go.name);
            }
        }

        public void OnDragStart()
        {
            m_CenterLabel.cachedGameObject.SetActive(false);
        }
    }
    #endregion
}
