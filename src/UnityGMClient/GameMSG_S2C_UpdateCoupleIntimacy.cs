namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMSG_S2C_UpdateCoupleIntimacy : GameMsgBase
    {
        public GameMSG_S2C_UpdateCoupleIntimacy() : base(GameMsgType.MSG_S2C_UpdateCoupleIntimacy)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_UpdateCoupleIntimacy();
        }
    }
}
