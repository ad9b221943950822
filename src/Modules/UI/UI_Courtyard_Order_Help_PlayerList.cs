/*
 * Shows a popup listing the friends passed in through the window data, lets the player pick from
 * them, and sends a help request for the current single order to the chosen players. Cells come
 * from a recycling wrap list: on the first show they are prepared and kept in m_PlayerOrderList,
 * and OnInitializeItem fills each one with its index range and the whole friend list. The chosen
 * IDs live in ClientCourtyard.Singleton.selected_playerID, which the window creates at start,
 * reads on OK and clears on close.
 */
using ClientData;
using UnityEngine;
using Common;
using UnityGMClient;
using System.Collections.Generic;

namespace Modules.UI
{
	public class UI_Courtyard_Order_Help_PlayerList : UI_PopupWnd
	{
		[SerializeField] private UITextureEx bg;
		[SerializeField] private UIWrapContentHelper m_WrapContentHelp;
		[SerializeField] private GameObject m_player_cell;
		public List<HomeFriendsInfo> playerListInfo { get; set; }
		private List<HomeFriendsInfo> playerList;
		
		protected override void SetWndFlag()
		{
			m_UIID = UIFlag.ui_courtyard_order_help_playerList;
		}

		public override void InitWndOnAwake()
		{
			base.InitWndOnAwake();
			// The wrap helper calls OnInitializeItem each time a recycled cell has to show a new
			// range of the list.
			m_WrapContentHelp.onInitItem = OnInitializeItem;
		}

		public override void InitWndOnStart()
		{
			base.InitWndOnStart();
			bg.SetMainTexture("CommonTex", "panel_bg_new_big");
			// The selection list is shared through the singleton, so it must exist before any cell
			// is shown or OK is pressed.
			ClientCourtyard.Singleton.selected_playerID = new List<uint>();
		}

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData);
			// ExData must be a List<HomeFriendsInfo>; anything else makes playerList null, and the
			// Count call below then throws.
			playerList = wndData.ExData as List<HomeFriendsInfo>;
			ClientCourtyard.Singleton.m_playerList.Clear();
			InitItemPrefab();
			m_WrapContentHelp.SetItemRange(playerList.Count);
			m_WrapContentHelp.ResetPanelAndClildPos();
		}

		private void InitItemPrefab()
		{
			// Cells are prepared only once per window, so a later show reuses m_PlayerOrderList
			// and does not add to it again.
			if (!m_WrapContentHelp.WasInitPrefab)
			{
				List<GameObject> list = m_WrapContentHelp.PrepareCell(m_player_cell);
				for (int i = 0, max = list.Count; i < max; i++)
				{
					m_PlayerOrderList.Add(list[i].GetComponent<UI_Cell_Order_Player>());
				}
			}
		}

		private void OnInitializeItem(GameObject go, int wrapIndex, int minIndex, int maxIndex)
		{
			// wrapIndex picks the pooled cell, and the cell works out its own entries from
			// minIndex, maxIndex and the full list.
			m_PlayerOrderList[wrapIndex].InitData(minIndex, maxIndex, playerList);
		}

		List<UI_Cell_Order_Player> m_PlayerOrderList = new List<UI_Cell_Order_Player>();

		protected override void OnClickBtnOk(GameObject go)
		{
			if (ClientCourtyard.Singleton.selected_playerID.Count == 0)
			{
				UIMessageMgr.ShowMessageTips(Localization.Get("您还没有选择求助对象"));
				return;
			}

			// The IDs are copied into a new list, so the list passed to the request is not the
			// shared one that CloseWnd clears.
			List<uint> helpList = new List<uint>();
			foreach (uint id in ClientCourtyard.Singleton.selected_playerID)
			{
				helpList.Add(id);
			}

			ClientCourtyard.Singleton.RequestHelpSingleOrder(
				ClientCourtyard.Singleton.order_singleID_help,
				ClientPlayer.Singleton.RoleInfo.RoleID,
				helpList
			);

			CloseWnd();
		}

		protected override void CloseWnd()
		{
			// Clearing the selection here means the next opening starts with no player chosen.
			ClientCourtyard.Singleton.selected_playerID.Clear();
			base.CloseWnd();
		}
	}
}
