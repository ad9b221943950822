namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: the idol road's day (energy left, energy bought, and for each chapter the
    /// footprint thresholds already exchanged); its fields travel in the order declared.
    /// </summary>
    public class IdolRoadDailyInfo
    {
        public uint m_nLeftPoint;
        public uint m_nBuyNum;
        public Dictionary<uint, List<uint>> m_mapReard = new Dictionary<uint, List<uint>>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nLeftPoint);
            DataOut.PutUInt(m_nBuyNum);
            DataOut.PutUShort((ushort)m_mapReard.Count);
            foreach (KeyValuePair<uint, List<uint>> pair in m_mapReard)
            {
                DataOut.PutUInt(pair.Key);
                DataOut.PutUShort((ushort)pair.Value.Count);
                foreach (uint count in pair.Value)
                {
                    DataOut.PutUInt(count);
                }
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nLeftPoint = DataIn.GetUInt();
            m_nBuyNum = DataIn.GetUInt();
            m_mapReard.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint chapterID = DataIn.GetUInt();
                List<uint> counts = new List<uint>();
                ushort cnt2 = DataIn.GetUShort();
                for (int j = 0; j < cnt2; ++j)
                {
                    counts.Add(DataIn.GetUInt());
                }
                m_mapReard[chapterID] = counts;
            }
            return true;
        }
    }
}
