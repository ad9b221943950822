/*
 * Drives one cell of the exchange shop grid. Init fills the cell from a shop entry, loads the
 * reward and material icons asynchronously, and picks a background and button state from the
 * entry's CantExcharge flag. The owning window calls Init or Hide as rows scroll, then
 * RefreshSelected, RefreshExchanged and CheckClothEquiped to keep the highlight, the
 * purchase-limit text and the try-on tag in step. Clicks on the cell are forwarded to the window,
 * so Init must have run first. The exchange button checks material stock and sends the request
 * through the activity singleton.
 */
using Common;

namespace Modules.UI
{
    using ClientData;
    using UnityEngine;
    using UnityGMClient;
    using UnityGMClient.Network.Utility;

    public class UI_SirenExchangeItem : MonoBehaviour
    {
        [SerializeField]
        GameObject m_btnTips;

        [SerializeField]
        UITexture m_textureIcon;

        [SerializeField]
        UILabel m_labelName;

        [SerializeField]
        UILabel m_labelCount;

        [SerializeField]
        UILabel m_labelVaildity;

        [SerializeField]
        UITexture PriceTexture;

        [SerializeField]
        private UILabel m_labelPrice;

        [SerializeField]
        GameObject m_btnExchange;

        [SerializeField]
        GameObject m_btnCantExchange;

        [SerializeField]
        UITextureEx bg;

        [SerializeField] private UILabel m_buyLimit;
        [SerializeField] private Transform m_buyLimitBgTrans;
        [SerializeField] private UISprite selectTag;

        private bool m_IsExchanged;
        /// <summary>
        /// Loaded icon assets owned by this cell; ClearTextureIcon destroys them and empties the
        /// matching texture slots.
        /// </summary>
        private ImageAssetItem m_textureIconAsset;
        private ImageAssetItem marterialIconAsset;
        /// <summary>
        /// Null while the cell is hidden; every click handler and refresh checks it before use.
        /// </summary>
        private Item_t_Witchshop m_item;
        private UI_SirenExchangeShopWnd m_exchangeWnd;

        void Awake()
        {
            // Registered once per component: a click on the cell selects it, the exchange button
            // requests an exchange, and the tips button opens item info.
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
            UIEventListener.Get(m_btnExchange).onClick = OnClickExchange;
            UIEventListener.Get(m_btnTips).onClick = OnClickTips;
        }

        private void OnClickTips(GameObject go)
        {
            if (m_item == null) return;
            UI_ItemInfoWnd.Create(m_item.RewardItemData);
        }

