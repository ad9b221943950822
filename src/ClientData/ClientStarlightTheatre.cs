using System;
using System.Collections.Generic;
using UnityGMClient;
using UnityGMClient.Network.Utility;

namespace ClientData
{
    /// <summary>
    /// 星光剧场: each album's stars and claimed rewards as the server last sent them.
    /// </summary>
    public class ClientStarlightTheatre : CSingleton<ClientStarlightTheatre>
    {
        /// <summary>Fires when the albums' rewards may have changed (for the red points).</summary>
        public Action<bool> StarlightTheatreEvent;

        private Dictionary<short, PerformAlbumInfo> m_Albums = new Dictionary<short, PerformAlbumInfo>();

        public void RequestAllAlbumsInfo()
        {
            CSingleton<CClientCore>.Singleton.SendMsg_Perform_GetAlbumInfo(res =>
            {
                m_Albums.Clear();
                foreach (PerformAlbumInfo info in res.m_listAlbums)
                {
                    m_Albums[info.m_nAlbumID] = info;
                }
                if (StarlightTheatreEvent != null)
                {
                    StarlightTheatreEvent(false);
                }
            });
        }

        public PerformAlbumInfo GetAlbumInfo(short albumID)
        {
            PerformAlbumInfo info;
            m_Albums.TryGetValue(albumID, out info);
            return info;
        }

        /// <summary>
        /// Some album of the theme has a reward whose star condition is met and which is not
        /// claimed; reward i of an album asks for its i-th condition's stars.
        /// </summary>
        public static bool HasRewardToReceive(Item_t_perform_theme theme)
        {
            uint[] albumIds = theme.AlbumIds;
            for (int i = 0; i < albumIds.Length; i++)
            {
                PerformAlbumInfo info = Singleton.GetAlbumInfo((short)albumIds[i]);
                Item_t_perform_album config = Config_t_perform_album.Singleton.GetById((int)albumIds[i]);
                if (info == null || config == null)
                {
                    continue;
                }
                int[] conditions = config.RewardConditions;
                for (int j = 0; j < conditions.Length; j++)
                {
                    if (info.m_nSCount >= conditions[j] && !info.m_gotReward.Contains((byte)j))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
