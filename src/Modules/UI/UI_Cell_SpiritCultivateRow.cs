/*
 * One row of feed cells in the spirit cultivate grid, using a fixed array of cells assigned in the
 * inspector. InitData maps cell i to list[min + i] and hides cells past the end of the list. The
 * other methods pass a selection, a state refresh or a name change on to every cell in the row.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientData;

namespace Modules.UI
{
    public class UI_Cell_SpiritCultivateRow : MonoBehaviour
    {
        [SerializeField]
        private UI_Cell_CultivateFeed[] m_ArrySpirit;
        public UI_Cell_CultivateFeed[] Spirits 
        {
            get{ return m_ArrySpirit;}
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="list">数据列表</param>
        public void InitData(int min,int max,List<ClientSpiritData> list, UI_SpiritCultivateWnd feedWnd)
        {
            int count = list.Count;
            for (int i = 0, imax = m_ArrySpirit.Length; i < imax; ++i)
            {
                // For example, with 4 cells, min 8 and a list of 10, cells 0 and 1 show items 8
                // and 9, and cells 2 and 3 are hidden.
                if (min + i >= count)
                {
                    m_ArrySpirit[i].HideUI();
                    continue;
                }
                m_ArrySpirit[i].ShowUI(list[min + i], feedWnd);
            }
        }

        /// <summary>
        /// 隐藏所有Item
        /// </summary>
        public void HideAllItem() 
        {
            for (int i = 0,imax = m_ArrySpirit.Length; i < imax; ++i)
            {
                m_ArrySpirit[i].HideUI();
            }
        }

        /// <summary>
        /// 刷新选中
        /// </summary>
        public void UpdateSelected(ClientSpiritData spirit)
        {
            for (int i = 0, imax = m_ArrySpirit.Length; i < imax; ++i)
            {
                // Each cell decides for itself whether it holds this spirit.
                m_ArrySpirit[i].SetSelected(spirit);
            }
        }
        public void UpdateSpiritState()
        {
            for (int i = 0, imax = m_ArrySpirit.Length; i < imax; ++i)
            {
                // Every cell re-reads its own state.
                m_ArrySpirit[i].SetState();
            }
        }

        /// <summary>
        /// 当这个精灵更新了昵称
        /// </summary>
        public void ChangeName(string singleID)
        {
            for (int i = 0, imax = m_ArrySpirit.Length; i < imax; ++i)
            {
                // Each cell compares singleID with its own spirit before renaming.
                m_ArrySpirit[i].UpdateSpiritName(singleID);
            }
        }
    }
}
