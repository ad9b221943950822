namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class Item
    {
        public long m_nID;
        public uint m_nType;
        public uint m_nCount;
        public int m_nExpiredTime;
        public bool m_bEquiped;
        public int m_nUpdateTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nID);
            DataOut.PutUInt(m_nType);
            DataOut.PutUInt(m_nCount);
            DataOut.PutInt(m_nExpiredTime);
            DataOut.PutBool(m_bEquiped);
            DataOut.PutInt(m_nUpdateTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetLong();
            m_nType = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            m_nExpiredTime = DataIn.GetInt();
            m_bEquiped = DataIn.GetBool();
            m_nUpdateTime = DataIn.GetInt();
            return true;
        }
    }
}
