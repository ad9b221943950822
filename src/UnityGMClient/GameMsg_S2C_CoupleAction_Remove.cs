namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleAction_Remove : GameMsgBase
    {
        public GameMsg_S2C_CoupleAction_Remove() : base(GameMsgType.GameMsg_S2C_CoupleAction_Remove)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CoupleAction_Remove();
        }
    }
}
