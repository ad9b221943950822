namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetMonthQuestInfo : GameMsgBase
    {
        public GameMsg_C2S_GetMonthQuestInfo() : base(GameMsgType.MSG_C2S_GetMonthQuestInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetMonthQuestInfo();
        }
    }
}
