namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Meet_NotifyMeetRes : GameMsgBase
    {
        public int m_nRes;

        public GameMsg_S2C_Meet_NotifyMeetRes() : base(GameMsgType.Msg_S2C_Meet_NotifyMeetRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nRes);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRes = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Meet_NotifyMeetRes();
        }
    }
}
