/*
 * Draws one entry of the star exchange list and forwards its clicks to the star exchange window.
 * Show takes an exchange ID, reads its config, builds a ClientItemData for the reward and fills
 * the name, price, count, validity, labels and icon. It then asks the window passed in whether the
 * item is being tried on. The window later calls RefreshSelected and RefreshExchanged to restyle
 * the cell. Clicks are routed back through the window that UIManager returns for ui_star_exchange.
 * The icon asset is owned by the cell: it is destroyed on the next Show, on Hide and on OnDestroy.
 */
using UnityEngine;
using Common;
using ClientData;
using UnityGMClient.Network.Utility;
namespace Modules.UI
{
    public class UI_Cell_WishExchangeItem : MonoBehaviour
    {
        [SerializeField]
        GameObject m_BtnTips;

        [SerializeField]
        GameObject m_BtnExchange;

        [SerializeField]
        GameObject m_BtnExchangeGrey;

        [SerializeField]
        GameObject m_ExchangedObj;

        [SerializeField]
        UILabel m_LabelName;

        [SerializeField]
        UILabel m_Vaildity;

        [SerializeField]
        UILabel m_LabelCount;

        [SerializeField]
        UILabel m_LabelPrice;

        [SerializeField]
        UITextureEx bg;

        [SerializeField]
        UISprite m_SpriteItemLabel;

        [SerializeField]
        UITexture m_TxIcon;

        [SerializeField]
        GameObject m_LightTagObj;

        [SerializeField]
        GameObject m_IsEquipped;

        [SerializeField]
        GameObject tagFlight;

        /// <summary>
        /// Caches gameObject for cachedGameObject and is filled on the first read.
        /// </summary>
        GameObject m_Obj;

        Common.ImageAssetItem m_IconElem;

        uint m_ExchangeID;

        bool m_IsExchanged;

        ClientItemData m_ItemData;

        Item_t_wish_pool_exchange m_Config;

        public GameObject cachedGameObject 
        {
            get
            {
                if (this.m_Obj == null)
                {
                    this.m_Obj = this.gameObject;
                }
                return this.m_Obj;
            }
        }

        void Awake()
        {
            UIEventListener.Get(m_BtnTips).onClick = OnClickTips;
            UIEventListener.Get(this.gameObject).onClick = OnClickSelf;
            UIEventListener.Get(m_BtnExchange).onClick = OnClickExchange;
        }

        public uint ExchangeID
        {
            get 
            {
                return m_ExchangeID;
            }
        }
        
        /// <summary>
        /// isExchange is stored before any UI work, so that RefreshSelected, called later, can
        /// choose between the live and the grey exchange button.
        /// </summary>
        public void Show(uint exchangeID,bool isExchange, UI_StarExchangeWnd wnd)
        {
            this.cachedGameObject.SetActive(true);
            m_ExchangeID = exchangeID;
            m_IsExchanged = isExchange;
            m_Config = Config_t_wish_pool_exchange.Singleton.GetConfig(exchangeID);
            // m_ItemData stands for the reward side of the config. Tips, the try-on check and the
            // self click all use it. Hide sets it to null, and CheckClothEquiped then does
            // nothing.
            m_ItemData = ClientItemData.CreateItem(m_Config.ExchangeItem.ItemID, (uint)m_Config.ExchangeItem.ItemCount);
            if (m_ItemData.IsEquip())
            {
                m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                m_BtnTips.GetComponent<UISprite>().spriteName = "new/btn_tips";
            }
            m_LabelName.text = m_ItemData.ConfigData.f_Name;
            // The price label shows the material count. The count label shows the reward count
            // with an X prefix, so a count of 3 reads "X3".
            m_LabelPrice.text = m_Config.MaterialItem.ItemCount.ToString();
            m_LabelCount.text = "X" + m_Config.ExchangeItem.ItemCount.ToString();
            // Validity comes from the hold time of the first reward parsed from f_ItemID. When
            // nothing parses, the label keeps the text from the previous Show.
            var rewards = GameHelper.ParseRewards(m_Config.f_ItemID);
            if (rewards.Count > 0)
            {
                m_Vaildity.text = CommonFunc.GetMatureDaysStr((int)rewards[0].HoldTime);
            }
            // The label sprite is optional in the prefab. A label type of 3 yields the sprite name
            // "itemLevel_3".
            if (m_SpriteItemLabel)
            {
                m_SpriteItemLabel.spriteName = "itemLevel_" + m_ItemData.ConfigData.f_LabelType.ToString();
            }
            if (m_ItemData.ConfigData.f_LightEffect != 0)
            {
                m_LightTagObj.SetActive(true);
            }
            else
            {
                m_LightTagObj.SetActive(false);
            }
            if (m_IsExchanged)
            {
                m_ExchangedObj.SetActive(true);
            }
            else
            {
                m_ExchangedObj.SetActive(false);
            }

            // The flight tag needs both the flight function switch to be open and the item to be
            // listed as a flight item.
            tagFlight.SetActive(CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Flight) &&
                Config_t_activateflying.Singleton.IsFlightItem(m_ItemData.ItemID));
					
