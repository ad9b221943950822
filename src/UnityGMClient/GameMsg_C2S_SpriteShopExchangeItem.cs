namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the spirit shop entry exchanged, how many times.
    /// </summary>
    public class GameMsg_C2S_SpriteShopExchangeItem : GameMsgBase
    {
        public uint m_nExchangeID;
        public uint m_nCount;

        public GameMsg_C2S_SpriteShopExchangeItem() : base(GameMsgType.MSG_C2S_SpriteShopExchangeItem)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nExchangeID);
            DataOut.PutUInt(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeID = DataIn.GetUInt();
            m_nCount = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SpriteShopExchangeItem();
        }
    }
}
