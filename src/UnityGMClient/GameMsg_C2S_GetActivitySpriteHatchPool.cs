namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request: the spirit hatch pools' counts and the rewards claimed.
    /// </summary>
    public class GameMsg_C2S_GetActivitySpriteHatchPool : GameMsgBase
    {
        public GameMsg_C2S_GetActivitySpriteHatchPool() : base(GameMsgType.MSG_C2S_GetActivitySpriteHatchPool)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetActivitySpriteHatchPool();
        }
    }
}
