/*
 * Lays out one row of bag cells from a slice of the item list that starts at a given index. Cells
 * past the list's end are hidden, and refresh or hide calls are passed to every cell.
 */
using System;
using UnityEngine;
using ClientData;
using UnityGMClient;
using System.Collections.Generic;

namespace Modules.UI
{
    public class UI_BabyCellBagRow : MonoBehaviour
    {
        [SerializeField]
        UI_BabyCellBagItem[] m_ArryItem = null;

        /// <summary>
        /// Cell i shows list[min + i]. For example, with 4 cells, min 8 and 10 items, cells 0 and 1
        /// show items 8 and 9, and cells 2 and 3 are hidden.
        /// </summary>
        public void InitData(UI_BabyCellBagItem.IHandler handler, int min, List<DBBabyItem> list, uint babyID)
        {
            for (int i = 0; i < m_ArryItem.Length; i++)
            {
                var ui = m_ArryItem[i];
                var index = min + i;
                if (index < list.Count)
                    ui.ShowUI(handler, list[index], babyID);
                else
                    ui.HideUI();
            }
        }

        /// <summary>
        /// Only visible cells ask the handler again, because hidden cells have no item bound.
        /// </summary>
        public void RefreshClothEquipedType()
        {
            for (int i = 0; i < m_ArryItem.Length; i++)
            {
                var ui = m_ArryItem[i];
                if (ui.Show)
                    ui.CheckClothEquiped();
            }
        }

        public void HideAllItem()
        {
            for (int i = 0; i < m_ArryItem.Length; i++)
            {
                var ui = m_ArryItem[i];
                ui.HideUI();
            }
        }

    }
}
