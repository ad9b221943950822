namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleHideRes : GameMsgBase
    {
        public GameMsg_S2C_CoupleHideRes() : base(GameMsgType.Msg_S2C_CoupleHideRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CoupleHideRes();
        }
    }
}
