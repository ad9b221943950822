using System;
using Common.Messenger;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// Whether the player has shared to Facebook today; the share window shows its reward until
    /// then. A share counts for the day it was made.
    /// </summary>
    public class ClientFacebook : CSingleton<ClientFacebook>
    {
        private bool m_IsShared;
        private DateTime m_SharedDay;

        public bool GetIsSharedToday()
        {
            return m_IsShared && m_SharedDay == DateTime.Today;
        }

        /// <summary>Sets today's state and tells the share window.</summary>
        public void SetIsSharedToday(bool isShared)
        {
            m_IsShared = isShared;
            m_SharedDay = DateTime.Today;
            Messenger<bool>.Broadcast("OnFacebookSharedTodayHandle", isShared);
        }
    }
}
