namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server to the players left in a room: a player left it, and who hosts
    /// the room now; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_NotifyQuitPlayer : GameMsgBase
    {
        public uint m_nRoleID;
        public uint m_nHostRoleID;

        public GameMsg_S2C_NotifyQuitPlayer() : base(GameMsgType.MSG_S2C_NotifyQuitPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutUInt(m_nHostRoleID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_nHostRoleID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyQuitPlayer();
        }
    }
}
