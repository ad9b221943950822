namespace UnityGMClient
{
    using ClientData;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: one achievement's state, progress and the time it was reached; its fields
    /// travel in the order declared.
    /// </summary>
    public class AchievementInfo
    {
        public uint m_nAchieveID;
        public EAchievementState m_nState;
        public uint m_nProcess;
        public uint m_nCompleteTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nAchieveID);
            DataOut.PutByte((byte)m_nState);
            DataOut.PutUInt(m_nProcess);
            DataOut.PutUInt(m_nCompleteTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nAchieveID = DataIn.GetUInt();
            m_nState = (EAchievementState)DataIn.GetByte();
            m_nProcess = DataIn.GetUInt();
            m_nCompleteTime = DataIn.GetUInt();
            return true;
        }
    }
}
