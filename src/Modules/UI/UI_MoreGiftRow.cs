/*
 * Fills a row of gift cells from a list, starting at index min. Cell i shows entry min+i, or hides
 * once that index passes the end of the list. For example, with min 8, a 10-entry list and three
 * cells, cells 0 and 1 show entries 8 and 9 and cell 2 hides.
 */
using System.Collections.Generic;
using UnityEngine;
using ClientData;
using Common.Messenger;

namespace Modules.UI
{
    public class UI_MoreGiftRow : MonoBehaviour
    {
		[SerializeField]
		private UI_CellGiftItem	[]	itemArray;

		public void InitData(int min, int max, List<UnityGMClient.PresentDB> list)
		{
			int maxCount = list.Count;
			for (int i=0;i<itemArray.Length;i++)
			{
				if (min+i >=maxCount)
				{
					itemArray[i].HideUI();
				}
				else
				{
					itemArray[i].ShowUI(list[min+i]);
				}
			}
		}

		//礼物初始化 用于 自己 查看自己
		public void InitDataSelf(int min, int max, List<UnityGMClient.CPresentInfo> list)
		{
			int maxCount = list.Count;
			for (int i=0;i<itemArray.Length;i++)
			{
				if (min+i >=maxCount)
				{
					itemArray[i].HideUI();
				}
				else
				{
					itemArray[i].ShowUISelf(list[min+i]);
				}
			}
		}

		public void HideAllItem()
		{
			for (int i=0;i<itemArray.Length;i++)
			{
				itemArray[i].HideUI();
			}
		}
    }
}
