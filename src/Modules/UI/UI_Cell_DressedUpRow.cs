/*
 * Lays out one row of dress-up tiles. InitData fills the row's slots from consecutive list entries
 * starting at min and hides the slots that run past the end of the list. For example, with a
 * 5-entry list, 3 slots and min 3, slots 0 and 1 show entries 3 and 4, and slot 2 is hidden. Each
 * tile drags the background scroll view or the theme scroll view depending on its data type.
 * SelectUI passes a selection on to every slot.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Modules.UI
{
    public class UI_Cell_DressedUpRow : MonoBehaviour
    {

        [SerializeField]
        public UI_Cell_DressedUp[] m_ArryItem;

        public void InitData(int min, int max, List<ClientData.ClientDressupData> list, UI_DressedUpCtrl handler, UIScrollView scrollBG, UIScrollView scrollTheme)
        {
            int l = list.Count;
            for (int i = 0, count = m_ArryItem.Length; i < count; i++)
            {
                if (min + i >= l)
                {
                    m_ArryItem[i].HideUI();
                }
                else
                {
                    // Bg and DefaultBg tiles drag scrollBG; every other type drags scrollTheme.
                    UIScrollView scroll = list[min + i].DataType == ClientData.DataType.DefaultBg || list[min + i].DataType == ClientData.DataType.Bg ? scrollBG : scrollTheme;
                    m_ArryItem[i].InitUI(list[min + i], handler, scroll);
                }
            }
        }
        public void HideAllItem()
        {
            for (int i = 0, count = m_ArryItem.Length; i < count; i++)
            {
                m_ArryItem[i].HideUI();
            }
        }

        public void SelectUI(ClientData.ClientDressupData data)
        {
            for (int i = 0, count = m_ArryItem.Length; i < count; i++)
            {
                // Each cell compares by reference, so at most the cell bound to that exact data
                // object shows the highlight.
                m_ArryItem[i].SelectUI(data);
            }
        }
    }

}
