/*
 * Fills a fixed row of effect cells from a slice of a RingEffect list. It can also hide all cells,
 * refresh their backgrounds, or unlock one cell by effect ID.
 */
using System.Collections.Generic;
using Config;
using UnityEngine;
using ClientData;

namespace Modules.UI
{
    class UI_Cell_RingEffectRow : MonoBehaviour
    {
        [SerializeField]
        private UI_Cell_ChruchRingEffectItem[] m_ArryGoods = null;

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        /// <param name="list"></param>
        /// <param name="ringWnd"></param>
        public void InitData(int min, int max, List<RingEffect> list,UI_ChurchRingWnd ringWnd)
        {
            // Slot j shows list[min + j], and slots past the end of the list are hidden. With 7
            // effects, min 4 and 4 slots, slots 0 to 2 show effects 4 to 6 and slot 3 is hidden.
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

        public bool RefreshIsOpenUI(uint effectId)
        {
            // Marks the first cell with this effect ID as open and redraws it; returning true lets
            // the caller stop searching other rows. Hidden cells keep their effect, so they can
            // match too.
            for (int i = 0,cnt = m_ArryGoods.Length; i < cnt; ++i)
            {
                if (m_ArryGoods[i].effect != null)
                {
                    if (m_ArryGoods[i].effect.data.f_EffectID == effectId)
                    {
                        m_ArryGoods[i].effect.isOpen = true;
                        m_ArryGoods[i].RefeshIsOpenUI();
                        return true;
                    }
                    
                }
            }
            return false;
            
        }
        public void ResetBG()
        {
            for (int i = 0, cnt = m_ArryGoods.Length; i < cnt; ++i)
            {
                m_ArryGoods[i].RefreshBG();
            }
        }

    }
}
