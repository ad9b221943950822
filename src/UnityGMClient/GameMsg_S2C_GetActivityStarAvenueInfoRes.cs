namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_GetActivityStarAvenueInfoRes : GameMsgBase
    {
        public ActivityStarAvenue m_StarAvenue = new ActivityStarAvenue();

        public GameMsg_S2C_GetActivityStarAvenueInfoRes() : base(GameMsgType.MSG_S2C_GetActivityStarAvenueInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            m_StarAvenue.doEncode(DataOut);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StarAvenue.doDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetActivityStarAvenueInfoRes();
        }
    }
}
