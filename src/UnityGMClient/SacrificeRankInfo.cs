namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class SacrificeRankInfo
    {
        public uint m_nRoleId;
        public uint m_nRank;
        public uint m_nValue;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            DataOut.PutUInt(m_nRank);
            DataOut.PutUInt(m_nValue);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_nRank = DataIn.GetUInt();
            m_nValue = DataIn.GetUInt();
            return true;
        }
    }
}
