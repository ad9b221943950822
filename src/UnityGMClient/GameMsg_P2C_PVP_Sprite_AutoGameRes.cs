namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_P2C_PVP_Sprite_AutoGameRes : GameMsgBase
    {
        public GameMsg_P2C_PVP_Sprite_AutoGameRes() : base(GameMsgType.MSG_P2C_PVP_Sprite_AutoGameRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_P2C_PVP_Sprite_AutoGameRes();
        }
    }
}
