namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: whether the TuanZi gift is
    /// open, and the gift.
    /// </summary>
    public class GameMsg_S2C_SyncActivityTuanZiGift : GameMsgBase
    {
        public bool m_bOpen;
        public ActivityADGifit m_Gift = new ActivityADGifit();

        public GameMsg_S2C_SyncActivityTuanZiGift() : base(GameMsgType.MSG_S2C_SyncActivityTuanZiGift)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bOpen);
            m_Gift.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bOpen = DataIn.GetBool();
            m_Gift = new ActivityADGifit();
            m_Gift.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncActivityTuanZiGift();
        }
    }
}
