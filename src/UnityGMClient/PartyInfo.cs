namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class PartyInfo
    {
        public uint m_nPartyID;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPartyID);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nPartyID = DataIn.GetUInt();
            return true;
        }
    }
}
