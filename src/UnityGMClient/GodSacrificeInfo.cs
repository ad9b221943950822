namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: the god the group offers to, the stage it is at with the stage's song, and
    /// the score gathered toward the stage's target; its fields travel in the order declared.
    /// </summary>
    public class GodSacrificeInfo
    {
        public uint m_nGodID;
        public ushort m_nStageID;
        public uint m_nMusicID;
        public uint m_nScore;
        public uint m_nTarget;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGodID);
            DataOut.PutUShort(m_nStageID);
            DataOut.PutUInt(m_nMusicID);
            DataOut.PutUInt(m_nScore);
            DataOut.PutUInt(m_nTarget);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nGodID = DataIn.GetUInt();
            m_nStageID = DataIn.GetUShort();
            m_nMusicID = DataIn.GetUInt();
            m_nScore = DataIn.GetUInt();
            m_nTarget = DataIn.GetUInt();
            return true;
        }
    }
}
