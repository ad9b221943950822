/*
 * Confirms buying an animation card passed as ExData. Each show loads the item's icon, name and
 * description from item config, shows the mall price, and shows the duration read from the item's
 * gene string. Confirm buys one permanently via QuickBuyItem, then closes and broadcasts
 * "ShowMsgBuyComplete". Disabling the window releases the icon asset.
 */
using System;

namespace Modules.UI
{
    using ClientData;
    using UnityEngine;
    using UnityGMClient.Network.Utility;
    
    public class UI_ConfirmBuyPostureWnd : UI_VagueBackgroundWnd
    {
        [SerializeField] private UITexture m_textureIcon;
        [SerializeField] private UILabel m_labelName;
        [SerializeField] private UILabel m_labelDescription;
        [SerializeField] private UIToggle[] m_toggleType;
        [SerializeField] private UISprite m_spritePrice;
        [SerializeField] private UILabel m_labelPrice;
        [SerializeField] private GameObject m_btnConfirm;
        [SerializeField] private GameObject m_btnCancel;
        [SerializeField] private UILabel m_labelTime;
        
        private Item_t_animation_card m_cardConfig;
        private Common.ImageAssetItem m_iconAsset;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_confirm_buy_posture; }
        }

        public override void InitWndOnAwake()
        {
            base.InitWndOnAwake();
            
            UIEventListener.Get(m_btnConfirm).onClick = OnClickConfirm;
            UIEventListener.Get(m_btnCancel).onClick = OnClickCancel;

            for (int i = 0; i < m_toggleType.Length; i++)
            {
                var toggle = m_toggleType[i];
                // Copies the loop index so each toggle's closure keeps its own value rather than
                // the shared loop variable's final one.
                int index = i;
                toggle.onChange.Add(new EventDelegate(
                    ()=>
                    {
                        // onChange fires both when a toggle turns on and when it turns off; only
                        // turning on updates the price.
                        if (toggle.value)
                        {
                            SelectPrice(index);
                        }
                    }));
            }
        }

        private void OnClickConfirm(GameObject go)
        {
            GameHelper.QuickBuyItem(
                m_cardConfig.f_item,
                1,
                ePriceType.ePriceType_Permanent,
                true,
                (r,list)=>
            {
                CloseWindow();
                Common.Messenger.Messenger.Broadcast("ShowMsgBuyComplete");
            });            
        }

        private void OnClickCancel(GameObject go)
        {
            CloseWindow();
        }

        private void SelectPrice(int index)
        {
            var goods = CSingleton<ClientMall>.Singleton.GetGoodsByID(m_cardConfig.f_item);
            // Falls back to 0 when the mall has no goods for this item.
            uint price = (uint) (goods != null ? (int) goods.HighestPrices.OriginalPrice : 0);
            m_labelPrice.text = price.ToString();
        }

        public override void OnShowWnd(UIWndData wndData)
        {
            // ExData must be an Item_t_animation_card, or this cast throws.
            m_cardConfig = (Item_t_animation_card) wndData.ExData;
            base.OnShowWnd(wndData);
            
            Reset();
        }

        private void Reset()
        {
            var itemConfig = Config_t_item.Singleton.GetConfig(m_cardConfig.f_item);
            GameHelper.LoadItemIcon(itemConfig,(tex, asset) =>
            {
                m_textureIcon.mainTexture = tex;
                // The asset is kept so OnDisable can release it.
                m_iconAsset = asset;
            });
            
            m_labelName.text = itemConfig.f_Name;
            m_labelDescription.text = itemConfig.f_Description;
            
            SelectPrice(0);

            // The third comma-separated field is the lifetime in seconds. With fewer fields or a
            // non-numeric value it stays 0, and the label shows 0 days.
            var geneSplit = itemConfig.f_Gene.Split(new char[] {','}, StringSplitOptions.RemoveEmptyEntries);
            int expireTime = 0;
            if (geneSplit.Length > 2)
            {
                int.TryParse(geneSplit[2], out expireTime);
            }
            // Truncates to whole days: 604800 seconds gives 7, and 90000 seconds gives 1.
            var day = (int) TimeSpan.FromSeconds(expireTime).TotalDays;
            m_labelTime.text = string.Format(Localization.Get("时间：{0}天"),day);
        }

        /// <summary>
        /// Released on disable rather than in OnHideWnd, so the next Reset loads the icon afresh.
        /// </summary>
        private void OnDisable()
        {
            if (m_iconAsset != null)
            {
                m_iconAsset.Destroy();
                m_iconAsset = null;
            }
        }
    }
}
