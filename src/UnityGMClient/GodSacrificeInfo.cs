namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class GodSacrificeInfo
    {
        public uint m_nGodID;
        public uint m_nStageID;
        public uint m_nScore;
        public uint m_nTarget;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nGodID);
            DataOut.PutUInt(m_nStageID);
            DataOut.PutUInt(m_nScore);
            DataOut.PutUInt(m_nTarget);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nGodID = DataIn.GetUInt();
            m_nStageID = DataIn.GetUInt();
            m_nScore = DataIn.GetUInt();
            m_nTarget = DataIn.GetUInt();
            return true;
        }
    }
}
