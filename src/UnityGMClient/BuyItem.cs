namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class BuyItem
    {
        public uint m_nItemType;
        public uint m_nCount;
        public byte m_nCurrency;
        public byte m_nPriceType;
        public uint m_nCost;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nItemType);
            DataOut.PutUInt(m_nCount);
            DataOut.PutByte(m_nCurrency);
            DataOut.PutByte(m_nPriceType);
            DataOut.PutUInt(m_nCost);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nItemType = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            m_nCurrency = DataIn.GetByte();
            m_nPriceType = DataIn.GetByte();
            m_nCost = DataIn.GetUInt();
            return true;
        }
    }
}
