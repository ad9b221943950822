namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_WishingWellExchangeRefreshRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public List<WishExchangeData> m_listExchange = new List<WishExchangeData>();
        public uint m_nRefreshCount;

        public GameMsg_S2C_WishingWellExchangeRefreshRes() : base(GameMsgType.MSG_S2C_WishingWellExchangeRefreshRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUShort((ushort)m_listExchange.Count);
            foreach (WishExchangeData item in m_listExchange)
            {
                item.doEncode(DataOut);
            }
            DataOut.PutUInt(m_nRefreshCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_listExchange.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                WishExchangeData info = new WishExchangeData();
                info.doDecode(DataIn);
                m_listExchange.Add(info);
            }
            m_nRefreshCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_WishingWellExchangeRefreshRes();
        }
    }
}
