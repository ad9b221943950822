/*
 * A row of synthesis formula cells that shows a window of a formula list starting at index min and
 * hides cells past its end. The two InitData overloads differ only in the window type, which picks
 * the matching ShowUI overload on each cell. RefeshAllItem rechecks composability and UpdateStyle
 * re-derives the highlight across the row.
 */
using UnityEngine;
using System.Collections.Generic;
using Common;
using ClientData;

namespace Modules.UI
{
    public class UI_Cell_SynthesisItemRow : MonoBehaviour 
    {

        [SerializeField]
        UI_Cell_SynthesisItem[] m_ArryItem;
        /// <summary>
        /// 初始化
        /// </summary>
        public void InitData(int min, int max, List<ClientFormulaData> list, UI_SynthesisWnd wnd)
        {
            // For example, with 5 formulas, min 4 and 3 cells, cell 0 shows formula 4 and cells 1
            // and 2 are hidden.
            int nCount = list.Count;
            for (int i = 0, iMax = m_ArryItem.Length; i < iMax; ++i)
            {
                //超出范围的直接隐藏
                if (min + i >= nCount)
                {
                    m_ArryItem[i].HideUI();
                    continue;
                }
                m_ArryItem[i].ShowUI(list[min + i], wnd);
                
            }
        }

        public void InitData(int min, int max, List<ClientFormulaData> list, UI_MagicShopWnd wnd)
        {
            int nCount = list.Count;
            for (int i = 0, iMax = m_ArryItem.Length; i < iMax; ++i)
            {
                //超出范围的直接隐藏
                if (min + i >= nCount)
                {
                    m_ArryItem[i].HideUI();
                    continue;
                }
                m_ArryItem[i].ShowUI(list[min + i], wnd);

            }
        }
        /// <summary>
        /// 隐藏所有的
        /// </summary>
        public void HideAllItem()
        {
            for (int i = 0, max = m_ArryItem.Length; i < max; i++)
            {
                m_ArryItem[i].HideUI();
            }
        }

        /// <summary>
        /// 刷新所有的
        /// </summary>
        public void RefeshAllItem()
        {
            for (int i = 0, max = m_ArryItem.Length; i < max; i++)
            {
                // Hidden cells have no formula after HideUI, so their check returns at once.
                m_ArryItem[i].CheckedIsCanCompose();
            }
        }

        public void UpdateStyle()
        {
            for (int i = 0, max = m_ArryItem.Length; i < max; i++)
            {
                // Call after the window's current formula changes so only the chosen cell stays
                // highlighted.
                m_ArryItem[i].SetStyle();
            }
        }

    }

}
