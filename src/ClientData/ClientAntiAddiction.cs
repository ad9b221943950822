/*
 * Singleton client data processor that passes anti-addiction drop notifications from the client
 * network handle to one settable callback, handing over the ushort error code; only
 * RegisterMessage does any work, and the other lifecycle methods are empty.
 */
using System;
using UnityEngine;
using UnityGMClient.Network;
using Pb;
using UnityGMClient.Network.Utility;
using Common;
using Pb.User;

namespace ClientData
{
    public class ClientAntiAddiction : CSingleton<ClientAntiAddiction>, IClentDataProcesser
    {
        /// <summary>
        /// Assigning this replaces any earlier handler; if it is null when a notification arrives,
        /// the error code is ignored.
        /// </summary>
        public Action<ushort> dropCallBack;

        public void ClearData()
        {
        }

        public void RegisterMessage()
        {
            AppInterface.ClientHandle.AntiAddictionDropNotify((errorCode)=>{
                if (dropCallBack != null)
                {
                    dropCallBack(errorCode);
                }
            });
        }

        public void RemoveMessage()
        {
        }

        public void Update()
        {
        }
    }
}
