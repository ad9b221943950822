namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: the server time until which the player may not chat (0: may chat); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetReportInfoRes : GameMsgBase
    {
        public uint m_nBanEndTime;

        public GameMsg_S2C_GetReportInfoRes() : base(GameMsgType.MSG_S2C_GetReportInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nBanEndTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nBanEndTime = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetReportInfoRes();
        }
    }
}
