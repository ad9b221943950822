namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetActivityEgg : GameMsgBase
    {
        public GameMsg_C2S_GetActivityEgg() : base(GameMsgType.MSG_C2S_GetActivityEgg)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetActivityEgg();
        }
    }
}
