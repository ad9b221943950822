namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SyncHomeInfo : GameMsgBase
    {
        public byte m_nState;
        public HomeInfo m_HomeInfo = new HomeInfo();

        public GameMsg_S2C_SyncHomeInfo() : base(GameMsgType.MSG_S2C_SyncHomeInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nState);
            m_HomeInfo.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nState = DataIn.GetByte();
            m_HomeInfo = new HomeInfo();
            m_HomeInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncHomeInfo();
        }
    }
}
