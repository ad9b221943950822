namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; no fields: asks for the spirit exchange's list.
    /// </summary>
    public class GameMsg_C2S_Sprite_GetExchangeList : GameMsgBase
    {
        public GameMsg_C2S_Sprite_GetExchangeList() : base(GameMsgType.MSG_C2S_Sprite_GetExchangeList)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Sprite_GetExchangeList();
        }
    }
}
