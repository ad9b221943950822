namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a player who invites into a room; its fields travel in the order declared.
    /// </summary>
    public class RoomInviterRoleInfo
    {
        public uint m_nRoleId;
        public string m_strName = "";
        public byte m_nSex;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleId);
            DataOut.PutString(m_strName);
            DataOut.PutByte(m_nSex);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            return true;
        }
    }
}