            // The previous icon asset is destroyed before a new one is made, so a reused cell
            // holds only one loaded icon at a time.
            ClearTxIcon();
            m_IconElem = new Common.ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(m_ItemData.ConfigData), true, false);
            // The callback reads the m_IconElem field at the moment it runs. It does not use a
            // captured local.
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });

            CheckClothEquiped(wnd);
        }

        public void Hide()
        {
            ClearTxIcon();
            this.cachedGameObject.SetActive(false);
            this.m_ItemData = null;
        }

        /// <summary>
        /// Shows the equipped mark when the exchange window reports the item as being tried on.
        /// </summary>
        public void CheckClothEquiped(UI_StarExchangeWnd exchangeWnd)
        {
            if (m_ItemData == null)
            {
                return;
            }
            if (exchangeWnd.IsTryOnByItem(m_ItemData))
            {
                m_IsEquipped.SetActive(true);
            }
            else
            {
                m_IsEquipped.SetActive(false);
            }
        }

        public void RefreshExchanged(bool isExchange)
        {
            m_IsExchanged = isExchange;
            if (m_IsExchanged)
            {
                m_ExchangedObj.SetActive(true);               
            }
            else
            {
                m_ExchangedObj.SetActive(false);
            }
        }

        /// <summary>
        /// Only the cell whose ID matches selectedID gets the highlighted background and an
        /// exchange button. The button is the grey one if the item is already exchanged. Every
        /// other cell uses the plain background and has both buttons hidden.
        /// </summary>
        public void RefreshSelected(uint selectedID)
        {
            if (this.m_ExchangeID == selectedID)
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[1]);
                if (m_IsExchanged)
                {
                    m_BtnExchangeGrey.SetActive(true);
                    m_BtnExchange.SetActive(false);
                }
                else 
                {
                    m_BtnExchangeGrey.SetActive(false);
                    m_BtnExchange.SetActive(true);
                }
            }
            else
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2]);
                m_BtnExchangeGrey.SetActive(false);
                m_BtnExchange.SetActive(false);
            }           
        }

        void OnDestroy()
        {
            ClearTxIcon();
        }

        /// <summary>
        /// Runs only when an icon asset exists, so calling it twice in a row is harmless.
        /// </summary>
        void ClearTxIcon()
        {
            if (this.m_IconElem != null)
            {
                this.m_IconElem.Destroy();
                m_IconElem = null;
                m_TxIcon.mainTexture = null;
            }
        }

        void OnClickSelf(GameObject go)
        {
            // The window is looked up by its flag here; the one given to Show is not stored.
            UI_StarExchangeWnd wnd = (UI_StarExchangeWnd)UIManager.GetUIWnd(UIFlag.ui_star_exchange);
            wnd.OnClickItemSelf(this.m_ExchangeID, this.m_ItemData);
        }

        void OnClickTips(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info, UIFlag.ui_star_exchange, this.m_ItemData);
        }

        void OnClickExchange(GameObject go)
        {
            // An exchanged entry ignores further exchange clicks, whichever button is showing.
            if (m_IsExchanged)
            {
                return;
            }
            UI_StarExchangeWnd wnd = (UI_StarExchangeWnd)UIManager.GetUIWnd(UIFlag.ui_star_exchange);
            wnd.OnClickItemExchange(this.m_Config);
        }
    }
}
