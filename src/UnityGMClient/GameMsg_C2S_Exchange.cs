namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Exchange : GameMsgBase
    {
        public byte m_nExchangeID;

        public GameMsg_C2S_Exchange() : base(GameMsgType.MSG_C2S_Exchange)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nExchangeID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Exchange();
        }
    }
}
