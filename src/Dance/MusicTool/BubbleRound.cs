using System.Collections.Generic;
using Common;
using UnityGMClient;

namespace Dance.MusicTool
{
    /// <summary>
    /// 泡泡小段: the notes judged since the last send. The controller closes each judged note into
    /// it and sends it about once a second, at the last note and when a critical run completes;
    /// sending hands the round's score to the dance logic.
    /// </summary>
    public class BubbleRound
    {
        public int Round;
        public List<BubbleNote> NoteList = new List<BubbleNote>();
        /// <summary>The bonus of the critical run this round closed, set when it is sent.</summary>
        public int critScore;

        private List<eNoteJudgeLevel> m_Ranks = new List<eNoteJudgeLevel>();
        private List<uint> m_SkillIds = new List<uint>();
        private int m_NoteScore;

        public int NoteCount
        {
            get { return NoteList.Count; }
        }

        public List<eNoteJudgeLevel> Ranks
        {
            get { return m_Ranks; }
        }

        public int NoteScore
        {
            get { return m_NoteScore; }
        }

        public void CloseNote(BubbleNote note, int score, eNoteJudgeLevel rank, uint skillId, bool isMissCrit)
        {
            NoteList.Add(note);
            m_Ranks.Add(rank);
            m_SkillIds.Add(skillId);
            m_NoteScore += score;
        }

        /// <summary>
        /// critCount is the critical notes hit in the run this round completes, 0 when it completes
        /// none; the run's bonus is BubbleCritNoteScore for each of them, times
        /// BubbleCritRoundRatio percent.
        /// </summary>
        public void SendRoundResult(int critCount, Dictionary<uint, PVPRobotScoreInfo> robotScore)
        {
            critScore = (int)(Config_t_system_config.Singleton.BubbleCritNoteScore * critCount * Config_t_system_config.Singleton.BubbleCritRoundRatio / 100);
            AppInterface.DanceModule.DanceLogic.AddRoundResult(Round, m_NoteScore + critScore, m_Ranks);
        }
    }
}
