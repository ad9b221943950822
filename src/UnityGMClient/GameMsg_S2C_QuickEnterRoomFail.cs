namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: why no room could be entered quickly; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_QuickEnterRoomFail : GameMsgBase
    {
        public EQuickEnterRoomRes m_nResult;

        public GameMsg_S2C_QuickEnterRoomFail() : base(GameMsgType.MSG_S2C_QuickEnterRoomFail)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_nResult);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = (EQuickEnterRoomRes)DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_QuickEnterRoomFail();
        }
    }
}
