namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the fertilizer, and how many of
    /// the own courtyard's fields to use it on.
    /// </summary>
    public class GameMsg_C2S_OneClick_Fertilize : GameMsgBase
    {
        public uint m_nFertilizeType;
        public byte m_nFertilizeNumber;

        public GameMsg_C2S_OneClick_Fertilize() : base(GameMsgType.MSG_C2S_OneClick_Fertilize)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFertilizeType);
            DataOut.PutByte(m_nFertilizeNumber);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFertilizeType = DataIn.GetUInt();
            m_nFertilizeNumber = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_OneClick_Fertilize();
        }
    }
}
