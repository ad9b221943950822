namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class PerformMusicInfo
    {
        public byte m_nGrade;
        public bool m_bAllCombo;
        public bool m_bAllPerfect;
        public int m_nMaxScore;
        public uint m_nOrderID;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nGrade);
            DataOut.PutBool(m_bAllCombo);
            DataOut.PutBool(m_bAllPerfect);
            DataOut.PutInt(m_nMaxScore);
            DataOut.PutUInt(m_nOrderID);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nGrade = DataIn.GetByte();
            m_bAllCombo = DataIn.GetBool();
            m_bAllPerfect = DataIn.GetBool();
            m_nMaxScore = DataIn.GetInt();
            m_nOrderID = DataIn.GetUInt();
            return true;
        }
    }
}
