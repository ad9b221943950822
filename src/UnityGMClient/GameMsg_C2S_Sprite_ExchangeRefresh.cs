namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; no fields: pays for a new spirit exchange list.
    /// </summary>
    public class GameMsg_C2S_Sprite_ExchangeRefresh : GameMsgBase
    {
        public GameMsg_C2S_Sprite_ExchangeRefresh() : base(GameMsgType.MSG_C2S_Sprite_ExchangeRefresh)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_ExchangeRefresh();
        }
    }
}
