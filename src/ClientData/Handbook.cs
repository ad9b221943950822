using System.Collections.Generic;
using UnityGMClient;

namespace ClientData
{
    /// <summary>
    /// A pokedex entry of the player: its id, how far it is, and the parts of it collected.
    /// </summary>
    public class Handbook
    {
        public ushort m_nId;
        public EHandlbookState m_nState;
        public List<uint> m_listFinished = new List<uint>();
    }
}
