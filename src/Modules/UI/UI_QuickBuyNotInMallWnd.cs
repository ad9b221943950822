/*
 * Purchase window for items sold outside the mall. The caller passes an Extend with the item id,
 * starting count, unit price, currency and callback. The window does not charge anything itself.
 * On OK with enough currency it hands the count to okCallback and closes; otherwise it calls
 * CheckCurrencyEnoughAndTurnBuy. RefreshMoney recomputes the total and the visible price rows. It
 * runs on show and whenever the base class changes the count through RefreshBuyCount.
 */
using System;
using ClientData;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;
using Common;
using Common.Messenger;

namespace Modules.UI
{
    /// <summary>
    /// 商城里没有上架的，使用quickbuywnd走 购买
    /// </summary>
    public class UI_QuickBuyNotInMallWnd : UI_QuickBuyWnd
    {
        /// <summary>
        /// Request data carried in UIWndData.ExData. price is per unit, and okCallback receives the
        /// chosen count.
        /// </summary>
        public class Extend
        {
            public uint buyID;
            public uint buyCount;
            public uint price;
            public ClientData.MallCurrencyType currencyType;
            public object extendData;
            public System.Action<int> okCallback;
        }

        [SerializeField]
        UISprite currency;

        ClientItemData m_ItemData;
        Extend m_Exdata;
        Action<int> okCallback;

        protected override UIFlag UIFlag
        {
            get { return UIFlag.ui_quick_buy_not_in_mall; }
        }

        protected override void OnShowWndEx(UIWndData wndData)
        {
            m_CurBuyCount = 0;
            // Quantity is capped at 99, and the starting count then comes from buyCount.
            m_MaxBuyCount = 99;
            this.m_Exdata = (Extend)wndData.ExData;

            uint buyID = m_Exdata.buyID;

            m_CurBuyCount = (ushort)m_Exdata.buyCount;
            m_ItemData = ClientItemData.CreateItem(buyID);
            this.okCallback = m_Exdata.okCallback;
            // Writes the unit price into the first m_LabePrice label when that array has any
            // entries.
            if (m_LabePrice.Length > 0)
                m_LabePrice[0].text = m_Exdata.price.ToString();
            currency.spriteName = CommonClass.GetCurrencySpriteName(m_Exdata.currencyType);
            RefreshMoney();
            m_LabelName.text = m_ItemData.ConfigData.f_Name;
            m_LabelDescription.text = m_ItemData.ConfigData.f_Description;

            ClearTxIcon();

            m_IconElem = new ImageAssetItem("ItemIcon/", CSingleton<ClientItem>.Singleton.GetItemIconName(m_ItemData.ConfigData));
            m_IconElem.Load(() =>
            {
                m_TxIcon.mainTexture = m_IconElem.TexObject;
            });
        }

        //多种货币组合的金额
        private bool isEnoughCurrency = false;
        /// <summary>
        /// Total cost for the current count, set by RefreshMoney and reused by OnClickOK.
        /// </summary>
        private uint totalPrice = 0;
        /// <summary>
        /// Hides all three price rows, then shows the ones for the currency. Row 0 is gems, row 1
        /// is Pt and row 2 is gold. For Pt and gold, a shortfall covered by gems shows the gem row
        /// next to the currency's own row. It does nothing once m_Exdata is null.
        /// </summary>
        private void RefreshMoney()
        {
            if (m_Exdata != null)
            {
                isEnoughCurrency = true;
                m_PriceRoot[0].SetActive(false);
                m_PriceRoot[1].SetActive(false);
                m_PriceRoot[2].SetActive(false);
                ClientData.MallCurrencyType currencyType = m_Exdata.currencyType;
                // For example, 3 units at a price of 50 give 150.
                totalPrice = m_CurBuyCount * m_Exdata.price;
                if (currencyType == MallCurrencyType.MallCurrencyType_Pt)
                {
                    uint needGold = 0;
                    uint needGem = 0;
                    // Splits the total into the Pt part and the gem part that would cover the
                    // rest.
                    isEnoughCurrency = CSingleton<ClientPlayer>.Singleton.CheckPtAndGemIsEnough(totalPrice, out needGold, out needGem);
                    if (isEnoughCurrency)
                    {
                        if (needGem > 0)
                        {
                            m_PriceRoot[0].SetActive(true);
                            m_PriceRoot[1].SetActive(true);

                            m_LabelPrice[0].text = needGem.ToString();
                            m_LabelPrice[1].text = needGold.ToString();
                        }
                        else
                        {
                            m_PriceRoot[1].SetActive(true);
                            m_LabelPrice[1].text = needGold.ToString();
                        }
                    }
                    else
                    {
                        // When even gems can't cover it, the full total is shown in the Pt row.
                        m_PriceRoot[1].SetActive(true);
                        m_LabelPrice[1].text = totalPrice.ToString();
                    }
                }
                else if (currencyType == MallCurrencyType.MallCurrencyType_Gem)
                {
                    // Gem prices use row 0 only, with no split.
                    isEnoughCurrency = CSingleton<ClientPlayer>.Singleton.CheckIsEnoughCurrency(currencyType, totalPrice);
                    m_PriceRoot[0].SetActive(true);
                    m_LabelPrice[0].text = totalPrice.ToString();

                }
                else if (currencyType == MallCurrencyType.MallCurrencyType_Gold)
                {
                    uint needGold = 0;
                    uint needGem = 0;
                    isEnoughCurrency = CSingleton<ClientPlayer>.Singleton.CheckGoldAndGemIsEnough(totalPrice, out needGold, out needGem);
                    if (isEnoughCurrency)
                    {
                        if (needGem > 0)
                        {
                            m_PriceRoot[0].SetActive(true);
                            m_PriceRoot[2].SetActive(true);

                            m_LabelPrice[0].text = needGem.ToString();
                            m_LabelPrice[2].text = needGold.ToString();
                        }
                        else
                        {
                            m_PriceRoot[2].SetActive(true);
                            m_LabelPrice[2].text = totalPrice.ToString();
                        }
                    }
                    else
                    {
                        m_PriceRoot[2].SetActive(true);
                        m_LabelPrice[2].text = totalPrice.ToString();
                    }
                }
                // The grid is repositioned because rows were toggled.
                m_PriceGrid.Reposition();
                m_LabelBuyCount.text = m_CurBuyCount.ToString();
            }
        }

        public override void ShowLabelPrice()
        {
            // Writes the full total into every price label, one for each m_PriceRoot entry.
            for (int i = 0, iMax = m_PriceRoot.Length; i < iMax; ++i)
            {
                m_LabelPrice[i].text = (m_CurBuyCount * m_Exdata.price).ToString();
            }
            m_LabelBuyCount.text = m_CurBuyCount.ToString();
        }

        public override void OnHideWnd()
        {
            base.OnHideWnd();
            // Clearing the data makes RefreshMoney a no-op until the next show.
            this.m_Exdata = null;
        }

        protected override void RefreshBuyCount()
        {
            RefreshMoney();
        }

        protected override void OnClickOK(GameObject go)
        {
            // Uses the result from the last RefreshMoney. When short, the check routes the player
            // to the currency purchase, and the window stays open.
            if (!isEnoughCurrency)
            {
                CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(m_Exdata.currencyType, totalPrice);
                return;
            }

            if (okCallback != null)
                okCallback(m_CurBuyCount);

            OnClickClose(null);
        }
    }
}
