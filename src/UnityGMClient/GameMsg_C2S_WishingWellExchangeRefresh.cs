namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WishingWellExchangeRefresh : GameMsgBase
    {
        public GameMsg_C2S_WishingWellExchangeRefresh() : base(GameMsgType.MSG_C2S_WishingWellExchangeRefresh)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WishingWellExchangeRefresh();
        }
    }
}
