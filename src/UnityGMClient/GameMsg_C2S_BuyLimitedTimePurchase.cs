namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BuyLimitedTimePurchase : GameMsgBase
    {
        public byte m_nID;
        public byte m_nCount;

        public GameMsg_C2S_BuyLimitedTimePurchase() : base(GameMsgType.MSG_C2S_BuyLimitedTimePurchase)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nID);
            DataOut.PutByte(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nID = DataIn.GetByte();
            m_nCount = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BuyLimitedTimePurchase();
        }
    }
}
