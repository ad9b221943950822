namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SetBeautifyRes : GameMsgBase
    {
        public GameMsg_S2C_SetBeautifyRes() : base(GameMsgType.MSG_S2C_SetBeautifyRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SetBeautifyRes();
        }
    }
}
