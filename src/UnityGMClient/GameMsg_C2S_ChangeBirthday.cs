namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeBirthday : GameMsgBase
    {
        public string m_szYear = "";
        public string m_szMonth = "";
        public string m_szDay = "";

        public GameMsg_C2S_ChangeBirthday() : base(GameMsgType.MSG_C2S_ChangeBirthday)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_szYear);
            DataOut.PutString(m_szMonth);
            DataOut.PutString(m_szDay);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_szYear = DataIn.GetPerfixString();
            m_szMonth = DataIn.GetPerfixString();
            m_szDay = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeBirthday();
        }
    }
}
