namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: enters a role's home room, with its password where it has one; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_EnterHomeRoom : GameMsgBase
    {
        public uint m_nRoomID;
        public uint m_nRoleID;
        public string m_strPassword = "";

        public GameMsg_C2S_EnterHomeRoom() : base(GameMsgType.MSG_C2S_EnterHomeRoom)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoomID);
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strPassword);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_nRoleID = DataIn.GetUInt();
            m_strPassword = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_EnterHomeRoom();
        }
    }
}
