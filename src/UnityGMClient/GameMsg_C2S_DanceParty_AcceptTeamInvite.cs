namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: joins the team of the role who invited; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DanceParty_AcceptTeamInvite : GameMsgBase
    {
        public uint m_nHostRoleID;

        public GameMsg_C2S_DanceParty_AcceptTeamInvite() : base(GameMsgType.MSG_C2S_DanceParty_AcceptTeamInvite)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nHostRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nHostRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DanceParty_AcceptTeamInvite();
        }
    }
}
