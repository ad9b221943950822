namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: one page of the dance ball's ranking of a song; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DanceParty_Rank : GameMsgBase
    {
        public uint m_nMusicID;
        public ushort m_nCount;
        public ushort m_nPage;

        public GameMsg_C2S_DanceParty_Rank() : base(GameMsgType.MSG_C2S_DanceParty_Rank)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMusicID);
            DataOut.PutUShort(m_nCount);
            DataOut.PutUShort(m_nPage);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMusicID = DataIn.GetUInt();
            m_nCount = DataIn.GetUShort();
            m_nPage = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DanceParty_Rank();
        }
    }
}
