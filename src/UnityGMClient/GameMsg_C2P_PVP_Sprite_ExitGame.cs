namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2P_PVP_Sprite_ExitGame : GameMsgBase
    {
        public GameMsg_C2P_PVP_Sprite_ExitGame() : base(GameMsgType.MSG_C2P_PVP_Sprite_ExitGame)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2P_PVP_Sprite_ExitGame();
        }
    }
}
