/*
 * A window that lists gifts in pooled rows through a UIWrapContentHelper. When it is opened with
 * extra data, it shows that PresentDB list. Without extra data, it shows the local player's
 * presents from ClientPresent, sorted by count. The row callback is chosen before OnShowWndSync,
 * which builds the row pool once and resets the panel so the rows refill from the current list.
 */
using WhiteCat;
using UnityEngine;
using Client;
using ClientData;
using System.Collections.Generic;
using Common.Messenger;
using Common;
using UnityGameFramework.Runtime;

namespace Modules.UI
{
	public class UI_MoreGiftWnd : UIWndBase
	{
		[SerializeField]
		private UITextureEx m_bg;
		[SerializeField]
		private GameObject	BtnClose;

		[SerializeField]
		private UIWrapContentHelper wrapContentHelper;

		[SerializeField]
		private GameObject CellPrefab;
		private List<UI_MoreGiftRow> moreGiftRow = new List<UI_MoreGiftRow>();

		private List<UnityGMClient.PresentDB> m_list = new List<UnityGMClient.PresentDB>();

		private List<UnityGMClient.CPresentInfo> m_ListPresentInfo = new List<UnityGMClient.CPresentInfo>();

		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_more_gift;
		}


		//created by exData
		public static void Create(List<UnityGMClient.PresentDB> exData)
		{
			UIManager.ShowUISync(UIFlag.ui_personal_info_new, UIFlag.ui_more_gift, UIFlag.none, false, exData);
		}

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake ();
			m_bg.SetMainTexture("CommonTex/", "panel_bg_new", true, false, false);
			UIEventListener.Get(BtnClose).onClick = OnCloseClick;
		}
	
		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd (wndData);

			//需要根据exdata 类型 判断是否用于自己 查看自己
			if(wndData != null && wndData.ExData!= null)
			{
				wrapContentHelper.onInitItem = OnInitItems;
				m_list = wndData.ExData as List<UnityGMClient.PresentDB>;
			}
			else
			{
				wrapContentHelper.onInitItem = OnInitSelfItems;
				m_ListPresentInfo = new List<UnityGMClient.CPresentInfo>(UnityGMClient.Network.Utility.CSingleton<ClientPresent>.Singleton.Info.MapPresent.Values);

				m_ListPresentInfo.Sort(delegate(UnityGMClient.CPresentInfo info1, UnityGMClient.CPresentInfo info2) 
				{
					// Comparing info2 to info1 sorts by count in descending order, so the largest
					// counts come first.
					return info2.Count.CompareTo(info1.Count);
				});
			}
			OnShowWndSync();
		}

		void OnShowWndSync()
		{
			// The prefab pool is built only once. Later shows only reset positions, so moreGiftRow
			// is not filled again or duplicated.
			if (!wrapContentHelper.WasInitPrefab)
			{
				List<GameObject> m_listCells = wrapContentHelper.PrepareCell(CellPrefab);
				
				for (int i = 0, length = m_listCells.Count; i < length; i++)
				{
					UI_MoreGiftRow rowCell = m_listCells[i].GetComponent<UI_MoreGiftRow>();
					
					if (rowCell)
					{
						moreGiftRow.Add(rowCell);
					}
				}
			}

			wrapContentHelper.ResetPanelAndClildPos();
		}
		
		private void OnInitItems(GameObject go, int wrapIndex, int minIndex, int maxIndex)
		{
			// wrapIndex picks the pooled row, and minIndex is the first list entry that row shows.
			moreGiftRow[wrapIndex].InitData (minIndex, maxIndex, m_list);
		}

		private void OnInitSelfItems(GameObject go, int wrapIndex, int minIndex, int maxIndex)
		{
			moreGiftRow[wrapIndex].InitDataSelf (minIndex, maxIndex, m_ListPresentInfo);
		}

		public override void OnHideWnd()
		{
			base.OnHideWnd ();

			// Hiding the rows on close also releases each cell's icon asset through HideUI.
			for (int i=0;i<moreGiftRow.Count;i++)
				moreGiftRow[i].HideAllItem();
		}

		private void OnCloseClick(GameObject go)
		{
			Close();
		}
	}	
}
