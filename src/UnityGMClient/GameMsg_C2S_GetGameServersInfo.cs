namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Asks for the server's lines.
    /// </summary>
    public class GameMsg_C2S_GetGameServersInfo : GameMsgBase
    {
        public GameMsg_C2S_GetGameServersInfo() : base(GameMsgType.MSG_C2S_GetGameServersInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetGameServersInfo();
        }
    }
}
