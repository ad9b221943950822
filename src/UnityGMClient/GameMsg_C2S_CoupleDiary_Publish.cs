namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: asks to post a diary entry (counts toward the daily posts); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_CoupleDiary_Publish : GameMsgBase
    {
        public GameMsg_C2S_CoupleDiary_Publish() : base(GameMsgType.MSG_C2S_CoupleDiary_Publish)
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
            return new GameMsg_C2S_CoupleDiary_Publish();
        }
    }
}
