namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Meet_NotifyBeLiked : GameMsgBase
    {
        public GameMsg_S2C_Meet_NotifyBeLiked() : base(GameMsgType.Msg_S2C_Meet_NotifyBeLiked)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Meet_NotifyBeLiked();
        }
    }
}
