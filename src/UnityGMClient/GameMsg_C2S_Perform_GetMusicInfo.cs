namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Request; its fields travel in the order declared.
    /// </summary>
    public class GameMsg_C2S_Perform_GetMusicInfo : GameMsgBase
    {
        public short m_nAlbumID;

        public GameMsg_C2S_Perform_GetMusicInfo() : base(GameMsgType.MSG_C2S_Perform_GetMusicInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutShort(m_nAlbumID);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nAlbumID = DataIn.GetShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Perform_GetMusicInfo();
        }
    }
}
