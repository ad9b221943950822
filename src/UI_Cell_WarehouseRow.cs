/*
 * Fills one row of warehouse cells from a flat list: cell i shows list[min + i], and cells past
 * the end of the list are hidden. For example, with 10 items, min 8 and four cells, cells 0 and 1
 * show items 8 and 9, and cells 2 and 3 are hidden.
 */
using System.Collections.Generic;
using ClientData;
using Modules.UI;
using UnityEngine;
public class UI_Cell_WarehouseRow : MonoBehaviour {
    /// <summary>
    /// row中的item list
    /// </summary>
    [SerializeField]
    private UI_Cell_WarehouseItem[] m_ArryItem;

    public void InitData(int min, int max, List<HomeHouseData> list, UI_Courtyard_WarehouseWnd warehouseWnd)
    {
        var count = list.Count;
        for (int i = 0; i < m_ArryItem.Length; ++i)
        {
            if (min + i >= count)
            {
                m_ArryItem[i].HideUI();
            }
            else
            {
                m_ArryItem[i].ShowUI(list[min + i], warehouseWnd);
            }
        }
    }
}
