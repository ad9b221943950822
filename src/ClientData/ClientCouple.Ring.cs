using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// The wedding rings: the rings and effects as the server sends them (ringManager), the ring
    /// items given at weddings, and the requests that wear a ring or an effect and raise a ring a
    /// star. Each answer's code is broadcast for the ring windows, which then change ringManager.
    /// </summary>
    public partial class ClientCouple
    {
        public const string str_UseRingRes = "ClientCouple_UseRingRes";
        public const string str_UseRingEffectRes = "ClientCouple_UseRingEffectRes";
        public const string str_RingLevelUpRes = "ClientCouple_RingLevelUpRes";
        public const string str_OpenNewRingEffectRes = "ClientCouple_OpenNewRingEffectRes";
        public const string str_RingNotifyEquipEffect = "ClientCouple_RingNotifyEquipEffect";
        public const string str_UpdateCoupleStar = "ClientCouple_UpdateCoupleStar";

        public RingManager ringManager = new RingManager();

        private List<UsedRingInfo> m_UsedRings = new List<UsedRingInfo>();

        /// <summary>Whether this ring item was given at a wedding.</summary>
        public bool HasUsedRing(long singleID)
        {
            return GetUsedRing(singleID) != null;
        }

        public UsedRingInfo GetUsedRing(long singleID)
        {
            return m_UsedRings.Find(r => r.m_nSingleID == singleID);
        }

        public void SendMsgRingEquip(uint indexID)
        {
            Common.AppInterface.ClientHandle.SendMsgRingEquip(indexID, (GameMsg_S2C_Ring_EquipRes r) =>
            {
                Messenger<uint>.Broadcast(str_UseRingRes, r.m_nMsgCode);
            });
        }

        public void SendMsgRingEquipEffect(uint effectID)
        {
            Common.AppInterface.ClientHandle.SendMsgRingEquipEffect(effectID, (GameMsg_S2C_Ring_EquipEffectRes r) =>
            {
                Messenger<uint, uint>.Broadcast(str_UseRingEffectRes, r.m_nMsgCode, r.m_nEffectID);
            });
        }

        public void SendMsgRingLevelUp(uint indexID)
        {
            Common.AppInterface.ClientHandle.SendMsgRingLevelUp(indexID, (GameMsg_S2C_Ring_LevelUpRes r) =>
            {
                Messenger<uint>.Broadcast(str_RingLevelUpRes, r.m_nMsgCode);
            });
        }

        private void OnRingSyncInfo(GameMsg_S2C_Ring_SyncInfo msg)
        {
            ringManager.Reset(msg.m_mapRingStar, msg.m_nCoupleRingStar, msg.m_nUsedRingID, msg.m_nUsedEffectID);
        }

        /// <summary>
        /// The partner's stars changed: the effects they now open are told one by one.
        /// </summary>
        private void OnRingNotifyStarChange(GameMsg_S2C_Ring_NotifyStarChange msg)
        {
            ringManager.coupleRingStar = msg.m_nCoupleRingStar;
            List<uint> opened = ringManager.RefreshEffectOpen();
            Messenger.Broadcast(str_UpdateCoupleStar);
            for (int i = 0; i < opened.Count; i++)
            {
                Messenger<uint>.Broadcast(str_OpenNewRingEffectRes, opened[i]);
            }
        }

        private void OnRingNotifyEquipEffect(GameMsg_S2C_Ring_NotifyEquipEffect msg)
        {
            ringManager.UseEffect(msg.m_nEffectID);
            Messenger<uint>.Broadcast(str_RingNotifyEquipEffect, msg.m_nEffectID);
        }

        private void OnSyncUsedRing(GameMsg_S2C_SyncUsedRing msg)
        {
            m_UsedRings = msg.m_listRing;
        }

        partial void RegisterRingMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgRing(OnRingSyncInfo, OnRingNotifyStarChange, OnRingNotifyEquipEffect, OnSyncUsedRing);
        }

        partial void RemoveRingMessage()
        {
            Common.AppInterface.ClientHandle.RegPushMsgRing(null, null, null, null);
        }

        partial void ClearRings()
        {
            ringManager = new RingManager();
            m_UsedRings.Clear();
        }
    }
}
