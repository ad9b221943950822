namespace UnityGMClient
{
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// Protocol data; its fields travel in the order declared.
    /// </summary>
    public class CreateRoomInfo
    {
        public string m_strName = "";
        public string m_strPassword = "";
        public int m_nScene;
        public uint m_nExtend;
        public byte m_nTeamType;
        public byte m_nMusicMode;

        public bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutString(m_strName);
            DataOut.PutString(m_strPassword);
            DataOut.PutInt(m_nScene);
            DataOut.PutUInt(m_nExtend);
            DataOut.PutByte(m_nTeamType);
            DataOut.PutByte(m_nMusicMode);
            return true;
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_strName = DataIn.GetPerfixString();
            m_strPassword = DataIn.GetPerfixString();
            m_nScene = DataIn.GetInt();
            m_nExtend = DataIn.GetUInt();
            m_nTeamType = DataIn.GetByte();
            m_nMusicMode = DataIn.GetByte();
            return true;
        }
    }
}
