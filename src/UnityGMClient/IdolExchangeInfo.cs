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
        public Dictionary<byte, int> m_mapDay = new Dictionary<byte, int>();
        public Dictionary<byte, int> m_mapTotal = new Dictionary<byte, int>();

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

        private static void PutMap(NetWriteBuffer DataOut, Dictionary<byte, int> map)
        {
            DataOut.PutUShort((ushort)map.Count);
            foreach (KeyValuePair<byte, int> pair in map)
            {
                DataOut.PutByte(pair.Key);
                DataOut.PutInt(pair.Value);
            }
        }

        private static void GetMap(NetReadBuffer DataIn, Dictionary<byte, int> map)
        {
            map.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                byte key = DataIn.GetByte();
                map[key] = DataIn.GetInt();
            }
        }
    }
}
