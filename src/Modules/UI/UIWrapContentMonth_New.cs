/*
 * Runs a looping month wheel for a birthday picker, built on an NGUI UIWrapContent. ShowMonth
 * hooks up the wrap content's item callback and the center-on-child callback, shifts the panel so
 * the given month sits at the start position, and refreshes every item. OnUpdateItem folds each
 * item's unbounded realIndex onto months 1 to 12 and stores that month in the item's object name.
 * OnCenter parses the name back into month when the wheel settles and passes it to the linked day
 * wheel, so the day list matches the chosen month. Dragging hides the center label until the next
 * center.
 */
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    #region 生日滚轮
    public class UIWrapContentMonth_New : MonoBehaviour
    {
        [SerializeField] private UIWrapContent m_WrapContent;
        [SerializeField] private UICenterOnChild m_CenterOnChild;
        [SerializeField] private UI_FixBirthdayWnd m_Wnd;
        [SerializeField] private UILabel m_CenterLabel;
        [SerializeField] private UIScrollView scrollView;
        [SerializeField] private UIWrapContentDay_New m_UIWrapContentDay;
        /// <summary>
        /// Period of the wheel: realIndex is folded modulo this count, so the wheel repeats every
        /// 12 items.
        /// </summary>
        private int m_TotalCount = 12;

        /// <summary>
        /// lastMonth only holds the month handed to ShowMonth, while month holds the value picked
        /// by centering and is what other code reads.
        /// </summary>
        private int lastMonth;
        public int month;

        /// <summary>
        /// 初始化
        /// </summary>
        public void ShowMonth(int month, int day)
        {
            lastMonth = month;

            // Months are 1-based, so month 1 gives 120 and month 3 with an itemSize of 60 gives 2
            // * 60 + 120 = 240.
            float tempY = (lastMonth - 1) * m_WrapContent.itemSize + 120;

            if (null != m_WrapContent)
            {
                // With minIndex equal to maxIndex, NGUI's UIWrapContent ignores both bounds, which
                // lets the wheel scroll endlessly in either direction.
                m_WrapContent.minIndex = 0;
                m_WrapContent.maxIndex = 0;
                m_WrapContent.cullContent = true;
                // The callbacks are assigned rather than added, so calling ShowMonth again
                // replaces them instead of stacking them.
                m_WrapContent.onInitializeItem = OnUpdateItem;
                m_CenterOnChild.onCenter = OnCenter;
            }

            scrollView.onDragStarted = OnDragStart;

            // The clip offset and the transform are moved by opposite amounts, so the panel's
            // clipping window stays over the same screen area while the content shifts by tempY.
            Vector2 clipOffset = scrollView.panel.clipOffset;
            clipOffset.x = 0;
            clipOffset.y = tempY;
            scrollView.panel.clipOffset = clipOffset;

            scrollView.transform.localPosition = new Vector3(0, -tempY, 0);

            // Re-runs onInitializeItem for every child so the labels match the new scroll
            // position.
            m_WrapContent.UpdateAllItem();
        }


        private int dataIndex;
        /// <summary>  更新每个滚轮元素  </summary>
        private void OnUpdateItem(GameObject go, int index, int realIndex)
        {
            // Negative indices count backwards: realIndex -1 gives 1, then 12 - 1 = 11, shown as
            // month 12. realIndex -12 gives 0 and stays 0 (month 1). realIndex 13 gives 1 (month
            // 2).
            dataIndex = Mathf.Abs(realIndex) % m_TotalCount;
            if (realIndex < 0 && dataIndex != 0)
            {
                dataIndex = m_TotalCount - dataIndex;
            }

            var index2 = dataIndex + 1;
            // The object name carries the month as text because OnCenter reads the month back from
            // it, so the name must stay a plain number.
            go.name = index2.ToString();
            var wrapContent = go.GetComponent<Cell_BirthdayWnd>();
            if (wrapContent != null)
            {
                wrapContent.Show(index2, true);
            }
        }

        /// <summary>  当滚轮停止后的回调  </summary>
        private void OnCenter(GameObject go)
        {
            m_CenterLabel.cachedGameObject.SetActive(true);
            // int.Parse throws if the centered item's name is not numeric.
            month =int.Parse(go.name);
            // Recomputes the day wheel's range for the newly chosen month.
            m_UIWrapContentDay.SetTotalValue(month);
        }

        public void OnDragStart()
        {
            m_CenterLabel.cachedGameObject.SetActive(false);
        }
    }
    #endregion
}
