namespace UnityGMClient
{
    using UnityGMClient.Network;
    using UnityGMClient.Network.Utility;

    /// <summary>
    /// The logged-in role's data, sent once it is there (after login or role creation) so the client can enter the world.
    /// </summary>
    public class GameMsg_S2C_RoleInfo : GameMsgBase
    {
        public uint m_nRoleID;
        public string m_strRoleName = "";
        public byte m_nSex;
        public byte m_nModelID;
        public ushort m_nLevel;
        public uint m_nExp;
        public byte m_nVipLevel;
        public uint m_nPtCount;
        public uint m_nGoldCount;
        public uint m_nGemCount;
        public int m_nServerTime;

        public GameMsg_S2C_RoleInfo() : base(GameMsgType.MSG_S2C_RoleInfo)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nRoleID);
            DataOut.PutString(m_strRoleName);
            DataOut.PutByte(m_nSex);
            DataOut.PutByte(m_nModelID);
            DataOut.PutUShort(m_nLevel);
            DataOut.PutUInt(m_nExp);
            DataOut.PutByte(m_nVipLevel);
            DataOut.PutUInt(m_nPtCount);
            DataOut.PutUInt(m_nGoldCount);
            DataOut.PutUInt(m_nGemCount);
            DataOut.PutInt(m_nServerTime);
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            m_nSex = DataIn.GetByte();
            m_nModelID = DataIn.GetByte();
            m_nLevel = DataIn.GetUShort();
            m_nExp = DataIn.GetUInt();
            m_nVipLevel = DataIn.GetByte();
            m_nPtCount = DataIn.GetUInt();
            m_nGoldCount = DataIn.GetUInt();
            m_nGemCount = DataIn.GetUInt();
            m_nServerTime = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RoleInfo();
        }
    }
}
