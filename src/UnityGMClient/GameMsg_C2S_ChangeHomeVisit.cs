namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeHomeVisit : GameMsgBase
    {
        public byte m_nVisit;

        public GameMsg_C2S_ChangeHomeVisit() : base(GameMsgType.MSG_C2S_ChangeHomeVisit)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nVisit);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nVisit = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeHomeVisit();
        }
    }
}
