/*
 * One row of preview cells, filled from a shared list of item IDs starting at index min. Cells
 * past the end of the list are hidden, and the selection and equipped checks are sent only to
 * active cells.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using UnityGMClient.Network.Utility;
using UnityGMClient;

namespace Modules.UI
{
    public class UI_CommonRewardPreviewRow : MonoBehaviour
    {
        [SerializeField] private UI_CommonRewardPreviewCellCtrl[] m_ArryCell;
        
        public void InitData(int min, int max, List<uint> list , UI_CommonRewardPreviewWnd wnd)
        {
            int len = list.Count;
            for (int i = 0, amount = m_ArryCell.Length; i < amount; i++)
            {
                // Cell i shows list[min + i]. For example, min 8 with four cells and ten IDs:
                // cells 0 and 1 show IDs 8 and 9, and cells 2 and 3 are hidden.
                if (min + i >= len)
                {
                    m_ArryCell[i].Hide();
                    continue;
                }
                m_ArryCell[i].Show(list[min + i], wnd);
            }
        }

        public void RefreshIsSelected(uint Id)
        {
            for (int i = 0, amount = m_ArryCell.Length; i < amount; i++)
            {

                // Only active cells are updated, because hidden cells have no item.
                if (m_ArryCell[i].cachedGameObject.activeSelf)
                {
                    m_ArryCell[i].SetIsSelected(Id);
                }
            }
        }

        /// <summary>
        /// 检查物品是否可装配
        /// </summary>
        public void RefreshClothEquipedType(UI_CommonRewardPreviewWnd wnd)
        {
            for (int i = 0, amount = m_ArryCell.Length; i < amount; i++)
            {
                if (m_ArryCell[i].cachedGameObject.activeSelf)
                {
                    m_ArryCell[i].CheckClothEquiped(wnd);
                }
            }
        }
     }
}
