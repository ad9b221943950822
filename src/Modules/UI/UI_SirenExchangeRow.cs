/*
 * Groups a fixed array of item cells into one scroll row and fans each call out to every cell.
 * InitRow maps the cells onto consecutive list entries starting at min, hiding the cells that fall
 * past the end of the list.
 */
namespace Modules.UI
{
    using System.Collections.Generic;
    using UnityEngine;

    public class UI_SirenExchangeRow : MonoBehaviour
    {
        [SerializeField]
        UI_SirenExchangeItem[] Items;

        /// <summary>
        /// The cell at position i shows entry min + i. For example, with 3 cells, min 6 and 7
        /// entries, cell 0 shows entry 6 and cells 1 and 2 are hidden.
        /// </summary>
        public void InitRow(int min, int max, List<Item_t_Witchshop> itemList, UI_SirenExchangeShopWnd exchangeWnd)
        {
            int count = itemList.Count;
            for (int i = 0, itemCount = Items.Length; i < itemCount; i++)
            {
                if (min + i >= count)
                {
                    Items[i].Hide();
                }
                else
                {
                    Items[i].Init(itemList[min + i], exchangeWnd);
                }
            }
        }
        public void RefreshExchanged(ushort itemId)
        {
            for (int i = 0, itemCount = Items.Length; i < itemCount; i++)
            {
                Items[i].RefreshExchanged(itemId);
            }
        }
        public void RefreshSelected(ushort selectedID)
        {
            for (int i = 0; i < Items.Length; i++)
            {
                Items[i].RefreshSelected(selectedID);
            }
        }

        public void CheckClothEquiped(UI_SirenExchangeShopWnd exchangeWnd)
        {
	        for (int i = 0; i < Items.Length; i++)
	        {
		        Items[i].CheckClothEquiped(exchangeWnd);
	        }
        }

        public void HideAllItem()
        {
            for (int i = 0, itemCount = Items.Length; i < itemCount; i++)
            {
                Items[i].Hide();
            }
        }
    }
}
