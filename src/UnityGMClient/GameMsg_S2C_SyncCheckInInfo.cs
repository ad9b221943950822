namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_SyncCheckInInfo : GameMsgBase
    {
        public uint m_nTotalCheckInCount;
        public bool m_bIsCheckIn;

        public GameMsg_S2C_SyncCheckInInfo() : base(GameMsgType.MSG_S2C_SyncCheckInInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nTotalCheckInCount);
            DataOut.PutBool(m_bIsCheckIn);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTotalCheckInCount = DataIn.GetUInt();
            m_bIsCheckIn = DataIn.GetBool();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCheckInInfo();
        }
    }
}
