namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_CreateRoomSuc : GameMsgBase
    {
        public RoomBriefInfo m_RoomInfo = new RoomBriefInfo();

        public GameMsg_S2C_CreateRoomSuc() : base(GameMsgType.MSG_S2C_CreateRoomSuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_RoomInfo.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RoomInfo = new RoomBriefInfo();
            m_RoomInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_CreateRoomSuc();
        }
    }
}
