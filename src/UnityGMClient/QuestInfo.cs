namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: one quest of the player, its kind (ClientData.eQuestType), state
    /// (eQuestState) and progress; its fields travel in the order declared.
    /// </summary>
    public class QuestInfo
    {
        public uint m_nQuestID;
        public byte m_nType;
        public byte m_nState;
        public uint m_nProgress;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nQuestID);
            DataOut.PutByte(m_nType);
            DataOut.PutByte(m_nState);
            DataOut.PutUInt(m_nProgress);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nQuestID = DataIn.GetUInt();
            m_nType = DataIn.GetByte();
            m_nState = DataIn.GetByte();
            m_nProgress = DataIn.GetUInt();
            return true;
        }
    }
}
