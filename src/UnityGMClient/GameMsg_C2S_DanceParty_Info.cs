namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the dance ball's state; it has no fields.
    /// </summary>
    public class GameMsg_C2S_DanceParty_Info : GameMsgBase
    {
        public GameMsg_C2S_DanceParty_Info() : base(GameMsgType.MSG_C2S_DanceParty_Info)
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
            return new GameMsg_C2S_DanceParty_Info();
        }
    }
}
