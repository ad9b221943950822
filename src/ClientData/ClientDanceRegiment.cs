using System;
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

        private void OnSyncInfo(GameMsg_S2C_DanceGroup_SyncInfo msg)
        {
            SelfDGID = msg.m_nGroupID;
            SelfDGName = msg.m_strGroupName;
            m_bKickedOut = msg.m_bKickedOut;
        }

        public void RegisterMessage()
        {
            ClientHandle.RegPushMsgDanceGroup(OnSyncInfo);
        }

        public void RemoveMessage()
        {
            ClientHandle.RegPushMsgDanceGroup(null);
        }

        public void ClearData()
        {
            SelfDGName = "";
            SelfDGID = 0;
            m_bKickedOut = false;
        }

        public void Update()
        {
        }
    }
}
