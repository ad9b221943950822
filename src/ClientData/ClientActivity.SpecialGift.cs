using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The special gift: whether it is on, its activity and end, and how many of each of its
    /// gifts the player bought, as the server tells; a gift is bought as a recharge.
    /// </summary>
    public partial class ClientActivity
    {
        private uint m_SpecialGiftEndTime;
        private Dictionary<uint, uint> m_SpecialGiftBuyCounts = new Dictionary<uint, uint>();

        public uint SpecialGiftActivityID { get; private set; }

        /// <summary>
        /// Asks whether the special gift is on; the world's button hears by
        /// "Str_RefreshSpecialGiftTime".
        /// </summary>
        public void GetSpecialGiftInfo()
        {
            CSingleton<CClientCore>.Singleton.SetMsgHandler<GameMsg_S2C_GetSpecialGiftInfoRes>(GameMsgType.MSG_S2C_GetSpecialGiftInfoRes, GameMsg_S2C_GetSpecialGiftInfoRes.CreateMsg, (GameMsg_S2C_GetSpecialGiftInfoRes r) =>
            {
                SpecialGiftIsOpen = r.m_bOpen;
                SpecialGiftActivityID = r.m_nActivityID;
                m_SpecialGiftEndTime = r.m_nEndTime;
                m_SpecialGiftBuyCounts = r.m_mapBuyCount;
                Messenger.Broadcast("Str_RefreshSpecialGiftTime");
            });
            CSingleton<CClientCore>.Singleton.SendMsg(new GameMsg_C2S_GetSpecialGiftInfo());
        }

        /// <summary>
        /// Whether the special gift has time left: the seconds left and their text.
        /// </summary>
        public bool SpecialGiftNotEnded(out int allSecond, out string leftTimeString)
        {
            allSecond = (int)m_SpecialGiftEndTime - CSingleton<ClientPlayer>.Singleton.SavedServerTime;
            leftTimeString = allSecond > 0 ? FriendCommonDef.GetPlayerLeftTime(allSecond) : "";
            return SpecialGiftIsOpen && allSecond > 0;
        }

        /// <summary>How many of a gift (its t_activity_recharge_shopping1 id) the player bought.</summary>
        public uint GetSpecialGiftChargeCount(uint giftID)
        {
            uint count;
            m_SpecialGiftBuyCounts.TryGetValue(giftID, out count);
            return count;
        }

        /// <summary>Buys a gift (its t_activity_recharge_shopping1 id) through its recharge.</summary>
        public void BuySpecialGift(uint giftID)
        {
            Item_t_activity_recharge_shopping1 config = System.Array.Find(Config_t_activity_recharge_shopping1.Singleton.Array, c => c.f_ID == giftID);
            if (config != null)
            {
                CSingleton<ClientVIP>.Singleton.Charge(config.f_RechargeID);
            }
        }
    }
}
