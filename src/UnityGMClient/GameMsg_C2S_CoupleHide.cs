namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_CoupleHide : GameMsgBase
    {
        public bool m_bHide;

        public GameMsg_C2S_CoupleHide() : base(GameMsgType.MSG_C2S_CoupleHide)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bHide);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bHide = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CoupleHide();
        }
    }
}
