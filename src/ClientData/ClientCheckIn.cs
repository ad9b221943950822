using System;
using System.Collections.Generic;
using Common.Messenger;
using UnityGMClient;
using UnityGMClient.Network;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The week's check-in: the days signed, whether today is, and the request that signs today.
    /// </summary>
    public class ClientCheckIn : CSingleton<ClientCheckIn>, IClentDataProcesser
    {
        public List<CheckInItemnfo> m_ListInfo = new List<CheckInItemnfo>();

        /// <summary>
        /// Fires when the check-in state changes, for the red points.
        /// </summary>
        public event Action<bool> ChickInEvent;

        public bool IsCheckIn { get; private set; }

        public uint TotalCheckInCount { get; private set; }

        /// <summary>
        /// The picture of the day to sign next (of the last day once all are signed).
        /// </summary>
        public string ResourcePic
        {
            get
            {
                if (m_ListInfo.Count == 0)
                {
                    return "";
                }
                int index = Math.Min((int)TotalCheckInCount, m_ListInfo.Count - 1);
                return m_ListInfo[index].Config.f_Picture;
            }
        }

        public ClientCheckIn()
        {
            if (Config_t_check.Singleton.Array != null)
            {
                foreach (Item_t_check config in Config_t_check.Singleton.Array)
                {
                    m_ListInfo.Add(new CheckInItemnfo(config));
                }
            }
            m_ListInfo.Sort((a, b) => a.Config.f_Days.CompareTo(b.Config.f_Days));
        }

        public void RegisterMessage()
        {
            Common.AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_SyncCheckInInfo>(GameMsgType.MSG_S2C_SyncCheckInInfo, GameMsg_S2C_SyncCheckInInfo.CreateMsg, OnSyncCheckInInfo);
            Common.AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_CheckIn>(GameMsgType.MSG_S2C_CheckIn, GameMsg_S2C_CheckIn.CreateMsg, OnCheckInRes);
        }

        public void RemoveMessage()
        {
            Common.AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_SyncCheckInInfo>(GameMsgType.MSG_S2C_SyncCheckInInfo, null);
            Common.AppInterface.ClientHandle.SetMsgHandler<GameMsg_S2C_CheckIn>(GameMsgType.MSG_S2C_CheckIn, null);
        }

        public void ClearData()
        {
            IsCheckIn = false;
            TotalCheckInCount = 0;
        }

        public void Update()
        {
        }

        public bool ShowRedPoint()
        {
            return !IsCheckIn && TotalCheckInCount < m_ListInfo.Count;
        }

        public void CheckIn()
        {
            Common.AppInterface.ClientHandle.SendMsg(new GameMsg_C2S_CheckIn());
        }

        private void OnSyncCheckInInfo(GameMsg_S2C_SyncCheckInInfo msg)
        {
            TotalCheckInCount = msg.m_nTotalCheckInCount;
            IsCheckIn = msg.m_bIsCheckIn;
            if (ChickInEvent != null)
            {
                ChickInEvent(ShowRedPoint());
            }
        }

        private void OnCheckInRes(GameMsg_S2C_CheckIn msg)
        {
            if (msg.m_nMsgCode == 0)
            {
                IsCheckIn = true;
                TotalCheckInCount++;
                if (ChickInEvent != null)
                {
                    ChickInEvent(false);
                }
            }
            Messenger<GameMsg_S2C_CheckIn>.Broadcast(CheckInCommonDef.Str_OnCheckInRes, msg);
        }
    }
}
