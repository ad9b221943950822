namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: an exchange activity (its type) and how many times each of its exchanges
    /// (by exchange id) has been made; its fields travel in the order declared.
    /// </summary>
    public class ActivityExchange
    {
        public uint m_nType;
        public Dictionary<ushort, uint> m_mapRecord = new Dictionary<ushort, uint>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nType);
            DataOut.PutUShort((ushort)m_mapRecord.Count);
            foreach (KeyValuePair<ushort, uint> record in m_mapRecord)
            {
                DataOut.PutUShort(record.Key);
                DataOut.PutUInt(record.Value);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetUInt();
            m_mapRecord.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                ushort id = DataIn.GetUShort();
                m_mapRecord[id] = DataIn.GetUInt();
            }
            return true;
        }
    }
}
