/*
 * Fills a fixed row of preview item slots from a list, starting at a given offset.
 */
using Common;
using System.Collections.Generic;
using UnityEngine;


namespace Modules.UI
{
    class UI_Cell_SpiritHatchPreviewRow : MonoBehaviour
    {

        [SerializeField]
        UI_Cell_SpiritHatchPreviewItem[] m_ArryItem;

        /// <summary>
        /// Slot i shows list[min + i] and hides once that index passes the list end. For example,
        /// with 3 slots, min 6 and 8 entries, slots 0 and 1 show entries 6 and 7 and slot 2 is
        /// hidden.
        /// </summary>
        public void InitData(int min, int max, List<Item_t_spirit_hatch> list)
        {
            int count = list.Count;
            for (int i = 0, len = m_ArryItem.Length; i < len; ++i )
            {
                if (min + i >= count)
                {
                    m_ArryItem[i].Hide();
                }
                else {
                    m_ArryItem[i].Show(list[min + i]);
                }
            }
        }

        public void Hide()
        {
            for (int i = 0, len = m_ArryItem.Length; i < len; ++i)
            {
                m_ArryItem[i].Hide();
            }
        }
    }
}
