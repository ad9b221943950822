namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: enters a room, with its password where it has one; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_EnterRoom : GameMsgBase
    {
        public uint m_nRoomID;
        public string m_strPassword = "";

        public GameMsg_C2S_EnterRoom() : base(GameMsgType.MSG_C2S_EnterRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutString(m_strPassword);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strPassword = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_EnterRoom();
        }
    }
}
