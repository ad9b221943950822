namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// The client's answer to the server's heartbeat.
    /// </summary>
    public class GameMsg_HeartBeatResponse : GameMsgBase
    {
        public GameMsg_HeartBeatResponse() : base(GameMsgType.MSG_C2S_HeartBeatResponse)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_HeartBeatResponse();
        }
    }
}
