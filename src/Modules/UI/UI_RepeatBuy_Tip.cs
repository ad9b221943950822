/*
 * Warns the player before a repeat purchase by listing reward items they already own. Create opens
 * the window with a BuyTipsData, and OnShowWnd takes that data's callback and tip type to pick
 * either the limited-time purchase table or the mystic shop table. Both show methods keep only
 * rewards whose config type is EquipPart or Promote and that the player holds at least one of.
 * They display those rewards in GoodsItemCtrl cells that are reused by index under a centred grid.
 * The OK button hides the window and then runs the stored callback; hiding the window hides the
 * cells but keeps them for the next show.
 */
using System;
using System.Collections.Generic;
using UI.UIAnimation;
using UITween;
using UnityEngine;
using Common;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using ClientData;

namespace Modules.UI
{
	public sealed class UI_RepeatBuy_Tip: UI_PopupWnd
	{
        [SerializeField]
		private UICenterGrid itemCenterGrid;
        /// <summary>
        /// Pool of item cells, reused by index across shows and grown only when more cells are
        /// needed.
        /// </summary>
        private List<GoodsItemCtrl> listItemGo = new List<GoodsItemCtrl>();
        private uint m_BuyID = 0;
        private Action m_back;
		/// <summary>
		/// Passes the tip data as the window's extra data, which OnShowWnd reads back.
		/// </summary>
		public static void Create(BuyTipsData _data)
		{
			UIManager.ShowUISync(UIFlag.common, UIFlag.ui_repeat_buy_tip,UIFlag.none,false,_data);
		}

		public override void OnShowWnd(UIWndData wndData)
		{
			base.OnShowWnd(wndData); 
			if(wndData != null && wndData.ExData!= null)
			{
                BuyTipsData data = wndData.ExData as BuyTipsData;
				m_back = data.m_action;
                // TipType.None shows the window without filling any items.
                switch (data.m_TipType)
                {
                    case TipType.None:
                        break;
                    case TipType.MysticShop:
                        ShowMysticShop(data.m_BuyID);
                        break;
                    case TipType.LimitBuy:
                        ShowLimitBuy(data.m_BuyID);
                        break;
                }
			}
		}

        /// <summary>
        /// 显示限量购买物品
        /// </summary>
        public void ShowLimitBuy(uint buyId)
        {
            m_BuyID = buyId;
            // Finds the limited-time purchase row by f_Id with a linear search, then picks the
            // male or female reward string by the player's sex and parses it into items.
            Item_t_activity_Limitedtimepurchase shopInfo = Array.Find(Config_t_activity_Limitedtimepurchase.Singleton.Array, (Item_t_activity_Limitedtimepurchase c) => { return c.f_Id == m_BuyID; });
            string rewards = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Male ? shopInfo.f_RewardMale : shopInfo.f_RewardFemale;
            List<GameHelper.RewardItem> rewardList = GameHelper.ParseRewards(rewards);
            List<ClientItemData> itemInfoList = new List<ClientItemData>();
            // Keeps only owned EquipPart or Promote rewards. For example, rewards A (EquipPart, 2
            // owned), B (Promote, 0 owned) and C (another type) leave only A in the list.
            for (int i = 0; i < rewardList.Count; i++)
            {
                ClientItemData data = ClientItemData.CreateItem(rewardList[i].ItemID, (uint)rewardList[i].ItemCount);
                Item_t_item config = Config_t_item.Singleton.GetConfig(rewardList[i].ItemID);
                bool isHave = CSingleton<ClientItem>.Singleton.GetItemAllCount(rewardList[i].ItemID) != 0;
                if (config != null)
                {
                    if (config.f_Type1 == (byte)ClientData.ItemType.EquipPart || config.f_Type1 == (byte)ClientData.ItemType.Promote)
                    {
                        if (isHave)
                        {
                            itemInfoList.Add(data);
                            continue;
                        }
                    }
                }
            }
            // Cell i is reused if the pool already has it; otherwise a new one is created under
            // the grid and added to the pool.
            for (int i = 0; i < itemInfoList.Count; i++)
            {
                GoodsItemCtrl root = listItemGo.Count <= i ? null : listItemGo[i];
                if (null == root)
                {
                    root = GoodsItemCtrl.Create(itemCenterGrid.cachedGameObject);
                    listItemGo.Add(root);
                }
                root.Show(itemInfoList[i]);
            }
            // Repositions the grid after all cells are shown so they are centred.
            itemCenterGrid.Reposition();
        }
        /// <summary>
        /// 显示神秘商店购买物品
        /// </summary>
        public void ShowMysticShop(uint buyId)
        {
            m_BuyID = buyId;
            Item_t_shop_mystic shopInfo = Config_t_shop_mystic.Singleton.GetConfig(buyId);
            // Mystic shop rows already hold parsed reward lists per sex, so no string parsing is
            // needed here, unlike ShowLimitBuy.
            List<GameHelper.RewardItem> rewards = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Male ? shopInfo.m_MaleItems : shopInfo.m_FemaleItems;
            List<ClientItemData> itemInfoList = new List<ClientItemData>();
            for (int i = 0; i < rewards.Count; i++)
            {
                ClientItemData data = ClientItemData.CreateItem(rewards[i].ItemID, (uint)rewards[i].ItemCount);
                Item_t_item config = Config_t_item.Singleton.GetConfig(rewards[i].ItemID);
                bool isHave = CSingleton<ClientItem>.Singleton.GetItemAllCount(rewards[i].ItemID) != 0;
                if (config != null)
                {
                    if (config.f_Type1 == (byte)ClientData.ItemType.EquipPart || config.f_Type1 == (byte)ClientData.ItemType.Promote)
                    {
                        if (isHave)
                        {
                            itemInfoList.Add(data);
                            continue;
                        }
                    }
                }
            }
            for (int i = 0; i < itemInfoList.Count; i++)
            {
                GoodsItemCtrl root = listItemGo.Count <= i ? null : listItemGo[i];
                if (null == root)
                {
                    root = GoodsItemCtrl.Create(itemCenterGrid.cachedGameObject);
                    listItemGo.Add(root);
                }
                root.Show(itemInfoList[i]);
            }
            itemCenterGrid.Reposition();
        }
		
		protected override void SetWndFlag ()
		{
            m_UIID = UIFlag.ui_repeat_buy_tip;
		}

		public override void InitWndOnAwake ()
		{
			base.InitWndOnAwake ();
		}

        /// <summary>
        /// The window is hidden before the callback runs. In the mystic shop this callback sends
        /// the buy request.
        /// </summary>
        protected override void OnClickBtnOk(GameObject go)
        {
			UIManager.HideUIWnd(UIID);
            if (m_back != null)
            {
                m_back();
            }
		}

        protected override void OnClickCannel(GameObject go)
        {
            CloseWnd();
        }

        protected override void OnClickBtnTopClose(GameObject go)
        {
            Close();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Cells are hidden but kept in listItemGo, so the next show reuses them instead of
            // creating new ones.
            for (int i = 0, iMax = listItemGo.Count; i < iMax; i++)
            {
                listItemGo[i].Hide();
            }
        }
	}
}
