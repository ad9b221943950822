namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleSeparateRequestFail : GameMsgBase
    {
        public string m_strError = "";

        public GameMsg_S2C_CoupleSeparateRequestFail() : base(GameMsgType.MSG_S2C_CoupleSeparateRequestFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strError);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strError = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CoupleSeparateRequestFail();
        }
    }
}
