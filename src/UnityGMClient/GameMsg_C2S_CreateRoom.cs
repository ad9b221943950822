namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_CreateRoom : GameMsgBase
    {
        public CreateRoomInfo m_info = new CreateRoomInfo();

        public GameMsg_C2S_CreateRoom() : base(GameMsgType.MSG_C2S_CreateRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_info.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_info = new CreateRoomInfo();
            m_info.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_CreateRoom();
        }
    }
}
