namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_PushPopConfig : GameMsgBase
    {
        public GameMsg_C2S_PushPopConfig() : base(GameMsgType.MSG_C2S_PushPopConfig)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_PushPopConfig();
        }
    }
}
