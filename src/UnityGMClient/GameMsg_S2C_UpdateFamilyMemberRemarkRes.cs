namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the answer to a new remark (m_nMsgCode 0: changed); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_UpdateFamilyMemberRemarkRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nRoleID;
        public string m_strRemark = "";

        public GameMsg_S2C_UpdateFamilyMemberRemarkRes() : base(GameMsgType.MSG_S2C_UpdateFamilyMemberRemarkRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strRemark);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            m_strRemark = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateFamilyMemberRemarkRes();
        }
    }
}
