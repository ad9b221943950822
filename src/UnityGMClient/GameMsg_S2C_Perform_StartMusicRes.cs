namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server: whether the song's dance may start (0), or the code of the
    /// refusal, whose text the client shows.
    /// </summary>
    public class GameMsg_S2C_Perform_StartMusicRes : GameMsgBase
    {
        public uint m_nMsgCode;

        public GameMsg_S2C_Perform_StartMusicRes() : base(GameMsgType.MSG_S2C_Perform_StartMusicRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Perform_StartMusicRes();
        }
    }
}