        public void Init(Item_t_Witchshop config, UI_SirenExchangeShopWnd exchangeWnd)
        {
	        // The tips button sprite depends on whether the reward is equipment.
	        if (config.RewardItemData.IsEquip())
	        {
		        this.m_btnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
	        }
	        else
	        {
		        this.m_btnTips.GetComponent<UISprite>().spriteName = "new/btn_tips";
	        }
	        m_exchangeWnd = exchangeWnd;
            gameObject.SetActive(true);
            m_item = config;
            // The exchange button stays hidden until RefreshSelected marks this cell as the
            // selected one.
            m_btnExchange.SetActive(false);
            m_labelName.text = config.f_ItemName;
            // Background index 3 marks an entry that can no longer be exchanged and index 2 the
            // normal state; RefreshSelected uses index 1 for the selected state.
            if (m_item == null || m_item.CantExcharge)
            {
                m_btnCantExchange.SetActive(true);
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[3], true);
            }
            else
            {
                m_btnCantExchange.SetActive(false);
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2], true);
            }
            RefreshExchargeTip();
            m_labelCount.text = config.RewardItemData.Count.ToString();
            m_labelVaildity.text = CommonFunc.GetMatureDaysStr(config.RewardItemData.MatureTimestamp);
            // Cells are reused as the list scrolls, so the previous entry's icon assets are
            // destroyed before new ones are created.
            ClearTextureIcon();
            Item_t_item item = Config_t_item.Singleton.GetConfig(config.RewardItemData.ItemID);
            if (item != null)
            {
                m_textureIconAsset = new ImageAssetItem("ItemIcon/", item.f_IconName, true, false);
                // The texture is assigned in the load callback, reading the field at the time the
                // load completes.
                m_textureIconAsset.Load(() =>
                {
                    m_textureIcon.mainTexture = m_textureIconAsset.TexObject;
                });
            }

            // Shows the material count needed for one exchange; OnClickExchange compares the same
            // count against the player's stock.
            m_labelPrice.text = config.MaterialData.Count.ToString();
            Item_t_item marerialItem = Config_t_item.Singleton.GetConfig(config.MaterialData.ItemID);
            // Unlike the reward icon, this path has no null check on the material config.
            marterialIconAsset = new ImageAssetItem("ItemIcon/", marerialItem.f_IconName, false, false);
            marterialIconAsset.Load(() =>
            {
                PriceTexture.mainTexture = marterialIconAsset.TexObject;
            });
        }

        public void Hide()
        {
            ClearTextureIcon();
            gameObject.SetActive(false);
            m_item = null;
            m_exchangeWnd = null;
        }

        /// <summary>
        /// Entries with a different exchange ID return early; a hidden cell does nothing.
        /// </summary>
        public void RefreshExchanged(ushort itemId)
        {
            if (m_item != null && m_item.f_ExchangeID != itemId) return;
            if (m_item != null)
            {
                RefreshExchargeTip();
                SetExchangeStatus(m_item.CantExcharge);
            }
        }

        /// <summary>
        /// A white caption followed by a coloured "used/limit" pair in NGUI colour tags; for
        /// example, 2 uses of a limit of 5 renders as the caption then "2/5".
        /// </summary>
        string str_tip = "[ffffff]{0}[-][00FFDEFF]{1}/{2}[-]";

        /// <summary>
        /// Requires m_item to be set: Init calls it after assignment and RefreshExchanged only
        /// under a null check.
        /// </summary>
        public void RefreshExchargeTip()
        {
            BusinessExchangeInfo info = CSingleton<ClientActivity>.Singleton._BusineExchangeInfo;
            // A limit of zero or less means unlimited, so the text is cleared and its background
            // hidden.
            if (m_item.f_ExchangeLimit > 0)
            {
                int count = 0;
                // With no exchange info, or no entry for this ID in m_mapTotal (keyed by the
                // exchange ID cast to byte), the used count stays 0.
                if (info != null)
                {
                    if (info.m_mapTotal.ContainsKey((byte)m_item.f_ExchangeID))
                    {
                        count = info.m_mapTotal[(byte)m_item.f_ExchangeID];
                    }
                }

                m_buyLimit.text = string.Format(str_tip, Localization.Get("限购次数"), count, m_item.f_ExchangeLimit);
                m_buyLimitBgTrans.gameObject.SetActive(true);
            }
            else
            {
                m_buyLimit.text = "";
                m_buyLimitBgTrans.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Resets to the normal background whether or not the entry is still exchangeable.
        /// </summary>
        public void RefreshSelected()
        {
            bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2], true);
        }
        public void RefreshSelected(ushort selectedID)
        {
            // The selected cell gets the highlight background only while exchangeable.
            // SetExchangeStatus then shows either the exchange button or the cannot-exchange
            // button.
            if (m_item != null && m_item.f_ExchangeID == selectedID)
            {
                m_btnExchange.SetActive(true);
                if (!m_item.CantExcharge)
                    bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[1], true);

                SetExchangeStatus(m_item.CantExcharge);
            }
            else
            {
                m_btnExchange.SetActive(false);
                // Unselected cells fall back to index 3 when exhausted and index 2 otherwise.
                if (m_item != null && m_item.CantExcharge)
                    bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[3], true);
                else
                    bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2], true);
            }
        }
        /// <summary>
        /// A true argument forces the exhausted background. The button pair always follows
        /// m_item.CantExcharge, so an exhausted entry shows the cannot-exchange button even when
        /// selected.
        /// </summary>
        void SetExchangeStatus(bool isValid)
        {
            if (isValid)
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[3], true);
            }
            if (m_item == null || m_item.CantExcharge)
            {
                m_btnExchange.SetActive(false);
                m_btnCantExchange.SetActive(true);
            }
            else
            {
                m_btnExchange.SetActive(true);
                m_btnCantExchange.SetActive(false);
            }
        }

        public void CheckClothEquiped(UI_SirenExchangeShopWnd exchangeWnd)
        {
	        if (m_item == null) return;
	        // The tag is shown when the window reports the reward as currently tried on.
	        selectTag.cachedGameObject.SetActive(exchangeWnd.IsTryOnByItem(m_item.RewardItemData));
        }

        void OnDestroy()
        {
            ClearTextureIcon();
        }
        private void ClearTextureIcon()
        {
            if (m_textureIconAsset != null)
            {
                // Each texture slot is cleared along with its asset, so the widget does not keep
                // the destroyed asset's texture.
                m_textureIconAsset.Destroy();
                m_textureIconAsset = null;
                m_textureIcon.mainTexture = null;
            }
            if (marterialIconAsset != null)
            {
                marterialIconAsset.Destroy();
                marterialIconAsset = null;
                PriceTexture.mainTexture = null;
            }
        }
        void OnClickSelf(GameObject go)
        {
            if (m_item == null) return;
            // The window compares this ID with its current selection to decide whether rows need
            // refreshing.
            m_exchangeWnd.OnClickItemSelf((ushort)m_item.f_ExchangeID, m_item.RewardItemData);
        }
        void OnClickExchange(GameObject go)
        {
            // Each click requests exactly one exchange.
            byte num = 1;
            if (m_item == null || m_item.CantExcharge)
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("已到达兑换次数上限，无法兑换！"));
                return;
            }
            // Sends the request when the required count is at most the player's total of the
            // consume item configured for SirenExchange. For example, a cost of 3 with 3 held is
            // sent, while a cost of 4 shows the shortage message. The window's OnExchangeItemRes
            // hides the wait indicator when it runs.
            if (m_item.MaterialData.Count <= CSingleton<ClientItem>.Singleton.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.SirenExchange)))
            {
                UIMessageMgr.ShowMsgWait(true, "");
                CSingleton<ClientActivity>.Singleton.SendMsgExchange((ushort)m_item.f_ExchangeID, num);
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("兑换券不足，不能兑换！"));
            }
        }
    }
}
