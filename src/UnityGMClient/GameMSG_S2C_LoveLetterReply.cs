namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMSG_S2C_LoveLetterReply : GameMsgBase
    {
        public GameMSG_S2C_LoveLetterReply() : base(GameMsgType.MSG_S2C_LoveLetterReply)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_LoveLetterReply();
        }
    }
}
