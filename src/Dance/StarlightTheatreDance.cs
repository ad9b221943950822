using ClientData;
using Dance.MusicTool;
using Modules.UI;

namespace Dance
{
    /// <summary>
    /// 星光剧院泡泡: the bubble mode on a theatre song, graded against the song's best score.
    /// </summary>
    public class StarlightTheatreDance : BubbleDance
    {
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
    }
}
