namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetActivityExchangeInfoRes : GameMsgBase
    {
        public ActivityExchange m_Exchange = new ActivityExchange();

        public GameMsg_S2C_GetActivityExchangeInfoRes() : base(GameMsgType.MSG_S2C_GetActivityExchangeInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_Exchange.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Exchange = new ActivityExchange();
            m_Exchange.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivityExchangeInfoRes();
        }
    }
}
