namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Asks to create an account; the password travels as its MD5 hex digest.
    /// </summary>
    public class GameMsg_C2S_CreateAccount : GameMsgBase
    {
        public string m_strAccount = "";
        public string m_arPwd = "";

        public GameMsg_C2S_CreateAccount() : base(GameMsgType.MSG_C2S_CreateAccount)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strAccount);
            DataOut.PutString(m_arPwd);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_strAccount = DataIn.GetPerfixString();
            m_arPwd = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CreateAccount();
        }
    }
}
