namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: enters the lobby of a kind of room, whose lists the room list requests then read; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_EnterLobby : GameMsgBase
    {
        public byte m_nRoomType;

        public GameMsg_C2S_EnterLobby() : base(GameMsgType.MSG_C2S_EnterLobby)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRoomType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_EnterLobby();
        }
    }
}
