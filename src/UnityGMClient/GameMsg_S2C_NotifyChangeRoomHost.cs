namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server to a room's players: the host handed the room to another player; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_NotifyChangeRoomHost : GameMsgBase
    {
        public uint m_nHostRoleID;

        public GameMsg_S2C_NotifyChangeRoomHost() : base(GameMsgType.MSG_S2C_NotifyChangeRoomHost)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nHostRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nHostRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyChangeRoomHost();
        }
    }
}
