/*
 * Runs the mystic shop popup, from showing the offers through to buying one. Showing the window
 * asks ClientMysticShop for the current offers, and the reply message rebuilds one tab per
 * dictionary entry that has a matching config row before selecting the first tab. ChooseOneTag
 * fills the name, countdown, prices and reward cells for the chosen shop and rebuilds rewardList.
 * Buying either sends the request straight away or, if an already-owned EquipPart or Promote
 * reward is shown, first opens UI_RepeatBuy_Tip with SendBuyMysticShop as its confirm action. A
 * successful buy opens the reward window with rewardList, and closing that window requests the
 * list again. All three message listeners are added in RegisterMessage and removed in
 * RemoveMessage.
 */
using System;
using System.Collections.Generic;
using ClientData;
using UI.UIAnimation;
using UITween;
using UnityEngine;
using Common;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common.Messenger;
using GameTypeDef;

namespace Modules.UI
{
	public sealed class UI_ShopMysticWnd:UI_PopupWnd
	{
        [SerializeField]
        private GameObject tagRoot;
        [SerializeField]
        private GameObject tagPrefab;
        [SerializeField]
        private GameObject contentObj;
        [SerializeField]
        private GameObject btn_Buy;
        [SerializeField]
        private GameObject btn_CantBuy;
        [SerializeField]
        private UILabel lbl_OriginalPrice;
        [SerializeField]
        private UILabel lbl_CurrentPrice;
        [SerializeField]
        private UILabel lbl_ShopName;
        [SerializeField]
        private UI_LabelCountDown lbl_LeftTime;
        [SerializeField]
        private UIScrollView itemView;
        [SerializeField]
        private UICenterGrid itemCenterGrid;

        /// <summary>
        /// Tabs built from the latest shop list, destroyed and rebuilt on every list reply.
        /// </summary>
        private List<UI_Cell_ShopMysticTag> tagList = new List<UI_Cell_ShopMysticTag>();
        private List<GoodsItemCtrl> shopItemPools = new List<GoodsItemCtrl>();

        /// <summary>
        /// Rewards of the selected shop, rebuilt in ChooseOneTag and passed to the reward window
        /// after a successful buy.
        /// </summary>
        private List<RewardItemElem> rewardList = new List<RewardItemElem>();
		
        //选中的商店ID
		private uint selectedShopID;
        /// <summary>
        /// Set from the shop row's f_Times, which holds the value copied from the server
        /// dictionary, and compared with SavedServerTime.
        /// </summary>
        private int endTime;
        /// <summary>
        /// Formats the countdown as three zero-padded two-digit fields separated by colons.
        /// </summary>
        static string strTimeFormat = "{0:D2}:{1:D2}:{2:D2}";
        private uint itemCount;
        private bool isHave = false;
		
		public static void CreateUI()
		{
			UIManager.ShowUISync(UIFlag.ui_shop_mystic);
		}
		
		protected override void SetWndFlag ()
		{
            m_UIID = UIFlag.ui_shop_mystic;
		}

