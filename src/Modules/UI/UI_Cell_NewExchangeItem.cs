/*
 * Presents one entry of the spirit exchange shop: the reward's name, icon, count and expiry, the
 * price in its material item, and any total or weekly purchase limit. Show binds a shop config and
 * the owning window. Clicks on the cell, its mask, the tips button and the exchange button either
 * report back to that window or open the item info window. Every cell listens for exchange
 * responses but reacts only to the one matching its own exchange ID; it then refreshes its limit
 * display and opens the reward window. RefreshSelected toggles the highlight when the window's
 * selection changes.
 */
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_NewExchangeItem : MonoBehaviour
    {
        [SerializeField] private GameObject m_ChooseObj;
        [SerializeField] private GameObject m_ItemMask;
        [SerializeField] private GameObject m_BtnTips;
        [SerializeField] private GameObject m_BtnExchange;
        [SerializeField] private GameObject m_BtnExchangedObj;
        [SerializeField] private GameObject m_LimitObj;
        [SerializeField] private UILabel m_LabelName;
        [SerializeField] private UILabel m_Vaildity;
        [SerializeField] private UILabel m_LabelCount;
        [SerializeField] private UILabel m_LabelPrice;
        [SerializeField] private UITextureEx m_TxIcon;
        [SerializeField] private UILabel m_LimitType;
        [SerializeField] private UILabel m_LimitCount;
        [SerializeField] private UITextureEx m_TxCoin;
        [SerializeField] private UILabel m_LabelExchange;

        private GameObject m_Obj;
        private Item_t_spirit_shop exchangeItem;
        private UI_SpiritExchangeWnd exchangeWnd;
        public GameObject cachedGameObject
        {
            get
            {
                if(m_Obj==null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        /// <summary>
        /// Reads the bound config, so it is only valid between Show and Hide.
        /// </summary>
        public uint ExchangeID
        {
            get
            {
                return exchangeItem.f_ExchangeID;
            }
        }

        private void Awake()
        {
            // The listener is added once per cell and stays until OnDestroy removes it, so hidden
            // cells still receive responses and must filter them.
            Messenger<GameMsg_S2C_SpriteShopExchangeItemRes>.AddListener("Str_SpiritNewShopExchangeItemRes", OnExchangeRes);
            UIEventListener.Get(m_BtnTips).onClick = OnClickTips;
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
            UIEventListener.Get(m_BtnExchange).onClick = OnClickExchange;
            // The mask covering a sold-out item still routes clicks to the same selection handler
            // as the cell itself.
            UIEventListener.Get(m_ItemMask).onClick = OnClickSelf;
        }

        private void OnDestroy()
        {
            Messenger<GameMsg_S2C_SpriteShopExchangeItemRes>.RemoveListener("Str_SpiritNewShopExchangeItemRes", OnExchangeRes);
        }

        private void OnExchangeRes(GameMsg_S2C_SpriteShopExchangeItemRes arg1)
        {
            // Responses for other entries, and responses arriving while the cell is hidden and
            // exchangeItem is null, are ignored.
            if(exchangeItem!=null&&arg1.m_nExchangeID==exchangeItem.f_ExchangeID)
            {
                ShowLimitCount();
                UI_ItemRewardWnd.Create(arg1.listRewards, UIFlag.none);
            }
        }

        public void Show(Item_t_spirit_shop exchangeItemConfig,UI_SpiritExchangeWnd wnd)
        {
            // Equipment rewards get a different tips button sprite from other items.
            if(exchangeItemConfig.RewardItemData.IsEquip())
            {
                m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_2";
            }
            exchangeWnd = wnd;
            cachedGameObject.SetActive(true);
            exchangeItem = exchangeItemConfig;
            m_LabelName.text = exchangeItem.f_ItemName;
            m_LabelPrice.text = exchangeItem.MaterialData.Count.ToString();
            m_LabelCount.text = string.Format("x{0}", exchangeItem.RewardItemData.Count);
            m_Vaildity.text = CommonFunc.GetMatureDaysStr(exchangeItem.RewardItemData.ExpiredTime);
            
            // The coin icon shows the material being paid, looked up by its item ID; the main icon
            // shows the reward item.
            string txTitleIconName = Config_t_item.Singleton.GetConfig(exchangeItem.MaterialData.ItemID).f_IconName;
            m_TxCoin.SetMainTexture("ItemIcon/", txTitleIconName);
            m_TxIcon.SetMainTexture("ItemIcon/", Config_t_item.Singleton.GetConfig(exchangeItem.RewardItemData.ItemID).f_IconName);
            ShowLimitCount();
        }

        private void ShowLimitCount()
        {
            // When no more exchanges are allowed, the item is masked, the exchanged marker is
            // shown, and the button is tinted black with a grey label outline; otherwise the
            // normal colours are restored and the mask is removed.
            if (exchangeItem.CanExcharge== false)
            {
                m_BtnExchangedObj.SetActive(true);
                m_ItemMask.SetActive(true);
                m_BtnExchange.GetComponent<UISprite>().color = new Color(0, 0, 0, 1);
                m_LabelExchange.effectColor = new Color(0.36078432f, 0.36078432f, 0.36078432f);
            }
            else
            {
                m_BtnExchangedObj.SetActive(false);
                m_BtnExchange.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
                m_LabelExchange.effectColor = new Color(0.8980392f, 0.5764706f, 0.23921569f);
                m_ItemMask.SetActive(false);
            }
            // The limit row is shown when either limit is non-zero and hidden only when both are
            // 0.
            if (exchangeItem.f_LimitedTimes == 0 && exchangeItem.f_WeekLimitedTimes == 0)
            {
                m_LimitObj.SetActive(false);
            }
            else
            {
                m_LimitObj.SetActive(true);
            }
            if (exchangeItem.f_LimitedTimes != 0)
            {
                m_LimitType.text = Localization.Get("总限购次数：");
                m_LimitCount.text = string.Format("{0}/{1}", exchangeItem.TotalExchangeCount, exchangeItem.f_LimitedTimes);
            }
            // When both limits are set, the weekly text is written last and is the one shown, for
            // example 2/5 for the week rather than the total count.
            if (exchangeItem.f_WeekLimitedTimes != 0)
            {
                m_LimitType.text = Localization.Get("周限购次数：");
                m_LimitCount.text = string.Format("{0}/{1}", exchangeItem.WeekExchangeCount, exchangeItem.f_WeekLimitedTimes);
            }
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
            exchangeItem = null;
            exchangeWnd = null;
        }

        /// <summary>
        /// Highlights the cell only when it is bound and its exchange ID equals the selected one;
        /// in any other case the highlight is cleared.
        /// </summary>
        public void RefreshSelected(uint selectedID)
        {
            if(exchangeItem!=null&&ExchangeID==selectedID)
            {
                m_ChooseObj.SetActive(true);
            }
            else
            {
                m_ChooseObj.SetActive(false);
            }
        }

        public void HideChooseObj()
        {
            m_ChooseObj.SetActive(false);
        }

        private void OnClickSelf(GameObject go)
        {
            if(exchangeItem==null)
            {
                return;
            }
            exchangeWnd.OnClickNewExchangeItemSelf(ExchangeID, exchangeItem.RewardItemData);
        }

        private void OnClickTips(GameObject go)
        {
            if(exchangeItem==null)
            {
                return;
            }
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_star_exchange, exchangeItem.RewardItemData, UIFlag.none);
        }
        private void ClickBack()
        {
            exchangeWnd.GotoDefaultPanel();
        }

        private void OnClickExchange(GameObject go)
        {
            // The shop's open state is checked before the purchase; if the shop is closed, the OK
            // button of the message box returns the window to its default panel.
            if (CSingleton<ClientSpirit>.Singleton.CurShopIsOpen(exchangeItem.f_ShopID) == false)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK("该商店已关闭营业", ClickBack);
                return;
            }
            if (exchangeItem==null)
            {
                return;
            }
            // Hands the bound config to the window, which carries out the exchange.
            exchangeWnd.TuanziExchangeItem(exchangeItem);
        }
    }
}
