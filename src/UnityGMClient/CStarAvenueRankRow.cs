namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data: a row of the star avenue (star light) ranking: the place, the player and
    /// the star light gathered; its fields travel in the order declared.
    /// </summary>
    public class CStarAvenueRankRow
    {
        public ushort m_nRank;
        public uint m_nRoleID;
        public string m_strName = "";
        public byte m_nSex;
        public byte m_nVipLev;
        public bool m_bHideVIP;
        public uint m_nHeadFrame;
        public uint m_nValue;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nRank);
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strName);
            DataOut.PutByte(m_nSex);
            DataOut.PutByte(m_nVipLev);
            DataOut.PutBool(m_bHideVIP);
            DataOut.PutUInt(m_nHeadFrame);
            DataOut.PutUInt(m_nValue);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_nRank = DataIn.GetUShort();
            m_nRoleID = DataIn.GetUInt();
            m_strName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nVipLev = DataIn.GetByte();
            m_bHideVIP = DataIn.GetBool();
            m_nHeadFrame = DataIn.GetUInt();
            m_nValue = DataIn.GetUInt();
            return true;
        }
    }
}
