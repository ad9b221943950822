using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The idol shop: its state as the server gives it, the exchange and refresh requests.
    /// </summary>
    public partial class ClientIdol
    {
        /// <summary>The currency a refresh of the idol shop costs: that of its price row (sundry 26).</summary>
        public MallCurrencyType refreshCurrencyType
        {
            get { return (MallCurrencyType)Config_t_sundry.Singleton.GetConfig(26).f_CurrencyType; }
        }

        /// <summary>The idol shop's state; null until the server has sent it.</summary>
        public IdolExchangeInfo IdolExchangeInfo;

        private ushort m_CurExchangeID;

        public void SendMsgExchange(ushort exchangeID)
        {
            m_CurExchangeID = exchangeID;
            GameMsg_C2S_Idol_Exchange msg = new GameMsg_C2S_Idol_Exchange();
            msg.m_nExchangeID = exchangeID;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        public void SendMsgExchangeRefresh()
        {
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_Idol_ExchangeRefresh());
        }

        /// <summary>An exchange that went through counts toward its daily and total limits.</summary>
        private void OnExchangeItemRes(GameMsg_S2C_Idol_ExchangeItemRes msg)
        {
            if (msg.m_nMsgCode == 0 && IdolExchangeInfo != null)
            {
                byte type = (byte)m_CurExchangeID;
                int count;
                IdolExchangeInfo.m_mapDay.TryGetValue(type, out count);
                IdolExchangeInfo.m_mapDay[type] = count + 1;
                IdolExchangeInfo.m_mapTotal.TryGetValue(type, out count);
                IdolExchangeInfo.m_mapTotal[type] = count + 1;
            }
            Messenger<GameMsg_S2C_Idol_ExchangeItemRes, ushort>.Broadcast("ExchangeRes", msg, m_CurExchangeID);
        }

        private void OnSyncExchangeInfo(GameMsg_S2C_Idol_SyncExchangeInfo msg)
        {
            IdolExchangeInfo = msg.m_info;
            Messenger.Broadcast("ExchangeRefreshRes");
        }
    }
}
