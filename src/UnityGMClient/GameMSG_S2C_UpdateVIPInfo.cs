namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMSG_S2C_UpdateVIPInfo : GameMsgBase
    {
        public CVIPUpdateInfo m_VIPInfo = new CVIPUpdateInfo();

        public GameMSG_S2C_UpdateVIPInfo() : base(GameMsgType.MSG_S2C_UpdateVIPInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_VIPInfo.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_VIPInfo = new CVIPUpdateInfo();
            m_VIPInfo.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_UpdateVIPInfo();
        }
    }
}
