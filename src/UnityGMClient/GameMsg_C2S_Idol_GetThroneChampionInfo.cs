namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the idol throne: this week's champion group and its members; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_GetThroneChampionInfo : GameMsgBase
    {
        public GameMsg_C2S_Idol_GetThroneChampionInfo() : base(GameMsgType.MSG_C2S_Idol_GetThroneChampionInfo)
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
            return new GameMsg_C2S_Idol_GetThroneChampionInfo();
        }
    }
}
