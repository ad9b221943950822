namespace UnityGMClient
{
    using UnityGMClient.Network;

    /// <summary>
    /// Request: the progress of every album.
    /// </summary>
    public class GameMsg_C2S_Perform_GetAlbumInfo : GameMsgBase
    {
        public GameMsg_C2S_Perform_GetAlbumInfo() : base(GameMsgType.MSG_C2S_Perform_GetAlbumInfo)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_Perform_GetAlbumInfo();
        }
    }
}
