namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetSpriteShopExchangeInfoRes : GameMsgBase
    {
        public GameMsg_S2C_GetSpriteShopExchangeInfoRes() : base(GameMsgType.MSG_S2C_GetSpriteShopExchangeInfoRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetSpriteShopExchangeInfoRes();
        }
    }
}
