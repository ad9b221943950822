namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: refreshes the idol shop for its price; it carries no fields.
    /// </summary>
    public class GameMsg_C2S_Idol_ExchangeRefresh : GameMsgBase
    {
        public GameMsg_C2S_Idol_ExchangeRefresh() : base(GameMsgType.MSG_C2S_Idol_ExchangeRefresh)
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
            return new GameMsg_C2S_Idol_ExchangeRefresh();
        }
    }
}
