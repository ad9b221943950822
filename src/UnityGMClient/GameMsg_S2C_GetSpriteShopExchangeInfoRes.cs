namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared. The spirit shop entries
    /// exchanged so far, with their counts.
    /// </summary>
    public class GameMsg_S2C_GetSpriteShopExchangeInfoRes : GameMsgBase
    {
        public List<SpriteShopExchangeData> m_listExchange = new List<SpriteShopExchangeData>();

        public GameMsg_S2C_GetSpriteShopExchangeInfoRes() : base(GameMsgType.MSG_S2C_GetSpriteShopExchangeInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listExchange.Count);
            foreach (SpriteShopExchangeData item in m_listExchange)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listExchange.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                SpriteShopExchangeData item = new SpriteShopExchangeData();
                item.doDecode(DataIn);
                m_listExchange.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetSpriteShopExchangeInfoRes();
        }
    }
}
