namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the song and star the dance team dances (song 0 cancels); its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_DanceParty_ReplySelectMusic : GameMsgBase
    {
        public uint m_nMusicID;
        public byte m_nStar;

        public GameMsg_C2S_DanceParty_ReplySelectMusic() : base(GameMsgType.MSG_C2S_DanceParty_ReplySelectMusic)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMusicID);
            DataOut.PutByte(m_nStar);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMusicID = DataIn.GetUInt();
            m_nStar = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_DanceParty_ReplySelectMusic();
        }
    }
}
