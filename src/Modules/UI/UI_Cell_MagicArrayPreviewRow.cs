/*
 * Fills a fixed row of preview slots from a slice of the produce list that starts at min, and
 * hides any slot past the end of the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_MagicArrayPreviewRow : MonoBehaviour
    {
        [SerializeField] private UI_Cell_MagicArrayPreviewItem[] m_ArryItem;
        public void InitData(int min,int max,List<Item_t_spirit_magic> list)
        {
            int count = list.Count;
            for(int i =0,imax = m_ArryItem.Length;i<imax;i++)
            {
                // With min 6, three slots and seven entries, slot 0 shows list[6] and slots 1 and
                // 2 are hidden.
                if(min+i>=count)
                {
                    m_ArryItem[i].Hide();
                }
                else
                {
                    m_ArryItem[i].Show(list[min+i]);
                }
            }
        }

        public void Hide()
        {
            for(int i =0,imax = m_ArryItem.Length;i<imax;i++)
            {
                m_ArryItem[i].Hide();
            }
        }
    }
}
