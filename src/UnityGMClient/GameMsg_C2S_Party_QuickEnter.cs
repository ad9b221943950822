namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: a party with a place to join; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Party_QuickEnter : GameMsgBase
    {
        public GameMsg_C2S_Party_QuickEnter() : base(GameMsgType.MSG_C2S_Party_QuickEnter)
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
            return new GameMsg_C2S_Party_QuickEnter();
        }
    }
}
