namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the role has dance energy again; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DanceParty_DancePowerChange : GameMsgBase
    {
        public GameMsg_C2S_DanceParty_DancePowerChange() : base(GameMsgType.MSG_C2S_DanceParty_DancePowerChange)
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
            return new GameMsg_C2S_DanceParty_DancePowerChange();
        }
    }
}
