namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: goes to the room where another player is; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_TraceRoomRole : GameMsgBase
    {
        public uint m_nRoleID;

        public GameMsg_C2S_TraceRoomRole() : base(GameMsgType.MSG_C2S_TraceRoomRole)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_TraceRoomRole();
        }
    }
}
