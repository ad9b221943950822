namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class PartyBriefInfo
    {
        public ERoomType m_nType;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_nType);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = (ERoomType)DataIn.GetByte();
            return true;
        }
    }
}
