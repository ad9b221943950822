namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class PartyBriefInfo
    {
        public ERoomType m_nType;
        public uint m_nPartyID;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_nType);
            DataOut.PutUInt(m_nPartyID);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = (ERoomType)DataIn.GetByte();
            m_nPartyID = DataIn.GetUInt();
            return true;
        }
    }
}
