namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. The spirit exchange's
    /// list: the refreshes paid for and the free ones used today, the currency and the prices of
    /// the paid refreshes in turn, and the entries.
    /// </summary>
    public class GameMsg_S2C_Sprite_GetExchangeListRes : GameMsgBase
    {
        public ushort m_nAlreadyRefreshCount;
        public uint m_nFreeRefreshCount;
        public byte m_nRefreshCurrency;
        public List<uint> m_listRefreshPrices = new List<uint>();
        public List<SpriteExchangeItemInfo> m_listItems = new List<SpriteExchangeItemInfo>();

        public GameMsg_S2C_Sprite_GetExchangeListRes() : base(GameMsgType.MSG_S2C_Sprite_GetExchangeListRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nAlreadyRefreshCount);
            DataOut.PutUInt(m_nFreeRefreshCount);
            DataOut.PutByte(m_nRefreshCurrency);
            DataOut.PutUShort((ushort)m_listRefreshPrices.Count);
            foreach (uint price in m_listRefreshPrices)
            {
                DataOut.PutUInt(price);
            }
            DataOut.PutUShort((ushort)m_listItems.Count);
            foreach (SpriteExchangeItemInfo item in m_listItems)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nAlreadyRefreshCount = DataIn.GetUShort();
            m_nFreeRefreshCount = DataIn.GetUInt();
            m_nRefreshCurrency = DataIn.GetByte();
            m_listRefreshPrices.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                m_listRefreshPrices.Add(DataIn.GetUInt());
            }
            m_listItems.Clear();
            count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                SpriteExchangeItemInfo item = new SpriteExchangeItemInfo();
                item.doDecode(DataIn);
                m_listItems.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_GetExchangeListRes();
        }
    }
}
