namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the player draws today's sign card at the group's money tree; it carries no body.
    /// The answer is GameMsg_S2C_DanceGroup_SignRes.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_Sign : GameMsgBase
    {
        public GameMsg_C2S_DanceGroup_Sign() : base(GameMsgType.MSG_C2S_DanceGroup_Sign)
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
            return new GameMsg_C2S_DanceGroup_Sign();
        }
    }
}
