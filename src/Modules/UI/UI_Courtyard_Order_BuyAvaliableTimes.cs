/*
 * Popup for buying extra weekly courtyard order slots with gems. On start it reads how many
 * purchases were made this week and shows the remaining count against the table's weekly total. It
 * also shows the gem cost of the next purchase, using that count as an index into the cost array.
 * Confirming checks gems, sends a buy of one and closes.
 */
using UnityEngine;
using System;
using UnityGMClient;
using UnityGMClient.Network;
using Modules;
using Modules.UI;
using UnityGMClient.Network.Main;
using UnityGMClient.Network.Utility;
using ClientData;
using Common;
using Common.Messenger;

namespace Modules.UI
{
    public class UI_Courtyard_Order_BuyAvaliableTimes : UI_PopupWnd
    {
        [SerializeField] private UITextureEx bg;
        [SerializeField] private UILabel times;
        [SerializeField] private UILabel price;

        private CurrencyItem currency;

        int m_nWeekBuyOrders;

        protected override void SetWndFlag()
        {
            this.m_UIID = UIFlag.ui_courtyard_order_buyAvaliableTimes;
        }

        private void OnDestroy()
        {
        }

        public override void InitWndOnStart()
        {
            base.InitWndOnStart();

            bg.SetMainTexture("CommonTex", "panel_bg_new", true, false, false);
            // The same count is kept as the cost index used by OnClickBtnOk.
            m_nWeekBuyOrders = (int)CSingleton<ClientCourtyard>.Singleton.CurHomeInfo.m_nWeekBuyOrders;
            uint currentTimes = CSingleton<ClientCourtyard>.Singleton.CurHomeInfo.m_nWeekBuyOrders;
            RefreshTimes(currentTimes);
            this.price.text = Config_t_home_constant.Singleton.Array[0].BuyOrderAvaliableTimesCost[this.m_nWeekBuyOrders].ToString();
        }

        protected override void OnClickBtnOk(GameObject go)
        {
            // Counts 0 to 2 allow another purchase; for example, 1 prior buy charges cost entry 1.
            if (m_nWeekBuyOrders <= 2)
            {
                this.currency = new CurrencyItem();
                this.currency.currencyType = MallCurrencyType.MallCurrencyType_Gem;
                this.currency.count = Config_t_home_constant.Singleton.Array[0].BuyOrderAvaliableTimesCost[this.m_nWeekBuyOrders];
                // When the gem check fails, the popup stays open and nothing is sent.
                if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(MallCurrencyType.MallCurrencyType_Gem, this.currency.count, true))
                {
                    return;
                }
                CSingleton<ClientCourtyard>.Singleton.SendBuyOrderTimes(1);
                CloseWnd();
            }
            else
            {
                UIMessageMgr.ShowMessageTips(Localization.Get("您本周的购买次数已用尽"));
            }
        }
        private void RefreshTimes(uint currentTimes)
        {
            string str = Config_t_home_constant.Singleton.Array[0].f_OrderNumEx.ToString();

            // Remaining equals the total minus the purchases made; a total of 3 with 1 bought
            // shows "2/3".
            uint remainingTimes = (uint.Parse(str) - currentTimes);
            times.text = $"{remainingTimes.ToString()}/{str}"; ;
        }
    }
}
