namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Sprite_GetExchangeListRes : GameMsgBase
    {
        public GameMsg_S2C_Sprite_GetExchangeListRes() : base(GameMsgType.MSG_S2C_Sprite_GetExchangeListRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Sprite_GetExchangeListRes();
        }
    }
}
