using System;
using System.Collections.Generic;
using Dance.MusicTool;
using UnityEngine;

namespace Dance
{
    /// <summary>
    /// 明星挑战的摇摆星: the boss dancing against the player. Before the song it draws its level for
    /// every note from its judge weights, and every so many notes, by its chance, one of its
    /// skills, which then weighs on the player's notes it covers. The note controller scores the
    /// boss's notes from these and shows the boss's score as the player's notes are judged.
    /// </summary>
    public class StarBossController
    {
        /// <summary>The boss's dance of one note.</summary>
        public class BossNode
        {
            public eNoteJudgeLevel judgeLevel;
            public eBossSkillType skillType = eBossSkillType.None;
            /// <summary>The skill on this note; null for none.</summary>
            public Item_t_star_sign_skill config;
            public int nodeScore;
            /// <summary>The critical run bonus the boss earns on the note that closes a run.</summary>
            public int specialScore;
            public int totalScore;
        }

        /// <summary>A skill and the notes it covers, first to last, and when it is on in the song.</summary>
        public class SkillInfo
        {
            public Item_t_star_sign_skill config;
            public int beginIndex;
            public int endIndex;
            public float releasedTime;
            public float closeTime;
        }

        public List<BossNode> ListBossNode = new List<BossNode>();
        public List<SkillInfo> ListSkillInfo = new List<SkillInfo>();

        private Item_t_star_sign_boss m_Boss;
        private uint[] m_ScoreRatios;
        private int m_ShownNode = -1;

        /// <summary>The skill on now, null when none is.</summary>
        public SkillInfo CurrentSkill { get; private set; }

        /// <summary>The boss's score up to the last note shown.</summary>
        public int BossScore
        {
            get { return m_ShownNode < 0 ? 0 : ListBossNode[m_ShownNode].totalScore; }
        }

        public StarBossController(uint bossId, int noteCount)
        {
            m_Boss = Config_t_star_sign_boss.Singleton.GetConfig(bossId);
            m_ScoreRatios = ParseUints(m_Boss.f_ScoreCoefficient);
            uint[] weights = ParseUints(m_Boss.f_DetermineWeight);
            uint[] skills = ParseUints(m_Boss.f_SkillID);
            for (int i = 0; i < noteCount; i++)
            {
                ListBossNode.Add(new BossNode { judgeLevel = DrawLevel(weights) });
            }
            int every = (int)Math.Max(1u, m_Boss.f_RandomFrequencyBB);
            for (int i = every; i < noteCount && skills.Length > 0; i += every)
            {
                if (UnityEngine.Random.Range(0, 100) >= m_Boss.f_SkillTriggerProbabilityBB)
                {
                    continue;
                }
                Item_t_star_sign_skill skill = Config_t_star_sign_skill.Singleton.GetConfig(skills[UnityEngine.Random.Range(0, skills.Length)]);
                if (skill == null)
                {
                    continue;
                }
                SkillInfo info = new SkillInfo
                {
                    config = skill,
                    beginIndex = i,
                    endIndex = Math.Min(noteCount - 1, i + (int)Math.Max(1u, skill.f_SkillDurationBB) - 1),
                };
                for (int j = info.beginIndex; j <= info.endIndex; j++)
                {
                    ListBossNode[j].config = skill;
                    ListBossNode[j].skillType = (eBossSkillType)skill.f_SkillEffect;
                }
                ListSkillInfo.Add(info);
                i = info.endIndex;
            }
        }

        private static uint[] ParseUints(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return new uint[0];
            }
            string[] parts = value.Split(new char[] { '|', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            uint[] result = new uint[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                result[i] = uint.Parse(parts[i]);
            }
            return result;
        }

        /// <summary>A level drawn by the weights, Miss first up to Perfect; with no weights, Perfect.</summary>
        private static eNoteJudgeLevel DrawLevel(uint[] weights)
        {
            long total = 0;
            for (int i = 0; i < weights.Length; i++)
            {
                total += weights[i];
            }
            if (total == 0)
            {
                return eNoteJudgeLevel.Perfect;
            }
            long pick = (long)(UnityEngine.Random.value * total);
            for (int i = 0; i < weights.Length; i++)
            {
                if (pick < weights[i])
                {
                    return (eNoteJudgeLevel)Mathf.Min(i, (int)eNoteJudgeLevel.Perfect);
                }
                pick -= weights[i];
            }
            return (eNoteJudgeLevel)Mathf.Min(weights.Length - 1, (int)eNoteJudgeLevel.Perfect);
        }

        /// <summary>
        /// The boss's score share, in ten-thousandths, against as many other dancers as index
        /// says; the last share serves for more.
        /// </summary>
        public uint GetBossScoreRatio(int index)
        {
            if (m_ScoreRatios.Length == 0)
            {
                return 10000;
            }
            return m_ScoreRatios[Mathf.Clamp(index, 0, m_ScoreRatios.Length - 1)];
        }

        public bool IsSufferSkillEffect(int nodeIndex, eBossSkillType type)
        {
            return nodeIndex >= 0 && nodeIndex < ListBossNode.Count && ListBossNode[nodeIndex].skillType == type;
        }

        public Item_t_star_sign_skill GetNodeSkill(int nodeIndex)
        {
            return ListBossNode[nodeIndex].config;
        }

        public uint GetNodeSkillID(int nodeIndex)
        {
            if (nodeIndex < 0 || nodeIndex >= ListBossNode.Count || ListBossNode[nodeIndex].config == null)
            {
                return 0;
            }
            return ListBossNode[nodeIndex].config.f_SkillID;
        }

        /// <summary>The player's note of this number is judged; the boss's score shows up to it.</summary>
        public void ShowBossScore(int nodeIndex)
        {
            if (nodeIndex >= 0 && nodeIndex < ListBossNode.Count)
            {
                m_ShownNode = nodeIndex;
            }
        }

        /// <summary>Turns each skill on from its release to its close, by song time.</summary>
        public void Update(float songTime)
        {
            CurrentSkill = null;
            for (int i = 0; i < ListSkillInfo.Count; i++)
            {
                if (songTime >= ListSkillInfo[i].releasedTime && songTime < ListSkillInfo[i].closeTime)
                {
                    CurrentSkill = ListSkillInfo[i];
                }
            }
        }
    }
}
