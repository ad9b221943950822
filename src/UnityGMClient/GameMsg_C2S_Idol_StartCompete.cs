namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request: starts a compete match on this song, or with song 0 the group's playoff match; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Idol_StartCompete : GameMsgBase
    {
        public uint m_nMusicID;

        public GameMsg_C2S_Idol_StartCompete() : base(GameMsgType.MSG_C2S_Idol_StartCompete)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMusicID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMusicID = DataIn.GetUInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Idol_StartCompete();
        }
    }
}
