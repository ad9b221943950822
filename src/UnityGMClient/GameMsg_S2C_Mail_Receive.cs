namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Mail_Receive : GameMsgBase
    {
        public CMailInfo m_mail = new CMailInfo();

        public GameMsg_S2C_Mail_Receive() : base(GameMsgType.MSG_S2C_Mail_Receive)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_mail.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_mail = new CMailInfo();
            m_mail.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Mail_Receive();
        }
    }
}
