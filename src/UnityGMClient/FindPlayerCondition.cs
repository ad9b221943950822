namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class FindPlayerCondition
    {
        public byte m_nType;
        public uint m_nRoleId;
        public string m_strRoleName = "";
        public byte m_nSex;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nType);
            DataOut.PutUInt(m_nRoleId);
            DataOut.PutString(m_strRoleName);
            DataOut.PutByte(m_nSex);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nType = DataIn.GetByte();
            m_nRoleId = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            return true;
        }
    }
}
