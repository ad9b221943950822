namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: a new remark on a friend; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeFriendComment : GameMsgBase
    {
        public uint m_nFriendID;
        public string m_strComment = "";

        public GameMsg_C2S_ChangeFriendComment() : base(GameMsgType.MSG_C2S_ChangeFriendComment)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFriendID);
            DataOut.PutString(m_strComment);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFriendID = DataIn.GetUInt();
            m_strComment = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeFriendComment();
        }
    }
}
