namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceParty_ReplyDanceInviteRes : GameMsgBase
    {
        public uint m_nInviteID;
        public bool m_bAgree;

        public GameMsg_S2C_DanceParty_ReplyDanceInviteRes() : base(GameMsgType.MSG_S2C_DanceParty_ReplyDanceInviteRes)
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
            return new GameMsg_S2C_DanceParty_ReplyDanceInviteRes();
        }
    }
}
