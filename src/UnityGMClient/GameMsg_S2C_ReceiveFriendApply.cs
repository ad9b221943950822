namespace UnityGMClient
{
    using ClientData;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: a player asks to be the player's friend.
    /// </summary>
    public class GameMsg_S2C_ReceiveFriendApply : GameMsgBase
    {
        public FriendInfo m_Applicant = new FriendInfo();

        public GameMsg_S2C_ReceiveFriendApply() : base(GameMsgType.MSG_S2C_ReceiveFriendApply)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            GameMsg_S2C_SyncFriendList.EncodeFriend(DataOut, m_Applicant);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Applicant = GameMsg_S2C_SyncFriendList.DecodeFriend(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReceiveFriendApply();
        }
    }
}
