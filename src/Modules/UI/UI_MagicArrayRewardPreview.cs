/*
 * Shows a slide-out preview of every spirit magic config entry in a wrap-content list. Show
 * creates the row cells on first use, takes a snapshot of the config entries, sets the list range,
 * and puts the slide tween back to its closed position. The open button and the close collider
 * both toggle the panel. The helper fills rows through OnInitializeItem, which hands each row the
 * whole config list and its index range.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientData;

namespace Modules.UI
{
    public class UI_MagicArrayRewardPreview : MonoBehaviour
    {
        [SerializeField]
        private GameObject btnOpen;
        [SerializeField]
        private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField]
        private GameObject rowPrefab;
        [SerializeField]
        private GameObject closeCollider;
        [SerializeField]
        private TweenPosition tpRoot;

        private List<UI_Cell_MagicArrayPreviewRow> rowList = new List<UI_Cell_MagicArrayPreviewRow>();
        private List<Item_t_spirit_magic> configList;

        private void Awake()
        {
            UIEventListener.Get(btnOpen).onClick = OnClickBtnOpen;
            UIEventListener.Get(closeCollider).onClick = OnClickBtnOpen;
            m_WrapContentHelp.onInitItem = OnInitializeItem;
        }

        public void Show()
        {
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                // Rows are created only on the first Show, and later calls reuse rowList.
                var goArray = m_WrapContentHelp.PrepareCell(rowPrefab);
                for (int i = 0, count = goArray.Count; i < count; i++)
                {
                    var _cell = goArray[i].GetComponent<UI_Cell_MagicArrayPreviewRow>();
                    // Only objects that carry the row component are kept.
                    if (_cell)
                    {
                        rowList.Add(_cell);
                    }
                }
            }
            // The list is rebuilt on every Show from the dictionary values, in the dictionary's
            // enumeration order.
            configList = new List<Item_t_spirit_magic>(Config_t_spirit_magic.Singleton.configDic.Values);
            m_WrapContentHelp.SetItemRange(configList.Count);
            m_WrapContentHelp.ResetPanelAndClildPos();
            // The tween is disabled and set to its start value so the panel opens closed, matching
            // isShow being false.
            tpRoot.enabled = false;
            tpRoot.tweenFactor = 0;
            tpRoot.value = tpRoot.from;
            isShow = false;
            closeCollider.SetActive(false);
        }

        public void Hide()
        {
            for (int i = 0, count = rowList.Count; i < count; i++)
            {
                rowList[i].Hide();
            }
        }

        private bool isShow;

        /// <summary>
        /// Each click reverses the current state. The collider is active only while the panel is
        /// open, so a click outside closes it.
        /// </summary>
        private void OnClickBtnOpen(GameObject go)
        {
            if (isShow)
            {
                closeCollider.SetActive(false);
                isShow = false;
                tpRoot.PlayReverse();
            }
            else
            {
                closeCollider.SetActive(true);
                isShow = true;
                tpRoot.PlayForward();
            }
        }

        void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            // wrapIndex selects the row, which receives the index range to display from the shared
            // config list.
            rowList[wrapIndex].InitData(minIndex, maxIndex, configList);

        }

    }
}
