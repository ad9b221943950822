namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request: whether the player may chat, after reports on them; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetReportInfo : GameMsgBase
    {
        public GameMsg_C2S_GetReportInfo() : base(GameMsgType.MSG_C2S_GetReportInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetReportInfo();
        }
    }
}
