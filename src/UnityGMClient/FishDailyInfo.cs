namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// One entry of an aquarium's record: when (seconds since 1970), who, what (1: collected,
    /// 2: fed, 3: starved), which item and how many. Its fields travel in the order declared.
    /// </summary>
    public class FishDailyInfo
    {
        public uint m_nTime;
        public uint m_nRoleID;
        public byte m_nAction;
        public uint m_nItemID;
        public uint m_nCount;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTime);
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutByte(m_nAction);
            DataOut.PutUInt(m_nItemID);
            DataOut.PutUInt(m_nCount);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nTime = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            m_nAction = DataIn.GetByte();
            m_nItemID = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            return true;
        }
    }
}
