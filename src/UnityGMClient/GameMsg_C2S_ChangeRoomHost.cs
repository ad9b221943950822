namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the host hands the room to the player at a place; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ChangeRoomHost : GameMsgBase
    {
        public short m_nNewHostPos;

        public GameMsg_C2S_ChangeRoomHost() : base(GameMsgType.MSG_C2S_ChangeRoomHost)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutShort(m_nNewHostPos);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nNewHostPos = DataIn.GetShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ChangeRoomHost();
        }
    }
}
