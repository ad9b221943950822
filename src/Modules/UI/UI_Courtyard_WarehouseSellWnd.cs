/*
 * Runs the popup for selling one warehouse item. OnShowWnd reads the chosen HomeHouseData, works
 * out how many may be sold and loads the item and reward icons. The min, max and input handlers
 * keep the input box, the "amount/total" label and the reward label in step. OnClickSell re-reads
 * the input and sends one sell request. The reply arrives as the "OnShowRewardItem" message;
 * OnShowReward then shows the rewards, broadcasts "OnUpdateWarehouseItem" so the warehouse list
 * reloads, and closes this popup.
 */
using System;
using System.Collections.Generic;
using ClientData;
using Common;
using Common.Messenger;
using Config;
using Modules.GCloud;
using Modules.Patch;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Courtyard_WarehouseSellWnd : UI_PopupWnd
    {
        [SerializeField]private GameObject btn_sell;
        [SerializeField]private GameObject btn_cancel;
        [SerializeField]private GameObject btn_close;

        [SerializeField]private GameObject btn_min;
        [SerializeField]private GameObject btn_max;

        [SerializeField] private UITextureEx m_item_icon;
        [SerializeField] private UILabel lbl_itemName;
        [SerializeField] private UITextureEx m_Reward_icon;
        
        [SerializeField] private UITextureEx m_bg;

        [SerializeField] private UILabel lbl_RewardAmount;
        [SerializeField] private UILabel lbl_SellAmountAndTotalAmount;
        [SerializeField] private UITextureEx item_perview_bg;

        [SerializeField] private UIInput m_Input;

        /// <summary>
        /// Any value below 1 (for a uint, only 0) is stored as 1.
        /// </summary>
        public uint SellCount
        {
            get => sellCount;
            set
            {
                if (value < 1u)
                {
                    sellCount = 1u;
                    return;
                }
                sellCount = value;
            }
        }

        private string frameName;

        /// <summary>
        /// The most that may be sold, set in OnShowWnd and used to clamp every amount entered.
        /// </summary>
        private uint totalAmount;
        private HomeHouseData selectedItem;
        private ImageAssetItem iconAsset;

        private RewardItemElem reward;
        private uint sellCount;

        private uint curSellID;

        protected override void SetWndFlag()
        {
            m_UIID = UIFlag.ui_courtyard_warehouse_sell;
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();

            UIEventListener.Get(btn_sell).onClick = OnClickSell;
            UIEventListener.Get(btn_cancel).onClick = OnClickCancel;
            UIEventListener.Get(btn_close).onClick = OnClickCancel;
            UIEventListener.Get(btn_min).onClick = OnClickMin;
            UIEventListener.Get(btn_max).onClick = OnClickMax;
            EventDelegate.Add(m_Input.onSubmit, OnClickInput);
            m_bg.SetMainTexture("Courtyard", "warehouse_popup_bg");
            item_perview_bg.SetMainTexture("Courtyard", "warehouse_perview_bg");
            m_Input.value = "1";
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            // ExData is the HomeHouseData passed by the warehouse window's sell button.
            selectedItem = wndData.ExData as HomeHouseData;
            
            // For the plant-house type, one owned copy is held back: owning 5 gives a sellable
            // total of 4.
            if (Config_t_home_warehouse.Singleton.configDic[selectedItem.itemID].f_type == (uint)HomeItemType.HomePlantHouse)
            {
                totalAmount = CSingleton<ClientItem>.Singleton.GetItemAllCount(selectedItem.itemID) - 1;
            }
            else
            {
                totalAmount = CSingleton<ClientItem>.Singleton.GetItemAllCount(selectedItem.itemID);
            }
            
            frameName = Config_t_item.Singleton.GetConfig(selectedItem.itemID).f_IconName;
            iconAsset = new Common.ImageAssetItem("ItemIcon/", frameName);
            // The lambda captures this local and not the field, because the field is replaced
            // further down by the reward icon asset. This keeps the item icon callback reading the
            // first asset.
            ImageAssetItem itemIconAsset = iconAsset;
            iconAsset.Load(() => { m_item_icon.mainTexture = itemIconAsset.TexObject; });
            // The amount always starts at 1 when the window opens. This must match the "1" put
            // into the input box here.
            m_Input.value = "1";
            lbl_SellAmountAndTotalAmount.text = $"{1}/{totalAmount}";
            // The loop scans the whole config array. If several entries share the item ID, the
            // last one sets the name and reward.
            foreach (Item_t_home_warehouse item in Config_t_home_warehouse.Singleton.Array)
            {
                if (item.f_ItemID == selectedItem.itemID)
                {
                    lbl_itemName.text = item.f_ItemName;
                    reward = item.Sale_income;
                    // frameName is reused here for the reward item's icon.
                    frameName = Config_t_item.Singleton.GetConfig(reward.m_nItemID).f_IconName;
                    if (iconAsset != null)
                    {
                        iconAsset = null;
                    }

                    iconAsset = new Common.ImageAssetItem("ItemIcon/", frameName);
                    // This callback reads the field, which now holds the reward asset. OnHideWnd
                    // releases that asset.
                    iconAsset.Load(() => { m_Reward_icon.mainTexture = iconAsset.TexObject; });
                    lbl_RewardAmount.text = $"x {reward.m_nCount}";
                }
            }
        }

        /// <summary>
        /// Handles a submit from the input box, and OnClickSell also calls it. Spaces are stripped,
        /// empty input or input below 1 becomes 1, and the result is clamped to totalAmount. For
        /// example, typing "12" with a total of 8 gives 8 in the box, "8/8", and the reward count ×
        /// 8.
        /// </summary>
        public void OnClickInput()
        {
            string itemCount = m_Input.value;
            itemCount = itemCount.Replace(" ", "");
            if (String.IsNullOrEmpty(itemCount) || Int32.Parse(itemCount) < 1)
            {
                itemCount = "1";
                SellCount = 1u;
            }

            // This parses the possibly corrected string, so it replaces the 1 set just above.
            SellCount = UInt32.Parse(itemCount);
            SellCount = (totalAmount > SellCount)
                ? SellCount
                : totalAmount;

            m_Input.value = $"{SellCount}";
            lbl_SellAmountAndTotalAmount.text = $"{m_Input.value}/{totalAmount}";

            // The reward shown is the reward count per item times the normalized amount.
            string sellPrice = (reward.m_nCount * Int32.Parse(m_Input.value)).ToString();
            lbl_RewardAmount.text = $"x {sellPrice}";
        }

        private void OnClickCancel(GameObject go)
        {
            UIManager.HideUIWnd(UIFlag.ui_courtyard_warehouse_sell);
        }

        private void OnClickSell(GameObject go)
        {
            Debug.Log("start selling");
            // The input is normalized first, so the amount sent is clamped even if the user typed
            // a value without submitting it.
            OnClickInput();
            List<HomeItemInfo> list = new List<HomeItemInfo>();
            HomeItemInfo homeItemInfo = new HomeItemInfo();
            homeItemInfo.m_nHomeItem = selectedItem.itemID;
            homeItemInfo.m_nItemNumber = UInt32.Parse(m_Input.value);
            // The sale type byte comes from the warehouse config for this item.
            homeItemInfo.m_nHomeItemType = (byte)Config_t_home_warehouse.Singleton.GetConfig(selectedItem.itemID).f_Sale_type;
            list.Add(homeItemInfo);
            GameMsg_C2S_HomeSellItems gameMsg_C2S_HomeSellItems = new GameMsg_C2S_HomeSellItems();
            gameMsg_C2S_HomeSellItems.m_listInfo = list;
            CSingleton<ClientCourtyard>.Singleton.SendHomeSellItems(gameMsg_C2S_HomeSellItems);
        }

        /// <summary>
        /// Resets the box and both labels to a single item.
        /// </summary>
        private void OnClickMin(GameObject go)
        {
            lbl_SellAmountAndTotalAmount.text = $"1/{totalAmount}";
            m_Input.value = "1";
            lbl_RewardAmount.text = $"x {reward.m_nCount}";
        }

        /// <summary>
        /// Fills the box and labels with the whole sellable total.
        /// </summary>
        private void OnClickMax(GameObject go)
        {
            lbl_SellAmountAndTotalAmount.text = $"{totalAmount}/{totalAmount}";
            m_Input.value = $"{totalAmount}";
            lbl_RewardAmount.text = $"x {reward.m_nCount * Int32.Parse(m_Input.value)}";
        }

        /// <summary>
        /// Reached through the "OnShowRewardItem" message after a sale. The warehouse window's
        /// UpdateWarehouseItem listens for the broadcast sent here.
        /// </summary>
        void OnShowReward(List<RewardItemElem> list)
        {
            ClientCourtyard.GetSortItemReward(ref list);
            UI_ItemRewardWnd.Create(list);
            Messenger.Broadcast("OnUpdateWarehouseItem");
            Close();
        }

        public override void RegisterMessage()
        {
            base.RegisterMessage();
            Messenger<List<RewardItemElem>>.AddListener("OnShowRewardItem", OnShowReward); 
        }

        public override void RemoveMessage()
        {
            base.RemoveMessage();
            Messenger<List<RewardItemElem>>.RemoveListener("OnShowRewardItem", OnShowReward);
        }

        /// <summary>
        /// Only the asset still held in the field is destroyed. Both icon textures are cleared so
        /// stale images do not show on the next open.
        /// </summary>
        public override void OnHideWnd()
        {
            base.OnHideWnd();
            if (iconAsset != null)
            {
                iconAsset.Destroy();
                iconAsset = null;
                m_item_icon.mainTexture = null;
                m_Reward_icon.mainTexture = null;
            }
        }
    }
}
