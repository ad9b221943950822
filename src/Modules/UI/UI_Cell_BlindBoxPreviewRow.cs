/*
 * Lays out one row of preview cells over a slice of the style config list. InitData gives cell i
 * the config at min + i, passing that same number as the cell's index, and hides cells past the
 * end of the list; for example, with 7 configs and min 6 only the first cell is shown. UpdateUI
 * and CleanAllData forward to every cell.
 */
using Common;
using ClientData;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace Modules.UI
{
    public class  UI_Cell_BlindBoxPreviewRow : MonoBehaviour
    {
        [SerializeField] private UI_Cell_BlindBoxPreviewGoods[] m_ArryGoods;
        public void InitData(int min, int max, List<Item_t_blindbox> m_allConfig, List<UInt16> _ListHaveStye, UI_BlindBoxBuyWnd wnd)
        {
            int _currCount = m_allConfig.Count;
            for (int i = 0, length = m_ArryGoods.Length; i < length; i++)
            {
                if (min + i >= _currCount)
                {
                    m_ArryGoods[i].HideUI();
                    continue;
                }
                m_ArryGoods[i].ShowUI(m_allConfig[min + i], _ListHaveStye, min + i, wnd);
            }
        }

        public void UpdateUI()
        {
            for (int i = 0, length = m_ArryGoods.Length; i < length; i++)
            {
                m_ArryGoods[i].RefreshUI();
            }
        }

        public void CleanAllData()
        {
            for (int i = 0, length = m_ArryGoods.Length; i < length; i++)
            {
                m_ArryGoods[i].CleanData();
            }
        }

    }
}
