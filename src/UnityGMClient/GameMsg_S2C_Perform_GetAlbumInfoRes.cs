namespace UnityGMClient
{
    using System.Collections.Generic;
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Message from the server; its fields travel in the order declared: each album's stars and
    /// the rewards claimed.
    /// </summary>
    public class GameMsg_S2C_Perform_GetAlbumInfoRes : GameMsgBase
    {
        public List<PerformAlbumInfo> m_listAlbums = new List<PerformAlbumInfo>();

        public GameMsg_S2C_Perform_GetAlbumInfoRes() : base(GameMsgType.MSG_S2C_Perform_GetAlbumInfoRes)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort((ushort)m_listAlbums.Count);
            foreach (PerformAlbumInfo item in m_listAlbums)
            {
                item.doEncode(DataOut);
            }
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_listAlbums.Clear();
            ushort cnt = DataIn.GetUShort();
            for (int i = 0; i < cnt; ++i)
            {
                PerformAlbumInfo item = new PerformAlbumInfo();
                item.doDecode(DataIn);
                m_listAlbums.Add(item);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_Perform_GetAlbumInfoRes();
        }
    }
}
