namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: an invitation to become a master's apprentice: the house, its name and the
    /// master who sent it; its fields travel in the order declared.
    /// </summary>
    public class MasterInvite
    {
        public uint m_nMasterID;
        public string m_strMasterName = "";
        public MasterPlayerBase m_Inviter = new MasterPlayerBase();
        public uint m_nTime;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nMasterID);
            DataOut.PutString(m_strMasterName);
            m_Inviter.doEncode(DataOut);
            DataOut.PutUInt(m_nTime);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nMasterID = DataIn.GetUInt();
            m_strMasterName = DataIn.GetPerfixString();
            m_Inviter.doDecode(DataIn);
            m_nTime = DataIn.GetUInt();
            return true;
        }
    }
}
