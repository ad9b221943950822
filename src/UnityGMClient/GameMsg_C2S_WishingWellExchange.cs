namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WishingWellExchange : GameMsgBase
    {
        public uint m_nExchangeID;

        public GameMsg_C2S_WishingWellExchange() : base(GameMsgType.MSG_C2S_WishingWellExchange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nExchangeID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WishingWellExchange();
        }
    }
}
