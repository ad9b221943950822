namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: invites a role or an NPC to dance, or cancels that invite; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DanceParty_DanceInvite : GameMsgBase
    {
        public uint m_nRoleID;
        public bool m_bNpc;
        public bool m_bCancel;

        public GameMsg_C2S_DanceParty_DanceInvite() : base(GameMsgType.MSG_C2S_DanceParty_DanceInvite)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutBool(m_bNpc);
            DataOut.PutBool(m_bCancel);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_bNpc = DataIn.GetBool();
            m_bCancel = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DanceParty_DanceInvite();
        }
    }
}
