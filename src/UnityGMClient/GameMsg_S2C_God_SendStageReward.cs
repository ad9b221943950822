namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_God_SendStageReward : GameMsgBase
    {
        public GameMsg_S2C_God_SendStageReward() : base(GameMsgType.MSG_S2C_God_SendStageReward)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_God_SendStageReward();
        }
    }
}
