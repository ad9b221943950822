namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: an exchange of the witch shop, count times.
    /// </summary>
    public class GameMsg_C2S_WitchshopExchange : GameMsgBase
    {
        public ushort m_nExchangeID;
        public byte m_nCount;

        public GameMsg_C2S_WitchshopExchange() : base(GameMsgType.MSG_C2S_WitchshopExchange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nExchangeID);
            DataOut.PutByte(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeID = DataIn.GetUShort();
            m_nCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WitchshopExchange();
        }
    }
}
