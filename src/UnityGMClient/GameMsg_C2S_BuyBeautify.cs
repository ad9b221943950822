namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_BuyBeautify : GameMsgBase
    {
        public byte m_nType;
        public ushort m_nIndex;

        public GameMsg_C2S_BuyBeautify() : base(GameMsgType.MSG_C2S_BuyBeautify)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUShort(m_nIndex);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nIndex = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_BuyBeautify();
        }
    }
}
