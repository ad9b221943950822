using System.Collections.Generic;
using ClientData;
using Common;
using Dance.MusicTool;
using Modules.UI;

namespace Dance
{
    /// <summary>
    /// 星光剧院泡泡: the bubble mode on a theatre song, graded against the song's best score. The
    /// singer dances, with the score bar over the bubbles; the settlement names the co-singers, and
    /// closing it goes back to the album's songs.
    /// </summary>
    public class StarlightTheatreDance : BubbleDance
    {
        private UI_StarlightTheatreSongInfoWidget.Content m_Song;
        /// <summary>The singer and the co-singers.</summary>
        private List<RoomPlayerData> m_Players;

        /// <summary>
        /// Dances the song in the theatre's mode of its table mode (the theatre's modes follow the
        /// bubble's in the same order), on the chart of its star.
        /// </summary>
        public static void StartSong(UI_StarlightTheatreSongInfoWidget.Content song, List<RoomPlayerData> players)
        {
            DanceParameter param = new DanceParameter { MusicID = song.Config.f_MusicID, difficulty = song.Config.f_MusicStar };
            param.DancePlayerDataList.Add(players[0]);
            UIManager.HideUIWnd(UIFlag.ui_starlight_theatre_song);
            AppInterface.DanceModule.StartDance(eDanceGameMode.StarlightTheatreBubble + song.Config.f_MusicMode - (int)eDanceGameMode.Bubble, param);
            StarlightTheatreDance dance = AppInterface.DanceModule.DanceLogic as StarlightTheatreDance;
            if (dance != null)
            {
                dance.m_Song = song;
                dance.m_Players = players;
                UIManager.ShowUISync(UIFlag.ui_starlight_theatre, UIFlag.ui_starlight_theatre_dance, UIFlag.none, false, new UI_StarlightTheatreDanceWnd.Content { ConfigMusic = song.Config, Players = players, MusicData = song.MusicData });
            }
        }

        /// <summary>
        /// The least score of a grade: a share of the best score of the song's mode and star,
        /// S 95, A 85, B 75, C 60 percent; D needs nothing.
        /// </summary>
        public static int GetLevelScore(eSettlementLevel level, Item_t_perform_music config, MusicData musicData)
        {
            int best = UI_IdolRoad_EventDetail.GetTotalScore(musicData, config.f_MusicMode, config.f_MusicStar);
            int percent;
            switch (level)
            {
                case eSettlementLevel.S:
                    percent = 95;
                    break;
                case eSettlementLevel.A:
                    percent = 85;
                    break;
                case eSettlementLevel.B:
                    percent = 75;
                    break;
                case eSettlementLevel.C:
                    percent = 60;
                    break;
                default:
                    percent = 0;
                    break;
            }
            return (int)((long)best * percent / 100);
        }

        /// <summary>The singer's grade is the best one that the score reaches.</summary>
        protected override void ShowSettlement()
        {
            UIManager.HideUIWnd(UIFlag.ui_starlight_theatre_dance);
            SettlementInfo info = GetSettlement();
            SettlementPlayer singer = info.listPlayer[0];
            while (singer.level > eSettlementLevel.S && singer.score >= GetLevelScore(singer.level - 1, m_Song.Config, m_Song.MusicData))
            {
                singer.level--;
            }
            UIManager.ShowUISync(UIFlag.ui_settlement, UIFlag.ui_starlight_theatre_settlement, UIFlag.none, false, new UI_StarlightTheatreSettlementWnd.Content
            {
                Players = m_Players,
                SettlementInfo = info,
                TotalComboCount = m_NoteCtrl.TotalComboNum,
                SongInfoContent = m_Song,
                MusicData = m_Song.MusicData,
            });
        }

        /// <summary>A danced song's settlement closes on the album's songs.</summary>
        public override void Finish()
        {
            base.Finish();
            UIManager.HideUIWnd(UIFlag.ui_starlight_theatre_dance, UIFlag.ui_starlight_theatre_settlement);
            if (IsEnd)
            {
                UIManager.ShowUISync(UIFlag.ui_starlight_theatre, UIFlag.ui_starlight_theatre_song, UIFlag.none, false, Config_t_perform_album.Singleton.GetById((int)m_Song.Config.f_AlbumID));
            }
        }
    }
}
