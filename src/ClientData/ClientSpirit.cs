using System;
using System.Collections.Generic;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// The player's spirits. SpiritEvent tells the spirit screens' red points to look again.
    /// </summary>
    public class ClientSpirit : CSingleton<ClientSpirit>, IClentDataProcesser
    {
        public Action<bool> SpiritEvent;

        private Dictionary<uint, ClientSpiritData> m_OwnedSpirits = new Dictionary<uint, ClientSpiritData>();

        public List<ClientSpiritData> GetAllOwnedSpiritList()
        {
            return new List<ClientSpiritData>(m_OwnedSpirits.Values);
        }

        public void RegisterMessage()
        {
        }

        public void RemoveMessage()
        {
        }

        public void ClearData()
        {
            m_OwnedSpirits.Clear();
        }

        public void Update()
        {
        }
    }
}
