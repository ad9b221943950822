/*
 * Slide-out panel that previews the hatch rewards of the currently chosen egg in a recycling wrap
 * list. The open button and a full-screen close collider both toggle the panel: they play a
 * position tween forward or in reverse, and rebuild the list when it opens. Rows are prepared and
 * the config rows collected only on the first open. Later opens only refilter by the index set
 * through SetChooseEggIndex and reset the list.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;

namespace Modules.UI
{
    public class UI_SpiritHatchRewardPreview : MonoBehaviour
    {
        [SerializeField] private GameObject btnOpen;
        [SerializeField] private UIWrapContentHelper m_WrapContentHelp;
        [SerializeField] private GameObject rowPrefab;
        [SerializeField] private GameObject closeCollider;
        [SerializeField] private TweenPosition tpRoot;
        private List<Item_t_spirit_hatch> configList;
        private bool isShow;
        private List<UI_Cell_SpiritHatchPreviewRow> rowList = new List<UI_Cell_SpiritHatchPreviewRow>();
        private List<Item_t_spirit_hatch> chooseList = new List<Item_t_spirit_hatch>();
        private int nowIndex;

        private void Awake()
        {
            UIEventListener.Get(btnOpen).onClick = OnClickBtnOpen;
            UIEventListener.Get(closeCollider).onClick = OnClickBtnOpen;
            m_WrapContentHelp.onInitItem = OnInitializeItem;
            // Starts the tween disabled at its from position, so the panel begins closed whatever
            // the prefab saved.
            tpRoot.enabled = false;
            tpRoot.tweenFactor = 0;
            tpRoot.value = tpRoot.from;
            closeCollider.SetActive(false);
        }

        /// <summary>
        /// Sets which egg's rows Show keeps. It only takes effect the next time the panel is
        /// opened.
        /// </summary>
        public void SetChooseEggIndex(int chooseIndex)
        {
            nowIndex = chooseIndex;
        }

        private void Show()
        {
            if (!m_WrapContentHelp.WasInitPrefab)
            {
                List<GameObject> list = m_WrapContentHelp.PrepareCell(rowPrefab);
                for (int i = 0, imax = list.Count; i < imax; ++i)
                {
                    UI_Cell_SpiritHatchPreviewRow c = list[i].GetComponent<UI_Cell_SpiritHatchPreviewRow>();
                    if (c)
                    {
                        rowList.Add(c);
                    }
                }
                // Takes one copy of all hatch config rows. Later opens reuse this copy.
                configList = new List<Item_t_spirit_hatch>(Config_t_spirit_hatch.Singleton.configDic.Values);
            }
            chooseList.Clear();
            for (int i = 0; i < configList.Count; i++)
            {
                // Keeps rows whose f_SpiritEgg equals the chosen index. If none match, the list
                // range becomes 0.
                if (configList[i].f_SpiritEgg == nowIndex)
                {
                    chooseList.Add(configList[i]);
                }
            }
            m_WrapContentHelp.SetItemRange(chooseList.Count);
            m_WrapContentHelp.ResetPanelAndClildPos();
        }

        /// <summary>
        /// Hides the row cells only. It does not change isShow or play the tween.
        /// </summary>
        public void Hide()
        {
            for (int i = 0, imax = rowList.Count; i < imax; ++i)
            {
                rowList[i].Hide();
            }
        }

        private void OnClickBtnOpen(GameObject go)
        {
            if (isShow)
            {
                closeCollider.SetActive(false);
                isShow = false;
                tpRoot.PlayReverse();
                return;
            }

            closeCollider.SetActive(true);
            isShow = true;
            tpRoot.PlayForward();
            Show();
        }

        /// <summary>
        /// Called by the wrap helper when it recycles a row: wrapIndex selects the row component,
        /// and minIndex and maxIndex are passed on so the row reads its entries from chooseList.
        /// </summary>
        private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
        {
            rowList[wrapIndex].InitData(minIndex, maxIndex, chooseList);
        }
    }
}
