using System;
using Common.Messenger;
using Modules.UI;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The exchanges: the witch shop's (the business street's), with the counts made of each, the
    /// exchange activities' (their records are kept by activity type), and the lucky roulette's
    /// boxes.
    /// </summary>
    public partial class ClientActivity
    {
        /// <summary>The witch shop's exchanges made so far; null until one is made.</summary>
        public BusinessExchangeInfo _BusineExchangeInfo;

        /// <summary>
        /// Exchanges count times in the witch shop; the shop hears of it by
        /// "Activity_BusinessExchangeRes".
        /// </summary>
        public void SendMsgExchange(ushort exchangeID, byte count)
        {
            CSingleton<CClientCore>.Singleton.SetMsgHandler<GameMsg_S2C_WitchshopExchangeRes>(GameMsgType.MSG_S2C_WitchshopExchangeRes, GameMsg_S2C_WitchshopExchangeRes.CreateMsg, (GameMsg_S2C_WitchshopExchangeRes r) =>
            {
                if (r.m_nMsgCode == 0)
                {
                    if (_BusineExchangeInfo == null)
                    {
                        _BusineExchangeInfo = new BusinessExchangeInfo();
                    }
                    ushort key = (byte)exchangeID;
                    ushort made;
                    _BusineExchangeInfo.m_mapTotal.TryGetValue(key, out made);
                    _BusineExchangeInfo.m_mapTotal[key] = (ushort)(made + count);
                }
                Messenger<GameMsg_S2C_WitchshopExchangeRes, ushort>.Broadcast("Activity_BusinessExchangeRes", r, exchangeID);
            });
            GameMsg_C2S_WitchshopExchange msg = new GameMsg_C2S_WitchshopExchange();
            msg.m_nExchangeID = exchangeID;
            msg.m_nCount = count;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>
        /// Asks for the exchanges made in an activity; onRes runs once they are kept.
        /// </summary>
        public void SendMsgGetActivityExchangeInfo(uint type, Action onRes)
        {
            CSingleton<CClientCore>.Singleton.SetMsgHandler<GameMsg_S2C_GetActivityExchangeInfoRes>(GameMsgType.MSG_S2C_GetActivityExchangeInfoRes, GameMsg_S2C_GetActivityExchangeInfoRes.CreateMsg, (GameMsg_S2C_GetActivityExchangeInfoRes r) =>
            {
                m_ActivityExchanges[r.m_Exchange.m_nType] = r.m_Exchange;
                if (onRes != null)
                {
                    onRes();
                }
            });
            GameMsg_C2S_GetActivityExchangeInfo msg = new GameMsg_C2S_GetActivityExchangeInfo();
            msg.m_nType = type;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>The idol road's recycling is an exchange activity too: its record.</summary>
        public void SendMsgGetRecycleInfo()
        {
            SendMsgGetActivityExchangeInfo((uint)ActivityType.IdolRecycleActivirty, null);
        }

        /// <summary>
        /// Exchanges count times in an activity; once the server takes it the record counts it,
        /// the rewards show, and onSuccess hears the count.
        /// </summary>
        public void SendMsgGetActivityExchangeReward(ushort type, ushort id, byte count, Action<int> onSuccess)
        {
            CSingleton<CClientCore>.Singleton.SetMsgHandler<GameMsg_S2C_GetActivityExchangeRewardRes>(GameMsgType.MSG_S2C_GetActivityExchangeRewardRes, GameMsg_S2C_GetActivityExchangeRewardRes.CreateMsg, (GameMsg_S2C_GetActivityExchangeRewardRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                ActivityExchange exchange = GetActivityExchangeByType((ActivityType)type);
                uint made;
                exchange.m_mapRecord.TryGetValue(id, out made);
                exchange.m_mapRecord[id] = made + count;
                if (r.m_listReward.Count > 0)
                {
                    UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, r.m_listReward);
                }
                Messenger.Broadcast("Str_GetActivityExchangeRewardSuccessWithoutParam");
                if (onSuccess != null)
                {
                    onSuccess(count);
                }
            });
            GameMsg_C2S_GetActivityExchangeReward msg = new GameMsg_C2S_GetActivityExchangeReward();
            msg.m_nType = type;
            msg.m_nID = id;
            msg.m_nCount = count;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }

        /// <summary>Claims the lucky roulette's box of a quest group; its rewards show.</summary>
        public void SendMsgGetRouletteCountReward(byte questGroup)
        {
            CSingleton<CClientCore>.Singleton.SetMsgHandler<GameMsg_S2C_GetRouletteCountRewardRes>(GameMsgType.MSG_S2C_GetRouletteCountRewardRes, GameMsg_S2C_GetRouletteCountRewardRes.CreateMsg, (GameMsg_S2C_GetRouletteCountRewardRes r) =>
            {
                if (r.m_nMsgCode != 0)
                {
                    UIMessageMgr.ShowMessageTipsById(r.m_nMsgCode.ToString());
                    return;
                }
                if (r.m_listReward.Count > 0)
                {
                    UIManager.ShowUISync(UIFlag.ui_item_reward, UIFlag.none, r.m_listReward);
                }
            });
            GameMsg_C2S_GetRouletteCountReward msg = new GameMsg_C2S_GetRouletteCountReward();
            msg.m_nQuestGroup = questGroup;
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }
    }
}
