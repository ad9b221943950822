/*
 * Fills one row of mall goods cells from a shared goods list. InitData shows list entries from
 * offset min onward, one per serialized cell slot, and hides slots that run past the list's end.
 * HideAllItem hides every slot. UpdateIsTryOn asks each slot to recheck its equipped state against
 * the mall window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Modules.UI
{
    public class UI_Cell_MallRow : MonoBehaviour
    {
        [SerializeField] UI_Cell_MallGoods[] m_ArryGoods;

        public void InitData(int min, int max, List<ClientData.ClientGoodsData> list, UI_MallWnd bagWnd)
        {
            int count = list.Count;
            for (int index = 0, count2 = m_ArryGoods.Length; index < count2; index++)
            {
                // Example: with 4 slots, min 8 and a list of 10, slots 0 and 1 show items 8 and 9,
                // and slots 2 and 3 are hidden.
                if (min + index >= count)
                {
                    m_ArryGoods[index].HideUI();
                    continue;
                }

                m_ArryGoods[index].ShowUI(list[min + index], bagWnd);
            }
        }

        public void HideAllItem()
        {
            for (int index = 0, count = m_ArryGoods.Length; index < count; index++)
            {
                m_ArryGoods[index].HideUI();
            }
        }

        public void UpdateIsTryOn(UI_MallWnd bagWnd)
        {
            for (int index = 0, count = m_ArryGoods.Length; index < count; index++)
            {
                m_ArryGoods[index].CheckIsEquipped(bagWnd);
            }
        }
    }
}
