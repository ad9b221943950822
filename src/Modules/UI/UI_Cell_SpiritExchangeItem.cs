/*
 * Shows one offer in the spirit star exchange window. Show binds a ClientSpiritExchangeItem and
 * the window, then fills in the tips icon, name, price, count, validity days, grade label and
 * light tag. It then sets the lock and exchanged state from bUnlock and bValid, and starts the
 * icon load. The Refresh methods redraw parts of that state later, matching by exchange ID. Clicks
 * go back to the window with the item's ID and prices. After Hide, exchangeItem is null, so every
 * click handler returns without acting.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_SpiritExchangeItem : MonoBehaviour
    {
        GameObject m_Obj;

        public GameObject cachedGameObject
        {
            get
            {
                if (null == m_Obj) { m_Obj = gameObject; }
                return m_Obj;
            }
        }

        [SerializeField]
        private GameObject m_BtnTips;
        [SerializeField]
        private GameObject m_BtnExchange;
        [SerializeField]
        private GameObject m_ChooseObj;
        [SerializeField]
        private GameObject m_BtnUnlock;
        [SerializeField]
        private GameObject m_ExchangedObj;
        [SerializeField]
        private UILabel m_LabelName;
        [SerializeField]
        private UILabel m_Vaildity;
        [SerializeField]
        private UILabel m_LabelCount;
        [SerializeField]
        private UILabel m_LabelPrice;
        [SerializeField]
        private UITexture m_TxIcon;
        [SerializeField]
        private GameObject m_LightTagObj;
        [SerializeField] private GameObject lockRoot;
        [SerializeField] private UILabel lblUnlockPrice;
        [SerializeField] private UISprite m_SpriteItemLabel;
        [SerializeField]
        private GameObject m_BgGrew;
        [SerializeField]
        private UILabel m_LabelExchange;
        ImageAssetItem m_IconElem;

        ClientSpiritExchangeItem exchangeItem;
        UI_SpiritExchangeWnd exchangeWnd;
        /// <summary>
        /// Dereferences exchangeItem; the methods here check it for null before reading this.
        /// </summary>
        public ushort ExchangeID
        {
            get { return exchangeItem.exchangeID; }
        }

        void Awake()
        {
            UIEventListener.Get(m_BtnTips).onClick = OnClickTips;
            // Both the cell and the grey overlay m_BgGrew select the offer, so the overlay shown
            // on exchanged offers still reacts to clicks.
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
            UIEventListener.Get(m_BtnExchange).onClick = OnClickExchange;
            UIEventListener.Get(m_BtnUnlock).onClick = OnClickUnlock;
            UIEventListener.Get(m_BgGrew).onClick = OnClickSelf;
        }

        public void Show(ClientSpiritExchangeItem exchangeItem, UI_SpiritExchangeWnd wnd)
        {
            // Equipment items get a different tips button sprite than other items.
            if(exchangeItem.itemData.IsEquip())
            {
                    m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_2";
            }
            exchangeWnd = wnd;
            cachedGameObject.SetActive(true);
            this.exchangeItem = exchangeItem;
            m_LabelName.text = exchangeItem.itemData.ConfigData.f_Name;
            m_LabelPrice.text = exchangeItem.exchangePrice.ToString();
            m_LabelCount.text = string.Format("x{0}", exchangeItem.exchangeCount.ToString() );
            m_Vaildity.text = CommonFunc.GetMatureDaysStr(exchangeItem.itemData.MatureTimestamp);
            // The grade sprite is optional; when present, its name is "itemLevel_" plus the label
            // type, so type 3 gives "itemLevel_3".
            if (m_SpriteItemLabel)
            {
                m_SpriteItemLabel.spriteName = "itemLevel_" + exchangeItem.itemData.ConfigData.f_LabelType;
            }

            // Any nonzero f_LightEffect shows the light tag.
            if (exchangeItem.itemData.ConfigData.f_LightEffect != 0)
            {
                m_LightTagObj.SetActive(true);
            }
            else
            {
                m_LightTagObj.SetActive(false);
            }

            //锁定的物品 没有购买
            if (!exchangeItem.bUnlock)
            {
                // When bUnlock is false, lockRoot is hidden and the exchange visuals follow
                // bValid; when it is true, lockRoot shows with unlockPrice.
                lockRoot.SetActive(false);

                if (!exchangeItem.bValid)
                {
                    // A bValid of false gets the exchanged look: a black button tint, a grey
                    // outline (92,92,92), and the grey background and exchanged mark shown.
                    m_BtnExchange.GetComponent<UISprite>().color = new Color(0, 0, 0, 1f);
                    m_LabelExchange.effectColor = new Color(92f/255f, 92f/255f, 92f/255f);
                    m_BgGrew.SetActive(true);
                    m_ExchangedObj.SetActive(true);
                }
                else
                {
                    // A valid offer gets a white tint, an orange outline (229,147,61), and no
                    // overlay or mark.
                    m_BtnExchange.GetComponent<UISprite>().color = new Color(1, 1, 1, 1f);
                    m_LabelExchange.effectColor = new Color(229f/255f, 147f/255f, 61f/255f);
                    m_BgGrew.SetActive(false);
                    m_ExchangedObj.SetActive(false);
                }
            }
            //已解锁
            else
            {
                lockRoot.SetActive(true);
                m_ExchangedObj.SetActive(false);
                lblUnlockPrice.text = exchangeItem.unlockPrice.ToString();
            }

            // The previous icon handle is destroyed before a new one is created for this item.
            ClearTxIcon();
            // The icon name comes from ClientItem for the item's config.
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(exchangeItem.itemData.ConfigData));
            m_IconElem.Load(() => 
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });
        }

        public void HideChooseObj()
        {
            // Clears the highlight directly; RefreshSelected does the same by ID.
            m_ChooseObj.SetActive(false);
        }

        public void Hide()
        {
            ClearTxIcon();
            cachedGameObject.SetActive(false);
            exchangeItem = null;
            exchangeWnd = null;
        }

        /// <summary>
        /// 刷新兑换后的状态
        /// </summary>
        public void RefreshExchanged()
        {
            // Applies the same exchanged look as Show once the item is no longer valid; otherwise,
            // or with no item bound, it only hides the overlay and the mark.
            if (exchangeItem != null && !exchangeItem.bValid)
            {
                m_BtnExchange.GetComponent<UISprite>().color = new Color(0, 0, 0, 1f);
                m_LabelExchange.effectColor = new Color(92f/255f, 92f/255f, 92f/255f);
                m_BgGrew.SetActive(true);
                m_ExchangedObj.SetActive(true);
            }
            else
            {
                m_BgGrew.SetActive(false);
                m_ExchangedObj.SetActive(false);
            }
        }

        /// <summary>
        /// 刷新解锁状态
        /// </summary>
        public void RefreshUnlockState(ushort exchangeItemID)
        {
            // Only the cell holding exchangeItemID changes, so the same call can be sent to every
            // cell.
            if (exchangeItem != null && exchangeItemID == ExchangeID)
            {
                //锁定的物品  没有购买
                if (!exchangeItem.bUnlock)
                {
                    lockRoot.SetActive(false);
                    if (!exchangeItem.bValid)
                    {
                        //兑换过的状态
                        m_ExchangedObj.SetActive(true);
                    }
                    else
                    {
                        m_ExchangedObj.SetActive(false);
                    }
                }
                //已购买
                else
                {
                    lockRoot.SetActive(true);
                    m_ExchangedObj.SetActive(false);
                    lblUnlockPrice.text = exchangeItem.unlockPrice.ToString();
                }
            }
        }

        public void RefreshSelected(ushort selectedID)
        {
            // Selecting ID 5 highlights the cell whose ExchangeID is 5 and turns the highlight off
            // on every other cell, including unbound ones.
            if (exchangeItem != null && ExchangeID == selectedID)
            {
                m_ChooseObj.SetActive(true);
            }
            else
            {
                m_ChooseObj.SetActive(false);
            }
        }

        void OnDestroy()
        {
            // Releases the icon when the cell is destroyed without going through Hide.
            ClearTxIcon();
        }

        void ClearTxIcon()
        {
            if (null != m_IconElem)
            {
                m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        void OnClickSelf(GameObject go)
        {
            if (exchangeItem == null)
                return;
            exchangeWnd.OnClickItemSelf(ExchangeID, exchangeItem.itemData);
        }

        void OnClickTips(GameObject go)
        {
            if (exchangeItem == null)
                return;
            // Opens the item info view for this item, with ui_star_exchange and none passed as the
            // extra flags.
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_star_exchange, exchangeItem.itemData, UIFlag.none);
        }

        void OnClickExchange(GameObject go)
        {
            // Acts only while bValid is true, so clicks on an exchanged offer are ignored.
            if (exchangeItem != null && exchangeItem.bValid)
                exchangeWnd.ExchangeItem(exchangeItem.exchangeID, exchangeItem.exchangePrice);
        }

        void OnClickUnlock(GameObject go)
        {
            if (exchangeItem == null)
                return;
            // Sends both the unlock price and the exchange price for this offer.
            exchangeWnd.UnlockExchangeItem(exchangeItem.exchangeID, exchangeItem.unlockPrice,exchangeItem.exchangePrice);
        }


    }

}
