namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the players the player may invite into the room, of a kind (InvitePlayerType); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_GetInviteeList : GameMsgBase
    {
        public byte m_nType;

        public GameMsg_C2S_GetInviteeList() : base(GameMsgType.MSG_C2S_GetInviteeList)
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
            return new GameMsg_C2S_GetInviteeList();
        }
    }
}
