namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the couple starts the wedding of their room; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_StartWedding : GameMsgBase
    {
        public GameMsg_C2S_StartWedding() : base(GameMsgType.MSG_C2S_StartWedding)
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
            return new GameMsg_C2S_StartWedding();
        }
    }
}
