namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_HomeBuyOrderTimesRes : GameMsgBase
    {
        public ushort m_nResult;
        public uint m_nWeekBuyOrders;

        public GameMsg_S2C_HomeBuyOrderTimesRes() : base(GameMsgType.MSG_S2C_HomeBuyOrderTimesRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nResult);
            DataOut.PutUInt(m_nWeekBuyOrders);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nResult = DataIn.GetUShort();
            m_nWeekBuyOrders = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_HomeBuyOrderTimesRes();
        }
    }
}
