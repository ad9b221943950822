namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: the seed, and how many fields to
    /// sow with it.
    /// </summary>
    public class GameMsg_C2S_OneClick_Plant : GameMsgBase
    {
        public uint m_nSeedType;
        public byte m_nSeedNumber;

        public GameMsg_C2S_OneClick_Plant() : base(GameMsgType.MSG_C2S_OneClick_Plant)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nSeedType);
            DataOut.PutByte(m_nSeedNumber);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nSeedType = DataIn.GetUInt();
            m_nSeedNumber = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_OneClick_Plant();
        }
    }
}
