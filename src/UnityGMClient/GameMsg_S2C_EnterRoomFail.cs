namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: why a room could not be entered; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_EnterRoomFail : GameMsgBase
    {
        public EEnterRoomRes m_nResult;

        public GameMsg_S2C_EnterRoomFail() : base(GameMsgType.MSG_S2C_EnterRoomFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_nResult);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = (EEnterRoomRes)DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterRoomFail();
        }
    }
}
