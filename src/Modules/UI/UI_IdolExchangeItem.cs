/*
 * Shows one entry of the idol exchange shop list and forwards its clicks to the owning
 * UI_IdolExchangeWnd. Init fills the entry from an Item_t_idolshop row: it loads the reward and
 * material icons and shows the purchase-limit text. Hide clears the entry for reuse. The window
 * calls the Refresh methods and CheckClothEquiped to update the background sprite, exchange
 * buttons, limit text and try-on tag, and these depend on the row stored by Init. Pressing
 * exchange checks the idol coin balance and sends the exchange request through ClientIdol.
 */
using System;
using UnityEngine;
using Common;
using Common.Utility;
using ClientData;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public class UI_IdolExchangeItem : MonoBehaviour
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
        UILabel m_labelPrice;

        [SerializeField]
        GameObject m_btnExchange;

        [SerializeField]
        GameObject m_btnCantExchange;
        [SerializeField]
        UITextureEx bg;

        [SerializeField]
        UILabel m_buyLimit;
        [SerializeField]
        Transform m_buyLimitBgTrans;

        [SerializeField]
        GameObject tagFlight;
        [SerializeField]
        UISprite selectTag;

        /// <summary>
        /// NGUI colour markup: {0} is the limit label in white, and {1}/{2} is the used count over
        /// the limit in a second colour.
        /// </summary>
        string str_tip = "[ffffff]{0}[-][00FFDEFF]{1}/{2}[-]";

        ImageAssetItem m_textureIconAsset = null;

        ImageAssetItem marterialIconAsset = null;

        /// <summary>
        /// Set by Init and cleared by Hide; the click handlers return early while it is null.
        /// </summary>
        Item_t_idolshop m_item;

        UI_IdolExchangeWnd m_exchangeWnd;

        void Awake()
        {
            UIEventListener.Get(m_btnTips).onClick = OnClickTips;
            UIEventListener.Get(gameObject).onClick = OnClickSelf;
            UIEventListener.Get(m_btnExchange).onClick = OnClickExchange;
        }

        /// <summary>
        /// The tips button sprite differs for equipment. SetExchangeStatus runs last, so its
        /// background wins when the row cannot be exchanged.
        /// </summary>
        public void Init(Item_t_idolshop config, UI_IdolExchangeWnd exchangeWnd)
        {
            var configItem_t = config.RewardItemData;
            if (configItem_t.IsEquip())
            {
                m_btnTips.GetComponent<UISprite>().spriteName = "new/btn_tips_new";
            }
            else
            {
                m_btnTips.GetComponent<UISprite>().spriteName = "new/btn_tips";
            }

            m_exchangeWnd = exchangeWnd;

            gameObject.SetActive(true);

            m_item = config;
            m_labelName.text = config.f_ItemName;
            RefreshExchargeTip();

            m_labelCount.text = config.RewardItemData.Count.ToString();
            m_labelVaildity.text = CommonFunc.GetMatureDaysStr(config.RewardItemData.MatureTimestamp);

            // The reward icon is loaded only when the item config exists; otherwise no new icon is
            // loaded.
            Item_t_item item_t = Config_t_item.Singleton.GetConfig(config.RewardItemData.ItemID);
            if (item_t != null)
            {
                m_textureIconAsset = new ImageAssetItem("ItemIcon/", item_t.f_IconName, true);
                m_textureIconAsset.Load(() =>
                {
                    m_textureIcon.mainTexture = m_textureIconAsset.TexObject;
                });
            }

            m_labelPrice.text = config.MaterialData.Count.ToString();

            var materialItemConfig = Config_t_item.Singleton.GetConfig(config.MaterialData.ItemID);
            // The price label shows the material count next to the material item's icon.
            marterialIconAsset = new ImageAssetItem("ItemIcon/", materialItemConfig.f_IconName, false);


            
            marterialIconAsset.Load(() =>
            {
                PriceTexture.mainTexture = marterialIconAsset.TexObject;
            });

            SetExchangeStatus(m_item.CantExcharge);
        }

        public void Hide()
        {
            ClearTextureIcon();
            gameObject.SetActive(false);

            m_item = null;
            m_exchangeWnd = null;
        }

        /// <summary>
        /// Only the entry whose exchange id matches is refreshed; with no row stored, nothing
        /// happens.
        /// </summary>
        public void RefreshExchanged(ushort itemId)
        {
            if (m_item != null && m_item.f_ExchangeID != itemId)
                return;

            if (m_item != null)
            {
                RefreshExchargeTip();
                SetExchangeStatus(m_item.CantExcharge);
            }
        }

        public void RefreshExchargeTip()
        {
            IdolExchangeInfo ex = CSingleton<ClientIdol>.Singleton.IdolExchangeInfo;

            int count = 0;
            // A daily limit takes precedence over a total limit. The used count comes from
            // ClientIdol's exchange info, keyed by the exchange id cast to a byte, and is 0 when
            // that info or key is missing. For example, a daily limit of 3 with 1 use recorded
            // shows 1/3.
            if (m_item.f_Limited_Times_PerDay > 0)
            {
                count = 0;

                if (ex != null && ex.m_mapDay.ContainsKey((byte)m_item.f_ExchangeID))
                {
                    count = ex.m_mapDay[((byte)m_item.f_ExchangeID)];
                }

                m_buyLimit.text = string.Format(str_tip, Localization.Get("每日限购次数"), count, m_item.f_Limited_Times_PerDay);
                m_buyLimitBgTrans.gameObject.SetActive(true);
            }
            else if (m_item.f_Limited_Times > 0)
            {
                count = 0;

                if (ex != null && ex.m_mapTotal.ContainsKey((byte)m_item.f_ExchangeID))
                {
                    count = ex.m_mapTotal[((byte)m_item.f_ExchangeID)];
                }

                m_buyLimit.text = string.Format(str_tip, Localization.Get("限购次数"), count, m_item.f_Limited_Times);
                m_buyLimitBgTrans.gameObject.SetActive(true);
            }
            else
            {
                m_buyLimit.text = "";
                m_buyLimitBgTrans.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Sets the plain background, index 2, without looking at the row.
        /// </summary>
        public void RefreshSelected()
        {
            bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2]);
        }

        /// <summary>
        /// The selected exchangeable entry gets background 1. An unselected entry gets 3 if it
        /// cannot be exchanged, otherwise 2. For the selected entry, SetExchangeStatus then applies
        /// background 3 when it cannot be exchanged.
        /// </summary>
        public void RefreshSelected(ushort selectedID)
        {
            if (m_item != null && m_item.f_ExchangeID == selectedID)
            {
                if (!m_item.CantExcharge)
                {
                    bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[1]);
                }

                SetExchangeStatus(m_item.CantExcharge);
            }
            else
            {
                if (m_item != null && m_item.CantExcharge)
                {
                    bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[3]);

                    return;
                }

                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[2]);
            }
        }

        /// <summary>
        /// True shows the disabled button and background 3; false shows the exchange button and
        /// leaves the background as it is.
        /// </summary>
        private void SetExchangeStatus(bool isValid)
        {
            m_btnCantExchange.SetActive(isValid);
            m_btnExchange.SetActive(!isValid);

            if (isValid)
            {
                bg.SetMainTexture("CommonTex", BagWndData_Def.SpriteName_ItemBG[3]);
            }
        }

        public void CheckClothEquiped(UI_IdolExchangeWnd exchangeWnd)
        {
            if (m_item == null)
            {
                return;
            }

            // The tag follows the window's try-on state for this row's reward item.
            selectTag.cachedGameObject.SetActive(exchangeWnd.IsTryOnByItem(m_item.RewardItemData));
        }

        void OnDestroy()
        {
            ClearTextureIcon();
        }

        /// <summary>
        /// Releases only the reward icon asset and clears its texture.
        /// </summary>
        void ClearTextureIcon()
        {
            if (m_textureIconAsset != null)
            {
                m_textureIconAsset.Destroy();
                m_textureIconAsset = null;
                m_textureIcon.mainTexture = null;
            }
        }
        void OnClickSelf(GameObject go)
        {
            if (m_item == null)
            {
                return;
            }

            // The exchange id is narrowed to ushort, the same form RefreshSelected and
            // RefreshExchanged compare against.
            m_exchangeWnd.OnClickItemSelf((ushort)m_item.f_ExchangeID, m_item.RewardItemData);
        }

        void OnClickTips(GameObject go)
        {
            if (m_item == null)
            {
                return;
            }

            UI_ItemInfoWnd.Create(m_item.RewardItemData);
        }

        void OnClickExchange(GameObject go)
        {
            if (m_item == null || m_item.CantExcharge)
            {
                return;
            }

            // The material count is compared with the player's total of the idol coin consume
            // item; an exactly equal balance is enough.
            if (m_item.MaterialData.Count <= CSingleton<ClientItem>.Singleton.GetItemAllCount(Config_t_consume.Singleton.GetConsumeItemID(Config_t_consume.eConsumeItemType.IdolCoin)))
            {
                
                // A wait indicator is shown before the exchange request is sent.
                UIMessageMgr.ShowMsgWait(true,"");
                CSingleton<ClientIdol>.Singleton.SendMsgExchange((ushort)m_item.f_ExchangeID);
                
            }
            else
            {
                UIMessageMgr.ShowMessageBoxOnlyOK(Localization.Get("星币不足，不能兑换！"), null, null);
            }
        }
    }
}
