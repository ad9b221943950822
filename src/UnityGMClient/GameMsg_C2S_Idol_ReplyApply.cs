namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the idol group lets the role that asked to join in, or turns it away; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_ReplyApply : GameMsgBase
    {
        public uint m_nRoleID;
        public bool m_bAllow;

        public GameMsg_C2S_Idol_ReplyApply() : base(GameMsgType.MSG_C2S_Idol_ReplyApply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutBool(m_bAllow);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_bAllow = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_ReplyApply();
        }
    }
}
