using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A row of the blind box mall: its cells show the series from index min on.
    /// </summary>
    public class UI_Cell_BlindBoxMallRow : MonoBehaviour
    {
        [SerializeField] private UI_Cell_BlindBoxMallGoods[] m_ArryGoods;

        public void InitData(int min, int max, List<Item_t_blindbox_series> data, UI_BlindBoxWnd wnd)
        {
            for (int i = 0, length = m_ArryGoods.Length; i < length; i++)
            {
                if (min + i >= data.Count)
                {
                    m_ArryGoods[i].HideUI();
                    continue;
                }
                m_ArryGoods[i].ShowUI(data[min + i], wnd);
            }
        }

        public void HideAllItem()
        {
            for (int i = 0, length = m_ArryGoods.Length; i < length; i++)
            {
                m_ArryGoods[i].HideUI();
            }
        }
    }
}
