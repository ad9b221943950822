using System;
using UnityGMClient;
using UnityEngine;

namespace ClientData
{
    /// <summary>
    /// When the spirits next refresh and whether it is their gala time, as the server syncs it.
    /// </summary>
    public partial class ClientSpirit
    {
        private GameMsg_S2C_SyncSpriteRefreshPointState m_RefreshPointState = new GameMsg_S2C_SyncSpriteRefreshPointState();
        /// <summary>When the state came, in seconds since the start.</summary>
        private float m_RefreshPointStateTime;

        private void OnSyncRefreshPointState(GameMsg_S2C_SyncSpriteRefreshPointState msg)
        {
            m_RefreshPointState = msg;
            m_RefreshPointStateTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// The time left until the spirits next refresh (none once it is past); true while it is
        /// the spirits' gala time.
        /// </summary>
        public bool CheckRefreshTimePoint(ref TimeSpan timeLeft)
        {
            double seconds = m_RefreshPointState.m_nRefreshLeftTime - (Time.realtimeSinceStartup - m_RefreshPointStateTime);
            timeLeft = TimeSpan.FromSeconds(Math.Floor(Math.Max(seconds, 0)));
            return m_RefreshPointState.m_bIsGala;
        }
    }
}
