namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_P2C_PVP_Sprite_RoleShowTimeStartRes : GameMsgBase
    {
        public GameMsg_P2C_PVP_Sprite_RoleShowTimeStartRes() : base(GameMsgType.MSG_P2C_PVP_Sprite_RoleShowTimeStartRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_P2C_PVP_Sprite_RoleShowTimeStartRes();
        }
    }
}
