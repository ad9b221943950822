namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a couple action put to use or stopped (m_nMsgCode 0: done); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CoupleAction_ChangeStateRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nID;
        public bool m_bUsed;

        public GameMsg_S2C_CoupleAction_ChangeStateRes() : base(GameMsgType.GameMsg_S2C_CoupleAction_ChangeStateRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nID);
            DataOut.PutBool(m_bUsed);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nID = DataIn.GetUInt();
            m_bUsed = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CoupleAction_ChangeStateRes();
        }
    }
}
