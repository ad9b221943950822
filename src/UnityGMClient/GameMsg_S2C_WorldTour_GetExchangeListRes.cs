namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a shop's goods of the world tour (exchange id to times exchanged), its refreshes used and allowed, and what a refresh costs; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WorldTour_GetExchangeListRes : GameMsgBase
    {
        public uint m_nResult;
        public byte m_nType;
        public Dictionary<uint, byte> m_mapExchange = new Dictionary<uint, byte>();
        public uint m_nRefreshCount;
        public uint m_nMaxRefreshCount;
        public uint m_nRefreshPrice;
        public byte m_nRefreshCurrency;

        public GameMsg_S2C_WorldTour_GetExchangeListRes() : base(GameMsgType.MSG_S2C_WorldTour_GetExchangeListRes)
        {
        }

        /// <summary>For a reply that carries the same list under its own id.</summary>
        protected GameMsg_S2C_WorldTour_GetExchangeListRes(GameMsgType type) : base(type)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nResult);
            DataOut.PutByte(m_nType);
            DataOut.PutUShort((ushort)m_mapExchange.Count);
            foreach (KeyValuePair<uint, byte> pair in m_mapExchange)
            {
                DataOut.PutUInt(pair.Key);
                DataOut.PutByte(pair.Value);
            }
            DataOut.PutUInt(m_nRefreshCount);
            DataOut.PutUInt(m_nMaxRefreshCount);
            DataOut.PutUInt(m_nRefreshPrice);
            DataOut.PutByte(m_nRefreshCurrency);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUInt();
            m_nType = DataIn.GetByte();
            m_mapExchange.Clear();
            ushort exchangeCount = DataIn.GetUShort();
            for (int i = 0; i < exchangeCount; ++i)
            {
                uint key = DataIn.GetUInt();
                m_mapExchange[key] = DataIn.GetByte();
            }
            m_nRefreshCount = DataIn.GetUInt();
            m_nMaxRefreshCount = DataIn.GetUInt();
            m_nRefreshPrice = DataIn.GetUInt();
            m_nRefreshCurrency = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WorldTour_GetExchangeListRes();
        }
    }
}
