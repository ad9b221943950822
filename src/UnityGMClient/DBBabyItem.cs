namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class DBBabyItem
    {
        public long m_nID;
        public uint m_nType;
        public uint m_nCount;
        public uint m_nExpiredTime;
        public uint m_nOwnerID;
        public uint m_nEquipBabyID;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nID);
            DataOut.PutUInt(m_nType);
            DataOut.PutUInt(m_nCount);
            DataOut.PutUInt(m_nExpiredTime);
            DataOut.PutUInt(m_nOwnerID);
            DataOut.PutUInt(m_nEquipBabyID);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetLong();
            m_nType = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            m_nExpiredTime = DataIn.GetUInt();
            m_nOwnerID = DataIn.GetUInt();
            m_nEquipBabyID = DataIn.GetUInt();
            return true;
        }
    }
}
