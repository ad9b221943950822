/*
 * Fills a row of symbol cells like the sticker row, but the limit is the symbol's own f_MaxNum.
 * Cell i shows index min+i+1 while min+i is below it, otherwise it hides.
 */
using UnityEngine;

namespace Modules.UI
{

    public class UI_Cell_SymbolRow : MonoBehaviour
    {

        [SerializeField]
        private UI_Cell_Symbol[] m_ArrySymbol;

        public void InitData(int min, int max, Item_t_symbol symbol, bool isZoom)
        {
            int maxNum = symbol.f_MaxNum;

            for (int i = 0, imax = m_ArrySymbol.Length; i < imax; i++)
            {
                if (min + i >= maxNum)
                {
                    m_ArrySymbol[i].Hide();
                }
                else
                {
                    m_ArrySymbol[i].Show(min + i + 1, symbol, isZoom);
                }
            }
        }
    }
}
