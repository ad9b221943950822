namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; no fields: asks how often each spirit shop entry has been exchanged.
    /// </summary>
    public class GameMsg_C2S_GetSpriteShopExchangeInfo : GameMsgBase
    {
        public GameMsg_C2S_GetSpriteShopExchangeInfo() : base(GameMsgType.MSG_C2S_GetSpriteShopExchangeInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetSpriteShopExchangeInfo();
        }
    }
}
