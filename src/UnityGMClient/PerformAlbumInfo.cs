namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class PerformAlbumInfo
    {
        public short m_nAlbumID;
        public List<byte> m_gotReward = new List<byte>();
        public int m_nSCount;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutShort(m_nAlbumID);
            DataOut.PutUShort((ushort)m_gotReward.Count);
            foreach (byte item in m_gotReward)
            {
                DataOut.PutByte(item);
            }
            DataOut.PutInt(m_nSCount);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nAlbumID = DataIn.GetShort();
            m_gotReward.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                byte item = DataIn.GetByte();
                m_gotReward.Add(item);
            }
            m_nSCount = DataIn.GetInt();
            return true;
        }
    }
}
