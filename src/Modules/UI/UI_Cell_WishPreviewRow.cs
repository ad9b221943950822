/*
 * Shows a fixed set of preview cells bound to a consecutive slice of a shared item list, starting
 * at index min. Cells past the end of the list are hidden. Later selection and equipped-state
 * refreshes skip inactive cells.
 */
using Common;
using Common.Messenger;
using ClientData;
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_WishPreviewRow : MonoBehaviour
    {
        [SerializeField]
        private UI_Cell_WishPreviewItem[] m_ArryCell;

        /// <summary>
        /// Each cell i shows list[min + i], so the row's width is m_ArryCell.Length. Example: with
        /// 3 cells, min 6 and a 7-item list, cell 0 shows item 6 and cells 1 and 2 are hidden.
        /// </summary>
        public void InitData( int min , int max , List<ClientItemData> list , Dictionary<uint,bool> dicOutOfPrint , UI_WishingWellPreview wnd )
        {
            int listMaxCount = list.Count;
            for ( int i = 0  , imax = m_ArryCell.Length; i < imax; ++i )
            {
                if ( (min + i) < listMaxCount )
                {                    
                    // An item is flagged out of print only when its ItemID is a key in
                    // dicOutOfPrint; the stored bool is never read.
                    m_ArryCell[i].Show(list[min + i] , dicOutOfPrint.ContainsKey(list[min + i].ItemID),wnd);
                }
                else
                {
                    m_ArryCell[i].Hide();
                }
            }
        }

        public void RefreshIsSelected( ClientItemData itemData )
        {
            for ( int i = 0, imax = m_ArryCell.Length; i < imax; ++i )
            {
                if (m_ArryCell[i].cachedGameObject.activeSelf) 
                {
                    m_ArryCell[i].SetIsSelected(itemData);
                }
            }
        }

        public void RefreshClothEquipedType(UI_WishingWellPreview wnd)
        {
            for ( int i = 0 , imax = m_ArryCell.Length; i < imax; ++i )
            {
                if (m_ArryCell[i].cachedGameObject.activeSelf)
                {
                    m_ArryCell[i].CheckClothEquiped(wnd); 
                }                
            }
        }
    }    
}
