namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class HomeItemInfo
    {
        public uint m_nHomeItem;
        public uint m_nItemNumber;
        public byte m_nHomeItemType;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nHomeItem);
            DataOut.PutUInt(m_nItemNumber);
            DataOut.PutByte(m_nHomeItemType);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nHomeItem = DataIn.GetUInt();
            m_nItemNumber = DataIn.GetUInt();
            m_nHomeItemType = DataIn.GetByte();
            return true;
        }
    }
}
