namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_DanceParty_NotifyDanceInvite : GameMsgBase
    {
        public bool m_bCancel;
        public uint m_nInviteID;
        public string m_strInviteName = "";

        public GameMsg_S2C_DanceParty_NotifyDanceInvite() : base(GameMsgType.MSG_S2C_DanceParty_NotifyDanceInvite)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bCancel);
            DataOut.PutUInt(m_nInviteID);
            DataOut.PutString(m_strInviteName);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bCancel = DataIn.GetBool();
            m_nInviteID = DataIn.GetUInt();
            m_strInviteName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DanceParty_NotifyDanceInvite();
        }
    }
}
