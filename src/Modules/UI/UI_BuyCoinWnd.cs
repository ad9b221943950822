/*
 * Lets the player pick how many of a consumable coin to buy and then buys it. On show, the consume
 * type from the window data is turned into the coin's item ID, then into the purchase-channel item
 * that grants that coin, then into that item's unit price. The Count property keeps the quantity
 * between 1 and 9999 and keeps the input field and total-price label in step with it. On confirm,
 * a shortfall in Pt currency can first open a conversion prompt that later runs QuickBuy.
 * Otherwise QuickBuy runs directly and its callback closes the window, broadcasts a refresh
 * message for the coin type and shows the rewards. The static initCount sets the starting quantity
 * of each Init.
 */
using Common;
using Common.ScreenFx;
using Common.State;
using Common.Structure;
using Common.Utils;
using System;
using UnityEngine;
using UnityGMClient.Network.Utility;

namespace Modules.UI
{
    public sealed class UI_BuyCoinWnd : UI_VagueBackgroundWnd
    {
#pragma warning disable 649
        [SerializeField]
        UILabel m_labelPrice;
        [SerializeField]
        UISprite m_spritePrice;
        [SerializeField]
        GameObject m_iconRoot;
        [SerializeField]
        UILabel m_description;

        [SerializeField]
        UIInput m_inputCount;
        [SerializeField]
        GameObject m_btnAddCount;
        [SerializeField]
        GameObject m_btnReduceCount;

        [SerializeField]
        GameObject m_btnConfirm;
        [SerializeField]
        GameObject m_btnCancel;
        [SerializeField]
        UITextureEx bg;
#pragma warning restore 649

        #region Data
        uint m_buyCount;
        Item_t_item m_item;
        Item_t_item m_coinItem;
        /// <summary>
        /// Item ID of the coin itself, looked up from the consume type. Its config name fills the
        /// description text.
        /// </summary>
        uint coinId;
        /// <summary>
        /// Item ID that is actually bought: the f_BuyItemID of the first purchase-channel row whose
        /// f_GiveItemID equals coinId, or 0 when no row matches. It is the ID sent to QuickBuyItem,
        /// looked up in the mall and reported in the reward list.
        /// </summary>
        uint channelId;
        GoodsItemCtrl m_iconItem;

        /// <summary>
        /// Consume type taken from the window data. It picks both the description text in Init and
        /// the refresh message broadcast after a purchase.
        /// </summary>
        Config_t_consume.eConsumeItemType type;

        protected override UIFlag UIFlag { get { return UIFlag.ui_confirm_buy_coin; } }

        // 单价
        uint price;

        /// <summary>
        /// 创建UI
        /// </summary>
        /// <param name="itemType">消耗道具类型</param>
        public static void CreateUI(Config_t_consume.eConsumeItemType itemType)
        {
            UIManager.ShowUISync(UIFlag.ui_quick_buy,
                                 UIFlag.ui_confirm_buy_coin,
                                 UIFlag.none,
                                 false,
                                 itemType,
                                 UIFlag.none);
        }

        /// <summary>
        /// Resolves type, then coinId, then channelId, then the item config, in that order because
        /// each lookup needs the one before. On failure it shows an error tip and closes before
        /// Init runs, so Init can rely on m_item being non-null.
        /// </summary>
        public override void OnShowWnd(UIWndData wndData)
        {
            base.OnShowWnd(wndData);
            ResetPrice();

            type = (Config_t_consume.eConsumeItemType)wndData.ExData;

            this.coinId = Config_t_consume.Singleton.GetConsumeItemID(type);

            m_coinItem = Config_t_item.Singleton.GetConfig(coinId);
            channelId = GetChannelId(coinId);
            m_item = Config_t_item.Singleton.GetConfig(channelId);

            if (this.channelId == 0 || m_item == null)
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("ItemError_34"));
                this.OnClickClose(null);
                return;
            }

