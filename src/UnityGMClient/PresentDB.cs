namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class PresentDB
    {
        public uint m_nPresentID;
        public uint m_nCount;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPresentID);
            DataOut.PutUInt(m_nCount);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nPresentID = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            return true;
        }
    }
}
