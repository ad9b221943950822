/*
 * Runs the day wheel of the birthday picker. ShowDay scrolls to the given day, hooks the centering
 * and drag callbacks, and sets the day count for the month; the wrap content then calls
 * OnUpdateItem, which labels each cell with a day number and names its object after it. When a
 * cell is centered, OnCenter copies its label to m_CenterLabel and parses the object name into the
 * public day field, so the naming in OnUpdateItem and the parse in OnCenter must stay in step.
 * Dragging hides the center label until the next centering, while Update keeps its text in sync
 * with the centered cell.
 */
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    public class UIWrapContentDay_New : MonoBehaviour
    {
        [SerializeField]
        private UIWrapContent m_WrapContent;
        [SerializeField]
        private UICenterOnChild m_CenterOnChild;
        [SerializeField]
        private UI_FixBirthdayWnd m_Wnd;
        [SerializeField]
        private UILabel m_CenterLabel;
        /// <summary>
        /// Selected day, 1-based, set by OnCenter from the centered cell's name.
        /// </summary>
        public int day;
        [SerializeField]
        private UIScrollView scrollView;
        private int m_lastDay;
        //数据索引
        private int dataIndex = 0;
        //总数
        private int m_TotalCount = 30;
        private bool m_IsUpdateDays = true;

        public void ShowDay(int month, int day)
        {
            // The offset is (day - 1) * itemSize + 120; for example, itemSize 40 and day 3 give
            // 200. The clip offset moves by +200 and the scroll view by -200, shifting the content
            // and the clip window by opposite amounts so the chosen day comes into view.
            m_lastDay = day;
            float tempScrollY = (m_lastDay - 1) * m_WrapContent.itemSize + 120;
            m_CenterOnChild.onCenter = OnCenter;

            scrollView.onDragStarted = OnDragStart;
            Vector2 clipOffset = scrollView.panel.clipOffset;
            clipOffset.x = 0;
            clipOffset.y = tempScrollY;
            scrollView.panel.clipOffset = clipOffset;

            scrollView.transform.localPosition = new Vector3(0, -tempScrollY, 0);

            SetTotalValue(month);
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="go"></param>
        /// <param name="index"></param>
        /// <param name="realIndex"></param>
        void OnUpdateItem(GameObject go, int index, int realIndex)
        {
            // Same wrap-to-range mapping as the photo strip, plus 1 for a 1-based day: with 31
            // days, realIndex -1 gives day 31 and realIndex 31 gives day 1.
            dataIndex = Mathf.Abs(realIndex) % m_TotalCount;

            if (realIndex < 0 && dataIndex != 0)
            {
                dataIndex = m_TotalCount - dataIndex;
            }

            int i = dataIndex + 1;
            // OnCenter parses this name back into day.
            go.name = i.ToString();

            Cell_BirthdayWnd cell = go.GetComponent<Cell_BirthdayWnd>();

            if (cell != null)
            {
                cell.Show(i, false);
            }
        }

        private void Update()
        {
            // Polls every frame rather than waiting for OnCenter, so the label follows the
            // centered cell as it changes.
            UpdateMonthValue();
        }

        private bool IsLeapYear(int year)
        {
            // Leap when divisible by 4 but not by 100, or divisible by 400; 1900 is not leap and
            // 2000 is.
            if (((year % 4 == 0) && (year % 100 != 0)) || (year % 400 == 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置总值 day 没有开启滚动 只点击单一的时候
        /// </summary>
        /// <param name="month"></param>
        public void SetTotalValue(int month)
        {
            // Months 1 to 7 have 31 days when odd and 30 when even; months 8 to 12 have 31 when
            // even and 30 when odd. February is checked against the year 2000, which IsLeapYear
            // treats as leap, so it gets 29. A month outside 1 to 12 keeps the previous count.
            if (m_IsUpdateDays)
            {
                bool isLeap = IsLeapYear(2000);
                if ((month >= 1) && (month <= 12))
                {
                    if (month <= 7)
                    {
                        if (month % 2 == 0)
                        {
                            m_TotalCount = 30;

                            if (isLeap && 2 == month)
                            {
                                m_TotalCount = 29;
                            }

                            else if (!isLeap && 2 == month)
                            {
                                m_TotalCount = 28;
                            }
                        }
                        else
                        {
                            m_TotalCount = 31;
                        }
                    }
                    else
                    {
                        if (month % 2 == 0)
                        {
                            m_TotalCount = 31;
                        }
                        else
                        {
                            m_TotalCount = 30;
                        }
                    }
                }

                if (null != m_WrapContent)
                {
                    m_WrapContent.minIndex = 0;
                    m_WrapContent.maxIndex = 0;

                    // The handler is attached only once, even though ShowDay can run many times;
                    // UpdateAllItem then re-labels the existing cells for the new count.
                    if (m_WrapContent.onInitializeItem == null)
                    {
                        m_WrapContent.onInitializeItem = OnUpdateItem;
                    }

                    m_WrapContent.UpdateAllItem();
                }
            }
        }

        private void UpdateMonthValue()
        {
            if (null != m_CenterOnChild && null != m_CenterOnChild.centeredObject)
            {
                // Takes the label on the centered cell's first child. Empty text is ignored, so
                // the center label keeps its last value.
                UILabel label = m_CenterOnChild.centeredObject.transform.GetChild(0).GetComponent<UILabel>();

                if (null != label && !string.IsNullOrEmpty(label.text))
                {
                    m_CenterLabel.text = label.text;
                }
            }
        }

        private void OnCenter(GameObject go)
        {
            // Re-shows the label hidden by OnDragStart. int.Parse throws unless the object name is
            // a number, which holds for cells named by OnUpdateItem.
            this.m_CenterLabel.cachedGameObject.SetActive(true);
            this.m_CenterLabel.text = go.transform.GetChild(0).GetComponent<UILabel>().text;

            day = int.Parse(go.name);
        }

        //拖拽
        public void OnDragStart()
        {
            // Hides the center label while dragging; OnCenter shows it again when a cell settles
            // in the center.
            this.m_CenterLabel.cachedGameObject.SetActive(false);
        }
    }
}