		public override void InitWndOnAwake ()
		{
			base.InitWndOnAwake ();
		}

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger.AddListener("clientMysticShopGetMysticList", OnGetMysticShopGetMysticListFinish);
            Messenger<uint, byte>.AddListener("clientMysticShopBuyMystic", BuyMysticFinish);
            Messenger.AddListener("ItemRewardWndClose", Refresh);
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger.RemoveListener("clientMysticShopGetMysticList", OnGetMysticShopGetMysticListFinish);
            Messenger<uint, byte>.RemoveListener("clientMysticShopBuyMystic", BuyMysticFinish);
            Messenger.RemoveListener("ItemRewardWndClose", Refresh);
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData); 
            // Assigning onClick replaces any earlier handler, so showing the window again does not
            // attach a second one.
            UIEventListener.Get(btn_Buy).onClick = BuyMystic;
            //获取神秘商店商品列表
            CSingleton<ClientMysticShop>.Singleton.SendGetActivityMystic();
        }
		
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            for (int i = 0; i < shopItemPools.Count; i++)
            {
                shopItemPools[i].Hide();
            }
            shopItemPools.Clear();
        }

        //获取神秘商店商品列表
        private void OnGetMysticShopGetMysticListFinish()
        {
            // A null or empty offer dictionary closes the window instead of showing an empty shop.
            if (CSingleton<ClientMysticShop>.Singleton.mysticDic == null || CSingleton<ClientMysticShop>.Singleton.mysticDic.Count == 0)
            {
                Close();
                return;
            }
            CleanTagList();
            Item_t_shop_mystic[] shopInfo = Config_t_shop_mystic.Singleton.Array;
            //填充标签list
            float offset = tagRoot.GetComponent<UIGrid>().cellHeight * -1;
            int count = 0;
            foreach (KeyValuePair<byte, uint> pair in CSingleton<ClientMysticShop>.Singleton.mysticDic)
            {
                for (int i = 0; i < shopInfo.Length; i++)
                {
                    // Dictionary entries with no matching config row get no tab, so count and
                    // tagList hold only the matched shops.
                    if (pair.Key == shopInfo[i].f_ShopID)
                    {
                        // Writes the server value into this config array entry, which is where
                        // ChooseOneTag later reads it from.
                        shopInfo[i].f_Times = pair.Value;
                        UI_Cell_ShopMysticTag tag = (NGUITools.AddChild(tagRoot, tagPrefab)).GetComponent<UI_Cell_ShopMysticTag>();
                        tag.Init(shopInfo[i], ChooseOneTag);
                        tag.transform.localPosition = new Vector3(0,count*offset,0);
                        count++;
                        tagList.Add(tag);
                        break;
                    }
                }
            }
            //默认选中第一个
            if (tagList.Count > 0)
            {
                selectedShopID = 0;
                ChooseOneTag(tagList[0].info.f_ShopID);
            }
            // The red point is cleared once a non-empty list has been processed.
            CSingleton<ClientMysticShop>.Singleton.HideRedPoint();
        }

        private void CleanTagList()
        {
            for (int i = 0; i < tagList.Count; i++)
            {
                Destroy(tagList[i].gameObject); 
            }
            tagList.Clear();
        }

        /// <summary>
        /// 选中一个神秘商店标签
        /// </summary>
        public void ChooseOneTag(uint shopID)
        {
            // Choosing the tab that is already selected does nothing. selectedShopID is reset
            // when the list is rebuilt, so a refresh that puts the same shop first still redraws
            // its content.
            if (shopID == selectedShopID)
                return;
            // An unknown shop ID returns without changing the current selection.
            Item_t_shop_mystic shopInfo = Config_t_shop_mystic.Singleton.GetConfig(shopID);
            if(shopInfo == null)
            {
                return;
            }
            selectedShopID = shopID;
            for (int i = 0; i < tagList.Count; i++)
            {
                tagList[i].UpdateState(selectedShopID);
            }
            if (!contentObj.activeSelf)
            {
                contentObj.SetActive(true);
            }
            lbl_ShopName.text = shopInfo.f_ShopName;
            //倒计时
            endTime = (int)shopInfo.f_Times;
            // Remaining seconds are the end time minus server time; for example, 1000 - 400 = 600
            // keeps buying enabled, while 0 or less shows the can't-buy button at once.
            int leftTime = endTime - CSingleton<ClientPlayer>.Singleton.SavedServerTime;
            lbl_LeftTime.Show(strTimeFormat, leftTime,true,true);
            // When the countdown finishes, the buy button is swapped for the can't-buy button.
            lbl_LeftTime.onFinished = ShowCantBuy;
            IsCanBuy(leftTime > 0);
            lbl_OriginalPrice.text = shopInfo.f_OldPrice.ToString();
            lbl_CurrentPrice.text = shopInfo.f_NewPrice.ToString();
            rewardList.Clear();
            
            List<GameHelper.RewardItem> rewards = CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Male ? shopInfo.m_MaleItems : shopInfo.m_FemaleItems;
            //隐藏已有的cell对象
            for (int i = 0; i < shopItemPools.Count; i++)
            {
                shopItemPools[i].Hide();
            }
            // isHave is recomputed for each shop and becomes true if any EquipPart or Promote
            // reward has an owned count above zero.
            isHave = false;
            for (int i = 0; i < rewards.Count; i++)
            {
                Item_t_item config = Config_t_item.Singleton.GetConfig(rewards[i].ItemID);
                if (config.f_Type1 == (byte)ClientData.ItemType.EquipPart || config.f_Type1 == (byte)ClientData.ItemType.Promote)
                {
                    //已拥有数量，0为没有，不为0为有
                    itemCount = CSingleton<ClientItem>.Singleton.GetItemAllCount(rewards[i].ItemID);
                    if (itemCount > 0)
                    {
                        isHave = true;
                    }
                }
                // Every pool cell was hidden above, so cells beyond this shop's reward count stay
                // hidden and only the first rewards.Count are shown again.
                GoodsItemCtrl item = null;
                if (i < shopItemPools.Count)
                {
                    item = shopItemPools[i];
                }
                else
                {
                    item = GoodsItemCtrl.Create(itemCenterGrid.cachedGameObject);
                    shopItemPools.Add(item);
                }
                item.AddScrollView(itemView);
                item.Show(rewards[i], false, false, true);
                // Copies count, item ID and HoldTime into the element later handed to the reward
                // window.
                RewardItemElem rewardItem = new RewardItemElem();
                rewardItem.m_nCount = (uint)rewards[i].ItemCount;
                rewardItem.m_nItemID = rewards[i].ItemID;
                rewardItem.m_nMatune = (int)rewards[i].HoldTime;
                rewardList.Add(rewardItem);
            }
            // Springs the scroll view back to the origin so a newly selected shop starts at its
            // first item.
            SpringPanel.Begin(itemView.gameObject, Vector3.zero, 100.0f);
            itemCenterGrid.Reposition();
        }

        private void ShowCantBuy()
        {
            IsCanBuy(false);
        }

        private void IsCanBuy(bool isCan)
        {
            if (isCan)
            {
                btn_Buy.SetActive(true);
                btn_CantBuy.SetActive(false);
            }
            else
            {
                btn_Buy.SetActive(false);
                btn_CantBuy.SetActive(true);
            }
        }

        /// <summary>
        /// selectedShopID comes from tags built on byte dictionary keys, so the byte cast keeps its
        /// value.
        /// </summary>
        private void BuyMystic(GameObject go)
        {
            if (isHave)
            {
                UI_RepeatBuy_Tip.Create(new BuyTipsData(TipType.MysticShop, selectedShopID,SendBuyMysticShop));
                return;
            }
            CSingleton<ClientMysticShop>.Singleton.SendBuyMystic((byte)selectedShopID);
        }

        public void SendBuyMysticShop()
        {
            CSingleton<ClientMysticShop>.Singleton.SendBuyMystic((byte)selectedShopID);
        }

        /// <summary>
        /// On success the reward window opens with the rewards of the selected shop; any other code
        /// is shown as a message tip looked up by the code's text.
        /// </summary>
        private void BuyMysticFinish(uint code,byte id)
        {
            if (code == (uint)ResultCode.Success)
            {
                UIManager.ShowUISync(UIFlag.ui_item_reward, rewardList);
            }
            else
            {
                UIMessageMgr.ShowMessageTipsById(code.ToString());
            }
        }

        /// <summary>
        /// Runs when the reward window closes; the reply rebuilds the tabs and selects the first
        /// one again.
        /// </summary>
        private void Refresh()
        {
            CSingleton<ClientMysticShop>.Singleton.SendGetActivityMystic();
        }
    }
}
