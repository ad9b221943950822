namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetWishingWellInfoRes : GameMsgBase
    {
        public List<WishingWellRecord> m_listRecord = new List<WishingWellRecord>();
        public List<WishPoolCount> m_listPoolCount = new List<WishPoolCount>();
        public bool m_bUseCurrencyCall;
        public List<WishExchangeData> m_listExchange = new List<WishExchangeData>();
        public uint m_nRefreshCount;
        public uint m_nMaxRefreshNum;
        public List<uint> m_listRefreshPrice = new List<uint>();
        public byte m_nRefreshCurrency;

        public GameMsg_S2C_GetWishingWellInfoRes() : base(GameMsgType.MSG_S2C_GetWishingWellInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listRecord.Count);
            foreach (WishingWellRecord item in m_listRecord)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUShort((ushort)m_listPoolCount.Count);
            foreach (WishPoolCount item in m_listPoolCount)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutBool(m_bUseCurrencyCall);
            DataOut.PutUShort((ushort)m_listExchange.Count);
            foreach (WishExchangeData item in m_listExchange)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUInt(m_nRefreshCount);
            DataOut.PutUInt(m_nMaxRefreshNum);
            DataOut.PutUShort((ushort)m_listRefreshPrice.Count);
            foreach (uint item in m_listRefreshPrice)
            {
                DataOut.PutUInt(item);
            }
            DataOut.PutByte(m_nRefreshCurrency);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listRecord.Clear();
            ushort cnt0 = DataIn.GetUShort();
            for (int i0 = 0; i0 < cnt0; ++i0)
            {
                WishingWellRecord item0 = new WishingWellRecord();
                item0.doDecode(DataIn);
                m_listRecord.Add(item0);
            }
            m_listPoolCount.Clear();
            ushort cnt1 = DataIn.GetUShort();
            for (int i1 = 0; i1 < cnt1; ++i1)
            {
                WishPoolCount item1 = new WishPoolCount();
                item1.doDecode(DataIn);
                m_listPoolCount.Add(item1);
            }
            m_bUseCurrencyCall = DataIn.GetBool();
            m_listExchange.Clear();
            ushort cnt3 = DataIn.GetUShort();
            for (int i3 = 0; i3 < cnt3; ++i3)
            {
                WishExchangeData item3 = new WishExchangeData();
                item3.doDecode(DataIn);
                m_listExchange.Add(item3);
            }
            m_nRefreshCount = DataIn.GetUInt();
            m_nMaxRefreshNum = DataIn.GetUInt();
            m_listRefreshPrice.Clear();
            ushort cnt6 = DataIn.GetUShort();
            for (int i6 = 0; i6 < cnt6; ++i6)
            {
                m_listRefreshPrice.Add(DataIn.GetUInt());
            }
            m_nRefreshCurrency = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetWishingWellInfoRes();
        }
    }
}
