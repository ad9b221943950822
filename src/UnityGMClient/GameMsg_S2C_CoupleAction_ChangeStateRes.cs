namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleAction_ChangeStateRes : GameMsgBase
    {
        public GameMsg_S2C_CoupleAction_ChangeStateRes() : base(GameMsgType.GameMsg_S2C_CoupleAction_ChangeStateRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CoupleAction_ChangeStateRes();
        }
    }
}
