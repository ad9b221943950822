namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: the idol shop's refreshes today and, by exchange id, the exchanges made
    /// today and in all; its fields travel in the order declared.
    /// </summary>
    public class IdolExchangeInfo
    {
        public uint m_nRefreshCount;
        public Dictionary<byte, uint> m_mapDay = new Dictionary<byte, uint>();
        public Dictionary<byte, uint> m_mapTotal = new Dictionary<byte, uint>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRefreshCount);
            PutMap(DataOut, m_mapDay);
            PutMap(DataOut, m_mapTotal);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRefreshCount = DataIn.GetUInt();
            GetMap(DataIn, m_mapDay);
            GetMap(DataIn, m_mapTotal);
            return true;
        }

        private static void PutMap(NetWriteBuffer DataOut, Dictionary<byte, uint> map)
        {
            DataOut.PutUShort((ushort)map.Count);
            foreach (KeyValuePair<byte, uint> pair in map)
            {
                DataOut.PutByte(pair.Key);
                DataOut.PutUInt(pair.Value);
            }
        }

        private static void GetMap(NetReadBuffer DataIn, Dictionary<byte, uint> map)
        {
            map.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                byte key = DataIn.GetByte();
                map[key] = DataIn.GetUInt();
            }
        }
    }
}
