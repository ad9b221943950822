/*
 * Holds a fixed set of item cells that form one row of the exchange list, and forwards each window
 * call to every cell. InitRow fills cell i from list index min + i and hides cells past the end of
 * the list. For example, with 7 items, 3 cells and min 6, the first cell shows item 6 and the
 * other two are hidden.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI
{
	public class UI_IdolExchargeRow : MonoBehaviour
	{
		[SerializeField] private UI_IdolExchangeItem[] Items;
		
		public void InitRow(int min, int max, List<Item_t_idolshop> itemList, UI_IdolExchangeWnd exchangeWnd)
		{
			int length = itemList.Count;
			for (int i = 0, iMax = Items.Length; i < iMax; i++)
			{
				if (min + i >= length)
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
			for (int i = 0, max = Items.Length; i < max; i++)
			{
				Items[i].RefreshExchanged(itemId);
			}
		}
		public void RefreshSelected()
		{
			for (int i = 0; i < Items.Length; i++)
			{
				Items[i].RefreshSelected();
			}
		}

		public void RefreshSelected(ushort selectedID)
		{
			for (int i = 0; i < Items.Length; i++)
			{
				Items[i].RefreshSelected(selectedID);
			}
		}

		public void CheckClothEquiped(UI_IdolExchangeWnd exchangeWnd)
		{
			for (int i = 0; i < Items.Length; i++)
			{
				Items[i].CheckClothEquiped(exchangeWnd);
			}
		}

		public void HideAllItem()
		{
			for (int i = 0, max = Items.Length; i < max; i++)
			{
				Items[i].Hide();
			}
		}
	}
}