            Init();
        }

        #endregion

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();
            // OnClickClose is both the cancel button handler and, called with null, the close step
            // after errors and purchases.
            UIEventListener.Get(m_btnConfirm).onClick = this.OnClickConfirm;
            UIEventListener.Get(m_btnCancel).onClick = this.OnClickClose;

            UIEventListener.Get(m_btnAddCount).onClick = this.OnClickAddCount;
            UIEventListener.Get(m_btnReduceCount).onClick = this.OnClickReduceCount;

            // A typed count takes effect only on submit, where OnInputValueSubmit parses and
            // clamps it.
            m_inputCount.onSubmit.Add(new EventDelegate(OnInputValueSubmit));
        }

        void ResetPrice()
        {
            // The total is the unit price times the count, e.g. 30 × 5 = 150. Every Count
            // assignment calls this, so the label follows the clamped count.
            m_labelPrice.text = (price * Count).ToString();
        }

        /// <summary>
        /// The icon child under m_iconRoot is created on the first call and reused on later
        /// showings of the same instance.
        /// </summary>
        void Init()
        {
            ClientData.ClientItemData itemData = ClientData.ClientItemData.CreateItem(m_item.f_ItemID);

            // The bool result is not checked. price and the currency sprite come from the out
            // values, and price feeds every total computed afterwards.
            GameHelper.TryGetPrice(m_item.f_ItemID, out price, out string priceSprite);

            m_spritePrice.spriteName = priceSprite;

            if (m_iconItem == null)
            {
                var go = NGUITools.AddChild(m_iconRoot, GoodsItemCtrl.prefab);
                m_iconItem = go.GetComponent<GoodsItemCtrl>();
            }
            m_iconItem.Show(itemData, false, true, true, false, 0, false, true,
                GoodsItemCtrl.goodItemStyle.Default);

            // initCount seeds the count, and through the clamp a value of 0 shows as 1 and
            // anything over 9999 as 9999. Assigning Count also writes the input field and the
            // price label.
            Count = initCount;

            // Only four consume types set a description. For any other type m_description keeps
            // the text it already held.
            if (type == Config_t_consume.eConsumeItemType.AngelCoin)
            {
                m_description.text = string.Format(Localization.Get("AngelWishCoin_Tip"), m_coinItem.f_Name);
            }
            else if (type == Config_t_consume.eConsumeItemType.SpriteCoin)
            {
                m_description.text = string.Format(Localization.Get("SpriteWishCoin_Tip"), m_coinItem.f_Name);
            }
            else if (type == Config_t_consume.eConsumeItemType.SpriteHatchCoin)
            {
                m_description.text = string.Format(Localization.Get("SpriteHatchCoin_Tip"), m_coinItem.f_Name);
            }
            else if (type == Config_t_consume.eConsumeItemType.ActGrabTreasureCoin)
            {
                m_description.text = string.Format(Localization.Get("ActGrabTreasureCoin_Tip"), m_coinItem.f_Name);
            }
            bg.SetMainTexture("CommonTex/", "panel_bg_new", true, false, false);

        }

        void OnDestroy()
        {
            initCount = 1;
        }

        /// <summary>
        /// Scans the purchase-channel table in order and returns the first row whose given item
        /// matches. f_BuyItemID is stored as text and parsed, so a non-numeric entry throws
        /// FormatException. When no row matches it logs an error and returns 0, which OnShowWnd
        /// treats as failure.
        /// </summary>
        uint GetChannelId(uint id)
        {
            foreach (var config in Config_t_purchase_channel.Singleton.Array)
            {
                if (config.f_GiveItemID == id)
                {
                    return uint.Parse(config.f_BuyItemID);
                }

            }

            Debug.LogError(string.Format("t_purchase_channel.xlsx cannot found id: {0}", id));

            return 0;
        }


        void OnClickConfirm(GameObject go)
        {
            ClientData.ClientGoodsData goodsData = CSingleton<ClientData.ClientMall>.Singleton.GetGoodsByID(channelId);

            // The conversion prompt opens only when all of these hold: the goods are found in the
            // mall, they are priced in Pt, the total exceeds the player's PtCount and the setting
            // enables the tip. Every other case buys straight away.
            if(goodsData != null)
            {
                if(goodsData.CurrencyType == ClientData.MallCurrencyType.MallCurrencyType_Pt)
                {
                    if(price * Count > CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.PtCount)
                    {
                        if(CSingleton<ClientData.ClientSetting>.Singleton.IsOpenPtToGemTips())
                        {
                            // The shortfall is divided by 10 with integer truncation, e.g. a total
                            // of 150 and PtCount 40 give (150 − 40) / 10 = 11. The subtraction
                            // cannot wrap because this branch requires total > PtCount. QuickBuy
                            // is handed over as the action to run afterwards.
                            uint count = (price * Count - CSingleton<ClientData.ClientPlayer>.Singleton.RoleInfo.PtCount) / 10;
                            UI_ConvertPtTips.CreateUI(new Action(QuickBuy) ,count);

                            return;
                        }
                    }
                }
            }
            

            QuickBuy();
        }

        private void QuickBuy()
        {
            // Count is at most 9999, so the ushort cast keeps its value. The purchase always uses
            // the permanent price type.
            GameHelper.QuickBuyItem(channelId, (ushort)Count, ClientData.ePriceType.ePriceType_Permanent,
                false, (r, list) =>
                {
                    // The window closes first, then the refresh message that matches the consume
                    // type is broadcast to listeners.
                    OnClickClose(null);

                    if (type == Config_t_consume.eConsumeItemType.AngelCoin)
                    {
                        Common.Messenger.Messenger.Broadcast("OnRefreshWishAngelCoin");
                    }
                    else if (type == Config_t_consume.eConsumeItemType.SpriteCoin)
                    {
                        Common.Messenger.Messenger.Broadcast("OnRefreshWishSpriteCoin");
                    }
                    else if (type == Config_t_consume.eConsumeItemType.SpriteHatchCoin)
                    {
                        Common.Messenger.Messenger.Broadcast("OnRefreshSpriteHatchCoin");
                    }
                    else if (type == Config_t_consume.eConsumeItemType.ActGrabTreasureCoin)
                    {
                        Common.Messenger.Messenger.Broadcast("OnRefreshActGrabTreasureCoin");
                    }
                    else if (type == Config_t_consume.eConsumeItemType.ActGrabLuckStarCoin)
                    {
                        Common.Messenger.Messenger.Broadcast("OnRefreshActGrabLuckStarCoin");
                    }

                    UnityGMClient.RewardItemElem element = new UnityGMClient.RewardItemElem()
                    {
                        m_nItemID = this.channelId,
                        m_nCount = this.Count
                    };

                    // The bought channel item and its count go to index 0, so the reward window
                    // lists them ahead of the entries the callback received.
                    list.Insert(0, element);

                    UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, list, UIFlag.none);
                });
        }

        /// <summary>
        /// Relies on the setter's clamp: adding at 9999 gives 10000, which clamps back to 9999.
        /// </summary>
        void OnClickAddCount(GameObject go)
        {
            Count++;
        }

        /// <summary>
        /// Reducing at 1 gives 0, which the setter raises back to 1, so the count never reaches 0.
        /// </summary>
        void OnClickReduceCount(GameObject go)
        {
            Count--;
        }

        void OnInputValueSubmit()
        {
            // A failed parse (empty, non-numeric or beyond the uint range) leaves count at 0,
            // which the setter raises to 1. The setter also rewrites the input text with the
            // clamped value, e.g. typing 12000 shows 9999.
            uint.TryParse(m_inputCount.value, out uint count);
            Count = count;
        }

        public uint Count
        {
            get
            {
                return m_count;
            }

            set
            {
                // Mathf.Clamp has no uint overload, so the bounds go through its float overload
                // and are cast back. Every whole number from 1 to 9999 is exact in float.
                m_count = (uint)Mathf.Clamp(value, minCount, maxCount);
                m_inputCount.value = m_count.ToString();
                ResetPrice();
            }
        }

        /// <summary>
        /// Static, so a value set by a caller carries over to the next Init of any instance.
        /// OnDestroy puts it back to 1.
        /// </summary>
        public static uint initCount;
        const uint minCount = 1;
        const uint maxCount = 9999;
        uint m_count;
    }
}
