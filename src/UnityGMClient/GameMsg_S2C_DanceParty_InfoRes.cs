namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceParty_InfoRes : GameMsgBase
    {
        public GameMsg_S2C_DanceParty_InfoRes() : base(GameMsgType.MSG_S2C_DanceParty_InfoRes)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceParty_InfoRes();
        }
    }
}
