namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// One line of the game server.
    /// </summary>
    public class CGameServerInfo
    {
        public int m_nLine;

        public void doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nLine);
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nLine = DataIn.GetInt();
        }
    }
}
