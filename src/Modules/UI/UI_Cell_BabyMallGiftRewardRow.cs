/*
 * Fills a fixed row of reward item slots from a shared list, starting at a given index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_BabyMallGiftRewardRow : MonoBehaviour
    {
        [SerializeField] private UI_Cell_BabyMallGiftItem[] m_ArryItems;
        public void InitData(int min, int max, List<GameHelper.RewardItem> list, UI_BabyMall_Gift giftCtrl)
        {
            // Slot i shows list[min + i] or is hidden when past the end. Example: 3 slots, min 6,
            // list count 7 shows item 6 in slot 0 and hides slots 1 and 2.
            int listCount = list.Count;
            for (int i = 0, imax = m_ArryItems.Length; i < imax; ++i)
            {
                if (min + i >= listCount)
                {
                    m_ArryItems[i].Hide();
                }
                else
                {
                    m_ArryItems[i].Show(list[min + i], giftCtrl);
                }
            }
        }

        public void HideAllItem()
        {
            for(int i = 0, imax = m_ArryItems.Length; i < imax; ++i)
            {
                m_ArryItems[i].Hide();
            }
        }
    }
}
