using System.Collections.Generic;
using Common;

namespace Dance.MusicTool
{
    /// <summary>
    /// VOS小段: the notes judged since the last send, as BubbleRound is for bubbles; sending hands
    /// the round's score to the dance logic.
    /// </summary>
    public class VOSRound
    {
        public int RoundIndex;
        /// <summary>The bonus of the critical run this round closed, set when it is sent.</summary>
        public int critScore;

        private List<eNoteJudgeLevel> m_Ranks = new List<eNoteJudgeLevel>();
        private int m_NoteScore;

        public void CloseNote(VOSNote note, int score, eNoteJudgeLevel rank, uint skillId, bool isMissCrit)
        {
            m_Ranks.Add(rank);
            m_NoteScore += score;
        }

        /// <summary>critCount is the critical notes hit in the run this round completes, 0 for none.</summary>
        public void SendRoundResult(int critCount)
        {
            critScore = (int)(Config_t_system_config.Singleton.VOSCritNoteScore * critCount * Config_t_system_config.Singleton.VOSCritRoundRatio / 100);
            AppInterface.DanceModule.DanceLogic.AddRoundResult(RoundIndex, m_NoteScore + critScore, m_Ranks);
        }
    }
}
