namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// An invitation to a yacht party: the party, its kind (wedding or birthday), its hosts, who
    /// bought it, and when it starts and ends (seconds since 1970). Its fields travel in the order
    /// declared.
    /// </summary>
    public class PartyInviteInfo
    {
        public uint m_nPartyID;
        public ERoomType m_nType;
        public uint m_nOwnerID;
        public uint m_nOtherID;
        public string m_strBuyerName = "";
        public uint m_nStartTime;
        public uint m_nEndTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPartyID);
            DataOut.PutByte((byte)m_nType);
            DataOut.PutUInt(m_nOwnerID);
            DataOut.PutUInt(m_nOtherID);
            DataOut.PutString(m_strBuyerName);
            DataOut.PutUInt(m_nStartTime);
            DataOut.PutUInt(m_nEndTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nPartyID = DataIn.GetUInt();
            m_nType = (ERoomType)DataIn.GetByte();
            m_nOwnerID = DataIn.GetUInt();
            m_nOtherID = DataIn.GetUInt();
            m_strBuyerName = DataIn.GetPerfixString();
            m_nStartTime = DataIn.GetUInt();
            m_nEndTime = DataIn.GetUInt();
            return true;
        }
    }
}
