using Common.Messenger;
using Modules.UI;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The TuanZi gift: whether it is on and the gift the server tells of, and the claim of its
    /// reward once its ad is watched.
    /// </summary>
    public partial class ClientActivity
    {
        public ActivityADGifit ActivityTuanZiGifit { get; private set; }

        partial void RegisterTuanZiGiftMessages()
        {
            CSingleton<CClientCore>.Singleton.SetMsgHandler<GameMsg_S2C_SyncActivityTuanZiGift>(GameMsgType.MSG_S2C_SyncActivityTuanZiGift, GameMsg_S2C_SyncActivityTuanZiGift.CreateMsg, OnSyncActivityTuanZiGift);
        }

        partial void RemoveTuanZiGiftMessages()
        {
            CSingleton<CClientCore>.Singleton.SetMsgHandler<GameMsg_S2C_SyncActivityTuanZiGift>(GameMsgType.MSG_S2C_SyncActivityTuanZiGift, null);
        }

        private void OnSyncActivityTuanZiGift(GameMsg_S2C_SyncActivityTuanZiGift msg)
        {
            IsOpenTuanZiGift = msg.m_bOpen;
            ActivityTuanZiGifit = msg.m_bOpen ? msg.m_Gift : null;
        }

        /// <summary>
        /// Claims the gift's reward; the window hears the answer by
        /// "Str_OnOpenActivityTuanZiGiftReward".
        /// </summary>
        public void SendMsg_GetADGiftReward(GameMsg_C2S_GetADGiftReward msg)
        {
            CSingleton<CClientCore>.Singleton.SetMsgHandler<GameMsg_S2C_GetADGiftRewardRes>(GameMsgType.MSG_S2C_GetADGiftRewardRes, GameMsg_S2C_GetADGiftRewardRes.CreateMsg, (GameMsg_S2C_GetADGiftRewardRes r) =>
            {
                Messenger<GameMsg_S2C_GetADGiftRewardRes>.Broadcast("Str_OnOpenActivityTuanZiGiftReward", r);
            });
            CSingleton<CClientCore>.Singleton.SendMsg(msg);
        }
    }
}
