namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The server's heartbeat, carrying its time; the client answers with GameMsg_HeartBeatResponse.
    /// </summary>
    public class GameMsg_HeartBeatRequest : GameMsgBase
    {
        public int m_nServerTime;

        public GameMsg_HeartBeatRequest() : base(GameMsgType.MSG_S2C_HeartBeatRequest)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nServerTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nServerTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_HeartBeatRequest();
        }
    }
}
