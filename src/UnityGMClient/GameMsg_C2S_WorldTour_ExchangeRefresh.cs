namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: new goods for a shop of the world tour, for its refresh price; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WorldTour_ExchangeRefresh : GameMsgBase
    {
        public byte m_nType;

        public GameMsg_C2S_WorldTour_ExchangeRefresh() : base(GameMsgType.MSG_C2S_WorldTour_ExchangeRefresh)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_WorldTour_ExchangeRefresh();
        }
    }
}
