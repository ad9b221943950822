namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: what the role did with one ad today, how many it watched and when it last
    /// claimed one; its fields travel in the order declared.
    /// </summary>
    public class ActivityADRoleData
    {
        public uint m_nADID;
        public ushort m_nNum;
        public uint m_nUpdateTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nADID);
            DataOut.PutUShort(m_nNum);
            DataOut.PutUInt(m_nUpdateTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nADID = DataIn.GetUInt();
            m_nNum = DataIn.GetUShort();
            m_nUpdateTime = DataIn.GetUInt();
            return true;
        }
    }
}
