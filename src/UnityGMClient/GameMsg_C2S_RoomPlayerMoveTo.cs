namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: moves the player to a point of the room, in the room's own space; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_RoomPlayerMoveTo : GameMsgBase
    {
        public float m_fX;
        public float m_fY;
        public float m_fZ;

        public GameMsg_C2S_RoomPlayerMoveTo() : base(GameMsgType.MSG_C2S_RoomPlayerMoveTo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutFloat(m_fX);
            DataOut.PutFloat(m_fY);
            DataOut.PutFloat(m_fZ);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_fX = DataIn.GetFloat();
            m_fY = DataIn.GetFloat();
            m_fZ = DataIn.GetFloat();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_RoomPlayerMoveTo();
        }
    }
}
