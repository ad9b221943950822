/*
 * Shows one entry of a spirit shop exchange list. Show binds a shop config entry and its owning
 * window, then fills name, cost, reward count, expiry and icons. ShowLimitCount then renders the
 * exchangeable state and purchase limits. Buttons either forward to the owning window (select,
 * exchange) or open the item info window. The cell listens for exchange results from Awake until
 * OnDestroy, so it stays subscribed while hidden. It reacts only when the result's exchange id
 * matches the bound entry. Hide clears the bound entry and window, which makes every click handler
 * return early.
 */
using System;
using ClientData;
using Common;
using Common.Messenger;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_TuanZiExchangeItem : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_ChooseObj;
        [SerializeField]
        private GameObject m_ItemMask;
        [SerializeField]
        private GameObject m_BtnTips;
        [SerializeField]
        private GameObject m_BtnExchange;
        [SerializeField]
        private GameObject m_BtnExchangedObj;
        [SerializeField]
        private GameObject m_BtnUnlock;
        [SerializeField]
        private GameObject m_LimitObj;
        [SerializeField]
        private UILabel m_LabelName;
        //有效期
        [SerializeField]
        private UILabel m_Vaildity;
        //数量
        [SerializeField]
        private UILabel m_LabelCount;

        [SerializeField]
        private UILabel m_LabelPrice;

        [SerializeField]
        private UITextureEx m_TxIcon;

        [SerializeField]
        private UILabel m_LimitType;

        [SerializeField]
        private UILabel m_LimitCount;

        [SerializeField]
        private UITextureEx m_TxCoin;

        private GameObject m_Obj;

        [SerializeField]
        private UILabel m_LabelExchange;

        public GameObject cachedGameObject
        {
            get
            {
                if (m_Obj == null)
                {
                    m_Obj = gameObject;
                }
                return m_Obj;
            }
        }

        //兑换的id
        private Item_t_spirit_shop exchangeItem;
        /// <summary>
        /// This reads exchangeItem without a check, so callers test exchangeItem for null first, as
        /// RefreshSelected and OnClickSelf do.
        /// </summary>
        public uint ExchangeID { get { return exchangeItem.f_ExchangeID; } }

        private UI_SpiritExchangeWnd exchangeWnd;

        void Awake()
        {
            // The listener stays registered while the object is inactive. It is removed only on
            // destroy.
            Messenger<GameMsg_S2C_SpriteShopExchangeItemRes>.AddListener("Str_SpiritNewShopExchangeItemRes", OnExchangeRes);

            UIEventListener.Get(m_BtnTips).onClick = OnClickTips;
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
            UIEventListener.Get(m_BtnExchange).onClick = OnClickExchange;
            // The mask forwards clicks to selection, so an entry that can no longer be exchanged
            // can still be selected.
            UIEventListener.Get(m_ItemMask).onClick = OnClickSelf;

        }

        private void OnDestroy()
        {
            Messenger<GameMsg_S2C_SpriteShopExchangeItemRes>.RemoveListener("Str_SpiritNewShopExchangeItemRes", OnExchangeRes);
        }

        /// <summary>
        /// exchangeItem is null after Hide, so a result arriving while the cell is hidden is
        /// ignored here.
        /// </summary>
        private void OnExchangeRes(GameMsg_S2C_SpriteShopExchangeItemRes arg1)
        {
            if (exchangeItem != null && arg1.m_nExchangeID == exchangeItem.f_ExchangeID)
            {
                // Re-renders buttons and limit counters from the entry's current counts before the
                // reward popup opens.
                ShowLimitCount();

                UI_ItemRewardWnd.Create(arg1.listRewards);
            }
        }

        public void Show(Item_t_spirit_shop exchangeItemConfig, UI_SpiritExchangeWnd wnd)
        {
            // The tips button uses a different sprite when the reward is equipment.
            if (exchangeItemConfig.RewardItemData.IsEquip()) {
                m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            } else {
                m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_2";
            }
            exchangeWnd = wnd;
            cachedGameObject.SetActive(true);
            // The entry must be stored before the label lines and ShowLimitCount, because they all
            // read it.
            exchangeItem = exchangeItemConfig;
            m_LabelName.text = exchangeItem.f_ItemName;
            // The price label shows the quantity of the material item consumed, not a currency
            // amount.
            m_LabelPrice.text = exchangeItem.MaterialData.Count.ToString();
            m_LabelCount.text = string.Format("x{0}", exchangeItem.RewardItemData.Count);
            m_Vaildity.text = CommonFunc.GetMatureDaysStr(exchangeItem.RewardItemData.ExpiredTime);

            // The cost icon comes from the item config of the material item id.
            string coinimagename = Config_t_item.Singleton.GetConfig(exchangeItem.MaterialData.ItemID).f_IconName;
            m_TxCoin.SetMainTexture("ItemIcon/", coinimagename);

            m_TxIcon.SetMainTexture("ItemIcon/",Config_t_item.Singleton.GetConfig(exchangeItem.RewardItemData.ItemID).f_IconName);

            ShowLimitCount();
        }

        private void ShowLimitCount()
        {
            // An entry that cannot be exchanged shows the exchanged marker, tints the button
            // black, greys the label outline and turns the mask on. The other branch restores the
            // white button and orange outline.
            if (!exchangeItem.CanExcharge)
            {
                m_BtnExchangedObj.SetActive(true);
                m_BtnExchange.GetComponent<UISprite>().color = new Color(0f / 255, 0f / 255, 0f / 255, 1f);
                m_LabelExchange.effectColor = new Color(92f / 255, 92f / 255, 92f / 255, 1f);
                m_ItemMask.SetActive(true);
            }
            else
            {
                m_BtnExchangedObj.SetActive(false);
                m_BtnExchange.GetComponent<UISprite>().color = new Color(255f/255,255f/255,255f/255,1f);
                m_LabelExchange.effectColor = new Color(229f / 255, 147f / 255, 61f / 255, 1f);
                m_ItemMask.SetActive(false);
            }

            // The limit panel is hidden only when both the total limit and the weekly limit are 0.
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
            // This runs after the total-limit branch and overwrites the same labels, so the weekly
            // limit wins when both are set. For example, total 5 and weekly 2 with one exchange
            // this week shows the weekly title and "1/2".
            if (exchangeItem.f_WeekLimitedTimes != 0)
            {
                m_LimitType.text = Localization.Get("周限购次数：");
                m_LimitCount.text = string.Format("{0}/{1}", exchangeItem.WeekExchangeCount, exchangeItem.f_WeekLimitedTimes);
            }
        }

        /// <summary>
        /// Clearing both references stops later clicks and exchange results from reaching the
        /// window.
        /// </summary>
        public void Hide()
        {
            cachedGameObject.SetActive(false);
            exchangeItem = null;
            exchangeWnd = null;
        }
        //选中处理
        public void RefreshSelected(uint selectedID)
        {
            // Only a bound entry whose id equals selectedID shows the selection frame. Hidden
            // cells always clear it.
            if (exchangeItem != null && ExchangeID == selectedID)
            {
                m_ChooseObj.SetActive(true);
            }
            else
            {
                m_ChooseObj.SetActive(false);
            }
        }

        /// <summary>
        /// 隐藏选中框
        /// </summary>
        public void HideChooseObj()
        {
                m_ChooseObj.SetActive(false);
        }

        void OnClickSelf(GameObject go)
        {
            if (exchangeItem == null)
            {
                return;
            }
            // Passes the exchange id and reward data to the window, which handles the selection.
            exchangeWnd.OnClickTuanZiItemSelf(ExchangeID, exchangeItem.RewardItemData);
        }

        void OnClickTips(GameObject go)
        {
            if (exchangeItem == null)
            {
                return;
            }

            // Opens the item info window for the reward item.
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_star_exchange, exchangeItem.RewardItemData);


        }

        void OnClickExchange(GameObject go)
        {
            if (exchangeItem == null)
            {
                return;
            }
            // The window performs the exchange. The outcome returns through the message handled in
            // OnExchangeRes.
            exchangeWnd.TuanziExchangeItem(exchangeItem);
        }

    }
}
