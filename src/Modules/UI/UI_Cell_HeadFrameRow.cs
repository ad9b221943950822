/*
 * Lays out one row of head-frame cells. InitData fills the cells from the list starting at index
 * min and hides the cells past the end of the list. The window serves as both the selection source
 * and the click handler, so cell clicks go straight to UI_FixHeadFrameWnd.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
    public class UI_Cell_HeadFrameRow : UI_BaseWidget
    {
        [SerializeField] private UI_Cell_HeadFrame[] m_ArryItem;

        public void InitData(int min, int max, List<ClientData.HeadFramData> list, UI_FixHeadFrameWnd m_wnd)
        {
            var l = list.Count;
            for (int i = 0, count = m_ArryItem.Length; i < count; i++)
            {
                if (min + i >= l)
                {
                    m_ArryItem[i].HideUI();
                }
                else
                {
                    // The window is passed twice, once to read CurrSelectHeadFrame and once as the
                    // IHandler that receives clicks.
                    m_ArryItem[i].InitUI(list[min + i], m_wnd, m_wnd);
                }
            }
        }
        
        /// <summary>
        /// Hides the base Instantiate with `new` so callers get a typed row back.
        /// </summary>
        public new UI_Cell_HeadFrameRow Instantiate(Transform parent)
        {
            return base.Instantiate<UI_Cell_HeadFrameRow>(parent);
        }
       
    }
}
