namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateBabyRes : GameMsgBase
    {
        public GameMsg_S2C_UpdateBabyRes() : base(GameMsgType.MSG_S2C_UpdateBabyRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateBabyRes();
        }
    }
}
