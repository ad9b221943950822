namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: an exchange of the star shop and the times it is taken; its fields travel
    /// in the order declared.
    /// </summary>
    public class WishExchangeData
    {
        public uint m_nExchangeID;
        public uint m_nCount;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nExchangeID);
            DataOut.PutUInt(m_nCount);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeID = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            return true;
        }
    }
}
