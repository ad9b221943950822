namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the players that may be invited into the team (EDancePartyType); the server answers with TeamInviteListRes. Its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DanceParty_TeamInviteList : GameMsgBase
    {
        public byte m_nType;

        public GameMsg_C2S_DanceParty_TeamInviteList() : base(GameMsgType.MSG_C2S_DanceParty_TeamInviteList)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DanceParty_TeamInviteList();
        }
    }
}
