namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: a new remark on a family member; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_UpdateFamilyMemberRemark : GameMsgBase
    {
        public uint m_nRoleID;
        public string m_strRemark = "";

        public GameMsg_C2S_UpdateFamilyMemberRemark() : base(GameMsgType.MSG_C2S_UpdateFamilyMemberRemark)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strRemark);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRemark = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_UpdateFamilyMemberRemark();
        }
    }
}
