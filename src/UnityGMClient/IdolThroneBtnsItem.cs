namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// A member of the champion group on the idol throne, and whether the role has worshipped it today; its fields travel in the order declared.
    /// </summary>
    public class IdolThroneBtnsItem
    {
        public uint m_nRoleID;
        public string m_strName = "";
        public byte m_nSex;
        public bool m_bWorshiped;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strName);
            DataOut.PutByte(m_nSex);
            DataOut.PutBool(m_bWorshiped);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_bWorshiped = DataIn.GetBool();
            return true;
        }
    }
}
