/*
 * Handles the add button that buys one more sacrifice attempt for gems. A click checks the VIP
 * level's purchase cap against purchases already made, checks the gem balance, asks for
 * confirmation, then sends the buy request. On a success code, the shared dance-group singleton's
 * bought and left counts are overwritten from the reply. The label is then refreshed, and
 * listeners are told through the group event and a broadcast.
 */
using ClientData;
using Common;
using UnityEngine;
using UnityGMClient;
using UnityGMClient.Network.Utility;

/// <summary>
/// 购买祭祀次数
/// </summary>
namespace Modules.UI
{
    public class BuyFetaTimesCtrl : MonoBehaviour
    {
        [SerializeField]
        private GameObject addBtn;

        [SerializeField]
        private UILabel timesLbl;

        void Start()
        {
            UIEventListener.Get(addBtn).onClick = OnClickAddBtn;
        }

        void OnClickAddBtn(GameObject go)
        {
            var vipCfg = Config_t_vip.Singleton.GetConfig(CSingleton<ClientPlayer>.Singleton.RoleInfo.VipLevel);
            if(vipCfg != null)
            {
                // Remaining purchases are the VIP level's cap minus purchases already made. For
                // example, a cap of 3 with 1 bought leaves 2, which is also the number shown in
                // the confirmation text.
                var buyCountLeft = (byte)(vipCfg.f_SacrificeBuyNum - CSingleton<ClientDanceRegiment>.Singleton.GodSacrificeBuyCount);

                //左侧剩余次数不足
                if (buyCountLeft <= 0)
                {
                    // With nothing left to buy, the user is offered the VIP screen instead; Cancel
                    // does nothing.
                    UIMessageMgr.ShowMessageBoxOKCancel(Localization.Get("次数不足,提升VIP等级可增加次数。是否前去提升VIP等级？"), () =>
                    {
                        UIManager.ShowUISync(UIFlag.ui_vip, null);
                    }, null);
                    return;
                }

                // The gem price comes from god constant config entry 1, so every purchase is
                // charged the same amount.
                var gemCost = Config_t_god_constant.Singleton.GetConfig(1).f_SacrificeExtraNumPrice;
                // Stops the click when the gem balance can't cover the price.
                if (!CSingleton<ClientPlayer>.Singleton.CheckCurrencyEnoughAndTurnBuy(MallCurrencyType.MallCurrencyType_Gem, gemCost, false))
                {
                    return;
                }

                GameHelper.ShowMsgBoxWithCurrency(string.Format(Localization.Get("BuyFetaTimes"), gemCost, buyCountLeft), 1
                    , () =>
                    {
                        // The wait indicator stays up until the reply arrives. A reply with a
                        // nonzero code only hides it and changes no counts.
                        UIMessageMgr.ShowMsgWait(true);
                        Common.AppInterface.ClientHandle.SendMsgGod_BuySacrificeCount(new GameMsg_C2S_God_BuySacrificeCount(), (res) =>
                        {
                            UIMessageMgr.ShowMsgWait(false);

                            if (res.m_nMsgCode == 0)
                            {
                                CSingleton<ClientDanceRegiment>.Singleton.GodSacrificeBuyCount = res.m_nBuyCount;
                                CSingleton<ClientDanceRegiment>.Singleton.GodSacrificeLeftCount = res.m_nCount;

                                RefreshLeftTimes();

                                CSingleton<ClientDanceRegiment>.Singleton.DanceRegimentEvent?.Invoke(false);
                                Common.Messenger.Messenger.Broadcast("BuyFetaTimesRes");
                            }
                        });
                    }
                    , null
                );
            }
        }


        public void RefreshLeftTimes()
        {
            // Reads the left count from the shared singleton, so it reflects the success branch
            // above or any other code that updates that value.
            timesLbl.text = string.Format(Localization.Get("TodayLeftTimes"), CSingleton<ClientDanceRegiment>.Singleton.GodSacrificeLeftCount);
        }
    }
}
