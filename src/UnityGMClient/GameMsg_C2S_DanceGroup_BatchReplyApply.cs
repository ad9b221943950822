namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Client-to-server message whose whole payload is one bool written by PutBool. Unlike
    /// ReplyApply, it carries no role ID.
    /// </summary>
    public class GameMsg_C2S_DanceGroup_BatchReplyApply : GameMsgBase
    {
        public bool m_bAllow;

        public GameMsg_C2S_DanceGroup_BatchReplyApply() : base(GameMsgType.MSG_C2S_DanceGroup_BatchReplyApply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bAllow);
            return true;
        }
    }
}
