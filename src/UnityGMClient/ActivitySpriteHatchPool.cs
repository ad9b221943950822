namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared: the hatches counted in each pool
    /// and the indexes of the pool rewards claimed.
    /// </summary>
    public class ActivitySpriteHatchPool
    {
        public Dictionary<uint, ushort> m_mapSpriteHatch = new Dictionary<uint, ushort>();
        public List<byte> m_setRecord = new List<byte>();

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_mapSpriteHatch.Count);
            foreach (KeyValuePair<uint, ushort> item in m_mapSpriteHatch)
            {
                DataOut.PutUInt(item.Key);
                DataOut.PutUShort(item.Value);
            }
            DataOut.PutUShort((ushort)m_setRecord.Count);
            foreach (byte item in m_setRecord)
            {
                DataOut.PutByte(item);
            }
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_mapSpriteHatch.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                uint key = DataIn.GetUInt();
                m_mapSpriteHatch[key] = DataIn.GetUShort();
            }
            m_setRecord.Clear();
            cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                m_setRecord.Add(DataIn.GetByte());
            }
            return true;
        }
    }
}
