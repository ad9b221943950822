namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: takes the reward of the idol road event that has run its time; it carries no fields.
    /// </summary>
    public class GameMsg_C2S_Idol_GetEventReward : GameMsgBase
    {
        public GameMsg_C2S_Idol_GetEventReward() : base(GameMsgType.MSG_C2S_Idol_GetEventReward)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_GetEventReward();
        }
    }
}
