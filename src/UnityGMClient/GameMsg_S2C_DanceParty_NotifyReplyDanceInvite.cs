namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceParty_NotifyReplyDanceInvite : GameMsgBase
    {
        public bool m_bAgree;
        public bool m_bNpc;

        public GameMsg_S2C_DanceParty_NotifyReplyDanceInvite() : base(GameMsgType.MSG_S2C_DanceParty_NotifyReplyDanceInvite)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bAgree);
            DataOut.PutBool(m_bNpc);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bAgree = DataIn.GetBool();
            m_bNpc = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceParty_NotifyReplyDanceInvite();
        }
    }
}
