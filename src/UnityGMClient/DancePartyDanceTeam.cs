namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A dance ball team: its players (role id to place); its fields travel in the order declared.
    /// </summary>
    public class DancePartyDanceTeam
    {
        public Dictionary<uint, byte> m_mapPlayer = new Dictionary<uint, byte>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapPlayer.Count);
            foreach (KeyValuePair<uint, byte> kv in m_mapPlayer)
            {
                DataOut.PutUInt(kv.Key);
                DataOut.PutByte(kv.Value);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_mapPlayer.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint key = DataIn.GetUInt();
                m_mapPlayer[key] = DataIn.GetByte();
            }
            return true;
        }
    }
}
