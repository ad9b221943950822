namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceParty_DanceInviteRes : GameMsgBase
    {
        public bool m_bCancel;
        public bool m_bNpc;

        public GameMsg_S2C_DanceParty_DanceInviteRes() : base(GameMsgType.MSG_S2C_DanceParty_DanceInviteRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bCancel);
            DataOut.PutBool(m_bNpc);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bCancel = DataIn.GetBool();
            m_bNpc = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceParty_DanceInviteRes();
        }
    }
}
