namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_ActivityStarAvenueRank : GameMsgBase
    {
        public uint m_nCount;
        public ushort m_nPage;

        public GameMsg_C2S_ActivityStarAvenueRank() : base(GameMsgType.MSG_C2S_ActivityStarAvenueRank)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nCount);
            DataOut.PutUShort(m_nPage);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCount = DataIn.GetUInt();
            m_nPage = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_ActivityStarAvenueRank();
        }
    }
}
