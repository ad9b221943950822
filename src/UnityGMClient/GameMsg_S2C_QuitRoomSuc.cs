namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_QuitRoomSuc : GameMsgBase
    {
        public byte m_nQuitType;

        public GameMsg_S2C_QuitRoomSuc() : base(GameMsgType.MSG_S2C_QuitRoomSuc)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nQuitType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuitType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuitRoomSuc();
        }
    }
}
