namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: answers another player who asked to play an action card with the player; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_RespAniCardInvite : GameMsgBase
    {
        public uint m_nCardID;
        public uint m_nInviteRoleID;
        public bool m_bAccept;

        public GameMsg_C2S_RespAniCardInvite() : base(GameMsgType.MSG_C2S_RespAniCardInvite)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCardID);
            DataOut.PutUInt(m_nInviteRoleID);
            DataOut.PutBool(m_bAccept);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCardID = DataIn.GetUInt();
            m_nInviteRoleID = DataIn.GetUInt();
            m_bAccept = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_RespAniCardInvite();
        }
    }
}
