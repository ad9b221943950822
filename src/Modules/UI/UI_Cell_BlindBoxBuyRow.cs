using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    /// <summary>
    /// A row of a blind box series' shop: its cells are the slots from index min on, each with
    /// the style the refresh put in it.
    /// </summary>
    public class UI_Cell_BlindBoxBuyRow : MonoBehaviour
    {
        [SerializeField] private UI_Cell_BlindBoxBuyGoods[] m_ArryGoods;

        private int m_ShownCount;
        private int m_Min;
        private UI_BlindBoxBuyWnd m_Wnd;

        public void InitData(int min, int max, List<Item_t_blindbox> styles, UI_BlindBoxBuyWnd wnd, List<ushort> slotStyles)
        {
            m_ShownCount = 0;
            m_Min = min;
            m_Wnd = wnd;
            for (int i = 0, length = m_ArryGoods.Length; i < length; i++)
            {
                int slot = min + i;
                if (slot >= styles.Count)
                {
                    m_ArryGoods[i].Hide();
                    continue;
                }
                Item_t_blindbox style = slot < slotStyles.Count ? Config_t_blindbox.Singleton.GetConfig(slotStyles[slot]) : null;
                m_ArryGoods[i].Show((ushort)slot, style, wnd);
                m_ShownCount = i + 1;
            }
        }

        public void HideAllItem()
        {
            for (int i = 0, length = m_ArryGoods.Length; i < length; i++)
            {
                m_ArryGoods[i].Hide();
            }
        }

        /// <summary>A new lineup: the cells forget what was bought and shown.</summary>
        public void AllRefresh()
        {
            for (int i = 0; i < m_ShownCount; i++)
            {
                m_ArryGoods[i].ResetState();
            }
        }

        public void AllSelect()
        {
            for (int i = 0; i < m_ShownCount; i++)
            {
                m_ArryGoods[i].SetSelected(true);
            }
        }

        public void AllCancel()
        {
            for (int i = 0; i < m_ShownCount; i++)
            {
                m_ArryGoods[i].SetSelected(false);
            }
        }

        /// <summary>
        /// Luck shows the styles of the unbought slots; a little luck only those of the first
        /// slots, as many as the window's little-luck count.
        /// </summary>
        public void LuckAllSelsect(bool isLittle)
        {
            for (int i = 0; i < m_ShownCount; i++)
            {
                m_ArryGoods[i].ShowTip(!isLittle || m_Min + i < m_Wnd.GetShowLittleLuckCount);
            }
        }

        public void CancelAllTips()
        {
            for (int i = 0; i < m_ShownCount; i++)
            {
                m_ArryGoods[i].ShowTip(false);
            }
        }
    }
}
