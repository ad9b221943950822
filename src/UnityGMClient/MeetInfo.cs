namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The role's meet: its state, the quest it runs and the role it matched (0 for none); its fields travel in the order declared.
    /// </summary>
    public class MeetInfo
    {
        public EMeetState m_nState;
        public uint m_nQuestID;
        public uint m_nMatchRole;
        public byte m_nMatchSex;
        public string m_strMatchName = "";

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte((byte)m_nState);
            DataOut.PutUInt(m_nQuestID);
            DataOut.PutUInt(m_nMatchRole);
            DataOut.PutByte(m_nMatchSex);
            DataOut.PutString(m_strMatchName);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nState = (EMeetState)DataIn.GetByte();
            m_nQuestID = DataIn.GetUInt();
            m_nMatchRole = DataIn.GetUInt();
            m_nMatchSex = DataIn.GetByte();
            m_strMatchName = DataIn.GetPerfixString();
            return true;
        }

        public uint QuestId
        {
            get { return m_nQuestID; }
        }

        public bool HadMatch()
        {
            return m_nMatchRole != 0;
        }
    }
}
