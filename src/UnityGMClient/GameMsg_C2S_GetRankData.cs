namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared: a page of a ranking.
    /// </summary>
    public class GameMsg_C2S_GetRankData : GameMsgBase
    {
        public byte m_nDetailType;
        public byte m_nRankType;
        public ushort m_nPage;
        public ushort m_nCount;

        public GameMsg_C2S_GetRankData() : base(GameMsgType.MSG_C2S_GetRankData)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nDetailType);
            DataOut.PutByte(m_nRankType);
            DataOut.PutUShort(m_nPage);
            DataOut.PutUShort(m_nCount);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nDetailType = DataIn.GetByte();
            m_nRankType = DataIn.GetByte();
            m_nPage = DataIn.GetUShort();
            m_nCount = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_GetRankData();
        }
    }
}
