/*
 * Quick-buy window for a limited-time purchase activity. CreateWnd packs the activity id and the
 * maximum count into QuickBuyExData. On show, the window reads the activity config and takes the
 * first reward entry for the player's sex. It then shows that item's details and both the
 * discounted and original totals. OK checks the currency, sends the purchase and, on success,
 * shows one reward entry per bought unit, reports the count and closes.
 */
using System;
using System.Collections.Generic;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common;
using Common.Messenger;

namespace Modules.UI
{
    /// <summary>
    /// 限时商城快捷购买
    /// </summary>
    public class UI_QuickBuyLimitWnd : UI_QuickBuyWnd
    {
        [SerializeField]
        UISprite m_SpriteCurrency;
        [SerializeField]
        UILabel m_LblTimes;
        [SerializeField]
        UISprite m_SpriteOldCurrency;
        [SerializeField]
        UILabel m_LblOldCurrency;

        Item_t_activity_Limitedtimepurchase m_Config;
        RewardItemElem m_Reward;

        /// <param name="buyFinished">返回购入几个</param>
        public static void CreateWnd(uint buyID, uint buyCount, Action<int> buyFinished)
        {
            QuickBuyExData exdata = new QuickBuyExData();
            exdata.buyID = buyID;
            exdata.buyCount = buyCount;
            exdata.fromType = QuickBuyExData.eFromType.None;
            exdata.OnBuyCountFinished = buyFinished;
            UIManager.ShowUISync(UIFlag.ui_quick_buy, UIFlag.ui_quick_buy_limit, UIFlag.none, false, exdata);
        }


        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_quick_buy_limit; }
        }

        protected override void OnShowWndEx(UIWndData wndData)
        {
            exdata = (QuickBuyExData)wndData.ExData;
            // Cast to ushort, so counts above 65535 wrap.
            m_MaxBuyCount = (ushort)exdata.buyCount;

            m_Config = Config_t_activity_Limitedtimepurchase.Singleton.GetConfig(exdata.buyID);

            // The male reward string is used for Boy and the female one otherwise. Only the first
            // parsed entry is used.
            List<RewardItemElem> item_list = GameHelper.ParseRewardItems(CSingleton<ClientPlayer>.Singleton.RoleInfo.RoleSex == Sex_Type.Boy ? m_Config.f_RewardMale : m_Config.f_RewardFemale);
            m_Reward = item_list[0];

            Item_t_item config_t_item = Config_t_item.Singleton.GetConfig(m_Reward.m_nItemID);

            // Quantity starts at 1, and m_LblTimes shows the maximum.
            m_CurBuyCount = 1;
            RefreshBuyCount();
            m_LblTimes.text = m_MaxBuyCount.ToString();

            var key = (MallCurrencyType)m_Config.f_Moneytype;
            m_SpriteCurrency.spriteName = CommonClass.GetCurrencySpriteName(key);
            RefreshBaseInfo(config_t_item.f_ItemID);

            m_SpriteOldCurrency.spriteName = CommonClass.GetCurrencySpriteName(key);
            ShowLabelPrice();
        }

        protected override void RefreshBaseInfo(uint itemID)
        {
            m_LabelOwnCount.text = CSingleton<ClientItem>.Singleton.GetItemAllCount(itemID).ToString();

            Item_t_item config_t_item = Config_t_item.Singleton.GetConfig(itemID);
            m_LabelName.text = config_t_item.f_Name;
            m_LabelDescription.text = config_t_item.f_Description;

            ClearTxIcon();
            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(config_t_item));
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });
        }

        protected override void RefreshBuyCount()
        {
            m_LabelBuyCount.text = m_CurBuyCount.ToString();
        }

        public override void ShowLabelPrice()
        {
            // Both totals scale with quantity: 3 units at a discount price of 10 and an original
            // price of 15 show 30 and 45.
            m_LabelPrice[0].text = (m_CurBuyCount * m_Config.f_discountprice).ToString();
            m_LblOldCurrency.text = (m_CurBuyCount * m_Config.f_Originalprice).ToString();
        }

        protected override void OnClickOK(GameObject go)
        {
            MallCurrencyType currencyType = (MallCurrencyType)m_Config.f_Moneytype;
            // The check uses the discounted total, and the purchase is sent only when it returns
            // true.
            if (CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(currencyType, m_CurBuyCount * m_Config.f_discountprice))
            {
                // Both the activity id and the quantity are cast to byte for the request.
                CSingleton<ClientActivity>.Singleton.BuyLimitedTimePurchaseGoods((byte)m_Config.f_Id, (byte)m_CurBuyCount, () =>
                {
                    List<RewardItemElem> list = new List<RewardItemElem>();
                    // Builds one reward entry per bought unit, each copying the reward's item,
                    // count and m_nMatune; 3 units give 3 entries.
                    for (byte i = 0; i < m_CurBuyCount; ++i)
                    {
                        RewardItemElem ele = new RewardItemElem()
                        {
                            m_nItemID = m_Reward.m_nItemID,
                            m_nCount = m_Reward.m_nCount,
                            m_nMatune = m_Reward.m_nMatune
                        };
                        list.Add(ele);
                    }

                    UI_ItemRewardWnd.Create(list);
                    // The count is reported before the window closes.
                    exdata.OnBuyCountFinished(m_CurBuyCount);
                    OnClickClose(null);
                });
            }
        }
    }
}
