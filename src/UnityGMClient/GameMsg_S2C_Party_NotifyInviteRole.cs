namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Party_NotifyInviteRole : GameMsgBase
    {
        public PartyInviteInfo m_Invite = new PartyInviteInfo();

        public GameMsg_S2C_Party_NotifyInviteRole() : base(GameMsgType.MSG_S2C_Party_NotifyInviteRole)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_Invite.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Invite = new PartyInviteInfo();
            m_Invite.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Party_NotifyInviteRole();
        }
    }
}
