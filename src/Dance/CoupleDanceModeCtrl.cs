using Dance.MusicTool;

namespace Dance
{
    /// <summary>
    /// 情侣跳舞的爱心: in a couple's dance every judgement fills the dancer's love by its level,
    /// Perfect 4 down to Miss 0, against the most the song can give; while the combo is past the
    /// first combo step of the mode, the couple is in combo love and the bubbles show it.
    /// </summary>
    public class CoupleDanceModeCtrl
    {
        private eDanceGameMode m_Mode;
        private uint m_LoveCombo;

        public uint SelfLoveValue { get; private set; }
        public uint MaxLoveValue { get; private set; }
        public bool IsInComboLove { get; private set; }

        public CoupleDanceModeCtrl(eDanceGameMode mode)
        {
            m_Mode = mode;
        }

        /// <summary>The combo past which the couple is in love: the mode's first combo step.</summary>
        public void InitData()
        {
            SelfLoveValue = 0;
            IsInComboLove = false;
            Config_t_system_config.BubbleComboRatio[] steps = m_Mode == eDanceGameMode.VOS
                ? Config_t_system_config.Singleton.VOSComboRank
                : Config_t_system_config.Singleton.BubbleComboRank;
            m_LoveCombo = steps.Length > 0 ? steps[0].combo : 0;
        }

        public void CalculateTotalLoveValue(uint totalCombo)
        {
            MaxLoveValue = totalCombo * (uint)eNoteJudgeLevel.Perfect;
        }

        /// <summary>Whether the combo took the couple into combo love or out of it.</summary>
        public bool UpdateLoveCombo(uint combo)
        {
            bool inLove = combo > m_LoveCombo;
            if (inLove == IsInComboLove)
            {
                return false;
            }
            IsInComboLove = inLove;
            return true;
        }

        /// <summary>Adds the love of count judgements of this level, and returns it.</summary>
        public uint CalculateSelfLoveValue(eNoteJudgeLevel rank, int count)
        {
            uint add = (uint)rank * (uint)count;
            SelfLoveValue += add;
            return add;
        }

        public void Destroy()
        {
            IsInComboLove = false;
        }
    }
}
