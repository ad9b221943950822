using System;
using System.Collections.Generic;
using ClientData;
using Dance;
using Dance.MusicTool;
using Modules.UI;
using UnityEngine;
using UnityGMClient;

namespace Game.Tests
{
    /// <summary>
    /// The data that a window's callers hand it when they open it (UIManager.ShowUISync's exData),
    /// for the windows that read one, by flag.
    /// </summary>
    static class WindowWalkData
    {
        public static readonly Dictionary<UIFlag, Func<object>> ExData = new Dictionary<UIFlag, Func<object>>
        {
            { UIFlag.ui_ad_pray, () => new AdDataInfo { m_AdConfig = new AdInfoConfigData() } },
            { UIFlag.ui_constellation_boss_info, () => Config_t_star_sign.Singleton.Array[0].f_BossID },
            { UIFlag.ui_constellation_inject_sand, () => new UI_ConstellationInjectSandWnd.Content { StarID = ClientStarSign.Singleton.ListAllSign[0].Stars[0].ID, CanClick = true } },
            { UIFlag.ui_idol_exchange, () => { CClientCore.Singleton.IdolProcesser.DispatchMsg(new GameMsg_S2C_Idol_SyncExchangeInfo()); return null; } },
            { UIFlag.ui_pray, JoinDanceGroup },
            { UIFlag.ui_sacrifice, JoinDanceGroup },
            { UIFlag.ui_starlight_theatre_dance, () => new UI_StarlightTheatreDanceWnd.Content { ConfigMusic = Config_t_perform_music.Singleton.Array[0], Players = new List<RoomPlayerData>(), MusicData = Chart() } },
            { UIFlag.ui_starlight_theatre_request_friend, () => new UI_StarlightTheatreRequestFriendWnd.Content { Index = 1, Friends = new List<FriendInfo>() } },
            { UIFlag.ui_starlight_theatre_reward, () => new UI_StarlightTheatreRewardWnd.Content { Config = Config_t_perform_album.Singleton.Array[0], Data = new PerformAlbumInfo() } },
            { UIFlag.ui_starlight_theatre_song, () => Config_t_perform_album.Singleton.Array[0] },
            { UIFlag.ui_start_feta, () =>
                {
                    JoinDanceGroup();
                    ClientDanceRegiment.Singleton.SendMsgGetSacrificeInfo(new GameMsg_C2S_God_GetSacrificeInfo());
                    CClientCore.Singleton.DanceGroupHandle.DispatchMsg(new GameMsg_S2C_God_GetSacrificeInfoRes());
                    return null;
                }
            },
        };

        /// <summary>The theatre song's chart, loaded as its song list loads it (on a later frame).</summary>
        static MusicData Chart()
        {
            MusicData chart = null;
            BaseDance.LoadMusicData(Config_t_perform_music.Singleton.Array[0].f_MusicID, (asset, data) => chart = data);
            for (int i = 0; chart == null && i < 10; i++)
                EngineLoop.Frame(0.05f);
            return chart;
        }

        /// <summary>The server's push of the role's dance group, as it comes for a member.</summary>
        static object JoinDanceGroup()
        {
            CClientCore.Singleton.DanceGroupHandle.DispatchMsg(new GameMsg_S2C_DanceGroup_SyncInfo());
            return null;
        }
    }
}
