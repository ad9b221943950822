using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The ads: each type's settings and the role's record, as the server last told them, and the
    /// claim of an ad's reward.
    /// </summary>
    public partial class ClientActivity
    {
        private readonly Dictionary<EADType, AdDataInfo> m_AdInfos = new Dictionary<EADType, AdDataInfo>();
        /// <summary>The ad whose reward was last asked for; the reply does not name it.</summary>
        private uint m_ClaimADID;
        public uint ClaimADID { get { return m_ClaimADID; } }

        public bool ContainsAd(EADType type)
        {
            return m_AdInfos.ContainsKey(type);
        }

        /// <summary>The type's ad, or null when the server has not told of one.</summary>
        public AdDataInfo GetAdInfo(EADType type)
        {
            AdDataInfo info;
            m_AdInfos.TryGetValue(type, out info);
            return info;
        }

        public void SendGetActivityADTypeRes(byte type, uint configTime, Action<GameMsg_S2C_GetActivityADTypeRes> onReturn)
        {
            CClientCore.Singleton.SendMsg_GetActivityADType(type, configTime, onReturn);
        }

        /// <summary>
        /// Keeps the type's state from the reply: a closed type is dropped, new settings replace
        /// the old, and the latest of the role's records is the one the cooldown counts from.
        /// </summary>
        public void AddAdInfo(GameMsg_S2C_GetActivityADTypeRes msg)
        {
            EADType type = (EADType)msg.m_nType;
            if (!msg.m_bOpen)
            {
                m_AdInfos.Remove(type);
                return;
            }
            AdDataInfo info = GetAdInfo(type);
            if (info == null)
            {
                if (msg.m_AdConfig == null)
                {
                    return;
                }
                info = new AdDataInfo();
                info.m_nType = msg.m_nType;
                m_AdInfos[type] = info;
            }
            if (msg.m_AdConfig != null)
            {
                info.m_AdConfig = msg.m_AdConfig;
                info.m_nConfigTime = msg.m_nConfigTime;
            }
            info.m_RoleData = null;
            for (int i = 0; i < msg.m_listRoleData.Count; i++)
            {
                if (info.m_RoleData == null || msg.m_listRoleData[i].m_nUpdateTime > info.m_RoleData.m_nUpdateTime)
                {
                    info.m_RoleData = msg.m_listRoleData[i];
                }
            }
            info.m_nVIPLeft = msg.m_nVIPLeft;
        }

        /// <summary>Claims the ad's reward; the reply goes to every window listening for it.</summary>
        public void SendGetActivityADReward(uint adID, bool useVIP, uint option)
        {
            m_ClaimADID = adID;
            CClientCore.Singleton.SendMsg_GetActivityADReward(adID, useVIP, option, (GameMsg_S2C_GetActivityADRewardRes r) =>
            {
                Messenger<GameMsg_S2C_GetActivityADRewardRes>.Broadcast(MessengerName.Str_GetActivityADRewardRes, r);
            });
        }

        /// <summary>Counts the claim on the ad it was made for: the day's uses and the cooldown's start.</summary>
        public void UpdateAdInfo(GameMsg_S2C_GetActivityADRewardRes msg)
        {
            foreach (AdDataInfo info in m_AdInfos.Values)
            {
                if (info.m_AdConfig == null || info.m_AdConfig.m_nID != m_ClaimADID)
                {
                    continue;
                }
                if (info.m_RoleData == null)
                {
                    info.m_RoleData = new ActivityADRoleData();
                    info.m_RoleData.m_nADID = m_ClaimADID;
                }
                info.m_RoleData.m_nNum = msg.m_nNum;
                info.m_RoleData.m_nUpdateTime = msg.m_nUpdateTime;
                info.m_nVIPLeft = msg.m_nVIPLeft;
            }
        }
    }
}
