/*
 * Fills a fixed set of item cells from the mall list, starting at index min, and hides any cell
 * past the end of the list. For example, with 3 cells, min 9 and 10 entries, cell 0 shows entry 9
 * and cells 1 and 2 are hidden.
 */
using Common;
using ConfigData;
using System.Collections.Generic;
using UILib;
using UnityEngine;

namespace Modules.UI
{
	public class UI_IllShop_Row : MonoBehaviour
	{
		[SerializeField]
		private UI_IllShop_Item[] items;
		public void InitRow(int min, int max, List<Item_t_Illustratedhandbook_Mall> mallList, UI_IllShop wnd)
		{
			int count = mallList.Count;
			int i = 0;
			int num = this.items.Length;
			while (i < num)
			{
				if (min + i >= count)
				{
					this.items[i].HideItem();
				}
				else
				{
					this.items[i].InitItem(mallList[min + i], wnd);
				}
				i++;
			}
		}
		public void RefreshClothEquipedType(UI_IllShop wnd)
		{
			int i = 0;
			int num = this.items.Length;
			while (i < num)
			{
				// Only visible cells are rechecked, since hidden cells have no item.
				if (this.items[i].cachedGameObject.activeSelf)
				{
					this.items[i].CheckClothEquiped(wnd);
				}
				i++;
			}
		}
		public void HideAllItem()
		{
			for (int i = 0; i < this.items.Length; i++)
			{
				this.items[i].HideItem();
			}
		}
	}
}
