namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to chat symbols bought (m_nMsgCode 0: bought); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_BuySymbolRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_BuySymbolRes() : base(GameMsgType.MSG_S2C_BuySymbolRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_BuySymbolRes();
        }
    }
}
