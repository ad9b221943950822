namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetWishingWellInfo : GameMsgBase
    {
        public GameMsg_C2S_GetWishingWellInfo() : base(GameMsgType.MSG_C2S_GetWishingWellInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetWishingWellInfo();
        }
    }
}
