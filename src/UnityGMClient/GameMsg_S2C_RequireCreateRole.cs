namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Sent after a login when the account has no role yet on this server.
    /// </summary>
    public class GameMsg_S2C_RequireCreateRole : GameMsgBase
    {
        public GameMsg_S2C_RequireCreateRole() : base(GameMsgType.MSG_S2C_RequireCreateRole)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequireCreateRole();
        }
    }
}
