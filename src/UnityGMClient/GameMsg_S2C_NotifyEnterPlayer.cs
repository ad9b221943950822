namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server to the players in a room: a player entered it; its fields travel
    /// in the order declared.
    /// </summary>
    public class GameMsg_S2C_NotifyEnterPlayer : GameMsgBase
    {
        public RoomPlayerInfo m_PlayerInfo = new RoomPlayerInfo();

        public GameMsg_S2C_NotifyEnterPlayer() : base(GameMsgType.MSG_S2C_NotifyEnterPlayer)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_PlayerInfo.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_PlayerInfo = new RoomPlayerInfo();
            m_PlayerInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyEnterPlayer();
        }
    }
}
