namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_AntiAddictionDropNotify : GameMsgBase
    {
        public ushort m_nErrorCode;

        public GameMsg_S2C_AntiAddictionDropNotify() : base(GameMsgType.MSG_S2C_AntiAddictionDropNotify)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nErrorCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AntiAddictionDropNotify();
        }
    }
}
