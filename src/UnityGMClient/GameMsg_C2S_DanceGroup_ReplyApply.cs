namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Client-to-server message made of a bool followed by a uint role ID.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_ReplyApply : GameMsgBase
    {
        public bool m_bAllow;
        public uint m_nRoleID;

        public GameMsg_C2S_DanceGroup_ReplyApply() : base(GameMsgType.MSG_C2S_DanceGroup_ReplyApply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bAllow);
            DataOut.PutUInt(m_nRoleID);
            return true;
        }

        /// <summary>
        /// Reads the fields in the same order doEncode writes them. Changing the order in one
        /// method but not the other would shift every byte after the bool and misread the ID.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bAllow = DataIn.GetBool();
            m_nRoleID = DataIn.GetUInt();
            return true;
        }
    }
}
