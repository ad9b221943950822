using System;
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
        /// The name of the player's group, empty when in none.
        /// </summary>
        public string SelfDGName { get; private set; }

        public ClientDanceRegiment()
        {
            SelfDGName = "";
        }

        public void RegisterMessage()
        {
        }

        public void RemoveMessage()
        {
        }

        public void ClearData()
        {
            SelfDGName = "";
        }

        public void Update()
        {
        }
    }
}
