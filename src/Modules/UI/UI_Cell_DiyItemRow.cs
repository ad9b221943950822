/*
 * A row of DIY item cells that shows a window of a shared item list starting at index min and
 * hides cells past the list's end. The other methods fan one call out to every cell of the row,
 * some skipping inactive or unbound cells.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using ClientData;

namespace Modules.UI
{
    public class UI_Cell_DiyItemRow : MonoBehaviour
    {

        [SerializeField]
        UI_Cell_DiyItem[] m_ArryItem;
        /// <summary>
        /// 初始化
        /// </summary>
        public void InitData(int min,int max, List<ClientItemData> list, UI_Cell_DiyItem.IHandler m_ihander)
        {
            // For example, with 10 items, min 8 and 4 cells, cells 0 and 1 show items 8 and 9 and
            // cells 2 and 3 are hidden.
            int nCount = list.Count;
            for (int i = 0, iMax = m_ArryItem.Length; i < iMax; ++i)
            {
                //超出范围的直接隐藏
                if (min + i >= nCount)
                {
                    m_ArryItem[i].HideUI();
                    continue;
                }
                m_ArryItem[i].ShowUI(m_ihander, list[min + i]);

            }
        }

        /// <summary>
        /// 隐藏所有的
        /// </summary>
        public void HideAllItem()
        {
            for (int i = 0, max =m_ArryItem.Length; i < max; i++)
            {
                m_ArryItem[i].HideUI();
            }
        }

        public void RefreshClothEquipedType(UI_DiyCtrl diyCtrl)
        {
            for (int i = 0, max = m_ArryItem.Length; i < max; ++i)
            {
                // Hidden cells are skipped so their stale ItemData cannot change their highlight.
                if(m_ArryItem[i].cachedGameObject.activeSelf)
                    m_ArryItem[i].CheckClothEquiped(diyCtrl);
            }
        }

        public void UpdateUI()
        {
            foreach (var item in m_ArryItem)
            {
                item.UpdateUI();
            }
        }

        public void FindSelctItem(ClientItemData jumpSelectItem)
        {
            foreach (var item in m_ArryItem)
            {
                item.FindSelctItem(jumpSelectItem);
            }
        }
        public void Show(ClientItemData data)
        {
            for (int i = 0, max = m_ArryItem.Length; i < max; i++)
            {
                // Highlights only the active, bound cell whose SingleID matches data and clears
                // the rest, without changing any cell's SelectedId.
                if (!m_ArryItem[i].cachedGameObject.activeSelf) continue;

                if (m_ArryItem[i].ItemData == null) continue;

                Debug.Log(m_ArryItem[i].ItemData == null);
                bool isSelct = (m_ArryItem[i].ItemData.SingleID == data.SingleID);
                m_ArryItem[i].SetStyle(isSelct);
            }
        }

    }
}
