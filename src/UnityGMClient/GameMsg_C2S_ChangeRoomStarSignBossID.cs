namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the host chooses the room's star boss; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeRoomStarSignBossID : GameMsgBase
    {
        public byte m_nBossID;

        public GameMsg_C2S_ChangeRoomStarSignBossID() : base(GameMsgType.MSG_C2S_ChangeRoomStarSignBossID)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nBossID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBossID = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeRoomStarSignBossID();
        }
    }
}
