namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The server's lines and the line this client is on: the current line, then a ushort count
    /// of lines, each decoded by CGameServerInfo.
    /// </summary>
    public class GameMsg_S2C_GetGameServersInfoRes : GameMsgBase
    {
        public int m_currentLine;
        public CGameServerInfo[] m_listGameServersInfo = new CGameServerInfo[0];

        public GameMsg_S2C_GetGameServersInfoRes() : base(GameMsgType.MSG_S2C_GetGameServersInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_currentLine);
            DataOut.PutUShort((ushort)m_listGameServersInfo.Length);
            for (int i = 0; i < m_listGameServersInfo.Length; ++i)
            {
                m_listGameServersInfo[i].doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_currentLine = DataIn.GetInt();
            m_listGameServersInfo = new CGameServerInfo[DataIn.GetUShort()];
            for (int i = 0; i < m_listGameServersInfo.Length; ++i)
            {
                m_listGameServersInfo[i] = new CGameServerInfo();
                m_listGameServersInfo[i].doDecode(DataIn);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetGameServersInfoRes();
        }
    }
}
