namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a player applied to the group (to its leader); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceGroup_NotifyApply : GameMsgBase
    {
        public uint m_nRoleID;
        public string m_strRoleName = "";

        public GameMsg_S2C_DanceGroup_NotifyApply() : base(GameMsgType.Msg_S2C_DanceGroup_NotifyApply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strRoleName);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceGroup_NotifyApply();
        }
    }
}
