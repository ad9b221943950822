namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: accepts or refuses a role's dance invite; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DanceParty_ReplyDanceInvite : GameMsgBase
    {
        public uint m_nInviteID;
        public bool m_bAgree;

        public GameMsg_C2S_DanceParty_ReplyDanceInvite() : base(GameMsgType.MSG_C2S_DanceParty_ReplyDanceInvite)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nInviteID);
            DataOut.PutBool(m_bAgree);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nInviteID = DataIn.GetUInt();
            m_bAgree = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DanceParty_ReplyDanceInvite();
        }
    }
}
