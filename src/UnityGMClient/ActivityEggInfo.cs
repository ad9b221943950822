namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: the eggs' welfare, by egg item: how many eggs were used (m_mapUse) and the
    /// use counts whose reward is taken (m_mapRecord); its fields travel in the order declared.
    /// </summary>
    public class ActivityEggInfo
    {
        public Dictionary<uint, uint> m_mapUse = new Dictionary<uint, uint>();
        public Dictionary<uint, List<ushort>> m_mapRecord = new Dictionary<uint, List<ushort>>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapUse.Count);
            foreach (KeyValuePair<uint, uint> use in m_mapUse)
            {
                DataOut.PutUInt(use.Key);
                DataOut.PutUInt(use.Value);
            }
            DataOut.PutUShort((ushort)m_mapRecord.Count);
            foreach (KeyValuePair<uint, List<ushort>> record in m_mapRecord)
            {
                DataOut.PutUInt(record.Key);
                DataOut.PutUShort((ushort)record.Value.Count);
                foreach (ushort useNum in record.Value)
                {
                    DataOut.PutUShort(useNum);
                }
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_mapUse.Clear();
            ushort useCount = DataIn.GetUShort();
            for (int i = 0; i < useCount; ++i)
            {
                uint itemID = DataIn.GetUInt();
                m_mapUse[itemID] = DataIn.GetUInt();
            }
            m_mapRecord.Clear();
            ushort recordCount = DataIn.GetUShort();
            for (int i = 0; i < recordCount; ++i)
            {
                uint itemID = DataIn.GetUInt();
                ushort count = DataIn.GetUShort();
                List<ushort> useNums = new List<ushort>();
                for (int j = 0; j < count; ++j)
                {
                    useNums.Add(DataIn.GetUShort());
                }
                m_mapRecord[itemID] = useNums;
            }
            return true;
        }
    }
}
