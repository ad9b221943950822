namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request: the chat symbol groups the player has; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetSymbol : GameMsgBase
    {
        public GameMsg_C2S_GetSymbol() : base(GameMsgType.MSG_C2S_GetSymbol)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetSymbol();
        }
    }
}
