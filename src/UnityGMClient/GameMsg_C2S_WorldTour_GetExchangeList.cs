namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: a shop's goods of the world tour; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_WorldTour_GetExchangeList : GameMsgBase
    {
        public byte m_nType;

        public GameMsg_C2S_WorldTour_GetExchangeList() : base(GameMsgType.MSG_C2S_WorldTour_GetExchangeList)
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
            return new GameMsg_C2S_WorldTour_GetExchangeList();
        }
    }
}
