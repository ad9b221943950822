namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: buy a group of chat symbols; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BuySymbol : GameMsgBase
    {
        public uint m_nGroupID;

        public GameMsg_C2S_BuySymbol() : base(GameMsgType.MSG_C2S_BuySymbol)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGroupID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nGroupID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BuySymbol();
        }
    }
}
