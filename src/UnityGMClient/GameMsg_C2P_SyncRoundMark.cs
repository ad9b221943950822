namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2P_SyncRoundMark : GameMsgBase
    {
        public GameMsg_C2P_SyncRoundMark() : base(GameMsgType.MSG_C2P_SyncRoundMark)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2P_SyncRoundMark();
        }
    }
}
