namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request: divorce the partner; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ApplyForDivorce : GameMsgBase
    {
        public GameMsg_C2S_ApplyForDivorce() : base(GameMsgType.MSG_C2S_ApplyForDivorce)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ApplyForDivorce();
        }
    }
}
