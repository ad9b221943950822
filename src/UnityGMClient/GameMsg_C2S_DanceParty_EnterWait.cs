namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: goes to the dance ball's waiting room; it has no fields.
    /// </summary>
    public class GameMsg_C2S_DanceParty_EnterWait : GameMsgBase
    {
        public GameMsg_C2S_DanceParty_EnterWait() : base(GameMsgType.MSG_C2S_DanceParty_EnterWait)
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
            return new GameMsg_C2S_DanceParty_EnterWait();
        }
    }
}
