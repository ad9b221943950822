namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; it carries no fields.
    /// </summary>
    public class GameMsg_C2S_GetPopularityRank : GameMsgBase
    {
        public GameMsg_C2S_GetPopularityRank() : base(GameMsgType.MSG_C2S_GetPopularityRank)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetPopularityRank();
        }
    }
}
