/*
 * Lays out a slice of a reward list across a fixed set of item cells, hiding cells past the end of
 * the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Modules.UI 
{
	public class UI_Cell_MallGiftRewardRow : MonoBehaviour
	{
		[SerializeField] private UI_Cell_MallGiftItem[] m_ArryItems;

		public void InitData(int min, int max, List<GameHelper.RewardItem> list , UI_Mall_Gift giftCtrl)
		{
			int listCount = list.Count;
			// Cell i shows list[min + i], e.g. with 4 cells, min 8 and 10 entries, cells 0 and 1
			// show entries 8 and 9 and cells 2 and 3 are hidden.
			for (int i = 0, imax = m_ArryItems.Length; i < imax; ++i)
			{
				if (min + i >= listCount) 
				{
					m_ArryItems[i].Hide();
				}
				else
				{
					m_ArryItems[i].Show(list[min + i], giftCtrl);
				}
			}
		}

		public void InitData(int min, int max, List<GameHelper.RewardItem> list, UI_Mall_Gift_PreviewWnd giftCtrl)
		{
			int listCount = list.Count;
			for (int i = 0, imax = m_ArryItems.Length; i < imax; ++i)
			{
				if (min + i >= listCount)
				{
					m_ArryItems[i].Hide();
				}
				else
				{
					m_ArryItems[i].Show(list[min + i], giftCtrl);
				}
			}
		}

		public void HideAllItem()
		{
			for (int i = 0, imax = m_ArryItems.Length; i < imax; ++i)
			{
				m_ArryItems[i].Hide();
			}
		}

	}
}
