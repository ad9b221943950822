namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ChangeHomeVisitRes : GameMsgBase
    {
        public ushort m_nResult;
        public byte m_nVisit;

        public GameMsg_S2C_ChangeHomeVisitRes() : base(GameMsgType.MSG_S2C_ChangeHomeVisitRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutByte(m_nVisit);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nVisit = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeHomeVisitRes();
        }
    }
}
