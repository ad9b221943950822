/*
 * Fills one row of the bag grid from a shared item list, starting at index min. Each of the row's
 * cells shows the item at min plus its position, or hides when the list runs out. The row also
 * restyles the equipped state of its visible cells and can hide them all.
 */
using ClientData;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_BagRow : MonoBehaviour
    {
        [SerializeField]
        private UI_Cell_BagItem[] m_ArryItem;

        /// <summary>
        /// For example, with 10 items, 4 cells and min 8, cells 0 and 1 show items 8 and 9 while
        /// cells 2 and 3 are hidden.
        /// </summary>
        public void InitData(int min, int max, List<ClientData.ClientItemData> list, UI_BagWnd bagWnd)
        {
            int count = list.Count;
            int j = m_ArryItem.Length;
            for (int i = 0; i < j; i++)
            {
                if (min + i >= count)
                {
                    this.m_ArryItem[i].HideUI();
                }
                else
                {
                    this.m_ArryItem[i].ShowUI(list[min + i], bagWnd);
                }
            }
        }

        /// <summary>
        /// 刷新选中的装扮道具状态
        /// </summary>
        /// <param name="bagWnd"></param>
        public void RefreshClothEquipedType(UI_BagWnd bagWnd)
        {
            int j = this.m_ArryItem.Length;
            for (int i = 0; i < j; i++)
            {
                // Hidden cells are skipped, since they may still hold data from an item they
                // showed before.
                if (this.m_ArryItem[i].cachedGameObject.activeSelf)
                {
                    this.m_ArryItem[i].CheckClothEquiped(bagWnd);
                }
            }
        }

        public void HideAllItem()
        {
            int j = this.m_ArryItem.Length;
            for (int i = 0; i < j; i++)
                this.m_ArryItem[i].HideUI();

        }
    }
}
