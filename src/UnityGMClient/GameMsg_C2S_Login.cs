namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Asks to log in to an account; the password travels as its MD5 hex digest.
    /// </summary>
    public class GameMsg_C2S_Login : GameMsgBase
    {
        public int m_nLine;
        public ushort m_nPID;
        public string m_nPUID = "";
        public string m_strAccountName = "";
        public string m_strToken = "";
        public string m_arPwd = "";
        public string m_strDeviceId = "";
        public string m_email = "";
        public string m_idfa = "";

        public GameMsg_C2S_Login() : base(GameMsgType.MSG_C2S_Login)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nLine);
            DataOut.PutUShort(m_nPID);
            DataOut.PutString(m_nPUID);
            DataOut.PutString(m_strAccountName);
            DataOut.PutString(m_strToken);
            DataOut.PutString(m_arPwd);
            DataOut.PutString(m_strDeviceId);
            DataOut.PutString(m_email);
            DataOut.PutString(m_idfa);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLine = DataIn.GetInt();
            m_nPID = DataIn.GetUShort();
            m_nPUID = DataIn.GetPerfixString();
            m_strAccountName = DataIn.GetPerfixString();
            m_strToken = DataIn.GetPerfixString();
            m_arPwd = DataIn.GetPerfixString();
            m_strDeviceId = DataIn.GetPerfixString();
            m_email = DataIn.GetPerfixString();
            m_idfa = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Login();
        }
    }
}
