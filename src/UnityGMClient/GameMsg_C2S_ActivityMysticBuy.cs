namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ActivityMysticBuy : GameMsgBase
    {
        public byte m_nID;

        public GameMsg_C2S_ActivityMysticBuy() : base(GameMsgType.MSG_C2S_ActivityMysticBuy)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ActivityMysticBuy();
        }
    }
}
