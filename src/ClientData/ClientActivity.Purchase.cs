using System;
using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The activities' purchases: the national rebate's recharges bought so far, and the
    /// limited-time goods.
    /// </summary>
    public partial class ClientActivity
    {
        /// <summary>
        /// Asks how many times each recharge of the rebate was bought; onRes gets them by
        /// recharge id.
        /// </summary>
        public void SendNationRebateCharge(GameMsg_C2S_NationRebateCharge req, Action<Dictionary<uint, ushort>> onRes)
        {
            Common.AppInterface.ClientHandle.SendMsg_NationRebateCharge(req, (GameMsg_S2C_NationRebateChargeRes r) =>
            {
                Dictionary<uint, ushort> counts = new Dictionary<uint, ushort>();
                foreach (RechargeBuyCount charge in r.m_listCharge)
                {
                    counts[charge.m_nChargeID] = charge.m_nCount;
                }
                if (onRes != null)
                {
                    onRes(counts);
                }
            });
        }

        /// <summary>
        /// Buys count of the limited-time goods; onSuccess runs once the server takes it.
        /// </summary>
        public void BuyLimitedTimePurchaseGoods(byte id, byte count, Action onSuccess)
        {
            Common.AppInterface.ClientHandle.SendMsg_BuyLimitedTimePurchase(id, count, (GameMsg_S2C_BuyLimitedTimePurchaseRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                if (onSuccess != null)
                {
                    onSuccess();
                }
            });
        }
    }
}
