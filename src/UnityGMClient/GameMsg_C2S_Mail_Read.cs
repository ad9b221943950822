namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Mail_Read : GameMsgBase
    {
        public long m_nID;

        public GameMsg_C2S_Mail_Read() : base(GameMsgType.MSG_C2S_Mail_Read)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutLong(m_nID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetLong();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Mail_Read();
        }
    }
}
