namespace UnityGMClient
{
    using Dance.MusicTool;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class PVPRobotScoreInfo
    {
        public int m_NodeNumb;
        public eNoteJudgeLevel m_JudgeLevel;
        public bool m_IsOpenCrit;
        public bool m_IsMissCrit;
        public ushort m_Combo;
        public ushort m_MaxCombo;
        public uint m_CritNoteCount;
        public int m_Score;
        public uint m_Miss;
        public uint m_Bad;
        public uint m_Cool;
        public uint m_Great;
        public uint m_Perfect;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_NodeNumb);
            DataOut.PutInt((int)m_JudgeLevel);
            DataOut.PutBool(m_IsOpenCrit);
            DataOut.PutBool(m_IsMissCrit);
            DataOut.PutUShort(m_Combo);
            DataOut.PutUShort(m_MaxCombo);
            DataOut.PutUInt(m_CritNoteCount);
            DataOut.PutInt(m_Score);
            DataOut.PutUInt(m_Miss);
            DataOut.PutUInt(m_Bad);
            DataOut.PutUInt(m_Cool);
            DataOut.PutUInt(m_Great);
            DataOut.PutUInt(m_Perfect);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_NodeNumb = DataIn.GetInt();
            m_JudgeLevel = (eNoteJudgeLevel)DataIn.GetInt();
            m_IsOpenCrit = DataIn.GetBool();
            m_IsMissCrit = DataIn.GetBool();
            m_Combo = DataIn.GetUShort();
            m_MaxCombo = DataIn.GetUShort();
            m_CritNoteCount = DataIn.GetUInt();
            m_Score = DataIn.GetInt();
            m_Miss = DataIn.GetUInt();
            m_Bad = DataIn.GetUInt();
            m_Cool = DataIn.GetUInt();
            m_Great = DataIn.GetUInt();
            m_Perfect = DataIn.GetUInt();
            return true;
        }
    }
}
