namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: 0 or the refusal's code
    /// for a compete or playoff match, and the song asked for (0: the playoff's).
    /// </summary>
    public class GameMsg_S2C_Idol_StartCompeteRes : GameMsgBase
    {
        public uint m_nMsgCode;
        public uint m_nMusicID;

        public GameMsg_S2C_Idol_StartCompeteRes() : base(GameMsgType.MSG_S2C_Idol_StartCompeteRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMsgCode);
            DataOut.PutUInt(m_nMusicID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMsgCode = DataIn.GetUInt();
            m_nMusicID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Idol_StartCompeteRes();
        }
    }
}
