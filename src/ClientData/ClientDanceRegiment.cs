using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's dance group. DanceRegimentEvent tells the group screens' red points to look
    /// again.
    /// </summary>
    public class ClientDanceRegiment : CSingleton<ClientDanceRegiment>, IClentDataProcesser
    {
        public Action<bool> DanceRegimentEvent;

        /// <summary>
        /// The scene of the dance group's room (stage 60001).
        /// </summary>
        public static string DanceGroupStageName
        {
            get { return Config_t_scene.Singleton.GetConfig(60001).f_Resources; }
        }

        /// <summary>
        /// The name of the player's group, empty when in none.
        /// </summary>
        public string SelfDGName { get; private set; }

        /// <summary>
        /// The id of the player's group, 0 when in none.
        /// </summary>
        public uint SelfDGID { get; private set; }

        public bool IsJoinDanceGroup
        {
            get { return SelfDGID != 0; }
        }

        /// <summary>
        /// Set when the server tells that the player was put out of their group while away; the
        /// world tells them once it is loaded.
        /// </summary>
        private bool m_bKickedOut;

        /// <summary>
        /// Whether the player may still pray to the group's god today; cleared once they pray.
        /// </summary>
        public bool NowCanPay;

        /// <summary>
        /// The members who have prayed, as the last pray info told.
        /// </summary>
        public List<uint> CurrPrayRoleIdList = new List<uint>();

        /// <summary>
        /// The players waiting on the group's answer: each apply the server tells of adds one,
        /// each withdrawn apply takes one off.
        /// </summary>
        private int m_nAskCount;

        private static CClientCore ClientHandle { get { return CSingleton<CClientCore>.Singleton; } }

        public ClientDanceRegiment()
        {
            SelfDGName = "";
        }

        public void ShowKickedOutTips()
        {
            if (m_bKickedOut)
            {
                m_bKickedOut = false;
                UIMessageMgr.ShowMessageTips(Localization.Get("你已被移出舞团"));
            }
        }

        public bool HavePlayersInAskList()
        {
            return IsJoinDanceGroup && m_nAskCount > 0;
        }

        private void OnNotifyApply(GameMsg_S2C_DanceGroup_NotifyApply msg)
        {
            m_nAskCount++;
        }

        private void OnNotifyCancelApply(GameMsg_S2C_DanceGroup_NotifyCancelApply msg)
        {
            if (m_nAskCount > 0)
            {
                m_nAskCount--;
            }
        }

        public bool CanPray()
        {
            return IsJoinDanceGroup && NowCanPay;
        }

        /// <summary>
        /// The answer is kept and told as EMessengerType.GetPrayInfoRes.
        /// </summary>
        public void SendMsgGetPrayInfo(GameMsg_C2S_God_GetPrayInfo msg)
        {
            ClientHandle.SendMsgGod_GetPrayInfo(msg, (GameMsg_S2C_God_GetPrayInfoRes r) =>
            {
                NowCanPay = r.m_bCanPray;
                CurrPrayRoleIdList = r.m_listPrayRoleID;
                Messenger.Broadcast(EMessengerType.GetPrayInfoRes);
            });
        }

        /// <summary>
        /// The answer is told as EMessengerType.GodPrayRes; the pray window then clears NowCanPay.
        /// </summary>
        public void SendMsgGodPray(GameMsg_C2S_God_Pray msg)
        {
            ClientHandle.SendMsgGod_Pray(msg, (GameMsg_S2C_God_PrayRes r) =>
            {
                Messenger<GameMsg_S2C_God_PrayRes>.Broadcast(EMessengerType.GodPrayRes, r);
            });
        }

        private void OnSyncInfo(GameMsg_S2C_DanceGroup_SyncInfo msg)
        {
            SelfDGID = msg.m_nGroupID;
            SelfDGName = msg.m_strGroupName;
            m_bKickedOut = msg.m_bKickedOut;
        }

        public void RegisterMessage()
        {
            ClientHandle.RegPushMsgDanceGroup(OnSyncInfo);
            ClientHandle.RegPushMsgDanceGroupApply(OnNotifyApply, OnNotifyCancelApply);
        }

        public void RemoveMessage()
        {
            ClientHandle.RegPushMsgDanceGroup(null);
            ClientHandle.RegPushMsgDanceGroupApply(null, null);
        }

        public void ClearData()
        {
            SelfDGName = "";
            SelfDGID = 0;
            m_bKickedOut = false;
            m_nAskCount = 0;
            NowCanPay = false;
            CurrPrayRoleIdList = new List<uint>();
        }

        public void Update()
        {
        }
    }
}
