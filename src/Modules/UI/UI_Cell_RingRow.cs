/*
 * Fills a fixed row of ring cells from a slice of a Ring list. It can also hide all cells or
 * redraw their backgrounds.
 */
using System.Collections.Generic;
using Config;
using UnityEngine;
using ClientData;

namespace Modules.UI
{
    class UI_Cell_RingRow : MonoBehaviour
    {
        [SerializeField]
        private UI_Cell_ChruchRingItem[] m_ArryGoods;

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="list"></param>
        /// <param name="ringWnd"></param>
        public void InitData(int min, int max, List<Ring> list,UI_ChurchRingWnd ringWnd)
        {
            // Slot j shows list[min + j], and any slot past the end of the list is hidden, so the
            // last row of a short list shows only its leftover rings.
            int i = list.Count;
            for (int j = 0, cnt = m_ArryGoods.Length; j < cnt; ++j)
            {
                if (min + j >= i)
                {
                    m_ArryGoods[j].HideUI();
                    continue;
                }
                m_ArryGoods[j].Show(list[min + j], ringWnd);
            }

        }
        /// <summary>
        /// 隐藏所有
        /// </summary>
        public void HideAllItem()
        {
            for (int i = 0, cnt = m_ArryGoods.Length; i < cnt; ++i)
            {
                m_ArryGoods[i].HideUI();
            }
        }
        
        public void ResetBG()
        {
            // Redraws each cell from its isSelected flag, including hidden cells that still hold a
            // ring.
            for (int i = 0, cnt = m_ArryGoods.Length; i < cnt; ++i)
            {
                m_ArryGoods[i].RefreshBG();
            }
        }

        
    }
}
