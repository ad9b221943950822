namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: why the room could not be handed on; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_ChangeRoomHostFail : GameMsgBase
    {
        public byte m_nResult;

        public GameMsg_S2C_ChangeRoomHostFail() : base(GameMsgType.MSG_S2C_ChangeRoomHostFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nResult);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeRoomHostFail();
        }
    }
}
