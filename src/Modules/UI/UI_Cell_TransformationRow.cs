/*
 * Lays out one row of transformation item cells from a slice of an item list. It shows or hides
 * each cell in the row by position and can refresh the equipped marks of the visible cells.
 */
using ClientData;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_TransformationRow : MonoBehaviour
    {
        [SerializeField]
        private UI_Cell_Transformation_Item[] m_ArryItem;

        /// <summary>
        /// Cell i shows list[min+i], and positions past the list end are hidden. Example: 4 cells,
        /// min = 8, 10 items give cells 0 and 1 items 8 and 9, while cells 2 and 3 are hidden.
        /// </summary>
        public void InitData(int min, int max, List<ClientItemData> list,UI_MagicChangeClothWnd Wnd)
        {
            int total = list.Count;
            for (int i=0, count=m_ArryItem.Length; i<count; ++i)
            {
                if (min+i >= total)
                {
                    m_ArryItem[i].HideUI();
                }
                else
                {
                    m_ArryItem[i].ShowUI(list[min+i],Wnd);
                }
            }
        }

        public void RefreshClothEquipedType(UI_MagicChangeClothWnd Wnd)
        {
            for (int i = 0, count = m_ArryItem.Length; i < count; ++i)
            {
                // Only active cells are refreshed, because hidden cells can still hold the item
                // from an earlier fill.
                if (m_ArryItem[i].cachedGameObject.activeSelf)
                {
                    m_ArryItem[i].CheckClothEquiped(Wnd);
                }
            }
        }

        public void HideAllItem()
        {
            for (int i = 0, count = m_ArryItem.Length; i < count; ++i)
            {
                m_ArryItem[i].HideUI();
            }
        }
    }
}
