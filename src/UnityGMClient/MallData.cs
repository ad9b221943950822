namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class MallData
    {
        public uint m_nItemType;
        public byte m_nCurrency;
        public uint m_nPrice1;
        public uint m_nPrice2;
        public uint m_nPrice3;
        public byte m_nDiscount;
        public byte m_nCarnivalDiscount;
        public bool m_bNew;
        public bool m_bHot;
        public bool m_bCanSend;
        public bool m_bNonsale;
        public bool m_bShow;
        public bool m_nIsShowGift;
        public ushort m_nShowIdx;
        public byte m_nCountry;
        public uint m_nSellTime0;
        public uint m_nSellTime1;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nItemType);
            DataOut.PutByte(m_nCurrency);
            DataOut.PutUInt(m_nPrice1);
            DataOut.PutUInt(m_nPrice2);
            DataOut.PutUInt(m_nPrice3);
            DataOut.PutByte(m_nDiscount);
            DataOut.PutByte(m_nCarnivalDiscount);
            DataOut.PutBool(m_bNew);
            DataOut.PutBool(m_bHot);
            DataOut.PutBool(m_bCanSend);
            DataOut.PutBool(m_bNonsale);
            DataOut.PutBool(m_bShow);
            DataOut.PutBool(m_nIsShowGift);
            DataOut.PutUShort(m_nShowIdx);
            DataOut.PutByte(m_nCountry);
            DataOut.PutUInt(m_nSellTime0);
            DataOut.PutUInt(m_nSellTime1);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nItemType = DataIn.GetUInt();
            m_nCurrency = DataIn.GetByte();
            m_nPrice1 = DataIn.GetUInt();
            m_nPrice2 = DataIn.GetUInt();
            m_nPrice3 = DataIn.GetUInt();
            m_nDiscount = DataIn.GetByte();
            m_nCarnivalDiscount = DataIn.GetByte();
            m_bNew = DataIn.GetBool();
            m_bHot = DataIn.GetBool();
            m_bCanSend = DataIn.GetBool();
            m_bNonsale = DataIn.GetBool();
            m_bShow = DataIn.GetBool();
            m_nIsShowGift = DataIn.GetBool();
            m_nShowIdx = DataIn.GetUShort();
            m_nCountry = DataIn.GetByte();
            m_nSellTime0 = DataIn.GetUInt();
            m_nSellTime1 = DataIn.GetUInt();
            return true;
        }
    }
}
