namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_S2C_Perform_GetMusicInfoRes : GameMsgBase
    {
        public PerformMusicInfo[] m_listInfos = new PerformMusicInfo[0];

        public GameMsg_S2C_Perform_GetMusicInfoRes() : base(GameMsgType.MSG_S2C_Perform_GetMusicInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listInfos.Length);
            foreach (PerformMusicInfo item in m_listInfos)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listInfos = new PerformMusicInfo[DataIn.GetUShort()];
            for (int i = 0; i < m_listInfos.Length; ++i)
            {
                m_listInfos[i] = new PerformMusicInfo();
                m_listInfos[i].doDecode(DataIn);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Perform_GetMusicInfoRes();
        }
    }
}
