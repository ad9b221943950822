namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a family invitation taken or refused (m_nMsgCode 0: done); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ProcessFamilyApplicationRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nRoleID;
        public bool m_bAccept;

        public GameMsg_S2C_ProcessFamilyApplicationRes() : base(GameMsgType.MSG_S2C_ProcessFamilyApplicationRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutBool(m_bAccept);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            m_bAccept = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ProcessFamilyApplicationRes();
        }
    }
}
