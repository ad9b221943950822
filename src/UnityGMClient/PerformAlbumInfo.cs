namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class PerformAlbumInfo
    {
        public List<uint> m_gotReward = new List<uint>();
        public int m_nSCount;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_gotReward.Count);
            foreach (uint item in m_gotReward)
            {
                DataOut.PutUInt(item);
            }
            DataOut.PutInt(m_nSCount);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_gotReward.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                uint item1 = DataIn.GetUInt();
                m_gotReward.Add(item1);
            }
            m_nSCount = DataIn.GetInt();
            return true;
        }
    }
}
