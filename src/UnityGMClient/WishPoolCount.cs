namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: the wishes a pool has had; its fields travel in the order declared.
    /// </summary>
    public class WishPoolCount
    {
        public uint m_nPoolID;
        public uint m_nCount;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nPoolID);
            DataOut.PutUInt(m_nCount);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nPoolID = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            return true;
        }
    }
}
