namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_MSG_C2P_PVP_Ping : GameMsgBase
    {
        public GameMsg_MSG_C2P_PVP_Ping() : base(GameMsgType.MSG_C2P_PVP_Ping)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_MSG_C2P_PVP_Ping();
        }
    }
}
