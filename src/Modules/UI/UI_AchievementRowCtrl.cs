/*
 * Lays out one row of achievement cells: InitData fills the cells from the list starting at index
 * min, and HideAllItem hides every cell.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientData;


namespace Modules.UI
{
    public class UI_AchievementRowCtrl : MonoBehaviour
    {
        // 每行布局的item
        [SerializeField]
        private UI_Cell_AchievementItem[] m_ArryItem;

        /// <summary>
        /// Cell i shows list[min + i], and cells past the end are hidden. For example, with min 6,
        /// four cells and eight entries, cells 0 and 1 show entries 6 and 7, and cells 2 and 3 are
        /// hidden.
        /// </summary>
        public void InitData(int min, int max, List<AchievementItemInfo> list)
        {
            int listCount = list.Count;
            for (int index = 0, count = m_ArryItem.Length; index < count; index++)
            {
                if (min + index >= listCount)
                {
                    m_ArryItem[index].HideUI();
                }
                else 
                {
                    m_ArryItem[index].ShowUI(list[min + index]);
                }
                
            }
        }

        public void HideAllItem()
        {
            for (int index = 0, count = m_ArryItem.Length; index < count; index++)
            {
                m_ArryItem[index].HideUI();
            }
        }

    }
}
