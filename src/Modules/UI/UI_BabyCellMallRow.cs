/*
 * Lays out one row of the mall grid by mapping a slice of a goods list onto a fixed array of goods
 * cells, and applies hide and try-on refreshes to all of them.
 */
using System.Collections.Generic;
using ClientData;
using UnityEngine;

namespace Modules.UI
{
    public class UI_BabyCellMallRow : UI_BaseWidget
    {
        [SerializeField]
        private UI_BabyCellMallGoods[] m_ArryGoods;

        /// <summary>
        /// Slot i shows list[min + i], and slots past the end of the list are hidden. For example,
        /// with 4 slots, min 8 and 10 goods, slots 0 and 1 show goods 8 and 9 and slots 2 and 3
        /// hide.
        /// </summary>
        public void InitData(UI_BabyCellMallGoods.IHandler handler, int min, int max, List<ClientGoodsData> list, UI_BabyMallWnd bagWnd)
        {
            int listCount = list.Count;
            for (int i = 0, iMax = m_ArryGoods.Length; i < iMax; ++i)
            {
                if (min + i >= listCount)
                {
                    m_ArryGoods[i].HideUI();
                    continue;
                }
                m_ArryGoods[i].ShowUI(handler, list[min + i],bagWnd);
            }
        }

        public void HideAllItem()
        {
            for (int i = 0, iMax = m_ArryGoods.Length; i < iMax; ++i)
            {
                m_ArryGoods[i].HideUI();
            }
        }

        public void UpdateIsTryOn(UI_BabyMallWnd bagWnd)
        {
            for (int i = 0, iMax = m_ArryGoods.Length; i < iMax; ++i)
            {
                // Each cell ignores this while its Show is false.
                m_ArryGoods[i].CheckIsEquipped(bagWnd);
            }
        }
    }
}
