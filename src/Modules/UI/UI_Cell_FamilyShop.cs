/*
 * Shows one entry of the family shop from an Item_t_family_exchange record. It builds a
 * ClientItemData for the reward and fills name, price, count, maturity and tag markers. It also
 * loads the icon and decides which of the exchange and buy buttons appear. Clicks go to the
 * UI_FamilyShop passed to Show, or open other windows through UIManager. The shop window calls
 * RefreshSelected to highlight the chosen exchange ID and CheckClothEquiped to mark worn items.
 * Hide clears itemData, which CheckClothEquiped checks.
 */
using Common;
using ClientData;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_Cell_FamilyShop : MonoBehaviour
    {
        [SerializeField]
        private GameObject      btnTips;
        [SerializeField]
        private GameObject      btnExchange;
        [SerializeField]
        private GameObject      btnBuy;
        [SerializeField]
        private UILabel         lblName;
        [SerializeField]
        private UILabel         lblVaildity;
        [SerializeField]
        private UILabel         lblCount;
        [SerializeField]
        private UILabel         lblPrice;
        [SerializeField]
        private UITextureEx     bg;
        [SerializeField]
        private UISprite         spItemLabel;
        [SerializeField]
        private UITexture       txIcon;
        [SerializeField]
        private GameObject      lightTagObj;
        [SerializeField]
        private GameObject      isEquippedObj;
        [SerializeField]
        private GameObject      tagFlightObj;

        private GameObject      obj;
        /// <summary>
        /// Caches the GameObject on first use, so Show, Hide and RefreshSelected reuse one
        /// reference.
        /// </summary>
        public GameObject cachedGameObject
        {
            get
            {
                if (null == obj)
                    obj = gameObject;
                return obj;
            }
        }

        private ImageAssetItem iconAsset;
        private Item_t_family_exchange exchangeConfig;
        private ClientItemData itemData;
        private UI_FamilyShop   shopWnd;

        private void Awake()
        {
            UIEventListener.Get(btnTips).onClick = OnClickTips;
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
            UIEventListener.Get(btnExchange).onClick = OnClickExchange;
            UIEventListener.Get(btnBuy).onClick = OnClickBuy;
            // The equipped mark starts hidden, and only CheckClothEquiped turns it on.
            isEquippedObj.SetActive(false);
        }

        public void Show(Item_t_family_exchange config, UI_FamilyShop shopWnd,bool isSameSex)
        {
            this.shopWnd = shopWnd;
            cachedGameObject.SetActive(true);
            exchangeConfig = config;
            // The reward item is built from the config rather than looked up, so count and
            // maturity come from the exchange record.
            itemData = ClientItemData.CreateItem(config.ExchangeItem.m_nItemID, config.ExchangeItem.m_nCount, config.ExchangeItem.m_nMatune);
            if (itemData.IsEquip())
                btnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            else
                btnTips.GetComponent<UISprite>().spriteName = "new/btn_tips";
            lblName.text = itemData.ConfigData.f_Name;
            // The price label shows only the material count of the record.
            lblPrice.text = config.MaterialItem.m_nCount.ToString();
            lblCount.text = "X" + itemData.Count.ToString();
            lblVaildity.text = CommonFunc.GetMatureDaysStr(itemData.MatureTimestamp);
            if (itemData.ConfigData.f_LightEffect != 0)
            {
                lightTagObj.SetActive(true);
            }
            else
                lightTagObj.SetActive(false);
            // The flight tag needs both the flight feature switched on for the player and the item
            // listed as a flight item.
            tagFlightObj.SetActive(CSingleton<ClientPlayer>.Singleton.isSystemOpen(EFunctionSwitch.EFunctionSWitch_Flight) 
                && Config_t_activateflying.Singleton.IsFlightItem(itemData.ItemID));
            // The check lets the cell work without a label sprite assigned.
            if (spItemLabel)
            {
                spItemLabel.spriteName = "itemLevel_" + itemData.ConfigData.f_LabelType.ToString();
            }

            ClearTxIcon();
            iconAsset = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(itemData.ConfigData), true);
            iconAsset.Load(delegate
            {
                txIcon.mainTexture = iconAsset.TexObject;
            });
            // Items with f_SexNeed 2 always use the configured type. Otherwise the configured type
            // applies only when isSameSex is true, and type 1 is used when it is false. Example:
            // f_SexNeed 0, isSameSex false and f_ExchangeType 2 give 1, so only the exchange
            // button shows.
            var buttonType = (itemData.ConfigData.f_SexNeed == 2 ? config.f_ExchangeType : (isSameSex ? config.f_ExchangeType : (byte)0x1));
            RefreshButtonPos(buttonType);
        }

        public void Hide()
        {
            cachedGameObject.SetActive(false);
            ClearTxIcon();
            itemData = null;
        }

        public void CheckClothEquiped()
        {
            if (itemData == null) return;
            // Show sets both itemData and shopWnd, so the early return skips cells that were never
            // shown or have been hidden.
            isEquippedObj.SetActive(shopWnd.IsPutOnEquip(itemData));
        }

        public void RefreshSelected(uint selectedID)
        {
            // Hidden cells are skipped, so their background is left as it was.
            if (!cachedGameObject.activeSelf)
            {
                return;
            }

            // Background index 1 marks the selected cell and index 2 every other cell.
            if (exchangeConfig.f_ExchangeID == selectedID)
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[1]);
            }
            else
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2]);
            }
        }

        private void OnDestroy()
        {
            ClearTxIcon();
        }

        private void ClearTxIcon()
        {
            if (null != iconAsset)
            {
                iconAsset.Destroy();
                iconAsset = null;
                txIcon.mainTexture = null;
            }
        }

        private void OnClickSelf(GameObject go)
        {
            if (null != shopWnd)
            {
                shopWnd.ClickOneItem(exchangeConfig, itemData);
            }
        }

        private void OnClickTips(GameObject go)
        {
            UIManager.ShowUISync(UIFlag.ui_item_info,UIFlag.ui_family_shop, itemData);
        }

        private void OnClickExchange(GameObject go)
        {
            if (null != shopWnd)
            {
                shopWnd.SendFamilyMember(exchangeConfig);
            }
        }

        private void OnClickBuy(GameObject go)
        {
            // The buy window receives the whole exchange record, not the item data.
            UIManager.ShowUISync(UIFlag.ui_personal_info_new,UIFlag.ui_family_shop_buy,UIFlag.none, false, exchangeConfig);
        }

        private void RefreshButtonPos(byte type)
        {
            // Type 0 shows only buy and type 1 only exchange, each centred at y -97. Type 2 shows
            // both side by side. Any other value leaves the buttons as they were.
            switch (type)
            {
                case 0x00:
                    {
                        btnExchange.SetActive(false);
                        btnBuy.SetActive(true);
                        btnBuy.transform.localPosition = new Vector3(0f, -97f, 0f);
                    }
                    break;
                case 0x01:
                    {
                        btnExchange.SetActive(true);
                        btnBuy.SetActive(false);
                        btnExchange.transform.localPosition = new Vector3(0f, -97f, 0f);
                    }
                    break;
                case 0x02:
                    {
                        btnExchange.SetActive(true);
                        btnBuy.SetActive(true);
                        btnExchange.transform.localPosition = new Vector3(-46f, -97f, 0f);
                        btnBuy.transform.localPosition = new Vector3(50f, -97f, 0f);
                    }
                    break;
            }
        }
    }
}
