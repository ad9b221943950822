namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: the host starts the room's dance with the song, mode and level set on the room;
    /// its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_RequestToStart : GameMsgBase
    {
        public uint m_nMusicID;
        public byte m_nMusicMode;
        public byte m_nMusicLevel;

        public GameMsg_C2S_RequestToStart() : base(GameMsgType.MSG_C2S_RequestToStart)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMusicID);
            DataOut.PutByte(m_nMusicMode);
            DataOut.PutByte(m_nMusicLevel);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMusicID = DataIn.GetUInt();
            m_nMusicMode = DataIn.GetByte();
            m_nMusicLevel = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_RequestToStart();
        }
    }
}
