namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Asks to move to another line.
    /// </summary>
    public class GameMsg_C2S_SwitchLine : GameMsgBase
    {
        public int m_nLine;

        public GameMsg_C2S_SwitchLine() : base(GameMsgType.MSG_C2S_SwitchLine)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nLine);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLine = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_SwitchLine();
        }
    }
}
